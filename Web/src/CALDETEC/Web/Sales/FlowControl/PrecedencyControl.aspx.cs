/*
 * Lists priority-purchase contracts for one house, or for all houses when no house is given, and
 * sends the user on to create or view such a contract. Page_Load reads the house ID from the
 * request, shows the house details and binds the contract grid. It stores the ID in txtHouseID so
 * that later postback handlers can read it. The customer search panel builds a
 * PrecedencyBaseDetail filter and rebinds the same grid through the second
 * DisplayPrecedencyContractData overload. The create and view buttons redirect through
 * WaitAndRedirect.aspx with a nested return path, and the direct-house checkbox reloads the parent
 * frame.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;	
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;

using CALDETEC.BusinessRules;
using CALDETEC.Common.ParameterCheck;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Resources;
using CALDETEC.Common.Debug;
using CALDETEC.Common.ErrorProcess;
using CALDETEC.Web.Print;

namespace CALDETEC.Web.Sales.FlowControl
{
	/// <summary>
	/// PrecedencyControl 的摘要说明。
	/// </summary>
	public class PrecedencyControl : PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.Label lblHouseArea;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.DataGrid dgdPrecedency;

		protected System.Web.UI.WebControls.ImageButton ibtViewContract;
		protected System.Web.UI.WebControls.ImageButton ibtVise;

		protected System.Web.UI.WebControls.CheckBox chkDirectHouse;
		protected System.Web.UI.WebControls.TextBox txtHouseID;

		protected System.Web.UI.WebControls.LinkButton lbtCustomerSearch;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblActivityStatus;
		protected System.Web.UI.WebControls.Label lblCustomer;
		protected System.Web.UI.WebControls.TextBox txtCustomer;
		protected System.Web.UI.WebControls.Label lblContactPhone;
		protected System.Web.UI.WebControls.TextBox txtContactPhone;
		protected System.Web.UI.WebControls.Label lblContractTime;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtSignDateStart;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtdtSignDateEnd;
		protected System.Web.UI.WebControls.Label lblSincerityDate;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtSincerityDateStart;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtSincerityDateEnd;
  
		protected System.Web.UI.WebControls.CheckBox chkSlectHouse;
		protected System.Web.UI.WebControls.DropDownList ddlActivityStatus;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtPriorityNo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

		/// <summary>
		/// Runs its setup only on the first request. A non-numeric houseid value makes int.Parse
		/// throw. With no houseid the value stays -1, so the house labels stay empty and the grid
		/// lists contracts with activity status 1 across houses.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				int nHouseID=-1;
				if(Request.Params["houseid"]!=null)
				{
					nHouseID=int.Parse(Request.Params["houseid"].ToString());
					DisplayHouseData(nHouseID);					
				}
				// txtHouseID carries the house ID across postbacks, and the button handlers parse
				// it from here.
				txtHouseID.Text=nHouseID.ToString();
				string sCustomerName="";
				this.DisplayPrecedencyContractData(nHouseID,sCustomerName,1);
			}
		}

		/// <summary>
		/// Fills the house labels from HousesDB. A null result leaves the labels as they were. Both
		/// areas are shown with two decimals, for example 88.5 shows as 88.50.
		/// </summary>
		private void DisplayHouseData(int nHouseID)
		{
			HousesDB hdb=new HousesDB();
			HousesDetail hDetail=hdb.GetHousesInfo(nHouseID);
			
			if(hDetail!=null)
			{
				this.lblHouseName.Text=hDetail.sHouseName;
				this.lblHouseType.Text=hDetail.sHouseTypeName;
				this.lblArea.Text=hDetail.dlBuildArea.ToString("n2");
				this.lblHouseArea.Text=hDetail.dlUseArea.ToString("n2");
				this.lblStatus.Text=hDetail.sSaleStatusDesc;
			}
		}

		/// <summary>
		/// With nHouseID -1 it filters by customer name and any house ID above zero; otherwise it
		/// filters by the exact house. Both branches also require the given activity status.
		/// </summary>
		private void DisplayPrecedencyContractData(int nHouseID,string sCustomerName,int nActivityStatus)
		{
			PrecedencyContractsDB pdb=new PrecedencyContractsDB();
			PrecedencyContractsDetail[] PrecedencyDetail;

			if(nHouseID==-1)
			{
				// Doubles each single quote because the name is placed inside a quoted LIKE
				// pattern. For example, a'b becomes a''b. A null name becomes empty, so the
				// pattern becomes '%%'.
				string sSafeCustomerName=(sCustomerName==null)?"":sCustomerName.Replace("'","''");
				string[] fieldsName=new string[]{"*"};
				string[] tcollist=new string[]{"nHouseID","nActivityStatus","sCustomerName"};
				// The condition strings line up by position with the column names above. For
				// status 1 and the name ab, this gives nHouseID >0, nActivityStatus =1 and
				// sCustomerName like '%ab%'.
				string[] paralist=new string[]{">0","="+nActivityStatus.ToString()," like '%"+sSafeCustomerName+"%'"}; 
				PrecedencyDetail=(CALDETEC.Common.Data.PrecedencyContractsDetail[])pdb.GetPrecedencyContractsInfo(fieldsName,tcollist,paralist);
			}
			else
			{
				string[] fieldsName=new string[]{"*"};
				string[] tcollist=new string[]{"nHouseID","nActivityStatus"};
				string[] paralist=new string[]{"="+nHouseID.ToString(),"="+nActivityStatus.ToString()}; 
				PrecedencyDetail=(CALDETEC.Common.Data.PrecedencyContractsDetail[])pdb.GetPrecedencyContractsInfo(fieldsName,tcollist,paralist);
			}
			TraceDebug.nWriteLog(0,"销售指引--认购优先权","DisplayPrecedencyContractData",PrecedencyDetail ,typeof(PrecedencyContractsDetail));

			// Preselects the first row, because ibtViewContract_Click reads the contract ID from
			// the selected row.
			this.dgdPrecedency.SelectedIndex=0;

			DataTable dTable=ArraryToDataTable.rConvertArraryToDataTable(PrecedencyDetail,typeof(PrecedencyContractsDetail));

			dgdPrecedency.DataSource =dTable;
			dgdPrecedency.DataBind();
		}
				
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit runs. CALDETEC_PageInit
		/// is called last.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.chkDirectHouse.CheckedChanged +=new System.EventHandler(chkDirectHouse_CheckedChanged);
			this.lbtCustomerSearch.Click += new System.EventHandler(this.lbtCustomerSearch_Click);
			this.dgdPrecedency.SelectedIndexChanged += new System.EventHandler(this.dgdPrecedency_SelectedIndexChanged);
			this.ibtVise.Click += new System.Web.UI.ImageClickEventHandler(this.ibtVise_Click);
			this.ibtViewContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtViewContract_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		/// <summary>
		/// Passes the checkbox state on as 1 or 0 in the nIsDirectHouse parameter of the target
		/// page.
		/// </summary>
		private void ibtVise_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int bDirectHouse=0;
			if (this.chkDirectHouse.Checked)
				bDirectHouse=1;
			else
				bDirectHouse=0;
			// Parsing txtHouseID throws if the box holds non-numeric text. If no house is found,
			// the handler shows an alert and stops.
			HousesDetail hDetail=new HousesDB().GetHousesInfo(int.Parse(txtHouseID.Text));
			if(hDetail==null)
			{
				Response.Write("<script language= javascript>alert('请选择房间！');</script>");
				return;
			}
			int nStatusID=hDetail.nSaleStatusID;

			// Only sale status IDs 20 and 1 let the flow continue. Any other status shows an alert
			// and does not redirect.
			if(nStatusID==20 || nStatusID==1)
			{
				if(this.chkDirectHouse.Checked && this.txtHouseID.Text.Trim()=="")
				{
					string strScript="<script language= javascript>alert('请选择房间！');</script>";					
					Response.Write(strScript);
				}
				else
				{
					string startPupedencyUrl="PrecedencyMain.aspx?nHouseID="+txtHouseID.Text;

					// Inside the nested URL, "||" separates the ReturnUrl, ShowUrl and final
					// ReturnUrl parts, and "$$" separates the ShowUrl parameters. A raw '&' would
					// instead split the outer query string of WaitAndRedirect.aspx.
					string url="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain||ShowUrl=../Sales/FlowControl/PrecedencySales.aspx?nHouseID="+this.txtHouseID.Text+"$$nIsDirectHouse="+bDirectHouse+"$$nIsNew=1||ReturnUrl=../Sales/FlowControl/"+startPupedencyUrl;
					Response.Redirect(url);
				}
			}
			else
				Response.Write("<script language = 'javascript'>alert('此房已认购，请选择其他房间！');</script>");

		}
		/// <summary>
		/// The contract ID comes from the first cell of the selected grid row. When the grid is
		/// empty the ID stays -1, and an alert is shown instead of a redirect.
		/// </summary>
		private void ibtViewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int bDirectHouse=0;
			if (this.chkDirectHouse.Checked)
				bDirectHouse=1;
			int nPrecedencyContractID=-1;
			if(this.dgdPrecedency.Items.Count>0)
				nPrecedencyContractID=int.Parse(this.dgdPrecedency.SelectedItem.Cells[0].Text);
			if(nPrecedencyContractID<0)
				Response.Write("<script language = 'javascript'>alert('请选择认购优先权合同号！');</script>");
			else
			{
				string startSalesPupedencyUrl="PrecedencyMain.aspx?nHouseID="+txtHouseID.Text;
				string url="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain||ShowUrl=../Sales/FlowControl/PrecedencySearch.aspx?nPrecedencyContractID="+nPrecedencyContractID+"$$IsDirectHouse="+bDirectHouse+"$$nHouseID="+txtHouseID.Text+"||ReturnUrl=../Sales/FlowControl/"+startSalesPupedencyUrl;
				Response.Redirect(url);
			}
		}

		private void dgdPrecedency_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Any toggle of the checkbox reloads the parent frame on the page without a house. The
		/// house ID is URL-encoded, and apostrophes become %27 because the URL sits inside a
		/// single-quoted script string.
		/// </summary>
		private void chkDirectHouse_CheckedChanged(object sender, System.EventArgs e)
		{
			string startPupedencyUrl="PrecendencyMainNoHouse.aspx?sPageCode=PrecedencyMain&nHouseID="+HttpUtility.UrlEncode(txtHouseID.Text).Replace("'","%27");
			Response.Write("<script Language=javascript>parent.location.href='"+startPupedencyUrl+"';</script>");
		}

		private void lbtCustomerSearch_Click(object sender, System.EventArgs e)
		{
			pnlCustomer.Visible=true;
		}

		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomer.Visible=false;
		}

		/// <summary>
		/// Sets only the filter fields whose input is non-blank or parses as a number or date. The
		/// other fields keep the defaults of PrecedencyBaseDetail. The contract type is always 1.
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData mChkData=new CheckData();
			PrecedencyBaseDetail PrecedencyBase=new PrecedencyBaseDetail(); 
			// When this checkbox is checked, the house ID becomes -1, the same value Page_Load
			// uses when no house was given.
			if(chkSlectHouse.Checked)
				PrecedencyBase.nHouseID=-1;
			else
				PrecedencyBase.nHouseID=int.Parse(txtHouseID.Text);
			
			PrecedencyBase.nContractType=1;

			if(mChkData.IfStrToInt(ddlActivityStatus.SelectedItem.Value))
				PrecedencyBase.nActivityStatus=int.Parse(ddlActivityStatus.SelectedItem.Value);
			if(txtCustomer.Text != "")
				PrecedencyBase.sCustomerName=txtCustomer.Text;
			if(txtContactPhone.Text != "")
				PrecedencyBase.sContact=txtContactPhone.Text;
			if(txtPriorityNo.Text != "")
				PrecedencyBase.sPriorityNo=txtPriorityNo.Text;
			if(mChkData.IfStrtoDateTime(txtSignDateStart.Text))
				PrecedencyBase.dtSignDateStart = DateTime.Parse(txtSignDateStart.Text);
			if(mChkData.IfStrtoDateTime(txtdtSignDateEnd.Text))
				PrecedencyBase.dtSignDateEnd = DateTime.Parse(txtdtSignDateEnd.Text);
			if(mChkData.IfStrtoDateTime(txtSincerityDateStart.Text))
				PrecedencyBase.dtSincerityDateStart = DateTime.Parse(txtSincerityDateStart.Text);
			if(mChkData.IfStrtoDateTime(txtSincerityDateEnd.Text))
				PrecedencyBase.dtSincerityDateEnd = DateTime.Parse(txtSincerityDateEnd.Text);

			DisplayPrecedencyContractData(PrecedencyBase);	
			this.pnlCustomer.Visible=false;
			
		}
		/// <summary>
		/// Queries through the filter object instead of the column and condition arrays. It then
		/// keeps the grid page index within range before binding.
		/// </summary>
		private void DisplayPrecedencyContractData(PrecedencyBaseDetail rPrecedencyBase)
		{	
			TraceDebug.nWriteLog(3,"销售指引（认购优先权）","认购优先权合同资料：","*****************************Start");
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","GetRunTimeParameterInfo()入口参数：:",rPrecedencyBase,typeof(PrecedencyBaseDetail));
			PrecedencyContractsDB pdb=new PrecedencyContractsDB();
			PrecedencyContractsDetail[] PrecedencyDetail=pdb.rGetPrecedencyContractInfo(rPrecedencyBase);
			TraceDebug.nWriteLog(3,"销售指引(认购优先权)","取得认购优先权合同资料返回值",PrecedencyDetail,typeof(PrecedencyContractsDetail));
			TraceDebug.nWriteLog(3,"销售指引（认购优先权）",	"认购优先权合同资料：","*****************************End");			
			
			DataTable dTable=ArraryToDataTable.rConvertArraryToDataTable(PrecedencyDetail,typeof(PrecedencyContractsDetail));
			int totalCount=dTable.Rows.Count;
			int recCount=totalCount;
			int pageCount;
			int pageSize=this.dgdPrecedency.PageSize;
			// This is ceiling division. For example, 25 rows with a page size of 10 give 2 full
			// pages plus 1, so 3 pages; 20 rows give exactly 2.
			if(totalCount%pageSize==0)
				pageCount=totalCount/pageSize;
			else
				pageCount=totalCount/pageSize+1;
			// Resets the grid to page 0 when the old index would point past the new result, such
			// as index 3 with only 3 pages, or when the result is empty and pageCount is 0.
			if (pageCount<=this.dgdPrecedency.CurrentPageIndex || this.dgdPrecedency.CurrentPageIndex<0)
				dgdPrecedency.CurrentPageIndex=0;
			dgdPrecedency.DataSource =dTable;
			dgdPrecedency.DataBind();
		}
	}
}
