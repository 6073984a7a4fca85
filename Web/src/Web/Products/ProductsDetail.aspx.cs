/*
 * Shows one product selected by the GoodsId query value, with its image, details, description and
 * comments. Visitors can post a comment or add the product to the cart. Page_Load runs on every
 * request and sets goodsid, which submit1_Click later reads, so a comment is tied to the product
 * named in the current URL. The commenter is resolved exactly as on the article page, and both the
 * comment save and the cart action end with a redirect.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace web.Products
{
	/// <summary>
	/// ProductsDetail 的摘要说明。
	/// </summary>
	public class ProductsDetail : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.HtmlControls.HtmlTableCell ProductImg;
		protected System.Web.UI.HtmlControls.HtmlTableCell ProductInfo;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.HtmlControls.HtmlTableCell Info;
		protected System.Web.UI.HtmlControls.HtmlTableCell Conmments;
		protected System.Web.UI.WebControls.Panel panel3;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button submit1;
		/// <summary>
		/// Stays -1 when GoodsId is absent; submit1 is disabled in that case.
		/// </summary>
		protected int goodsid = -1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Session["LoginName"]==null)
			{
				panel3.Visible =true;
			}
			else
			{
				panel3.Visible =false;
			}
			if(Request.Params["GoodsId"] != null)
			{
				web.Code.GoodsDAO goodsDAO = new web.Code.GoodsDAO();
				goodsid = Convert.ToInt32(Request.Params["GoodsId"].ToString());
				web.Code.GoodsVO goodsVO = new web.Code.GoodsVO();
				goodsVO = goodsDAO.getProductInfo(goodsid);
				// The image is always drawn at 120 by 90 with a one-pixel border, whatever its
				// real size.
				ProductImg.InnerHtml = "<BR><BR><IMG height=\"90\" src=\""+goodsVO.ImgUrl+"\" width=\"120\" border=\"1\">";
				// The category line shows the SubCategoryId number itself, not a name.
				ProductInfo.InnerHtml = "<BR><BR>商品名称："+goodsVO.GoodsName+"<BR><BR>商品所属类别："+goodsVO.SubCategoryId+"<BR><BR>商品价格："+goodsVO.Price+"元<BR><BR>商品添加日期："+goodsVO.AddDate+"<BR><BR>点击数："+goodsVO.Hit+"<BR><BR>";
				Info.InnerHtml =  goodsVO.Description;
				web.Code.CommentDAO comment = new web.Code.CommentDAO();
				// -1 marks the news and information ids as unused, so this lookup is keyed only by
				// the product id.
				Conmments.InnerHtml = comment.getComment(-1,goodsVO.GoodsId,-1);
			}
			else
			{
				ProductInfo.InnerHtml="<font color=\"red\">没有指定的商品</font> " ;
				submit1.Enabled =false;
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
		}
		#endregion
		/// <summary>
		/// Returns the guest name when the checkbox is set, otherwise the session login, otherwise
		/// the typed name if checkIsExist returns nonzero. It returns null when those credentials
		/// fail.
		/// </summary>
		private string getCommenter()
		{
			String commenter = null;
			if(CheckBox1.Checked == true)
			{
				commenter = "游客";
			}
			else
			{
				if(Session["LoginName"] != null)
				{
					commenter = Session["LoginName"].ToString();
				}
				else
				{
					String loginname = this.TextBox1.Text.Trim();
					String pa = this.TextBox2.Text.Trim();
					web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();
					if( customerDAO.checkIsExist(loginname , pa) != 0)
					{
						commenter = loginname;
					}
				}
			}
			return commenter;
		}
		protected void submit1_Click(object sender, System.EventArgs e)
		{
			web.Code.CommentVO comment = new web.Code.CommentVO();
			comment.TopNewsId = -1;
			comment.GoodsId = goodsid;
			comment.InformationId =-1;
			// Encodes first and then replaces spaces and newlines, so "a b\nc" becomes
			// "a&nbsp;b<br>c". Swapping the two Replace calls gives the same result.
			comment.Content = HttpUtility.HtmlEncode(this.TextBox3.Text).Replace(" ","&nbsp;").Replace("\n","<br>");
			comment.UserName = getCommenter();
			if(comment.UserName == null)
			{
				Response.Write("<script>alert('用户名或密码错误');</script>");
				return;
			}
			// The timestamp is set only after the commenter check has passed.
			comment.AddTime = DateTime.Now.ToString();
			web.Code.CommentDAO commentDAO = new web.Code.CommentDAO();
			commentDAO.AddComment(comment);			
			TextBox3.Text ="";
			Response.Redirect(Request.Url.ToString());
		}

		/// <summary>
		/// Reads GoodsId from the query again instead of from goodsid. A visitor who is not logged
		/// in is sent to the login page with a Return URL.
		/// </summary>
		protected void LinkButton1_Click(object sender, System.EventArgs e)
		{
	     	if (Session["LoginName"] == null)
			{
				Response.Redirect("../Login.aspx?Return="+Request.Url.ToString());
			}
			else
			{
				web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();
				int uid;
				uid =customerDAO.getUserId(Session["LoginName"].ToString());
				int gid = Convert.ToInt32(Request.Params["GoodsId"].ToString());
				web.Code.GoodsDAO goodsDAO =new web.Code.GoodsDAO();
				goodsDAO.inputCar(gid , uid );
				Response.Redirect("../Customer/Car.aspx?Return="+Request.Url.ToString());
			}
		}

	}
}
