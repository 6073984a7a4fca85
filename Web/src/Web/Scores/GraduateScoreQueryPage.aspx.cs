/*
 * Builds a filtered, paged and sortable score list from the zs_sbm rows and exports it as a DBF
 * file. On first load, BindNd, BindYx and BindZy fill the year, college and major lists in that
 * order, because each query reads the selection made by the one before it. Search, paging and
 * sorting all end in BindData, which runs the SQL from BiuldSQL and binds the grid. The current
 * page (1-based) and the sort expression are kept in Session under Pageakscjcx_ss and
 * Sortakscjcx_ss, so they carry across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
	public class GraduateScoreQueryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox CandidateNoBox;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;		
		protected string sFileName;
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists are bound only on the first request; on postbacks they keep their state
			// and are rebound only by the selection-change handlers.
			if(!IsPostBack)
			{
				BindNd();
				BindYx();
				BindZy();
			}
			
		}
		#region 绑定
		private void BindNd()
		{
			// The union merges the values from zs_sbm and zs_dwxx with duplicates removed, and
			// puts the highest first, so the newest entry is selected by default.
			this.YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}
		//绑定学院
		private void BindYx()
		{
			// When the session value is non-empty, the list is limited by LIKE to matching yxsh
			// codes and gets no placeholder. Otherwise it gets every row for the selected year,
			// with an empty-valued placeholder first, which BiuldSQL treats as no college filter.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
				
			}
			else
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();	
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")	
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//绑定专业
		private void BindZy()
		{
			// Depends on CollegeDropDown already being bound; with the placeholder selected, the
			// yxsh value is empty and the query normally returns only the placeholder added below.
			this.MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' and yxsh='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			this.MajorDropDown.DataTextField="zymc";
			this.MajorDropDown.DataValueField="zydm";
			this.MajorDropDown.DataBind();
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		private void BindData()
		{
			// The whole result set is loaded; paging is done in memory by the DataGrid, so
			// RecordCount is just the row count.
			DataSet ds=new Comm().GetList(BiuldSQL());
			
			this.dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a 1-based page number and defaults to 1. The pager takes it as is,
			// while the grid below takes it minus one.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageakscjcx_ss"],"1").ToString());

			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// PageCount is read after RecordCount and PageSize are set, so it follows from them;
			// for example, 31 rows at 15 per page gives 3 pages.
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort keeps the order by ksbh from the SQL. Otherwise it is a column name,
			// optionally followed by " desc", as set in dgData_SortCommand.
			ds.Tables[0].DefaultView.Sort=(Tools.IsNull(Session["Sortakscjcx_ss"],"")).ToString();

			this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageakscjcx_ss"],"1").ToString())-1;
			this.dgData.DataSource= ds.Tables[0].DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If binding throws, for instance because the stored page 5 no longer exists after
				// a narrower search returns 20 rows (2 pages), the grid moves to its last page
				// (index 1) and binds again.
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		#endregion
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the handlers, including
			// Page_Load, are attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// zf adds four subject scores, each counted as 0 when null or negative. For example, zzll
		/// 60, wgy -1, ywk1 null and ywk2 80 give 140. ywk2 takes the score whose dydm is 4 or 5.
		/// </summary>
		private string BiuldSQL()
		{
			string strSql="select *,case when isnull(zzll,0)<0 then 0 else isnull(zzll,0) end";
			strSql+="+case when isnull(wgy,0)<0 then 0 else isnull(wgy,0) end+case when isnull(ywk1,0)<0 then 0 else isnull(ywk1,0) end";
			strSql+="+case when isnull(ywk2,0)<0 then 0 else isnull(ywk2,0) end  zf from ";
			strSql+=" (select a.ksbh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),zymc=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
			strSql+="wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
			strSql+="ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
			strSql+="ywk2=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5'))";
			// "where 1=1" lets every optional filter below start with " and". Each filter is added
			// only when its control is non-empty, after its single quotes are doubled.
			strSql+=" from zs_sbm a where 1=1 ";
			if(this.CollegeDropDown.SelectedValue!="")
				strSql+=" and a.yxsm='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			//专业
			if(this.MajorDropDown.SelectedValue!="")
				strSql+=" and a.bkzydm='"+this.MajorDropDown.SelectedValue.Replace("'","''")+"'";
			if(this.CandidateNoBox.Text!="")
				strSql+=" and a.ksbh='"+this.CandidateNoBox.Text.Replace("'","''")+"'";
			if(this.YearDropDown.SelectedValue!="")
				strSql+=" and a.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"'";
			// Rows with ksfsm '22' are always excluded, whatever the other filters are.
			strSql+=" and a.ksfsm<>'22') a order by a.ksbh ";
			return strSql;
		}
		/// <summary>
		/// Fills the droSSYX1 and droSSYX lists inside a grid item from py_xs, skipping either one
		/// that the item does not contain.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList ddl=null;
			//招生院校
			ddl=(DropDownList)e.Item.FindControl("droSSYX1");
			if(ddl!=null)
			{
				ddl.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl.DataTextField="xsmc";
				ddl.DataValueField="xsbh";
				ddl.DataBind();
			}
			ddl=(DropDownList)e.Item.FindControl("droSSYX");
			if(ddl!=null)
			{
				ddl.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl.DataTextField="xsmc";
				ddl.DataValueField="xsbh";
				ddl.DataBind();
			}
		}

		#region grid事件
		
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton lbl=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lbl!=null)
				lbl.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index; it is stored plus one to match the 1-based value
			// BindData expects.
			Session["Pageakscjcx_ss"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#region pager
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//重新设置pager
			Session["Pageakscjcx_ss"]=e.NewPageIndex;

			BindData();
		}
		#endregion

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{		
			//先清空所有列表头
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
                // All arrow images are stripped first, so only the column sorted now shows one.
                this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//判断上次排序字段是不是本次的字段，如果是则在排序字段后加"desc"
			if(Tools.IsNull(Session["Sortakscjcx_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortakscjcx_ss"]=Session["Sortakscjcx_ss"] +" desc";
                for(int i=0;i<this.dgData.Columns.Count;i++)
                    if(this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
						this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
                    }
				
			}
			else
			{
				Session["Sortakscjcx_ss"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				
			}
			BindData();
		}

		
		
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string strOldName="";
			// The DBF file name is the dwdm value from zs_dwxx with "SCJ" appended, and it is
			// written under ../dbf/.
			strOldName=(new Comm()).ExecuteScalar("select dwdm from zs_dwxx");
			strOldName+="SCJ";
			BindData();
			SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strOldName,SystemFramework.DbFileMapDataSet.TableType.成绩查询2007);
			// The export reruns BiuldSQL, so it holds every row that matches the current filters,
			// unsorted and not limited to the shown page.
			DataSet ds=new Comm().GetList(this.BiuldSQL());
			string outPutDbf="";
			if(dbMap.Convert(ds)==true)
			{
				outPutDbf="../dbf/"+strOldName+".dbf";
				// On success, a script is written into the response that opens the generated file
				// in a new browser window.
				Response.Write("<script language=javascript>window.open('"+outPutDbf+"')</script>");
							
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}

		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A year change rebinds the colleges for that year and then the majors, because BindZy
			// reads the new college selection.
			BindYx();
			BindZy();
		}
		
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}
	}
}
