/*
 * Lists examinees from zs_sbm who have a zs_ss_lqb row with lqbj='1' and blbj of 0 or null,
 * filtered by year, college, major, exam type, category and ddbj state, and lets the user set or
 * clear the ddbj flag (with dabj='0') for one row, for one ksbh, or in bulk by category. The year,
 * college and major drop-downs cascade, each query using the selection above it. Grid page and
 * sort live in the session keys zsdacl and zsdaclsort. Every handler that changes filters or data
 * ends by calling BindData, which rebuilds the whole query from the current controls.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Admissions5.Component;
	using Admissions5.SystemFramework;

	public class damdsc_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamineeIdTextBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Paging control whose CurrentPageIndex takes the session page number directly, while
		/// dgData gets that number minus one.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Year that the bulk, per-row and by-ksbh updates write to, kept separate from
		/// YearDropDown, which only filters the grid.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DispatchYearDropDown;
		protected System.Web.UI.WebControls.DropDownList EnrollCategoryDropDown;
		protected System.Web.UI.WebControls.RadioButton ConfirmedRadio;
		protected System.Web.UI.WebControls.RadioButton UnconfirmedRadio;
		protected System.Web.UI.WebControls.CheckBoxList EnrollCategoryList;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request; on postbacks the controls keep their state
			// and the event handlers rebind what changed.
			if (!this.Page.IsPostBack)
			{
				Image1.Attributes.Add("onclick", "return confirm('确定批量生成调档名单吗(选定的录取类别对应的所有拟录取的考生)?')");		
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value fits inside a '...' SQL literal, for example O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindDrop()
		{
			// Order matters: BindYx reads YearDropDown.SelectedValue and BindZy reads
			// CollegeDropDown.SelectedValue, so each must be bound before the next.
			BindNd();
			BindYx();
			BindZy();
			ExamTypeDropDown.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeDropDown.DataTextField = "ksfs";
			ExamTypeDropDown.DataValueField = "ksfsm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0, new System.Web.UI.WebControls.ListItem("全部", ""));

			
			EnrollCategoryList.DataSource = new Comm().GetList("select * from dm_lqlb");
			EnrollCategoryList.DataTextField = "lqlbmc";
			EnrollCategoryList.DataValueField = "lqlbm";
			EnrollCategoryList.DataBind();

			EnrollCategoryDropDown.DataSource = new Comm().GetList("select * from dm_lqlb");
			EnrollCategoryDropDown.DataTextField = "lqlbmc";
			EnrollCategoryDropDown.DataValueField = "lqlbm";
			EnrollCategoryDropDown.DataBind();
			EnrollCategoryDropDown.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));

			DispatchYearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			DispatchYearDropDown.DataTextField = "nd";
			DispatchYearDropDown.DataValueField = "nd";
			DispatchYearDropDown.DataBind();
		}
		private void BindNd()
		{
			// Years come from both zs_sbm and zs_dwxx, newest first, so the latest year is
			// selected by default.
			YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// Expects the session entry to be set. When it is non-empty, colleges are restricted
			// with LIKE on it and no blank entry is added, so the user cannot choose all colleges.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString()) +"' and nd='"+SqlText(YearDropDown.SelectedValue) +"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue) +"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
		}
		private void BindZy()
		{
			// Depends on the current year and college; with a blank college only matching rows, if
			// any, plus the blank entry appear.
			MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField = "zymc";
			MajorDropDown.DataValueField = "zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
		}
		private void BindData()
		{
			// Column 7 shows only while ConfirmedRadio is checked and column 8 only otherwise.
			dgData.Columns[7].Visible=ConfirmedRadio.Checked;
			dgData.Columns[8].Visible=!ConfirmedRadio.Checked;

			
			string strSql=" select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			// a.xm has &, < and > replaced inside SQL so the name renders as text inside the
			// generated anchor.
			strSql+="+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,xsmc=(select top 1 xsmc from py_xs where xsbh=b.yxsm),lqzy=(select top 1 mc from py_zy where zydm=b.zydm),";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),lqlb=(select lqlbmc from dm_lqlb where lqlbm=b.lqlbm), ";
			strSql+="case when isnull(a.ddbj,0)='1' then '确定调档' else '不需调档'  end ddqk ";
			// The where clause on b.lqbj also drops rows the left join left unmatched, so only
			// rows with an lqbj='1' entry are listed.
			strSql+=" from zs_sbm a  left join zs_ss_lqb b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+SqlText(YearDropDown.SelectedValue)+"'  and b.lqbj='1' and isnull(b.blbj,0)='0' ";
			if(CollegeDropDown.SelectedValue!="")
				strSql+=" and b.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				strSql+=" and b.zydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="")
				strSql+=" and a.ksfsm='"+SqlText(ExamTypeDropDown.SelectedValue)+"'";
			if(EnrollCategoryDropDown.SelectedValue!="")
				strSql+=" and b.lqlbm='"+SqlText(EnrollCategoryDropDown.SelectedValue)+"'";
			if(ConfirmedRadio.Checked)
				strSql+=" and isnull(a.ddbj,0)='1'";	
			// Null, '0' and empty-string ddbj all count as unconfirmed.
			if(UnconfirmedRadio.Checked)
				strSql+=" and( isnull(a.ddbj,0)='0'or a.ddbj='')";	

			if(ExamineeIdTextBox.Text.Trim()!="")
				strSql+=" and (a.ksbh='"+SqlText(ExamineeIdTextBox.Text)+"' or a.xm like'%"+SqlText(ExamineeIdTextBox.Text)+"%')";
			
			DataSet ds=new Comm().GetList(strSql);

			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session page is 1-based and defaults to "1".
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["zsdacl"],"1").ToString());
			pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves rows in query order.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["zsdaclsort"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["zsdacl"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page beyond the current row count makes DataBind throw. For example,
				// with 20 rows at 15 per page and session page 3, index 2 fails and the grid is
				// rebound at PageCount-1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that all handlers, Page_Load included, are
			// attached before the load stage.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DispatchYearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd1_SelectedIndexChanged);
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.ConfirmedRadio.CheckedChanged += new System.EventHandler(this.rdofh_CheckedChanged);
			this.UnconfirmedRadio.CheckedChanged += new System.EventHandler(this.rdowfh_CheckedChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;

		private void drpnd1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Needs a year and at least one checked category; sTmp is only tested for emptiness.
			if(DispatchYearDropDown.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择年度");
				return;
			}
			string sTmp="";
			for(int i=0;i<EnrollCategoryList.Items.Count;i++)
			{
				if(EnrollCategoryList.Items[i].Selected)
					sTmp=sTmp+EnrollCategoryList.Items[i].Value+',';
			}
			if(sTmp=="")
			{
				PageCtrl.ShowMessage(this,"请选择报考类别");
				return;
			}
			Comm comm=new Comm();
			string sql;
			// Clears ddbj and dabj for every examinee of the chosen year before re-marking, so
			// categories left unchecked end up unflagged.
			sql="update zs_sbm set ddbj=null,dabj=null  where nd='"+SqlText(DispatchYearDropDown.SelectedValue)+"'  ";
			comm.ExecuteSql(sql);

			
			for(int i=0;i<EnrollCategoryList.Items.Count;i++)
			{
				if(EnrollCategoryList.Items[i].Selected)
				{
					// Marks examinees whose zs_ss_lqb row has lqbj='1' for this category and an nd
					// equal to zs_dwxx.zsnd.
					sql="update zs_sbm set ddbj='1',dabj='0'  where nd='"+SqlText(DispatchYearDropDown.SelectedValue)+"' and ksbh in (select ksbh from zs_ss_lqb where lqbj='1'and lqlbm='"+SqlText(EnrollCategoryList.Items[i].Value)+"'  and nd=(select zsnd from zs_dwxx)) ";
					comm.ExecuteSql(sql);
				}
			}
			PageCtrl.ShowMessage(this,"生成成功!");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have a negative ItemIndex and get no hover colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is 0-based, so one is added to match the 1-based session
			// convention.
			Session["zsdacl"]=e.NewPageIndex+1;
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();	
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();

		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as is, the same value BindData later assigns back to
			// pager.CurrentPageIndex.
			Session["zsdacl"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Removes any arrow image from every header so that only the clicked column shows one.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking a column once stores "x", which sorts ascending; clicking it again stores
			// "x desc". A third click compares "x desc" with "x", finds no match and returns to
			// ascending.
			if(Tools.IsNull(Session["zsdaclsort"],"").ToString()==e.SortExpression)
			{
				Session["zsdaclsort"] = Session["zsdaclsort"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["zsdaclsort"] = e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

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
			Comm comm=new Comm();
			string sql;
			// Relies on the row's first cell holding ksbh, and writes to the DispatchYearDropDown
			// year, not the filter year.
			sql="update zs_sbm set ddbj='0',dabj='0'  where nd='"+SqlText(this.DispatchYearDropDown.SelectedValue)+"'"+"and ksbh='"+SqlText(e.Item.Cells[0].Text)+"' ";
			comm.ExecuteSql(sql);
			BindData();	
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Comm comm=new Comm();
			string sql;
			sql="update zs_sbm set ddbj='1' ,dabj='0' where nd='"+SqlText(this.DispatchYearDropDown.SelectedValue)+"'"+"and ksbh='"+SqlText(e.Item.Cells[0].Text)+"' ";
			comm.ExecuteSql(sql);
			BindData();	
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: the examinee has fsbj='1', then has an lqbj='1' entry, then is
			// not already at ddbj 1. None of these checks filters by year.
			if(ExamineeIdTextBox.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请输入考生编号");
				
				return;
			}
			Comm comm=new Comm();
			if(comm.ExecuteScalar("select count(ksbh) from zs_sbm where fsbj='1' and ksbh='"+SqlText(ExamineeIdTextBox.Text.Trim()) +"' ").ToString()=="0")
			{
				PageCtrl.ShowMessage(this,"该考生不存在,或者没有通过复试.");

				return;
			}
			if(comm.ExecuteScalar("select count(ksbh) from zs_ss_lqb where lqbj='1' and ksbh='"+SqlText(ExamineeIdTextBox.Text.Trim()) +"' ").ToString()=="0")
			{
				PageCtrl.ShowMessage(this,"该考生不存在,或者没有拟录取.");
				return;
			}
			if(comm.ExecuteScalar("select isnull(ddbj,0)  from zs_sbm where ksbh='"+SqlText(ExamineeIdTextBox.Text.Trim()) +"'and fsbj='1'").ToString()=="1")
			{
				PageCtrl.ShowMessage(this,"该考生已在调档名单.");
				return;
			}
			comm=new Comm();
			string sql;
			// The update is scoped to DispatchYearDropDown, so it changes nothing if the examinee
			// has no zs_sbm row for that year.
			sql="update zs_sbm set ddbj='1',dabj='0'  where nd='"+SqlText(DispatchYearDropDown.SelectedValue)+"'"+"and ksbh='"+SqlText(ExamineeIdTextBox.Text.Trim())+"' ";
			comm.ExecuteSql(sql);
			BindData();	
		}
	}
}
