namespace Admissions5.Common
{
	/// <summary>
	/// 用户组 (t_comm_usergroup): one row per user group.
	/// Each field holds the column of the same name; the key is groupcode.
	/// </summary>
	public class t_comm_usergroupData
	{
		public string groupcode;
		public string groupdesc;
	}
}
