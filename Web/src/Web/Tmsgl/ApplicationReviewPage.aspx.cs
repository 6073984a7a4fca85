/*
 * Lists applicant rows from zs_tmsxxb in a paged, sortable DataGrid. It filters them by drpyx,
 * drpzy, drpksly and a keyword, and records review decisions by updating sqshzt and mszy. The
 * dropdowns are filled once on the first request in a fixed chain. Every later filter, page, sort
 * or mode change goes back through BindData, which rebuilds the SQL from the current control
 * values and also rebinds dgExcel for CSV export. The page number and sort expression are kept in
 * the session keys Pagsqxxzbtj_ss and Sortsqxxzbtj_ss, so they survive postbacks and reloads. Row
 * events fill each row's dropdowns and apply or roll back that row's decision.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	/// <summary>
	/// All shared state lives in the controls' view state and in two session keys: Pagsqxxzbtj_ss
	/// holds a 1-based page number and Sortsqxxzbtj_ss holds a DataView sort string such as "xm
	/// desc".
	/// </summary>
	public class ApplicationReviewPage : System.Web.UI.Page
	{
        /// <summary>
        /// Main grid; its column indexes 7, 13, 14 and the cell indexes 0, 1 and 15 used below
        /// depend on the column order declared in the markup.
        /// </summary>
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
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.RadioButton rdo1;
        protected System.Web.UI.WebControls.RadioButton rdo2;
        protected System.Web.UI.WebControls.CheckBox chksftms;
        protected System.Web.UI.WebControls.DropDownList drpksfs;
        /// <summary>
        /// rdows and rdoys select the listing mode: with rdoys checked the grid shows rows at
        /// sqshzt 2, -2 or 3; otherwise it shows rows at sqshzt 1.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdows;
        protected System.Web.UI.WebControls.RadioButton rdoys;
        protected System.Web.UI.WebControls.TextBox txtksbh;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        /// <summary>
        /// Second grid, filled from BuildSQLExcel on every BindData, so that an export always
        /// matches the filters currently chosen.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgExcel;
        protected System.Web.UI.WebControls.DropDownList drpksly;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;

  
		/// <summary>
		/// Binding happens only on the first GET; on postbacks the grid and lists come back from
		/// view state, and the event handlers call BindData themselves where the data must change.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if(!Page.IsPostBack)
            {
                BindDrop();
                BindData();

            }
		}
        /// <summary>
        /// Order matters: BindYx reads drpnd.SelectedValue and BindZy reads drpyx.SelectedValue, so
        /// each list must be bound before the next one's query is built.
        /// </summary>
        private void BindDrop()
        {
            BindNd();
            BindYx();
            BindZy();
        }
        private void BindNd()
        {
            // The union removes duplicate years and the order by applies to the combined result,
            // so the newest year becomes the first item and the default selection used by BindYx.
            drpnd.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField = "nd";
            drpnd.DataValueField = "nd";
            drpnd.DataBind();
        }
        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be set before this page runs, because ToString on a
            // missing key throws. A non-empty value is compared with like, so it restricts the
            // list to the matching yxsh codes.
            if( Session["Zsgl_LoginUserYx"].ToString() != "" )
            {
                //根据登录用户的院系代码显示院系
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlLiteral(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlLiteral(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlLiteral(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }

            // The empty placeholder is added only for unrestricted users. A restricted user
            // therefore starts with the first matching yxsh selected, and BindZy and BindData
            // filter by it.
            if( Session["Zsgl_LoginUserYx"].ToString() == "" )
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindZy()
        {
            // When drpyx holds the empty placeholder, the query compares yxsh with an empty
            // string.
            drpzy.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlLiteral(drpnd.SelectedValue)+"' and yxsh='" + SqlLiteral(drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
                                                                
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            // The placeholder's empty value is what BindData and BuildSQLExcel treat as "no zy
            // filter".
            drpzy.Items.Insert(0, new ListItem("--请选择--",""));

    
        }

        /// <summary>
        /// Builds the listing query from the current control values, applies the paging and sort
        /// that are stored in the session, binds dgData, switches columns for the mode, and finally
        /// rebinds dgExcel.
        /// </summary>
        private void BindData()
        {
            string strSql;
            // Doubled quotes inside the SQL literal become single quotes in the output. For sqbh
            // A1 the column renders <a href=#
            // onclick=javascript:window.open('djxxView.aspx?sqbh=A1&Action=view','','') >A1</a>,
            // and sqbh1 keeps the plain value.
            strSql = "select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+sqbh+'&Action=view'','''','''') >'";
            strSql = strSql + "+sqbh+'</a>'  sqbh,sqbh as sqbh1,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),";
            // pm joins rank and count, so bzypm 3 and bzyrs 40 give "3/40". The tjbj flag picks
            // the name source: null or '0' uses sqyxsh, anything else uses tjyx. Each lookup
            // scopes the year with (select zsnd from zs_dwxx), which must return a single row.
            strSql = strSql + "byzy,Convert(varchar,bzypm)+'/'+Convert(varchar,bzyrs) as pm,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else";
            strSql = strSql + " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx,";
            // shzt is the numeric form of sqshzt, with null read as 0; dgData_ItemDataBound later
            // parses it back from a label.
            strSql = strSql + "Convert(int,isnull(sqshzt,'0')) as shzt,";
            strSql = strSql + " case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)";
            strSql = strSql + " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx) end sqzy,mszy,";
            // Maps each sqshzt code from -5 to 5 (except -1's counterpart gaps handled below) to a
            // fixed status text, treating null as '0'. Any code not listed yields a NULL status.
            strSql = strSql + "case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'";
            strSql = strSql + " when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'";
            strSql = strSql + " when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'";
            strSql = strSql + " when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办'  when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status";
            strSql = strSql + " from zs_tmsxxb where 1=1";
            // Matches the selected yxsh against sqyxsh for rows whose tjbj is null or '0', and
            // against tjyx for rows whose tjbj is '1'.
            if (drpyx.SelectedValue != "")
            {
                strSql = strSql + " and ((sqyxsh='" + SqlLiteral(drpyx.SelectedValue) + "' and isnull(tjbj,'0')='0') or (tjyx='" + SqlLiteral(drpyx.SelectedValue) + "' and isnull(tjbj,'0')='1'))";

            }
            if (rdoys.Checked)
            {//院系审核
                if (drpzy.SelectedValue != "")
                    strSql = strSql + " and (mszy='" + SqlLiteral(drpzy.SelectedValue) + "')";
                // Keeps rows whose sqshzt is 2, -2 or 3. In this mode the zy filter uses mszy, not
                // the requested zydm.
                strSql = strSql + " and (isnull(abs(sqshzt),'0')='2' or sqshzt='3')";
            }
            else
            {//可以修改数据列表
                if (drpzy.SelectedValue != "")
                {
                    strSql = strSql + " and (sqzydm='" + SqlLiteral(drpzy.SelectedValue) + "' or tjzy='" + SqlLiteral(drpzy.SelectedValue) + "')";
                }
                // Keeps only rows at sqshzt 1, matching the zy either as requested (sqzydm) or as
                // reassigned (tjzy).
                strSql = strSql + " and isnull(sqshzt,'0')='1'";
            }
            // A drpksly value of "2" applies no filter, "1" keeps byyx values listed in zs_dwxx,
            // and any other value excludes them.
            if( drpksly.SelectedValue != "2" )
            {
                if( drpksly.SelectedValue == "1" ) strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
                else strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";
            }
            // The keyword is trimmed only for the emptiness test. It is searched unchanged as a
            // substring of either sqbh or xm, with quotes doubled.
            if (txtksbh.Text.Trim() != "")
            {
                string keyword = txtksbh.Text.Replace("'", "''");
                strSql = strSql + " and (sqbh like '%" + keyword + "%' or xm like '%" + keyword + "%')";
            }
            strSql = strSql + " order by sqbh";
            System.Data.DataSet MyDs = new Admissions5.Component.Comm().GetList(strSql);
            //绑定服务器端
            dgData.PageSize = 15;
            // The page index from the session is 1-based for the pager and 0-based for the grid. A
            // stored 3 shows pager page 3 and grid index 2, which is rows 31 to 45 at 15 per page.
            pager.PageSize = 15;
            pager.RecordCount = (MyDs.Tables[0].Rows.Count);
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagsqxxzbtj_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // An empty sort string leaves the rows in the query's order by sqbh.
            MyDs.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortsqxxzbtj_ss"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagsqxxzbtj_ss"], "1").ToString()) - 1;
            dgData.DataSource = MyDs.Tables[0].DefaultView;
            // DataGrid.DataBind throws when CurrentPageIndex is past the last page, for example
            // when a new filter leaves 20 rows while the session still holds page 5. The catch
            // rebinds at PageCount - 1, and the session value stays unchanged.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // These columns differ between the two modes: 7 and 13 show only in the rdows listing,
            // and 14 only in the rdoys listing.
            if (rdows.Checked)
            {
                dgData.Columns[7].Visible = true;//审核状态
                dgData.Columns[13].Visible = true;
                dgData.Columns[14].Visible = false;
            }
            else
            {
                dgData.Columns[7].Visible = false;
                dgData.Columns[13].Visible = false;
                dgData.Columns[14].Visible = true;
            }
            dgExcel.DataSource = new Admissions5.Component.Comm().GetList(BuildSQLExcel());
            dgExcel.DataBind();
        }
        /// <summary>
        /// ItemCreated also runs when a grid is rebuilt from view state on a postback, so the
        /// attributes are re-added on every request. ItemIndex is -1 for header, footer and pager
        /// rows, so only data rows get the hover colours.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // FindControl returns null on rows whose template has no Linkbutton1, which the null
            // check skips; on rows that have it, the confirm prompt cancels the postback when the
            // user declines.
            LinkButton btnDelete = (LinkButton)e.Item.FindControl("Linkbutton1");
            if (btnDelete != null)
                btnDelete.Attributes.Add("onclick", "return confirm('确定要撤消该学生的申请信息吗?')");
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that every handler, including
		/// Page_Load on Load, is attached before the page events fire.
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
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
			this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// DataGrid's NewPageIndex is 0-based, so it is stored plus one to keep the session value
		/// in the same 1-based form that pager_PageChanged stores.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagsqxxzbtj_ss"]=e.NewPageIndex+1;
            BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The client script reloads the page's own path without a query string. That request
			// is a fresh GET, so Page_Load rebinds the lists, while the paging and sort kept in
			// the session still apply.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// drpzy's options depend on drpyx, so drpzy is rebound before the data; its selection
		/// therefore resets to the placeholder.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            BindZy();
            BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager's page index is stored without adjustment, because BindData assigns the
			// session value straight back to pager.CurrentPageIndex.
			Session["Pagsqxxzbtj_ss"] = e.NewPageIndex;
			BindData();
		}

        /// <summary>
        /// Clicking the same column twice toggles the direction. Clicking xm stores "xm" and adds
        /// an up arrow; clicking again stores "xm desc" and adds a down arrow. A third click
        /// compares "xm desc" with "xm", finds them different, and returns to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Arrow images from an earlier sort are stripped from every header first, so that at
            // most one header carries an arrow.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");

            if (Tools.IsNull(Session["Sortsqxxzbtj_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sortsqxxzbtj_ss"] = Session["Sortsqxxzbtj_ss"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
            }
            else
            {
                Session["Sortsqxxzbtj_ss"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++) 
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
            }
            BindData();
        }

		/// <summary>
		/// Switching mode only needs a rebind, because BindData reads rdows and rdoys for both the
		/// query and the column visibility.
		/// </summary>
		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Sets sqshzt to '2' for every checked row on the current page. It issues one update
            // per id and shows an alert instead when nothing is checked.
            string strid = "";
            strid = GetChkID();
            string[] strids;
            strids = strid.Split(',');
            // Split runs before this test, but the loop is never reached for an empty string, so
            // no update is issued with an empty id.
            if (strid == "")
            {
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                return;
            }
            else
            {
                for (int i = 0; i < strids.Length; i++)
                    new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='2' where id='" + SqlLiteral(strids[i].ToString()) + "'");
                BindData();
                PageCtrl.ShowMessage(this, "审核通过!");
            }

		}
        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, turning
        /// O'Brien into O''Brien. A null input is returned as null, which string concatenation then
        /// treats as empty.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// Joins the text of the second cell from each checked row on the current page, so checking
        /// rows holding 12 and 15 gives "12,15". Every item must contain a chkSel checkbox, since a
        /// null from FindControl is not handled.
        /// </summary>
        private string GetChkID()
        {
            int i = 0; string strid = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem myItem = dgData.Items[i];
                CheckBox myCheckBox = (CheckBox)myItem.FindControl("chkSel");
                if (myCheckBox.Checked == true)
                    strid += myItem.Cells[1].Text + ",";
            }
            if (strid != "") strid = strid.Substring(0, strid.Length - 1);
            return strid;
        }

		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Same flow as Image1_ServerClick, but it sets sqshzt to '-2' for each checked row.
            string strid = "";
            strid = GetChkID();
            string[] strids;
            strids = strid.Split(',');
            if (strid == "")
            {
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                return;
            }
            else
            {
                for (int i = 0; i < strids.Length; i++)
                    new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='-2' where id='" + SqlLiteral(strids[i].ToString()) + "'");
                BindData();
                PageCtrl.ShowMessage(this, "审核完成!");
            }
		}

        /// <summary>
        /// Runs for every row as it binds. It fills each per-row zy dropdown with one query per
        /// row, then restores the selections from the hidden labels and enables or locks controls
        /// according to the mode.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            DropDownList myDropDownList = ((DropDownList)e.Item.FindControl("drpnmszy"));
            DropDownList myDropDownList1 = ((DropDownList)e.Item.FindControl("drpnmszy1"));
            DropDownList myDropDownList2 = ((DropDownList)e.Item.FindControl("drpshzt"));
            DropDownList myDropDownList3 = ((DropDownList)e.Item.FindControl("drpshzt1"));


            Label myLabel = ((Label)e.Item.FindControl("lblmszy"));
            Label myLabel1 = ((Label)e.Item.FindControl("lblmszy1"));
            Label myLabel2 = ((Label)e.Item.FindControl("lblshzt"));
            Label myLabel3 = ((Label)e.Item.FindControl("lblshzt1"));
            if (myDropDownList != null)
            {
                //院系专业
                myDropDownList.DataSource = new Admissions5.Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + SqlLiteral(drpyx.SelectedValue) + "' order by zydm");
                myDropDownList.DataTextField = "zymc";
                myDropDownList.DataValueField = "zydm";
                myDropDownList.DataBind();
                myDropDownList.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            if (myDropDownList1 != null)
            {
                myDropDownList1.DataSource = new Admissions5.Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + SqlLiteral(drpyx.SelectedValue) + "' order by zydm");
                myDropDownList1.DataTextField = "zymc";
                myDropDownList1.DataValueField = "zydm";
                myDropDownList1.DataBind();
                myDropDownList1.Items.Insert(0, new ListItem("--请选择--", ""));
            }

            // This branch also sets drpnmszy's Enabled property, so any row that has drpshzt and
            // lblshzt must also have drpnmszy.
            if (myDropDownList2 != null && myLabel2 != null)//招办审核状态
            {
                PageCtrl.SetDrpValue(myDropDownList2, myLabel2.Text);
                if (myDropDownList2.SelectedValue != "")
                    myDropDownList.Enabled = true;
                else
                    myDropDownList.Enabled = false;
            }
            if (myDropDownList != null && myLabel != null)
            {
                PageCtrl.SetDrpValue(myDropDownList, myLabel.Text);
            }
            if (myDropDownList1 != null && myLabel1 != null)//院系审核的面试专业
            {
                PageCtrl.SetDrpValue(myDropDownList1, myLabel1.Text);
                // A row that has drpnmszy1 and lblmszy1 must also have drpshzt1, which is locked
                // until a zy is chosen.
                if (myDropDownList1.SelectedValue != "")
                    myDropDownList3.Enabled = true;//院系审核状态
                else
                    myDropDownList3.Enabled = false;
            }
            if (myDropDownList2 != null && myLabel2 != null)//绑定审核状态
            {
                // Clearing every Selected flag first is required because a DropDownList with more
                // than one selected item throws when it renders.
                for (int i = 0; i < myDropDownList2.Items.Count; i++)
                {
                    //先清除选中项
                    if (myDropDownList2.Items[i].Selected)
                        myDropDownList2.Items[i].Selected = false;
                }
                // lblshzt must hold integer text, which the shzt column provides. A value of 2
                // selects item 1 and -2 selects item 2, so drpshzt needs at least three items;
                // other values leave nothing selected.
                if (int.Parse(myLabel2.Text) == 2)
                {//院系审核拟面试
                    myDropDownList2.Items[1].Selected = true;

                }
                else if (int.Parse(myLabel2.Text) == -2)
                {//院系审核条件不符合
                    myDropDownList2.Items[2].Selected = true;
                }
            }
            if (myDropDownList != null && myDropDownList2 != null)
            {
                // In the rdoys listing both the zy and status dropdowns are read-only.
                if (rdoys.Checked)
                {
                    myDropDownList.Enabled = false;
                    myDropDownList2.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Works out which row fired the event by walking up from the sender to its TableCell and
        /// DataGridItem, so the dropdown must sit directly in a grid cell. It always clears the
        /// row's drpnmszy selection and enables it only when the status is "1".
        /// </summary>
        protected void drpshzt_SelectedIndexChanged(object sender, EventArgs e)
        {//院系重新审核
            DropDownList myDropDownList = (DropDownList)sender;
            TableCell myTableCell = (TableCell)myDropDownList.Parent;
            DataGridItem myDataGridItem = (DataGridItem)myTableCell.Parent;
            DropDownList myDropDownList1 = ((DropDownList)myDataGridItem.FindControl("drpshzt"));//审核状态
            DropDownList myDropDownList2 = ((DropDownList)myDataGridItem.FindControl("drpnmszy"));//如果进入面试
            if (myDropDownList1.SelectedValue != "")
            {
                if (myDropDownList1.SelectedValue == "1")
                {
                    myDropDownList2.SelectedIndex = -1;
                    myDropDownList2.Enabled = true;
                }
                else
                {
                    myDropDownList2.SelectedIndex = -1;
                    myDropDownList2.Enabled = false;
                }
            }
            else
            {
                myDropDownList2.SelectedIndex = -1;
                myDropDownList2.Enabled = false;
            }

        }

        /// <summary>
        /// Rolls a row back to sqshzt 1. It first reads the row's current code by the id in cell 0.
        /// Because abs is applied, 3, 4 and 5 and their negative forms are all refused with a
        /// message.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DropDownList myDropDownList = ((DropDownList)e.Item.FindControl("drpnmszy"));
            Label myLabel = ((Label)e.Item.FindControl("lblmszy"));
            int iresult = 0;
            iresult = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='" + SqlLiteral(e.Item.Cells[0].Text) + "'").ToString());
            if (iresult == 3)
            {
                PageCtrl.ShowMessage(this, "招办己确认面试资格不可撤消！");
                return;
            }
            if (iresult == 4)
            {
                PageCtrl.ShowMessage(this, "己被院系拟录取等待招办确认不可以撤消！");
                return;
            }
            if (iresult == 5)
            {
                PageCtrl.ShowMessage(this, "招办确认拟录取审核中不可以撤消！");
                return;
            }
            // The reset of mszy and sqshzt happens only on rows with drpnmszy, but the delete from
            // zs_tmsmstz by the sqbh in cell 15 runs for every row that reaches this point.
            if (myDropDownList != null)
                new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set mszy=null,sqshzt='1' where id='" + SqlLiteral(e.Item.Cells[0].Text) + "'");
            new Admissions5.Component.Comm().ExecuteSql("Delete zs_tmsmstz where sqbh='" + SqlLiteral(e.Item.Cells[15].Text) + "'");
            BindData();
        }

        /// <summary>
        /// Saves a row's review decision. A status of "1" requires a chosen zy and stores sqshzt 2
        /// with that mszy; any other status stores -2. The closing message is shown even on rows
        /// that lack the two dropdowns.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DropDownList myDropDownList = ((DropDownList)e.Item.FindControl("drpnmszy"));
            DropDownList myDropDownList1 = ((DropDownList)e.Item.FindControl("drpshzt"));
            if (myDropDownList != null && myDropDownList1 != null)
            {
                if (myDropDownList1.SelectedValue == "")
                {
                    PageCtrl.ShowMessage(this, "请选择审核状态");
                    return;
                }
                if (myDropDownList1.SelectedValue == "1")
                {//进入面试
                    if (myDropDownList.SelectedValue == "")
                    {
                        PageCtrl.ShowMessage(this, "请选择拟录取专业!");
                        return;
                    }
                    new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='2',mszy='" + SqlLiteral(myDropDownList.SelectedValue) + "' where id='" + SqlLiteral(e.Item.Cells[0].Text) + "'");
                }
                else
                {//院系审核不通过，原封不动返回给数据录入人员
                    // Clearing the selection makes SelectedValue the placeholder's empty string,
                    // so mszy is stored as '' rather than NULL.
                    myDropDownList.SelectedIndex = -1;
                    new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='-2',mszy='" + SqlLiteral(myDropDownList.SelectedValue) + "' where id='" + SqlLiteral(e.Item.Cells[0].Text) + "'");
                }
            }
            BindData();
            PageCtrl.ShowMessage(this, "审核通过!");
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex before rebinding makes the grid render that row with its edit
            // template.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // BindData runs first so that dgExcel holds the current filters before it is exported.
            BindData();
            if (rdoys.Checked)
                Response.Write(PageCtrl.ExportDvToCsvFile(this, dgExcel, 0, dgExcel.Columns.Count - 1, "tmsxx"));
            else
            {
                // Outside the rdoys mode the end index is two lower. In that mode BuildSQLExcel
                // emits mszy and shzt as empty strings in its last two positions.
                Response.Write(PageCtrl.ExportDvToCsvFile(this, dgExcel, 0, dgExcel.Columns.Count - 3, "tmsxx"));
            }

        }


        /// <summary>
        /// Repeats BindData's filters with a few differences: pm is joined with '|', there are no
        /// id, link or status columns, the zy filter always uses sqzydm or tjzy, and the rdoys mode
        /// keeps only codes 2 and -2.
        /// </summary>
        public string BuildSQLExcel()
        {
            string strSql;

            strSql = "select sqbh,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),";
            strSql = strSql + "byzy,Convert(varchar,bzypm)+'|'+Convert(varchar,bzyrs) as pm,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else";
            strSql = strSql + " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx,";
            strSql = strSql + " case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)";
            strSql = strSql + " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx) end sqzy,";
            if (rdoys.Checked)
            {//院系审核
                // top 1 is needed because this lookup filters zydm by year only, not by yxsh, so
                // several rows can match.
                strSql = strSql + "(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.mszy) as mszy,";
                // Only codes -2 and 2 get a text; because of the filter below, no other codes
                // reach this column in this mode.
                strSql = strSql + "case when Convert(int,isnull(sqshzt,'0'))='-2' then '不合格' when Convert(int,isnull(sqshzt,'0'))='2' then '合格' end shzt";
            }
            else
                strSql = strSql + "'' mszy,'' shzt";
                
            strSql = strSql + " from zs_tmsxxb where 1=1";
            if (drpyx.SelectedValue != "")
            {
                strSql = strSql + " and ((sqyxsh='" + SqlLiteral(drpyx.SelectedValue) + "' and isnull(tjbj,'0')='0') or (tjyx='" + SqlLiteral(drpyx.SelectedValue) + "' and isnull(tjbj,'0')='1'))";

            }
            if (drpzy.SelectedValue != "")
            {
                strSql = strSql + " and (sqzydm='" + SqlLiteral(drpzy.SelectedValue) + "' or tjzy='" + SqlLiteral(drpzy.SelectedValue) + "')";
            }
            if (rdoys.Checked)
            {//院系审核
                strSql = strSql + " and isnull(abs(sqshzt),'0')='2'";
            }
            else
            {//可以修改数据列表
                strSql = strSql + " and isnull(sqshzt,'0')='1'";
            }
            if( drpksly.SelectedValue != "2" )
            {
                if( drpksly.SelectedValue == "1" ) strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
                else strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";
            }
            if (txtksbh.Text.Trim() != "")
            {
                string keyword = txtksbh.Text.Replace("'", "''");
                strSql = strSql + " and (sqbh like '%" + keyword + "%' or xm like '%" + keyword + "%')";
            }
            strSql = strSql + " order by sqbh";
            return strSql;
        }

        /// <summary>
        /// Renders the table through a temporary, unpaged DataGrid into an HTML string and sends it
        /// with an Excel content type. A null table writes nothing.
        /// </summary>
        public void DataTable2Excel(DataTable dtData)
        {
	        System.Web.UI.WebControls.DataGrid myDataGrid = null;
            System.Web.HttpContext curContext = System.Web.HttpContext.Current;
	        System.IO.StringWriter stringWriter = null;
	        System.Web.UI.HtmlTextWriter htmlWriter = null;
            if(  dtData != null)
            {
                //以字符流的形式下载文件

                curContext.Response.ContentType = "application/vnd.ms-excel";

                curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;

                curContext.Response.Charset="";

                stringWriter = new System.IO.StringWriter();

                htmlWriter = new System.Web.UI.HtmlTextWriter(stringWriter);

                //实例化一个DataGrid

                myDataGrid = new DataGrid();

                myDataGrid.DataSource =dtData.DefaultView;

                myDataGrid.AllowPaging=false;

                myDataGrid.DataBind();

                myDataGrid.RenderControl(htmlWriter);

                curContext.Response.Write(stringWriter.ToString());

                // Response.End stops the rest of the page from running, so nothing else is
                // appended to the download.
                curContext.Response.End();
            }	
        }
    }
}
