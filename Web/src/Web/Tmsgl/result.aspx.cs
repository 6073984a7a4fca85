/*
 * Shows the sqbh saved by the registration page. It reads the sqbh from Session["sqbh"], loads
 * that row's sqbh and sfzh into two labels, and offers a button that opens djxxView.aspx for the
 * same sqbh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	/// <summary>
	/// result 的摘要说明。
	/// </summary>
	public class result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblmsg1;
		protected System.Web.UI.WebControls.Label lblsqbh;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// These settings expire the page immediately and forbid caching, so going back does
			// not redisplay an earlier result.
			Response.ExpiresAbsolute=System.DateTime.Now.AddDays(-1);
			Response.Expires=0;   
			Response.CacheControl="no-cache";
			// Tools.IsNull is given an empty-string default, so a missing session entry leads to
			// nothing being shown.
			string sqbh=Tools.IsNull(Session["sqbh"],"").ToString();
			if(sqbh!="")
			{
				string sql="select sqbh,sfzh from zs_tmsxxb where sqbh='"+sqbh+"'";
				DataTable dt=new Comm().GetList(sql).Tables[0];
				if(dt.Rows.Count>0)
				{
					lblsqbh.Text=dt.Rows[0]["sqbh"].ToString();
					lblpwd.Text=dt.Rows[0]["sfzh"].ToString();
					// The key is cleared only after a row is found, so a reload afterwards leaves
					// the labels unfilled.
					Session.Remove("sqbh");
				}
			}
		}
		protected System.Web.UI.WebControls.Label lblpwd;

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Emits a script that opens djxxView.aspx in a new window, using the sqbh currently
			// shown in lblsqbh.
			string js="<script>window.open('djxxView.aspx?sqbh="+lblsqbh.Text.Trim()+"');</script>";
			Response.Write(js);
		}

	}
}
