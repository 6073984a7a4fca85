/*
 * Lists admitted records from zs_ss_lqb for the current year (nd equal to zs_dwxx.zsnd) whose lqbj
 * is '1' or '2'. The user filters by exam number or name, college, major, exam type and the blbj
 * flag, picks a blzgnx value on any row and saves it. On first load the college, major and
 * exam-type lists are filled before binddata runs, because BuildSQL reads their selections. Each
 * filter, paging or save event ends in binddata. The page number and sort expression are kept in
 * the session keys Page_blzgcl_ss and Sort_blzgcl_ss, so they carry across postbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions
{
	public class GraduateSupplementPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton Ibselect;
		protected System.Web.UI.WebControls.RadioButton UnsupplementedRadio;
		protected System.Web.UI.WebControls.RadioButton SupplementedRadio;
		protected System.Web.UI.WebControls.Label TotalCountLabel;
		protected System.Web.UI.WebControls.LinkButton cmdsave;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Label ExamNumberLabel;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				yxzydata();

				BindKsfs();

				binddata();
			}

		}

		/// <summary>
		/// Makes text fit inside a single-quoted SQL literal by doubling each quote, e.g. O'Neil
		/// becomes O''Neil; null becomes "", so callers can concatenate without checks.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		/// <summary>
		/// UrlEncode leaves apostrophes as they are, so they are turned into %27 afterwards;
		/// NameLink puts the URL inside a single-quoted JavaScript string.
		/// </summary>
		private static string UrlValue(object value)
		{
			return HttpUtility.UrlEncode(Convert.ToString(value)).Replace("'", "%27");
		}

		/// <summary>
		/// Only the name is HTML-encoded here; the url goes in as given, so callers must encode it
		/// first, as binddata does through UrlValue.
		/// </summary>
		private static string NameLink(string url, object name)
		{
			return "<a href=# onclick=javascript:window.open('"+url+"','','') >"+HttpUtility.HtmlEncode(Convert.ToString(name))+"</a>";
		}

		/// <summary>
		/// An empty Zsgl_LoginUserYx means the college list is not restricted and gets an
		/// empty-valued placeholder; otherwise only colleges matching that code are listed. The
		/// majors are then loaded for whichever college is selected.
		/// </summary>
		private void yxzydata()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// The session code is used as a LIKE pattern, so any % or _ in it acts as a
				// wildcard.
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();

			}
			else
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh  where   nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}

			// The placeholder is added only for unrestricted users, so for a restricted user the
			// first college stays selected and the major query below uses it.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
   
			// When the placeholder is selected, the college code is "", and majors are queried for
			// yxsh ''.
			MajorDropDown.DataSource=
				new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The empty-valued first item means BuildSQL adds no major filter.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void zydata()
		{
			MajorDropDown.DataSource=
				new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindKsfs()
		{
			ExamTypeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs";
			ExamTypeDropDown.DataValueField="ksfsm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Runs the query, turns each name into a popup link to the record view, sets up the 10-row
		/// pager, then hands the grid every row together with the page index to show.
		/// </summary>
		private void binddata()
		{
			DataSet ds;
			ds=new Admissions5.Component.Comm().GetList(BuildSQL());
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				// A row that has no name or no bmh gets a null name instead of a link.
				if (row["xm"] is DBNull || row["bmh"] is DBNull)
					row["xm"]=DBNull.Value;
				else
					row["xm"]=NameLink("../fsgl/ksbmxx_ss.aspx?id="+UrlValue(row["bmh"])+"&Action=view",row["xm"]);
			}
			// Both controls use the same page size, so the pager's page count matches the grid's.
			dgData.PageSize=10;
			pager.PageSize=10;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a 1-based page number that defaults to 1; the grid index below is
			// one less, so page 3 becomes index 2, the 21st to 30th rows.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_blzgcl_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
            
			// The sort is applied to the view before binding, so the grid pages through rows in
			// sorted order; an empty expression keeps the query order.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sort_blzgcl_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_blzgcl_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If binding throws, e.g. because a narrower filter leaves fewer pages than the stored
			// index, the grid moves to its last page and binds again: with 25 rows PageCount is 3,
			// so the index becomes 2.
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

		/// <summary>
		/// Starts from fixed lookup joins and the current-year, lqbj '1' or '2' condition, then
		/// adds one AND clause for each filter that has a value, with all input escaped through
		/// SqlText.
		/// </summary>
		private string BuildSQL()
		{
			string strsql;
			strsql="select a.ksbh, ";
			strsql+="xm xm,a.yxsm,e.mc zymc,c.yxmc as xsmc,b.ksly,d.lqlbmc as lqlb,";
			strsql+="isnull(a.blzgnx,'') blzgnx,a.bmh from zs_ss_lqb a left join dm_ksly b on a.kslym=b.kslym";
			strsql+=" left join zs_ss_yxsh c on a.yxsm=c.yxsh and a.nd=c.nd";
			strsql+=" left join dm_lqlb d on a.lqlbm=d.lqlbm";
			strsql+=" left join py_zy e on a.zydm=e.zydm";
			strsql+=" where (a.lqbj='1' or a.lqbj='2') and a.nd=(select zsnd from zs_dwxx)";
            // Matches either an exact exam number or any name containing the text.
            if(ExamNumberTextBox.Text.Trim()!="")
				strsql+=" and (a.ksbh='"+SqlText(ExamNumberTextBox.Text)+"' or a.xm like '%"+SqlText(ExamNumberTextBox.Text)+"%')";
			if(CollegeDropDown.SelectedValue!="")
				strsql+=" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				strsql+=" and a.zydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="")
				strsql+=" and  a.ksfsm='"+SqlText(ExamTypeDropDown.SelectedValue)+"'";
			// The unsupplemented choice shows rows whose blbj is null or '0'; otherwise only rows
			// with blbj '1' are shown.
			if(UnsupplementedRadio.Checked==true)
				strsql+=" and isnull(a.blbj,'0')='0'";
			else
				strsql+=" and isnull(a.blbj,'0')='1'";

			return strsql;
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
		/// colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
		}

		/// <summary>
		/// Handlers, Page_Load among them, are attached before base.OnInit raises Init and before
		/// Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
			this.UnsupplementedRadio.CheckedChanged += new System.EventHandler(this.RBwblzg_CheckedChanged);
			this.SupplementedRadio.CheckedChanged += new System.EventHandler(this.RBwblzg_CheckedChanged);
			this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);

			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// The majors are reloaded for the new college before rebinding, because BuildSQL reads the
		/// major selection.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			zydata();
			binddata();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page is stored first, because binddata reads the page only from the session.
			Session["Page_blzgcl_ss"]=e.NewPageIndex;
			binddata();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Page_blzgcl_ss"]=e.NewPageIndex;
			binddata();
		}

		/// <summary>
		/// A second click on the same column flips the direction: with 'xm' stored, clicking xm
		/// stores 'xm desc' and shows a down arrow; clicking again compares 'xm desc' with 'xm',
		/// finds them different, and goes back to 'xm' with an up arrow.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			
			// Arrows are removed from every header first, so only the sorted column shows one.
			for (int i = 0; i < dgData.Columns.Count; i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");                                            
			}     
			if (Admissions5.SystemFramework.Tools.IsNull(Session["Sort_blzgcl_ss"],"").ToString() == e.SortExpression)
			{
				Session["Sort_blzgcl_ss"] = Session["Sort_blzgcl_ss"] + " desc";
				for (int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+ "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sort_blzgcl_ss"] = e.SortExpression;
				for (int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+ "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}      
			binddata();
		}

		/// <summary>
		/// Saves only the rows on the current grid page where a value was picked, setting blbj '1'
		/// and blzgnx for each, keyed by the exam number in the first cell. Each row runs its own
		/// UPDATE. The rebind then applies the filter again, so under the unsupplemented choice the
		/// saved rows drop out.
		/// </summary>
		private void cmdsave_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<dgData.Items.Count;i++)
			{
				DropDownList drpblzgnx;
				drpblzgnx=(DropDownList)dgData.Items[i].FindControl("drpblzgnx");
				if(drpblzgnx.SelectedValue!="")
				{
					string strsql;
					strsql="update zs_ss_lqb set blbj='1',blzgnx='"+SqlText(drpblzgnx.SelectedValue)+"' where ksbh='"+SqlText(dgData.Items[i].Cells[0].Text)+"'";
					new Admissions5.Component.Comm().ExecuteSql(strsql);
				}
			}
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功！");
			binddata();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void RBwblzg_CheckedChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			binddata();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drpblzgnx;
			drpblzgnx=(DropDownList)e.Item.FindControl("drpblzgnx");
			// FindControl returns null for rows that have no such list, so only those that have
			// one are filled.
			if(drpblzgnx!=null)
			{
				drpblzgnx.Items.Insert(0,new ListItem("--请选择--",""));
				drpblzgnx.Items.Insert(1,new ListItem("1年","1"));
				drpblzgnx.Items.Insert(2,new ListItem("2年","2"));
				drpblzgnx.Items.Insert(3,new ListItem("3年","3"));
				// Selects the stored value taken from the eighth cell's text, so rows that are
				// already set show their choice.
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpblzgnx,e.Item.Cells[7].Text);
			}
		}

	}
}
