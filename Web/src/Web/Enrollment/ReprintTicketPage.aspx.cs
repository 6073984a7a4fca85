/*
 * Lists rows from zs_sbm filtered by year, college, major and exam category, and runs a stored
 * procedure with codes taken from the page's radio options, then lists the rows again. The
 * dropdowns cascade: year drives the college list, and college drives the major list. The grid
 * query reads all three plus the radio buttons and is built as SQL text, with values passed
 * through SqlText. Paging keeps a 1-based page number in session, set by both the grid's pager and
 * the AspNetPager, and a session sort expression is applied to the result view.
 */
namespace Web.Enrollment
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Wuqi.Webdiyer;
	using Admissions5.Common;
	using Admissions5.SystemFramework;


	public class ReprintTicketPage : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox TicketNoTextBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.Button btnDel1;
		protected System.Web.UI.WebControls.Button btnDelXs1;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.RadioButton rdotms;
		protected System.Web.UI.WebControls.RadioButton RegularExamRadio;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label NumberLabel;
		protected System.Web.UI.WebControls.RadioButton NumberingOneRadio;
		protected System.Web.UI.WebControls.RadioButton NumberingTwoRadio;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButton AllRadio;
		protected System.Web.UI.WebControls.RadioButton rdowp;
		protected System.Web.UI.WebControls.RadioButton SortOption1Radio;
		protected System.Web.UI.WebControls.RadioButton SortOption2Radio;
		protected System.Web.UI.WebControls.RadioButton SortOption3Radio;
		protected System.Web.UI.HtmlControls.HtmlInputImage ReprintButton;
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)  
			{
				// BindDrop fills year, college and major in that order, because each query reads
				// the selection of the list before it.
				BindDrop();
				BindGrid();
			}
		}

		private static string SqlText(string value)
		{
			// Doubling single quotes keeps a value inside its quoted SQL literal, so a'b becomes
			// a''b. Null becomes an empty string.
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}

		private void BindNd()
		{
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			DataSet ds=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc");
			this.YearList.DataSource=ds.Tables[0].DefaultView;
			this.YearList.DataTextField="nd";
			this.YearList.DataValueField="nd";
			this.YearList.DataBind();
			
		}

		// 绑定报名系下的报考院系
		private void BindYx()
		{
			//如果是院系报名员,则自动过滤
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// A user with a college value in session sees only colleges matching it under LIKE
				// and gets no blank entry, so the first match is preselected and filters the grid.
				CollegeList.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearList.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxsh";
				CollegeList.DataBind();
			}
			else
			{
				CollegeList.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearList.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxsh";
				CollegeList.DataBind();
			}
			// Other users get a leading entry with an empty value, which BindGrid treats as no
			// college filter.
			if (Session["Zsgl_LoginUserYx"].ToString()=="") CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		//绑定报名系另下的报考专业
		private void BindZy()
		{
			// Majors depend on both year and college, so this runs after both are bound. The
			// leading entry's empty value means no major filter.
			MajorList.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearList.SelectedValue)+"' and yxsh='"+SqlText(CollegeList.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindGrid()
		{
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			StringBuilder sb = new StringBuilder();
			sb.Append("select a.bmh,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,");
			// The always-true 1=1 lets each optional filter be appended starting with and.
			sb.Append("a.zjhm,a.ksbh from zs_sbm a  where 1=1");
			// An empty selection skips its filter, so choosing a placeholder entry widens the
			// list.
			if (YearList.SelectedValue!="") sb.Append(" and a.nd='"+SqlText(YearList.SelectedValue)+"'");
			if (CollegeList.SelectedValue!="") sb.Append(" and a.yxsm='"+SqlText(CollegeList.SelectedValue)+"'");
			if (MajorList.SelectedValue!="") sb.Append(" and a.bkzydm='"+SqlText(MajorList.SelectedValue)+"'");
			// Only the rdotms option narrows rows, to ksfsm='22'. The regular option leaves the
			// exam category unfiltered.
			if(rdotms.Checked)sb.Append(" and a.ksfsm='22'");
			// The three sort options differ in where bmddm sits in the key. With none checked, no
			// ORDER BY is added.
			if(SortOption1Radio.Checked)sb.Append("  order by a.ksfsm,a.yxsm,a.bkzydm,a.xm ");
			if(SortOption2Radio.Checked)sb.Append("  order by a.ksfsm,a.yxsm,a.bkzydm,a.bmddm,a.xm ");
			if(SortOption3Radio.Checked)sb.Append("  order by a.bmddm,a.ksfsm,a.yxsm,a.bkzydm,a.xm ");
			DataSet ds=comm.GetList(sb.ToString());
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session keeps a 1-based page that defaults to 1, and the grid index below is one
			// less: page 2 shows rows 15 to 29.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebzzkzh_ss"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" + " 当前页："+"<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" + " 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>"+"条记录";
			// A non-empty session sort re-sorts the view on top of the query's ORDER BY, and an
			// empty one keeps the query order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortbzzkzh_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebzzkzh_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If narrower filters leave fewer pages than the stored one, DataBind throws and
				// the grid drops to its last page. For example, page 4 with 20 rows (2 pages)
				// becomes index 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void GetMaxZjh15_Tms()
		{
			string zkzhd="10286";
			string dxh =new Admissions5.Component.Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx");
			zkzhd=zkzhd+dxh+"10286";
			//* 获取15位未填密封标记准考证号
			try{
				int icd=15-zkzhd.Length;
				Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
				//检索转该类型数在数据库中的最大值，如有记录则在最大值上加1，如无记录则再最后3为上补3个0
				int zjh = int.Parse(comm.ExecuteScalar("select isnull(max(right(zjhm,"+icd+")),0) from zs_sbm where zjhm like '"+SqlText(zkzhd)+"%' and nd='"+SqlText(YearList.SelectedValue)+"'"));
					zjh=zjh+1;
				string hz_zjh=("000"+zjh).ToString();
				zkzhd=zkzhd+hz_zjh.Substring(hz_zjh.Length-icd,icd);
			}
			catch
			{
			}
		}

		private void GetMaxZjh15_Qt()
		{
			string zkzhd="10286";
			string dxh =new Admissions5.Component.Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx");
			zkzhd=zkzhd+dxh+"10286";
			//* 获取15位未填密封标记准考证号
			try{
				int icd=15-zkzhd.Length;
				Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
				//检索其他类型数在数据库中的最大值，如有记录则在最大值上加1，如无记录则再最后3为上补3个0
				int zjh = int.Parse(comm.ExecuteScalar("select isnull(max(right(zjhm,"+icd+")),0) from zs_sbm where zjhm like '"+SqlText(zkzhd)+"%' and nd='"+SqlText(YearList.SelectedValue)+"'"));
				zjh=zjh+1;
				string hz_zjh=("000"+zjh).ToString();
				zkzhd=zkzhd+hz_zjh.Substring(hz_zjh.Length-icd,icd);
			}
			catch
			{
			}
		}		

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers, including Page_Load, are attached before base.OnInit, so they are in place
			// before the later page events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.rdotms.CheckedChanged += new System.EventHandler(this.rdotms_CheckedChanged);
			this.RegularExamRadio.CheckedChanged += new System.EventHandler(this.rdoqt_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.ReprintButton.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btnzdbpzh_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		


		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Re-runs the query with the current filters and keeps the stored page.
			this.BindGrid();
		}
		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have a non-negative index, so header and pager rows get no hover
			// colours.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton btnD=(LinkButton)e.Item.FindControl("Linkbutton2");
			if(btnD!=null) btnD.Attributes.Add("onclick","return confirm('确定要删除该学生信息吗?')");
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();	
			try
			{
			}
			catch
			{
				PageCtrl.ShowMessage(this,"分配出错，请与管理员联系!");
			}
			BindGrid();
		}

		private string GetChkID()
		{
			int ii=0;
			string sSelected="";
			for (ii=0;ii<dgData.Items.Count;ii++)
			{
				DataGridItem Item=dgData.Items[ii];
				CheckBox chk=(CheckBox)Item.FindControl("chkSel");
				if (chk.Checked) sSelected+=Item.Cells[1].Text+",";
			}
			if (sSelected!="") sSelected=sSelected.Substring(0,sSelected.Length-1);
			return sSelected;
		}

		private void rdotms_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling the category re-queries at once: rdotms adds the ksfsm filter, and the
			// other option removes it.
			BindGrid();
		}

		private void rdoqt_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void btnzdbpzh_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			SqlParameter[] parameters = {
					new SqlParameter("@nd", SqlDbType.VarChar),
					new SqlParameter("@bmgz", SqlDbType.VarChar),
					new SqlParameter("@pxfs", SqlDbType.VarChar),
					new SqlParameter("@kslb", SqlDbType.VarChar),
					new SqlParameter("@lb", SqlDbType.VarChar)
										};
			parameters[0].Value = YearList.SelectedValue;
			// Each radio group maps to one code. Numbering is 1 or 2, sort is 1 to 3, category is
			// 2 for rdotms and 1 for regular, and scope is 1 for all and 2 for rdowp. A group with
			// nothing checked leaves its parameter without a value.
			if(NumberingOneRadio.Checked) parameters[1].Value="1";
			if(NumberingTwoRadio.Checked) parameters[1].Value="2";
			if(SortOption1Radio.Checked) parameters[2].Value="1";
			if(SortOption2Radio.Checked) parameters[2].Value="2";
			if(SortOption3Radio.Checked) parameters[2].Value="3";
			if(rdotms.Checked) parameters[3].Value="2";
			if(RegularExamRadio.Checked) parameters[3].Value="1";
			if(AllRadio.Checked) parameters[4].Value="1";
			if(rdowp.Checked) parameters[4].Value="2";
			comm.ExecuteStored("p_zs_sbm_tozkz",parameters);
			// The grid is bound again so it shows the rows as they are after the procedure has
			// run.
			BindGrid();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A year change rebuilds colleges and then majors, because majors depend on the new
			// college selection. The grid keeps its old rows until a search.
			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the major list depends on the college, so the year list and grid are left as
			// they are.
			BindZy();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is stored as 1-based, the form BindGrid expects.
			Session["Pagebzzkzh_ss"]=e.NewPageIndex+1;
			BindGrid();
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e) 
		{
			// AspNetPager indexes are already 1-based, so they are stored unchanged.
			Session["Pagebzzkzh_ss"]=e.NewPageIndex;
			BindGrid();
		}
    
		
	}
}
