/*
 * Shows and edits the equipment fields of one competitor building record: heating, cooling, hot
 * water, drinking water, TV, communication, intelligent systems and other. On the first request,
 * the query string fills the hidden company, project and object ID boxes, and a positive object ID
 * loads the record into locked text boxes. The button list user control drives a view and edit
 * cycle: Update unlocks the boxes, Cancel reloads and relocks them, and Save writes the text back
 * through CompetitorBuildingDB. A successful save redirects to this same page, while a failure
 * writes an alert with the error description.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data ;
using CALDETEC.DataAccess;
using CALDETEC.Web.Include;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// Competitor_Equipment 的摘要说明。
	/// </summary>
	public class Competitor_Equipment : PageBase 
	{
		#region "页面变量"
		//============== 页面 文本框 begin
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;     //保存标志，区分保存后是更新还是增加

		/// <summary>
		/// The company and project IDs are kept in these boxes so they survive postbacks and can be
		/// put into the redirect URL after a save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;


		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// Each of these eight boxes maps to one string property of CompetitorBuildingDetail, read
		/// in DataRefresh and written back in Update.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHeatingType;     //供热方式(文本)
		protected System.Web.UI.WebControls.TextBox txtCoolType;     //供冷方式(文本)
		protected System.Web.UI.WebControls.TextBox txtHotwater;     //生活热水(文本)
		protected System.Web.UI.WebControls.TextBox txtDrinkingwater;     //直饮水(文本)
		protected System.Web.UI.WebControls.TextBox txtTVType;     //电视（网络视频系统）(文本)
		protected System.Web.UI.WebControls.TextBox txtCommunicationType;     //通信系统（访客）(文本)
		protected System.Web.UI.WebControls.TextBox txtIntelligentize;     //智能化(文本)
		protected System.Web.UI.WebControls.TextBox txtOtherDivice;     //其他(文本)

		/// <summary>
		/// LockmyUC enables or disables only the controls placed directly in this panel.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlEquipment;

		//============== 页面 文本框 end

		//============== 页面 hidden 控件 begin

		protected System.Web.UI.WebControls.TextBox txtnObjectID;

		//============== 页面 hidden 控件 end

		//============== 页面 子用户控件 begin
		//------------------ 按钮 List 操作方式 begin
		protected System.Web.UI.UserControl myUCButtonList;
		
		//------------------ 按钮 List 操作方式 end
		//============== 页面 子用户控件 end
		#endregion
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Parameters are read only on the first request; on postbacks the IDs come back
				// from the boxes' view state.
				GetAndSetParameter();
				((UCButtonList)this.myUCButtonList).ChangeImgUrl() ;//按权限添加修改按钮
			}
		}
		#region "子用户控件事件"
		/// <summary>
		/// Runs on every request, so the Load handler and the button Click handlers are attached
		/// before ASP.NET raises postback events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			//============= 添加子用户控件中的 click 处方法  begin
			//----------- 按钮 子用户控件 begin			
			((UCButtonList)this.myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
			((UCButtonList)this.myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
            ((UCButtonList)this.myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);
			//----------- 按钮 子用户控件 end
			//============= 添加子用户控件中的 click 处方法  end
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		#region "自定义函数 获取传入参数"
		private void GetAndSetParameter()
		{
			// A given nCompanyID is parsed to int and back, so a non-numeric value throws; without
			// one, nGetCompanyID supplies it.
			if (Request.Params["nCompanyID"]!= null)
				txtnCompanyID.Text = int.Parse(Request.Params["nCompanyID"].ToString()).ToString();
			else
				txtnCompanyID.Text =this.nGetCompanyID().ToString();
			
			if (Request.Params["nProjectID"]!= null)
				txtnProjectID.Text = int.Parse(Request.Params["nProjectID"].ToString()).ToString();
			else
				txtnProjectID.Text = this.nGetProjectID().ToString();

			int nObjectID ;
			// A missing nObjectID becomes 0, and only an ID above 0 loads a record; with 0 the
			// boxes stay empty and LockmyUC is not called.
			if (Request.Params["nObjectID"]!= null)
				nObjectID = int.Parse(Request.Params["nObjectID"].ToString());
			else
				nObjectID = 0  ;
			this.txtnObjectID.Text = nObjectID.ToString() ;
			if (nObjectID > 0)
			{
				// After loading, the boxes are locked so the record opens read-only until Update
				// is pressed.
				DataRefresh();
                this.LockmyUC(false);
			}
		}
		#endregion 
		#region "自定义函数 DataRefresh"
		/// <summary>
		/// 自定义函数 DataRefresh()
		/// </summary>
		public void DataRefresh()
		{
            ((UCButtonList)this.myUCButtonList).ibtListUpdate();

			// The IDs are read back from the hidden boxes, so GetAndSetParameter must have filled
			// them first.
			int nObjectID =  int.Parse(txtnObjectID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);

			TraceDebug.nWriteLog(0, "竞争楼盘（页面层）", "DataRefresh()", "nObjectID=" + nObjectID.ToString());
			CompetitorBuildingDB CompetitorBuildingDB = new CompetitorBuildingDB();
			CompetitorBuildingDetail CompetitorBuilding = CompetitorBuildingDB.GetCompetitorBuildingInfo(nObjectID);

			// If no record exists for the ID, the boxes keep whatever text they already had.
			if(CompetitorBuilding == null)
				return;

			txtHeatingType.Text = CompetitorBuilding.sHeatingType;
			txtCoolType.Text  = CompetitorBuilding.sCoolType;
			txtHotwater.Text = CompetitorBuilding.sHotwater;
			txtDrinkingwater.Text = CompetitorBuilding.sDrinkingwater;
			txtTVType.Text = CompetitorBuilding.sTVType;
			txtCommunicationType.Text = CompetitorBuilding.sCommunicationType;
			txtIntelligentize.Text = CompetitorBuilding.sIntelligentize;
			txtOtherDivice.Text = CompetitorBuilding.sOtherDivice;
		}

		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// Selects the first item whose Value equals ID after clearing the current selection.
			// For example, with values "1", "2", "3" and ID "2", index 1 ends up selected. An
			// empty ID or no match leaves the list unchanged.
			if(ID != "")
			{
				for(int i = 0; i < ddlObject.Items.Count; i ++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}

		}

		public void LockmyUC(bool bEnable)
		{
			foreach(Control ctlObj in pnlEquipment.Controls)
			{
				// Type names are compared exactly, so subclasses and controls nested in other
				// containers are not changed.
				if (ctlObj.GetType().Name  == "TextBox")
					((TextBox)ctlObj).Enabled = bEnable ;
				else
					if (ctlObj.GetType().Name  == "DropDownList")
					((DropDownList)ctlObj).Enabled = bEnable ;
			}
		}
		#endregion 
		#region 按钮事件处理
		/// <summary>
		/// 保存处理
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Update();
		}
		/// <summary>
		/// 编辑处理
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocking the boxes and switching to Save and Cancel starts edit mode; nothing is
			// written until Save.
			LockmyUC(true);
			((UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();
		}
		/// <summary>
		/// 取消处理
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel discards edits by reloading the stored values before locking again.
			DataRefresh();
			LockmyUC(false);
			((UCButtonList)this.myUCButtonList).ibtListUpdate();
			
		}
		#endregion
		/// <summary>
		/// Update 更新数据
		/// </summary>
		private void Update()
		{
			int nObjectID =  int.Parse(txtnObjectID.Text);
			//--------- 先取得对应数据证记录
			CompetitorBuildingDB CompetitorBuildingDB = new CompetitorBuildingDB();
			// The record is fetched fresh, so only the eight equipment properties change and every
			// other field keeps its stored value.
			CompetitorBuildingDetail CompetitorBuilding = CompetitorBuildingDB.GetCompetitorBuildingInfo(nObjectID);
			if(CompetitorBuilding != null)
			{
				//=== 取得页面值到相应对象
				CompetitorBuilding.sHeatingType = txtHeatingType.Text ;
				CompetitorBuilding.sCoolType = txtCoolType.Text ;
				CompetitorBuilding.sHotwater = txtHotwater.Text ;
				CompetitorBuilding.sDrinkingwater = txtDrinkingwater.Text ;
				CompetitorBuilding.sTVType = txtTVType.Text ;
				CompetitorBuilding.sCommunicationType = txtCommunicationType.Text ;
				CompetitorBuilding.sIntelligentize = txtIntelligentize.Text ;
				CompetitorBuilding.sOtherDivice = txtOtherDivice.Text ;
			
				TraceDebug.nWriteLog(1, "竞争楼盘（ 页面层 ）", "Update()更新数据入口参数0：", CompetitorBuilding, typeof(CompetitorBuildingDetail)); 
				//===== 调用数据层更新 
				int nRet;
				// Any exception from the data layer becomes the code -31602, so it takes the same
				// error-lookup path as a nonzero return.
				try
				{
					nRet=new CompetitorBuildingDB().nUpdateCompetitorBuilding(CompetitorBuilding);
				}
				catch
				{
					nRet = -31602;
				}	
				TraceDebug.nWriteLog(3, "竞争楼盘（页面层 ）", "Update()更新数据f返回参数1：", nRet.ToString()); 

				//--------- 根据更新反应到页面显示信息
				if(nRet == 0)
				{
					string nnCompanyID = txtnCompanyID.Text;
					string nnProjectID = txtnProjectID.Text;

					// The page redirects to itself with the same IDs, so the new request reloads
					// the saved record locked. Response.Redirect ends this response, so the button
					// reset after this block runs only when the save did not succeed.
					String strNextUrl = "Competitor_Equipment.aspx?nCompanyID=" + nnCompanyID
						+ "&nProjectID=" + nnProjectID
						+ "&nObjectID=" + nObjectID + "&nReturnStatus=5";
					Response.Redirect (strNextUrl);
				}
				else
				{
					try
					{
						// The nonzero code is looked up in the error table, and its description is
						// shown in a browser alert. If the lookup or reading its description
						// throws, a fixed alert is written instead.
						ErrorInformationsDB errDB = new ErrorInformationsDB();
						ErrorInformationsDetail errDetail =  errDB.GetErrorInformationsInfo(nRet);
						string str;
						str="<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
						Response.Write(str);
					}
					catch
					{
						String str1;
						str1="<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>";
						Response.Write(str1);
					}
				}
			}
            ((UCButtonList)this.myUCButtonList).ibtListUpdate();
		}
	}
}
