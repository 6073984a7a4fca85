/*
 * Shows the score-entry log from zs_cjlr_log, filtered by year and score type, in a paged and
 * sortable DataGrid, and exports the filtered rows to a DBF file. The dropdowns are filled on
 * first load before BindData, because BiuldSQL reads their selected values. The 1-based page
 * number and the sort expression are kept in Session["Pagecjlrrz"] and Session["Sortcjlrrz"]. Each
 * handler changes that state and then calls BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.SystemManage
{
	public class ScoreEntryLogPage : System.Web.UI.Page
	{		
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;

		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList ScoreTypeDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindNd();
				BindCjlb();
				BindData();
			}
		}

		#region 绑定年度
		private void BindNd()
		{
			Comm comm = new Comm();
			// The union merges years from both tables and removes duplicates. With descending
			// order the newest year is selected first, so the first listing shows that year.
			string sql = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			this.YearDropDown.DataSource = comm.GetList(sql).Tables[0].DefaultView;
			
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}
		#endregion

		#region 绑定成绩类别
		private void BindCjlb()
		{
			// The empty value means no type filter in BiuldSQL.
			this.ScoreTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			this.ScoreTypeDropDown.Items.Insert(1,new ListItem("硕士成绩","1"));
			this.ScoreTypeDropDown.Items.Insert(2,new ListItem("博士成绩","2"));
		}
		#endregion

		private void BindData()//带分页的数据绑定
		{
			Comm comm = new Comm();
			string sql=BiuldSQL();

			DataSet ds = comm.GetList(sql);
			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagecjlrrz"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortcjlrrz"],"").ToString();
			// The session holds a 1-based page number; the DataGrid index is one less.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagecjlrrz"],"1").ToString()) - 1;
			dgData.DataSource  = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page no longer exists, for example after switching to a year with
				// fewer rows, DataBind throws and the grid falls back to its last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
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
			this.ScoreTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpcjlb_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private string BiuldSQL()
		{
			// The year filter is always applied; the score-type filter is added only when a type
			// other than the empty entry is chosen.
			string sql = "select nd,userid,username,kskmdm,lrsj,cjlb,dlip from  zs_cjlr_log where 1=1 and nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";
			if (this.ScoreTypeDropDown.SelectedValue != "")
			{
				sql = sql + " and cjlb='"+SqlText(this.ScoreTypeDropDown.SelectedValue)+"'";
			}
			return sql;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton cmdDel = (LinkButton)e.Item.FindControl("LinkButton1");
			//将所有的cmdDel控件强制转换为LinkButton类型
			if(cmdDel!=null)
				cmdDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagecjlrrz"]=e.NewPageIndex + 1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagecjlrrz"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//首先清除所有标题行中的显示向上或向下的箭头
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// Removes any arrow left from an earlier sort, so at most one column shows an
				// arrow.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column again switches to descending. A third click sees "col
			// desc", which no longer matches "col", so the order goes back to ascending.
			if(Tools.IsNull(Session["Sortcjlrrz"],"").ToString()==e.SortExpression)			
			{
				Session["Sortcjlrrz"]=Session["Sortcjlrrz"]+" desc";
				//在相应的列标题上显示代表降序的箭头
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortcjlrrz"]=e.SortExpression;
				//在相应的列标题上显示代表升序的箭头
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			Comm comm = new Comm();
			string file_name = "";
			string sql_f = "select dwdm from zs_dwxx";
			// The export file is named from the first dwdm returned from zs_dwxx plus "rz", so
			// each export of the same unit overwrites the same DBF file.
			file_name = comm.ExecuteScalar(sql_f);
			file_name = file_name+"rz";
			
			BindData();

			SystemFramework.DbFileMapDataSet dbMap1 = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),file_name,SystemFramework.DbFileMapDataSet.TableType.Dbf );
			// The export runs the query again without paging or the session sort, so it holds
			// every row that matches the current filters.
			DataSet ds = comm.GetList(BiuldSQL());
				
			string sFile="";
			if(dbMap1.Convert(ds))
			{
				sFile="../dbf/"+file_name+".dbf";
				// The DBF is opened in a new browser window by a script written into the response.
				Response.Write("<script language=javascript>window.open('"+sFile+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void drpcjlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();	
		}

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
