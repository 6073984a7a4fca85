namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Debug;

	/// <summary>
	/// 房间租赁认购 (HouseRent/RentSubscribe.aspx, the page the rent flow pages send to). The first
	/// commit lacks it; this holds only what its process control (UCTempProcessDetail) calls.
	/// </summary>
	public class RentSubscribe : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;

		/// <summary>
		/// 当前用户的租赁流程文件路径 (the one the rent pages beside it, RentAdjustExpense and RentBackHouse, write)
		/// </summary>
		private string sGetXMLPath()
		{
			return "../" + this.nGetUserID().ToString() + ".xml";
		}

		/// <summary>
		/// 把租赁进程信息数据绑定到进程数据表格中: the HouseRentProcess rows of the user's rent flow file.
		/// </summary>
		public void BindProcess()
		{
			DataTable dt = new RentProcessMng().dtGetRentProcesses();
			DataSet ds = new DataSet("RentSubscribe");
			ds.Tables.Add(dt);
			try
			{
				ds.ReadXml(Server.MapPath(this.sGetXMLPath()));
			}
			catch (System.Security.SecurityException se)
			{
				TraceDebug.nWriteLog(1, "租赁管理", "RentSubscribe/BindProcess()", " 读XML文件异常:" + se.ToString());
			}
			DataTable dtProcess = ds.Tables["HouseRentProcess"] ?? dt;
			TraceDebug.nWriteLog(1, "租赁管理", "RentSubscribe/BindProcess()", " 进程数量:" + dtProcess.Rows.Count.ToString());
			this.dgdSaleTempProcess.DataSource = dtProcess;
			this.dgdSaleTempProcess.DataBind();
		}
	}
}
