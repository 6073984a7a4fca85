/*
 * Lists distinct kskmdm codes from zs_bs_kmcj with kskmmc, a derived dydm, mtyx and yxmc in a
 * paged, sortable grid that can be narrowed to one yxsh. BuildSQL builds the query from drpyx.
 * BindData runs it, stores its text in Session["kmqd_bs_sql"], and binds the grid and the pager
 * using the page and sort kept under Pageyxkmqk_bs and Sortyxkmqk_bs. The event handlers only
 * change those inputs and then call BindData. lnkToExcel_Click exports the same query as a dBase
 * III file. cmdPint_Click rebinds, stores a title in Session["kmqd_zsnd"] and opens
 * dyyxkskmqk_bs_print.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Web.Security;

namespace Web.Admissions2
{
	/// <summary>
	/// yxkskmqk_bs 的摘要说明。
	/// </summary>
	public class yxkskmqk_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		/// <summary>
		/// The yxsh list is filled before BindData because BuildSQL reads drpyx.SelectedValue.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				//初始化下拉列表
				BindDrop();
				BindData();
			}

		}

		#region 初始化下拉列表
		private void BindDrop()
		{
			//初始化下拉列表
			BindYx();
		}
		/// <summary>
		/// When Session["Zsgl_LoginUserYx"] is non-empty, only the matching rows are listed and no
		/// placeholder is added, so the first match is selected and the grid is filtered from the
		/// start. Otherwise every row is listed behind an empty-valued placeholder, which BuildSQL
		/// treats as no filter.
		/// </summary>
		private void BindYx()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{ 
				// The session value is used as a LIKE pattern with its quotes doubled, so any % or
				// _ in it acts as a wildcard.
				drpyx.DataSource =new  Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+ Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") +"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource =new  Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}		
                if(Session["Zsgl_LoginUserYx"].ToString()=="")   
  				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
			

		#endregion

		#region 加载数据
		private void BindData()
		{

			DataSet Ds1=new Comm().GetList(BuildSQL());

			// BuildSQL is called a second time here and gives the same text, which is kept in
			// session.
			Session["kmqd_bs_sql"]=BuildSQL();

			//设置每页行数
			dgData.PageSize=15;
			pager.PageSize=15;
			//设置总记录数
			pager.RecordCount=Ds1.Tables[0].Rows.Count;
			// Pages are stored 1-based, as the pager uses them. The grid index below subtracts 1,
			// so a stored 2 selects grid page 1.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageyxkmqk_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			//绑定数据
			Ds1.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortyxkmqk_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageyxkmqk_bs"],"1").ToString())-1;
			dgData.DataSource=Ds1.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page lies past the last page of the current result, binding throws
				// and the grid is rebound on its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}		

		}
		#endregion

		#region 构造查询sql
		private string BuildSQL()
		{
		  //缓存查询动态sql
		  string sql=" ";
		  // dydm comes from the first character of kskmdm. A 1 gives '1', a 2 or 4 gives '2', and
		  // a 3, 5, 6, 7 or 8 gives '3'. For example, kskmdm 401 gives '2'. Any other first
		  // character matches no WHEN, and with no ELSE the result is NULL.
		  sql +="select distinct a.kskmdm,b.kskmmc,case when left(a.kskmdm,1)='1' then '1' " ;
          sql +=" when left(a.kskmdm,1)='2' then '2' when left(a.kskmdm,1)='4' then '2' when";
		  sql +=" left(a.kskmdm,1)='5' then '3' when left(a.kskmdm,1)='6' then '3' when";
          sql +=" left(a.kskmdm,1)='7' then '3' when left(a.kskmdm,1)='8' then '3' when left(a.kskmdm,1)='3' then '3' end dydm,";
		  // mtyx becomes the xsmc of the py_xs row whose xsbh equals b.mtyx. The joins keep only
		  // zs_bs_kmcj rows whose kskmdm and yxsh exist in zs_bs_kskm and zs_bs_yxsh.
		  sql +="mtyx=(select xsmc from py_xs where xsbh=b.mtyx),c.yxmc from zs_bs_kmcj a,zs_bs_kskm b,zs_bs_yxsh c";
		  sql +=" where a.kskmdm=b.kskmdm and a.yxsh=c.yxsh";
		  //如果下拉列表选择了院系，加上院系的过滤条件
		  if (drpyx.SelectedValue!="")
		  {
		   // An empty selection, from the placeholder, adds no yxsh filter.
		   sql=sql + " and a.yxsh='"+ drpyx.SelectedValue.Replace("'", "''") +"'";
		  }
          sql += " order by a.kskmdm";
		  return sql;
		}

		#endregion


		/// <summary>
		/// Only data rows have ItemIndex 0 or more, so the header and footer get no hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//给DataGrid添加鼠标移动效果
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

	
		}

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the handlers, including Page_Load, are
		/// attached before the Load stage.
		/// </summary>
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The grid's NewPageIndex is zero-based, so 1 is added to keep the session value 1-based.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//修改dg事件－－改变当前页
			Session["Pageyxkmqk_bs"]=e.NewPageIndex+1;

			BindData();
		}

		/// <summary>
		/// The script sends the browser to this page's own path as a fresh GET request, so
		/// Page_Load rebuilds the list and the grid. The page and sort values in session are kept.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			//重载当前页面
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath +"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//查询
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//切换院系时触发
			//重载DataGrid
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The pager's NewPageIndex is already 1-based and is stored as it is.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//修改pager控件事件－－改变当前页
			Session["Pageyxkmqk_bs"]=e.NewPageIndex;

			BindData();
		}

		/// <summary>
		/// Clicking the current sort column appends " desc". Any other stored value, including "col
		/// desc", is replaced by the plain expression, so clicks on col alternate ascending and
		/// descending. The arrow images are cleared from all headers first, then one arrow is added
		/// to the clicked column.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//修改dg事件－－改变排序
			//去除dg表头原有的排序标志
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			//Session[sortstring]不为空，检查排序键值是否所点击表头的字段，
			//如果不是,设置排序字段为所点击字段，
			//否则，判断是升序还是降序
			if(Tools.IsNull(Session["Sortyxkmqk_bs"],"").ToString()==e.SortExpression)
			{
				//设置排序字段Session["Sortyxkmqk_bs"]
				Session["Sortyxkmqk_bs"]=Session["Sortyxkmqk_bs"] + " desc";
				//设置升降序标志
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText  + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				//设置排序字段Session["Sortyxkmqk_bs"]
				Session["Sortyxkmqk_bs"]=e.SortExpression;
				//设置升降序标志
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText  + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			

			BindData();

	
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//重新加载院系
			BindYx();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Exports every row of the current BuildSQL query, not just the grid page on screen, to
		/// ../dbf/kskmqd.dbf and opens that file in a new window. If the conversion fails, only a
		/// message is shown.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
            string excelfilename = "kskmqd";
            //定义DBF类
            SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), excelfilename, SystemFramework.DbFileMapDataSet.TableType.dBase3);
            System.Data.DataSet TestdataSet = new Comm().GetList(BuildSQL());
            string FilePath = "";
            //转成dbf文件
            if (dbMap.Convert(TestdataSet))
            {
                //转换为dbf成功
                FilePath = "../dbf/" + excelfilename + ".dbf";
                Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
       }

		/// <summary>
		/// BindData runs first, so Session["kmqd_bs_sql"] holds the query for the current drpyx
		/// choice before the print window opens.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
            //查询统计信息
            BindData();

            string strnd = new Comm().ExecuteScalar("select zsnd from zs_dwxx");
			// The title joins zs_dwxx.zsnd with the chosen item's text. When no yxsh is selected,
			// a wording for all yxsh is used instead.
			if(drpyx.SelectedValue!="")
			Session["kmqd_zsnd"]=strnd + "年" + drpyx.SelectedItem.Text.Trim() + "使用自命题科目清单";
			else
			Session["kmqd_zsnd"]=strnd + "年各院系使用自命题科目清单";

			//打开打印页面
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyyxkskmqk_bs_print.aspx')</script>");


		}
	  
	}
}
