/*
 * Lets a user pick target customers from a paged DataGrid, filtered by free-text fields and phase,
 * by a first-letter button, or by a saved query template, and then returns the chosen IDs to
 * OpportunityGroupManage.aspx. The selection lives in lstCust across postbacks, and hidden text
 * boxes keep the page's context and last filter. Every rebind follows the same order:
 * GetCheckCustID saves the current page's ticks into lstCust, dgdCustSelBind reloads the grid, and
 * CheckSelCust re-ticks the rows. An IFRAME written into lblListFrame shows one of ten detail tabs
 * for the grid's selected customer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.ApplicationConfig;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Web;

namespace CALDETEC.Web.OpportunityManage
{	
	/// <summary>
	/// Uses the base page's nGetProjectID, nGetCompanyID, nGetUserID, nGetRoleID and
	/// CALDETEC_PageInit for defaults and page setup.
	/// </summary>
	public class OpportunityO2C : PageBase
	{
		protected System.Web.UI.WebControls.Label lblCust1; 
		protected System.Web.UI.WebControls.Label lblTotalAmount;
		protected System.Web.UI.WebControls.Label lblCust2; 
		protected System.Web.UI.WebControls.Label lblCust3; 
		protected System.Web.UI.WebControls.Label lblCurAmount;
		protected System.Web.UI.WebControls.Label lblCust4; 
		protected System.Web.UI.WebControls.Label lblCustName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblSpell;
		protected System.Web.UI.WebControls.TextBox txtSpell;
		protected System.Web.UI.WebControls.Label lblTel; 
		protected System.Web.UI.WebControls.TextBox txtTel;  
		protected System.Web.UI.WebControls.Label lblIden;  
		protected System.Web.UI.WebControls.TextBox txtIdentity;
		protected System.Web.UI.WebControls.Label lblPhase;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID;

		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.HyperLink hlkCustQry;
		protected System.Web.UI.WebControls.ImageButton ibtCustQry;
		protected System.Web.UI.WebControls.TextBox txtQryType;		
		/// <summary>
		/// Holds the spell filter that is actually applied, so paging can reuse it; the letter
		/// buttons store "1++" plus a letter here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSpell2;

		protected System.Web.UI.WebControls.ImageButton ibtA;
		protected System.Web.UI.WebControls.ImageButton ibtB;
		protected System.Web.UI.WebControls.ImageButton ibtC;
		protected System.Web.UI.WebControls.ImageButton ibtD;
		protected System.Web.UI.WebControls.ImageButton ibtE;
		protected System.Web.UI.WebControls.ImageButton ibtF;
		protected System.Web.UI.WebControls.ImageButton ibtG;
		protected System.Web.UI.WebControls.ImageButton ibtH;
		protected System.Web.UI.WebControls.ImageButton ibtI;
		protected System.Web.UI.WebControls.ImageButton ibtJ;
		protected System.Web.UI.WebControls.ImageButton ibtK;
		protected System.Web.UI.WebControls.ImageButton ibtL;
		protected System.Web.UI.WebControls.ImageButton ibtM;
		protected System.Web.UI.WebControls.ImageButton ibtN;
		protected System.Web.UI.WebControls.ImageButton ibtO;
		protected System.Web.UI.WebControls.ImageButton ibtP;
		protected System.Web.UI.WebControls.ImageButton ibtQ;
		protected System.Web.UI.WebControls.ImageButton ibtR;
		protected System.Web.UI.WebControls.ImageButton ibtS;
		protected System.Web.UI.WebControls.ImageButton ibtT;
		protected System.Web.UI.WebControls.ImageButton ibtU;
		protected System.Web.UI.WebControls.ImageButton ibtV;
		protected System.Web.UI.WebControls.ImageButton ibtW;
		protected System.Web.UI.WebControls.ImageButton ibtX;
		protected System.Web.UI.WebControls.ImageButton ibtY;
		
		/// <summary>
		/// Grid rows carry the customer ID in cell 0, the name in cell 1, and a "chkData1"
		/// checkbox; the handlers below read these cells by position.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdO2C;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;	
		protected System.Web.UI.WebControls.Label lblListFrame;
		protected System.Web.UI.WebControls.ImageButton ibtComfirmCustSel;
		protected System.Web.UI.WebControls.ImageButton ibtCancelCustSel;
		/// <summary>
		/// Keeps the selected customer IDs as item values across postbacks; every ID comparison
		/// parses these values with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;

		/// <summary>
		/// These text boxes carry context and the last filter between postbacks through their
		/// posted values, since the page keeps no other state of its own.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnGroupID;
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCurCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnCurUserID;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		/// <summary>
		/// "1" switches dgdCustSelBind to query-template mode; the query buttons and letter buttons
		/// set it back to "0".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		protected System.Web.UI.WebControls.TextBox txtnCurCustID;
		protected System.Web.UI.WebControls.TextBox txtsOperator;
		protected System.Web.UI.WebControls.TextBox txtsSpell;
		protected System.Web.UI.WebControls.TextBox txtsTelphone;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.TextBox txtsIdenID;
		protected System.Web.UI.WebControls.TextBox txtPhaseName;
		protected System.Web.UI.WebControls.TextBox txtnFinishStatus;
		protected System.Web.UI.WebControls.TextBox txtsGroupSumUP;
		protected System.Web.UI.WebControls.TextBox txtsCustDescription;
		protected System.Web.UI.WebControls.TextBox txtsGroupDescription;
		protected System.Web.UI.WebControls.TextBox txtdtPlanFinishDate;
		protected System.Web.UI.WebControls.TextBox txtdtPlanBeginDate;
		protected System.Web.UI.WebControls.TextBox txtsGroupName;		
		protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
		protected System.Web.UI.WebControls.TextBox txtsActlst;
		/// <summary>
		/// The customer list the page arrived with; cancelling sends this list back unchanged.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsCustlst;

		protected System.Web.UI.WebControls.TextBox txtReturnType;
		/// <summary>
		/// Current detail tab number, "0" to "9", passed to ReturnURL1 whenever the grid is rebound
		/// or its selection changes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsCurNo;
		protected System.Web.UI.WebControls.ImageButton ibtZ;

        private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				//初始化
				txtsCurNo.Text ="0";

                

				//传入参数
				if(Request.Params["nProjectID"] != null)
					txtnCurProjectID.Text =Request.Params["nProjectID"].ToString();
				else
					txtnCurProjectID.Text =nGetProjectID().ToString();

				if(Request.Params["nCompanyID"] != null)
					txtnCurCompanyID.Text =Request.Params["nCompanyID"].ToString();
				else
					txtnCurCompanyID.Text =nGetCompanyID().ToString();

				if(Request.Params["nUserID"] != null)
					txtnCurUserID.Text =Request.Params["nUserID"].ToString();
				else
					txtnCurUserID.Text =nGetUserID().ToString();

				if(Request.Params["nTemplateID"] != null)
				{
					txtnTemplateID.Text =Request.Params["nTemplateID"].ToString();
					// The presence of nTemplateID alone turns on template mode for the first bind.
					txtnPageType.Text ="1";
				}

				//查所有阶段信息
				ListAllPhaseID(int.Parse(txtnCurProjectID.Text));

				//查询目标客户选择列表数据
				dgdCustSelBind(txtnCurUserID.Text,"","","" ,"","");
				// Parameters added to this link later are joined with "**" rather than "&".
				hlkCustQry.NavigateUrl="../Include/WaitAndRedirect.aspx?ReturnURL=../PublicPage/CustomerQuery.aspx?nUrlType=2||sPageCode=OpportunityGroup||ReturnUrl=../Include/OperatorMain.aspx?sPageCode=OpportunityGroup$$ShowUrl=../OpportunityManage/OpportunityO2C.aspx?sPageCode=OpportunityGroup";
				

				//URL传来的集团参数
				if(Request.Params["nGroupID"] != null)
				{
					txtnGroupID.Text =Request.Params["nGroupID"].ToString();
					// nGroupID goes only into the link here and is left out of sAllURLParam.
					hlkCustQry.NavigateUrl=hlkCustQry.NavigateUrl+"**nGroupID="+Request.Params["nGroupID"].ToString();
				}
				
				//URL传来的往listbox控件里添加客户ID
				if(Request.Params["sCustlst"] != null && Request.Params["sCustlst"].ToString().Length > 0)
				{
					txtsCustlst.Text=Request.Params["sCustlst"].ToString();

					string[] arrCustID;
					// Each comma-separated entry becomes one list item whose text and value are
					// both the ID; later int.Parse calls expect every entry to be an integer, so
					// "3,,5" would fail there.
					arrCustID=Request.Params["sCustlst"].ToString().Split(',');

					for(int i=0;i<arrCustID.Length;i++)
						lstCust.Items.Add(new ListItem(arrCustID[i],arrCustID[i]));
				}
				// Runs after lstCust is filled so that rows bound above are ticked for the
				// incoming IDs.
				CheckSelCust();


				//返回页面类型
				//1=机会分群管理页面客户选择,2=活动分群管理页面客户选择,其它公用客户选择页面
				if(Request.Params["ReturnType"] != null)
					txtReturnType.Text=Request.Params["ReturnType"].ToString();

				//URL传来的往机会分群管理页面的参数
				txtsActlst.Text				=""+Request.Params["sActlst"];  
				// Concatenating with "" turns a missing parameter into an empty string rather than
				// null.
				txtsGroupName.Text			=""+Request.Params["sGroupName"]; 
				txtnFinishStatus.Text		=""+Request.Params["nFinishStatus"];		       
				txtdtPlanBeginDate.Text		=""+Request.Params["dtPlanBeginDate"]; 
				txtdtPlanFinishDate.Text	=""+Request.Params["dtPlanFinishDate"]; 
				txtnMarkingActivityID.Text	=""+Request.Params["nMarkingActivityID"]; 

				//把所有传入的参数拼出来，返回时传回去(除txtnGroupID)
				string sAllURLParam="";
				// Uses the raw request value, so a missing sCustlst adds "**sCustlst=" with
				// nothing after it.
				sAllURLParam=sAllURLParam+"**sCustlst="+Request.Params["sCustlst"];
				sAllURLParam=sAllURLParam+"**sActlst="+txtsActlst.Text;
				sAllURLParam=sAllURLParam+"**sGroupName="+txtsGroupName.Text;
				sAllURLParam=sAllURLParam+"**nFinishStatus="+txtnFinishStatus.Text;
				sAllURLParam=sAllURLParam+"**dtPlanBeginDate="+txtdtPlanBeginDate.Text; 
				sAllURLParam=sAllURLParam+"**dtPlanFinishDate="+txtdtPlanFinishDate.Text;
				sAllURLParam=sAllURLParam+"**nMarkingActivityID="+txtnMarkingActivityID.Text;
				sAllURLParam=sAllURLParam+"**ReturnType="+txtReturnType.Text;

				// All the context gathered above rides on the detailed-query link, which lets the
				// query page send the user back with the same state.
				hlkCustQry.NavigateUrl=hlkCustQry.NavigateUrl+sAllURLParam;
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			/************************设置用户权限************************/
			CALDETEC_PageInit(this);
			/*********************End 设置用户权限***********************/
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{		
			this.ibtQuery.Click		+=new ImageClickEventHandler(ibtQuery_Click);
			this.ibtCustQry.Click	+=new ImageClickEventHandler(ibtCustQry_Click);
			
			this.ibtA.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtB.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtC.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtD.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtE.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtF.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtG.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtH.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtI.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtJ.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtK.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtL.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtM.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtN.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtO.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtP.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtQ.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtR.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtS.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtT.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtU.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtV.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtW.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtX.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtY.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtZ.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			
			
			this.dgdO2C.PageIndexChanged				+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdO2C_PageIndexChanged);
			this.dgdO2C.SelectedIndexChanged			+=new System.EventHandler(this.dgdO2C_SelectedIndexChanged);
			
			this.ibtCustomerData.Click					+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerConnection.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerEvent.Click					+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerAction.Click				+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerFamily.Click				+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerProfession.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerCognition.Click				+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerPurchase.Click				+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerQuestionnaire.Click			+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerOpportunityInfo.Click		+=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			
			this.ibtComfirmCustSel.Click				+=new System.Web.UI.ImageClickEventHandler(this.ibtComfirmCustSel_Click);
			this.ibtCancelCustSel.Click					+=new System.Web.UI.ImageClickEventHandler(this.ibtCancelCustSel_Click);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//查所有阶段信息
		private void ListAllPhaseID(int nProjectID)
		{
			
			// Asks for the phase ID, name and rate of every phase whose nProjectID equals the
			// given project; the condition operator sits at the front of each sValue entry.
			string[] sField	={"nOpportunityPhaseID","sPhaseName","dlPhaseRate"};
			string[] sKey	={"nProjectID"};
            string[] sValue = { "=" + nProjectID.ToString() };

            TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ListAllPhaseID", sField);
            TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ListAllPhaseID", sKey);
            TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ListAllPhaseID", sValue);

            OpportunityPhasesDB phasedb = new OpportunityPhasesDB();
            OpportunityPhasesDetail[] phasedetail = phasedb.GetOpportunityPhasesInfo(sField, sKey, sValue);

            TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ListAllPhaseID", phasedetail, typeof(OpportunityPhasesDetail));
            // The detail array becomes a DataTable so the drop-down can bind to it.
            DataTable dtb = ArraryToDataTable.rConvertArraryToDataTable(phasedetail, typeof(OpportunityPhasesDetail));

            ddlPhaseID.DataSource = dtb;
			ddlPhaseID.DataBind();
			
			// The "-1" entry at the top means no phase filter; the query handlers test for this
			// value and otherwise pass the selected phase's text.
			ddlPhaseID.Items.Insert(0, new ListItem("==选择所有==", "-1"));
			ddlPhaseID.Items[0].Selected=true;
		}

		//查询数据绑定目标客户选择列表
		public void dgdCustSelBind(string sOperatorID ,string sName ,string sTelphone ,string sSpell ,string sIdenID ,string sPhaseName)
		{
			// Saves the filter into hidden boxes as it is applied.
			txtsOperator.Text=sOperatorID;
			txtsName.Text		=sName;
			txtsTelphone.Text	=sTelphone;
			txtsSpell.Text		=sSpell; 
			txtPhaseName.Text	=sPhaseName; 
			txtsIdenID.Text		=sIdenID; 

			DataTable dsCustomerSel = new DataTable();
			CustomersDetail[] customerdetail = null;

			// Template mode takes rows from the saved template and ignores every text filter.
			if(txtnPageType.Text=="1")
			{
				CustomersDB db =new CustomersDB();							
				customerdetail = db.rFindQueryTemplateCustomer(int.Parse(txtnCurProjectID.Text),int.Parse(txtnTemplateID.Text),int.Parse(nGetUserID().ToString()),int.Parse( nGetRoleID().ToString()));
				QueryTemplateDetail qrytempdetail = new QueryTemplateDB().GetQueryTemplateInfo(int.Parse(txtnTemplateID.Text));

				// Here the total shown is the template's nQueryCount, or 0 if the template is not
				// found, not the number of rows returned.
				int iTableCustomerCount=0;
				if(qrytempdetail != null)
					iTableCustomerCount = qrytempdetail.nQueryCount;

				this.lblTotalAmount.Text =iTableCustomerCount.ToString();

				dsCustomerSel = ArraryToDataTable.rConvertArraryToDataTable(customerdetail, typeof(CustomersDetail));
			}
			else
			{				
				//拼音查询:1++后接首字母
				if(sSpell.Length >3 && sSpell.Substring(0,3)=="1++")
				{			
					string[] sField	={"*"};

					string[] sKey	={"nRoleID","sNameSpell","nProjectID","nOperatorID"};
					// sKey and sValue pair up by position, so the two arrays must stay the same
					// length and order. Doubling single quotes keeps a typed quote inside the SQL
					// literal.
					string[] sValue	={" = "+nGetRoleID().ToString(),"like '"+sSpell.Substring(3,1).Replace("'","''")+"%'","="+nGetProjectID().ToString()," = "+nGetUserID().ToString()};

					TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sField);
					TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sKey);
					TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sValue);

					CustomersDB db =new CustomersDB();	

					// The total count comes from a separate count call with the same conditions,
					// ahead of the row fetch.
					int iTableCustomerCount = db.nGetCustomerNumber(sKey,sValue);
					lblTotalAmount.Text =iTableCustomerCount.ToString();
					customerdetail = db.GetCustomersInfo(sField,sKey,sValue);
					dsCustomerSel = ArraryToDataTable.rConvertArraryToDataTable(customerdetail, typeof(CustomersDetail));

				}
				else
				{					
					string[] sField	={ "*" };

					string[] sKey	={ "nRoleID","sName","sTelephone","sNameSpell","sOpportunityPhaseName","sCertificateNo","nProjectID","nOperatorID"};
					// Each text filter becomes like '%text%', so an empty box gives like '%%'.
					string[] sValue	={ " = "+nGetRoleID().ToString(),"like '%"+sName.Replace("'","''")+"%'","like '%"+sTelphone.Replace("'","''")+"%'","like '%"+sSpell.Replace("'","''")+"%'","like '%"+sPhaseName.Replace("'","''")+"%'","like '%"+sIdenID.Replace("'","''")+"%'","="+nGetProjectID().ToString() , " = "+nGetUserID().ToString()};

					TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sField);
					TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sKey);
					TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sValue);

					CustomersDB db =new CustomersDB();	
					
					int iTableCustomerCount = db.nGetCustomerNumber(sKey,sValue);
					lblTotalAmount.Text =iTableCustomerCount.ToString();
					customerdetail = db.GetCustomersInfo(sField,sKey,sValue);
					dsCustomerSel = ArraryToDataTable.rConvertArraryToDataTable(customerdetail, typeof(CustomersDetail));

				}
			}

			int iRecordCount=dsCustomerSel.Rows.Count;
			int iPageCount;
			int iPagesize=dgdO2C.PageSize;
			// Page count is a ceiling division; for example, 25 rows with PageSize 10 gives 2
			// remainder 5, so 3 pages, and 0 rows gives 0 pages.
			if (iRecordCount % iPagesize == 0)
			{
				iPageCount=iRecordCount/iPagesize;
			}
			else
			{
				iPageCount=iRecordCount/iPagesize+1;
			}
			// Goes back to the first page when the new result has fewer pages than the current
			// index, such as page index 3 after a query that returns 2 pages.
			if(iPageCount <= dgdO2C.CurrentPageIndex || dgdO2C.CurrentPageIndex <0)
			{
				dgdO2C.CurrentPageIndex=0;
			}			
			// Keeps the selection inside the rows on the current page; for example, 25 rows on
			// page index 2 leaves 5 rows, so a SelectedIndex of 7 is reset to 0.
			if(dgdO2C.SelectedIndex==-1 || dgdO2C.SelectedIndex >= (iRecordCount-(dgdO2C.CurrentPageIndex*dgdO2C.PageSize)))
			{
				dgdO2C.SelectedIndex=0;
			}
			
			dgdO2C.DataSource=dsCustomerSel;
			dgdO2C.DataBind();

			txtnCurCustID.Text="0";
			// With no rows, the current customer stays "0", and neither the row count label nor
			// the IFRAME is refreshed.
			if(iRecordCount >0)
			{
				lblCurAmount.Text		=iRecordCount.ToString();
				// A blank ID cell falls back to "0"; otherwise the untrimmed cell text is stored.
				txtnCurCustID.Text		=dgdO2C.SelectedItem.Cells[0].Text.Trim() != "" ? dgdO2C.SelectedItem.Cells[0].Text : "0"; 

				ReturnURL1(this.txtsCurNo.Text);
			}
		}

		//图片URL初始化
		private void ImageUrlinitial1()
		{
			// Resets all ten tab images to their normal state before ReturnURL1 highlights one of
			// them.
			TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ImageUrlinitial", "Images Initial");

			ibtCustomerData.ImageUrl		="../Images/cus-an01.gif";  
			ibtCustomerEvent.ImageUrl		="../Images/cus-an02.gif"; 
			ibtCustomerAction.ImageUrl		="../Images/cus-an03.gif"; 
			ibtCustomerConnection.ImageUrl	="../Images/cus-an04.gif"; 
			ibtCustomerFamily.ImageUrl		="../Images/cus-an05.gif"; 
			ibtCustomerProfession.ImageUrl	="../Images/cus-an06.gif"; 
			ibtCustomerCognition.ImageUrl	="../Images/cus-an07.gif"; 
			ibtCustomerPurchase.ImageUrl	="../Images/cus-an08.gif"; 
			ibtCustomerQuestionnaire.ImageUrl="../Images/cus-an09.gif"; 
			ibtCustomerOpportunityInfo.ImageUrl="../Images/cus-an10.gif"; 
		}
		
		//按页签号显示当前客户对应的资料页面
		private void ReturnURL1(string sReturnStatus)
		{
			txtsCurNo.Text=sReturnStatus;
			string nCompanyID=txtnCurCompanyID.Text;
			string nProjectID=txtnCurProjectID.Text;
			string nCustomerID=txtnCurCustID.Text;
			// All three IDs are encoded, because they are placed inside a single-quoted src
			// attribute.
			string RequestURL="?nCompanyID="+EncodeUrlValue(nCompanyID)+"&nProjectID="+EncodeUrlValue(nProjectID)+"&nCustomerID="+EncodeUrlValue(nCustomerID)+"&nbtlVisible=2";

			ImageUrlinitial1();
			TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ReturnURL", RequestURL);

			// Tab numbers must match those assigned in ibtCustomerData_Click. Any other value
			// leaves the old IFRAME in place with no tab highlighted.
			switch (sReturnStatus)
			{
				case "0":
					lblListFrame.Text ="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerData.aspx"+RequestURL+"&sReturnStatus=0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerData.ImageUrl="../Images/cus-an01B.gif";  
					break;
				case "1":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerEvent.aspx"+RequestURL+"&sReturnStatus=1' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerEvent.ImageUrl="../Images/cus-an02B.gif";  
					break;
				case "2":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerAction.aspx"+RequestURL+"&sReturnStatus=2' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerAction.ImageUrl="../Images/cus-an03B.gif";  
					break;
				case "3":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerConnection.aspx"+RequestURL+"&sReturnStatus=3' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerConnection.ImageUrl="../Images/cus-an04B.gif";  
					break;
				case "4":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerFamily.aspx"+RequestURL+"&sReturnStatus=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerFamily.ImageUrl="../Images/cus-an05B.gif";  
					break;
				case "5":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerProfession.aspx"+RequestURL+"&nReturnStatus=5' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerProfession.ImageUrl="../Images/cus-an06B.gif";  
					break;
				case "6":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerCognition.aspx"+RequestURL+"&nReturnStatus=6' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerCognition.ImageUrl="../Images/cus-an07B.gif";  
					break;
				case "7":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerPurchase.aspx"+RequestURL+"&nReturnStatus=7' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerPurchase.ImageUrl="../Images/cus-an08B.gif";  
					break;
				case "8":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerQuestionnaire.aspx"+RequestURL+"&nReturnStatus=8' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerQuestionnaire.ImageUrl="../Images/cus-an09B.gif";  
					break;
				case "9":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerOpportunityInfo.aspx"+RequestURL+"&nReturnStatus=9' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerOpportunityInfo.ImageUrl="../Images/cus-an10B.gif";  
					break;
			}
		}
		
		//编码URL参数值(用于单引号HTML属性内)
		private static string EncodeUrlValue(string sValue)
		{
			// HttpUtility.UrlEncode leaves apostrophes as they are, so they are replaced with %27
			// to keep them from closing the attribute; null is treated as empty.
			return HttpUtility.UrlEncode(sValue == null ? "" : sValue).Replace("'", "%27");
		}

		private void ibtComfirmCustSel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检查选中客户ID，放入lstCust
			GetCheckCustID();

			// Repeats the sync done by GetCheckCustID. FindControl on a cell searches the row's
			// naming container, so chkData1 is found whichever cell index is used.
			bool blchk=false;
			for(int i=0;i<dgdO2C.Items.Count;i++)
			{
				if(((CheckBox)dgdO2C.Items[i].Cells[2].FindControl("chkData1")).Checked)
				{
					blchk=false;
					// IDs are compared as integers, so "07" and "7" count as the same customer.
					for(int j=0;j<lstCust.Items.Count;j++)
						if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
						{
							blchk=true;
							break;
						}
					if(!blchk)
						lstCust.Items.Add(new ListItem(dgdO2C.Items[i].Cells[1].Text,dgdO2C.Items[i].Cells[0].Text));
				}
				else
				{
					// Unticking a row on this page removes its first matching entry; selections
					// from other pages are left alone.
					for(int j=0;j<lstCust.Items.Count;j++)
						if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
						{
							lstCust.Items.RemoveAt(j);
							break;
						}
				}
			}
						
			//传入参数并返回原来的页面
			string URLParam="nProjectID="+txtnCurProjectID.Text;
			// The list sent back includes ticks from every page visited, because each page change
			// saved them into lstCust.
			string strCustlst=GetCustIDlst();
			URLParam=URLParam+"&sCustlst="+strCustlst;
			if(txtnGroupID.Text.Length >0)
				URLParam=URLParam+"&nGroupID="+txtnGroupID.Text;

			URLParam=URLParam+"&sActlst="+txtsActlst.Text;  
			URLParam=URLParam+"&sGroupName="+txtsGroupName.Text; 
			URLParam=URLParam+"&nFinishStatus="+txtnFinishStatus.Text;
			URLParam=URLParam+"&dtPlanBeginDate="+txtdtPlanBeginDate.Text; 
			URLParam=URLParam+"&dtPlanFinishDate="+txtdtPlanFinishDate.Text; 
			URLParam=URLParam+"&nMarkingActivityID="+txtnMarkingActivityID.Text;
			URLParam=URLParam+"&ReturnType="+txtReturnType.Text;

			// Sends the user back to the group page with the updated selection and the context it
			// originally passed in.
			string URL="OpportunityGroupManage.aspx?"+URLParam;
			Response.Redirect(URL);
		}

		//查询客户
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			// A manual query always leaves template mode.
			this.txtnTemplateID.Text="";
			this.txtnPageType.Text="0";			
			// Copying the spell here lets paging repeat this search without reading the visible
			// box again.
			this.txtSpell2.Text=this.txtSpell.Text;
			// Must run before the rebind, because DataBind rebuilds the rows and the current
			// page's ticks would be lost.
			GetCheckCustID();

			// "-1" is the "select all" entry; any other choice filters by the phase's display
			// text.
			if(this.ddlPhaseID.SelectedItem.Value=="-1")
				dgdCustSelBind(txtnCurUserID.Text,txtName.Text.Trim(),txtTel.Text.Trim(),txtSpell2.Text.Trim(),txtIdentity.Text.Trim(),"");
			else
				dgdCustSelBind(txtnCurUserID.Text,txtName.Text.Trim(),txtTel.Text.Trim(),txtSpell2.Text.Trim(),txtIdentity.Text.Trim(),this.ddlPhaseID.SelectedItem.Text);
			// Re-ticks rebound rows that are already in lstCust.
			CheckSelCust();
		}
		
		//查询客户(A-Z)
		private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.txtnTemplateID.Text="";
			this.txtnPageType.Text="0";			
			// For example, the ID "ibtA" gives Substring(3,1) = "A", so the spell becomes "1++A".
			// That branch of dgdCustSelBind ignores the name, phone, identity and phase filters
			// passed here.
			string strID=((System.Web.UI.WebControls.ImageButton)sender).ID.ToString();
			this.txtSpell2.Text="1++"+strID.Substring(3,1);
			GetCheckCustID();
			dgdCustSelBind(txtnCurUserID.Text,txtName.Text.Trim(),txtTel.Text.Trim(),txtSpell2.Text.Trim(),txtIdentity.Text.Trim(),"");
			CheckSelCust();
		}
		
		//转到详细查询
		private void ibtCustQry_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Follows the link built on first load, which carries the page context.
			Response.Redirect(hlkCustQry.NavigateUrl);
		}

		//取消选客户
		private void ibtCancelCustSel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//传入参数并返回原来的页面
			string URLParam="nProjectID="+txtnCurProjectID.Text;
			string strCustlst=GetCustIDlst();

			// Returns the list the page started with, so selections made here are discarded.
			URLParam=URLParam+"&sCustlst="+txtsCustlst.Text;

			if(txtnGroupID.Text.Length >0)
				URLParam=URLParam+"&nGroupID="+txtnGroupID.Text;

			URLParam=URLParam+"&sActlst="+txtsActlst.Text;  
			URLParam=URLParam+"&sGroupName="+txtsGroupName.Text; 
			URLParam=URLParam+"&nFinishStatus="+txtnFinishStatus.Text;
			URLParam=URLParam+"&dtPlanBeginDate="+txtdtPlanBeginDate.Text; 
			URLParam=URLParam+"&dtPlanFinishDate="+txtdtPlanFinishDate.Text; 
			URLParam=URLParam+"&nMarkingActivityID="+txtnMarkingActivityID.Text;
			URLParam=URLParam+"&ReturnType="+txtReturnType.Text;

			string URL="OpportunityGroupManage.aspx?"+URLParam;
			Response.Redirect(URL);
		}

		private void dgdO2C_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saves ticks from the page being left before the grid moves to the new page.
			GetCheckCustID();

			dgdO2C.CurrentPageIndex = e.NewPageIndex;

			// Rebuilds the query from the visible boxes plus the saved txtSpell2, so a letter
			// search stays in effect while paging.
			if(this.ddlPhaseID.SelectedItem.Value=="-1")
				dgdCustSelBind(txtnCurUserID.Text,txtName.Text.Trim(),txtTel.Text.Trim(),txtSpell2.Text.Trim(),txtIdentity.Text.Trim(),"");
			else
				dgdCustSelBind(txtnCurUserID.Text,txtName.Text.Trim(),txtTel.Text.Trim(),txtSpell2.Text.Trim(),txtIdentity.Text.Trim(),this.ddlPhaseID.SelectedItem.Text);
		
			CheckSelCust();
		}

		//选择其他需要查询详细信息的input
		private void ibtCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Uses the grid's selected row if its ID is positive, and 0 otherwise; a non-numeric
			// cell would make int.Parse throw.
			txtnCurCustID.Text="0";
			if(this.dgdO2C.SelectedItem!=null && int.Parse(this.dgdO2C.SelectedItem.Cells[0].Text) > 0)
				txtnCurCustID.Text=this.dgdO2C.SelectedItem.Cells[0].Text;

			string ibtID=((System.Web.UI.WebControls.ImageButton)sender).ID.ToString();
			string sReturnStatus="0";

			// Maps the clicked tab button to its tab number; an unknown button falls back to "0".
			switch (ibtID)
			{
				case "ibtCustomerData":
					sReturnStatus="0";
					break;
				case "ibtCustomerEvent":
					sReturnStatus="1";
					break;
				case "ibtCustomerAction":
					sReturnStatus="2";
					break;
				case "ibtCustomerConnection":
					sReturnStatus="3";
					break;
				case "ibtCustomerFamily":
					sReturnStatus="4";
					break;
				case "ibtCustomerProfession":
					sReturnStatus="5";
					break;
				case "ibtCustomerCognition":
					sReturnStatus="6";
					break;
				case "ibtCustomerPurchase":
					sReturnStatus="7";
					break;
				case "ibtCustomerQuestionnaire":
					sReturnStatus="8";
					break;
				case "ibtCustomerOpportunityInfo":
					sReturnStatus="9";
					break;
				default:
					break;
			}
			//返回链接
			ReturnURL1(sReturnStatus);
		}

		
		//当点击选择客户,选择列表单格其它按钮更换文章框目标客户ID
		private void dgdO2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Keeps the current tab and reloads the IFRAME for the newly selected customer.
			txtnCurCustID.Text=this.dgdO2C.SelectedItem.Cells[0].Text.Trim() != "" ? this.dgdO2C.SelectedItem.Cells[0].Text : "0";
			ReturnURL1(this.txtsCurNo.Text);
		}


		//已选客户ID列表
		private string GetCustIDlst()
		{
			// For example, items 12 and 15 give "12,15," and then "12,15" once the trailing comma
			// is trimmed; an empty list gives "".
			string strCustIDlst ="";
			for(int i = 0;i<lstCust.Items.Count;i++)
				strCustIDlst +=lstCust.Items[i].Value+",";
			if(strCustIDlst.Length >0)
				strCustIDlst=strCustIDlst.Substring(0,strCustIDlst.Length-1);

			TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "GetCustIDlst", strCustIDlst);

			return strCustIDlst;
		}
		
		//反选
		private void CheckSelCust()
		{
			// Clears every tick first, so only rows whose ID is in lstCust end up ticked.
			for(int i=0;i<dgdO2C.Items.Count;i++)
				((CheckBox)dgdO2C.Items[i].Cells[2].FindControl("chkData1")).Checked=false;

			for(int k=0;k<lstCust.Items.Count;k++)
			{
				for(int l=0;l<dgdO2C.Items.Count;l++)
				{
					if(int.Parse(lstCust.Items[k].Value)==int.Parse(dgdO2C.Items[l].Cells[0].Text))
						((CheckBox)dgdO2C.Items[l].Cells[2].FindControl("chkData1")).Checked=true;
				}
			}
		}

		//在翻页处理选客户时，要先把本页上打过钩的ID存入列表
		private void GetCheckCustID()
		{
			// Syncs the current page's checkboxes into lstCust: ticked rows are added once,
			// unticked rows are removed, and rows on other pages are untouched.
			bool blchk=false;
			for(int i=0;i<dgdO2C.Items.Count;i++)
			{
				if(((CheckBox)dgdO2C.Items[i].Cells[1].FindControl("chkData1")).Checked)
				{
					blchk=false;
					for(int j=0;j<lstCust.Items.Count;j++)
						if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
						{
							blchk=true;
							break;
						}
					if(!blchk)
						lstCust.Items.Add(dgdO2C.Items[i].Cells[0].Text);
				}
				else
				{
					for(int j=0;j<lstCust.Items.Count;j++)
						if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
						{
							lstCust.Items.RemoveAt(j);
							break;
						}
				}
			}
		}
	}
}
