/*
 * Shows one subject's scores from zs_bs_cscj in a sortable, paged grid with highest, lowest and
 * average score. It covers only candidates in zs_bbk whose rxjj and sqrq match the zs_bszsbmsz row
 * with currentxq='1', with sqrq between that row's wbksrq and wbjzrq. The first request fills the
 * subject list and binds the grid. Later binds come from search, paging and sorting, each of which
 * updates the _bs Session keys first. The whole result is loaded and paged in memory by the
 * DataGrid.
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

using Wuqi.Webdiyer;

namespace Web.Scores
{
	public class UndergraduateScoreQueryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox examNumberBox;
		protected System.Web.UI.WebControls.DropDownList subjectDropDown;
		protected System.Web.UI.WebControls.Label maxScoreLabel;
		protected System.Web.UI.WebControls.Label minScoreLabel;
		protected System.Web.UI.WebControls.Label averageScoreLabel;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		private void BindDrop()
		{
			// Subject codes come from three zs_bbk columns, wgym, ywk1m and ywk2m, each joined to
			// its name. The union removes duplicates across them, and empty codes are dropped.
			string sql = "select * from (select distinct wgym kskmdm,wgym+wgymc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			sql = sql + " union ";
            sql = sql + "select distinct ywk1m kskmdm,ywk1m+ywk1mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			sql = sql + " union ";
            sql = sql + "select distinct ywk2m kskmdm, ywk2m+ywk2mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            sql = sql + ") a";
			sql = sql +" where kskmdm<>''";
			sql = sql +" order by kskmdm";
			subjectDropDown.DataSource = new Comm().GetList(sql);
			subjectDropDown.DataTextField = "kskmmc";
			subjectDropDown.DataValueField = "kskmdm";
			subjectDropDown.DataBind();
			// The placeholder's value is empty, so until a subject is picked the grid query
			// filters on kskmdm=''.
			subjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// Name, exam mode, department and major come from zs_bbk and lookup tables through
			// subqueries keyed on each row's ksbh.
			string sql = "select a.ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh),";
			sql = sql + "ksfs=(select dmmc from dm_ksfs_bs where dm=(select ksfsm from zs_bbk where ksbh=a.ksbh)),";
			sql = sql + "yxmc=(select yxmc from zs_bs_yxsh where yxsh=(select bkyxsm from zs_bbk where ksbh=a.ksbh)),";
			sql = sql + "zymc=(select zymc from zs_bs_zydm where zydm=(select bkzydm from zs_bbk where ksbh=a.ksbh) and yxsh=(select bkyxsm from zs_bbk where ksbh=a.ksbh)),a.kskmdm,a.cj";
            // A NULL score fails the not in test, so rows without a score are left out, unlike the
            // specialist query.
            sql = sql + " from zs_bs_cscj a where ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ) and a.kskmdm='"+subjectDropDown.SelectedValue.Replace("'","''")+"' and a.cj not in('-1','-2')";
			if(examNumberBox.Text!="")
				sql = sql + " and a.ksbh like '"+examNumberBox.Text.Replace("'","''")+"'";
			sql = sql + " order by a.ksbh ";
			
			DataSet ds = new Comm().GetList(sql);
		
			dgData.PageSize = pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number (default 1), while the DataGrid index is
			// 0-based, hence the minus one below. A stored 2 shows rows 16 to 30.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageakmcjcx_bs"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() +"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() +"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() +"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() +"</b></font>条记录";

			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortakmcjcx_bs"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageakmcjcx_bs"],"1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;

			// These statistics are limited neither to the current candidates nor to the exam
			// number, so they can cover more rows than the grid. The average is sum over count,
			// e.g. 245 over 3 gives 81.67.
			sql = "select max(cj) zgf,min(cj) zdf,sum(cj) zgfs,count(cj) jgrs from zs_bs_cscj where kskmdm='"+subjectDropDown.SelectedValue.Replace("'","''")+"' and cj not in('-1','-2')";
			DataSet ds2 = new Comm().GetList(sql);
			maxScoreLabel.Text = "本科目最高分："+ds2.Tables[0].Rows[0]["zgf"].ToString();
			minScoreLabel.Text = "最低分："+ds2.Tables[0].Rows[0]["zdf"].ToString();
			if(ds2.Tables[0].Rows[0]["jgrs"].ToString()!="")
			{
				decimal pjf = new decimal(0);
				// With no qualifying score, SUM is NULL and reads as an empty string, so only the
				// caption shows.
				if(ds2.Tables[0].Rows[0]["zgfs"].ToString()!="")
				{
					pjf = decimal.Parse(ds2.Tables[0].Rows[0]["zgfs"].ToString())/decimal.Parse(ds2.Tables[0].Rows[0]["jgrs"].ToString());
					averageScoreLabel.Text = "平均分数："+pjf.ToString("0.00");
				}
				else
					averageScoreLabel.Text = averageScoreLabel.Text="平均分数：";
			}
			else
				averageScoreLabel.Text = "0";

			// A stored page beyond a smaller result makes DataBind throw; the retry binds the last
			// page.
			try 
			{
				dgData.DataBind();
			}
			catch
			{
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
			// Only data rows have an index of 0 or more and get hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			LinkButton lnkEdit = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkEdit != null)
				lnkEdit.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The 0-based grid index is stored plus one as the session page number.
			Session["Pageakmcjcx_bs"] = e.NewPageIndex + 1;
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Search only rebinds; the stored page is kept, and the catch in BindData handles one
			// that no longer exists.
			this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pageakmcjcx_bs"] = e.NewPageIndex;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the stored column again appends " desc" and a down arrow, while other
			// clicks store the plain expression with an up arrow. A third click on cj compares "cj
			// desc" with "cj" and returns to ascending.
			if(Tools.IsNull(Session["Sortakmcjcx_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortakmcjcx_bs"]=Session["Sortakmcjcx_bs"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortakmcjcx_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}	
			this.BindData();
		}
	}
}
