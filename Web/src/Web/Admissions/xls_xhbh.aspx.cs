/*
 * Lists the rows that p_scxjybk_ss_proc returns for a chosen year, college and exam number,
 * exports the same result to a DBF file, and runs p_xj_xhbp for the year after some checks. The
 * dropdowns are filled once, on the first request. The year list is filled before the college list
 * because the college query filters on the selected year. Every grid refresh goes through
 * BindData, which pages the full result 100 rows at a time. Both the grid's own pager and the
 * AspNetPager store a 1-based page number in Session["Page_scxjybk_ss"], and BindData reads it
 * back for both controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using System.Text ;


namespace Web.Admissions
{
	public class StudentNumberExportPage : System.Web.UI.Page
	{
		#region 变量定义
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		/// <summary>
		/// Image button that rebinds the grid with the current filters.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		/// <summary>
		/// Image button that starts number generation for the selected year.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.LinkButton ExportDataLinkButton;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList ZpDropDown;
		protected Wuqi.Webdiyer.AspNetPager pager;
		#endregion

		/// <summary>
		/// On postbacks the items and selections come back from view state, so rebinding here would
		/// reset the user's choice.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
				BindDrop();
		}

		#region 下拉框绑定

		private void BindDrop()
		{
			// BindNd must run first: after its DataBind the year list selects its first item,
			// which is the latest year, and BindYx reads that SelectedValue.
			BindNd();

			BindYx();
		}
		
		//年度
		private void BindNd()
		{
			System.Data.DataSet ds;
			Comm comm=new Comm();
			// UNION merges both year sources and drops duplicates. The result column takes the
			// name nd from the first select, and both the ORDER BY and the
			// DataTextField/DataValueField rely on that name.
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			
			ds=comm.GetList(strSql);

			YearDropDown.DataSource=ds.Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind() ;
		}

		//院校
		void BindYx()
		{
			//登录帐号属于院校时，仅绑定本院校信息
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// The session value is matched with LIKE after its single quotes are doubled.
				// Session["Zsgl_LoginUserYx"] must exist, since calling ToString on a missing
				// entry throws NullReferenceException.
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+
					"' and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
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

			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			{
				// Only unrestricted accounts get this placeholder, and BindData sends its empty
				// value as "%".
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			}
			
		}
		#endregion

		#region 数据绑定
		private void BindData()
		{
			// lnkToExcel_Click builds these parameters the same way, so an export receives exactly
			// the filters the grid shows.
			SqlParameter[] parameters = {
											new SqlParameter("@nd",SqlDbType.VarChar),
											new SqlParameter("@yxsh",SqlDbType.VarChar),
											new SqlParameter("@ksbh",SqlDbType.VarChar)
			};
			
			parameters[0].Value = YearDropDown.SelectedValue;

			// An empty college, which is the placeholder, or an empty exam number is passed to the
			// procedure as "%" rather than as an empty string.
			if(CollegeDropDown.SelectedValue!="")
				parameters[1].Value=CollegeDropDown.SelectedValue;
			else
				parameters[1].Value="%";

			if(ExamNumberTextBox.Text.Trim()!="")
				parameters[2].Value=ExamNumberTextBox.Text.Trim();
			else
				parameters[2].Value="%";

			Comm comm = new Comm();
			System.Data.DataSet ds = comm.ExecuteStored("p_scxjybk_ss_proc",parameters);
			// Grid and pager must share one page size, or the pager's page numbers would not match
			// the grid's pages.
			dgData.PageSize=100;
			pager.PageSize=100;


			pager.RecordCount = ds.Tables[0].Rows.Count;//设置AspNetPager控件的RecordCount属性，告诉它有多少数据

			//当需要换页时，我们需要知道当前页为哪页。这由PageChanged事件来触发，这个动作执行后，AspNetPager会将当前页码保存在控件的CurrentPageIndex属性里。
			pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Page_scxjybk_ss"],1).ToString());//Session["Page"]--当前页码，有效的页码一般为大于等于1。
			//当你刷新dgData数据之后，可将控件显示信息栏的提示信息均设置在AspNetPager的CustomInfoText属性里。
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// PageCount follows from the RecordCount and PageSize set above; for example, 250 rows
			// at 100 per page give 3 pages.
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// An empty sort string leaves the rows in the order the procedure returned them.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_scnlqk_ss"],"").ToString();

			// The session holds a 1-based page, while the DataGrid index is 0-based. Page 3
			// therefore becomes index 2, which shows rows 200 to 299.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_scxjybk_ss"],1).ToString())-1;

			dgData.DataSource=ds.Tables[0].DefaultView;

			try
			{
				// DataBind throws when the remembered index lies past the last page, for example
				// after a narrower query. The catch then moves to the last page and binds again:
				// with 250 rows and page 5 remembered, index 4 fails and the grid shows index 2.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

			// Items holds only the rows of the current page, so with 250 rows, page 3 counts 50.
			RecordCountLabel.Text="列表记录总数："+dgData.Items.Count.ToString();
			
		}
		#endregion

		#region dg相应函数
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

		}

		#region 分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is 0-based here, so 1 is added to store the same 1-based number the
			// pager uses.
			Session["Page_scxjybk_ss"] = e.NewPageIndex + 1; 
			BindData();
		}

		#endregion

		#endregion

		#region 自定义分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager's NewPageIndex is already 1-based, so it is stored unchanged.
			Session["Page_scxjybk_ss"] = e.NewPageIndex; 
			BindData();
		}
		#endregion

		#region 查询按钮事件
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The remembered page is kept; if the new result is shorter, BindData's catch falls
			// back to the last page.
			BindData();
		}
		#endregion

		#region 导出Excel
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Every export writes under this one name in ../dbf/, so the link opened afterwards is
			// always ../dbf/scxjybk.dbf.
			string FileName="scxjybk";
			SqlParameter[] parameters = {
											new SqlParameter("@nd",SqlDbType.VarChar),
											new SqlParameter("@yxsh",SqlDbType.VarChar),
											new SqlParameter("@ksbh",SqlDbType.VarChar)
										};

			SystemFramework.DbFileMapDataSet file = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),FileName,SystemFramework.DbFileMapDataSet.TableType.Dbf);

			//参数赋值
			parameters[0].Value = YearDropDown.SelectedValue;
			if(CollegeDropDown.SelectedValue!="")
				parameters[1].Value=CollegeDropDown.SelectedValue;
			else
				parameters[1].Value="%";

			if(ExamNumberTextBox.Text.Trim()!="")
				parameters[2].Value=ExamNumberTextBox.Text.Trim();
			else
				parameters[2].Value="%";

			Comm comm = new Comm();
			// The whole result is converted, not only the rows on the grid's current page.
			DataSet ds = comm.ExecuteStored("p_scxjybk_ss_proc",parameters);
			string loadPath="";

			if(file.Convert(ds)) {
				loadPath="../dbf/"+FileName+".dbf";
				// The written script opens the file in a new browser window.
				Response.Write("<script language=javascript>window.open('"+loadPath+"')</script>");
			}
			else {
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}
		}
		#endregion
		
		#region 生成学号事件
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string checklength;//学号总长度

			// ToString is called directly on each ExecuteScalar result, so neither lookup may come
			// back null. The prefix is read for xslbm '2', the same value that is later passed to
			// p_xj_xhbp as @xslb.
			string str_xhbpdmb_xhbm = new Comm().ExecuteScalar("select xhbm from gmis.dbo.dm_xhbpdmb where xslbm='2'").ToString();
			
			checklength=new Admissions5.Component.Comm().ExecuteScalar("select xhlen from gmis.dbo.syspara").ToString();

			// The empty test on checklength comes first, so int.Parse never sees an empty string.
			// For example, a 4-character prefix with xhlen 10 passes, while a 12-character prefix
			// stops here.
			if(checklength!="" && str_xhbpdmb_xhbm.Length > int.Parse(checklength))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"学号自定义前缀长度大于学号总长度,无法产生流水号,请核实！");
			else if(checklength=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"学号自定义总长度未维护,请在系统参数设置中维护！");
			else if(new Comm().ExecuteScalar(" select count(ksbh) from zs_ss_lqb where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and lqbj in ('1','2') and isnull(blbj,0)!='1' and yxsm not in (select xsbh from py_xs)").ToString()!="0")
			{
				// This query uses the same filter as the count, so the listed ksbh values are
				// exactly the counted rows; they are appended back to back with no separator.
				System.Data.DataSet ds_strSql=new Comm().GetList(" select ksbh from zs_ss_lqb where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and lqbj in ('1','2') and isnull(blbj,0)!='1' and yxsm not in (select xsbh from py_xs) ");
				string ks_lqb_yxsm="";
				
				for(int i=0;i<ds_strSql.Tables[0].Rows.Count;i++)
				{
					ks_lqb_yxsm+=ds_strSql.Tables[0].Rows[i][0].ToString();
				}

				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ks_lqb_yxsm+"考生院系编码有错误,请核实！");
			}
			else
			{
				SqlParameter[] parameters = {
												new SqlParameter("@nd",SqlDbType.VarChar),
												new SqlParameter("@xslb",SqlDbType.VarChar)
											};

				// @xslb is fixed to "2", matching the prefix lookup, and the grid is rebound
				// afterwards to show the result.
				parameters[0].Value = YearDropDown.SelectedValue;
				parameters[1].Value = "2";

				new Comm().ExecuteStored("p_xj_xhbp",parameters);
				BindData();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load and the control handlers
			// are attached before those events can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.Disposed += new System.EventHandler(this.dgData_Disposed);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Attached to dgData.Disposed; it does nothing.
		/// </summary>
		private void dgData_Disposed(object sender, System.EventArgs e)
		{}

	}
}
