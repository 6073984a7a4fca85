/*
 * Lists admitted candidates for the current admissions term in a paged, sortable grid, and saves
 * the exact query so a separate print page can run it again. On the first request Page_Load fills
 * the college, major and exam-type filters, then BindData builds and runs the query. Every search,
 * filter change, page change, sort and print click calls BindData again. Paging, sorting and the
 * query live in the session: one key holds the 1-based page number, one holds the DataView sort
 * expression, and one holds the finished SQL that dylqtzs_bs_print reads. BindYx must run before
 * BindZy, because the major list is filtered by the selected college.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;


	public class AdmissionRosterPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.CheckBox Chktxdz;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjsrq;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected string sFileName;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Filters and grid are bound only on the first request; on postbacks the controls keep
			// their view state, and the event handlers call BindData themselves.
			if (!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}
		private void Binddrop()
		{
			BindYx();
			BindZy();


			// The first item has an empty value, and BindData adds no exam-type condition when
			// that item is selected.
			drpksfs.DataSource = new Comm().GetList("select * from dm_ksfs_bs") ;
			drpksfs.DataTextField ="dmmc";
			drpksfs.DataValueField ="dm";
			drpksfs.DataBind();
			drpksfs.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindYx()
		{
			// When the user's session carries a college code, the list holds only colleges
			// matching it through LIKE and gets no blank item, so that user cannot pick "all
			// colleges". Otherwise every college is listed below a blank entry.
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+ Session["Zsgl_LoginUserYx"].ToString() +"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}

			if (Session["Zsgl_LoginUserYx"].ToString() =="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Majors depend on drpyx.SelectedValue, so this must run after BindYx or after a
			// college change.
			drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='" + drpyx.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField ="zymc";
			drpzy.DataValueField ="zydm";
			drpzy.DataBind();

			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// Selects admitted rows (lqbj='1') joined to the registration table and fetches
			// display names through scalar subqueries. Rows must match the settings row flagged
			// currentxq='1': the same rxjj, and an sqrq between its wbksrq and wbjzrq.
			string strSql = "select xh=(select xh from zs_bs_xjybk where ksbh=a.ksbh),a.ksbh,b.xm,";
			strSql += "ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),case b.xbm when '1' then '男' else '女' end xb,";
			strSql += "yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),zymc=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),";
			strSql += "lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),b.txdz,a.lqlbm,";
			strSql += "lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			strSql += "b.xxgzdw,b.dxwpdw from zs_bs_lqb a left join zs_bbk b on a.ksbh=b.ksbh where 1=1 and a.lqbj='1'";
			strSql += " and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') "; 
			strSql += " and (select wbjzrq from zs_bszsbmsz where currentxq='1')";

			// A blank filter adds no condition; quotes are doubled before a value is placed inside
			// a SQL literal.
			if (drpyx.SelectedValue != "")
				strSql += " and a.yxsm='" + drpyx.SelectedValue.Replace("'", "''") + "'";
			if (drpzy.SelectedValue != "")
				strSql += " and a.zydm='" + drpzy.SelectedValue.Replace("'", "''") + "'";
			if (drpksfs.SelectedValue != "")
				strSql += " and b.ksfsm='" + drpksfs.SelectedValue.Replace("'", "''") + "'";

			// The range check runs only when both bounds are filled. For example, start 120 with
			// end 100 shows a message and returns without rebinding. Text that long.Parse rejects
			// also returns early.
			if(txtksdm.Text!="" && txtjsdm.Text!="")
			{
				try
				{
					if(long.Parse(txtksdm.Text)>long.Parse(txtjsdm.Text))
					{
						PageCtrl.ShowMessage(this, "开始编号不能大于结束编号！");
						return;
					}
				}
				catch
				{
					PageCtrl.ShowMessage(this, "请输入正确的考生编号!");
					return;
				}
			}
			// Either bound may be given alone; each one adds its own comparison on ksbh.
			if (txtksdm.Text != "")
			{
				strSql += " and a.ksbh>='"+ txtksdm.Text.Replace("'", "''") +"'";
			}
			if (txtjsdm.Text != "")
			{
				strSql += " and a.ksbh<='"+ txtjsdm.Text.Replace("'", "''") +"'";
			}
			strSql+=" order by a.yxsm,a.zydm,a.ksbh ";
			// The print page runs this exact text, so it must stay a complete query including
			// ORDER BY; every bind overwrites it.
			Session["lqtzrs_bs"]= strSql;
			DataSet ds= new Comm().GetList(strSql);

			dgData.PageSize=10;
			pager.PageSize=10;
			// Pager and grid both use 10 rows per page; for example, 23 rows give the pager 3
			// pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;

			// The session page number is 1-based and defaults to 1; the grid index below subtracts
			// 1 from the same value.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedylqtzs_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
    
			// The stored sort is applied to the DataView on top of the ORDER BY, so a header click
			// reorders rows without changing the saved SQL.
			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["Sortdylqtzs_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedylqtzs_bs"],"1").ToString())-1;
			dgData.DataSource =ds.Tables[0].DefaultView;
			// If the stored page is past the end, DataBind throws and the grid falls back to its
			// last page. For example, page 3 fails after a filter leaves 12 rows. The session
			// value is left unchanged.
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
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
			// Header and footer items have negative indexes, so only data rows get the hover
			// colors.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");           
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are 0-based, so 1 is added to match the 1-based session value.
			Session["Pagedylqtzs_bs"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored unchanged, in the same 1-based form that BindData reads.
			Session["Pagedylqtzs_bs"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images from an earlier sort are removed first, so at most one header shows an
			// arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the same column again stores the expression plus " desc" and shows a down
			// arrow. A different column, or one already descending, stores the bare expression for
			// ascending order and shows an up arrow.
			if(Tools.IsNull(Session["Sortdylqtzs_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortdylqtzs_bs"]=Session["Sortdylqtzs_bs"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break ;
					}
			}
			else
			{
				Session["Sortdylqtzs_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break ;
					}
			}
			BindData();
		}


		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Rebinding first refreshes the saved query from the current filters; the startup
			// script then opens the print page, which reads that query from the session.
			BindData();
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dylqtzs_bs_print.aspx')</script>" );
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
