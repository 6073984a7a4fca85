/*
 * Shows one subject's scores from zs_ss_cscj for a chosen year, optionally for one exam number, in
 * a sortable, paged grid with highest, lowest and average score. The first request fills the year
 * list, then the subject list for that year, then the grid; BindData reads all three, so that
 * order matters. Page number and sort expression live in Session under the _ss keys, and each
 * handler updates them before calling BindData. The whole result is loaded and paged in memory by
 * the DataGrid, while the AspNetPager shows navigation and counts.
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
	public class SpecialistScoreQueryPage : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.DropDownList yearDropDown;
        protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.BindNd();
				Bindkskm();
				this.BindData();
			}
		}

        private void BindNd()
        {
            // The union merges years from both tables and removes duplicates. Sorting descending
            // makes the newest year the default selection, which Bindkskm then reads.
            string sql = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
            yearDropDown.DataSource = new Comm().GetList(sql).Tables[0].DefaultView;
            yearDropDown.DataTextField = "nd";
            yearDropDown.DataValueField = "nd";
            yearDropDown.DataBind();
        }

		private void Bindkskm()
		{
			// Subjects depend on the selected year, so this must run after the year list is bound.
			// Each item shows the code and name separated by a space.
			string sql = "select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='"+yearDropDown.SelectedValue.Replace("'","''")+"' order by kskmdm";
			subjectDropDown.DataSource = new Comm().GetList(sql);
			subjectDropDown.DataTextField = "kskmmc";
			subjectDropDown.DataValueField = "kskmdm";
			subjectDropDown.DataBind();
		}

		private void BindData()
		{
			string year = yearDropDown.SelectedValue.Replace("'","''");
			string subject = subjectDropDown.SelectedValue.Replace("'","''");
			// Each row looks up name, exam mode, department and major from zs_sbm for the same
			// exam number and year through correlated subqueries.
			string sql = "select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd='"+year+"'),";
			sql = sql + "ksfs=(select ksfs from dm_ksfs where ksfsm=(select ksfsm from zs_sbm where ksbh=a.ksbh and nd='"+year+"')),";
			sql = sql + "yxmc=(select top 1 xsmc from py_xs where xsbh=(select yxsm from zs_sbm where ksbh=a.ksbh and nd='"+year+"')),";
			sql = sql + "zymc=(select top 1 mc from py_zy where zydm=(select bkzydm from zs_sbm where ksbh=a.ksbh and nd='"+year+"')),a.kskmdm,a.cj";
			// ISNULL turns a missing score into an empty string, which is not in the list. Rows
			// without a score therefore stay, while '-1' and '-2' are left out.
			sql = sql + " from zs_ss_cscj a where 1=1 and a.kskmdm='"+subject+"' and ISNULL(a.cj,'')  not in('-1','-2')";
			if(examNumberBox.Text!="")
				sql = sql + " and a.ksbh='"+examNumberBox.Text.Replace("'","''")+"'";
			if(yearDropDown.SelectedValue!="")
				sql = sql + " and a.nd='"+year+"'";
			
			sql = sql + " order by a.ksbh ";
			
			DataSet ds = new Comm().GetList(sql);
		
			dgData.PageSize = pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number (default 1), while the DataGrid index is
			// 0-based, hence the minus one below. For example, a stored 3 shows rows 31 to 45 at
			// 15 per page.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageakmcjcx_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() +"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() +"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() +"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() +"</b></font>条记录";

			// The stored expression, such as "cj" or "cj desc", sorts the view. An empty string
			// keeps the query's ksbh order.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortakmcjcx_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageakmcjcx_ss"],"1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;

            // Statistics cover the subject and year and ignore the exam number filter. The average
            // is sum over count, e.g. 245 over 3 gives 81.67.
            sql = "select max(cj) zgf,min(cj) zdf,sum(cj) zgfs,count(cj) jgrs from zs_ss_cscj where nd='"+year+"' and kskmdm='"+subject+"' and cj not in('-1','-2')";
		    DataSet ds2 = new Comm().GetList(sql);
			maxScoreLabel.Text = "本科目最高分："+ds2.Tables[0].Rows[0]["zgf"].ToString();
			minScoreLabel.Text = "最低分："+ds2.Tables[0].Rows[0]["zdf"].ToString();
			if(ds2.Tables[0].Rows[0]["jgrs"].ToString()!="")
			{
				decimal pjf = new decimal(0);
				// With no qualifying score, SUM is NULL and reads as an empty string, so the label
				// shows only its caption.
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

			// A stored page past the end of a smaller result makes DataBind throw; the retry binds
			// the last page instead.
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

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//院系下拉框
			System.Web.UI.WebControls.DropDownList ddl_yx1 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("droSSYX1");
			if(ddl_yx1!=null)
			{
				ddl_yx1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl_yx1.DataTextField = "xsmc";
				ddl_yx1.DataValueField = "xsbh";
				ddl_yx1.DataBind();
			}
			ddl_yx1 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("droSSYX");
			if(ddl_yx1!=null)
			{
				ddl_yx1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl_yx1.DataTextField = "xsmc";
				ddl_yx1.DataValueField = "xsbh";
				ddl_yx1.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have an index of 0 or more, so header, footer and pager rows get no
			// hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lnkEdit = (LinkButton)e.Item.FindControl("LinkButton1");
			// Cancelling the confirm prompt stops the postback.
			if (lnkEdit != null)
				lnkEdit.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based index, which is stored plus one to match the
			// session's page number.
			Session["Pageakmcjcx_ss"] = e.NewPageIndex + 1;
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string selectedSubject = subjectDropDown.SelectedValue;
			// The subject list is rebuilt because the year may have changed. The old subject is
			// kept if the new year still offers it; otherwise the first item stays selected.
			Bindkskm();
			if(subjectDropDown.Items.FindByValue(selectedSubject)!=null)
				subjectDropDown.SelectedValue = selectedSubject;
			this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pageakmcjcx_ss"] = e.NewPageIndex;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the stored column again appends " desc" and a down arrow, while any other
			// click stores the plain expression with an up arrow. After "cj" then "cj desc", a
			// third click compares "cj desc" with "cj" and returns to ascending.
			if(Tools.IsNull(Session["Sortakmcjcx_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortakmcjcx_ss"]=Session["Sortakmcjcx_ss"]+" desc";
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
				Session["Sortakmcjcx_ss"]=e.SortExpression;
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
