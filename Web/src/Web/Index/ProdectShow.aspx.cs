/*
 * Lists products eight at a time, optionally filtered by the CategoryId and SubCategoryId query
 * values. On the first request Page_Load reads the filters, gives the pager the matching record
 * count, page size and zero-based index, and then calls BindData to fetch that one page. The
 * pager's link event rebuilds each page link with the same filters. A "buy" command on a grid row
 * puts that product into the logged-in user's cart. Postbacks do not rebind, so the grid keeps its
 * rows through view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using web.Code;

namespace web.Index
{
	/// <summary>
	/// ProdectShow 的摘要说明。
	/// </summary>
	public class ProdectShow : System.Web.UI.Page
	{
		/// <summary>
		/// Zero-based page number taken from the query; BindData passes pageindex+1 to the DAO.
		/// </summary>
		protected int pageindex;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;
		protected global::Thinksea.WebControls.PageNavigate.PageNavigate PageNavigate1;
		protected web.Controls.bottom1 Bottom1;
		protected GoodsDAO goodsDAO = new GoodsDAO();
		protected int pagesize = 8;
		/// <summary>
		/// These two fields are set only in the non-postback branch of Page_Load and are read when
		/// the pager builds its links.
		/// </summary>
		protected string category = null;
		protected string subcategory = null;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Trace.Warn("Page_LoadBegin","Timer1:Begin");
			if(!this.Page.IsPostBack)
			{
				// When both values are present both are kept; otherwise only the one that is
				// present is kept.
				if ( Request.Params["CategoryId"]!=null && Request.Params["SubCategoryId"]!=null)
				{
					category = Request.Params["CategoryId"].ToString();
					subcategory = Request.Params["SubCategoryId"].ToString();
				}
				else
				{
					if(Request.Params["CategoryId"] != null)
					{
						category = Request.Params["CategoryId"].ToString();
					}
					else
					{
						if(Request.Params["SubCategoryId"] != null)
						{
							subcategory = Request.Params["SubCategoryId"].ToString();
						}
					}
				}
				// A subcategory count takes precedence over a category count, in the same order
				// BindData uses when it fetches rows.
				if(subcategory != null)
				{
					PageNavigate1.RecordsCount = goodsDAO.getGoodsNumberBySubCategory(subcategory);
				}
				else
				{
					if(category != null)
					{
						PageNavigate1.RecordsCount = goodsDAO.getGoodsNumberByCategory(category);
					}
					else
					{
						PageNavigate1.RecordsCount = goodsDAO.getGoodsNumber();
					}
				}
				// A missing or empty PageIndex starts at page 0.
				if( Request.Params["PageIndex"] == null || Request.Params["PageIndex"]=="")
				{
					pageindex = 0 ;
				}
				else
				{
					// For example, PageIndex=2 gives pageindex 2, and BindData then requests page
					// 3 of 8 rows.
					pageindex = Convert.ToInt32(Request.Params["PageIndex"].ToString());
				}
				PageNavigate1.PageSize = pagesize;
				PageNavigate1.PageIndex = pageindex;
				BindData();
				Trace.Warn("Page_LoadEnd","Timer4:End");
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
			this.DataGrid2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid2_ItemCommand);
			this.DataGrid2.ItemDataBound+= new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid2_ItemDataBound);
			this.PageNavigate1.PageNumberDataBound += new Thinksea.WebControls.PageNavigate.PageNavigate.PageNumberEventHandler(this.PageNavigate1_PageNumberDataBound);
		}
		#endregion

		/// <summary>
		/// Reads the filters from the query directly rather than from the fields. SubCategoryId
		/// wins over CategoryId, and with neither present it fetches all goods.
		/// </summary>
		private void BindData()
		{   
			Trace.Warn("DataBindBegin","Timer2:Begin");
			DataSet ds = new DataSet();
			int sid;
			if(Request.Params["SubCategoryId"] != null)
			{
				sid = Convert.ToInt32(Request.Params["SubCategoryId"].ToString());
				ds = goodsDAO.getGoodsBySubCategory(pagesize,pageindex+1,sid);
			}
			else
			{
				if(Request.Params["CategoryId"] != null)
				{
					// sid holds the category id in this branch.
					sid = Convert.ToInt32(Request.Params["CategoryId"].ToString());
					ds = goodsDAO.getGoods(pagesize,pageindex+1,sid);
				}
					else
				{
					ds = goodsDAO.getGoods(pagesize,pageindex+1);
				}
			}
			
			DataGrid2.DataSource = ds.Tables[0];
			DataGrid2.DataBind();
			Trace.Warn("DataBindEnd","Timer3:End");
		}
		/// <summary>
		/// Handles "buy": a visitor who is not logged in goes to the login page with the current
		/// URL as Return. Otherwise the user id and the product id from the row's idRecord label go
		/// to inputCar, followed by a redirect to the cart.
		/// </summary>
		private void DataGrid2_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Trace.Warn("DataBindBegin","Timer:Begin");
			if (e.CommandName =="buy")
			{
				if (Session["LoginName"] == null)
				{
					Response.Redirect("../Login.aspx?Return="+Request.Url.ToString());
				}
				else
				{
					CustomerDAO customerDAO = new CustomerDAO();
					int uid;
					uid = customerDAO.getUserId(Session["LoginName"].ToString());
					// Only item rows carry idRecord; for a header or footer row nothing is added
					// and there is no redirect.
					if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
					{
						Label idRecord = (Label) e.Item.FindControl("idRecord");
						int gid = Convert.ToInt32((idRecord.Text).ToString());

						goodsDAO.inputCar(gid , uid );
						Response.Redirect("../Customer/Car.aspx?Return="+Request.Url.ToString());
					}
				}
			}
			Trace.Warn("DataBindEnd","Timer:End");
		}
		/// <summary>
		/// Builds each page link from the stored filters. For example, category 2, subcategory 5
		/// and page 1 give "ProdectShow.aspx?CategoryId=2&amp;SubCategoryId=5&amp;PageIndex=1".
		/// </summary>
		private void PageNavigate1_PageNumberDataBound(object source, Thinksea.WebControls.PageNavigate.PageNumberEventArgs e)
		{
			if( category != null && subcategory != null)
			{
				e.PageNumberControl.NavigateUrl = "ProdectShow.aspx?CategoryId="+category+"&SubCategoryId="+subcategory+"&PageIndex="+e.PageNumber.ToString();
			}
			else
			{
				if(category != null)
				{
					e.PageNumberControl.NavigateUrl = "ProdectShow.aspx?CategoryId="+category+"&PageIndex="+e.PageNumber.ToString();
				}
				else
				{
					if(subcategory != null)
					{
						e.PageNumberControl.NavigateUrl = "ProdectShow.aspx?SubCategoryId="+subcategory+"&PageIndex="+e.PageNumber.ToString();
					}
					else
					{
						e.PageNumberControl.NavigateUrl = "ProdectShow.aspx?PageIndex="+e.PageNumber.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Adds a grey hover highlight to data rows only, leaving header and footer rows unchanged.
		/// </summary>
		private void DataGrid2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		{
			e.Item.Attributes.Add("onmouseover", "this.style.backgroundColor='#cccccc';this.style.color='buttontext';this.style.cursor='default';");
			e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor='';this.style.color='';");
		}
	}
  }
}
