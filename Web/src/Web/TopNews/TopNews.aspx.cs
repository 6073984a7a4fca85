/*
 * Shows one top-news article with its comments and accepts new comments. Without TopId the primary
 * news from IndexPageDAO is shown; otherwise TopNewsDAO loads the article with that id and the
 * detail line also shows its category. Page_Load runs before submit1_Click, so the topNewsVO it
 * loads supplies the TopId for a new comment. The login panel is shown only to anonymous visitors,
 * who must tick the guest box or give a valid name and password.
 */
namespace web.TopNews
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		TopNews 的摘要说明。
	/// </summary>
	public class TopNews : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.HtmlControls.HtmlTableCell Title;
		protected System.Web.UI.HtmlControls.HtmlTableCell ArticleDetail;
		protected System.Web.UI.HtmlControls.HtmlTableCell Content;
		/// <summary>
		/// Page_Load replaces this instance on every request before submit1_Click reads its TopId
		/// later in the same postback.
		/// </summary>
		protected web.Code.TopNewsVO topNewsVO = new web.Code.TopNewsVO();
		protected System.Web.UI.HtmlControls.HtmlTableCell Comment;
		protected System.Web.UI.WebControls.Panel panel3;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button submit1;
		protected web.Controls.bottom1 Bottom1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["LoginName"]==null)
			{
				panel3.Visible=true;
			}
			else
			{
				panel3.Visible=false;
			}

			if(Request.Params["TopId"]==null)
			{
				web.Code.IndexPageDAO indexPageDAO = new web.Code.IndexPageDAO();
				topNewsVO = indexPageDAO.getPrimaryNews();
			
				Title.InnerText = topNewsVO.Title;
				// Set as HTML because the admin pages store content with newlines already turned
				// into <br>.
				Content.InnerHtml = topNewsVO.Content;
				ArticleDetail.InnerText = "发表日期：" + topNewsVO.AddDate;

				web.Code.CommentDAO t_commentDAO = new web.Code.CommentDAO();
				// The returned string is placed as HTML. The two -1 values match the GoodsId and
				// InformationId that submit1_Click stores on news comments.
				Comment.InnerHtml = t_commentDAO.getComment(topNewsVO.TopId,-1,-1);

			}
			else
			{
				// TopId must be numeric, or Convert.ToInt32 throws before anything is shown.
				int topNewsId = System.Convert.ToInt32(Request.Params["TopId"].ToString());

				web.Code.TopNewsDAO topNewsDAO = new web.Code.TopNewsDAO();
				topNewsVO = topNewsDAO.getTopNewsArticle(topNewsId);

				Title.InnerText = topNewsVO.Title;
				Content.InnerHtml = topNewsVO.Content;
				ArticleDetail.InnerText = "发表日期：" + topNewsVO.AddDate + "  所属栏目：" + topNewsVO.CategoryName;

				web.Code.CommentDAO t_commentDAO = new web.Code.CommentDAO();
				Comment.InnerHtml = t_commentDAO.getComment(topNewsVO.TopId,-1,-1);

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
		/// Resolves the comment author in priority order: the guest box first, then the session
		/// login, then the name and password boxes checked with checkIsExist. A failed check
		/// returns null, which submit1_Click reports as a login error.
		/// </summary>
		private string getCommenter()
		{
			string commenter=null;
			if(CheckBox1.Checked==true)
			{
				commenter = "游客";
			}
			else
			{
				if(Session["LoginName"]!=null)
				{
					commenter = Session["LoginName"].ToString();
				}
				else
				{
					string loginName = TextBox1.Text.Trim();
					string loginPwd = TextBox2.Text.Trim();

					web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();

					if(customerDAO.checkIsExist(loginName,loginPwd)!=0)
					{
						commenter = loginName;
					}
				}
			}
			return commenter;
		}

		protected void submit1_Click(object sender, System.EventArgs e)
		{
			web.Code.CommentVO t_commentVO = new web.Code.CommentVO();

			t_commentVO.AddTime = System.DateTime.Now.ToString();
			t_commentVO.TopNewsId = topNewsVO.TopId;
			// HTML-encoding comes first, so the <br> and &nbsp; added afterwards are the only
			// markup. Line breaks and spaces survive when the comment is shown as HTML.
			t_commentVO.Content = Server.HtmlEncode(TextBox3.Text).Replace("\n","<br>").Replace(" ","&nbsp;");
			t_commentVO.GoodsId = -1;
			t_commentVO.InformationId = -1;
			t_commentVO.UserName = getCommenter();
			if(t_commentVO.UserName == null)
			{
				Response.Write("<script>alert('用户名或密码错误');</script>");
				return;
			}

			web.Code.CommentDAO t_commentDAO = new web.Code.CommentDAO();
			t_commentDAO.AddComment(t_commentVO);

			TextBox3.Text = "";

			// Redirecting to the same URL reloads the article and comment list. The form post is
			// dropped, so refreshing does not add the comment twice.
			Response.Redirect(Request.Url.ToString());
		}
	}
}
