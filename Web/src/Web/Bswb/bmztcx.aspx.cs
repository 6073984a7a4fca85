/*
 * Shows the logged-in applicant's registration status. With no loginuserid in the session it
 * redirects to login.aspx and ends the response; otherwise it turns off caching and, on the first
 * request, copies the applicant's id, name, status text and xxywps into labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Infragistics.WebUI.WebDataInput;

namespace Web.Bswb
{
	/// <summary>
	/// bmztcx 报名状态查询
	/// </summary>
	public class bmztcx : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblsqbh;
		protected System.Web.UI.WebControls.Label lblxxywps;
		protected System.Web.UI.WebControls.Label lblstatus;
		protected System.Web.UI.WebControls.Label lblxm;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if(Session["loginuserid"]==null)
				Response.Redirect("login.aspx?oid="+Tools.IsNull(Request.QueryString["lx"],""),true);
			else
			{
			//禁止页面缓存
			Response.Buffer=true;
			// A past absolute expiry, zero relative expiry and no-cache together stop browsers and
			// proxies from reusing an old status page.
			Response.ExpiresAbsolute=System.DateTime.Now.AddDays(-1);
			Response.Expires=0;
			Response.CacheControl="no-cache";
				if(!Page.IsPostBack)
				{
					// Codes 0 to 4 map to fixed messages, and bmfbj '1' appends extra text; any
					// other sqshzt leaves the CASE NULL, which under default NULL concatenation
					// makes the whole column NULL. The bmfbj column is always empty.
					string strSql="select userid,xm,case when sqshzt='0' then '目前报名信息未提交,修改信息后请提交。' "+
						"when sqshzt='1' then '目前报名信息己提交等待招办审核' when sqshzt='2' then '招办审核通过,请打印登记表和下载资料' "+
						"when sqshzt='3' then '报名信息有误' when sqshzt='4' then '材料收到' end +' '+"+
						"case when bmfbj='1' then '报名费收到' else '' end  sqshzt ,"+
						" case when bmfbj='0' then '' else '' end bmfbj,xxywps from zs_bswbxxb where userid='"+Session["loginuserid"].ToString().Replace("'","''")+"' ";
					DataTable dt=new Comm().GetList(strSql).Tables[0];
					if(dt.Rows.Count>0)
					{
						lblsqbh.Text=dt.Rows[0]["userid"].ToString();
						lblxm.Text=dt.Rows[0]["xm"].ToString();
						// Appends rather than assigns, so any text the markup puts in lblstatus
						// stays in front.
						lblstatus.Text+=dt.Rows[0]["sqshzt"].ToString()+dt.Rows[0]["bmfbj"].ToString();
						lblxxywps.Text=dt.Rows[0]["xxywps"].ToString();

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
