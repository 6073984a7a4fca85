/*
 * Checks that a question-sheet item row keeps its values through the path the pages use.
 * DbHelper.ToDetails maps the DataTable into QuestionSheetItemsDetail objects, and
 * ArraryToDataTable turns those objects back into a table whose columns the display reads by name.
 */
using System.Data;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using Xunit;

namespace CALDETEC.Tests
{
	public class ActionsTests
	{
		[Fact]
		public void TheQuestionsOfASheetReachTheColumnsThePagesRead()
		{
			// a QuestionSheetItems row as sp_Questionnaire_nInsertQuestionSheet / nUpdateQuestionSheet write it
			var dt = new DataTable();
			dt.Columns.Add("nQuestionSheetItemID", typeof(int));
			dt.Columns.Add("nQuestionSheetID", typeof(int));
			dt.Columns.Add("nQuestionID", typeof(int));
			dt.Columns.Add("sQuestionText", typeof(string));
			dt.Columns.Add("nQuestionType", typeof(int));
			dt.Columns.Add("nOrderNo", typeof(int));
			// Values follow the column order: item 1, sheet 4, question 12, the text, type 2 and
			// order 3.
			dt.Rows.Add(1, 4, 12, "How did you hear of us?", 2, 3);

			// QuestionSheetItemsDB maps the rows, CustomerQuestionnaireList.Display reads the table
			QuestionSheetItemsDetail[] items = DbHelper.ToDetails<QuestionSheetItemsDetail>(dt);
			DataTable shown = ArraryToDataTable.rConvertArraryToDataTable(items, typeof(QuestionSheetItemsDetail));
			DataRow row = shown.Rows[0];
			// Going through ToString keeps the checks independent of the column types in the
			// rebuilt table.
			Assert.Equal("12", row["nQuestionID"].ToString());
			Assert.Equal("How did you hear of us?", row["sQuestionText"].ToString());
			Assert.Equal("2", row["nQuestionType"].ToString());
			Assert.Equal("3", row["nOrderNo"].ToString());
		}
	}
}
