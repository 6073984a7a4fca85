/*
 * Edits four descriptive fields of one competitor-building record, identified by nObjectID:
 * commerce, education, natural conditions and traffic. On first load, GetAndSetParameter reads the
 * company, project and object IDs into text boxes, which carry them across postbacks. For an
 * existing record it also fills and locks the fields. The shared UCButtonList drives a view/edit
 * cycle: Update unlocks the fields, Cancel reloads and relocks them, and Save writes the record.
 * On success, Save redirects back to this page so it starts again in view mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.Infrastructure;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// Competitor_Around 的摘要说明。
	/// </summary>
	public class Competitor_Around : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected TextBox txtNatureCondition;
		protected TextBox txtraffic;
		protected TextBox txtEducation;
		protected TextBox txtCommerce;
		protected Panel pnlAround;
		protected TextBox txtnObjectID;
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// 对网页的系统事件进行处理过程
		/// </summary>
		/// <param name="sender">被触发网页对象</param>
		/// <param name="e">发生的系统事件</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{				
				// Runs only on the first request; on postbacks the IDs are read back from the text
				// boxes instead of the query string.
				GetAndSetParameter();
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN 所需的构造函数调用。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);

			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region 自定义函数
		/// <summary>
		/// 用于获取ComeFromPage传过来的参数（在URL里的参数)
		/// </summary>
		private void GetAndSetParameter()
		{
			int nProjectID;
			int nCompanyID;

			//绑定指示信息控件【公司】
			if (Request.Params["nCompanyID"]!=null)
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = nGetCompanyID();
			// Missing query values fall back to nGetCompanyID and nGetProjectID from PageBase.
			txtnCompanyID.Text=nCompanyID.ToString();
			//绑定指示信息控件【项目】
			if (Request.Params["nProjectID"]!=null)
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
			{
				nProjectID = nGetProjectID();
			}

			txtnProjectID.Text=nProjectID.ToString();

			int nObjectID;
			if (Request.Params["nObjectID"]!=null)
				nObjectID=int.Parse(Request.Params["nObjectID"].ToString());
			else
				nObjectID=0;//0时表示没有记录，等着插入

			txtnObjectID.Text=nObjectID.ToString();

			// With nObjectID 0 nothing is loaded, and the fields are neither filled nor locked.
			if(nObjectID>0)
			{
				//需要提取该ID上的数据并刷新状态
				this.DataRefresh();
				// Puts the page in view mode: the fields are disabled, and DataRefresh has already
				// switched the button list with ibtListUpdate.
				LockmyUC(false);
			}
		}
		/// <summary>
		/// 用数据流中的数据刷新UC里的控件
		/// </summary>
		public void DataRefresh()
		{
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();
			// The IDs come from the text boxes filled by GetAndSetParameter, so that method or the
			// redirect back to this page must have run first; a null lookup leaves the four boxes
			// with whatever text they already hold.
			int nObjectID=int.Parse(this.txtnObjectID.Text);
			int nCompanyID=int.Parse(this.txtnCompanyID.Text);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"竞争楼盘（页面层）","DataRefresh()","nObjectID="+nObjectID.ToString());
			//根据ID查询到一个记录
			CompetitorBuildingDetail info = new CALDETEC.DataAccess.CompetitorBuildingDB().GetCompetitorBuildingInfo(nObjectID);
			//如果记录不是空，就把记录里的信息在页面表现出来
			if(info!=null)
			{
				this.txtCommerce.Text = info.sCommerce;
				this.txtEducation.Text = info.sEducation;
				this.txtNatureCondition.Text = info.sNatureCondition;
				this.txtraffic.Text = info.sTraffic;
			}
		}
		/// <summary>
		/// 锁定所有控件 禁用时true ;使可用用 false。
		/// </summary>
		/// <param name="bEnable">set true for lock这是true时所有的控件禁用；这是false时所有的控件可以使用 </param>
		public void LockmyUC(bool bEnable)
		{
			// The argument is assigned straight to Enabled, so true enables and false disables.
			// Only direct children of pnlAround whose runtime type name is exactly TextBox or
			// DropDownList are touched, so nested controls and subclasses keep their state.
			foreach(Control ctr in this.pnlAround.Controls)
			{
				if(ctr.GetType().Name=="TextBox")
				{
					TextBox txt = (TextBox)ctr;
					txt.Enabled= bEnable;
				}
				else if(ctr.GetType().Name=="DropDownList")
				{
					DropDownList ddl = (DropDownList)ctr;
					ddl.Enabled= bEnable;
				}
			}
		}
		#endregion
	
		#region 更新数据所选控件事件
		/// <summary>
		/// 将输入内容保存到数据库
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				Update();
		}
		/// <summary>
		/// 更新数据所选控件事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Edit mode: the fields are enabled and the button list switches to its save/cancel
			// state.
			LockmyUC(true);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();
		}
		/// <summary>
		/// 将数据元素更新成原来的值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards the edits by reloading the stored record, then returns to view mode.
			DataRefresh();
			LockmyUC(false);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();
		}

		/// <summary>
		/// 更新一个记录
		/// </summary>
		private void Update()
		{
			// The record is fetched fresh and only the four edited fields are overwritten, so its
			// other fields keep their stored values; a null lookup skips both the save and the
			// error message.
			int nObjectID=int.Parse(this.txtnObjectID.Text);
			//根据ID提取出一个记录
			CompetitorBuildingDetail stcCompetitorBuilding = new CALDETEC.DataAccess.CompetitorBuildingDB().GetCompetitorBuildingInfo(nObjectID);
			//如果用该ID能查询到记录，就修改
			if (stcCompetitorBuilding!=null)
			{
				stcCompetitorBuilding.sCommerce = this.txtCommerce.Text;
				stcCompetitorBuilding.sEducation = this.txtEducation.Text;
				stcCompetitorBuilding.sNatureCondition = this.txtNatureCondition.Text;
				stcCompetitorBuilding.sTraffic = this.txtraffic.Text;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"竞争楼盘（ 页面层 ）","Update()更新数据入口参数0：",stcCompetitorBuilding,typeof(CALDETEC.Common.Data.CompetitorBuildingDetail));
				int nRet;
				try
				{
					nRet = new CALDETEC.DataAccess.CompetitorBuildingDB().nUpdateCompetitorBuilding(stcCompetitorBuilding);
				}
				catch
				{
					// Any exception from the update is turned into the code -31602, so it goes
					// through the same error lookup as a non-zero return.
					nRet = -31602;
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"竞争楼盘（页面层 ）","Update()更新数据f返回参数1：",nRet.ToString());
				//更新成功后，刷新数据
				if (nRet==0)
				{
					// On success the page redirects to itself with the same IDs plus
					// nReturnStatus=1; the new request reruns GetAndSetParameter and shows the
					// saved record locked.
					string sCompany = this.txtnCompanyID.Text;
					string sProject = this.txtnProjectID.Text;
					string myURL="Competitor_Around.aspx?nCompanyID="+sCompany+"&nProjectID="+sProject+"&nObjectID="+nObjectID+"&nReturnStatus=1";
					Response.Redirect(myURL);
				}
				else
				{
					try
					{
						// The return code is looked up in the error table so its description can
						// be shown in an alert; if that lookup throws, a fixed message is shown
						// instead.
						ErrorInformationsDetail stcError = new ErrorInformationsDB().GetErrorInformationsInfo(nRet);
						string sCallBack="<script language= javascript>alert('操作数据库错误："+stcError.sErrorDescription+"');</script>";
						Response.Write(sCallBack);
					}
					catch
					{
						string sCallBack="<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>";
						Response.Write(sCallBack);
					}
				}
			}
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();

		}
		#endregion

	}
}
