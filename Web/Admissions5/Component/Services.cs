using System.Data;
using Admissions5.Common;

namespace Admissions5.Component
{
	/// <summary>The doctoral online registrations (zs_bswbxxb), one per applicant account.</summary>
	public class zs_bswbxxb : TableService<zs_bswbxxbData>
	{
		public override string TableName { get { return "zs_bswbxxb"; } }
		public override string[] KeyColumns { get { return new string[] { "userid" }; } }

		public zs_bswbxxbData GetDetails(string userid)
		{
			return Details(userid);
		}

		public int Update(zs_bswbxxbData data)
		{
			return UpdateRow(data);
		}
	}

	/// <summary>The registrations of a year (zs_sbm).</summary>
	public class RegistrationService : TableService<zs_sbmData>
	{
		public override string TableName { get { return "zs_sbm"; } }
		public override string[] KeyColumns { get { return new string[] { "nd", "bmh" }; } }

		public zs_sbmData GetDetails(string nd, string bmh)
		{
			return Details(nd, bmh);
		}

		public int Add(zs_sbmData data)
		{
			return Insert(data);
		}

		/// <summary>Updates the registration when it is there, else adds it.</summary>
		public int AddUpdate(zs_sbmData data)
		{
			return Save(data);
		}
	}

	/// <summary>The transfer applications of a year (zs_ss_tjxxb).</summary>
	public class TransferRecordService : TableService<zs_ss_tjxxbData>
	{
		public override string TableName { get { return "zs_ss_tjxxb"; } }
		public override string[] KeyColumns { get { return new string[] { "nd", "ksbh" }; } }

		public zs_ss_tjxxbData GetDetails(string nd, string ksbh)
		{
			return Details(nd, ksbh);
		}

		public int Add(zs_ss_tjxxbData data)
		{
			return Insert(data);
		}

		public int Update(zs_ss_tjxxbData data)
		{
			return UpdateRow(data);
		}

		/// <summary>Saves an application (申请) the applicant filled in: updated when there, else added.</summary>
		public int zs_ss_tjxxbsqAddUpdate(zs_ss_tjxxbData data)
		{
			return Save(data);
		}

		/// <summary>Saves a transfer record taken over from the score and registration data: updated when there, else added.</summary>
		public int zs_ss_tjxxbcjAddUpdate(zs_ss_tjxxbData data)
		{
			return Save(data);
		}
	}

	/// <summary>The user groups (t_comm_usergroup).</summary>
	public class t_comm_usergroup : TableService<t_comm_usergroupData>
	{
		public override string TableName { get { return "t_comm_usergroup"; } }
		public override string[] KeyColumns { get { return new string[] { "groupcode" }; } }

		public t_comm_usergroupData GetDetails(string groupcode)
		{
			return Details(groupcode);
		}

		public int Add(t_comm_usergroupData data)
		{
			return Insert(data);
		}

		public int Update(t_comm_usergroupData data)
		{
			return UpdateRow(data);
		}

		public int Delete(string groupcode)
		{
			return DeleteRow(groupcode);
		}

		/// <summary>Every user group, by code.</summary>
		public DataSet GetList()
		{
			return GetDynamic("", "groupcode");
		}
	}

	/// <summary>The users of the admissions office (sys_user).</summary>
	public class sys_user : TableQuery
	{
		public sys_user() : base(new Comm())
		{
		}

		public override string TableName { get { return "sys_user"; } }
	}
}
