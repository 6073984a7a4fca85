/*
 * Lists subscription priority contracts that have no house attached. Every query sets house ID 0
 * and contract type 2 and adds the chosen activity status. It can also add customer, phone,
 * priority number and date ranges. DisplayPrecedencyContractData then fetches the matching
 * contracts for the session's project and binds them to the paged grid. Page_Load runs the first
 * query with only the default status, and the search button and page changes rebuild the filter
 * from the form, with hidden text boxes carrying the house ID and activity status across
 * postbacks. The other buttons leave the page by redirect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.BLL;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Common.PropertyPrecedencyContract;
using CALDETEC.Common.SalesFlowControl;

using CALDETEC.DataAccess;

using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.Sales.FlowControl
{
	/// <summary>
	/// PrecendencyMainNoHouse 的摘要说明。
	/// </summary>
	public class PrecendencyMainNoHouse : PageBase
	{
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.Label lblCustomer;
		protected System.Web.UI.WebControls.TextBox txtCustomer;
		protected System.Web.UI.WebControls.Label lblContactPhone;
		protected System.Web.UI.WebControls.TextBox txtContactPhone;
		protected System.Web.UI.WebControls.Label lblContractTime;
		protected System.Web.UI.WebControls.Label lblActivityStatus;
		/// <summary>
		/// Holds the house ID taken from the query string (0 when absent) so the direct-house
		/// redirect can pass it on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ibtViewContract;
		protected System.Web.UI.WebControls.ImageButton ibtVise;
		protected System.Web.UI.WebControls.CheckBox chkDirectHouse;
		protected System.Web.UI.WebControls.DataGrid dgdPrecedency;
		protected System.Web.UI.WebControls.TextBox txtSignDateStart;
		protected System.Web.UI.WebControls.TextBox txtdtSignDateEnd;
		protected System.Web.UI.WebControls.DropDownList ddlActivityStatus;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.RangeValidator rgvSignDateStart;
		protected System.Web.UI.WebControls.RangeValidator rgvSignDateEnd;
		/// <summary>
		/// Receives the chosen project's value from ddlProject_SelectedIndexChanged; the contract
		/// query itself takes the project from the session instead.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		/// <summary>
		/// Keeps the selected activity status value across postbacks; Page_Load and
		/// ddlActivityStatus_SelectedIndexChanged fill it, and the paging handler parses it as an
		/// integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtddlActivityStatus;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblSincerityDate;
		protected System.Web.UI.WebControls.TextBox txtSincerityDateStart;
		protected System.Web.UI.WebControls.TextBox txtSincerityDateEnd;
		protected System.Web.UI.WebControls.RangeValidator rgvtSincerityDateStart;
		protected System.Web.UI.WebControls.RangeValidator rgvSincerityDateEnd;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPriorityNo;
		protected System.Web.UI.WebControls.DropDownList ddlProject;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request runs the default query; on postbacks the grid is rebound by
			// the search and paging handlers.
			if(!IsPostBack)
			{
				CheckData entity = new CheckData();
				int nCompanyID;

				int nHouseID = 0;

				// An absent nHouseID leaves 0, while a present but non-numeric one makes int.Parse
				// throw.
				if(Request.Params["nHouseID"] != null)
					nHouseID = (int.Parse(Request.Params["nHouseID"].Trim()));

				txtHouseID.Text = nHouseID.ToString();

				// The company ID from the query string is accepted only when it matches the
				// session's, otherwise the session value is used, so Session["nCompanyID"] must be
				// set in either case.
				if((Request.Params["nCompanyID"] != null)
					&&(Request.Params["nCompanyID"].Trim()!="")
					&&(Request.Params["nCompanyID"].Trim()==this.Session["nCompanyID"].ToString().Trim()))
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());

				else
					nCompanyID = int.Parse(this.Session["nCompanyID"].ToString());

				// Copies the default status into the hidden box so that paging before any status
				// change still has a value to parse.
				txtddlActivityStatus.Text = ddlActivityStatus.SelectedItem.Value;

				PrecedencyBaseDetail recordPrecedency = new PrecedencyBaseDetail();

				// nActivityStatus is set only when the selected value is an integer; otherwise the
				// query goes out without it.
				if(entity.IfStrToInt(ddlActivityStatus.SelectedItem.Value))
					recordPrecedency.nActivityStatus = int.Parse(ddlActivityStatus.SelectedItem.Value);

				recordPrecedency.nHouseID = 0;

				// The search and paging handlers set the same house ID 0 and contract type 2, so
				// all three queries select the same kind of contract.
				recordPrecedency.nContractType = 2;

				DisplayPrecedencyContractData(recordPrecedency);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.chkDirectHouse.CheckedChanged += new System.EventHandler(this.chkDirectHouse_CheckedChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlActivityStatus.SelectedIndexChanged += new System.EventHandler(this.ddlActivityStatus_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdPrecedency.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPrecedency_PageIndexChanged);
			this.ibtVise.Click += new System.Web.UI.ImageClickEventHandler(this.ibtVise_Click);
			this.ibtViewContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtViewContract_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 检查是否同意房间直接作为主楼栋销售，然后刷新认购优先权页面
		/// <summary>
		/// Ticking or unticking the box leaves this page for PrecedencyMain.aspx with the stored
		/// house ID; the box's own state is not passed along.
		/// </summary>
		private void chkDirectHouse_CheckedChanged(object sender, System.EventArgs e)
		{
			string strURL ="PrecedencyMain.aspx?nHouseID="+ txtHouseID.Text;
			Response.Redirect(strURL); 
		}
		#endregion

		#region 对项目实体对象集绑定
		/// <summary>
		/// Fills ddlProject with one company's projects. saQueryCon names the columns to read, and
		/// saParamName and saParamValue are parallel arrays pairing each filter column with its
		/// condition text, here "=" plus the ID, e.g. "=7".
		/// </summary>
		private void ddlProjectBind(int nCompanyID)
		{
			//对项目实体对象集绑定
			string[] saQueryCon  = new string[2];
			string[] saParamName  = new string[1];
			string[] saParamValue = new string[1];
			saQueryCon[0]="nProjectID";
			saQueryCon[1]="sProjectName";
			saParamName[0]="nCompanyID";
			saParamValue[0]="="+nCompanyID.ToString();
			RealtyProjectsDB rRealtyProjects = new RealtyProjectsDB();
			RealtyProjectsDetail[] rRealtyProjectsInfo = rRealtyProjects.GetRealtyProjectsInfo(saQueryCon,saParamName,saParamValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ddlProjectBind","sQueryContent=" + saQueryCon +", sParamName="+ saParamName +", sParamValue="+  saParamValue);
			// The detail array is turned into a DataTable so the drop-down can bind by column
			// name.
			DataTable dtDDLType = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rRealtyProjectsInfo,typeof(RealtyProjectsDetail));
			int iRecordCount =dtDDLType.Rows.Count;
			if(iRecordCount > 0)
			{
				ddlProject.DataValueField ="nProjectID";
				ddlProject.DataTextField ="sProjectName";
				ddlProject.DataSource = dtDDLType;
				ddlProject.DataBind();
			}
			else
			{
				// With no projects the list gets one placeholder item with value -1 and is
				// disabled, so nothing else can be chosen.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value = "-1";
				ddlProject.Enabled = false;
			}

		}
		#endregion 

		#region 绑定认购优先权合同资料
		/// <summary>
		/// Runs the contract query for the given filter and binds the result to dgdPrecedency,
		/// resetting the page index when it falls outside the new result.
		/// </summary>
		private void DisplayPrecedencyContractData(PrecedencyBaseDetail rPrecedencyBase)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"销售指引（认购优先权）","认购优先权合同资料：","*****************************Start");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","GetRunTimeParameterInfo()入口参数：:",rPrecedencyBase,typeof(PrecedencyBaseDetail));
			PrecedencyContractsDB rPrecedencyContract = new PrecedencyContractsDB();
			// The project always comes from the session, overriding any nProjectID the caller set,
			// so Session["nProjectID"] must hold an integer.
			rPrecedencyBase.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
			PrecedencyContractsDetail[] rPrecedencyContractInfo = rPrecedencyContract.rGetPrecedencyContractInfo(rPrecedencyBase);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"销售指引(认购优先权)","取得认购优先权合同资料返回值",rPrecedencyContractInfo,typeof(PrecedencyContractsDetail));
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"销售指引（认购优先权）","认购优先权合同资料：","*****************************End");
			System.Data.DataTable dataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rPrecedencyContractInfo,typeof(PrecedencyContractsDetail));
			int recordCount=dataTable.Rows.Count;


			int recordcount = recordCount;
			int pagecount;
			int Pagesize = dgdPrecedency.PageSize;

			// Page count rounds up: 25 records with a page size of 10 give 25 / 10 + 1 = 3 pages,
			// while 20 records give exactly 2.
			if ( recordCount % Pagesize == 0 )
			{
				pagecount = recordCount / Pagesize;
			}
			else
			{
				pagecount = recordCount / Pagesize + 1;
			}

			// Returns to the first page when the current index no longer exists, e.g. index 3
			// after a search that yields 3 pages (indexes 0 to 2). With no records pagecount is 0,
			// so the index is reset to 0. Binding a paged DataGrid with an out-of-range
			// CurrentPageIndex throws.
			if ((pagecount <= dgdPrecedency.CurrentPageIndex) || (dgdPrecedency.CurrentPageIndex < 0))
			{
				dgdPrecedency.CurrentPageIndex = 0;
			}

			dgdPrecedency.DataSource=dataTable;
			dgdPrecedency.DataBind();
		}
		#endregion


		#region 查看认购优先权细节页面

		/// <summary>
		/// Opens PrecedencySales.aspx for a new contract (nIsNew=1, house ID 0, direct-house flag
		/// 0) through the wait-and-redirect page, with return addresses pointing to the operator
		/// main page and back to this page.
		/// </summary>
		private void ibtVise_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strURL,strFinalURL;
			int nIsDirectHouse =0;
			strURL ="PrecendencyMainNoHouse.aspx?sPageCode=PrecedencyMain";
			// Segments are separated by "||" and the shown page's own parameters by "$$" instead
			// of "&", so they are not split off as separate parameters of the outer query string.
			strFinalURL="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain||ShowUrl=../Sales/FlowControl/PrecedencySales.aspx?nHouseID=0$$nIsDirectHouse=" + nIsDirectHouse + "$$nIsNew=1||ReturnUrl=../Sales/FlowControl/" + strURL;
			Response.Redirect(strFinalURL);
		}
		#endregion
		
		#region 查看认购优先权合同资料
		private void ibtViewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strURL,strFinalURL;
			int nIsDirectHouse=0;
			int nPrecedencyContractID	=-1;
			// The contract ID is read from the first cell of the selected grid row, so that column
			// must hold the ID as integer text. With no selection it stays -1 and the user gets an
			// alert instead of a redirect.
			if(dgdPrecedency.Items.Count > 0 && dgdPrecedency.SelectedItem != null)
				nPrecedencyContractID =int.Parse(this.dgdPrecedency.SelectedItem.Cells[0].Text);
			if(nPrecedencyContractID <0)
				Response.Write("<script language = 'javascript'>alert('请选择认购优先权合同号！');</script>");	
			else
			{
				strURL ="PrecendencyMainNoHouse.aspx?sPageCode=PrecedencyMain";
				strFinalURL="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain||ShowUrl=../Sales/FlowControl/PrecedencySearch.aspx?nPrecedencyContractID="+ nPrecedencyContractID.ToString() +"$$IsDirectHouse="+ nIsDirectHouse +"$$nHouseID=0||ReturnUrl=../Sales/FlowControl/" + strURL;
				Response.Redirect(strFinalURL); 
			}
		}
		#endregion

		#region 检索事件
		/// <summary>
		/// Builds the filter from the form. Text fields are added only when non-empty and dates
		/// only when CheckData accepts them, so a blank or invalid date drops that bound instead of
		/// failing.
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检查用户输入的数据的正确性
			CheckData entity = new CheckData();
			//设置查询变量
			PrecedencyBaseDetail recordPrecedency =new PrecedencyBaseDetail();
			recordPrecedency.nHouseID = 0;

			recordPrecedency.nContractType = 2;

			if(entity.IfStrToInt(ddlActivityStatus.SelectedItem.Value))
				recordPrecedency.nActivityStatus = int.Parse(ddlActivityStatus.SelectedItem.Value);

			if(txtCustomer.Text != "")
				recordPrecedency.sCustomerName = txtCustomer.Text;


			if(txtContactPhone.Text != "")
				recordPrecedency.sContact = txtContactPhone.Text;

			if(txtPriorityNo.Text !="")
				recordPrecedency.sPriorityNo = txtPriorityNo.Text;

			if(entity.IfStrtoDateTime(txtSignDateStart.Text))
				recordPrecedency.dtSignDateStart = DateTime.Parse(txtSignDateStart.Text);

			if(entity.IfStrtoDateTime(txtdtSignDateEnd.Text))
				recordPrecedency.dtSignDateEnd = DateTime.Parse(txtdtSignDateEnd.Text);

			if(entity.IfStrtoDateTime(txtSincerityDateStart.Text))
				recordPrecedency.dtSincerityDateStart = DateTime.Parse(txtSincerityDateStart.Text);

			if(entity.IfStrtoDateTime(txtSincerityDateEnd.Text))
				recordPrecedency.dtSincerityDateEnd = DateTime.Parse(txtSincerityDateEnd.Text);


			DisplayPrecedencyContractData(recordPrecedency);
		}
		#endregion


		#region 进行分页控制

		/// <summary>
		/// The new index is set before requerying so DisplayPrecedencyContractData can check it
		/// against the fresh page count.
		/// </summary>
		private void dgdPrecedency_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdPrecedency.CurrentPageIndex = e.NewPageIndex;
			CheckData entity = new CheckData();
			//设置查询变量
			PrecedencyBaseDetail recordPrecedency =new PrecedencyBaseDetail();

			recordPrecedency.nHouseID = 0;

			recordPrecedency.nContractType = 2;

			// Unlike the search handler, this takes the status from the hidden box, and int.Parse
			// throws if the box is empty or not a number.
			recordPrecedency.nActivityStatus = int.Parse(txtddlActivityStatus.Text);

			if(txtCustomer.Text != "")
				recordPrecedency.sCustomerName = txtCustomer.Text;

			if(txtContactPhone.Text != "")
				recordPrecedency.sContact = txtContactPhone.Text;

			if(txtPriorityNo.Text !="")
				recordPrecedency.sPriorityNo = txtPriorityNo.Text;

			if(entity.IfStrtoDateTime(txtSignDateStart.Text))
				recordPrecedency.dtSignDateStart = DateTime.Parse(txtSignDateStart.Text);

			if(entity.IfStrtoDateTime(txtdtSignDateEnd.Text))
				recordPrecedency.dtSignDateEnd = DateTime.Parse(txtdtSignDateEnd.Text);

			if(entity.IfStrtoDateTime(txtSincerityDateStart.Text))
				recordPrecedency.dtSincerityDateStart = DateTime.Parse(txtSincerityDateStart.Text);

			if(entity.IfStrtoDateTime(txtSincerityDateEnd.Text))
				recordPrecedency.dtSincerityDateEnd = DateTime.Parse(txtSincerityDateEnd.Text);

			DisplayPrecedencyContractData(recordPrecedency);
		}
		#endregion

		#region
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProjectID.Text = ddlProject.SelectedItem.Value;
		}
		/// <summary>
		/// Keeps txtddlActivityStatus in step with the drop-down, so the paging handler sees the
		/// latest status even before a search is run.
		/// </summary>
		private void ddlActivityStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtddlActivityStatus.Text = ddlActivityStatus.SelectedItem.Value;
		}
		#endregion
	}
}
