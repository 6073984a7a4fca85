/*
 * Shows the logged-in user's cart and handles its actions. The first load picks between the grid
 * panel and the empty panel, and sends anonymous users to the login page with a return address.
 * Grid commands and image buttons change the cart through the shared MyCarDAO instance, then
 * usually redirect back to this page so the grid is rebuilt by Page_Load.
 */
namespace web.customer
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using web.Controls;
	using web.Code; 

	/// <summary>
	///	Car 的摘要说明。
	/// </summary>
	public class Car : System.Web.UI.Page
	{	
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.HtmlControls.HtmlTableCell totalPrice;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected web.Code.MyCarDAO myCarDAO = new MyCarDAO();
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
	
		/// <summary>
		/// Binding happens only on the first request, so postbacks keep the grid's view state until
		/// a handler redirects.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(Session["LoginName"]!= null)
				{
					string userName;
					userName = Session["LoginName"].ToString();
					// Panel1 holds the grid and total, and Panel2 is shown when the cart has no
					// goods.
					if(myCarDAO.checkExistGoods(userName))
					{
						Panel1.Visible = true;
						Panel2.Visible = false;
						DataSet ds = new DataSet();
						ds = myCarDAO.getMyCar(userName);
						DataGrid1.DataSource = ds.Tables[0];
						DataGrid1.DataBind();
						totalPrice.InnerText = myCarDAO.getTotalPrice(userName);
					}
					else
					{
						Panel1.Visible = false;
						Panel2.Visible = true;
					}
				}
				else
				{
					Response.Redirect("../Login.aspx?Return=" +Request.Url.ToString());
				}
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
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.ImageButton4.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.ImageButton5.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);

		}
		#endregion

		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string returnUrl = null;
			// Request.Params also searches form, cookie and server variables, not only the query
			// string.
			if(Request.Params["Return"] != null)
			{
				returnUrl = GetLocalReturnUrl(Request.Url, Request.Params["Return"].ToString());
			}
			if(returnUrl != null)
			{
				Response.Redirect(returnUrl);
			}
			else
			{
				Response.Redirect("../index.aspx");
			}
		}

		internal static string GetLocalReturnUrl(Uri requestUrl, string url)
		{
			Uri target;
			if(url == null || url.Length == 0 || !Uri.TryCreate(requestUrl, url, out target))
			{
				return null;
			}
			// Authority includes the port, so a different port on the same host is refused; case
			// is ignored.
			if((target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps)
				|| string.Compare(target.Authority, requestUrl.Authority, true) != 0)
			{
				return null;
			}
			return target.AbsoluteUri;
		}
		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["LoginName"] == null)
			{
				Response.Redirect("../Login.aspx?Return=" +Request.Url.ToString());
				return;
			}
			// A zero result leaves the user on this page with no message; any other value
			// transfers to BuySecc.aspx.
			int resultInt = myCarDAO.Buy(Session["LoginName"].ToString());
			if(resultInt !=0)
			{
				Server.Transfer("BuySecc.aspx");
			}
			else
			{
			}
			
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label label2 = (Label)e.Item.FindControl("id");

			// The row's hidden "id" label carries the cart entry key; non-numeric text throws
			// here.
			int id = Convert.ToInt32(label2.Text);

			myCarDAO.deleteGoodsInMyCar(id);
			Response.Redirect(Request.Url.ToString());    //刷新此页面
		}

		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox textboxNumber = (TextBox)e.Item.FindControl("TextBox1");

			// An empty box alerts without touching the cart, and non-numeric text is caught by
			// TryParse below.
			if(textboxNumber.Text.ToString() == "")
			{
				Response.Write("<script>alert('请输入你需要的数量!')</script>");
			}
			else
			{
				Label label1 = (Label)e.Item.FindControl("id");
				int id = Convert.ToInt32(label1.Text);
	
				int newNumber;
				if(!int.TryParse(textboxNumber.Text, out newNumber))
				{
					Response.Write("<script>alert('请输入你需要的数量!')</script>");
					return;
				}

				myCarDAO.updateGoodsNumber(id,newNumber);
				Response.Write("<script>alert('修改成功!')</script>");
				Response.Redirect(Request.Url.ToString());    //刷新此页面
			}
		}

		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["LoginName"] == null)
			{
				Response.Redirect("../Login.aspx?Return=" +Request.Url.ToString());
				return;
			}
			// The page is reloaded afterwards, so Page_Load will show Panel2.
			myCarDAO.clearMyCar(Session["LoginName"].ToString());
			Response.Redirect(Request.Url.ToString());    //刷新此页面
		}
	}
}
