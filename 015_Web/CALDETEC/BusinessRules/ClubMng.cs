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
			ps.AddRange(DbHelper.DetailParams(myClubEventType));
			ps.AddRange(DbHelper.DetailParams(oprDetail));
			return DbHelper.ExecuteNonQuery("sp_Club_nInsertClubEventType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateClubEventType(ClubEventTypeDetail ClubEventTypeDetail, OperatorDetail oprDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(ClubEventTypeDetail));
			ps.AddRange(DbHelper.DetailParams(oprDetail));
			return DbHelper.ExecuteNonQuery("sp_Club_nUpdateClubEventType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteClubEventType(int ID, OperatorDetail oprDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ID", ID));
			ps.AddRange(DbHelper.DetailParams(oprDetail));
			return DbHelper.ExecuteNonQuery("sp_Club_nDeleteClubEventType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertAttendMember(AttendMemberDetail MyAttendMemberDetail, OperatorDetail nOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(MyAttendMemberDetail));
			ps.AddRange(DbHelper.DetailParams(nOperator));
			return DbHelper.ExecuteNonQuery("sp_Club_nInsertAttendMember", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertMemberActivity(MemberActivityDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(myDetail));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_Club_nInsertMemberActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateMemberActivity(MemberActivityDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(myDetail));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_Club_nUpdateMemberActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteMemberActivity(int MemberActivityID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("MemberActivityID", MemberActivityID));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_Club_nDeleteMemberActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAttendMember(AttendMemberDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(myDetail));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_Club_nUpdateAttendMember", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteAttendMember(int AMID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("AMID", AMID));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_Club_nDeleteAttendMember", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
