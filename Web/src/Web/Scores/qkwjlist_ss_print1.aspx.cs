/*
 * Print view opened by ExamSubjectAbsenceListPage: the first load reads the title and query that
 * page stored in the session, runs the query into the grid and then deletes both keys.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Scores
{
	public class qkwjlist_ss_print1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				lblTitle.Text=Admissions5.SystemFramework.Tools.IsNull(Session["xlscjlr_Title"],"").ToString();
				dgData.DataSource=new Admissions5.Component.Comm().GetList(Admissions5.SystemFramework.Tools.IsNull(Session["xlscjlr_sql"],"").ToString()).Tables[0].DefaultView ;
				dgData.DataBind();
				// The keys are removed only after DataBind, because the query text is needed until
				// the grid is filled; the next print from the list page sets them again.
				Session.Remove("xlscjlr_sql");
				Session.Remove("xlscjlr_Title");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
