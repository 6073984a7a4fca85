/*
 * Shows a signed-in applicant whether the registration form can be printed, and opens one of two
 * print pages in a new window. Page_Load sends a visitor without a loginuserid session to
 * login.aspx. On the first request it reads the current term's date window from zs_bszsbmsz and
 * the user's sqshzt from zs_bswbxxb, then shows either the message table tab2 or the print table
 * tab1. Both click handlers read the status again and answer with a script alert or window.open.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FreeTextBoxControls;

using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Data.SqlClient;

namespace Admissions5.Bswb
{
	public class bmxxprint : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.HtmlControls.HtmlTable tab2;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.HtmlControls.HtmlTable tab1;

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal; null
		/// becomes an empty string.
		/// </summary>
		private static string SqlText(object value)
		{
			return value==null ? "" : value.ToString().Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["loginuserid"]==null)
			{
				// The second argument ends the response, so nothing below runs without a session.
				Response.Redirect("login.aspx?oid="+Tools.IsNull(Request.QueryString["lx"],""),true);				
			}
			else
			{
				if (!this.Page.IsPostBack)
				{
					// Cancelling either margin prompt returns false and stops the postback.
					this.Linkbutton1.Attributes.Add("onclick","return confirm('请在【页面设置】设置页边距，左右上下页边距均设置为【5】毫米')");
					this.cmdPint.Attributes.Add("onclick","return confirm('请在【页面设置】设置页边距，上下页边距设置为【15】毫米,左右页边距均设置为【10】毫米')");
					// These settings make the browser fetch the page again, so the status it shows
					// is not a cached copy.
					Response.Buffer=true; 
					Response.ExpiresAbsolute=System.DateTime.Now.AddDays(-1); 
					Response.Expires=0; 
					Response.CacheControl="no-cache"; 

					DateTime jzrq=DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),wbjzrq,120) from zs_bszsbmsz where currentxq='1' ").ToString());
					DateTime ksrq=DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),wbksrq,120) from zs_bszsbmsz where currentxq='1'").ToString());	
					// The end date is read as midnight, so adding one day keeps the whole end day
					// open. Outside the window the method returns without setting the message or
					// either table.
					if(System.DateTime.Now>=jzrq.AddDays(1))
					{
						return;
					}
					else if(System.DateTime.Now<=ksrq)
					{
						return;
					}
					else
					{
						string zt=new Comm().ExecuteScalar("select sqshzt from zs_bswbxxb where userid='"+SqlText(Tools.IsNull(Session["loginuserid"],""))+"'").ToString();
						// Only 0, 1 and 3 block printing, each with its own message; any other
						// value shows tab1.
						if(zt=="0")
						{
							this.lblmsg.Text="报名信息未提交不可以打印!";
							this.tab1.Visible=false;
							this.tab2.Visible=true;	
						}
						else if(zt=="1")
						{
							this.lblmsg.Text="报名信息己提交,等待招办审核，不可以打印!";
							this.tab1.Visible=false;
							this.tab2.Visible=true;	
						}
						else if(zt=="3")
						{
							this.lblmsg.Text="报名信息己有误不可以打印!";
							this.tab1.Visible=false;
							this.tab2.Visible=true;	
						}
						else
						{
							this.tab1.Visible=true;
							this.tab2.Visible=false;		
						}
					}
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// The status is read again because it may have changed since the page loaded.
			string zt=new Comm().ExecuteScalar("select sqshzt from zs_bswbxxb where userid='"+SqlText(Tools.IsNull(Session["loginuserid"],""))+"'").ToString();
			if(zt=="0")
			{
				Response.Write("<script>alert('报名信息未提交不可以下载!')</script>");
			}
			else if(zt=="1")
			{
				Response.Write("<script>alert('报名信息己提交招办审核中不可以下载!')</script>");
			}
			else if(zt=="3")
			{
				Response.Write("<script>alert('报名信息己有误不可以下载!')</script>");
			}
			else
			{
				Response.Write("<script>window.open('bmxxprint1.aspx');</script>");
			}


		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string zt=new Comm().ExecuteScalar("select sqshzt from zs_bswbxxb where userid='"+SqlText(Tools.IsNull(Session["loginuserid"],""))+"'").ToString();
			if(zt=="0")
			{
				Response.Write("<script>alert('报名信息未提交不可以下载!')</script>");
			}
			else if(zt=="1")
			{
				Response.Write("<script>alert('报名信息己提交招办审核中不可以下载!')</script>");
			}
			else if(zt=="3")
			{
				Response.Write("<script>alert('报名信息己有误不可以下载!')</script>");
			}
			else
			{
				Response.Write("<script>window.open('bmxxprint1_6.aspx');</script>");
			}
		}
	}
}
