/*
 * Wrappers for club event types, member activities and attend members, each a single stored
 * procedure call through DbHelper. Insert and update methods send the whole detail object followed
 * by the operator, while delete methods send one ID under a fixed name followed by the operator.
 * Every procedure name is sp_Club_ plus the method name, and the int returned is
 * DbHelper.ExecuteNonQuery's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Club between the pages and the data layer.</summary>
	public class ClubMng
	{

		public int nInsertClubEventType(ClubEventTypeDetail myClubEventType, OperatorDetail oprDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myClubEventType);
			DbHelper.AddDetail(ps, oprDetail);
			return DbHelper.ExecuteNonQuery("sp_Club_nInsertClubEventType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateClubEventType(ClubEventTypeDetail ClubEventTypeDetail, OperatorDetail oprDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, ClubEventTypeDetail);
			DbHelper.AddDetail(ps, oprDetail);
			return DbHelper.ExecuteNonQuery("sp_Club_nUpdateClubEventType", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The parameter is named ID here, but AMID and MemberActivityID in the other deletes. Each
		/// string must match what its own procedure expects.
		/// </summary>
		public int nDeleteClubEventType(int ID, OperatorDetail oprDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ID", ID));
			DbHelper.AddDetail(ps, oprDetail);
			return DbHelper.ExecuteNonQuery("sp_Club_nDeleteClubEventType", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Insert and update of attend members take the same detail type and differ only in which
		/// procedure runs.
		/// </summary>
		public int nInsertAttendMember(AttendMemberDetail MyAttendMemberDetail, OperatorDetail nOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, MyAttendMemberDetail);
			DbHelper.AddDetail(ps, nOperator);
			return DbHelper.ExecuteNonQuery("sp_Club_nInsertAttendMember", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The detail goes in before the operator, so the operator's parameters always come last in
		/// the list.
		/// </summary>
		public int nInsertMemberActivity(MemberActivityDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Club_nInsertMemberActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateMemberActivity(MemberActivityDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Club_nUpdateMemberActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteMemberActivity(int MemberActivityID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("MemberActivityID", MemberActivityID));
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Club_nDeleteMemberActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAttendMember(AttendMemberDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Club_nUpdateAttendMember", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// AMID is passed as given. Zero or a negative ID is not rejected here and reaches the
		/// procedure as is.
		/// </summary>
		public int nDeleteAttendMember(int AMID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("AMID", AMID));
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Club_nDeleteAttendMember", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
