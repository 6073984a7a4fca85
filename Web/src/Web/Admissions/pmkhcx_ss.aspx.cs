/*
 * Shows a paged, sortable list of records that join zs_ss_lqb with zs_sbm (lqlx '2'), filtered by
 * year, yxsh, zydm, ksfsm and a number-or-name search. On first load the drop-downs are filled in
 * dependent order: drpnd, then drpyx (which reads drpnd), then drpzy (which reads both). The grid
 * is bound last. Changing drpnd or drpyx refills the lists that depend on it before rebinding the
 * grid. The 1-based page number and the sort expression live in Session under "pmkhcx_ss" and
 * "sortpm_ss", so binddata reads them back on every rebind.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;
	using Wuqi.Webdiyer;

	/// <summary>
	///		pmkhcx_ss 的摘要说明。
	/// </summary>
	public class pmkhcx_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksbhxm;
		protected System.Web.UI.WebControls.Label lbljlzs;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Web.WebControl.SearchYxZy SearchYxZy1;
	  
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack )
			{
				// Keep this order: BindYx filters on drpnd.SelectedValue and BindZy on drpnd and
				// drpyx, so each list must be bound after the lists it reads.
				BindNd();
				BindYx();
				BindZy();
				// drpksfs shows ksfs and posts ksfsm. The empty-valued item at index 0 makes
				// binddata skip the ksfsm filter.
				this.drpksfs.DataSource  =new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
				this.drpksfs.DataTextField="ksfs";
				this.drpksfs.DataValueField="ksfsm";
				this.drpksfs.DataBind ();
				this.drpksfs.Items.Insert(0,new ListItem("全部",""));
			
				binddata();
			}
		}


		private void BindNd()
		{
			// The union merges years from both tables and drops duplicates, newest first. The
			// empty first item leaves the year filter off in binddata.
			string sqlstr= "select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc";
			drpnd.DataSource=new Admissions5.Component.Comm().GetList(sqlstr).Tables [0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
			drpnd.Items.Insert(0,new ListItem ("--请选择--",""));
		}

		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be set, or ToString throws. A non-empty value
			// restricts the list to yxsh rows matching it, used as a LIKE pattern, so wildcards in
			// it can match several rows.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+drpnd.SelectedValue.Replace("'","''") +"' order by yxsh").Tables [0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue.Replace("'","''") +"' order by yxsh").Tables [0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// Only the unrestricted list gets the blank entry, so a restricted user with a
			// non-empty list always has a concrete yxsh selected and binddata always filters by
			// it.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// Codes come from the chosen year and yxsh, with a blank first entry meaning no zydm
			// filter.
			this.drpzy.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+drpnd.SelectedValue.Replace("'","''") +"' and yxsh='"+drpyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables [0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem ("--请选择--",""));
		}
		
		private void binddata()
		{
			// The xm column is built as an HTML link that opens ksbmxx_ss.aspx for the row's bmh.
			// Doubled quotes inside the SQL literal come out as single quotes in the generated
			// script.
			string strsql = "select c.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			// The name is HTML-escaped with '&' replaced first, so the later '&lt;' and '&gt;' are
			// not escaped again. For example, "A&B<" becomes "A&amp;B&lt;". The correlated
			// subqueries turn codes into display names, and "top 1" keeps them single-valued.
			strsql += "+replace(replace(replace(c.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,lqyx=(select  top 1  xsmc from py_xs where xsbh=c.yxsm),lqzy=(select top 1 mc from py_zy where zydm=c.zydm),";
			strsql += "ksfs=(select ksfs from dm_ksfs where ksfsm=c.ksfsm),lqlb=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm),a.bz  ";
			strsql +=" from zs_ss_lqb  c,zs_sbm a  where c.ksbh=a.ksbh and c.nd=a.nd  and a.lqlx='2' ";
			// Each filter is appended only when its control is non-empty, with single quotes
			// doubled inside the literal.
			if(drpnd.SelectedValue!="")
				strsql=strsql+" and c.nd='"+this.drpnd.SelectedValue.Replace("'","''")+"'";

			if(drpyx.SelectedValue!="")
				strsql=strsql+" and c.yxsm='"+this.drpyx.SelectedValue.Replace("'","''")+"'";
			
			if(drpzy.SelectedValue!="")
				strsql=strsql+" and c.zydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
			
			if(drpksfs.SelectedValue!="")
				strsql=strsql+" and c.ksfsm='"+drpksfs.SelectedValue.Replace("'","''")+"'";
			// The search text matches either an exact ksbh or any part of xm.
			if(txtksbhxm.Text.Trim()!="")
				strsql=strsql+" and (c.ksbh='"+txtksbhxm.Text.Replace("'","''")+"' or c.xm like'%"+txtksbhxm.Text.Replace("'","''")+"%')";    			


			DataSet ds=new Admissions5.Component.Comm().GetList(strsql);
			// Both controls must use the same page size so the pager's page count agrees with the
			// grid's pages.
			dgData.PageSize=15;
			pager.PageSize =15;
			// The whole result set is loaded, so the record count is the full match count and the
			// DataGrid pages it in memory.
			pager.RecordCount=ds.Tables[0].Rows.Count;

			// The stored page number is 1-based and defaults to 1 when Session has none.
			pager.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["pmkhcx_ss"],"1").ToString());
			pager.CustomInfoText="记录总数："
				+ "<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>"; 
			pager.CustomInfoText += " 总页数：" 
				+ "<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>"; 
			pager.CustomInfoText += " 当前页：" 
				+ "<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>"; 
			pager.CustomInfoText += " 每页："
				+ "<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";


			// An empty sort string leaves the rows in query order.
			ds.Tables [0].DefaultView.Sort =Tools.IsNull(Session["sortpm_ss"],"").ToString();
			// DataGrid page indexes are 0-based, so a stored page of 3 becomes index 2.
			dgData.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["pmkhcx_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// When a narrower filter leaves fewer pages than the stored number, DataBind throws,
			// so the grid falls back to its last page. For example, stored page 5 with 20 rows
			// gives 2 pages and index 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >=0) 
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to keep Session 1-based.
			Session["pmkhcx_ss"]=e.NewPageIndex+1;
			binddata();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored without adjustment, matching the 1-based value binddata assigns to
			// pager.CurrentPageIndex.
			Session["pmkhcx_ss"]=e.NewPageIndex;
			binddata();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrows are stripped from every header first, so at most one column shows an arrow
			// after this handler.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the column already stored appends " desc". The next click no longer matches
			// and resets to ascending, so "ksbh" goes to "ksbh desc" and then back to "ksbh".
			if(Tools.IsNull(Session["sortpm_ss"],"").ToString ()==e.SortExpression)  
			{
				Session["sortpm_ss"]=Session["sortpm_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression== e.SortExpression)
					{
						dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";

						break;
					}
			}
			else
			{
				Session["sortpm_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression== e.SortExpression)
					{
						dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			binddata();
		}

		/// <summary>
		/// drpzy is refilled for the new yxsh, which returns its selection to the blank entry
		/// before the grid is rebound.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			binddata();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		/// <summary>
		/// Only drpyx is refilled here; drpzy keeps its items until drpyx changes.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			binddata();
		}

		/// <summary>
		/// Reapplies all current filters, including the search text.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			binddata();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, Load included, are attached before base.OnInit so they are in place when the
		/// events fire.
		/// </summary>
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged +=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand +=new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
