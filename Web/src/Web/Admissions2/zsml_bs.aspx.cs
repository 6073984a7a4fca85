/*
 * Shows the doctoral admission catalogue for one department. On first load the department list is
 * filled from zs_bs_yxsh and BindData runs for the selected value, which on that first load is the
 * blank entry. BindData stores the department's summary row in ds and binds the distinct exam
 * subjects recorded in zs_bs_kmcj for it to dgData. Clicking Image3 posts back and runs BindData
 * again with the newly chosen department.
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
	public class DoctoralCatalogPage : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		
		protected System.Data.DataSet ds =new System.Data.DataSet();
		protected System.Data.DataSet ds_zy=new System.Data.DataSet();


		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the dropdown items and the user's choice,
			// which are held in view state across postbacks.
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
			string sql="select * from zs_bs_yxsh order by yxsh";
			Comm comm=new Comm();
			System.Data.DataSet ds=comm.GetList(sql);
			drpyx.DataSource=ds.Tables[0].DefaultView;
			drpyx.DataTextField="yxmc";
			drpyx.DataValueField="yxsh";
			drpyx.DataBind();
			//插入一个空行			
			drpyx.Items.Insert(0,new ListItem("--请选择--","")); 
		}

		private void BindData()
		{					
			// yxbz comes from the first zsml_bs_bzxx row whose yxsh matches the selection as a
			// LIKE pattern. With the blank entry selected, both filters compare with an empty
			// string.
			string sql="select yxsh,yxsh+' '+yxmc+'('+isnull(lxfs,'')+')' as yxmc,jzgbrs,yxbz=(select top 1 yxbz from zsml_bs_bzxx where yxsh like '"+drpyx.SelectedValue+"') from zs_bs_yxsh where 1=1";	
			sql+=" and yxsh='"+drpyx.SelectedValue+"'";
			sql+="order by yxsh";
			ds=(new Comm()).GetList(sql);
			sql="select distinct a.kskmdm,b.kskmmc,b.cksm,isnull(b.tjbj,'0') tjbj";
			sql+=" from zs_bs_kmcj a,zs_bs_kskm b,zs_bs_yxsh c";
			sql+=" where a.kskmdm=b.kskmdm and a.yxsh=c.yxsh and a.yxsh='"+drpyx.SelectedValue+"'";
			System.Data.DataSet dsKm=(new Comm()).GetList(sql);
			dgData.DataSource=dsKm.Tables[0].DefaultView;

			// If binding throws, for example when the current page index is past the page count of
			// the new data, the grid moves to its last page and binds again.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		#region 页面事件		
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();			
		}
		#endregion

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindYx();
		}
	}
}
