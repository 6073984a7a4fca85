/*
 * Serves an ASP.NET page that lists applicants whose sqshzt is '5' and lqbj is '1', filtered by
 * year, department, major, origin and a search text, and lets staff set a per-applicant jshdybj
 * flag and open print pages. BindDrop fills the year, department and major lists in that order,
 * since each list's query reads the selection of the one before it. BuildSQL turns the current
 * filters into one query, and BindData runs it and pages the grid. Session keys "Pagsqxxjshdy_ss"
 * (1-based page) and "Sortsqxxjshdy_ss" (sort expression) carry paging and sorting across
 * postbacks. Every handler that changes filters, page, sort or edit state ends by calling
 * BindData.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace Web.Tmsgl
{
	/// <summary>
	/// dytmsjsh 的摘要说明。
	/// </summary>
	public class dytmsjsh : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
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
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Year list; BindYx, BindZy and the print pages (through Session["zsnd"]) all read its
		/// selected value.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpdyList;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton btnbjqb;
		/// <summary>
		/// Origin filter read by BuildSQL: "2" means no filter, "1" keeps only byyx values listed
		/// in zs_dwxx, and any other value keeps only those not listed.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpksly;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;

		#region 页面加载
		/// <summary>
		/// Binding happens only on the first request; on postbacks the lists and grid come from
		/// view state until an event handler calls BindData again.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}
		#endregion
		
		#region 绑定下拉控件
		/// <summary>
		/// Order matters: the department query filters on the chosen year, and the major query
		/// filters on both year and department.
		/// </summary>
		private void BindDrop()
		{
			this.BindNd();
			this.BindYx();
			this.BindZy();
		}
		/// <summary>
		/// 绑定年度
		/// </summary>
		private void BindNd()
		{            
            
			// The UNION merges years from both tables without duplicates, and the descending sort
			// puts the newest year first, so after DataBind it is the default selection.
			string strSql = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			DataSet objNd = new Admissions5.Component.Comm().GetList(strSql);
			this.drpnd.DataSource = objNd.Tables[0].DefaultView;
			this.drpnd.DataTextField = "nd";
			this.drpnd.DataValueField = "nd";
			this.drpnd.DataBind();
		}
		/// <summary>
		/// 绑定院系
		/// </summary>
		private void BindYx()
		{
			//绑定查询条件中的院系
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				// A user with a non-empty Session["Zsgl_LoginUserYx"] sees only departments
				// matching that value through LIKE. The session key must exist, because ToString
				// is called on it directly.
				this.drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + this.drpnd.SelectedValue.Replace("'","''") + "' order by yxsh").Tables[0].DefaultView;
				this.drpyx.DataTextField = "yxmc";
				this.drpyx.DataValueField = "yxsh";
				this.drpyx.DataBind();
			}
			else
			{
				this.drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + this.drpnd.SelectedValue.Replace("'","''") + "' order by yxsh").Tables[0].DefaultView;
				this.drpyx.DataTextField = "yxmc";
				this.drpyx.DataValueField = "yxsh";
				this.drpyx.DataBind();
			}

			// The blank "--请选择--" entry, which means no department filter, is added only for
			// unrestricted users, so a restricted user always has a department selected.
			if (Session["Zsgl_LoginUserYx"].ToString() == "")
				this.drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
		}
		private void BindZy()
		{			
			// The major list depends on the currently selected department; with the blank
			// department selected, the query asks for yxsh='' and only the placeholder entry is
			// left.
			this.drpzy.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + this.drpnd.SelectedValue.Replace("'","''") + "' and yxsh='" + this.drpyx.SelectedValue.Replace("'","''") + "' order by zydm").Tables[0].DefaultView;
			this.drpzy.DataTextField = "zymc";
			this.drpzy.DataValueField = "zydm";
			this.drpzy.DataBind();
			// The blank value at index 0 tells BuildSQL to skip the major filter.
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#endregion

		#region 构造SQL
		/// <summary>
		/// Builds the grid query from the current filter controls; BindData and the mark-all
		/// handler both call it, so they always act on the same set of rows.
		/// </summary>
		private string BuildSQL()
		{
			// sqbh is returned as HTML link markup that opens djxxView.aspx for the record, so the
			// plain number is also selected as sqbh1 for code that needs the bare value.
			string strSql = "select a.id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+a.sqbh+'&Action=view'','''','''') >'";
			strSql += "+a.sqbh+'</a>'  sqbh,a.sqbh as sqbh1,a.xm,byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),cclb=(select gxxz from dm_xxfl where dwdm=a.byyx),";
			// When tjbj is '0' the applied department and major come from sqyxsh/sqzydm; otherwise
			// they come from tjyx/tjzy. Lookups use the year held in zs_dwxx.
			strSql += "a.byzy,case when isnull(a.tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=a.sqyxsh) else";
			strSql += " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=a.tjyx) end sqyx,";
			strSql += " case when isnull(a.tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.sqzydm and yxsh=a.sqyxsh)";
			strSql += " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.tjzy and yxsh=a.tjyx) end sqzy,";
			strSql += "lqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=a.lqyxsh),";
			strSql += "lqzy=( select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.lqzydm and yxsh=a.lqyxsh),";
			// Maps each sqshzt value from -5 to 5 to a fixed status text; a null counts as '0'.
			strSql += "case when isnull(a.sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(a.sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(a.sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'";
			strSql += " when isnull(a.sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(a.sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'";
			strSql += " when isnull(a.sqshzt,'0')='3' then '招办己确认面试资格' when isnull(a.sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'";
			strSql += " when isnull(a.sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办'  when isnull(a.sqshzt,'0')='5' then '招办确认拟录取' when isnull(a.sqshzt,'0')='-5' then '条件不符合谢谢申请' end status";
			// The *= operator is the old outer-join form, so applicants without a zs_tmstjdybj row
			// still appear, and jshdybj then shows as '0'.
			strSql += ",isnull(b.jshdybj,'0') jshdybj from zs_tmsxxb a,zs_tmstjdybj b where a.sqbh*=b.sqbh and lqbj='1' and isnull(a.sqshzt,'0')='5'";

			// The department filter follows the same tjbj switch as the displayed department:
			// sqyxsh when tjbj is '0', tjyx when it is '1'.
			if(this.drpyx.SelectedValue!="")
				strSql += " and ((sqyxsh='" + this.drpyx.SelectedValue.Replace("'","''") + "' and isnull(tjbj,'0')='0') or (tjyx='" + this.drpyx.SelectedValue.Replace("'","''") + "' and isnull(tjbj,'0')='1'))";
			if(this.drpzy.SelectedValue!="")
				strSql += " and (a.sqzydm='" + this.drpzy.SelectedValue.Replace("'","''") + "' or a.tjzy='" + this.drpzy.SelectedValue.Replace("'","''") + "')";

			if(this.drpksly.SelectedValue!="2")
			{
				if(this.drpksly.SelectedValue=="1")
					strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
				else
					strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";
			}

			// The search text matches as a substring of either sqbh or xm; quotes are doubled
			// before they are embedded.
			if(txtksbh.Text.Trim()!="")
			{
				string strKsbh = txtksbh.Text.Replace("'","''");
				strSql += " and (a.sqbh like '%"+strKsbh+"%' or a.xm like '%"+strKsbh+"%')";
			}

			// Sorting by b.jshdybj first groups rows by flag; rows with no zs_tmstjdybj row have
			// NULL there, which SQL Server places before '0' and '1' in ascending order.
			strSql += " order by b.jshdybj,a.byyx,lqyxsh,a.sqbh";
			return strSql;
		}
		#endregion 
	
		#region 绑定定义datadrid
		/// <summary>
		/// 绑定DataGrid
		/// </summary>
		private void BindData()
		{
			// The whole result set is loaded and paged in memory; the pager only receives the
			// total count.
			DataSet objDs = new Admissions5.Component.Comm().GetList(this.BuildSQL());
			this.dgData.PageSize = 15;
			this.pager.PageSize = 15;
			// The pager works out PageCount from RecordCount and PageSize, for example 31 rows at
			// 15 per page gives 3 pages.
			this.pager.RecordCount = objDs.Tables[0].Rows.Count;
			this.pager.CurrentPageIndex =int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagsqxxjshdy_ss"],"1").ToString());
			this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
			this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
			this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
			this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
			objDs.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortsqxxjshdy_ss"],"").ToString();
			// The session stores a 1-based page while DataGrid uses 0-based indexes, so a stored 3
			// becomes index 2, which shows rows 30–44.
			this.dgData.CurrentPageIndex= int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagsqxxjshdy_ss"],"1").ToString())-1;
			this.dgData.DataSource = objDs.Tables[0].DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, for example after a narrower filter shrinks
				// the result, the first bind throws and the grid falls back to its last page.
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		/// <summary>
		/// ItemCreated
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have negative ItemIndex, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.btnbjqb.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.drpdyList.SelectedIndexChanged += new System.EventHandler(this.drpdyList_SelectedIndexChanged);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based, so one is added to keep the session value
			// 1-based.
			Session["Pagsqxxjshdy_ss"]=e.NewPageIndex+1;
			this.BindData();
		}
		#endregion
	
		#region 查询
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}
		#endregion
		
		#region 院系改变
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list is rebuilt first so that BuildSQL sees a major selection that belongs
			// to the new department.
			this.BindZy();
			this.BindData();
		}
		#endregion

		#region 专业改变
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		#endregion

		#region 翻页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged, in contrast to the grid handler, which adds one; BindData reads
			// this key as a 1-based page.
			Session["Pagsqxxjshdy_ss"] = e.NewPageIndex;
			this.BindData();
		}
		#endregion		

		#region 排序
		/// <summary>
		/// Toggles sorting: a click on a column that is already sorted ascending stores "expr
		/// desc", and any other click stores "expr". So a third click on the same column, where
		/// "expr desc" differs from "expr", goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{			
			//将排序图标重置
			for (int i=0;i<this.dgData.Columns.Count;i++)
			{
				// All arrow images are removed first, so only the column just clicked shows an
				// arrow.
				this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
						
			}
			//判断时排升序还是降序排列
			if (Admissions5.SystemFramework.Tools.IsNull(Session["Sortsqxxjshdy_ss"],"").ToString() == e.SortExpression)
			{	
				Session["Sortsqxxjshdy_ss"]=Session["Sortsqxxjshdy_ss"] + " desc";
				//显示升序网格和图标(降序)
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortsqxxjshdy_ss"]=e.SortExpression;
				//显示降序网格和图标(升序)
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			this.BindData();
		}		
		#endregion

		#region 获取用户选择的ID(多个用","隔开)
		/// <summary>
		/// 获取ID
		/// </summary>
		/// <returns></returns>
		private string GetChkID()
		{
			// Returns the text of cell 2 for every row on the current page whose "chkSel" box is
			// checked, joined with commas; rows on other pages are never included.
			int i=0;
			string strItemIDTmp;
			strItemIDTmp ="";
			for (i=0;i<this.dgData.Items.Count;i++)
			{  
				DataGridItem item = dgData.Items[i];  
				CheckBox chkTmp		= (CheckBox)item.FindControl("chkSel");     
				if (chkTmp.Checked==true)
					strItemIDTmp = strItemIDTmp + item.Cells[2].Text + ",";
			}
			// Removes the trailing comma; when nothing is checked the result stays an empty
			// string.
			if(strItemIDTmp!="")
				strItemIDTmp = strItemIDTmp.Substring(0,strItemIDTmp.Length-1);
			return strItemIDTmp;
		}
		#endregion

        #region 致录取考生通知书
        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            string strID = "";
            strID = this.GetChkID(); 
            string[] ids = strID.Split(',');
            
            // The print pages take the year from Session["zsnd"], so it must be set before the
            // window opens.
            Session["zsnd"] = this.drpnd.SelectedValue;
            // Each value from "1" to "5" opens a different print page; any other value opens
            // nothing. Every branch uses the script key "1", so only one window is registered per
            // request.
            switch(this.drpdyList.SelectedValue)
            {
                case "1":
                    this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyyjdjb_print_tms.aspx')</script>");
                    break;
                case "2":
                    this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dydzbq8_print_tms.aspx')</script>");
                    break;
                case "3":
                    this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dydzbq3_print_tms.aspx')</script>");
                    break;
                case "4":
                    this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyjyjjd_print_tms.aspx')</script>");
                    break;
                case "5":
                    this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dytmsjsh_print.aspx')</script>");
                    break;
            }
        }
        #endregion

        #region  标记
        /// <summary>
        /// Marks every row matched by the current filters, across all pages and regardless of
        /// checkboxes, by setting jshdybj to '1'.
        /// </summary>
        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
            DataSet objDs = new Admissions5.Component.Comm().GetList(this.BuildSQL());
            int check=0;
            for(int i=0;i<objDs.Tables[0].Rows.Count;i++)
            {
                // Uses the bare sqbh1 column, not the linked sqbh. The count decides between
                // updating an existing flag row and inserting a new one with the current time.
                check =int.Parse((new Admissions5.Component.Comm().ExecuteScalar("select count(sqbh) from zs_tmstjdybj where sqbh='" + objDs.Tables[0].Rows[i]["sqbh1"].ToString() +"'")).ToString());
                if (check>0)
                    new Admissions5.Component.Comm().ExecuteSql("Update zs_tmstjdybj set jshdybj='1' where sqbh='" + objDs.Tables[0].Rows[i]["sqbh1"].ToString() +"'" );
                else
                    new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_tmstjdybj Select '" + objDs.Tables[0].Rows[i]["sqbh1"].ToString() + "','1',jssj=getdate()");
            }
            this.BindData();
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"标记成功!");
        }
        #endregion
    
        #region 修改打印状态
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex and rebinding makes that row render with its edit template.
            this.dgData.EditItemIndex=e.Item.ItemIndex;
            this.BindData();
        }
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            this.dgData.EditItemIndex=-1;
            this.BindData();
        }
        /// <summary>
        /// Runs for every item type. The null checks skip header, footer and rows that lack the
        /// template controls: view rows carry drpbj/lbljsbj, and the edited row carries
        /// drpbj_edit/lbljsbj1.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
           DropDownList drpjsbj = (DropDownList)e.Item.FindControl("drpbj");
           DropDownList drpjsbj_edit = (DropDownList)e.Item.FindControl("drpbj_edit");

           Label lbljsbj = (Label)e.Item.FindControl("lbljsbj");
           Label lbljsbj1 = (Label)e.Item.FindControl("lbljsbj1");

            if (drpjsbj!=null && lbljsbj!=null)
            {
                Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpjsbj,lbljsbj.Text);
                // The view-mode list only displays the stored flag; changes go through the edit
                // template.
                drpjsbj.Enabled=false;
            }
            if (drpjsbj_edit!=null && lbljsbj1!=null)
            {
                Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpjsbj_edit,lbljsbj1.Text);
            }
           
        }

        /// <summary>
        /// Writes the edited row's flag. It updates the zs_tmstjdybj row when one exists and
        /// inserts one otherwise. jssj is set to getdate() when the flag is "1" and to null for any
        /// other value.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Label sqbh=null;
            DropDownList drpjsbj_edit   = null;

          if (this.dgData.EditItemIndex>=0)
          {
            // Guards against a command item outside the grid's current items.
            if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) return; // 超出范围 
            drpjsbj_edit    = (DropDownList)e.Item.FindControl("drpbj_edit");
            sqbh = (Label)e.Item.FindControl("lblsqbh");
          }

            try
            {
                if (this.dgData.EditItemIndex>=0)
                  if (new Admissions5.Component.Comm().ExecuteScalar("select count(sqbh) from zs_tmstjdybj where sqbh='" + sqbh.Text.Replace("'","''") +"'").ToString()!="0")
                    if (drpjsbj_edit.SelectedValue=="1")
                        new Admissions5.Component.Comm().ExecuteSql("Update zs_tmstjdybj set jshdybj='" + drpjsbj_edit.SelectedValue.Replace("'","''") + "',jssj=getdate() where sqbh='" + sqbh.Text.Replace("'","''") + "'");
                     else
                       new Admissions5.Component.Comm().ExecuteSql("Update zs_tmstjdybj set jshdybj='" + drpjsbj_edit.SelectedValue.Replace("'","''") + "',jssj=null where sqbh='" + sqbh.Text.Replace("'","''") + "'");
                else
                  if ( drpjsbj_edit.SelectedValue=="1")
                    new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_tmstjdybj select '" + sqbh.Text.Replace("'","''") + "', '" + drpjsbj_edit.SelectedValue.Replace("'","''") + "'" + ",getdate()");
                  else
                    new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_tmstjdybj select '" + sqbh.Text.Replace("'","''") + "', '" + drpjsbj_edit.SelectedValue.Replace("'","''") + "'" + ",null");
            }
            catch
            {
                // On any failure the row stays in edit mode and no rebind happens, so the user can
                // retry.
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"修改出错,请联系管理员");
                return;
            }
            // Leaving edit mode before the rebind makes the row render in view mode with the new
            // flag.
            this.dgData.EditItemIndex=-1;
            this.BindData();
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"修改成功!");
        }
        #endregion

        #region 打印类型改变
        private void drpdyList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        public dytmsjsh()
        {
        }
    }
}
