/*
 * Shows the review progress of the logged-in applicant. Without a loginbmh session value it
 * redirects to login.aspx. Otherwise it turns off caching, loads the record for the current nd and
 * that bmh, and picks a status message and an opinion from shbj and zfbz.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Component = Admissions5.Component;

namespace Web.Retest
{
	public class ReviewStatusPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label AdmissionsOpinionLabel;
		protected System.Web.UI.WebControls.Label StatusMessageLabel;
		protected System.Web.UI.WebControls.Label CollegeOpinionLabel;
		protected string Title;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["loginbmh"]==null)
			{
				// Passing true ends the response here, so no record lookup runs for a visitor
				// without a session.
				Response.Redirect("login.aspx",true);
			}
			else
			{
				Response.Buffer=true;
				// An expiry in the past, zero minutes, and no-cache together make the browser
				// fetch the page again, so a changed status is not hidden by a cached copy.
				Response.ExpiresAbsolute=DateTime.Now.AddDays(-1);
				Response.Expires=0;
				Response.CacheControl="no-cache";
				DataSet ds2 = new Component.Comm().GetList("select tjxtmc from zs_ss_wstjsqcsb");
				if(ds2.Tables[0].Rows.Count>0)
					Title=ds2.Tables[0].Rows[0]["tjxtmc"].ToString();

				string nd = Tools.IsDBNull(new Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
				zs_ss_tjxxbData model = new Component.TransferRecordService().GetDetails(nd,Tools.IsNull(Session["loginbmh"],"").ToString());
				// A null shbj counts as 0, but a non-numeric value makes int.Parse throw. The
				// inner if has its own else, so the else if below belongs to this outer shbj==1
				// test.
				if(int.Parse(Tools.IsNull(model.shbj,"0").ToString())==1)
					if(Tools.IsNull(model.zfbz,"0").ToString()=="1")
					{
						StatusMessageLabel.Text="院系己审核,您的信息不符合条件,己作废!";
						CollegeOpinionLabel.Text=model.yxyj;
					}
					else
					{
						StatusMessageLabel.Text="院系己审核,招办审核中.....!";
						CollegeOpinionLabel.Text=model.yxyj;
					}
				else if(int.Parse(Tools.IsNull(model.shbj,"0").ToString())==2)
				{
					// Only when shbj is 2 is shyj shown, in the admissions opinion label; every
					// other value shows the plain in-progress message.
					StatusMessageLabel.Text="招办己审核";
					AdmissionsOpinionLabel.Text=model.shyj;
				}
				else
					StatusMessageLabel.Text="审核中......";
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
