/*
 * Lists zs_bbk records in a paged, sortable DataGrid. The list is filtered by three dropdowns and
 * two code text boxes. Page_Load fills the dropdowns once; BindData then builds the SQL from the
 * current filter values, runs it, and binds both the grid and the AspNetPager. Session carries
 * state across postbacks: Pagedyzkz_bs holds a 1-based page number, Sortdyzkz_bs holds the
 * DataView sort string, and zkz_bs holds the last query text. Every paging, sorting, search and
 * print handler updates Session first and then calls BindData, which rebuilds the list from
 * scratch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	/// <summary>
	/// ExamRegistrationList 的摘要说明。
	/// </summary>
	public class ExamRegistrationList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Dropdowns are filled only on first load, so postbacks do not reset the user's
			// selections; the event handlers call BindData themselves.
			if(!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote for use inside a quoted SQL literal, e.g. a'b becomes
			// a''b; null is returned unchanged.
			return value==null ? value : value.Replace("'","''");
		}
		private void Binddrop()
		{
			// BindZy reads drpyx.SelectedValue, so BindYx must run before it.
			BindYx();
			BindZy();
			drpksfs.DataSource=new Admissions5.Component.Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			drpksfs.DataTextField="dmmc";
			drpksfs.DataValueField="dm";		
			drpksfs.DataBind();
			drpksfs.Items.Insert(0,new ListItem("--请选择--",""));
		}


		private void BindYx()
		{		
			// A non-empty session value limits the list to rows matching it through LIKE and adds
			// no blank choice, so the first match is preselected. An empty value lists all rows
			// plus a blank option. The session entry must exist, because ToString is called on it
			// directly.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=(new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh")).Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";		
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=(new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh")).Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";		
				drpyx.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Uses drpyx's current selection. The blank first item makes this filter optional in
			// BindData.
			drpzy.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+SqlText(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";		
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// Subqueries look up ksrq and kssj for each of wgym, ywk1m and ywk2m by mapping the
			// code through zs_bs_kskm.dydm to a zs_bs_kssjsz row.
			string sql="select a.ksbh,a.userid bmh,a.xm,a.zjhm,ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
			sql+="a.txdz,a.wgymc,a.ywk1mc,a.ywk2mc,a.wgym,a.ywk1m,a.ywk2m,xxgzdw,";
			sql+="case when xbm='1' then '男' else '女' end xb,a.bkyxsmc,a.bkzymc,bkbdxm,";
			sql+="ksrq1=(select ksrq from zs_bs_kssjsz where dym=(select dydm from zs_bs_kskm where kskmdm=a.wgym)),";
			sql+="kssj1=(select kssj from zs_bs_kssjsz where dym=(select dydm from zs_bs_kskm where kskmdm=a.wgym)),";
			sql+="ksrq2=(select ksrq from zs_bs_kssjsz where dym=(select dydm from zs_bs_kskm where kskmdm=a.ywk1m)),";
			sql+="kssj2=(select kssj from zs_bs_kssjsz where dym=(select dydm from zs_bs_kskm where kskmdm=a.ywk1m)),";
			// For ywk2m, when its zs_bs_kskm.sjkm is null or '0', the values come from its own
			// dydm row; otherwise they come from the zs_bs_kssjsz row with dym '6'.
			sql+="case when isnull((select sjkm from zs_bs_kskm where kskmdm=a.ywk2m),'0')='0' then ";
			sql+=" (select ksrq from zs_bs_kssjsz where dym=(select dydm from zs_bs_kskm where kskmdm=a.ywk2m)) else ";
			sql+=" (select ksrq from zs_bs_kssjsz where dym='6') end ksrq3,";
			sql+="case when isnull((select sjkm from zs_bs_kskm where kskmdm=a.ywk2m),'0')='0' then ";
			sql+=" (select kssj from zs_bs_kssjsz where dym=(select dydm from zs_bs_kskm where kskmdm=a.ywk2m)) else ";
			sql+=" (select kssj from zs_bs_kssjsz where dym='6') end kssj3,";
			sql+="wgymc,ywk1mc,ywk2mc";
			// Only rows whose rxjj matches, and whose sqrq falls between wbksrq and wbjzrq, of the
			// zs_bszsbmsz row with currentxq='1' are listed.
			sql+="  from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			// Each filter is appended only when its control is non-empty, so a blank selection
			// widens the result.
			if(drpyx.SelectedValue!="")
				sql+=" and a.bkyxsm='"+SqlText(drpyx.SelectedValue)+"'";
			if(drpzy.SelectedValue!="")
				sql+=" and a.bkzydm='"+SqlText(drpzy.SelectedValue)+"'";
			if(drpksfs.SelectedValue!="")
				sql+=" and a.ksfsm='"+SqlText(drpksfs.SelectedValue)+"'";
			// When both bounds are given, they must parse as long and the first must not exceed
			// the second; e.g. 100 and 20 is rejected. Either failure shows a message and returns
			// without rebinding, which leaves the grid as it was.
			if(txtksdm.Text!="" && txtjsdm.Text!="")
			{
				try
				{
					if(long.Parse(txtksdm.Text)>long.Parse(txtjsdm.Text))
					{
						PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
						return; 
					}
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请输入正确的考生编号!");return; 
				}

			}
			if(txtksdm.Text!="")
				sql+=" and a.ksbh>='"+SqlText(txtksdm.Text)+"'";
			if(txtjsdm.Text!="")
				sql+=" and a.ksbh<='"+SqlText(txtjsdm.Text)+"'";
			sql+="   order by a.ksbh ";
			// The final query text is kept in session. linkPrint_Click calls BindData just before
			// registering the print script, so this value reflects the current filters.
			Session["zkz_bs"]=sql;
			DataSet ds=new Admissions5.Component.Comm().GetList(sql);
			dgData.PageSize=15;
			pager.PageSize=15;
			// PageCount follows from RecordCount and PageSize; e.g. 40 rows at 15 per page give 3
			// pages, and a stored page of 3 shows rows 31 to 40.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyzkz_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The sort string is set by dgData_SortCommand; an empty string keeps the query's
			// order by ksbh.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyzkz_bs"],"").ToString();
			// DataGrid page indexes are 0-based while the session value is 1-based, hence the
			// minus one.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyzkz_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for example when a narrower search leaves the stored page
				// beyond the new last page, the grid retries on its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and control handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// The confirmation prompt is attached only when the row contains a control named
			// LinkButton1.
			LinkButton bDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if (bDel!=null)
				bDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')" );        
		}

		#region 分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid's NewPageIndex is 0-based, so one is added to store the 1-based page shared
			// with the pager.
			Session["Pagedyzkz_bs"] = e.NewPageIndex + 1;
			BindData();
		}
		#endregion

		#region 查询
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
			BindData();
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored as-is, matching the 1-based value that BindData assigns to
			// pager.CurrentPageIndex.
			Session["Pagedyzkz_bs"] = e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 字段排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are first stripped from every header so that only the clicked column
			// shows one.
			for(int m=0;m<dgData.Columns.Count;m++)
				dgData.Columns[m].HeaderText=dgData.Columns[m].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the column currently sorted ascending switches it to descending. The stored
			// value then ends in " desc", so the next click no longer matches and returns to
			// ascending; e.g. xm, then xm desc, then xm again.
			if (Tools.IsNull(Session["Sortdyzkz_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortdyzkz_bs"]=Session["Sortdyzkz_bs"]+" desc";
				for (int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdyzkz_bs"]=e.SortExpression;
				for (int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		#endregion

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			BindData();
			// BindData runs first so Session["zkz_bs"] holds the query for the current filters
			// before the window.open script is registered.
			this.RegisterStartupScript("1","<script language=javascript>window.open('dyzkz_bs_print.aspx')</script>");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding drpzy reselects its blank first item, so BindData then filters by drpyx
			// only.
			BindZy();
			BindData();
		}
		

	}
}
