/*
 * Lists zs_sbm records for the year in YearDropDown, narrowed by college, major, exam type and a
 * text filter, in a paged, sortable grid. Each grid row has two radio-button lists that
 * cmdAdd_Click writes back to zs_sbm. On first load, BindDrop fills the dropdowns in dependency
 * order before BindData runs the list query. The page number and sort expression are kept in
 * Session under "zsdacl" and "zsdaclsort", so the paging, sorting and filter handlers only change
 * that state or the dropdowns and then rebind. Every control or Session value spliced into SQL
 * text passes through SqlText.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

namespace Web.Admissions
{
	public class AdmissionListPage3 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			// Binding only on the first request keeps the view-state selections; rebinding on
			// postback would reset the dropdowns before the event handlers read them.
			if (!Page.IsPostBack) 
			{
				// BindDrop must run first, because the query in BindData reads the dropdowns'
				// SelectedValue.
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// BindYx reads YearDropDown.SelectedValue, and BindZy reads both the year and the college,
		/// so these calls depend on this order.
		/// </summary>
		private void BindDrop()
		{
			//年度
			BindNd();
			//院校
			BindYx();
			//专业
			BindZy();
			//考试方式
			ExamTypeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs"; 
			ExamTypeDropDown.DataValueField="ksfsm";
			ExamTypeDropDown.DataBind(); 
			// The empty-value item at index 0 makes BindData skip the exam-type condition.
			ExamTypeDropDown.Items.Insert(0,new ListItem("全部",""));
		}

		private void BindNd()
		{
			// The union merges years from zs_sbm with zsnd from zs_dwxx and drops duplicates. No
			// placeholder is inserted, so after binding the first row, the highest year, is
			// selected.
			YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd"; 
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind(); 
		}

		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be present, because ToString is called on it
			// directly. A non-empty value restricts colleges through LIKE, so any % or _ in it act
			// as wildcards. An empty value lists all colleges for the year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+ SqlText(Session["Zsgl_LoginUserYx"].ToString()) +"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc"; 
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind(); 
			}
			else
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc"; 
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind(); 
			}
			// The placeholder is added only in the unrestricted case. A restricted user therefore
			// gets the first matching college preselected, and BindZy and BindData filter by it.
			if(Session["Zsgl_LoginUserYx"].ToString()=="") CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// When CollegeDropDown holds the empty placeholder, yxsh is compared with an empty
			// string.
			MajorDropDown.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc"; 
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind(); 
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// Correlated subqueries fill the display columns. The xh subquery and the lqbj='1'
			// subquery use the year from zs_dwxx, while a.nd uses the selected year, so these two
			// years can differ.
			string strSql=" select xh=(select xh from zs_ss_xjybk where ksbh=a.ksbh and nd=(select zsnd from zs_dwxx)),a.ksbh,a.bmh,";
			strSql+="a.xm,xsmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),bkzy=(select  top 1  mc from py_zy where zydm=a.bkzydm),";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),bklb=(select bklb from dm_bklbm where bklbm=a.bklbm), isnull(a.zsbbj,0)  as zsbbj,isnull(a.dabj,0) as dabj  ";
			strSql+=" from zs_sbm a  where a.nd='"+SqlText(YearDropDown.SelectedValue)+"'and a.fsbj='1' and ksbh  in (select ksbh from zs_ss_lqb where lqbj='1'and nd=(select zsnd from zs_dwxx))";
			if(CollegeDropDown.SelectedValue!="") strSql+=" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="") strSql+=" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="") strSql+=" and a.ksfsm='"+SqlText(ExamTypeDropDown.SelectedValue)+"'";
			// Trimmed text decides whether to filter, but the untrimmed text is what gets matched:
			// exactly against ksbh, or as a substring of xm.
			if(ExamNumberTextBox.Text.Trim()!="") strSql+=" and (a.ksbh='"+SqlText(ExamNumberTextBox.Text)+"' or a.xm like'%"+SqlText(ExamNumberTextBox.Text)+"%')";
			strSql+=" order by xh ";
			

			DataSet ds=new Admissions5.Component.Comm().GetList(strSql);
			// Turns xm into HTML links and drops bmh before the table is bound.
			BuildNameLinks(ds.Tables[0]);

			dgData.PageSize = 15;
			pager.PageSize=15;
			pager.RecordCount =  ds.Tables[0].Rows.Count;
			// Session["zsdacl"] holds a 1-based page number that defaults to 1. For example, a
			// stored 3 shows as page 3 in the pager and as index 2 in the grid.
			pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["zsdacl"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";



			//排序，当前显示排序列
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["zsdaclsort"],"").ToString();
			// The sort is set on the view before binding, so paging slices rows that are already
			// sorted.
			dgData.CurrentPageIndex =  int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["zsdacl"],"1").ToString())-1;

			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page can lie past the end; for example, page 3 is stored but the filters
			// now leave 10 rows, which is one page. DataBind then throws and the grid falls back
			// to its last page, while Session["zsdacl"] stays unchanged.
			try{dgData.DataBind();} 
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind(); 
			} 

			// Selects the radio item whose value equals the text of the row's lblzsb or lblda
			// label. If no item matches, nothing is selected, and cmdAdd_Click would then save an
			// empty SelectedValue.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				System.Web.UI.WebControls.RadioButtonList rdozsb=(RadioButtonList)dgData.Items[i].FindControl("rdozsb");
				System.Web.UI.WebControls.RadioButtonList rdoda=(RadioButtonList)dgData.Items[i].FindControl("rdoda");
				Label lblzsb=(Label)dgData.Items[i].FindControl("lblzsb");
				Label lblda=(Label)dgData.Items[i].FindControl("lblda");
				if(rdozsb!=null && lblzsb!=null)
				{
					for(int j=0;j<rdozsb.Items.Count;j++) 
						if(rdozsb.Items[j].Value==lblzsb.Text)
							rdozsb.Items[j].Selected=true;
				}
				if(rdoda!=null && lblda!=null)
				{
					for(int j=0;j<rdoda.Items.Count;j++) 
						if(rdoda.Items[j].Value==lblda.Text)
							rdoda.Items[j].Selected=true;
				}
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0) 
			{
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// The grid's NewPageIndex is 0-based, so 1 is added to keep Session["zsdacl"] 1-based; for
		/// example, 0 is stored as 1.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zsdacl"]=e.NewPageIndex+1;
			BindData();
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void rdofh_CheckedChanged(object sender, System.EventArgs e)
		{			
			BindData();
		}

		private void rdowfh_CheckedChanged(object sender, System.EventArgs e)
		{			
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

		}
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DataGrid dgData;
        protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        /// <summary>
        /// Reruns the query with the current filters but keeps the stored page, so a narrower
        /// search can land past the last page and fall back through the catch in BindData.
        /// </summary>
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Saves the issued and received flags for every row on the current page, not only the rows
		/// that changed. The update targets the selected year, whose rows the grid lists.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// dgData.Items holds only the current page, so rows on other pages are not updated.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				System.Web.UI.WebControls.RadioButtonList rdozsb=(RadioButtonList)dgData.Items[i].FindControl("rdozsb");
				System.Web.UI.WebControls.RadioButtonList rdoda=(RadioButtonList)dgData.Items[i].FindControl("rdoda");
				System.Web.UI.WebControls.Label lblksbh=(Label)dgData.Items[i].FindControl("lblksbh");
				if(rdozsb!=null && rdoda!=null && lblksbh!=null)
				{
				// The row's lblksbh text together with the selected year selects the zs_sbm rows
				// to update.
				string strUp=" update  zs_sbm set zsbbj='"+SqlText(rdozsb.SelectedValue)+"', dabj='"+SqlText(rdoda.SelectedValue)+"' where ksbh='"+SqlText(lblksbh.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' ";
				new Admissions5.Component.Comm().ExecuteSql(strUp);
				}
			}
			// The message is shown after the loop whatever number of rows were updated.
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功！");		
		}

		/// <summary>
		/// Refreshes only the majors. The grid keeps its old results until BindData runs, for
		/// example through Image3.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is stored unchanged and is read back as 1-based, matching
			// the -1 in BindData.
			Session["zsdacl"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips both arrow images from every header, so only the clicked column ends up
			// showing one.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicks on one column toggle its sort. The first click stores "col" with an up arrow,
			// and the second stores "col desc" with a down arrow. A third click compares "col
			// desc" with "col", which differ, so it resets to ascending.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["zsdaclsort"],"").ToString()==e.SortExpression)
			{
				Session["zsdaclsort"] = Session["zsdaclsort"] +" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["zsdaclsort"] = e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		/// <summary>
		/// A year change cascades to the colleges for that year, then the majors for the selected
		/// college, then the grid.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			BindYx();
			BindZy();
			BindData();
		}

		/// <summary>
		/// Rewrites each xm as an anchor that opens a view page for the row's bmh. The name is
		/// HTML-encoded, and the id is URL-encoded with apostrophes turned into %27 so they do not
		/// close the single-quoted window.open argument. MaxLength -1 lifts the length limit so the
		/// longer markup fits. A null name or bmh leaves xm null, and bmh is removed afterwards.
		/// </summary>
		private static void BuildNameLinks(DataTable table)
		{
			DataColumn xmColumn=table.Columns["xm"];
			xmColumn.ReadOnly=false;
			xmColumn.MaxLength=-1;
			foreach(DataRow row in table.Rows)
			{
				if(row["xm"]==DBNull.Value || row["bmh"]==DBNull.Value) { row["xm"]=DBNull.Value; continue; }
				string id=HttpUtility.UrlEncode(Convert.ToString(row["bmh"])).Replace("'","%27");
				row["xm"]="<a href=# onclick=javascript:window.open('../fsgl/ksbmxx_ss.aspx?id="+id+"&Action=view','','') >"+HttpUtility.HtmlEncode(Convert.ToString(row["xm"]))+"</a>";
			}
			table.Columns.Remove("bmh");
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal; for example,
		/// a'b becomes a''b. A null value is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? value : value.Replace("'","''");
		}
	}
}
