/*
 * Lists the effective contracts in the current project whose customer name contains the
 * sCustomerName text, and opens VelvaRia for the house of the row chosen. H2CBind queries
 * ContractsDB, turns the array into a DataTable and binds it to the paged grid. The page-change
 * handler stores the new index and binds again. Nothing is bound when the name is empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Constant;

namespace Web.Sales
{
	/// <summary>
	/// SeleCustomer 的摘要说明。
	/// </summary>
	public class SeleCustomer : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdH2C;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdH2C.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdH2C_PageIndexChanged);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion

		//加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{		
			if (!IsPostBack)
			{
				H2CBind();
			}			
		}

		private void H2CBind()
		{
			string	sCustomerName;
			int		nProjectID=0;

			if(Request["sCustomerName"]!=null)
				sCustomerName=Request["sCustomerName"].ToString(); 
			else
				sCustomerName="";

			// A missing or non-numeric session project ID is swallowed, which leaves 0 in the
			// filter.
			try
			{
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			}
			catch{}

			if(sCustomerName!="")
			{
				ContractsDB contractsDB=new ContractsDB();
				ContractsDetail[] contractsDetail;
				string[] sArQuery=new string[]{"*"};
				string[] sArField=new string[]{"sCustomerName","nProjectID","nActivityStatus"};
				// This is the same filter VelvaRia uses: name contains the text, current project,
				// effective contracts only.
				string[] sArValue=new string[]{"like '%"+sCustomerName.Replace("'","''")+"%'",
											"="+nProjectID.ToString(),
											"="+((int)ActivityStatus.Effective).ToString()}; 
				// Doubling single quotes keeps the name inside one SQL literal; for example,
				// O'Neil becomes like '%O''Neil%'.
				contractsDetail=contractsDB.GetContractsInfo(sArQuery,sArField,sArValue);
				if(contractsDetail!=null)
				{	
					DataTable oTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(contractsDetail,typeof(ContractsDetail));
					dgdH2C.DataSource = oTable;
					int nTop=oTable.Rows.Count;
					int nPageControlCount;
					int nPS = dgdH2C.PageSize;
					// The page count rounds up. With 23 rows and a page size of 10, 23/10 = 2,
					// plus one for the remainder, gives 3 pages. A stored index of 3 or more is
					// then reset to 0 before binding, so a shorter result never points past its
					// last page.
					if (nTop%nPS==0)
						nPageControlCount= (nTop/nPS);
					else
						nPageControlCount= (nTop/nPS)+1;
					if (nPageControlCount<=dgdH2C.CurrentPageIndex || dgdH2C.CurrentPageIndex<0)
						dgdH2C.CurrentPageIndex = 0;
					dgdH2C.DataBind();
					// The first row is selected when no row is selected, or when the selected
					// index lies beyond the rows on this page.
					if ( dgdH2C.SelectedIndex == -1 
						|| dgdH2C.SelectedIndex >= dgdH2C.Items.Count )
						dgdH2C.SelectedIndex = 0;
				}							
			}					
		}

		/// <summary>
		/// 查询界面选择用户跳转事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int	nHouseID=0;
			//datagrid的选中行为空时，作后续操作
			try
			{
				// The first grid cell is read as the house ID. A missing selection or a
				// non-numeric cell lands in the empty catch, and the user stays on the page.
				nHouseID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
				if(nHouseID!=0)
					Response.Redirect("../Sales/VelvaRia.aspx?nHouseID="+nHouseID.ToString());
			}
			catch {}
			
		}

		/// <summary>
		/// 页码改变时触发
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgdH2C_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdH2C.CurrentPageIndex = e.NewPageIndex;
			H2CBind();
		}
	}
}
