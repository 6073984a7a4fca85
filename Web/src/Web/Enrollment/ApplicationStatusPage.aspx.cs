/*
 * Lists rows of zs_bswbxxb on an ASP.NET Web Forms page with filtering, sorting and paging. On the
 * first load, Page_Load fills the college, major and exam-type drop-downs, then BindData builds a
 * SQL string from the current filter controls, runs it through Comm.GetList and binds the result
 * to dgData, with the AspNetPager showing totals. Every filter, sort and paging event runs
 * BindData again. The page index and sort expression carry over between requests in the session
 * keys Pagedyksxxqkb_bs and Sortdyksxxqkb_bs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework ;
using Wuqi.Webdiyer;


namespace Web.Enrollment
{
	public class ApplicationStatusPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		
		protected Wuqi.Webdiyer.AspNetPager pager;
		
		protected System.Web.UI.WebControls.DataGrid dgData;

		protected string sUploadPath;
		
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		
		protected System.Web.UI.WebControls.TextBox ExamineeStartBox;
		
		protected System.Web.UI.WebControls.TextBox ExamineeEndBox;
		
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		
		protected System.Web.UI.WebControls.RadioButton RadioInfoError;
		
		protected System.Web.UI.WebControls.RadioButton rdoclsd;
		
		protected System.Web.UI.WebControls.RadioButton rdoshtg;
		
		protected System.Web.UI.WebControls.RadioButton RadioNotSubmitted;
		
		protected System.Web.UI.WebControls.RadioButton RadioSubmitted;

		protected string sFileName;
		
		private void Page_Load(object sender, System.EventArgs e)
		{			
			if(!Page.IsPostBack)
			{
				Binddrop();		
                BindData();
			}			
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
		/// null into an empty string; for example O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// BindYx must run before BindZy, because BindZy queries majors by the college selected at
		/// that moment.
		/// </summary>
		private void Binddrop()
		{
			//绑定学校及专业
			BindYx();
			BindZy();

			ExamTypeDropDown.DataSource =new  Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			ExamTypeDropDown.DataTextField="dmmc";
			ExamTypeDropDown.DataValueField="dm";
			ExamTypeDropDown.DataBind();
           // The blank-valued first item makes BindData's non-empty test skip the exam-type filter
           // by default.
           ExamTypeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}


		/// <summary>
		/// A non-empty Zsgl_LoginUserYx limits the list to colleges matching it through LIKE and
		/// adds no blank item, so the first match stays selected and filters BindData; an empty
		/// value lists every college behind a blank choice. The session entry must exist, or
		/// ToString throws.
		/// </summary>
		private void BindYx()
		{
			//绑定学校
			if (Session["Zsgl_LoginUserYx"].ToString() !="" )
			{
				CollegeDropDown.DataSource =new  Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource =new  Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		/// <summary>
		/// With the blank college selected, this queries with an empty yxsh; the blank major item
		/// is always inserted first, so the major filter starts off.
		/// </summary>
		private void BindZy()
		{
			//绑定专业
			MajorDropDown.DataSource =new  Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}
	
		
		private void BindData()
		{


			//得到查询SQL
			string sql="select  '<a href=# onclick=javascript:window.open(''../bswb/sqxxView.aspx?sqbh='+userid+'&Action=view'','''','''') >'+userid+'</a>'  sqbh,";
			sql+="a.xm,ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),case when xbm='1' then '男' else '女' end xb,";
			sql+="ksly=(select ksly from dm_ksly_bs where kslym=a.kslym),bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
			sql+="ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),bkbdxm,a.bkyxsmc,a.bkzymc,a.lxdh";
			// Keeps rows whose rxjj matches the settings row flagged currentxq='1' and whose sqrq
			// falls between that row's wbksrq and wbjzrq.
			sql+=" from zs_bswbxxb a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";

		
			if(CollegeDropDown.SelectedValue != "")
				sql=sql + " and a.bkyxsm='" + SqlText(CollegeDropDown.SelectedValue) + "'";
			
			if(MajorDropDown.SelectedValue != "")
				sql=sql + " and a.bkzydm='" + SqlText(MajorDropDown.SelectedValue) + "'";
		
			if(ExamTypeDropDown.SelectedValue != "")
				sql=sql + " and a.ksfsm='" + SqlText(ExamTypeDropDown.SelectedValue) + "'";

			// Each checked status radio adds its own sqshzt condition, joined with AND.
			if(RadioSubmitted.Checked)
				sql+= " and sqshzt='1'";

			if(RadioNotSubmitted.Checked)
				sql+= " and sqshzt='0'";

			if(rdoshtg.Checked)
				sql+= " and sqshzt='2'";

			if(RadioInfoError.Checked)
				sql+= " and sqshzt='3'";

			if(rdoclsd.Checked)
				sql+="  and sqshzt='4'";

			


			// Checked only when both bounds are given; a parse failure or a start above the end
			// (say 20 and 10) shows a message and returns before binding, so the grid keeps its
			// earlier data.
			if(ExamineeStartBox.Text !="" && ExamineeEndBox.Text !="")
			{
				try
				{
					if(long.Parse(ExamineeStartBox.Text)> long.Parse(ExamineeEndBox.Text))
					{
						PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
						return;
					}
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
					return;
				}
			}

			// Each bound is added on its own, so one bound alone gives an open-ended range.
			if(ExamineeStartBox.Text !="")
				sql=sql+ " and a.ksbh>='" + SqlText(ExamineeStartBox.Text) +"'";
			
			if(ExamineeEndBox.Text !="")
				sql=sql+" and a.ksbh<='" + SqlText(ExamineeEndBox.Text)+"'";

			
			sql+="   order by a.ksbh ";

			
			// The final query text is kept in the session under ksxxqkb_bs.
			Session["ksxxqkb_bs"]=sql;
			DataSet ds= new Comm().GetList(sql);

            // Both sizes are set to 15 so the pager's page count agrees with the grid's paging.
            dgData.PageSize = 15;
            pager.PageSize = 15;		
			pager.RecordCount =ds.Tables[0].Rows.Count;
			// The stored page is 1-based and defaults to 1; the grid gets it minus one, so a
			// stored 3 means pager page 3 and grid index 2.
			pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Pagedyksxxqkb_bs"],"1").ToString());
			pager.CustomInfoText ="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
	
			// Sorting happens in memory on the DefaultView after all matching rows are fetched.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyksxxqkb_bs"],"").ToString() ;
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyksxxqkb_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;	
			// If the stored page is past the end, for example page 4 after a filter leaves 10
			// rows, DataBind throws and the catch retries on the grid's last page.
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
          this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.CollegeDropDown_SelectedIndexChanged);
          this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
          this.RadioSubmitted.CheckedChanged += new System.EventHandler(this.RadioSubmitted_CheckedChanged);
          this.RadioNotSubmitted.CheckedChanged += new System.EventHandler(this.RadioNotSubmitted_CheckedChanged);
          this.rdoshtg.CheckedChanged += new System.EventHandler(this.rdoshtg_CheckedChanged);
          this.rdoclsd.CheckedChanged += new System.EventHandler(this.rdoclsd_CheckedChanged);
          this.RadioInfoError.CheckedChanged += new System.EventHandler(this.RadioInfoError_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
			if(LinkButton1 !=null)
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{	
			// The grid's NewPageIndex is 0-based; adding one keeps the session value 1-based as
			// BindData expects.
			Session["Pagedyksxxqkb_bs"]=e.NewPageIndex+1;	
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}		

		private void pager_PageChanged(Object src, PageChangedEventArgs e)
		{
			// The pager's index is stored as is, matching the 1-based value BindData reads.
			Session["Pagedyksxxqkb_bs"]=e.NewPageIndex;	
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{		
			// Arrows are stripped from every header first so only the clicked column shows one
			// afterwards.
			for(int i=0; i<dgData.Columns.Count; i++)
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");										

			// Clicking xm stores "xm" (up arrow), clicking again stores "xm desc" (down arrow),
			// and a third click no longer matches "xm" and returns to ascending.
			if(Tools.IsNull(Session["Sortdyksxxqkb_bs"],"").ToString()==e.SortExpression)
			{	
				Session["Sortdyksxxqkb_bs"] = Session["Sortdyksxxqkb_bs"]  + " desc" ;	
			
				for(int i=0; i<dgData.Columns.Count; i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{						
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				
			}
			else
			{
				Session["Sortdyksxxqkb_bs"]=e.SortExpression;											

				for(int i=0; i<dgData.Columns.Count; i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{						
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
					
				
			}

			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void CollegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound first so the old major choice resets to blank before BindData
			// filters on it.
			BindZy();
			BindData();
		}

		private void rdoclsd_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each status radio change queries again with the new status condition.
			BindData();
		}

		private void RadioSubmitted_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void RadioNotSubmitted_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoshtg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void RadioInfoError_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
