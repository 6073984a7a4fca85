/*
 * Shows one customer's history records in a paged grid, with the free-text detail of the selected
 * record in a description box. On first load, the customer id comes from the request into a text
 * box and the grid is bound. The selected row's first cell, the history id, is then stored in a
 * second text box and drives the detail lookup. Selecting a row or changing page re-reads that
 * cell and refreshes the description. The text boxes carry both ids across postbacks, so each bind
 * must run before the selected row is read.
 */
namespace SaleWeb.CustomerInfo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;

	public class CustomerHistory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgdCustomerHistory;
		protected System.Web.UI.WebControls.Panel pnlHistory;
	
		protected System.Web.UI.WebControls.TextBox txtCustomerID;
		protected System.Web.UI.WebControls.TextBox txtHistoryID;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
			
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// The id is copied only when the parameter is present and non-empty; otherwise the
				// box keeps its current text.
				if (Request.Params["nCustomerID"] != null && Request.Params["nCustomerID"].ToString() != "")
					txtCustomerID.Text = Request.Params["nCustomerID"].ToString();  
				dgdCustomerHistoryBind(int.Parse(txtCustomerID.Text));

				// With no rows, the history box keeps its current text.
				if (dgdCustomerHistory.Items.Count > 0)
					txtHistoryID.Text = dgdCustomerHistory.SelectedItem.Cells[0].Text; 

				dataResh(int.Parse(txtHistoryID.Text));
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdCustomerHistory.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomerHistory_PageIndexChanged);
			this.dgdCustomerHistory.SelectedIndexChanged += new System.EventHandler(this.dgdCustomerHistory_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//得到传入的参数
		private void getParameter()
		{
			if (Request.Params["nCustomerID"] != null && Request.Params["nCustomerID"].ToString() != "")
				txtCustomerID.Text = Request.Params["nCustomerID"].ToString();   
		}


		//客户历史绑定
		private void dgdCustomerHistoryBind(int nCustomerID)
		{
			CustomerHistoryDetail[] CustomerHistoryDetailList1;
			CustomerHistoryDB cHis = new CustomerHistoryDB();
		
			CustomerHistoryDetailList1 = cHis.GetCustomerHistoryInfoToCustomerID(nCustomerID);
		
			DataTable dataTable = new DataTable();
			if (CustomerHistoryDetailList1 != null)
			{
				dataTable = ArraryToDataTable.rConvertArraryToDataTable(CustomerHistoryDetailList1,typeof(CustomerHistoryDetail));
			}

			dgdCustomerHistory.DataSource = dataTable;
			dgdCustomerHistory.DataBind();

			int RowsNum, PageCount,PageRows;
			RowsNum = dataTable.Rows.Count;
			PageRows = dgdCustomerHistory.PageSize;

			// The page count rounds up: 25 rows with PageSize 10 gives 25 % 10 = 5, so 2 + 1 = 3
			// pages, while 20 rows gives exactly 2.
			if (RowsNum % PageRows == 0) 
			{
				PageCount = RowsNum / PageRows; 
			}
			else 
			{
				PageCount = RowsNum / PageRows + 1;
			}

			// An index past the last page resets to page 0; for example, index 3 with 3 pages (0
			// to 2), or any index when there are zero rows and PageCount is 0.
			if (PageCount <= dgdCustomerHistory.CurrentPageIndex || dgdCustomerHistory.CurrentPageIndex < 0) 
			{ 
				dgdCustomerHistory.CurrentPageIndex = 0;
			}

			// A missing or out-of-range selection falls back to row 0.
			if (dgdCustomerHistory.SelectedIndex == -1 || dgdCustomerHistory.SelectedIndex >= RowsNum) 
			{ 
				dgdCustomerHistory.SelectedIndex = 0;
			}
		}


		//刷新显示当前信息
		private void dataResh(int nHistoryID)
		{
			// An id of 0 clears the description without a lookup.
			if(nHistoryID == 0)
			{
				txtDescription.Text = "";
			}
			else
			{
				CustomerHistoryDetail CustomerHistoryDetail1 = new CustomerHistoryDetail ();
				CustomerHistoryDB cHis = new CustomerHistoryDB();
				CustomerHistoryDetail1 = cHis.GetCustomerHistoryInfo(nHistoryID);

				// A null result leaves the previous description in place.
				if (CustomerHistoryDetail1 != null)
				{
					txtDescription.Text = CustomerHistoryDetail1.sOtherInfo;
				}
			}
		}


		private void dgdCustomerHistory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtHistoryID.Text = dgdCustomerHistory.SelectedItem.Cells[0].Text; 

			// The id is parsed only when this check passes; otherwise the description is
			// unchanged.
			if(new CheckData().IfStrToInt(txtHistoryID.Text) == true)
			{
				dataResh(int.Parse(txtHistoryID.Text));
			}
		}

		private void dgdCustomerHistory_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdCustomerHistory.CurrentPageIndex = e.NewPageIndex;
			// Selection moves to the new page's first row before the rebind.
			dgdCustomerHistory.SelectedIndex = 0;

			dgdCustomerHistoryBind(int.Parse(txtCustomerID.Text)); 

			txtHistoryID.Text = dgdCustomerHistory.SelectedItem.Cells[0].Text; 

			if(new CheckData().IfStrToInt(txtHistoryID.Text) == true)
			{
				dataResh(int.Parse(txtHistoryID.Text));
			}
		}
	}
}
