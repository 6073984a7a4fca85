/*
 * Displays the base details of one competitor building record read-only and sends add and edit
 * requests on to Competitor_New.aspx in the parent window. On the first request GetAndSetParameter
 * takes the company, project and record IDs from the request or from nGetCompanyID and
 * nGetProjectID, keeps them in text boxes, fills the county control and, for a record ID above
 * zero, loads and locks the form. Postback handlers read the IDs from those text boxes. Clicks
 * come from the button list user control: Update and Insert navigate the parent, Cancel reloads
 * and relocks, and Delete removes the record and redirects or alerts by result code.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// 竞争者详细的类.
	/// </summary>
	public class Competitor_ProjectBase : PageBase
	{
		//保存状态
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		//公司ID
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		//项目ID
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		//楼盘名称
		protected System.Web.UI.WebControls.TextBox txtObjectName;
		//联系方式
		protected System.Web.UI.WebControls.TextBox txtTelephone;
		//项目销售状态
		protected System.Web.UI.WebControls.DropDownList ddlSaleType;
		//地点
		protected System.Web.UI.WebControls.TextBox txtLocation;
		//物业用途
		protected System.Web.UI.WebControls.TextBox txtHouseUse;
		//开发商
		protected System.Web.UI.WebControls.TextBox txtDeveloper;
		//规划设计
		protected System.Web.UI.WebControls.TextBox txtPlaner;
		//建筑设计
		protected System.Web.UI.WebControls.TextBox txtDesigner;
		//承建公司
		protected System.Web.UI.WebControls.TextBox txtBuilder;
		//监理公司
		protected System.Web.UI.WebControls.TextBox txtSurveillanceCompany;
		//物业管理
		protected System.Web.UI.WebControls.TextBox txtHouseManage;
		//行业主管
		protected System.Web.UI.WebControls.TextBox txtIndustryCharge;
		//调查人
		protected System.Web.UI.WebControls.TextBox txtInvestigater;
		//调查时间
		protected System.Web.UI.WebControls.TextBox txtInvestigateDate;
		//客户来源分析
		protected System.Web.UI.WebControls.TextBox txtCustomerSource;
		//销售形式分析
		protected System.Web.UI.WebControls.TextBox txtSaleAnalyse;
		//项目评价
		protected System.Web.UI.WebControls.TextBox txtProjectScore;
		//调查总结
		protected System.Web.UI.WebControls.TextBox txtInvestigateResult;
		//myUC
		protected System.Web.UI.UserControl myUCButtonList;
		//竞争者ID
		protected System.Web.UI.WebControls.TextBox txtnObjectID;
		//pnlProjectBase
		protected System.Web.UI.WebControls.Panel pnlProjectBase;
		//UCCounty
		public System.Web.UI.UserControl UCCounty;

		/// <summary>
		/// Setup runs only on the first request; on postbacks the text boxes carry the IDs and
		/// edited values posted back, and reading the request again would overwrite them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{	
				//接受传过来的ID
				GetAndSetParameter();
				//初始化按钮
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Runs on every request, including postbacks, because event subscriptions are not kept
		/// between requests and the image button clicks must be hooked up before ASP.NET raises
		/// postback events. Only Delete, Cancel, Update and Insert of the button list are routed to
		/// this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			//注册一下按钮点击事件到自己的事件处理中
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
		}		
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//接受传过来的ID
		private void GetAndSetParameter()
		{
			// Each ID comes from Request.Params (query string, form, cookies or server variables)
			// when present, otherwise from the page base; a value that is present but not numeric
			// makes int.Parse throw instead of falling back.
			int intnCompanyID,intnProjectID;
			//参数不是空则获得传过来的参数，否则获得地址栏里传入的参数
			if(Request.Params["nCompanyID"] != null)
				intnCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				intnCompanyID = nGetCompanyID();
			//公司ID
			txtnCompanyID.Text = intnCompanyID.ToString();
            
			//同上
			if(Request.Params["nProjectID"] != null)
				intnProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				intnProjectID = nGetProjectID();
			//项目ID
			txtnProjectID.Text = intnProjectID.ToString();
            
			int intObjectID;
			// A missing nObjectID becomes 0, meaning there is no record, so the form stays blank
			// and editable.
			if(Request.Params["nObjectID"] != null)
				intObjectID = int.Parse(Request.Params["nObjectID"].ToString());
			else
				intObjectID = 0;
			//竞争者ID
			txtnObjectID.Text = intObjectID.ToString();

			//初始化城市下拉列表
			((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty("0","UCCounty_",true);
			// Example: nObjectID=12 loads record 12, shows its city in the county control and
			// disables every text box and drop-down list in the panel; nObjectID=0 skips all of
			// this.
			if(intObjectID > 0)
			{
				DataRefresh();	
				LockmyUC(false);
				((CALDETEC.Web.PublicPage.County)UCCounty).LockmyUC();
			}
		}

		/// <summary>
		/// 刷新数据.
		/// </summary>
		public void DataRefresh()
		{
			// The IDs are taken from the text boxes, not the request, so this also works when
			// called from the Cancel postback.
			int intObjectID = int.Parse(txtnObjectID.Text);
			int intnCompanyID = int.Parse(txtnCompanyID.Text);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"竞争楼盘（页面层）","DataRefresh()",
				"nObjectID="+intObjectID.ToString());

			// When no record comes back, the controls keep whatever they already showed.
			CALDETEC.Common.Data.CompetitorBuildingDetail objCompetitorBuilding = new CALDETEC.DataAccess.CompetitorBuildingDB().GetCompetitorBuildingInfo(intObjectID);
			if(objCompetitorBuilding != null)
			{
				txtObjectName.Text = objCompetitorBuilding.sObjectName;
				txtTelephone.Text = objCompetitorBuilding.sTelephone;
				txtLocation.Text = objCompetitorBuilding.sLocation;
				txtHouseUse.Text = objCompetitorBuilding.sHouseUse;
				txtDeveloper.Text = objCompetitorBuilding.sDeveloper;
				txtPlaner.Text = objCompetitorBuilding.sPlaner;
				txtDesigner.Text = objCompetitorBuilding.sDesigner;
				txtBuilder.Text = objCompetitorBuilding.sBuilder;
				txtSurveillanceCompany.Text = objCompetitorBuilding.sSurveillanceCompany;
				txtHouseManage.Text = objCompetitorBuilding.sHouseManage;
				txtIndustryCharge.Text = objCompetitorBuilding.sIndustryCharge;
				txtCustomerSource.Text = objCompetitorBuilding.sCustomerSource;
				txtSaleAnalyse.Text = objCompetitorBuilding.sSaleAnalyse;
				txtProjectScore.Text = objCompetitorBuilding.sProjectScore;
				txtInvestigateResult.Text = objCompetitorBuilding.sInvestigateResult;
				txtInvestigater.Text = objCompetitorBuilding.sInvestigater;
				txtInvestigateDate.Text = objCompetitorBuilding.dtInvestigateDate.ToShortDateString();
				// A stored date whose short form is 1900-1-1 is shown as an empty box rather than
				// as that date.
				if(txtInvestigateDate.Text == "1900-1-1")
					txtInvestigateDate.Text = "";
				((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty(objCompetitorBuilding.nCityID.ToString(),"UCCounty_",true);
				// Selects the sale type whose item value equals the stored number; if none
				// matches, the current selection stays.
				ddlSelected(ddlSaleType,objCompetitorBuilding.nSaleType.ToString());
				
			}
		}

		/// <summary>
		/// Finds the first item whose Value equals ID and makes it the only selected one; an empty
		/// ID or no match leaves the list unchanged. SelectedIndex is cleared to -1 first because a
		/// DropDownList throws when more than one item is marked selected. Example: with values 1,
		/// 2, 3 and ID "2", index 1 is selected.
		/// </summary>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID )
		{
			if(ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex =-1;
						ddlObject.Items[i].Selected = true;
						break;
					}

				}
			}
		}

		//控制显示项目UC是否可以编辑，传入True的时候可以输入或选择，传入FALSE相反
		public void LockmyUC(bool bEnable)
		{
			// Only direct children of pnlProjectBase are visited, and the type test compares the
			// exact class name, so controls nested in other containers or derived from TextBox or
			// DropDownList are left as they are.
			foreach( System.Web.UI.Control objControl in this.pnlProjectBase.Controls )
			{
				if(objControl.GetType().Name == "TextBox")
					((System.Web.UI.WebControls.TextBox)objControl).Enabled = bEnable;
				else if(objControl.GetType().Name == "DropDownList")
					((System.Web.UI.WebControls.DropDownList)objControl).Enabled = bEnable;
			}
		}
		/////////////////保存方法///////////////////
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Update();
		}
		///////////////修改方法////////////////////
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strReturnUrl = "";
			// Carries the current IDs, URL-encoded, with sSaveStatus=Update; the written script
			// sets parent.location, so the whole parent page moves to the edit page rather than
			// just this one.
			strReturnUrl = "Competitor_New.aspx?nReturnStatus=0&nCompanyID="+HttpUtility.UrlEncode(txtnCompanyID.Text)+"&nProjectID="+HttpUtility.UrlEncode(txtnProjectID.Text)+
				"&nObjectID="+HttpUtility.UrlEncode(txtnObjectID.Text)+"&sPageCode=CompetitorBuildingMain&sSaveStatus=Update";
			Response.Write("<script Language=javascript>parent.location.href='"+strReturnUrl+"';</script>");
		}
		////////////////放弃方法/////////////////////
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards typed changes by reloading the stored values, then locks the panel and the
			// county control again.
			DataRefresh();
			LockmyUC(false);
			((CALDETEC.Web.PublicPage.County)UCCounty).LockmyUC();
		}
		////////////////删除方法/////////////////////
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Delete();
		}
		////////////////增加方法///////////////////
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strReturnUrl = "";
			// Same navigation as the edit button but with sSaveStatus=Insert; the current
			// nObjectID is passed along as well.
			strReturnUrl = "Competitor_New.aspx?nReturnStatus=0&nCompanyID="+HttpUtility.UrlEncode(txtnCompanyID.Text)+"&nProjectID="+HttpUtility.UrlEncode(txtnProjectID.Text)+
				"&nObjectID="+HttpUtility.UrlEncode(txtnObjectID.Text)+"&sPageCode=CompetitorBuildingMain&sSaveStatus=Insert";
			Response.Write("<script Language=javascript>parent.location.href='"+strReturnUrl+"';</script>");
		}
		//////////////////////////////////////////
		private void Update()
		{ 
		}

		/// <summary>
		/// 删除竞争者.
		/// </summary>						
		public void Delete()
		{
		
			//检查输入
			if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(txtnObjectID.Text))
			{
				// Only the object ID is checked by IfStrToInt before parsing; the company and
				// project IDs are parsed straight from their text boxes.
				int intObjectID = int.Parse(txtnObjectID.Text);

				int intnCompanyID = int.Parse(txtnCompanyID.Text);

				int intnProjectID = int.Parse(txtnProjectID.Text);
						
				CALDETEC.Common.Data.OperatorDetail objOpera = new CALDETEC.Common.Data.OperatorDetail();
				objOpera.nCompanyID = intnCompanyID;
				objOpera.nOperatorID = nGetUserID();
				objOpera.nProjectID = intnProjectID;
				objOpera.sOperatorCode = Session["sUserName"].ToString();
				objOpera.dtOperatorDate = System.DateTime.Now.Date;
			
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"竞争楼盘（ 页面层 ）","Delete()","nObjectID="+
					intObjectID.ToString());

				int nDeleteResult = 0;
				try
				{
					// Any exception from the delete call is turned into the fixed code -31603, so
					// it takes the same lookup-and-alert path as a nonzero code returned by
					// nDeleteCompetitorBuilding.
					nDeleteResult = new CALDETEC.DataAccess.CompetitorBuildingDB().nDeleteCompetitorBuilding(intObjectID);
				}
				catch//在失败的时候会自动弹出警告框，所以这里需要抛出异常才能正常执行
				{
					nDeleteResult = -31603;
				}

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"竞争楼盘（ 页面层 ）","Delete()返回结果：","nDeleteResult="+
					nDeleteResult.ToString());

				// Zero means success: the parent goes to WaitAndRedirect.aspx with
				// CompetitorBuildingMain.aspx as ReturnUrl. The inner parameters are joined with
				// || instead of &, so they stay inside the ReturnUrl value rather than becoming
				// parameters of WaitAndRedirect.aspx. For company 3, project 5 and object 12, the
				// value ends ?nCompanyID=3||nProjectID=5||nObjectID=12||nReturnStatus=0.
				if(nDeleteResult == 0)
				{
					string strDeleteSubTable;
					strDeleteSubTable = "../Include/WaitAndRedirect.aspx?ReturnUrl=../MarketingManage/CompetitorBuildingMain.aspx?nCompanyID="+
						intnCompanyID.ToString()+"||nProjectID="+intnProjectID.ToString()+
						"||nObjectID="+intObjectID.ToString()+"||nReturnStatus=0";
					Response.Write("<script Language=javascript>parent.location.href='"+strDeleteSubTable+"';</script>");
				}
				else
				{
					// The code is looked up in ErrorInformationsDB and its description is alerted;
					// if the lookup throws or returns null (the sErrorDescription access then
					// throws), the catch shows a fixed alert instead.
					try
					{
						CALDETEC.Common.Data.ErrorInformationsDetail objErr 
							= new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nDeleteResult);
						string strMessageInfor = "<script language= javascript>alert('操作数据库错误："+objErr.sErrorDescription+"');</script>";
						Response.Write(strMessageInfor);
					}
					catch
					{
						string strMessage = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(strMessage);
					}	
				}
			
			}	


		}
	}
}
