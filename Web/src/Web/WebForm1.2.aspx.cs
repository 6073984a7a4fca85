/*
 * Fills the home page on every request, postbacks included. IndexPageDAO supplies the primary news
 * headline as a link to TopNews/TopNews.aspx, plus a top news list. It also supplies, for each of
 * five product groups, one list by newest and one by price, each bound to its own DataList.
 * DataGrid1 and FriendLink1 receive no data in this code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web
{
	/// <summary>
	/// WebForm1 的摘要说明。
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head Head1;
		protected System.Web.UI.HtmlControls.HtmlTableCell TopNewsTitle;
		protected System.Web.UI.WebControls.DataList DataList1;
		/// <summary>
		/// A single DAO instance supplies every list on the page.
		/// </summary>
		protected web.Code.IndexPageDAO indexPageDAO = new web.Code.IndexPageDAO();
		protected System.Web.UI.WebControls.DataList DataList2;
		protected System.Web.UI.WebControls.DataList DataList3;
		protected System.Web.UI.WebControls.DataList Datalist4;
		protected System.Web.UI.WebControls.DataList Datalist5;
		protected System.Web.UI.WebControls.DataList Datalist6;
		protected System.Web.UI.WebControls.DataList Datalist7;
		protected System.Web.UI.WebControls.DataList Datalist8;
		protected System.Web.UI.WebControls.DataList Datalist9;
		protected System.Web.UI.WebControls.DataList Datalist10;
		protected System.Web.UI.WebControls.DataList Datalist11;
		protected web.Controls.bottom FriendLink1;
		protected web.Controls.bottom1 Bottom1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			web.Code.TopNewsVO topNewsVO = new web.Code.TopNewsVO();
			topNewsVO = indexPageDAO.getPrimaryNews();
			// The headline's title is inserted as raw markup inside the anchor text.
			TopNewsTitle.InnerHtml = "<a href=\"TopNews/TopNews.aspx\" target=\"blank\">"+topNewsVO.Title+"</a>";
			this.DataList1.DataSource = indexPageDAO.getTopNewsList();
			this.DataList1.DataBind();
			
			// The lists come in pairs, newest then by price: DataList2 and 3 for PC, then 4 and 5
			// for mobile, 6 and 7 for camera, 8 and 9 for MP3, and 10 and 11 for OA. Each pair
			// must match its place in the markup.
			this.DataList2.DataSource = indexPageDAO.getPcByNews();
			this.DataList2.DataBind();

			this.DataList3.DataSource = indexPageDAO.getPcByPrice();
			this.DataList3.DataBind();
			
			this.Datalist4.DataSource = indexPageDAO.getMobileByNews();
			this.Datalist4.DataBind();

			this.Datalist5.DataSource = indexPageDAO.getMobileByPrice();
			this.Datalist5.DataBind();

			this.Datalist6.DataSource = indexPageDAO.getCameraByNews();
			this.Datalist6.DataBind();

			this.Datalist7.DataSource = indexPageDAO.getCameraByPrice();
			this.Datalist7.DataBind();

			this.Datalist8.DataSource = indexPageDAO.getMP3ByNews();
			this.Datalist8.DataBind();

			this.Datalist9.DataSource = indexPageDAO.getMP3ByPrice();
			this.Datalist9.DataBind();

			this.Datalist10.DataSource = indexPageDAO.getOAByNews();
			this.Datalist10.DataBind();

			this.Datalist11.DataSource = indexPageDAO.getOAByPrice();
			this.Datalist11.DataBind();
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
	}
}
