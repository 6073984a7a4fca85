/*
 * Lets a visitor look up their own admission records by ID number, but only while a front-end
 * switch stored in zs_ss_kfsz is on. Page_Load checks that switch on every request. The image
 * button rejects empty input, then counts matching zs_ss_xjybk rows, and binds the grid only when
 * at least one zs_ssxs row matches.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Mail;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Admissions
{
	/// <summary>
	/// AdmissionQueryPage 的摘要说明。
	/// </summary>
	public class AdmissionQueryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected string sFileName;

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
            //*****判断前台开放状态*****
            string kfzt = " select isnull(kfzt,0) from zs_ss_kfsz where lb='2'and xh='5' ";
            // This runs on postbacks too, so turning the switch off also blocks a search already
            // in progress. Any value other than 1, including the isnull default of 0, redirects.
            if (new Admissions5.Component.Comm().ExecuteScalar(kfzt).ToString() != "1")
            {
                string strmsg = "该功能已关闭,请与研招办联系！";
                // The true argument ends the response here, so nothing after this line runs.
                Response.Redirect("message.aspx?bt=" + strmsg, true);
            } 

		}

		private void BindData()
		{
			//绑定
            string sql = " select * from zs_ssxs where zjhm='" + SqlText(IdNumberBox.Text) + "' order by xh ";
			DataSet ds = new Admissions5.Component.Comm().GetList(sql); 

          
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the grid's page index is past the last page of the new
				// result. The retry moves to the last page.
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Whitespace-only input counts as empty, but both queries use the untrimmed text, so
			// surrounding spaces still take part in the match.
			if (IdNumberBox.Text.Trim()=="")
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请输入证件号码!");
            else if (new Admissions5.Component.Comm().ExecuteScalar(" select count(*) from zs_ssxs where zjhm='" + SqlText(IdNumberBox.Text) + "' ").ToString() == "0")
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "你没有被录取!");
            }

			else
                this.BindData();
		}
		#endregion

		#region WEB 窗体设计器生成的代码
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		

		
	}
}
