/*
 * Lists admitted examinees in a paged, sortable grid after a login check, filtered by year,
 * college, major, admission type and an exam number range. The year list feeds the college list,
 * which feeds the major list, and BindData reads all of them. BindData runs on first load, on
 * search, on college or major change, on sort and on page change. The Session keys "tzswff_ss"
 * (one-based page number) and "SortTzs" (DataView sort expression) keep paging and sorting across
 * postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Admissions
{
	public class AdmissionNoticePage : System.Web.UI.Page
	{
		protected DropDownList YearDropDown;
		protected DropDownList CollegeDropDown;
		protected DropDownList MajorDropDown;
		protected DropDownList AdmissionTypeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNoFromBox;
		protected System.Web.UI.WebControls.TextBox ExamNoToBox;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// The same session value is read again in BindYx, which calls ToString on it.
			if(Session["Zsgl_LoginUserYx"]==null)
				Response.Redirect("../Loging.aspx");
			if(!Page.IsPostBack) 
			{
				// Lists are bound before BindData because BindData builds its filter from their
				// selected values.
				Binddrop();
				BindData();
			}
		}

		private void Binddrop()
		{
			// Order matters: BindYx filters by the year's SelectedValue and BindZy by the
			// college's. With no placeholder, the year list selects its first row, the latest year
			// given "order by nd desc".
			BindNd();
			BindYx();
			BindZy();
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			AdmissionTypeDropDown.DataSource=comm.GetList("select lqlbm,lqlbmc from dm_lqlb  order by lqlbm");
			AdmissionTypeDropDown.DataTextField="lqlbmc";
			AdmissionTypeDropDown.DataValueField="lqlbm";
			AdmissionTypeDropDown.DataBind();
			AdmissionTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindNd()
		{
			YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}

		private void BindYx()
		{
			// A non-empty session value limits the colleges through LIKE and adds no placeholder,
			// so the first matching college stays selected and BindData always filters by it.
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			if (Session["Zsgl_LoginUserYx"].ToString() == "")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			
			// The query filters by the selected college, so it must run after BindYx; the
			// placeholder is inserted after DataBind so it sits above the bound rows.
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
				
		}

		private void BindData()
		{
			string strSql;
			strSql="select xh=(select xh from zs_ss_xjybk where ksbh=a.ksbh and nd=a.nd),a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),case a.xbm when '1' then '男' else '女' end xb,";            
			strSql+="yxmc=(select  top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select  top 1 mc from py_zy where zydm=a.zydm),ksly=(select ksly from dm_ksly where kslym=a.kslym),a.kslym,";           
			strSql+="lqlb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),a.txdz,jxj=(select lbmc from zs_dm_jxjlb where lbdm=a.jxjlb),a.jxjlb,a.lqlbm, isnull(a.xysbj,0) xysbj,";
            // ksbh1 is the sort key. When ksfsm is '22' it is '1' plus the last four characters of
            // ksbh, otherwise the last five: ksbh "12345678" gives "15678" or "45678".
            strSql+="a.xxgzdw,case when a.ksfsm='22' then '1'+right(a.ksbh,4) else right(a.ksbh,5) end ksbh1 from zs_ss_lqb a  where  a.lqbj='1' ";
			strSql+=" and( a.ksbh in (select a.ksbh from zs_ss_lqb a left join zs_sbm b on a.ksbh=b.ksbh and a.nd=b.nd  where a.lqbj='1' and a.kslym not in ('5','6') and isnull(b.ddbj,0)='1'and isnull(b.dabj,0)='0')";
			strSql+=" or a.ksbh in (select a.ksbh from zs_ss_lqb a where isnull(a.xysbj,0)='0'and a.lqlbm in ('23','24','12')))";
			if(CollegeDropDown.SelectedValue !="")
				strSql+=" and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue !="")
				strSql+=" and a.zydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			if(AdmissionTypeDropDown.SelectedValue !="")
				strSql+=" and a.lqlbm='"+AdmissionTypeDropDown.SelectedValue.Replace("'","''")+"'";
			// The range is checked only when both bounds are filled. A value that does not parse
			// as Int64, or a start above the end, shows a message and returns before the query
			// runs, so the grid keeps its previous content.
			if(ExamNoFromBox.Text!="" && ExamNoToBox.Text!="")
			{
				try
				{
					if (Int64.Parse(ExamNoFromBox.Text) > Int64.Parse(ExamNoToBox.Text))
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
						return;
					}
				}
				catch
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
					return;
				}
			}
			// A single bound is applied on its own without the numeric check.
			if(ExamNoFromBox.Text!="")
				strSql+=" and a.ksbh>='"+ExamNoFromBox.Text.Replace("'","''")+"'";
			if(ExamNoToBox.Text!="")
				strSql+=" and a.ksbh<='"+ExamNoToBox.Text.Replace("'","''")+"'";
			if(YearDropDown.SelectedValue!="")
				strSql+=" and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'";
			strSql+=" order by a.yxsm,a.zydm,a.ksfsm,a.ksbh1 ";
			DataSet ds=new Admissions5.Component.Comm().GetList(strSql);
			Session["xysds"]=ds;
			//分页设置
			dgData.PageSize=10;
			pager.PageSize=10;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The stored page number is one-based and defaults to 1. The DataGrid index below
			// subtracts 1: page 3 gives index 2.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["tzswff_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			//排序设置
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["SortTzs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["tzswff_ss"],"1").ToString())-1; 
			dgData.DataSource= ds.Tables[0].DefaultView;
			try
			{
				// When the stored page lies past the end, for example page 5 after a search
				// returns 25 rows (3 pages), DataBind throws on the invalid index. The retry then
				// binds the last page, index 2.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1; 
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标滑过样式设定
			if (e.Item.ItemIndex >=0)   
			{
			    e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid page index is zero-based, so it is stored plus one to match the
			// one-based session value.
			Session["tzswff_ss"] = e.NewPageIndex + 1;
			BindData();		
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			 BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as it comes, because BindData treats the session value
			// as the pager's own one-based index.
			Session["tzswff_ss"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//清空所有字段排序方式
			for (int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the same column twice appends " desc". A third click compares "xm desc"
			// with "xm", finds no match and returns to ascending. Arrows are stripped from every
			// header first, so only the clicked column shows one.
			if (Admissions5.SystemFramework.Tools.IsNull(Session["SortTzs"],"").ToString()==e.SortExpression)
			{
				Session["SortTzs"] = Session["SortTzs"] + " desc";
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression) { dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>"; break; }
			}
			else
			{
				Session["SortTzs"] = e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression) { dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>"; break; }
			}
			BindData();
		
		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// A year change rebinds the college and major lists but not the grid.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		/// <summary>
		/// The majors are rebound first so BindData reads the new major selection, the placeholder,
		/// rather than a major from the old college.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			this.BindData();
		}
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	}
}
