/*
 * Query page for the doctoral catalogue; access depends on the session value Zsgl_LoginUserYx.
 * When it is set, it acts as a LIKE pattern that limits both the department list and every query.
 * When it is empty, all departments are offered along with a blank choice. A search redirects back
 * to this page with yxsh in the query string, which BindData then reads. Printing checks that a
 * restricted user's department has submitted subject data, stores a title in session
 * mlcx_bs_Title, and opens zsmlbzcx_bs_print.aspx in a new window, which reads that title.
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


using System.Web.Security;
#endregion
namespace Web.Admissions2
{
	public class DoctoralCatalogQueryPage : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
	
		
		protected System.Data.DataSet ds =new System.Data.DataSet();
		protected System.Data.DataSet ds_zy=new System.Data.DataSet();


		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();				 			
			}
		}
		#endregion

		#region 函数集

		private void BindDrop()
		{			
			//绑定院系
			this.BindYx();
		}
		private void BindYx()
		{			
			// Zsgl_LoginUserYx must be present in session, since a missing entry makes ToString
			// throw. Restricted users get no blank entry, so their first matching department is
			// selected.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				string sql="select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' order by yxsh";
				Comm comm=new Comm();
				System.Data.DataSet ds=comm.GetList(sql);
				drpyx.DataSource=ds.Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				string sql="select * from zs_bs_yxsh order by yxsh";
				Comm comm=new Comm();
				System.Data.DataSet ds=comm.GetList(sql);
				drpyx.DataSource=ds.Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			
			//插入一个空行	
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--","")); 
		}

		private void BindData()
		{
			string bz="";
			// A yxsh from the query string is matched with LIKE after its quotes are doubled, so
			// the "%" sent for the blank choice lists every permitted department. Without it, the
			// session value is matched exactly.
			if(Admissions5.SystemFramework.Tools.IsNull(Request.QueryString["yxsh"],"").ToString()!="")
			{
				bz=Request.QueryString["yxsh"].ToString().Replace("'","''");
			}
			else
			{
				bz=Session["Zsgl_LoginUserYx"].ToString();
			}
			string xz="";
			// xz is appended to both the yxbz subquery and the outer filter, so a restricted user
			// sees only rows inside the session pattern, whatever yxsh the query string carries.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				xz=" and yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"'";
			string sql="select yxsh,yxsh+' '+yxmc+'('+isnull(lxfs,'')+')' as yxmc,jzgbrs,yxbz=(select top 1 yxbz from zsml_bs_bzxx where yxsh like '"+bz+"'"+xz+") from zs_bs_yxsh where 1=1"+xz;
			if(Admissions5.SystemFramework.Tools.IsNull(Request.QueryString["yxsh"],"").ToString()!="")
				sql+=" and yxsh like'"+bz+"'";
			else
			{
				sql+=" and yxsh='"+bz+"'";
			}
			sql+="order by yxsh";
			ds=(new Comm()).GetList(sql);	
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		#region 页面事件		
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Redirecting instead of rebinding turns the search into a fresh first load, where
			// BindData reads yxsh from the query string.
			if(drpyx.SelectedValue=="")
				Response.Redirect("zsmlbzcx_bs.aspx?yxsh=%");
			else
				Response.Redirect("zsmlbzcx_bs.aspx?yxsh="+drpyx.SelectedValue);
		}
		#endregion

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindYx();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			this.BindData();
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				//判断是否已经提交了科目采集信息才能进行打印操作
				int resultcount=int.Parse(new Comm().ExecuteScalar("select count(id) from zs_bs_kmcj where yxsh='"+drpyx.SelectedValue+"' and tjbj='1'").ToString());
				if(resultcount==0)
				{
					PageCtrl.ShowMessage(this,"请提交科目采集信息!");
					return;
				}
			}
			//打印
			string url="";
			if(this.drpyx.SelectedValue=="")
				url="zsmlbzcx_bs_print.aspx?yxsh=%";
			else
				url="zsmlbzcx_bs_print.aspx?yxsh="+this.drpyx.SelectedValue;
			// The title is zsnd from zs_dwxx plus 年, followed by either the department name or the
			// all-departments wording. It must be in session before the print window loads.
			string nd=new Comm().ExecuteScalar("select zsnd from zs_dwxx");
			if(drpyx.SelectedValue!="")
				Session["mlcx_bs_Title"]=Convert.ToString(nd+"年"+drpyx.SelectedItem.Text.Trim()+"招生博士研究生专业目录");
			else
				Session["mlcx_bs_Title"]=Convert.ToString(nd+"年各院系招生博士研究生专业目录");
			// The window opens from a startup script on the returned page, so the session title is
			// already saved when the print page requests it.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+url+"')</script>");
		}
	}
}
