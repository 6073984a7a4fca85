/*
 * Shows the ksbh and zjhm stored in zs_ss_tjxxb for the ksbh held in the session, and sets Title
 * from the first row of zs_ss_wstjsqcsb. It then drops the session key, so a later request loads
 * nothing. The button opens a view window for the displayed number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Retest
{
	public class result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblmsg1;

		protected System.Web.UI.WebControls.Label lblpwd;

		protected System.Web.UI.WebControls.Button btnView;
		protected System.Web.UI.WebControls.Label lblbmh;
	
		protected string Title;
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The past expiry date and no-cache header keep the browser from showing a stored copy
            // of the page.
            Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
			string ksbh=Tools.IsNull(Session["ksbh"],"").ToString();
			if(ksbh!="")
			{ 
				string Sql="select ksbh,zjhm from zs_ss_tjxxb where ksbh='"+ksbh.Replace("'","''")+"'";
				DataTable dtkc=new Comm().GetList(Sql).Tables[0];
				if(dtkc.Rows.Count>0)
				{
                    lblbmh.Text = dtkc.Rows[0]["ksbh"].ToString();
					lblpwd.Text=dtkc.Rows[0]["zjhm"].ToString();
				}

				string Sql1="select tjsm,tjxtmc from zs_ss_wstjsqcsb";
				DataSet ds1=new Comm().GetList(Sql1);
				if(ds1.Tables[0].Rows.Count>0)
					Title=ds1.Tables[0].Rows[0]["tjxtmc"].ToString();
				Session.Remove("ksbh");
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
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// On this postback the session key is already gone, so the number comes from the label
		/// text kept in view state.
		/// </summary>
		private void btnView_Click(object sender, System.EventArgs e)
		{
			string str="<script>window.open('tjxxView.aspx?bmh="+lblbmh.Text.Trim()+"');</script>";
			Response.Write(str);
		}
	}
}
