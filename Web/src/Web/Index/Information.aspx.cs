/*
 * Shows one article selected by the InformationId query value, together with its comments, and
 * lets a visitor post a comment. Page_Load runs on every request, postbacks included, and reloads
 * informationVO; submit1_Click relies on this to get the InformationId. getCommenter decides who
 * the commenter is: the guest checkbox comes first, then the session login, then credentials typed
 * into panel3 and checked through CustomerDAO. After a save the page redirects to its own URL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web.Index
{
	/// <summary>
	/// Information 的摘要说明。
	/// </summary>
	public class Information : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.HtmlControls.HtmlTableCell Title;
		protected System.Web.UI.HtmlControls.HtmlTableCell ArticleDetail;
		protected System.Web.UI.HtmlControls.HtmlTableCell Content;
		protected System.Web.UI.HtmlControls.HtmlTableCell Comment;
		protected System.Web.UI.WebControls.Panel panel3;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button submit1;
		/// <summary>
		/// Replaced in Page_Load whenever an id is supplied; until then it is an empty instance.
		/// </summary>
		protected web.Code.InformationVO informationVO = new web.Code.InformationVO();

		protected web.Controls.bottom1 Bottom1;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Session["LoginName"]==null)
			{
				// The login fields in panel3 are shown only when nobody is logged in this session.
				panel3.Visible =true;
			}
			else
			{
				panel3.Visible =false;
			}
			if(Request.Params["InformationId"] != null)
			{
				// A non-numeric InformationId makes Convert.ToInt32 throw.
				int id = Convert.ToInt32(Request.Params["InformationId"].ToString());
				web.Code.InformationDAO informationDAO = new web.Code.InformationDAO();
				informationVO = informationDAO.getInformation(id);
				Title.InnerText = informationVO.Title ;
				// The title goes in through InnerText, which encodes it. The content goes in
				// through InnerHtml, so its stored markup is rendered.
				Content.InnerHtml = informationVO.Content;
				ArticleDetail.InnerText = "发表日期："+informationVO.AddDate+"   点击数："+informationVO.Hit.ToString();
				web.Code.CommentDAO comment = new web.Code.CommentDAO();
				// Passes -1 for the two ids not in use, the same convention submit1_Click follows
				// when it saves.
				Comment.InnerHtml = comment.getComment(-1,-1,informationVO.InformationId);
			}
			else
			{
				Title.InnerHtml="<font color=\"red\">没有指定的文章</font> " ;
				// With no article, posting a comment is turned off.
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
		/// Returns the commenter's name, or null when the typed credentials fail. The guest
		/// checkbox wins even for a logged-in user, and typed credentials are checked only when
		/// there is no session login.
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
			comment.AddTime = DateTime.Now.ToString();
			comment.InformationId =informationVO.InformationId;
			// Encodes the text first, so the <br> and &nbsp; added afterwards stay as markup. For
			// example, "a b\nc" becomes "a&nbsp;b<br>c".
			comment.Content = HttpUtility.HtmlEncode(this.TextBox3.Text).Replace("\n","<br>").Replace(" ","&nbsp;");
			comment.GoodsId =-1;
			comment.TopNewsId =-1;
			// null here means the typed login name and password did not match.
			comment.UserName = getCommenter();
			if(comment.UserName == null)
			{
				Response.Write("<script>alert('用户名或密码错误');</script>");
				return;
			}
			web.Code.CommentDAO commentDAO = new web.Code.CommentDAO();
			commentDAO.AddComment(comment);			
			TextBox3.Text ="";
			// Redirecting to the same URL reloads the comment list with the new entry, and a
			// browser refresh then does not post the form again.
			Response.Redirect(Request.Url.ToString());
		}
	}
}
