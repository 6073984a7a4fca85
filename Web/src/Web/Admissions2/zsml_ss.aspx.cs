/*
 * Shows the master's admission catalogue for one year and department. BindNd must run before
 * BindYx because the department query filters on the selected year, and BindData reads both
 * dropdowns. BindData loads the department summary into ds, the rows from stored procedure
 * p_zsml_dsxxcx_proc into dgData, and the department's submitted exam and additional subjects into
 * dgData1. Changing the year reloads only the department list; the grids refresh when Image3 is
 * clicked.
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
	public class MasterCatalogPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DataGrid dgData1;
	
		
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
			//绑定年度
			this.BindNd();
			//绑定院系
			this.BindYx();
		}
		private void BindNd()
		{			
			// UNION merges the years in zs_sbm with the current zsnd and drops duplicates. Sorted
			// newest first, the latest year is the default selection on first load.
			string sql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm comm=new Comm();
			System.Data.DataSet ds=comm.GetList(sql);
			drpnd.DataSource=ds.Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindYx()
		{			
			// Only departments registered for the selected year are listed, with a blank entry
			// added at the top.
			string sql="select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue+"' order by yxsh";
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
			// A jzgbrs of '0' is returned as NULL; yxbz is the first matching zsml_ss_zsjzbzxx row
			// for the selected department.
			string sql="select yxsh,yxsh+' '+yxmc+'('+isnull(lxfs,'')+')' as yxmc,case when jzgbrs='0' then null else jzgbrs end jzgbrs,yxbz=(select top 1 yxbz from zsml_ss_zsjzbzxx where yxsh like '"+drpyx.SelectedValue+"') from zs_ss_yxsh where";
			sql+=" nd='"+drpnd.SelectedValue+"'";
			sql+=" and yxsh='"+drpyx.SelectedValue+"'";
			sql+="order by yxsh";
			ds=(new Comm()).GetList(sql);	
			Comm comm=new Comm();
			// The stored procedure receives the department code as a typed @yxsh parameter, not as
			// text spliced into SQL.
			SqlParameter[] parameters=new SqlParameter[1];
			parameters[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			parameters[0].Value=drpyx.SelectedValue;
			System.Data.DataSet dsProc=comm.ExecuteStored("p_zsml_dsxxcx_proc",parameters);

			dgData.DataSource=dsProc.Tables[0].DefaultView;

			// If binding throws because the page index no longer fits the data, the grid moves to
			// the last page and binds again.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
			// Both halves list subjects flagged tjbj='1' in zsml_ss_kmdzb for this department. px
			// is 1 for zs_ss_kskm and 2 for zs_ss_jcfskm, whose dydm is forced to '5', so exam
			// subjects come before additional ones, then sort by dydm and code. cksm is converted
			// to varchar(400) in both halves so the UNION sees one type.
			sql="select kskmdm,kskmmc,Convert(varchar(400),cksm) cksm,isnull(xzbj,'0') as tjbj,dydm,1 px from zs_ss_kskm where nd='"+drpnd.SelectedValue+"'";
			sql+=" and kskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1' and yxsh='"+drpyx.SelectedValue+"')";
			sql+=" union ";
			sql+=" select fskmdm as kskmdm,fskmmc as kskmmc,Convert(varchar(400),cksm) cksm,isnull(xzbj,'0') as tjbj,'5' as dydm,2 px from zs_ss_jcfskm where nd='"+drpnd.SelectedValue+"'";
			sql+=" and fskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1' and yxsh='"+drpyx.SelectedValue+"')";
			sql+=" order by px,dydm,kskmdm";
			System.Data.DataSet ds1=(new Comm()).GetList(sql);
			dgData1.DataSource=ds1.Tables[0].DefaultView;

			try
			{
				this.dgData1.DataBind();
			}
			catch
			{
				this.dgData1.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData1.DataBind();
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		#region 页面事件		
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();			
		}
		#endregion

		/// <summary>
		/// A year change rebuilds only the department list; both grids keep their old rows until
		/// BindData runs again.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindYx();
		}
	}
}
