/*
 * Forwards questionnaire edits to stored procedures, with insert, update or delete calls for
 * answer sheets, question sheets, questions and answer options. Every method builds a new
 * SqlParameter list with the record's parameters first and the operator's last. Each returns the
 * count from DbHelper.ExecuteNonQuery. Inserts and updates pass a whole detail object, while
 * deletes pass only the key. No method calls another, so the pages decide the order of calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Questionnaire between the pages and the data layer.</summary>
	public class QuestionnaireMng
	{

		public int nUpdateAnswerSheet(AnswerSheetsDetail myAnswerSheetsDetail, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// One list carries both the answer sheet's and the operator's parameters into a single
			// call. nInsertAnswerSheet sends the same list to its own procedure.
			DbHelper.AddDetail(ps, myAnswerSheetsDetail);
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nUpdateAnswerSheet", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertAnswerSheet(AnswerSheetsDetail AnswerSheet, OperatorDetail Operator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, AnswerSheet);
			DbHelper.AddDetail(ps, Operator);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nInsertAnswerSheet", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertQuestionSheet(QuestionSheetsDetail aRoomPriceDetail, string strQuestionIDs, OperatorDetail aOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, aRoomPriceDetail);
			// strQuestionIDs travels as one string beside the sheet's own fields. The question
			// list is not split or checked here.
			ps.Add(DbHelper.Param("strQuestionIDs", strQuestionIDs));
			DbHelper.AddDetail(ps, aOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nInsertQuestionSheet", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertQuestion(QuestionsDetail Question, OperatorDetail objUserDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, Question);
			DbHelper.AddDetail(ps, objUserDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nInsertQuestion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateQuestionSheet(QuestionSheetsDetail aRoomPriceDetail, string strQuestionIDs, int nQuestionType, OperatorDetail aOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, aRoomPriceDetail);
			ps.Add(DbHelper.Param("strQuestionIDs", strQuestionIDs));
			// Only the update passes nQuestionType. The insert sends the sheet and its question
			// IDs alone.
			ps.Add(DbHelper.Param("nQuestionType", nQuestionType));
			DbHelper.AddDetail(ps, aOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nUpdateQuestionSheet", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateQuestion(QuestionsDetail Question, OperatorDetail objUserDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, Question);
			DbHelper.AddDetail(ps, objUserDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nUpdateQuestion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteQuestionSheet(int nQuestionSheetID, OperatorDetail aOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// A delete needs just the key and the operator. Nothing here checks the key first, so
			// the outcome is whatever the procedure does and counts.
			ps.Add(DbHelper.Param("nQuestionSheetID", nQuestionSheetID));
			DbHelper.AddDetail(ps, aOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nDeleteQuestionSheet", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteQuestion(int nQuestionID, OperatorDetail objUserDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nQuestionID", nQuestionID));
			DbHelper.AddDetail(ps, objUserDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nDeleteQuestion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAnswerOption(AnswerOptionsDetail AnswerOption, OperatorDetail objUserDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, AnswerOption);
			DbHelper.AddDetail(ps, objUserDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nUpdateAnswerOption", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteAnswerOption(int nOptionID, OperatorDetail objUserDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOptionID", nOptionID));
			DbHelper.AddDetail(ps, objUserDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nDeleteAnswerOption", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nInsertAnswerOption and nUpdateAnswerOption send the same parameter list and differ only
		/// in the procedure name.
		/// </summary>
		public int nInsertAnswerOption(AnswerOptionsDetail AnswerOption, OperatorDetail objUserDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, AnswerOption);
			DbHelper.AddDetail(ps, objUserDetail);
			return DbHelper.ExecuteNonQuery("sp_Questionnaire_nInsertAnswerOption", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
