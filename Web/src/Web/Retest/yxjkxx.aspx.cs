/*
 * Lists candidates for a chosen year and college in a paged, sortable grid. Results are filtered
 * by whether each ksbh appears in zs_fstzjk and by an optional number-or-name search. On first
 * load the year list is bound before the college list, because the college query uses the selected
 * year, and changing the year rebinds the colleges. Search, paging and sorting all end in
 * BindData, which reruns the BiuldSQL query and reads page and sort from the session keys
 * Pageyxjkxx_ss and Sortyxjkxx_ss, so those settings survive postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Retest
{
	/// <summary>
	/// yxjkxx 的摘要说明。
	/// </summary>
    public class yxjkxx : System.Web.UI.Page
	{
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.RadioButton rdow;
		protected System.Web.UI.WebControls.RadioButton rdoy;
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				Binddrop();
			}
		}
		private void Binddrop()
		{
			// The order matters: BindYx reads YearDropDown.SelectedValue, which is empty until
			// BindNd has bound the years.
			BindNd();
			BindYx();
		}
		
		private void BindNd()
		{
			// Years come from both zs_sbm and zs_dwxx. The union removes duplicates, and
			// descending order puts the latest year first, so it is selected by default.
			this.YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// A user tied to a college sees only the matching colleges and gets no blank choice,
			// so BiuldSQL always filters by a college for them. Other users get a leading empty
			// item that means all colleges.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
                this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			else
			{
                this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			DataSet ds=new Comm().GetList(BiuldSQL());
			dgData.PageSize=10;
			pager.PageSize=10;
			
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a one-based page number with a default of 1. The grid index below
			// subtracts one, so stored page 3 shows grid page index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageyxjkxx_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortyxjkxx_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageyxjkxx_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for example when a narrower search leaves fewer pages than the
				// stored index, the grid falls back to its last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}
		
		private string BiuldSQL()
		{
            // Two branches are unioned. Candidates whose ksfsm is not 22 and whose fsbj is 1 get
            // px '1', and ksfsm 22 candidates get px '0' regardless of fsbj. px1 is the last five
            // characters of ksbh.
            string strSql = "select * from ((select a.nd,a.ksbh,a.xm,a.yxsm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.ksfsm,a.bkzydm,b.yxmc,c.zymc,a.txdz,a.yzbm,'1' px,right(a.ksbh,5) px1,";
            strSql += "a.lxdh,a.dzxx,a.yddh,a.passwd from zs_sbm a join zs_ss_yxsh b";
            strSql += " on a.yxsm=b.yxsh join zs_ss_zydm c on a.bkzydm=c.zydm and a.yxsm=c.yxsh where a.fsbj='1' and ksfsm<>'22')";
            strSql += " union ";
            strSql += "(select a.nd,a.ksbh,a.xm,a.yxsm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.ksfsm,a.bkzydm,b.yxmc,c.zymc,a.txdz,a.yzbm,'0' px,right(a.ksbh,5) px1,";
            strSql += "a.lxdh,a.dzxx,a.yddh,a.passwd from zs_sbm a join zs_ss_yxsh b";
            strSql += " on a.yxsm=b.yxsh join zs_ss_zydm c on a.bkzydm=c.zydm and a.yxsm=c.yxsh where ksfsm='22')";
            strSql += ") d where 1=1";
            strSql = strSql + " and d.nd='" + YearDropDown.SelectedValue.Replace("'","''") + "'";
			if(this.CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and d.yxsm='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"'";

			// A checked rdoy keeps only candidates present in zs_fstzjk. Any other state,
			// including neither radio checked, shows candidates absent from it.
			if(this.rdoy.Checked)
				strSql+=" and d.ksbh in(select ksbh from zs_fstzjk)";
			else
				strSql+=" and d.ksbh not in(select ksbh from zs_fstzjk)";
			if(ExamNumberTextBox.Text.Trim()!="")
				strSql=strSql+" and (d.ksbh='"+ExamNumberTextBox.Text.Replace("'","''")+"' or d.xm like '%"+ExamNumberTextBox.Text.Replace("'","''")+"%')";
			// Within each college, px puts the ksfsm 22 rows first, and the rows then run by
			// ksfsm, major code and the ksbh suffix.
			return strSql+" order by d.yxsm,d.px,d.ksfsm,d.bkzydm,d.px1";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) 
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			Session["Pageyxjkxx_ss"] = e.NewPageIndex + 1;
			this.BindData();
		}

		
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void pager_PageChanged(Object src, PageChangedEventArgs e) 
		{
			// The pager reports a one-based page, unlike the grid's zero-based index above, so its
			// value is stored unchanged.
			Session["Pageyxjkxx_ss"] = e.NewPageIndex;
			this.BindData();
		}
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{
			// Arrow images are stripped from every header first, so after the sort only the
			// clicked column carries one.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the same column twice turns 'xm' into 'xm desc'. A third click no longer
			// matches the stored value, so the sort resets to 'xm' ascending.
			if (Tools.IsNull(Session["Sortyxjkxx_ss"],"").ToString() == e.SortExpression) 
			{
				Session["Sortyxjkxx_ss"]=Session["Sortyxjkxx_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			} 
			else 
			{
				Session["Sortyxjkxx_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			this.BindData();
	 }

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}
	}
}
