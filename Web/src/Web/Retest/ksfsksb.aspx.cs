/*
 * Lists score records for a chosen year and department, with paging and column sorting, and
 * exports the same records to a dBase file. On first load the year list is filled, then the
 * department list for that year, and the grid is bound empty. The query button, a department
 * change, paging and sorting all call BindData, which runs p_ss_fsksb_proc. Page number and sort
 * expression live in Session keys Pageksfsksb_ss and Sortksfsksb_ss, so they carry across
 * postbacks. A year change only refills the department list and does not reload the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;


namespace Web.Retest
{
	public class ksfsksb_ss : Page
	{
		protected DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected Label lblNum;
		protected DropDownList drpyx;
		protected LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected TextBox txtbszf;
		protected TextBox txtbsxs;
		protected TextBox txtmszf;
		protected TextBox txtmsxs;
		protected TextBox txtzsfs;
		protected TextBox txtkyzff;
		protected TextBox txtkyxss;
		protected TextBox txtkyzf;
		protected TextBox txtkyxs;
		protected TextBox txttlxss;
		protected TextBox txtbzz;
		protected TextBox txttlxs;
		protected TextBox txtbz;
		protected Button btnGx;
		protected TextBox txttlzf;
		protected DataGrid dgData1;
		protected AspNetPager pager1;
		
		protected HyperLink lnkExit;
		protected TextBox txtksbh;
		protected DropDownList drpnd;
		protected LinkButton lnkToExcel;
		protected AspNetPager pager;

	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
			
				BindDrop();
				// The condition 1=2 returns no rows, so the grid shows only its column headers
				// until a query is run.
				dgData.DataSource=new Admissions5.Component.Comm().GetList("select ksbh,' ' xm,kycj,mscj,tlcj,bscj,fscj,bz from zs_ss_fscj  where 1=2").Tables[0].DefaultView;
				dgData.DataBind();
			}
		}

		private void BindDrop()
		{			
			// Years must be bound first because BindYx filters departments by drpnd.SelectedValue.
			BindNd();
			BindYx();
		}

		private void BindNd()
		{
			// UNION merges the years from both tables without duplicates, and they are sorted
			// newest first, so the latest year is selected by default.
			drpnd.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindYx()
		{
			// A user tied to a department gets only departments matching that value through LIKE;
			// other users get every department for the year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// Only users with no department get the empty placeholder item, which BindData turns
			// into '%'.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}


		
		private void BindData()
		{
			SqlParameter[] parameters=
				{
					new SqlParameter("@nd",SqlDbType.NVarChar),
					new SqlParameter("@yxsh",SqlDbType.NVarChar)
				};
			parameters[0].Value=drpnd.SelectedValue;
			// An empty department, which is the placeholder, is sent as '%' rather than as an
			// empty string.
			if(drpyx.SelectedValue!="")
				parameters[1].Value=drpyx.SelectedValue;
			else
				parameters[1].Value="%";

			DataSet ds=new Admissions5.Component.Comm().ExecuteStored("p_ss_fsksb_proc",parameters);

			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The Session value is a 1-based page number and defaults to 1 when unset.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageksfsksb_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			// An empty sort string leaves the view in the order the procedure returned.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortksfsksb_ss"],"").ToString();
			// The DataGrid index is 0-based, so a stored page 3 becomes index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageksfsksb_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page lies past the end, for example after a filter returns fewer rows,
			// DataBind throws and the grid falls back to its last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}			 

		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex here is 0-based; adding 1 keeps the Session value 1-based, matching the
			// pager.
			Session["Pageksfsksb_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}
		
		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// The pager's index is stored as given, since it uses the same 1-based numbering that
			// BindData reads.
			Session["Pageksfsksb_ss"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrows are stripped from every header first, so at most one column shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the stored column again appends " desc". A third click finds "kycj desc"
			// not equal to "kycj" and returns to ascending. For example: kycj, then kycj desc,
			// then kycj.
			if(Tools.IsNull(Session["Sortksfsksb_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortksfsksb_ss"]=Session["Sortksfsksb_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortksfsksb_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}

			}
			BindData();
		}

	private void lnkToExcel_Click(object sender, System.EventArgs e)
		{

			// 创建临时dbf文件，
			string tblName="fsxxk";
			SqlParameter[] parameters=
				{
					new SqlParameter("@nd",SqlDbType.NVarChar),
					new SqlParameter("@yxsh",SqlDbType.NVarChar)
				};
			// The "N" format gives 32 hex digits with no dashes, which names a new subfolder for
			// each export.
			string sSubDir=Guid.NewGuid().ToString("N");
			SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),tblName,SystemFramework.DbFileMapDataSet.TableType.dBaseFIII);

			// These are the same filters as BindData, so the export matches the current query but
			// ignores sort order and paging.
			parameters[0].Value=drpnd.SelectedValue;
			if(drpyx.SelectedValue!="")
				parameters[1].Value=drpyx.SelectedValue;
			else
				parameters[1].Value="%";

			DataSet ds=new Admissions5.Component.Comm().ExecuteStored("p_ss_fsksb_proc",parameters);
			string fileUrl="";
			// Convert writes the dataset to fsxxk.dbf in a folder of its own under ../dbf/, so no
			// export replaces another.
			if(dbMap.Convert(ds))
			{
				fileUrl = "../dbf/"+sSubDir+"/"+tblName+".dbf";
				// The file is opened through a script written into the response, which makes the
				// browser open its URL in a new window.
				Response.Write("<script language=javascript>window.open('"+fileUrl+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");		

		}
	}
}
