/*
 * Demonstrates the pager control. Page_Load fills DataGrid1 with every row of the customers table
 * and gives the pager a fixed count of 501 records, with page size and index taken from the query.
 * The link event builds test.aspx URLs that carry both values. The grid always shows all rows,
 * whatever page is selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace web
{
	/// <summary>
	/// WebForm2 的摘要说明。
	/// </summary>
	public class WebForm2 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected Thinksea.WebControls.PageNavigate.PageNavigate PageNavigate1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			SqlConnection conn = new SqlConnection("server = .; database = Northwind; uid = sa; pwd = ");
			SqlCommand myDataComm = new SqlCommand("select * from customers",conn);
			DataSet myData = new DataSet();
			SqlDataAdapter myDataAdapter =new SqlDataAdapter(myDataComm);
			// The connection is opened only around Fill and closed right after it.
			conn.Open();
			myDataAdapter.Fill(myData);
			conn.Close();
			DataGrid1.DataSource = myData.Tables[0].DefaultView ;
			DataGrid1.DataBind() ;

			// 设置记录数
			PageNavigate1.RecordsCount = 501;
			// A missing or empty PageSize leaves the control's own default; a non-numeric value
			// makes int.Parse throw.
			if( Request["PageSize"] != null && Request["PageSize"] != "")
			{
				// 设置每页显示的记录数
				PageNavigate1.PageSize = int.Parse(Request["PageSize"]);
			}
			// PageIndex follows the same rule as PageSize.
			if( Request["PageIndex"] != null && Request["PageIndex"] != "")
			{
				// 设置当前页号
				PageNavigate1.PageIndex = int.Parse(Request["PageIndex"]);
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			// 添加页码数据绑定事件
			this.PageNavigate1.PageNumberDataBound += new Thinksea.WebControls.PageNavigate.PageNavigate.PageNumberEventHandler(this.PageNavigate1_PageNumberDataBound);
		}
		#endregion

		/// <summary>
		/// Builds each page link from the control's current page size. For example, size 10 and
		/// page 3 give "test.aspx?PageSize=10&amp;PageIndex=3".
		/// </summary>
		private void PageNavigate1_PageNumberDataBound(object source, Thinksea.WebControls.PageNavigate.PageNumberEventArgs e)
		{
			// 生成分页链接URL示例:
			//{URL}[?PageSize={每页记录数}&PageIndex={当前页数}]
			e.PageNumberControl.NavigateUrl = "test.aspx?PageSize="
				+((Thinksea.WebControls.PageNavigate.PageNavigate)source).PageSize
				+"&PageIndex="
				+e.PageNumber;
		}
	}
}
