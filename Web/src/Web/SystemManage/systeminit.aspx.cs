/*
 * Reads the admission year zsnd from the first row of zs_dwxx into lblnd on first load. After a
 * browser confirm, ImageButton1 passes that label text as @nd to the stored procedure
 * p_GzsInit_proc, and ImageButton2 returns to the login page.
 */
using System;
using System.Data; 
using System.Web;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.SystemManage
{
	public class systeminit : System.Web.UI.Page
	{ 
		#region 窗体成员
		protected ImageButton ImageButton1, ImageButton2;
		protected Label lblnd; 
		#endregion

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
		    if (!Page.IsPostBack)
			{
				ImageButton1.Attributes.Add("onclick","return confirm('即将初始化系统，确定初始化么?')");
				DataTable dt=new Admissions5.Component.Comm().GetList("select zsnd from zs_dwxx").Tables[0]; 
				// When zs_dwxx is empty, only a message is shown and lblnd is left unchanged.
				if (dt.Rows.Count>0)
				{
					lblnd.Text=dt.Rows[0]["zsnd"].ToString();
				}
				else
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请先维护本校招生设置！");
				}
			} 
		}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		 
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.Data.SqlClient.SqlParameter[] parameters = {
															   new System.Data.SqlClient.SqlParameter("@nd",System.Data.SqlDbType.VarChar)}; 
			// The year comes from the label rather than a fresh query. Label text set in Page_Load
			// is carried to this postback in view state.
			parameters[0].Value=lblnd.Text;	
			new Admissions5.Component.Comm().ExecuteStored("p_GzsInit_proc",parameters) ; 
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"初始化系统成功！"); 
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../Loging.aspx");
		}
	}
}
