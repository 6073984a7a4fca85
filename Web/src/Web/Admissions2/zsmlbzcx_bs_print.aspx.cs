/*
 * Printable doctoral catalogue opened by the query page. It repeats that page's department query,
 * reading yxsh from the query string as a LIKE pattern or falling back to the session department.
 * Rows are limited to Zsgl_LoginUserYx when that is set. The title comes from session
 * mlcx_bs_Title, which the query page sets before opening this window.
 */
#region 引用程序集
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


#endregion
namespace Web.Admissions2
{
	public class zsmlbzcx_bs_print : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.Label lblTitle;
		
		
		protected System.Data.DataSet ds =new System.Data.DataSet();
		protected System.Data.DataSet ds_zy=new System.Data.DataSet();


		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
			
				BindData();				 			
			}
		}
		#endregion

		#region 函数集

		

		private void BindData()
		{
			string bz="";
			if(Admissions5.SystemFramework.Tools.IsNull(Request.QueryString["yxsh"],"").ToString()!="")
			{
				bz=Request.QueryString["yxsh"].ToString().Replace("'","''");
			}
			else
			{
				bz=Session["Zsgl_LoginUserYx"].ToString();
			}
			string xz="";
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				xz=" and yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"'";
			// Same SQL as the query page, so both list the same rows for the same yxsh and
			// session.
			string sql="select yxsh,yxsh+' '+yxmc+'('+isnull(lxfs,'')+')' as yxmc,jzgbrs,yxbz=(select top 1 yxbz from zsml_bs_bzxx where yxsh like '"+bz+"'"+xz+") from zs_bs_yxsh where 1=1"+xz;
			if(Admissions5.SystemFramework.Tools.IsNull(Request.QueryString["yxsh"],"").ToString()!="")
				sql+=" and yxsh like'"+bz+"'";
			else
			{
				sql+=" and yxsh='"+bz+"'";
			}
			sql+="order by yxsh";
			ds=(new Comm()).GetList(sql);	
			// mlcx_bs_Title is read without a null check and left in session; opening this page
			// before any print request makes ToString throw.
			lblTitle.Text=Session["mlcx_bs_Title"].ToString();
		}
		#endregion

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
