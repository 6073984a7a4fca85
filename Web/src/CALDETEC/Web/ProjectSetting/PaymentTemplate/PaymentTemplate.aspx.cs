/*
 * Manages payment templates for one project. It fills a project drop-down from the session
 * company, lists that project's templates for the chosen product type in a paged grid, and shows
 * the selected template in one of three user controls that act as tabs. The hidden text box
 * txtSaveStatus holds the active tab ("1" myUCPT, "2" myUCPTA, "3" myUCPLT), and the shared
 * Insert/Save/Delete/Update/Cancel buttons of myUCButtonList branch on it. txtTemplateType and
 * txtnCompanyID also carry state across postbacks. Every handler reads the selected grid row's
 * first cell as the template ID. Copy duplicates the selected template and its item rows, then
 * rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common;
using CALDETEC.Web.ProjectSetting.PaymentTemplate;

namespace CALDETEC.Web.ProjectSetting.PaymentTemplate
{
	/// <summary>
	/// ACTPayModel设置
	/// </summary>
	public class PaymentTemplate : PageBase
	{
		protected System.Web.UI.UserControl myUCButtonList;
		protected System.Web.UI.UserControl myUCTemplate;
		protected System.Web.UI.UserControl myUCPaymentTemplateAnjie;
		protected System.Web.UI.UserControl myUCPaymentListTemplate;
		/// <summary>
		/// Typed references to the three user controls, set in Page_Load by casting the declared
		/// UserControl fields. The click and grid handlers fire after Load, so they can rely on
		/// these being set.
		/// </summary>
		private CALDETEC.Web.ProjectSetting.PaymentTemplate.UCTemplate myUCPT;
		private CALDETEC.Web.ProjectSetting.PaymentTemplate.UCPaymentTemplateAnjie myUCPTA;
        private CALDETEC.Web.ProjectSetting.PaymentTemplate.UCPaymentListTemplate myUCPLT;
        protected System.Web.UI.WebControls.Label lblProject;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.DataGrid dgdPaymentTemplate;
        protected System.Web.UI.WebControls.ImageButton ibtMyUCPT;
		protected System.Web.UI.WebControls.ImageButton ibtMyUCPTA;
        protected System.Web.UI.WebControls.ImageButton ibtMyUCPLT;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;		
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Template type set through SetTemplateType; checkedIbtMyUCPTA shows the myUCPTA tab
		/// button only when this is "2" or "3".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTemplateType;
		/// <summary>
		/// Active tab code "1", "2" or "3". It is kept in a text box so that it survives the
		/// postback and the button handlers know which control to act on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
        /// <summary>
        /// Recomputed on every request and never persisted; postback handlers read txtnCompanyID
        /// instead.
        /// </summary>
        int nCompanyID;
        protected System.Web.UI.WebControls.DropDownList ddlProductType;
        protected System.Web.UI.WebControls.Label lblProductType;        
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtCopy;
  

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Adds the confirm prompt only once. When the user declines, confirm returns false and
            // the postback is cancelled.
            if (ibtCopy.Attributes["OnClick"] == null)
                ibtCopy.Attributes["OnClick"] = "javascript:return confirm('确认复制该付款模版？')";
			// 在此处放置用户代码以初始化页面
			//载入付款方式设置(项目级)的用户控件
     

			myUCPT =(UCTemplate) myUCTemplate;
			//载入按揭付款设置(项目级)的用户控件
			myUCPTA =(UCPaymentTemplateAnjie)myUCPaymentTemplateAnjie;
			//载入付款方式(按付款方式分)设置(项目级)的用户控件
			myUCPLT =(UCPaymentListTemplate) myUCPaymentListTemplate;

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click +=new ImageClickEventHandler(ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click +=new ImageClickEventHandler(ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click +=new ImageClickEventHandler(ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click +=new ImageClickEventHandler(ibtCancel_Click);			
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click +=new ImageClickEventHandler(ibtUpdate_Click);
                


            // The query-string company is used only when it equals the session value, so the
            // result always equals Session["nCompanyID"]. That session entry must exist or
            // ToString throws, and it must be numeric or int.Parse throws.
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString())
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			// Mirrored into a text box so later handlers can read the company ID on postback.
			txtnCompanyID.Text = nCompanyID.ToString();

			if(!this.Page.IsPostBack)
			{
                // Without an sSaveStaus parameter the first tab is shown; any value other than "2"
                // or "3" also falls back to UserContrlInit.
                string sSaveStaus = "1";
				CheckData _CheckData = new CheckData();

				if(Request.Params["sSaveStaus"]!=null)
					sSaveStaus = Request.Params["sSaveStaus"];

				txtSaveStatus.Text = sSaveStaus;

				if(_CheckData.IfStrToInt(txtnCompanyID.Text))
					ddlProjectBind(int.Parse(txtnCompanyID.Text));

				// "-1" is the placeholder row that ddlProjectBind adds when the company has no
				// projects. ddlProductType must have a selected numeric value or int.Parse throws.
				if(_CheckData.IfStrToInt(ddlProject.SelectedItem.Value) && ddlProject.SelectedItem.Value!="-1")
				{
					int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					int nProductType = int.Parse(ddlProductType.SelectedItem.Value);
					// When rows exist, dgdPaymentTemplateBind already switches to tab 1, so this
					// switch matters only for "2" and "3". With no rows it has already hidden the
					// tabs.
					int iMY = dgdPaymentTemplateBind(nProjectID, nProductType);
					if (iMY>0)
					{
						switch(sSaveStaus)
						{    
							case "1":					
								UserContrlInit();						
								break;				
							case "2":
								UserContrlmyUCPTA();
								break;
							case "3":
								UserContrlmyUCPLT(1);
								break;							
							default:
								UserContrlInit();						
								break;		
						}
					}
				}

				else	
				{
					// No real project is selected: hide every tab and control and leave only
					// Insert in the button list.
					myUCPaymentListTemplate.Visible = false;
					myUCPaymentTemplateAnjie.Visible = false;
					ibtMyUCPT.Visible = false;
					ibtMyUCPTA.Visible = false;
					ibtMyUCPLT.Visible = false;
					myUCTemplate.Visible = false;
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
				}
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the control events before base.OnInit runs.
			base.OnInit(e);
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlProductType.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdPaymentTemplate.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPaymentTemplate_PageIndexChanged);
			this.dgdPaymentTemplate.SelectedIndexChanged += new System.EventHandler(this.dgdPaymentTemplate_SelectedIndexChanged);
			this.ibtMyUCPT.Click +=new ImageClickEventHandler(ibtMyUCPT_Click);
			this.ibtMyUCPTA.Click +=new ImageClickEventHandler(ibtMyUCPTA_Click);
			this.ibtMyUCPLT.Click +=new ImageClickEventHandler(ibtMyUCPLT_Click);
            this.ibtCopy.Click += new ImageClickEventHandler(this.ibtCopy_Click);			
			this.Load += new System.EventHandler(this.Page_Load);

		}

		//读取项目名称，（如果不存在则提示错误），绑定ddlProject下拉列表		
		private void ddlProjectBind(int nCompanyID)
		{
			// The query helper takes parallel arrays: the columns to read, the parameter names,
			// and each condition with its operator prefixed. For example, company 12 gives the
			// condition "=12".
			string[] sField ={"nProjectID","sProjectName"};
			string[] sParamName ={"nCompanyID"};
			string[]  sParamValue={"="+nCompanyID.ToString()};

			//实例化用来操作存储过程的类
			RealtyProjectsDB _RealtyProjectsDB=new RealtyProjectsDB();
			RealtyProjectsDetail[] _RealtyProjectsInfoArray=_RealtyProjectsDB.GetRealtyProjectsInfo(sField,sParamName,sParamValue);

			Common.Debug.TraceDebug.nWriteLog(0,"项目设置(付款模式设置页面层)","ddlProjectBind","sQueryContent="+sField+", sParamName="+sParamName+", sParamValue="+sParamValue);//数据可追踪
			DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(_RealtyProjectsInfoArray,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));//数组转换为DataTable
			//如果数据库中尚未包含任何项目，则自动生成一行“没有项目”
			if(dt.Rows.Count==0)
			{
				// Guarantees the list is never empty. The ID "-1" is what Page_Load tests to tell
				// "no project" apart from a real one.
				DataRow dr=dt.NewRow();
				dr["nProjectID"]="-1";
				dr["sProjectName"]="没有项目";
				dt.Rows.InsertAt(dr,0);
			}
			ddlProject.DataValueField="nProjectID";
			ddlProject.DataTextField="sProjectName";
			ddlProject.DataSource=dt;
			ddlProject.DataBind();
			// DataBind leaves SelectedIndex at -1 when nothing was chosen, so the first row is
			// forced as the selection.
			if(ddlProject.SelectedIndex==-1)
				ddlProject.SelectedIndex=0;	//如果没有选择，则选中第一行
		}
		
		
		/// <summary>
		/// 绑定dgdPaymentTemplate数据表
		/// </summary>
		private int dgdPaymentTemplateBind(int nProjectID, int nProductType)
		{
			//绑定dgdPaymentTemplate数据表
			string[] sField ={"nTemplateID","sTemplateName","dtEstablishTime"};
			// Templates are filtered by both project and product type, each with an equality
			// condition.
			string[] sParamName ={"nProjectID", "nProductType"};
			string[]  sParamValue={"="+nProjectID.ToString(), "="+nProductType.ToString()};

			PaymentTemplateDB _PaymentTemplateDB=new PaymentTemplateDB();
			PaymentTemplateDetail[] _PaymentTemplateInfoArray=_PaymentTemplateDB.GetPaymentTemplateInfo(sField,sParamName,sParamValue);

			DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(_PaymentTemplateInfoArray,typeof(CALDETEC.Common.Data.PaymentTemplateDetail));//数组转换为DataTable

			//计算数据表的总行数(调整CurrentPageIndex和SelectedIndex)
			int nRowNum=dt.Rows.Count;
			int nPageNum;
			int PageSize=dgdPaymentTemplate.PageSize;
			// Ceiling division for the page count. For example, 23 rows with a page size of 10
			// give 3 pages, and 20 rows give 2.
			if(nRowNum%PageSize==0)
				nPageNum=(nRowNum/PageSize);
			else
				nPageNum=(nRowNum/PageSize)+1;//计算总页数
			// Resets to the first page when the stored page index no longer exists, such as after
			// a project change to a shorter list. With 0 rows nPageNum is 0, so the index is
			// always reset.
			if(nPageNum<=dgdPaymentTemplate.CurrentPageIndex || dgdPaymentTemplate.CurrentPageIndex<0)
				dgdPaymentTemplate.CurrentPageIndex=0;
			// SelectedIndex is relative to the current page. With 23 rows on page index 2, only 3
			// rows remain (23 - 2*10), so a stored selection of 5 is reset to 0.
			if(dgdPaymentTemplate.SelectedIndex==-1 || dgdPaymentTemplate.SelectedIndex>=nRowNum-dgdPaymentTemplate.CurrentPageIndex*PageSize)
				dgdPaymentTemplate.SelectedIndex=0;
			
			//数据表_绑定
			dgdPaymentTemplate.DataSource=dt;
			dgdPaymentTemplate.DataBind();

			if (nRowNum>0)
			{
				// The selected row's first cell is parsed as the template key and loaded read-only
				// into myUCPT. This is guarded by nRowNum > 0, because SelectedItem is null on an
				// empty grid.
				int nResult= int.Parse(dgdPaymentTemplate.SelectedItem.Cells[0].Text);
				string sOwner=ddlProject.SelectedItem.Text;
				myUCPT.DataRefash(nResult,sOwner);
				myUCPT.LockmyUC();
				ibtMyUCPT.Visible=true;
				ibtMyUCPLT.Visible=true;
				// Every rebind with rows returns to tab 1. Callers that want another tab must
				// switch after calling this, as Page_Load and RefrashDataGridBind do.
				UserContrlInit();
                                                        
                ibtCopy.Visible = true;
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
			{
				// With no templates, every tab is hidden and only Insert stays available.
				myUCPaymentListTemplate.Visible = false;
				myUCPaymentTemplateAnjie.Visible = false;
				ibtMyUCPT.Visible=false;
				ibtMyUCPTA.Visible=false;
				ibtMyUCPLT.Visible=false;
				myUCTemplate.Visible=false;
				myUCPaymentTemplateAnjie.Visible = false;
                myUCPaymentListTemplate.Visible = false;

                ibtCopy.Visible = false;
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
			}
			// Returns the total number of matching templates, not the number on the current page.
			return nRowNum;
		}

		//数据库操作------------------------------------------------------------------------------------
		//插入
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData _CheckData = new CheckData();
			// The "-1" placeholder also parses as an integer, so the new-record branches below can
			// run with project ID -1.
			if(_CheckData.IfStrToInt(ddlProject.SelectedItem.Value)) //如果选中项目
			{							
				int nProjectID =int.Parse(ddlProject.SelectedItem.Value);
				int nProductType_temp = int.Parse(ddlProductType.SelectedItem.Value);
				string sOwner=ddlProject.SelectedItem.Text;
				string sSaveStatus = txtSaveStatus.Text;
                        
				string sTemplateType = txtTemplateType.Text;
				// Tabs 1 and 2 start a new record inside their own control; tab 3 leaves for a
				// separate item-editing page.
				switch(sSaveStatus)
				{    
					case "1":
						myUCPT.unLockmyUC();
						myUCPT.NewRecord(nProjectID,sOwner,nProductType_temp);
						myUCPT.Visible = true;
						break;
				
					case "2":              
						myUCPTA.unLockmyUC(sTemplateType);
						myUCPTA.NewRecord();
						break;
					
					case "3":                        															
						if(_CheckData.IfStrToInt(dgdPaymentTemplate.SelectedItem.Cells[0].Text))
						{
							int nTemplateItemID = -1;
							int nTemplateID = int.Parse(dgdPaymentTemplate.SelectedItem.Cells[0].Text);
							// The second parameter is joined with "||" instead of "&", so that no
							// "&" ends the outer ShowUrl value early.
							string sJumpLink = "../ProjectSetting/PaymentTemplate/PaymentListTemplate.aspx?nTemplateItemID="+nTemplateItemID+"||nTemplateID="+nTemplateID;
                            string sReturnLink = "../ProjectSetting/PaymentTemplate/PaymentTemplate.aspx";

							string sLink="../../Include/OperatorMain.aspx?sPageCode=PaymentTemplate&ShowUrl="+sJumpLink+"&ReturnUrl="+sReturnLink;
							// Redirect stops this request, so the break below runs only when the
							// first cell is not an integer.
							Response.Redirect(sLink);
						}							
						break;
				}
			}
		}
		//保存
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sSaveStatus = txtSaveStatus.Text;
			switch(sSaveStatus)
			{    
				// Saving is delegated to the active control; tab 3 has no save action on this
				// page.
				case "1":
					myUCPT.ButtonSave();
					break;
				
				case "2":             
					myUCPTA.ButtonSave();
					break;
					
				case "3":                        															
					break;
			}
		}
		///删除
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sSaveStatus = txtSaveStatus.Text;
			switch(sSaveStatus)
			{    
				// Deletion is likewise delegated to the active control, and tab 3 does nothing
				// here.
				case "1":
					myUCPT.Delete();
					break;
				
				case "2":             
					myUCPTA.Delete();
					break;
					
				case "3":                        															
					break;
			}
		}
		///更新
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sSaveStatus = txtSaveStatus.Text;
			string sTemplateType = txtTemplateType.Text;
			switch(sSaveStatus)
			{    
				// Tab 1 only unlocks its control for editing; tab 2 also switches the button list
				// to Save and Cancel.
				case "1":
					myUCPT.unLockmyUC();
					break;
				
				case "2":             
					myUCPTA.unLockmyUC(sTemplateType);
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
					break;
					
				case "3":                        															
					break;
			}
		}		

		//取消新增操作
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Items.Count is checked first because SelectedItem is null on an empty grid. The
			// selected template is reloaded into the active control, which discards unsaved edits,
			// and locked again.
			if(dgdPaymentTemplate.Items.Count > 0 && dgdPaymentTemplate.SelectedItem.Cells[0].Text!=null)			
			{	
				int nResult= int.Parse(dgdPaymentTemplate.SelectedItem.Cells[0].Text);
				int nProjectID =int.Parse(ddlProject.SelectedItem.Value);
				string sTemplateType = txtTemplateType.Text;
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				string sOwner=ddlProject.SelectedItem.Text;
				string sSaveStatus = txtSaveStatus.Text;
				switch(sSaveStatus)
				{    
					case "1":
						myUCPT.DataRefash(nResult,sOwner);
						myUCPT.LockmyUC();	
						break;
				
					case "2":              
						myUCPTA.DataRefash(nResult,nCompanyID,sTemplateType,nProjectID);
						myUCPTA.LockmyUC();
						UserContrlmyUCPTA();
						((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdateAndCancel();
						break;
					
					case "3":                        															
						myUCPLT.dgdPaymentListTemplateBind(nResult);
						break;
				}
			}
			else
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
				// With no templates, cancelling a new record hides myUCPT and restores the
				// insert-only buttons.
				myUCPT.Visible = false;
			}
		}
		
		
		//改变项目名称
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both ddlProject and ddlProductType raise this handler (see InitializeComponent). The
			// old page and selection indexes are clamped inside dgdPaymentTemplateBind.
			CheckData _CheckData = new CheckData();
			if(_CheckData.IfStrToInt(ddlProject.SelectedItem.Value))
			{
				int nProjectID =int.Parse(ddlProject.SelectedItem.Value); 
				int nProductType = int.Parse(ddlProductType.SelectedItem.Value);
				dgdPaymentTemplateBind(nProjectID, nProductType);
			}
		}
		//数据分页显示和选择处理
		private void dgdPaymentTemplate_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page is set before rebinding because dgdPaymentTemplateBind reads
			// CurrentPageIndex.
			dgdPaymentTemplate.CurrentPageIndex=e.NewPageIndex;
			CheckData _CheckData = new CheckData();
			if(_CheckData.IfStrToInt(ddlProject.SelectedItem.Value))
			{
				int nProjectID =int.Parse(ddlProject.SelectedItem.Value);
				int nProductType = int.Parse(ddlProductType.SelectedItem.Value);
				dgdPaymentTemplateBind(nProjectID, nProductType);
			}
		}
		/// <summary>
		/// Selecting a row reloads that template into whichever tab is active, without changing
		/// tabs for "2" or "3".
		/// </summary>
		private void dgdPaymentTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dgdPaymentTemplate.SelectedItem.Cells[0].Text!=null)
			{
				this.myUCButtonList.Visible=true;
				int nResult= int.Parse(dgdPaymentTemplate.SelectedItem.Cells[0].Text);
				int nProjectID =int.Parse(ddlProject.SelectedItem.Value);
				string sTemplateType = txtTemplateType.Text;
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				string sOwner=ddlProject.SelectedItem.Text;
				string sSaveStatus = txtSaveStatus.Text;
				switch(sSaveStatus)
				{    
					case "1":
						myUCPT.DataRefash(nResult,sOwner);
						myUCPT.LockmyUC();
						UserContrlInit();						
						break;
				
					case "2":              
						myUCPTA.DataRefash(nResult,nCompanyID,sTemplateType,nProjectID);
						myUCPTA.LockmyUC();
						UserContrlmyUCPTA();
						break;                      															
					case "3":
						myUCPLT.dgdPaymentListTemplateBind(nResult);
						break;
				}
			}
		}
		//外部调用刷新DataGrid
		public void RefrashDataGridBind(int nID,string sSaveStaus )
		{
			// nID is used as the project ID. The bind switches to tab 1, so the requested status
			// is written afterwards and the matching tab restored.
			int nProductType = int.Parse(ddlProductType.SelectedItem.Value);
			dgdPaymentTemplateBind(nID, nProductType);
			txtSaveStatus.Text = sSaveStaus;
			
			switch(sSaveStaus)
			{    
				case "1":
					UserContrlInit();						
					break;				
				case "2":
					UserContrlmyUCPTA();
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
                    // Copy is hidden whenever the myUCPTA tab is shown, as in ibtMyUCPTA_Click.
                    ibtCopy.Visible = false;
					break;				
				case "3":
					break;		
			}
		}

		public void SetIbtMyUCPTA(bool boolstr)
		{
			ibtMyUCPTA.Visible = boolstr; 		
		}
		public void SetTemplateType(string sTemplateType)
		{
			txtTemplateType.Text = sTemplateType;
		}
		public void checkedIbtMyUCPTA()
		{
			// UserContrlInit first hides this button and then calls this method, so the final
			// visibility depends only on txtTemplateType.
			if( txtTemplateType.Text == "2" || txtTemplateType.Text == "3" )
				ibtMyUCPTA.Visible = true;
			else
				ibtMyUCPTA.Visible = false;
		}
		//Tab菜单切换
		private void ibtMyUCPT_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			UserContrlInit();
            // Returning to the first tab is the only tab switch that shows Copy again.
            ibtCopy.Visible = true;
        }

		private void ibtMyUCPTA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
            // Copy is hidden before the try block, so it stays hidden even if loading fails.
            ibtCopy.Visible = false;
			int nResult;
			try
			{
				// A missing selection (null SelectedItem) or a non-numeric cell throws here; the
				// catch then leaves the current tab unchanged.
				nResult= int.Parse(dgdPaymentTemplate.SelectedItem.Cells[0].Text);
				int nProjectID =int.Parse(ddlProject.SelectedItem.Value);
				string sTemplateType = txtTemplateType.Text;
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				myUCPTA.DataRefash(nResult,nCompanyID,sTemplateType,nProjectID);
				myUCPTA.LockmyUC();
				UserContrlmyUCPTA();
			}
			catch
			{
				nResult = -1;
			}			
		}
		private void ibtMyUCPLT_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nResult = 0;
            ibtCopy.Visible = false;
			// Checks that the grid has rows and that the cell is numeric before parsing. Otherwise
			// nResult stays 0 and the list tab is still shown.
			if(dgdPaymentTemplate.Items.Count > 0 && new CheckData().IfStrToInt(dgdPaymentTemplate.SelectedItem.Cells[0].Text))
			{
				int nTemplateID = int.Parse(dgdPaymentTemplate.SelectedItem.Cells[0].Text);
				nResult = myUCPLT.dgdPaymentListTemplateBind(nTemplateID);
			}
			UserContrlmyUCPLT(nResult);
		}
		///初始化UC模版数据
		private void UserContrlInit()
		{
			this.SetIbtMyUCPTA(false);
			// The active tab's button gets the image whose name ends in "B"; the other two get the
			// plain image.
			ibtMyUCPT.ImageUrl = "../../Images/bott-01B.gif";
			ibtMyUCPTA.ImageUrl = "../../Images/bott-02.gif";
			ibtMyUCPLT.ImageUrl = "../../Images/bott-03.gif";
			myUCPT.Visible = true;
			myUCPTA.Visible = false;
			myUCPLT.Visible = false;
			// The status is reset to "1" so that later shared-button clicks act on myUCPT.
			txtSaveStatus.Text="1";
			this.checkedIbtMyUCPTA();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
		}
		///加载UC模版数据
		private void UserContrlmyUCPTA()
		{
			myUCPT.Visible = false;
			myUCPTA.Visible = true;
			myUCPLT.Visible = false;
			// Switches the shared buttons to tab 2, and the button list shows the Update set.
			txtSaveStatus.Text="2";
			this.checkedIbtMyUCPTA();
			myUCButtonList.Visible = true;
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();

            ibtMyUCPT.ImageUrl = "../../Images/bott-01.gif";
            ibtMyUCPTA.ImageUrl = "../../Images/bott-02B.gif";
            ibtMyUCPLT.ImageUrl = "../../Images/bott-03.gif";
		}
		///加载UC模版数据
		private void UserContrlmyUCPLT(int nResult)
		{
            ibtMyUCPT.ImageUrl = "../../Images/bott-01.gif";
            ibtMyUCPTA.ImageUrl = "../../Images/bott-02.gif";
            ibtMyUCPLT.ImageUrl = "../../Images/bott-03B.gif";

                                
			myUCPT.Visible = false;
			myUCPTA.Visible = false;
			myUCPLT.Visible = true;
			// On tab 3 the button list shows only Insert, which redirects to the item page.
			txtSaveStatus.Text="3";
			this.checkedIbtMyUCPTA();
			myUCButtonList.Visible = true;
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
		}


        private void ibtCopy_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int id;
            // id keeps the source template ID, which the item-row query below needs after the
            // header is copied.
            PaymentTemplateDetail template = new PaymentTemplateDB().GetPaymentTemplateInfo(
                id = int.Parse(this.dgdPaymentTemplate.SelectedItem.Cells[0].Text));

            // A zero ID makes the insert create a new template. nInsertPaymentTemplate returns the
            // new ID, or a negative error code.
            template.nTemplateID = 0;
			OperatorDetail _OperatorInfo=new OperatorDetail();
			// Session values nCompanyID, nUserID, nProjectID and sOperatorCode must all be present
			// and numeric where parsed, or the copy throws before anything is inserted.
			_OperatorInfo.nCompanyID=int.Parse(Session["nCompanyID"].ToString());		//读取操作员等附加信息
			_OperatorInfo.nOperatorID=int.Parse(Session["nUserID"].ToString()) ;
			_OperatorInfo.nProjectID=int.Parse(Session["nProjectID"].ToString());
			_OperatorInfo.sOperatorCode=Session["sOperatorCode"].ToString();
			_OperatorInfo.dtOperatorDate=DateTime.Now.Date; 

            //执行数据库更新
            int nResult = new PaymentTemplateMng().nInsertPaymentTemplate(template, _OperatorInfo);
            TraceDebug.nWriteLog(0, "付款模式设置（页面层）", "Insert()", template, typeof(PaymentTemplateDetail));
            int projectID = int.Parse(ddlProject.SelectedItem.Value);
            int nProductType = int.Parse(ddlProductType.SelectedItem.Value);

            //返回错误处理

            if (nResult < 0)
            {
                ErrorInformationsDB _ErrorInformationsInfo=new ErrorInformationsDB();
                ErrorInformationsDetail _ErrorInformationsInfo1=_ErrorInformationsInfo.GetErrorInformationsInfo(nResult);
                // A negative result is looked up as an error code, and its description is shown in
                // a browser alert.
                string sError="<script language= javascript>alert('操作数据库错误："+_ErrorInformationsInfo1.sErrorDescription+"');</script>";				
                Response.Write(sError);
					
            }
            else
            {
                //复制付款模式子表
                PaymentListTemplateDB db = new PaymentListTemplateDB();

                // Reads all columns of the source template's item rows.
                PaymentListTemplateDetail[] details = db.GetPaymentListTemplateInfo(
                    "*", "nTemplateID", "=" + id);
                if (details != null)
                {
                    int result = 0;
                    // join is passed as 0 for every copied item.
                    int join = 0;
                    for (int i = 0; i < details.Length; i++)
                    {
                        // Each item is pointed at the new template, and its item ID is zeroed so
                        // it is inserted as a new row.
                        details[i].nTemplateID = nResult;
                        details[i].nTemplateItemID = 0;
                        result = new PaymentTemplateMng().nInsertPaymentListTemplate(details[i], join, _OperatorInfo);

                        // Stops at the first failing item without rebinding. The new template and
                        // any items already inserted remain.
                        if (result < 0)
                        {
                            ErrorInformationsDetail _ErrorInformationsInfo1 = 
                                new ErrorInformationsDB().GetErrorInformationsInfo(result);
                            string sError = @"<script language= javascript>alert('操作数据库错误："+
                                _ErrorInformationsInfo1.sErrorDescription+"');</script>";
                            Response.Write(sError);
                            return;
                        }
                    }

                }


               
                // Rebinding shows the new copy in the grid and returns to the first tab.
                dgdPaymentTemplateBind(projectID,nProductType);
            }
        }
	}
}
