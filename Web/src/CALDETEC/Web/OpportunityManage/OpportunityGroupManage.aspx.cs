/*
 * Creates or edits an opportunity group: a record with a name, plan dates, finish status,
 * descriptions, an optional marketing activity, a set of customers and a set of action templates.
 * On the first request Page_Load fills the form from query values, from the stored group
 * (InitGroupData), or from values sent back by the customer picker page. SetCurPage switches
 * between three panels that hold the data, customer and action tabs. The chosen customers live in
 * lstCust, while the chosen actions are the ticked rows of dgdOpptAction, which CheckSelAct
 * restores from lstAct. Saving passes both lists with an ActionGroupsDetail to ActionMng,
 * inserting when txtnGroupID is empty and updating otherwise, and then redirects.
 */
using System;

using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Collections;

namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// Several text boxes here (txtnCurProjectID, txtnGroupID, txtsCurNo, txtReturnType and others)
	/// carry page state between postbacks. lstCust and lstAct hold the chosen customer IDs and
	/// action template IDs.
	/// </summary>
	public class OpportunityGroupManage : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Panel pnlGroupData;
		protected System.Web.UI.WebControls.Panel pnlGroupCust;
		protected System.Web.UI.WebControls.Panel pnlGroupAct;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Label lblsGroupName;
		protected System.Web.UI.WebControls.TextBox txtsGroupName;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblMarketAct;
		protected System.Web.UI.WebControls.DropDownList ddlMarketing;
		protected System.Web.UI.WebControls.Label lbldtPlanBeginDate;
		protected System.Web.UI.WebControls.TextBox txtdtPlanBeginDate;
		protected System.Web.UI.WebControls.Label lbldtPlanFinishDate;
		protected System.Web.UI.WebControls.TextBox txtdtPlanFinishDate;
		protected System.Web.UI.WebControls.Label lblsGroupDescription;
		protected System.Web.UI.WebControls.TextBox txtsGroupDescription;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtnFinishStatus;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtsCustDescription;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtsGroupSumUP;
		protected System.Web.UI.WebControls.DataGrid dgdGroupCust;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo2;
		protected System.Web.UI.WebControls.ImageButton ibtElse;
		protected System.Web.UI.WebControls.Label lblListFrame2;
		protected System.Web.UI.WebControls.ImageButton ibtAddCust;
		protected System.Web.UI.WebControls.ImageButton ibtDelCust;
		protected System.Web.UI.WebControls.DataGrid dgdOpptAction;
		protected System.Web.UI.WebControls.TextBox txtnCurUserID;
		protected System.Web.UI.WebControls.TextBox txtnCurDependID;
		protected System.Web.UI.WebControls.TextBox txtnCurCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		/// <summary>
		/// Empty for a new group and set from the nGroupID query value when editing. On save and
		/// cancel, whether it is empty decides between the insert path and the update path.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnGroupID;
		protected System.Web.UI.WebControls.TextBox txtCurURL;
		protected System.Web.UI.WebControls.TextBox txtOldURL;
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.ImageButton btnPage3;
		protected System.Web.UI.WebControls.ImageButton btnPage4;
		/// <summary>
		/// Each item's Value is a customer ID. Its Text is that same ID when restored from the
		/// picker query, or the customer name when loaded by InitGroupData.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvActionName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Values are action template IDs, used only by CheckSelAct to tick rows of dgdOpptAction;
		/// saving reads the grid checkboxes, not this list.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstAct;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		/// <summary>
		/// ID of the customer row selected in dgdGroupCust, or "0" when there is none; it is passed
		/// to the customer frame pages.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurCustID;
		protected System.Web.UI.WebControls.LinkButton lnkPageGroupData;
		protected System.Web.UI.WebControls.LinkButton lnkPageGroupCust;
		protected System.Web.UI.WebControls.LinkButton lnkPageGroupAct;
		protected System.Web.UI.WebControls.TextBox txtQryStatus;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.TextBox txtReturnType;
		protected System.Web.UI.WebControls.LinkButton lnkbtnGroup;
		protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.CheckBox chkMarketAct;
        /// <summary>
        /// Tab code 0 to 9 as used by ReturnURL2; dgdGroupCustBind reopens this tab in the frame
        /// after each rebind.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsCurNo;
        protected System.Web.UI.WebControls.TextBox txtSpell2;
	
		/// <summary>
		/// All setup runs only on the first request; postbacks rely on view state. The order
		/// matters: the marketing list must be bound before a stored or returned activity ID can be
		/// selected, and the action grid must be bound before CheckSelAct ticks its rows.
		/// InitGroupData also runs before the sCustlst block, so lists coming back from the picker
		/// replace those loaded from the database.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( !IsPostBack )
			{
				//0、初始化
				//0.1、初始化控件参数
				txtsCurNo.Text = "0";
				//0.1、初始化系统参数
        if ( Request.Params["nProjectID"] != null )
          txtnCurProjectID.Text = Request.Params["nProjectID"].ToString();
        else
          txtnCurProjectID.Text = nGetProjectID().ToString();
				
				// Each ID is taken from the query when present, otherwise from the base page's
				// nGet helpers.
				if ( Request.Params["nCompanyID"] != null )
					txtnCurCompanyID.Text = Request.Params["nCompanyID"].ToString();
				else
					txtnCurCompanyID.Text = nGetCompanyID().ToString();
				
				// The dependence ID is always the project ID; it filters the action templates and
				// is stored as nProjectID on insert.
				txtnCurDependID.Text = txtnCurProjectID.Text;
				
				if ( Request.Params["nUserID"] != null )
					txtnCurUserID.Text = Request.Params["nUserID"].ToString();
				else
					txtnCurUserID.Text = nGetUserID().ToString();

				// When a template ID is passed, it is kept along with a page type of "1".
				if ( Request.Params["nTemplateID"] != null )
				{
					txtnTemplateID.Text = Request.Params["nTemplateID"].ToString();
					txtnPageType.Text = "1";
				}
				
				//1、初始化界面数据
				//1.2、初始化选项
				txtReturnType.Text = "2";
				// Return type defaults to "2"; only "1" sends save and cancel back to
				// OpportunityGroupPress.aspx instead of the group list.
				if ( Request.Params["ReturnType"] != null )
					txtReturnType.Text = Request.Params["ReturnType"].ToString();
				
				//1.2.0、初始化日期
				txtdtPlanBeginDate.Text = System.DateTime.Today.ToShortDateString();
				// Both plan dates default to today in the server's short date format, and
				// InitGroupData or the picker values overwrite them.
				txtdtPlanFinishDate.Text = System.DateTime.Today.ToShortDateString();

				// The group data tab is shown first; the picker return path switches to the
				// customer tab.
				pnlGroupData.Visible = true;
				pnlGroupCust.Visible = false;
				pnlGroupAct.Visible = false;

				// 默认关联营销活动
				chkMarketAct.Checked = true;

				// 初始化营销活动列表
				ListAllMarketing(int.Parse(txtnCurProjectID.Text));

				//绑定机会行动
				dgdOpptActionBind(txtnCurDependID.Text, "", "", "", "");

				//如果是修改，则需要对原有信息的初始化
				if ( Request.Params["nGroupID"] != null )
				{
					// A group ID in the query means editing, so the stored group is loaded into
					// the form.
					txtnGroupID.Text = Request.Params["nGroupID"].ToString();
					InitGroupData();
				}	

				//从客户选择返回时恢复数据
				if(Request.Params["sCustlst"] != null)
				{
					//初始化客户
					lstCust.Items.Clear();
					// Both lists are emptied so the picker's values replace any loaded by
					// InitGroupData just above.
					lstAct.Items.Clear();
					SetCurPage(2);

					string sCustLst=Request.Params["sCustlst"].ToString();
					// Entries that are not integers are skipped, so an empty list or a trailing
					// comma adds nothing. For example "12,,x,7" adds 12 and 7, each showing its ID
					// as text because names are not looked up here.
					string[] arrCust=sCustLst.Split(',');
					for(int i=0; i<arrCust.Length; i++)
					{
						int nCustID;
						if(int.TryParse(arrCust[i], out nCustID))
							lstCust.Items.Add(new ListItem(nCustID.ToString(),nCustID.ToString()));
					}
					//初始化行动
					string sActLst=Request.Params["sActlst"].ToString();
					// Action IDs are added without a numeric check, and an empty sActlst yields
					// one empty item; CheckSelAct only ticks rows for values that parse as
					// integers.
					string[] arrAct=sActLst.Split(',');
					for(int i=0; i<arrAct.Length; i++)
					{
						lstAct.Items.Add(new ListItem(arrAct[i],arrAct[i]));
					}

					// Each of these keys must be present on this path, because ToString on a
					// missing key throws.
					txtsGroupName.Text = Request.Params["sGroupName"].ToString();
					txtnFinishStatus.Text = Request.Params["nFinishStatus"].ToString();
					txtdtPlanBeginDate.Text = Request.Params["dtPlanBeginDate"].ToString();
					txtdtPlanFinishDate.Text = Request.Params["dtPlanFinishDate"].ToString();

					// 遍历营销活动列表选定营销活动
					ddlMarketing.SelectedIndex = -1;
					// Setting -1 first clears any earlier selection so only one item ends up
					// selected. If nothing matches, the DropDownList treats its first item, the
					// inserted value "0", as selected.
					for ( int i = 0;i < ddlMarketing.Items.Count ; i++ )
					{
						if ( ddlMarketing.Items[i].Value == Request.Params["nMarkingActivityID"].ToString() )
						{
							ddlMarketing.SelectedIndex = i;
							break;
						}
					}
				}
				// Bound on every first load so the grid shows whatever lstCust now holds from
				// either source.
				dgdGroupCustBind();
				// Rows are ticked only when lstAct may have been filled, from the stored group or
				// from the picker.
				if ( Request.Params["nGroupID"] != null || Request.Params["sCustlst"] != null )
					CheckSelAct();

				// ibtAddCust_Click passes the three long texts through session instead of the
				// query string; they are read once and then cleared, so a later visit starts
				// empty.
				if(Session["sGroupDescription"] != null)
					txtsGroupDescription.Text = Session["sGroupDescription"].ToString();
				if(Session["sOpportunitySumUp"] != null)
					txtsGroupSumUP.Text = Session["sOpportunitySumUp"].ToString();
				if(Session["sCustomerDescription"] != null)
					txtsCustDescription.Text = Session["sCustomerDescription"].ToString();

				if(Session["sGroupDescription"] != null)		Session["sGroupDescription"] = null;
				if(Session["sOpportunitySumUp"] != null)		Session["sOpportunitySumUp"] = null;
				if(Session["sCustomerDescription"] != null)		Session["sCustomerDescription"] = null;

			}
		}
		#region WebForm 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			// Handlers are attached before base.OnInit raises Init, and the base page's
			// CALDETEC_PageInit runs last.
			CALDETEC_PageInit(this);
		}		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lnkPageGroupData.Click += new System.EventHandler(this.lnkPageGroupData_Click);
			this.lnkPageGroupCust.Click += new System.EventHandler(this.lnkPageGroupCust_Click);
			this.lnkPageGroupAct.Click += new System.EventHandler(this.lnkPageGroupAct_Click);
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.chkMarketAct.CheckedChanged += new System.EventHandler(this.chkMarketAct_CheckedChanged);
			this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
			this.dgdGroupCust.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdGroupCust_PageIndexChanged);
			this.ibtCustomerData2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerConnection2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerEvent2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerAction2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerFamily2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerProfession2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerCognition2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerPurchase2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerQuestionnaire2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerOpportunityInfo2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtAddCust.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddCust_Click);
			this.ibtDelCust.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelCust_Click);
			this.btnPage3.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage3_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region "自定义函数"
		/// <summary>
		/// Loads into ddlMarketing every marketing activity whose nEntityID equals the project ID,
		/// then inserts an item with value "0" at index 0 meaning no activity. Other code relies on
		/// index 0: ibtSave_Click and chkMarketAct_CheckedChanged select it to detach the group,
		/// and InitGroupData treats it as unlinked.
		/// </summary>
		private void ListAllMarketing( int nProjectID )
		{
			// 输入参数
			string[] sColumn = new string[1];
			string[] sKeyColumn = new string[1];
			string[] sKeyValue = new string[1];
			
			sColumn[0] = "*";
			sKeyColumn[0] = "nEntityID";
			// Each sKeyValue entry pairs with the sKeyColumn entry at the same index and carries
			// its own comparison, here "=" plus the ID, for example "=5" for project 5.
			sKeyValue[0] = "=" + nProjectID.ToString();

			// 记录调用日志
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","dgdSalesActBind",sColumn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","dgdSalesActBind",sKeyColumn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","dgdSalesActBind",sKeyValue);

			// 接收变量
			DataAccess.MarketingActivityDB mMarketingActivityDB = new DataAccess.MarketingActivityDB();
			Common.Data.MarketingActivityDetail[] arrMarketingActivity = mMarketingActivityDB.GetMarketingActivityInfo(sColumn,sKeyColumn,sKeyValue);

			// 记录返回日志
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","dgdSalesActBind",arrMarketingActivity,typeof(CALDETEC.Common.Data.MarketingActivityDetail));
			
			// 执行绑定
			DataTable dtMarketingActivity = Common.ArraryToDataTable.rConvertArraryToDataTable(arrMarketingActivity,typeof(CALDETEC.Common.Data.MarketingActivityDetail));
			ddlMarketing.DataSource = dtMarketingActivity;
			ddlMarketing.DataBind();

			// 扩展营销活动列表，插入一项"不关联营销活动"
			ddlMarketing.Items.Insert(0, new ListItem("不关联营销活动", "0"));
		}
		/// <summary>
		/// 绑定所选客户
		/// </summary>
		public void dgdGroupCustBind()
		{
			// Builds "id1,id2, -1 " from lstCust. The trailing -1 keeps the list non-empty, so
			// with no customers rGetCustomerInfo receives just " -1 ". For example, IDs 3 and 8
			// give "3,8, -1 ".
			string Custlst="";
			//构造客户ID列表
			if( lstCust.Items.Count >0 )
			{
				for(int i=0;i<lstCust.Items.Count;i++)
				{
					Custlst=Custlst+lstCust.Items[i].Value+",";
				}
			}
			Custlst=Custlst+" -1 ";
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","dgdGroupCustBind",Custlst);			
			
			//回收客户资料
			CALDETEC.DataAccess.CustomersDB mCustDB = new CALDETEC.DataAccess.CustomersDB();
			CALDETEC.Common.Data.CustomersDetail[] arrCust = mCustDB.rGetCustomerInfo(Custlst);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","dgdGroupCustBind",arrCust,typeof(CALDETEC.Common.Data.CustomersDetail));
			DataTable dtCust=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrCust,typeof(CALDETEC.Common.Data.CustomersDetail));
            
			int SumPage;
			int RowCount = dtCust.Rows.Count;
			int nPageSize =dgdGroupCust.PageSize; 

			// The page count rounds up: 23 rows at page size 10 give 3 pages, and 0 rows give 0
			// pages, which forces the index back to 0.
			if( (RowCount % nPageSize) == 0 ) 
				SumPage = RowCount / nPageSize ;
			else 
				SumPage = (RowCount / nPageSize) + 1;
			// Resets an out-of-range page index, for instance after the last page's customers are
			// deleted; DataBind throws on an invalid CurrentPageIndex.
			if(SumPage <= dgdGroupCust.CurrentPageIndex || (dgdGroupCust.CurrentPageIndex) < 0)
				dgdGroupCust.CurrentPageIndex = 0;
			// Selection falls back to the first row when none is set or it points past the rows on
			// the current page. For example, 23 rows on page index 2 leave 3 rows, so a
			// SelectedIndex of 5 becomes 0.
			if( (dgdGroupCust.SelectedIndex == (-1)) || dgdGroupCust.SelectedIndex > (RowCount - (dgdGroupCust.CurrentPageIndex * dgdGroupCust.PageSize) - 1) )
				dgdGroupCust.SelectedIndex = 0;

			dgdGroupCust.DataSource=dtCust;
			dgdGroupCust.DataBind();
			// Defaults to customer 0 when the grid is empty.
			txtnCurCustID.Text = "0";		

			if(RowCount >0)
			{
				// Cell 0 of the selected row holds the customer ID, and the frame is reloaded for
				// that customer on the tab recorded in txtsCurNo.
				if(dgdGroupCust.SelectedItem.Cells[0].Text.Trim() != "" )
					txtnCurCustID.Text=dgdGroupCust.SelectedItem.Cells[0].Text;
				else
					txtnCurCustID.Text="0";		
				ReturnURL2(txtsCurNo.Text);
			}							
		}
		
		/// <summary>
		/// 绑定机会行动
		/// </summary>
		public void dgdOpptActionBind(string sDependID,string sTitle,string sRepresent,string sTimeFrom,string sTimeTo)
		{
			// Lists the action templates of one dependence ID, filtered by substrings of name and
			// description and by an optional creation date range. Page_Load passes empty filters,
			// so every template of the project is listed.
			CALDETEC.Web.Toolkit.CheckData mCheck=new CALDETEC.Web.Toolkit.CheckData();
			bool TimeFrom=false;//时间精度
			bool TimeTo=false;//时间精度

			// A date bound applies only when its text parses as a date. Otherwise the bounds fall
			// back to 1900-01-01 and 2900-01-01, which let every row through.
			TimeFrom=mCheck.IfStrtoDateTime(sTimeFrom.Trim());
			TimeTo=mCheck.IfStrtoDateTime(sTimeTo.Trim());

			string[] sColumn = new string[5];
			string[] sKeyColumn = new string[5];
			string[] sKeyValue = new string[5];

			sColumn[0]="nActionTemplateID";
			sColumn[1]="sActionTopic";
			sColumn[2]="sActionDescription";
			sColumn[3]="sActionScript";
			sColumn[4]="sHistoryCase";

			int nDependID;
			sKeyColumn[0]="nDependenceID";
			// A non-numeric dependence ID becomes "=0".
			sKeyValue[0]="="+(int.TryParse(sDependID, out nDependID) ? nDependID.ToString() : "0");
			
			sKeyColumn[1]="sActionName";
			// Single quotes are doubled inside the LIKE pattern, and an empty title gives '%%',
			// which matches any value.
			sKeyValue[1]="like '%"+sTitle.Trim().Replace("'","''")+"%'";
			
			sKeyColumn[2]="sActionDescription";
			sKeyValue[2]="like '%"+sRepresent.Trim().Replace("'","''")+"%'";
			
			
			sKeyColumn[3]="dtCreateDate";
			// The lower bound starts at midnight and the upper bound (below) ends at 23:59:59, so
			// the whole end day is included.
			if(TimeFrom)
 				sKeyValue[3]=" >= '"+sTimeFrom.Trim()+" 0:0:0' ";
			else
				sKeyValue[3]=" >= '1900-01-01 0:0:0' ";
			
			sKeyColumn[4]="dtCreateDate";
			if(TimeTo)
				sKeyValue[4]=" <= '"+sTimeTo.Trim()+" 23:59:59' ";
			else
				sKeyValue[4]=" <= '2900-01-01 0:0:0' ";
			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会：组新增/维护:界面层","dgdOpptActionBind",sColumn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会：组新增/维护:界面层","dgdOpptActionBind",sKeyColumn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会：组新增/维护:界面层","dgdOpptActionBind",sKeyValue);

			//回收机会行动资料
			CALDETEC.DataAccess.ActionTemplatesDB mActDB = new CALDETEC.DataAccess.ActionTemplatesDB();
			CALDETEC.Common.Data.ActionTemplatesDetail[] arrAct = mActDB.GetActionTemplatesInfo(sColumn,sKeyColumn,sKeyValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会：组新增/维护:界面层","dgdOpptActionBind",arrAct,typeof(CALDETEC.Common.Data.ActionTemplatesDetail));

			DataTable dtAct=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrAct,typeof(CALDETEC.Common.Data.ActionTemplatesDetail));
            
			int SumPage;
			int RowCount = dtAct.Rows.Count;
			int nPageSize =dgdOpptAction.PageSize; 

			if( (RowCount % nPageSize) == 0 ) 
				SumPage = RowCount / nPageSize ;
			else 
				SumPage = (RowCount / nPageSize) + 1;
			// Same rounding and page/selection guards as in dgdGroupCustBind.
			if(SumPage <= dgdOpptAction.CurrentPageIndex || (dgdOpptAction.CurrentPageIndex) < 0)
				dgdOpptAction.CurrentPageIndex = 0;
			if( (dgdOpptAction.SelectedIndex == (-1)) || dgdOpptAction.SelectedIndex > (RowCount - (dgdOpptAction.CurrentPageIndex * dgdOpptAction.PageSize) - 1) )
				dgdOpptAction.SelectedIndex = 0;

			// Cell 0 of each row is the template ID, and cell 2 holds the chkData checkbox that
			// GetActIDlst and CheckSelAct read.
			dgdOpptAction.DataSource=dtAct;
			dgdOpptAction.DataBind();
		}
		
		private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SetCurPage(1);
		}
		private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SetCurPage(2);
		}
		private void btnPage3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SetCurPage(3);
		}
		/// <summary>
		/// Leaves for the customer picker OpportunityO2C.aspx. Every field that must survive the
		/// trip goes in the query string, and the three long texts go in session. Page_Load's
		/// sCustlst branch reads these same keys back, so a key added here must also be restored
		/// there.
		/// </summary>
		private void ibtAddCust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUserID = nGetUserID().ToString();
			// Read and cleared by Page_Load when the picker sends the user back.
			Session["sGroupDescription"] = txtsGroupDescription.Text;
			Session["sOpportunitySumUp"] = txtsGroupSumUP.Text;
			Session["sCustomerDescription"] = txtsCustDescription.Text;

			// Joins the ticked action IDs with commas and drops the trailing comma: [4,9] gives
			// "4,9", and none gives "".
			string Actlst="";
			int[] arrActID=GetActIDlst();
			if(arrActID.Length >0)
			{
				for(int i=0;i<arrActID.Length;i++)
				{
					Actlst=Actlst+arrActID[i].ToString()+",";
				}
			}
			if(Actlst.Length >0)
				Actlst=Actlst.Substring(0,Actlst.Length-1);
			
			string Param = "nProjectID=" + txtnCurProjectID.Text ;
			// The group ID is passed only when editing, so the return trip is still treated as an
			// edit.
			if(txtnGroupID.Text.Length >0)	
				Param = Param + "&nGroupID=" + txtnGroupID.Text ;

			//构造客户ID列表
			string strCustlst=GetCustIDlst();
			Param=Param+"&sCustlst="+strCustlst ;
			Param=Param+"&sActlst="+Actlst ;

			Param = Param + "&sGroupName=" + txtsGroupName.Text ;
			Param = Param + "&nFinishStatus=" + txtnFinishStatus.Text ;
			Param = Param + "&dtPlanBeginDate=" + txtdtPlanBeginDate.Text ;
			Param = Param + "&dtPlanFinishDate=" + txtdtPlanFinishDate.Text ;
			// The list always holds at least the inserted value "0" item, so SelectedItem is
			// available.
			Param = Param + "&nMarkingActivityID=" + ddlMarketing.SelectedItem.Value;
			Param = Param + "&ReturnType=" + txtReturnType.Text ;
			string sRedirectLoc="../OpportunityManage/OpportunityO2C.aspx?"+Param;
			Response.Redirect(sRedirectLoc);
		}

		private void ibtDelCust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Checks each ticked row on the current page (chkData2 in cell 2) and removes from
			// lstCust the first item whose ID matches cell 0. The rebind then pulls the page index
			// back if the last page is now empty.
			for(int i=0;i<dgdGroupCust.Items.Count;i++)
			{
				if( ((CheckBox)dgdGroupCust.Items[i].Cells[2].FindControl("chkData2")).Checked)
				{
					for(int j=0;j<lstCust.Items.Count;j++)
					{
						if( int.Parse(lstCust.Items[j].Value) == int.Parse(dgdGroupCust.Items[i].Cells[0].Text) )
						{
							lstCust.Items.RemoveAt(j);
							break;
						}
					}
				}
			}
			dgdGroupCustBind();
		}
		#endregion
		/// <summary>
		/// 保存对机会组实体的修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The page's validators decide IsValid; on failure an alert script is written into the
			// response and nothing is saved.
			if( !Page.IsValid ) 
			{
				string strMes = "<script language= javascript>" 
					+ "alert('数据不完整或类型不对！');" 
					+ "</script>";
				Response.Write(strMes);
			}
			else
			{
                if (!chkMarketAct.Checked)
                {
                    // Unticking the link box forces the value "0" item, so the group is saved
                    // without a marketing activity.
                    ddlMarketing.SelectedIndex = 0;
                }
                // An empty group ID means a new group.
                if ( txtnGroupID.Text == "" )
                {
                    InsRecord();
                }
                else
                {
                    UpRecord();
                }
			}
		}
		
		/// <summary>
		/// 修改数据记录
		/// </summary>
		private void UpRecord()
		{
			//构造客户ID列表
			string strCustlst=GetCustIDlst();

			//构造行动ID数组列表
			int[] arrActID=GetActIDlst();
			
			//客户、行动至少要有一个后记录才能保存、
			if(strCustlst.Length ==0  ||  arrActID.Length == 0)
			{
				// A save needs at least one customer and one ticked action; otherwise only an
				// alert is written and the page stays.
				string strMes = "<script language= javascript>" 
					+ "alert('没有选择客户或机会行动！');" 
					+ "</script>";
				Response.Write(strMes);
			}
			else
			{
				//回收实体数据
				int nGroupID=int.Parse(txtnGroupID.Text);
				CALDETEC.DataAccess.ActionGroupsDB mDB = new CALDETEC.DataAccess.ActionGroupsDB();
				// The stored group is loaded first so fields not on this form keep their stored
				// values; only form-backed fields are overwritten.
				CALDETEC.Common.Data.ActionGroupsDetail mDetail=mDB.GetActionGroupsInfo(nGroupID);

				CALDETEC.Web.Toolkit.CheckData mCheck=new CALDETEC.Web.Toolkit.CheckData();

				mDetail.sGroupName = txtsGroupName.Text ;
				mDetail.sGroupDescription = txtsGroupDescription.Text ;
				mDetail.sOpportunitySumUp = txtsGroupSumUP.Text ;
				mDetail.sCustomerDescription = txtsCustDescription.Text ;
				// int.Parse throws if the finish status text is not an integer.
				mDetail.nFinishStatus = int.Parse( txtnFinishStatus.Text );
				mDetail.nMarkingActivityID  = int.Parse( ddlMarketing.SelectedItem.Value );

				// An unparsable date leaves the stored date unchanged instead of clearing it.
				if(mCheck.IfStrtoDateTime(txtdtPlanBeginDate.Text))
					mDetail.dtPlanBeginDate = System.DateTime.Parse(txtdtPlanBeginDate.Text);
				if(mCheck.IfStrtoDateTime(txtdtPlanFinishDate.Text))
					mDetail.dtPlanFinishDate = System.DateTime.Parse(txtdtPlanFinishDate.Text);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","UpRecord",mDetail,typeof(CALDETEC.Common.Data.ActionGroupsDetail));
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","UpRecord","客户ID序列");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","UpRecord",strCustlst);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","UpRecord","行动ID数组");
				foreach(int m in arrActID)
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","UpRecord",m.ToString());
				
				//回收操作人员资料
				CALDETEC.Common.Data.OperatorDetail mOperator = GetOperatorDetail();
				
				//更新对应的机会和机会行动以及两者的依赖关系
				CALDETEC.BusinessRules.ActionMng mMng = new CALDETEC.BusinessRules.ActionMng();
				// Updates the group with its customers and actions; a negative return is an error
				// code that nErrorNoToErrorString turns into text.
				int nOpptID = mMng.nUpdateActionGroups(mDetail,mOperator,strCustlst,arrActID);
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","UpRecord","Return: "+nOpptID.ToString());
				// On success, return type "1" goes back to OpportunityGroupPress for this group;
				// any other value goes through WaitAndRedirect to the group list.
				if(nOpptID < 0)
				{
					string strMes = "<script language= javascript>" + "alert('操作数据库错误：" + CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(nOpptID) + "');" + "</script>"; 
					Response.Write(strMes);
				}
				else //成功则跳转到到机会列表
				{
					//跳回机会组机会管理界面
					if(txtReturnType.Text == "1")
						Response.Redirect("OpportunityGroupPress.aspx?nGroupID="+txtnGroupID.Text+"&nProjectID="+txtnCurProjectID.Text);
					else
						Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityGroup.aspx");
				}
			}
		}
		/// <summary>
		/// 保存新增的实体记录
		/// </summary>
		private void InsRecord()
		{
			//构造客户ID列表
			string strCustlst=GetCustIDlst();

			//构造行动ID数组列表
			int[] arrActID=GetActIDlst();

			//客户、行动至少要有一个后记录才能保存、
			if(strCustlst.Length ==0  ||  arrActID.Length == 0)
			{
				string strMes = "<script language= javascript>" 
					+ "alert('没有选择客户或机会行动！');" 
					+ "</script>";
				Response.Write(strMes);
			}
			else
			{
				//构造机会组实体数据
				CALDETEC.Common.Data.ActionGroupsDetail mDetail = new CALDETEC.Common.Data.ActionGroupsDetail();
				CALDETEC.Web.Toolkit.CheckData mCheck=new CALDETEC.Web.Toolkit.CheckData();

				mDetail.sGroupName = txtsGroupName.Text ;
				mDetail.sGroupDescription = txtsGroupDescription.Text ;
				mDetail.nOperatorID = int.Parse(nGetUserID().ToString() );
				mDetail.nUserID = int.Parse(nGetUserID().ToString() );
				mDetail.nProjectID = int.Parse(txtnCurDependID.Text);
				mDetail.dtCreateDate = System.DateTime.Now;
				mDetail.sOpportunitySumUp = txtsGroupSumUP.Text ;
				mDetail.sCustomerDescription = txtsCustDescription.Text ;
				mDetail.nFinishStatus = int.Parse( txtnFinishStatus.Text );
				mDetail.nMarkingActivityID  = int.Parse( ddlMarketing.SelectedItem.Value );

				// A valid plan date is also used as the actual begin or finish date; an unparsable
				// one leaves both fields unset by this code.
				if(mCheck.IfStrtoDateTime(txtdtPlanBeginDate.Text))
				{
					mDetail.dtBeginDate = System.DateTime.Parse(txtdtPlanBeginDate.Text);
					mDetail.dtPlanBeginDate = System.DateTime.Parse(txtdtPlanBeginDate.Text);
				}
				if(mCheck.IfStrtoDateTime(txtdtPlanFinishDate.Text))
				{
					mDetail.dtPlanFinishDate = System.DateTime.Parse(txtdtPlanFinishDate.Text);
					mDetail.dtFinishDate = System.DateTime.Parse(txtdtPlanFinishDate.Text);
				}

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InsRecord",mDetail,typeof(CALDETEC.Common.Data.ActionGroupsDetail));
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InsRecord",strCustlst);
				foreach(int m in arrActID)
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InsRecord",m.ToString());
				
				//回收操作人员资料
				CALDETEC.Common.Data.OperatorDetail mOperator = GetOperatorDetail();
				
				//插入对应的机会和机会行动以及两者的依赖关系
				CALDETEC.BusinessRules.ActionMng mMng = new CALDETEC.BusinessRules.ActionMng();
				// Inserts the group with its customers and actions; a negative result is an error
				// code shown in an alert, and otherwise the user returns to the group list.
				int nProcessID = mMng.nInerstActionGroups(mDetail,mOperator,strCustlst,arrActID);
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InsRecord","Return: "+nProcessID.ToString());
				
				if(nProcessID < 0)
				{
					string strMes = "<script language= javascript>" + "alert('操作数据库错误：" + CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(nProcessID) + "');" + "</script>"; 
					Response.Write(strMes);
				}
				else //成功则跳转到到机会列表
				{
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityGroup.aspx");
				}
			}
		}

		/// <summary>
		/// Joins the lstCust values with commas, with no trailing comma and no -1, unlike
		/// dgdGroupCustBind. Values 3 and 8 give "3,8", and an empty list gives "", which both save
		/// methods reject.
		/// </summary>
		private string GetCustIDlst()
		{
			string Custlst="";

			//构造客户ID列表
			if( lstCust.Items.Count >0 )
			{
				for(int i=0;i<lstCust.Items.Count;i++)
				{
					Custlst=Custlst+lstCust.Items[i].Value+",";
				}
			}
			if(Custlst.Length >0)
				Custlst=Custlst.Substring(0,Custlst.Length-1);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","GetCustIDlst",Custlst);			
			return Custlst;
		}

		private int[] GetActIDlst()
		{
			//回收选中的行动
			System.Collections.ArrayList aryActID=new System.Collections.ArrayList();
			// Reads cell 0 of each ticked row in dgdOpptAction.Items, so if the grid pages, only
			// the rows of the current page count.
			for(int i=0;i<dgdOpptAction.Items.Count;i++)
			{
				if( ((CheckBox)dgdOpptAction.Items[i].Cells[2].FindControl("chkData")).Checked)
				{
					aryActID.Add(dgdOpptAction.Items[i].Cells[0].Text);
				}
			}
			//转换为整数数组
			int iCount=aryActID.Count;
			string[] arrStr = new string[1];
			
			int[] arrActID=new int[iCount];
			for(int i=0;i<iCount;i++)
			{
				// Copies one element at a time into a one-slot array and parses it, so ["4","9"]
				// yields {4, 9}; int.Parse throws on a cell that is not an integer.
				aryActID.CopyTo(i,arrStr,0,1);
				arrActID[i]=int.Parse(arrStr[0]);
			}
			return arrActID;
		}
		/// <summary>
		/// Follows the same redirects as saving: a new group always returns to the list, and an
		/// edited one returns to OpportunityGroupPress when the return type is "1".
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//跳回原来的界面
			if ( txtnGroupID.Text == "" )
				Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityGroup.aspx");
			else
			{
				if(txtReturnType.Text == "1")
					Response.Redirect("OpportunityGroupPress.aspx?nGroupID="+txtnGroupID.Text+"&nProjectID="+txtnCurProjectID.Text);
				else
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityGroup.aspx");
			}
		}
		
		private void dgdGroupCust_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is set before rebinding, and dgdGroupCustBind clamps it if it is out
			// of range.
			dgdGroupCust.CurrentPageIndex = e.NewPageIndex;
			dgdGroupCustBind();
		}

		private void SetCurPage( int i )
		{
			// Shows one of the three panels and gives its tab button tan-08.gif and the others
			// tan-07.gif; any value other than 1, 2 or 3 changes nothing.
			if ( i == 1 )
			{
				btnPage1.ImageUrl = "../Images/tan-08.gif";
				btnPage2.ImageUrl = "../Images/tan-07.gif";
				btnPage3.ImageUrl = "../Images/tan-07.gif";
				pnlGroupData.Visible = true;
				pnlGroupCust.Visible = false;
				pnlGroupAct.Visible = false;
			}
			else if ( i == 2 )
			{
				btnPage1.ImageUrl = "../Images/tan-07.gif";
				btnPage2.ImageUrl = "../Images/tan-08.gif";
				btnPage3.ImageUrl = "../Images/tan-07.gif";
				pnlGroupData.Visible = false;
				pnlGroupCust.Visible = true;
				pnlGroupAct.Visible = false;
			}
			else if ( i == 3 )
			{
				btnPage1.ImageUrl = "../Images/tan-07.gif";
				btnPage2.ImageUrl = "../Images/tan-07.gif";
				btnPage3.ImageUrl = "../Images/tan-08.gif";
				pnlGroupData.Visible = false;
				pnlGroupCust.Visible = false;
				pnlGroupAct.Visible = true;
			}
		}

		/// <summary>
		/// Restores action ticks from lstAct, leaving the grid untouched when the list is empty.
		/// Otherwise every row is unticked first, then each list value that parses as an integer
		/// ticks the first row whose cell 0 holds that ID. Values with no matching row are ignored.
		/// </summary>
		private void CheckSelAct()
		{
			//回收机会行动项目ID数组
			if(lstAct.Items.Count == 0) return;

			//去各机会机会前面的勾
			for(int i=0;i<dgdOpptAction.Items.Count;i++)
			{
				((CheckBox)dgdOpptAction.Items[i].Cells[2].FindControl("chkData")).Checked=false;
			}
			//勾选指定的机会次序的前面小勾
			for(int i2=0;i2<lstAct.Items.Count;i2++)
			{
				// This for has no braces, so its body is only the if, and the break leaves just
				// the row loop before the next list value is tried.
				for(int j=0;j<dgdOpptAction.Items.Count;j++)

					if(  new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(lstAct.Items[i2].Value)  && int.Parse(lstAct.Items[i2].Value) == int.Parse(dgdOpptAction.Items[j].Cells[0].Text))
					{
						((CheckBox)dgdOpptAction.Items[j].Cells[2].FindControl("chkData")).Checked=true;
						break;
					}
			}
		}
		/// <summary>
		/// Fills the form from the stored group with ID txtnGroupID; it must run after
		/// ListAllMarketing so the stored activity can be selected.
		/// </summary>
		private void InitGroupData()
		{
			//获取修改实体
			int nGroupID = int.Parse(txtnGroupID.Text);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData","查询机会组信息，nGroupID="+txtnGroupID.Text );
			CALDETEC.DataAccess.ActionGroupsDB mDB = new CALDETEC.DataAccess.ActionGroupsDB();
			// A null detail skips the form fields, but the customer and action lists below are
			// still loaded by group ID.
			CALDETEC.Common.Data.ActionGroupsDetail mDetail = mDB.GetActionGroupsInfo(nGroupID);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",mDetail,typeof(CALDETEC.Common.Data.ActionGroupsDetail));

			//初始化机会组数据
			if ( mDetail != null )
			{
				txtsGroupName.Text = mDetail.sGroupName;
				txtdtPlanBeginDate.Text = mDetail.dtPlanBeginDate.ToShortDateString();
				txtdtPlanFinishDate.Text = mDetail.dtPlanFinishDate.ToShortDateString();
				txtsGroupDescription.Text = mDetail.sGroupDescription;
				txtsGroupSumUP.Text = mDetail.sOpportunitySumUp;
				txtsCustDescription.Text = mDetail.sCustomerDescription;
				txtnFinishStatus.Text = mDetail.nFinishStatus.ToString();
				ddlMarketing.SelectedIndex = -1;

				// 遍历营销活动列表选定营销活动
				for ( int i = 0;i < ddlMarketing.Items.Count ; i++ )
				{
					// Every item value is parsed as an integer, including the inserted "0". The
					// loop does not break, so the last matching item wins.
					if ( int.Parse(ddlMarketing.Items[i].Value) == mDetail.nMarkingActivityID )
					{
						ddlMarketing.SelectedIndex = i;
					}
				}
				// A stored ID of 0, or one that matches no item, leaves index 0 in effect, which
				// unticks the link box.
				if (ddlMarketing.SelectedIndex == 0)
				{
					chkMarketAct.Checked = false;
				}
			}

			//初始化客户表数据
			if(lstCust.Items.Count == 0)
			{
				// Loads the group's customers from ActionProcessesDB by nGroupID; each item shows
				// the customer name and has the customer ID as its value.
				string[] sColumn = new string[1];
				string[] sKeyColumn = new string[1];
				string[] sKeyValue = new string[1];
			
				sColumn[0] = "*";
				sKeyColumn[0] = "nGroupID";
				sKeyValue[0] = "="+nGroupID.ToString();

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",sColumn);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",sKeyColumn);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",sKeyValue);

				CALDETEC.DataAccess.ActionProcessesDB mCust = new CALDETEC.DataAccess.ActionProcessesDB();
				CALDETEC.Common.Data.ActionProcessesDetail[] arrCust = mCust.GetActionProcessesInfo(sColumn,sKeyColumn,sKeyValue);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",arrCust,typeof(CALDETEC.Common.Data.ActionProcessesDetail));

				if(arrCust != null && arrCust.Length > 0)
				{
					for (int i=0; i<arrCust.Length; i++)
						lstCust.Items.Add(new ListItem(arrCust[i].sCustomerName, arrCust[i].nCustomerID.ToString()));
				}
			}

			//初始化行动
			if(lstAct.Items.Count == 0)
			{
				// Loads the group's action templates from ActionGroup2TemplateDB into lstAct for
				// CheckSelAct to tick.
				string[] sColumn = new string[1];
				string[] sKeyColumn = new string[1];
				string[] sKeyValue = new string[1];
			
				sColumn[0] = "*";
				sKeyColumn[0] = "nGroupID";
				sKeyValue[0] = "="+nGroupID.ToString();
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData","机会组行动");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",sColumn);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",sKeyColumn);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",sKeyValue);

				CALDETEC.DataAccess.ActionGroup2TemplateDB mAct = new CALDETEC.DataAccess.ActionGroup2TemplateDB();
				CALDETEC.Common.Data.ActionGroup2TemplateDetail[] arrAct = mAct.GetActionGroup2TemplateInfo(sColumn,sKeyColumn,sKeyValue);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","InitGroupData",arrAct,typeof(CALDETEC.Common.Data.ActionGroup2TemplateDetail));

				if(arrAct != null && arrAct.Length > 0)
				{
					for (int i=0; i<arrAct.Length; i++)
						lstAct.Items.Add(new ListItem(arrAct[i].sActionName, arrAct[i].nActionTemplateID.ToString()));
				}
			}
		}
		
		#region 客户资料
		/// <summary>
		/// Shared click handler for all ten customer tab buttons wired in InitializeComponent. The
		/// sender's ID picks a tab code from 0 to 9, and ReturnURL2 loads that tab for the grid's
		/// selected customer.
		/// </summary>
		private void ibtCustomerData2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtnCurCustID.Text = "0";
			// Falls back to customer 0 when no row is selected or the selected ID is not positive.
			if(dgdGroupCust.SelectedItem != null && int.Parse(dgdGroupCust.SelectedItem.Cells[0].Text) > 0)
			{
				txtnCurCustID.Text = dgdGroupCust.SelectedItem.Cells[0].Text;
			}
			
			string wClickImage = ((ImageButton)sender).ID.ToString();
			
			// A sender ID not listed below keeps code "0", the customer data tab.
			string sGetURLS="0";

			switch ( wClickImage )
			{
					//客户资料
				case "ibtCustomerData2" :	sGetURLS="0"; 
					break;
					//事件列表
				case "ibtCustomerEvent2" :	sGetURLS="1"; 
					break;
					//行动列表
				case "ibtCustomerAction2" :	sGetURLS="2"; 
					break;
					//联系人
				case "ibtCustomerConnection2" :	sGetURLS="3"; 
					break;
					//家庭对象
				case "ibtCustomerFamily2" :	sGetURLS="4"; 
					break;
					//事业对象
				case "ibtCustomerProfession2" :	sGetURLS="5"; 
					break;
					//事业认知
				case "ibtCustomerCognition2" :	sGetURLS="6"; 
					break;
					//采购记录
				case "ibtCustomerPurchase2" :	sGetURLS="7"; 
					break;
					//客户调查
				case "ibtCustomerQuestionnaire2" :	sGetURLS="8"; 
					break;
					//机会管理
				case "ibtCustomerOpportunityInfo2" :	sGetURLS="9"; 
					break;
			}
			ReturnURL2(sGetURLS);
		}
	
		#endregion

		#region 客户资料框架

		/// <summary>
		/// Resets all ten tab buttons to their plain images so that ReturnURL2 can then mark just
		/// one with its B image.
		/// </summary>
		private void ImageUrlinitial2()
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","ImageUrlinitial","Images Initial");
			ibtCustomerData2.ImageUrl = "../Images/cus-an01.gif";	
			ibtCustomerEvent2.ImageUrl= "../Images/cus-an02.gif";
			ibtCustomerAction2.ImageUrl= "../Images/cus-an03.gif";
			ibtCustomerConnection2.ImageUrl= "../Images/cus-an04.gif";
			ibtCustomerFamily2.ImageUrl= "../Images/cus-an05.gif";
			ibtCustomerProfession2.ImageUrl= "../Images/cus-an06.gif";
			ibtCustomerCognition2.ImageUrl= "../Images/cus-an07.gif";
			ibtCustomerPurchase2.ImageUrl= "../Images/cus-an08.gif";
			ibtCustomerQuestionnaire2.ImageUrl= "../Images/cus-an09.gif";
			ibtCustomerOpportunityInfo2.ImageUrl= "../Images/cus-an10.gif";
		}

		/// <summary>
		/// Records the tab code in txtsCurNo, then writes into lblListFrame2 an IFRAME pointing at
		/// the matching CustomerInfo page and highlights that tab's button. Codes outside 0 to 9
		/// leave the label unchanged and all buttons plain.
		/// </summary>
		private void ReturnURL2(string sReturnStatus)
		{
			txtsCurNo.Text = sReturnStatus;

			// The company ID is URL-encoded and its single quotes are turned into %27, because
			// UrlEncode leaves them and the URL sits inside a single-quoted src attribute.
			string nCompanyID = HttpUtility.UrlEncode(txtnCurCompanyID.Text).Replace("'", "%27");
			string nProjectID = txtnCurProjectID.Text;
			string nCustomerID = txtnCurCustID.Text;
			// Company 2, project 5 and customer 12 give
			// "?nCompanyID=2&nProjectID=5&nCustomerID=12&nbtlVisible=1".
			string sCurURL = "?" + "nCompanyID" + "="+ nCompanyID
				+ "&"+ "nProjectID" + "="+ nProjectID
            + "&" + "nCustomerID" + "=" + nCustomerID
            + "&" + "nbtlVisible" + "=" + 1; 

            //格式调整
			ImageUrlinitial2();

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:组新增/维护:界面层","ReturnURL",sCurURL);	

			switch ( sReturnStatus )
			{
					//客户资料
				case "0" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerData.aspx" + sCurURL  + "&sReturnStatus=0" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerData2.ImageUrl = "../Images/cus-an01B.gif";	

					break;
					//事件列表
				case "1" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerEvent.aspx" + sCurURL  + "&sReturnStatus=1" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerEvent2.ImageUrl= "../Images/cus-an02B.gif";	
					break;
					//行动列表
				case "2" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerAction.aspx" + sCurURL  + "&sReturnStatus=2" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerAction2.ImageUrl= "../Images/cus-an03B.gif";		
					break;
					//联系人
				case "3" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerConnection.aspx" + sCurURL  + "&sReturnStatus=3" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerConnection2.ImageUrl= "../Images/cus-an04B.gif";		
					break;
					//家庭对象
				case "4" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerFamily.aspx" + sCurURL  + "&sReturnStatus=4" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerFamily2.ImageUrl= "../Images/cus-an05B.gif";	
					break;
					//事业对象
				case "5" :	
					// Codes 5 to 9 append the tab code as nReturnStatus, while codes 0 to 4 use
					// sReturnStatus.
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerProfession.aspx" + sCurURL  + "&nReturnStatus=5" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerProfession2.ImageUrl= "../Images/cus-an06B.gif";		
					break;
					//事业认知
				case "6" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerCognition.aspx" + sCurURL  + "&nReturnStatus=6" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerCognition2.ImageUrl= "../Images/cus-an07B.gif";	
					break;
					//采购记录
				case "7" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerPurchase.aspx" + sCurURL  + "&nReturnStatus=7" + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerPurchase2.ImageUrl= "../Images/cus-an08B.gif";	
					break;
					//客户调查
				case "8" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerQuestionnaire.aspx" + sCurURL + "&nReturnStatus=8" + "' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerQuestionnaire2.ImageUrl= "../Images/cus-an09B.gif";
						
					break;
					//机会管理
				case "9" :	
					lblListFrame2.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerOpportunityInfo.aspx" + sCurURL + "&nReturnStatus=9" + "' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
					ibtCustomerOpportunityInfo2.ImageUrl= "../Images/cus-an10B.gif";

					break;
			}
		}
		#endregion

		/// <summary>
		/// The link buttons switch tabs exactly as btnPage1 to btnPage3 do.
		/// </summary>
		private void lnkPageGroupData_Click(object sender, System.EventArgs e)
		{
			SetCurPage(1);
		}

		private void lnkPageGroupCust_Click(object sender, System.EventArgs e)
		{
			SetCurPage(2);
		}

		private void lnkPageGroupAct_Click(object sender, System.EventArgs e)
		{
			SetCurPage(3);
		}

		/// <summary>
		/// Unticking saves the current drop-down index as text in lblMarketAct, which keeps it
		/// through view state, then forces the value "0" item and disables the list. Ticking again
		/// restores the saved index if it parses as an integer and re-enables the list. For
		/// example, with index 3 selected, unticking shows item 0 and keeps "3", and re-ticking
		/// selects index 3 again.
		/// </summary>
		private void chkMarketAct_CheckedChanged(object sender, System.EventArgs e)
		{
            if (!chkMarketAct.Checked)
            {
                lblMarketAct.Text = ddlMarketing.SelectedIndex.ToString();
                // Clearing first ensures that only index 0 ends up selected.
                ddlMarketing.SelectedIndex = -1;
                ddlMarketing.SelectedIndex = 0;
                ddlMarketing.Enabled = false;
            }
            else
            {
                // With no usable saved index, the DropDownList falls back to its first item.
                ddlMarketing.SelectedIndex = -1;
                if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(lblMarketAct.Text))
                {
                    ddlMarketing.SelectedIndex = int.Parse(lblMarketAct.Text);
                }
                ddlMarketing.Enabled = true;
            }

		}

	}
}
