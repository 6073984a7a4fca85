/*
 * Shows a paged, sortable grid of change-log rows from zs_cjxg_log for the chosen nd and optional
 * cjlb, and can export the same query to a DBF file. On the first request the two drop-downs are
 * filled and BindData runs. After that, every search, filter change, page change or sort stores
 * its state in Session and calls BindData again, which reruns BiuldSQL and rebinds the grid. The
 * 1-based page number and the sort expression live in the Session keys Pagecjxgrz and Sortcjxgrz,
 * so they carry over between postbacks in one session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using SystemFramework;
using Wuqi.Webdiyer;

namespace Web.SystemManage
{
	/// <summary>
	/// 成绩修改日志查询页面。
	/// </summary>
	public class GradeChangeLogPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList GradeTypeDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		#region 页面加载
		/// <summary>
		/// Binding happens only on the first request; on postbacks the drop-downs keep their items
		/// and selection through view state, and each event handler rebinds the grid itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// BindNd must run before BindData, because BiuldSQL reads the selected nd value.
				BindNd();
				BindCjlb();
				BindData();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached to Load before
		/// that event fires.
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
			this.GradeTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpcjlb_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 绑定列表数据
		private void BindData()
		{
			
			Comm cm = new Comm();
			DataSet ds = new DataSet();
			// The whole result set is loaded on every call, and the DataGrid pages it in memory.
			ds = cm.GetList(BiuldSQL());
			dgData.PageSize = 15;
			pager.PageSize = 15;
			// The pager derives its page count from this total and the page size of 15, so 31 rows
			// give 3 pages.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number, with "1" passed as the fallback when the key is
			// unset.
			pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Pagecjxgrz"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"; 
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString() +"</b></font>条记录";
			// Sorting is applied to the in-memory view, with a value such as "xgsj" or "xgsj desc"
			// from dgData_SortCommand.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortcjxgrz"],"").ToString();
			// The DataGrid index is 0-based, so a stored page of 3 becomes index 2.
			dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Pagecjxgrz"],"1").ToString())-1;		
			dgData.DataSource = ds.Tables[0].DefaultView;
			
			// If the stored page is past the end, for example after a narrower filter leaves fewer
			// rows, DataBind throws; the retry moves to the last page and binds again.
			try
			{				
					dgData.DataBind();				
			}		
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region 绑定年度
		private void BindNd()
		{
			Comm cm = new Comm();
			// The union merges nd from zs_sbm with zsnd from zs_dwxx under the column name nd and
			// removes duplicates; the descending order makes the largest value the default
			// selection.
			YearDropDown.DataSource = cm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
		}
		#endregion

		#region 绑定成绩类别
		private void BindCjlb()
		{
			// The empty value stands for "no cjlb filter" in BiuldSQL.
			GradeTypeDropDown.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
			GradeTypeDropDown.Items.Insert(1,new System.Web.UI.WebControls.ListItem("硕士成绩","1"));
			GradeTypeDropDown.Items.Insert(2,new System.Web.UI.WebControls.ListItem("博士成绩","2"));
		}
		#endregion

		#region DataGrid1_ItemCreated
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver",   "javascript:this.bgColor='#C7F8AE';");   
				e.Item.Attributes.Add("onMouseOut",   "javascript:this.bgColor='#ffffff';");  
			}
			// Returning false from confirm cancels the delete postback when the user declines.
			LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1"); 
			if(btn!=null)		//首先判断是否是数据行
				btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')"); //js确认
		}
		#endregion

		#region dgData_PageIndexChanged
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid's NewPageIndex is 0-based, so one is added to store the 1-based form that
			// BindData reads.
			Session["Pagecjxgrz"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion

		#region btnSearch_Click
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region pager_PageChanged
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager page indexes are 1-based and are stored unchanged.
			Session["Pagecjxgrz"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 分类排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are first stripped from every header so that only the clicked column
			// shows one.
			for(int i=0;i<dgData.Columns.Count;i++)	//去掉标题上原有的图片
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			//判断点击的列是否和上次一样，用以决定降序和升序。不过这里是直接将order by 指定为列+"desc"来进行降序的。
			if(Tools.IsNull(Session["Sortcjxgrz"],"").ToString()==e.SortExpression)
			{
				// Clicking the same column again appends " desc". For example, "xgsj" becomes
				// "xgsj desc", and a third click no longer matches "xgsj", so the sort goes back
				// to ascending.
				Session["Sortcjxgrz"] += " desc";
				//找到点击的列，并且在该列的标题后面加上降序箭头图片。
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortcjxgrz"] = e.SortExpression;
				//找到点击的列，并且在该列的标题后面加上升序箭头图片。
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		#endregion

		#region 导出DBF
		/// <summary>
		/// The file name is the dwdm scalar from zs_dwxx plus "xgrz", written into the mapped
		/// ../dbf/ folder.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string filename = "";
			Comm cm = new Comm();
			filename = cm.ExecuteScalar("select dwdm from zs_dwxx");
			filename += "xgrz";

			BindData();	//导出的时候注意自动格式化，并且不能用绑定的数据源属性
			DbFileMapDataSet dbMap = new DbFileMapDataSet(this.Server.MapPath("../dbf/"),filename,DbFileMapDataSet.TableType.Dbf);
			// The export reruns BiuldSQL on its own DataSet, so it holds every matching row rather
			// than only the current page, in query order.
			DataSet ds = cm.GetList(BiuldSQL());
			string TargetPath;
			if(dbMap.Convert(ds))
			{
				TargetPath= "../dbf/"+filename+".dbf";
				// The script is written straight into the response and opens the new file in a
				// browser window.
				Response.Write("<script language=javascript>window.open('"+TargetPath+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");			
		}
		#endregion

		private void drpcjlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region BiuldSQL
		private string BiuldSQL()
		{
			string strSQL;
			
			strSQL = "select nd,userid,username,kskmdm,xgsj,ksbh,cjlb,xgqcj,xghcj,dlip from ";
			// Single quotes are doubled so the value stays inside the SQL literal, and "1=1" lets
			// every later clause start with " and".
			strSQL += " zs_cjxg_log where 1=1 and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'";
			
			if(GradeTypeDropDown.SelectedValue!="")
				strSQL+=" and cjlb='" + GradeTypeDropDown.SelectedValue.Replace("'","''") + "'";
			
			return strSQL;
		}
		#endregion
	}
}
