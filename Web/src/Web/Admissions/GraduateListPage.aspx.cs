/*
 * Lists admitted records from zs_ss_lqb in a paged, sortable grid, filtered by year, college,
 * major, admission type and exam-number fields, and prepares a print run for
 * dyxsbxb_ss_print.aspx. On first load the dropdowns bind in the order year, college, major,
 * because each query reads the selection made by the one before; after that BindData runs.
 * BindData is the single place that builds the query, and every search, paging, sort or print
 * event calls it again. The page shares state with itself and with the print page through Session:
 * the query text, the one-based page number, the sort expression, and the year and date used for
 * printing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class GraduateListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected System.Web.UI.WebControls.TextBox ExamNumberFromBox;
		protected System.Web.UI.WebControls.TextBox ExamNumberToBox;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList AdmissionTypeList;

		protected string sFileName;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ReceiptDateEdit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}

		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
			// becomes a''b; null is returned unchanged.
			return value==null?value:value.Replace("'","''");
		}

		/// <summary>
		/// Order matters: BindNd leaves the first year selected, BindYx filters colleges by that
		/// year, and BindZy filters majors by the college that BindYx leaves selected.
		/// </summary>
		private void Binddrop()
		{
			BindNd();
			BindYx();
			BindZy();

			//录取类别
			AdmissionTypeList.DataSource=new Admissions5.Component.Comm().GetList("select lqlbm,lqlbmc from dm_lqlb order by lqlbm");
			AdmissionTypeList.DataTextField="lqlbmc";
			AdmissionTypeList.DataValueField="lqlbm";
			AdmissionTypeList.DataBind();
			AdmissionTypeList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindNd()
		{
			//年度
			YearList.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();
		}
		private void BindYx()
		{
			// A non-empty session value limits colleges to codes matching it with LIKE; only the
			// unrestricted case gets the blank item, so a restricted user always has a college
			// selected.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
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

			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			//专业
			MajorList.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearList.SelectedValue)+"' and yxsh='"+SqlText(CollegeList.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// The column aliases here (xm, zzmm, ksbh, yxmc, xxgzdw, yjdz, yzbm, lxfs, yxmc1) are
			// read by name on the print page, so renaming one breaks printing.
			string strSql="select a.ksbh,a.xm,";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="case when a.xbm='1' then '男' else '女' end xb,";
			strSql+="yxsm+' '+(select xsmc from py_xs where xsbh=a.yxsm) yxmc,";
			strSql+="zymc=(select mc from py_zy where zydm=a.zydm),";
			strSql+="lqlb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),";
			strSql+="a.xxgzdw,";
			strSql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strSql+="lqzy=(select mc from py_zy where zydm=a.zydm),";
			strSql+="a.lxdh,a.dzxx,a.dxwpdw,";
			strSql+="yjdz=(select yjdz from zs_ss_yxsh where yxsh=a.yxsm),";
			strSql+="yzbm=(select ltrim(rtrim(yzbm)) from zs_ss_yxsh where yxsh=a.yxsm),";
			strSql+="lxfs=(select lxfs from zs_ss_yxsh where yxsh=a.yxsm),";
			strSql+="zsfzf=(select zsfzr from zs_ss_yxsh where yxsh=a.yxsm),";
			strSql+="a.xxgzdw,";
			//得到学院名称
			strSql+="(select xsmc from py_xs where xsbh=a.yxsm) as yxmc1 ";
			// The fixed condition's codes stay as written; each filter below adds an AND clause
			// only when its control is non-empty.
			strSql+="from zs_ss_lqb a where (a.kslym in('5','6') or a.lqlbm in('12','23')) and lqbj='1'";

			//学院
			if(CollegeList.SelectedValue!="")
				strSql+=" and a.yxsm='"+SqlText(CollegeList.SelectedValue)+"'";
			//专业
			if(MajorList.SelectedValue!="")
				strSql+=" and a.zydm='"+SqlText(MajorList.SelectedValue)+"'";


			//录取类别
			if(AdmissionTypeList.SelectedValue!="")
				strSql+=" and a.lqlbm='"+SqlText(AdmissionTypeList.SelectedValue)+"'";

			//考生编号
			if(ExamNumberBox.Text!="")
				strSql+=" and a.ksbh='"+SqlText(ExamNumberBox.Text)+"'";

			// The From and To boxes give inclusive bounds, and either one may be left blank.
			if(ExamNumberFromBox.Text!="")
				strSql+=" and a.ksbh>='"+SqlText(ExamNumberFromBox.Text)+"'";

			if(ExamNumberToBox.Text!="")
				strSql+=" and a.ksbh<='"+SqlText(ExamNumberToBox.Text)+"'";


			//按年度查询
			if(YearList.SelectedValue!="")
				strSql+=" and a.nd='"+SqlText(YearList.SelectedValue)+"'";


			strSql+="  order by a.ksfsm,a.yxsm,a.zydm,a.ksbh";
		
			//导出时读取信息
			Session["sprs"]=strSql;


			DataSet ds=new Admissions5.Component.Comm().GetList(strSql);


			
			// The grid pages over the whole result set itself, so its page size must equal the
			// pager's; otherwise the two would show different pages.
			this.dgData.PageSize=10;
            
			//自定义分页			
			pager.PageSize=10;
			pager.RecordCount=int.Parse(ds.Tables[0].Rows.Count.ToString());
            // The session holds a one-based page number and defaults to 1 when unset.
            pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedysybx_ss"],"1").ToString());
			//2004-12-01 修改支持显示信息及页码文字本地化
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// An empty sort string leaves the rows in the query's own order.
			ds.Tables[0].DefaultView.Sort= Tools.IsNull(Session["Sortdysybx_ss"],"").ToString();
			// The grid counts pages from zero, so session page 3 becomes grid index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedysybx_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A narrower search can leave the stored page out of range, e.g. page 5 with only 12
			// rows (2 pages); DataBind then throws and the grid falls back to its last page.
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
			YearList.SelectedIndexChanged += new System.EventHandler(YearList_SelectedIndexChanged);
			CollegeList.SelectedIndexChanged += new System.EventHandler(CollegeList_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data rows get the hover colour; header and footer items have an ItemIndex of
			// -1.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//删除
			LinkButton lbtDel;
			lbtDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lbtDel!=null) lbtDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index is zero-based, so it is stored plus one to match the pager's
			// numbering.
			Session["Pagedysybx_ss"]=e.NewPageIndex+1;
			BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The search keeps the stored page and sort; if the page no longer exists, BindData
			// falls back to the last page.
			BindData();	
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already one-based, so it is stored as is.
			Session["Pagedysybx_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// Strips the arrow images from every header first, so only the column just clicked
				// shows one.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}

		
			// The first click on a column sorts ascending and a second click on it sorts
			// descending; a third click compares the expression against the stored "expr desc",
			// finds no match and returns to ascending.
			if(Tools.IsNull(Session["Sortdysybx_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortdysybx_ss"]=e.SortExpression+" desc";
				//绑定方向箭头
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}

			}
			else
			{
				Session["Sortdysybx_ss"]=e.SortExpression;
				//绑定方向箭头
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}

			}
	
			BindData();
		}


		//打印复印件
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The print page parses this date, so printing stops here when it is blank.
			if(ReceiptDateEdit.Text=="")
			{
				PageCtrl.ShowMessage(this,"调档日期不能为空！");
				return;
			}

			
			// Rebinding refreshes Session["sprs"] so the print window runs the query for the
			// filters shown now.
			BindData();
			Session["dyxsbxb_zsnd"]=YearList.SelectedValue;
			Session["ddrq"]=ReceiptDateEdit.Text;

			//打印
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyxsbxb_ss_print.aspx')</script>");
		}

		/// <summary>
		/// Colleges are rebound before majors because majors depend on the new college selection;
		/// the grid itself is not refreshed until the next search.
		/// </summary>
		private void YearList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void CollegeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();		
		}

	}
}
