/*
 * Shows candidates of the current term from zs_bbk, by college, in a paged, sortable grid, with an
 * in/not-in zs_fstzjk filter and a number-or-name search. The college list is bound once on first
 * load. Search, paging and sorting all rebuild the query in BiuldSQL and rebind through BindData.
 * Page and sort are held in session under Pageyxjkxx_bs and Sortyxjkxx_bs, keys separate from the
 * _ss ones, so each list keeps its own state.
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
	/// yxjkxx_bs 的摘要说明。
	/// </summary>
	public class yxjkxx_bs : System.Web.UI.Page
	{
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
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
			BindYx();
		}
		
		private void BindYx()
		{
			// A user tied to a college sees only matching rows and no blank entry. Everyone else
			// gets a leading empty item meaning all colleges.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			else
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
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
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageyxjkxx_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortyxjkxx_bs"],"").ToString();
			// The session stores a one-based page number, and subtracting one gives the grid's
			// zero-based index, so stored page 1 is index 0.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageyxjkxx_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A failed bind, as when the stored page lies past the end of a smaller result, is
				// retried on the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}
		
		private string BiuldSQL()
		{
			string strSql="select a.ksbh,a.xm,a.bkyxsm,a.ksfsm,a.bkzydm,b.yxmc,c.zymc,a.txdz,a.yzbm,";
			strSql+="a.lxdh,a.dzxx,a.yddh from zs_bbk a join zs_bs_yxsh b";
			// Rows are limited by the zs_bszsbmsz row with currentxq 1: rxjj must match that row,
			// and sqrq must fall between its wbksrq and wbjzrq. Each of those subqueries expects
			// exactly one such row. A null fsbj counts as 0, so only rows explicitly marked 1
			// appear.
			strSql+=" on a.bkyxsm=b.yxsh join zs_bs_zydm c on a.bkzydm=c.zydm and a.bkyxsm=c.yxsh where a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and isnull(fsbj,'0')='1'";
			if(this.CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and a.bkyxsm='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"'";

			if(this.rdoy.Checked)
				strSql+=" and a.ksbh in(select ksbh from zs_fstzjk)";
			else
				strSql+=" and a.ksbh not in(select ksbh from zs_fstzjk)";
			// The text matches either an exact ksbh or any part of the name, so 'Li' finds every
			// name containing it.
			if(ExamNumberTextBox.Text.Trim()!="")
				strSql=strSql+" and (a.ksbh='"+ExamNumberTextBox.Text.Replace("'","''")+"' or a.xm like '%"+ExamNumberTextBox.Text.Replace("'","''")+"%')";
			return strSql+" order by a.bkyxsm,a.bkzydm,a.ksbh";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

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
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			// The grid's own page event is zero-based, so one is added to keep the session value
			// one-based like the pager's.
			Session["Pageyxjkxx_bs"] = e.NewPageIndex + 1;
			this.BindData();
		}

		
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void pager_PageChanged(Object src, PageChangedEventArgs e) 
		{
			Session["Pageyxjkxx_bs"] = e.NewPageIndex;
			this.BindData();
		}
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{
			// Arrow images are cleared from all headers first, so only the column just sorted
			// shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the same column twice appends ' desc'. The next click sees 'col desc',
			// which no longer matches, and the sort resets to ascending.
			if (Tools.IsNull(Session["Sortyxjkxx_bs"],"").ToString() == e.SortExpression) 
			{
				Session["Sortyxjkxx_bs"]=Session["Sortyxjkxx_bs"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			} 
			else 
			{
				Session["Sortyxjkxx_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			this.BindData();
	 }

	}
}
