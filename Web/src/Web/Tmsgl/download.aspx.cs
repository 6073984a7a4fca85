/*
 * Shows a download link for the file named in the first row of zs_tjssqszb, under uploadfiles in a
 * folder named for the current year.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Tmsgl
{
	/// <summary>
	/// 申请书下载页面
	/// </summary>
	public class download : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink DownFiel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Only the first row is used; with no rows the hyperlink is left unchanged.
				string sql="select gourl,[filename] from zs_tjssqszb";
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
				DataTable dt = comm.GetList(sql).Tables[0];
				if (dt.Rows.Count>0)
				{
					DownFiel.Target="_blank";
					// The year folder comes from the server clock when the page is viewed, so
					// gourl has to exist under that year's folder.
					DownFiel.NavigateUrl="./uploadfiles/" + DateTime.Now.ToString("yyyy") + "/" +
						dt.Rows[0]["gourl"].ToString();
					// Text carries an img tag followed by the file name.
					DownFiel.Text="<img src=../images/down.gif border=0>" + dt.Rows[0]["filename"].ToString();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
