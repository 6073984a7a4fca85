/*
 * Product catalogue grid fed by GoodsDAO.getGoods on every request. A PageIndex request parameter
 * sets the starting page before binding. The grid's own pager then changes CurrentPageIndex in
 * DataGrid2_PageIndexChanged and rebinds the data source that Page_Load has already assigned.
 */
namespace web.Products
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		ProductList 的摘要说明。
	/// </summary>
	public class ProductList : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;

		protected void Page_Load(object sender, System.EventArgs e)
		{

			if(Request.Params["PageIndex"]==null)
			{			
				web.Code.GoodsDAO goodsDAO = new web.Code.GoodsDAO();
		

				DataGrid2.DataSource = goodsDAO.getGoods();
				DataGrid2.DataBind();
			}
			else
			{
		
				web.Code.GoodsDAO goodsDAO = new web.Code.GoodsDAO();
	
				DataGrid2.DataSource = goodsDAO.getGoods();
				// int.Parse throws on non-numeric text. An index at or beyond the page count makes
				// DataBind throw.
				DataGrid2.CurrentPageIndex=int.Parse(Request.Params["PageIndex"].ToString());
				DataGrid2.DataBind();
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
			this.DataGrid2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid2_PageIndexChanged);

		}
		#endregion
		/// <summary>
		/// Both branches do the same work. The handler relies on Page_Load having set DataSource
		/// earlier in this postback, because control events fire after Load.
		/// </summary>
		private void DataGrid2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if(Request.Params["PageIndex"]!=null)
			{
				DataGrid2.CurrentPageIndex = e.NewPageIndex;
				DataGrid2.DataBind();
			}
			else
			{
				DataGrid2.CurrentPageIndex = e.NewPageIndex; 
				DataGrid2.DataBind();
			}
		}
	}
}
