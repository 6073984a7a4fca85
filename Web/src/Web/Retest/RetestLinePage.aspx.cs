/*
 * Keeps, for each department and year, a set of score standards for every entry listed in
 * zs_ss_zydm, and checks each entered value against the school-wide standard in zs_ss_xxfsbzk
 * before storing it in zs_ss_yxfsbzk. The year and department dropdowns feed every query, so they
 * are bound first, then the grid, then Gnkfsz, which reads the open and locked switches in
 * zs_ss_zykfsz and turns off editing. The grid's update command validates and writes a single row.
 * cmdAdd saves every row plus the fs1/fs2 pair in zs_ss_fsdkjfgzb, runs zs_ss_proc_yxfshx and then
 * locks the department. The session key Zsgl_LoginUserYx, when not empty, ties the user to one
 * department, and Yxfsbzwh_sspage keeps the grid page across postbacks.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    /// <summary>
    /// Page code-behind with no fields of its own beyond controls. All state between requests lives
    /// in the controls, their view state and Session, and every query builds a fresh Comm instance.
    /// </summary>
    public class RetestLinePage : System.Web.UI.Page
	{
        /// <summary>
        /// Rows hold template text boxes found by id: txtzzcj, txtwgycj, txtywk1cj, txtywk2cj,
        /// txtzf, txtzfc and txtdkj. FindControl results are cast straight to TextBox, so an id
        /// missing from the markup shows up as a null reference when .Text or .Enabled is used.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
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
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// SelectedValue is used as yxsh in BindData, in both save paths, in the procedure
        /// parameter and in the lock update. An empty value only occurs for users without a session
        /// department, through the inserted placeholder item.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        /// <summary>
        /// SelectedValue is used as nd in every query on the page, so this list must be bound
        /// before drpyx and the grid.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpnd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                // When the user cancels, the confirm returns false and the postback never reaches
                // cmdAdd_Click. Attributes persist through view state, so adding them on first
                // load is enough; Gnkfsz clears them when editing is locked.
                cmdAdd.Attributes.Add("onclick", "return confirm('保存后,所有考生按该标准执行,自动进行复试资格确认,确定保存吗?')");
                // Order matters: BindData reads both dropdowns' SelectedValue, and Gnkfsz walks
                // the grid rows that BindData creates.
                BindDrop();
                BindData();
                Gnkfsz();
			}
		}

        /// <summary>
        /// Applies the function switch for the logged-in user's department: it either sends the
        /// browser back or disables saving and every row box on the current grid page.
        /// </summary>
        private void Gnkfsz()
        {
            // Users with an empty session department skip the check entirely, so neither switch
            // ever applies to them.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // lb and gndm are concatenated and compared to 'S5yxfsbzwh', which matches the row
                // cmdAdd_Click later updates with lb='S5' and gndm='yxfsbzwh'. Only the first
                // returned row is read.
                DataTable gndt = new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5yxfsbzwh' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
                if (gndt.Rows.Count > 0)
                {
                    // syzt '0' shows a message and writes a history.back script, so the browser
                    // leaves the page; the server still renders the rest of the response.
                    if (gndt.Rows[0]["syzt"].ToString() == "0")
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                        Response.Write("<script language=javascript>history.back();</script>");
                    }
                    else if (gndt.Rows[0]["czzt"].ToString() == "0")
                    {
                        // czzt '0' is the locked state. Saving is disabled and its confirm script
                        // removed, then every row's boxes are disabled below.
                        cmdAdd.Enabled = false;
                        cmdAdd.Attributes.Clear();
                        TextBox txtzzcj, txtwgycj, txtywk1cj, txtywk2cj, txtzf, txtzfc, txtdkj;
                        // Only rows currently bound in dgData are touched, so this must run after
                        // any BindData whose result should appear locked.
                        foreach (DataGridItem di in this.dgData.Items)
                        {
                            txtzzcj = (TextBox)di.FindControl("txtzzcj");
                            txtwgycj = (TextBox)di.FindControl("txtwgycj");
                            txtywk1cj = (TextBox)di.FindControl("txtywk1cj");
                            txtywk2cj = (TextBox)di.FindControl("txtywk2cj");
                            txtzf = (TextBox)di.FindControl("txtzf");
                            txtzfc = (TextBox)di.FindControl("txtzfc");
                            txtdkj = (TextBox)di.FindControl("txtdkj");
                            txtzzcj.Enabled = false;
                            txtwgycj.Enabled = false;
                            txtywk1cj.Enabled = false;
                            txtywk2cj.Enabled = false;
                            txtzf.Enabled = false;
                            txtzfc.Enabled = false;
                            txtdkj.Enabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// BindNd must run first because BindYx filters departments by drpnd.SelectedValue.
        /// </summary>
        private void BindDrop()
        {
            BindNd();
            BindYx();
        }
        void BindNd()
        {          
            // Years come from two tables; union removes duplicates, and descending order puts the
            // newest year first. That first item becomes SelectedValue when nothing has been
            // chosen yet.
            drpnd.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField = "nd";
            drpnd.DataValueField = "nd";
            drpnd.DataBind();
        }
        void BindYx()
        {
            // A department-bound user gets the list filtered by like against the session value.
            // Without wildcard characters in that value, this matches just that department.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + drpnd.SelectedValue + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();

                // Export is hidden for department-bound users because lnkToExcel_Click exports
                // every department of the year.
                lnkToExcel.Visible = false;
            }
            else
            {
                // Users without a session department see every department of the chosen year.
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + drpnd.SelectedValue + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            // The empty-valued placeholder only appears for unrestricted users. While it is
            // selected, BindData queries yxsh='' and the save paths write with an empty yxsh.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Rebuilds the grid for the selected year and department and restores the saved page
        /// index.
        /// </summary>
        private void BindData()
        {
            // Rows come from zs_ss_zydm, so every entry of the department and year is listed even
            // before a standard exists; the correlated subqueries then return NULL and the boxes
            // show empty. A subquery that finds more than one row makes the whole query fail, so
            // each (nd, yxsh, zydm) is expected only once in zs_ss_yxfsbzk and zs_ss_fsdkjfgzb.
            string strSql = "select yxsh,zydm,zymc,zzcj=(select zzcj from zs_ss_yxfsbzk where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "wgycj=(select wgycj from zs_ss_yxfsbzk where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "ywk1cj=(select ywk1cj from zs_ss_yxfsbzk where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "ywk2cj=(select ywk2cj from zs_ss_yxfsbzk where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "zf=(select zf from zs_ss_yxfsbzk where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "fs1=(select fs1 from zs_ss_fsdkjfgzb where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "fs2=(select fs2 from zs_ss_fsdkjfgzb where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm) from zs_ss_zydm a";
            strSql += " where a.yxsh='" + drpyx.SelectedValue + "' and a.nd='" + drpnd.SelectedValue + "'";
            DataView dv = new Admissions5.Component.Comm().GetList(strSql).Tables[0].DefaultView;
            // With no stored page, the index defaults to 0.
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Yxfsbzwh_sspage"], "0").ToString());
            dgData.DataSource = dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // DataBind throws when the stored index is not below the page count. For example,
                // page index 3 is stored but the new department fills only 2 pages; the retry
                // binds index 1, the last page. Session keeps the old value.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
        /// <summary>
        ///  改变时页索引的值
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index goes into Session before rebinding so that every later BindData call,
            // after a save or a dropdown change, stays on this page.
            Session["Yxfsbzwh_sspage"] = e.NewPageIndex;
            BindData();
        }
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds from the database, discarding any unsaved edits in the row boxes.
            BindData();
        }
        /// <summary>
        /// 设置列表鼠标移动效果，删除记录时有一个确认过程
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // The confirm is attached only to items that contain a control with id LinkButton1;
            // for other items FindControl returns null and nothing is added.
            LinkButton delBtn = (LinkButton)e.Item.FindControl("LinkButton1");
            if (delBtn != null)
                delBtn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");


        }
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
        /// <summary>
        /// Validates one row against the school standard, then inserts or updates its zs_ss_yxfsbzk
        /// record. It does not touch zs_ss_fsdkjfgzb, run the procedure or lock the department.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtzzcj = (TextBox)e.Item.FindControl("txtzzcj");
            TextBox txtwgycj = (TextBox)e.Item.FindControl("txtwgycj");
            TextBox txtywk1cj = (TextBox)e.Item.FindControl("txtywk1cj");
            TextBox txtywk2cj = (TextBox)e.Item.FindControl("txtywk2cj");
            TextBox txtzf = (TextBox)e.Item.FindControl("txtzf");


            // Parse errors, Substring errors and database errors all land in the catch below. They
            // show the message and skip the rebind, so the typed values stay in the boxes.
            try
            {
                // The first cell's text is used as zydm. This lookup matches hxlb '01' and ksfsm
                // '21' only, while cmdAdd_Click also accepts ksfsm '25' at this level.
                DataTable dt = new Admissions5.Component.Comm().GetList("select zzcj,wgycj,ywk1cj,ywk2cj,zf from zs_ss_xxfsbzk where nd='" +drpnd.SelectedValue + "' and hxlb='01' and zydm='" + e.Item.Cells[0].Text + "' and ksfsm='21'").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // An empty box counts as 0, and non-numeric text throws and is reported
                    // through the catch. For example, an empty box against a standard of 50 gives
                    // 0 < 50 and is rejected, while "55" passes. Checks stop at the first failing
                    // field.
                    if (int.Parse(txtzzcj.Text == "" ? "0" : txtzzcj.Text) < int.Parse(dt.Rows[0]["zzcj"].ToString()))
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "政治成绩不能低于校复试划线标准的政治成绩");
                        return;
                    }
                    if (int.Parse(txtwgycj.Text == "" ? "0" : txtwgycj.Text) < int.Parse(dt.Rows[0]["wgycj"].ToString()))
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "外国语成绩不能低于校复试划线标准的外国语成绩");
                        return;
                    }
                    if (int.Parse(txtywk1cj.Text == "" ? "0" : txtywk1cj.Text) < int.Parse(dt.Rows[0]["ywk1cj"].ToString()))
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "业务课1成绩不能低于校复试划线标准的业务课1成绩");
                        return;
                    }
                    if (int.Parse(txtywk2cj.Text == "" ? "0" : txtywk2cj.Text) < int.Parse(dt.Rows[0]["ywk2cj"].ToString()))
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "业务课2成绩不能低于校复试划线标准的业务课2成绩");
                        return;
                    }
                    if (int.Parse(txtzf.Text == "" ? "0" : txtzf.Text) < int.Parse(dt.Rows[0]["zf"].ToString()))
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "总分不能低于校复试划线标准的总分");
                        return;
                    }
                }
                else
                {
                    // No exact match, so the first four characters are tried; for example,
                    // "081202" becomes "0812". A code shorter than four characters throws here,
                    // and the catch reports it.
                    dt = new Admissions5.Component.Comm().GetList("select zzcj,wgycj,ywk1cj,ywk2cj,zf from zs_ss_xxfsbzk where nd='" + drpnd.SelectedValue + "' and hxlb='01' and zydm='" + e.Item.Cells[0].Text.Substring(0, 4) + "' and ksfsm='21'").Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        if (int.Parse(txtzzcj.Text == "" ? "0" : txtzzcj.Text) < int.Parse(dt.Rows[0]["zzcj"].ToString()))
                        {
                            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "政治成绩不能低于校复试划线标准的政治成绩");
                            return;
                        }
                        if (int.Parse(txtwgycj.Text == "" ? "0" : txtwgycj.Text) < int.Parse(dt.Rows[0]["wgycj"].ToString()))
                        {
                            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "外国语成绩不能低于校复试划线标准的外国语成绩");
                            return;
                        }
                        if (int.Parse(txtywk1cj.Text == "" ? "0" : txtywk1cj.Text) < int.Parse(dt.Rows[0]["ywk1cj"].ToString()))
                        {
                            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "业务课1成绩不能低于校复试划线标准的业务课1成绩");
                            return;
                        }
                        if (int.Parse(txtywk2cj.Text == "" ? "0" : txtywk2cj.Text) < int.Parse(dt.Rows[0]["ywk2cj"].ToString()))
                        {
                            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "业务课2成绩不能低于校复试划线标准的业务课2成绩");
                            return;
                        }
                        if (int.Parse(txtzf.Text == "" ? "0" : txtzf.Text) < int.Parse(dt.Rows[0]["zf"].ToString()))
                        {
                            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "总分不能低于校复试划线标准的总分");
                            return;
                        }
                    }
                    else
                    {
                        // The last fallback uses the first two characters, so "081202" becomes
                        // "08".
                        dt = new Admissions5.Component.Comm().GetList("select zzcj,wgycj,ywk1cj,ywk2cj,zf from zs_ss_xxfsbzk where nd='" + drpnd.SelectedValue + "' and hxlb='01' and zydm='" + e.Item.Cells[0].Text.Substring(0, 2) + "' and ksfsm='21'").Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            if (int.Parse(txtzzcj.Text == "" ? "0" : txtzzcj.Text) < int.Parse(dt.Rows[0]["zzcj"].ToString()))
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "政治成绩不能低于校复试划线标准的政治成绩");
                                return;
                            }
                            if (int.Parse(txtwgycj.Text == "" ? "0" : txtwgycj.Text) < int.Parse(dt.Rows[0]["wgycj"].ToString()))
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "外国语成绩不能低于校复试划线标准的外国语成绩");
                                return;
                            }
                            if (int.Parse(txtywk1cj.Text == "" ? "0" : txtywk1cj.Text) < int.Parse(dt.Rows[0]["ywk1cj"].ToString()))
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "业务课1成绩不能低于校复试划线标准的业务课1成绩");
                                return;
                            }
                            if (int.Parse(txtywk2cj.Text == "" ? "0" : txtywk2cj.Text) < int.Parse(dt.Rows[0]["ywk2cj"].ToString()))
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "业务课2成绩不能低于校复试划线标准的业务课2成绩");
                                return;
                            }
                            if (int.Parse(txtzf.Text == "" ? "0" : txtzf.Text) < int.Parse(dt.Rows[0]["zf"].ToString()))
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "总分不能低于校复试划线标准的总分");
                                return;
                            }
                        }
                        else
                        {
                            // When no standard exists at any of the three levels, nothing is
                            // written for this row.
                            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请维护校复试划线标准");
                            return;
                        }
                    }
                }


                //如果数据库中不存在记录，则增加记录，否则更新记录
                int iCount = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_ss_yxfsbzk where nd='" + drpnd.SelectedValue + "' and yxsh='" + drpyx.SelectedValue + "' and zydm='" + e.Item.Cells[0].Text + "'").ToString());
                string strSql = "";
                if (iCount == 0)
                {
                    // The insert has no column list, so it relies on zs_ss_yxfsbzk's column order:
                    // nd, yxsh, zydm, then the five values in box order.
                    strSql = "Insert zs_ss_yxfsbzk select '" + drpnd.SelectedValue + "','" + drpyx.SelectedValue + "','" + e.Item.Cells[0].Text + "',";
                    strSql += "'" + txtzzcj.Text + "','" + txtwgycj.Text + "','" + txtywk1cj.Text + "','" + txtywk2cj.Text + "','" + txtzf.Text + "'";
                }
                else
                {
                    // All five values are written as text literals exactly as typed, and an empty
                    // box is stored as an empty string.
                    strSql = "update zs_ss_yxfsbzk set zzcj='" + txtzzcj.Text + "',";
                    strSql += "wgycj='" + txtwgycj.Text + "',ywk1cj='" + txtywk1cj.Text + "',";
                    strSql += "ywk2cj='" + txtywk2cj.Text + "',zf='" + txtzf.Text + "'";
                    strSql += "where nd='" + drpnd.SelectedValue + "' and yxsh='" + drpyx.SelectedValue + "'";
                    strSql += " and zydm='" + e.Item.Cells[0].Text + "'";
                }
                new Admissions5.Component.Comm().ExecuteSql(strSql);

            }
            catch (Exception err)
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, err.Message);
                return;
            }
            // Reached only after a successful write, because every error path returns first.
            BindData();
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "保存成功！");
        }

        private void drphxlb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Validates and saves every row on the current grid page, then runs the department
        /// procedure and locks the department's standard.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            TextBox txtzzcj, txtwgycj, txtywk1cj, txtywk2cj, txtzf, txtzfc, txtdkj;
           
            // Each row is validated and written before the next row is checked. A failing row
            // returns, which leaves earlier rows written and skips the procedure and the lock.
            foreach (DataGridItem di in this.dgData.Items)
            {
                txtzzcj = (TextBox)di.FindControl("txtzzcj");
                txtwgycj = (TextBox)di.FindControl("txtwgycj");
                txtywk1cj = (TextBox)di.FindControl("txtywk1cj");
                txtywk2cj = (TextBox)di.FindControl("txtywk2cj");
                txtzf = (TextBox)di.FindControl("txtzf");
                txtzfc = (TextBox)di.FindControl("txtzfc");
                txtdkj = (TextBox)di.FindControl("txtdkj");

                  try
                  {
                      // At the exact-code level, ksfsm '21' or '25' both match. If both rows
                      // exist, Rows[0] is whichever the database returns first; the fallbacks
                      // below match only '21'.
                      DataTable dt= new Admissions5.Component.Comm().GetList("select zzcj,wgycj,ywk1cj,ywk2cj,zf from zs_ss_xxfsbzk where nd='" + drpnd.SelectedValue + "' and hxlb='01' and zydm='" + di.Cells[0].Text + "' and (ksfsm='21' or ksfsm='25')").Tables[0];
                      if (dt.Rows.Count > 0)
                      {
                          if (int.Parse(txtzzcj.Text == "" ? "0" : txtzzcj.Text) < int.Parse(dt.Rows[0]["zzcj"].ToString()))
                          {
                              // The second cell's text is prefixed to each message so the user can
                              // see which row failed.
                              Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "政治成绩不能低于校复试划线标准的政治成绩");
                              return;
                          }
                          if (int.Parse(txtwgycj.Text == "" ? "0" : txtwgycj.Text) < int.Parse(dt.Rows[0]["wgycj"].ToString()))
                          {
                              Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "外国语成绩不能低于校复试划线标准的外国语成绩");
                              return;
                          }
                          if (int.Parse(txtywk1cj.Text == "" ? "0" : txtywk1cj.Text) < int.Parse(dt.Rows[0]["ywk1cj"].ToString()))
                          {
                              Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "业务课1成绩不能低于校复试划线标准的业务课1成绩");
                              return;
                          }
                          if (int.Parse(txtywk2cj.Text == "" ? "0" : txtywk2cj.Text) < int.Parse(dt.Rows[0]["ywk2cj"].ToString()))
                          {
                              Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "业务课2成绩不能低于校复试划线标准的业务课2成绩");
                              return;
                          }
                          if (int.Parse(txtzf.Text == "" ? "0" : txtzf.Text) < int.Parse(dt.Rows[0]["zf"].ToString()))
                          {
                              Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "总分不能低于校复试划线标准的总分");
                              return;
                          }
                      }
                      else
                      {
                          // Same four-character, then two-character fallback as in
                          // dgData_UpdateCommand.
                          dt = new Admissions5.Component.Comm().GetList("select zzcj,wgycj,ywk1cj,ywk2cj,zf from zs_ss_xxfsbzk where nd='" + drpnd.SelectedValue + "' and hxlb='01' and zydm='" + di.Cells[0].Text.Substring(0, 4) + "' and ksfsm='21'").Tables[0];
                          if (dt.Rows.Count > 0)
                          {
                              if (int.Parse(txtzzcj.Text == "" ? "0" : txtzzcj.Text) < int.Parse(dt.Rows[0]["zzcj"].ToString()))
                              {
                                  Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "政治成绩不能低于校复试划线标准的政治成绩");
                                  return;
                              }
                              if (int.Parse(txtwgycj.Text == "" ? "0" : txtwgycj.Text) < int.Parse(dt.Rows[0]["wgycj"].ToString()))
                              {
                                  Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "外国语成绩不能低于校复试划线标准的外国语成绩");
                                  return;
                              }
                              if (int.Parse(txtywk1cj.Text == "" ? "0" : txtywk1cj.Text) < int.Parse(dt.Rows[0]["ywk1cj"].ToString()))
                              {
                                  Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "业务课1成绩不能低于校复试划线标准的业务课1成绩");
                                  return;
                              }
                              if (int.Parse(txtywk2cj.Text == "" ? "0" : txtywk2cj.Text) < int.Parse(dt.Rows[0]["ywk2cj"].ToString()))
                              {
                                  Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "业务课2成绩不能低于校复试划线标准的业务课2成绩");
                                  return;
                              }
                              if (int.Parse(txtzf.Text == "" ? "0" : txtzf.Text) < int.Parse(dt.Rows[0]["zf"].ToString()))
                              {
                                  Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "总分不能低于校复试划线标准的总分");
                                  return;
                              }
                          }
                          else
                          {
                              dt = new Admissions5.Component.Comm().GetList("select zzcj,wgycj,ywk1cj,ywk2cj,zf from zs_ss_xxfsbzk where nd='" + drpnd.SelectedValue + "' and hxlb='01' and zydm='" + di.Cells[0].Text.Substring(0, 2) + "' and ksfsm='21'").Tables[0];
                              if (dt.Rows.Count > 0)
                              {
                                  if (int.Parse(txtzzcj.Text == "" ? "0" : txtzzcj.Text) < int.Parse(dt.Rows[0]["zzcj"].ToString()))
                                  {
                                      Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "政治成绩不能低于校复试划线标准的政治成绩");
                                      return;
                                  }
                                  if (int.Parse(txtwgycj.Text == "" ? "0" : txtwgycj.Text) < int.Parse(dt.Rows[0]["wgycj"].ToString()))
                                  {
                                      Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "外国语成绩不能低于校复试划线标准的外国语成绩");
                                      return;
                                  }
                                  if (int.Parse(txtywk1cj.Text == "" ? "0" : txtywk1cj.Text) < int.Parse(dt.Rows[0]["ywk1cj"].ToString()))
                                  {
                                      Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "业务课1成绩不能低于校复试划线标准的业务课1成绩");
                                      return;
                                  }
                                  if (int.Parse(txtywk2cj.Text == "" ? "0" : txtywk2cj.Text) < int.Parse(dt.Rows[0]["ywk2cj"].ToString()))
                                  {
                                      Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "业务课2成绩不能低于校复试划线标准的业务课2成绩");
                                      return;
                                  }
                                  if (int.Parse(txtzf.Text == "" ? "0" : txtzf.Text) < int.Parse(dt.Rows[0]["zf"].ToString()))
                                  {
                                      Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "总分不能低于校复试划线标准的总分");
                                      return;
                                  }
                              }
                              else
                              {
                                  // No standard at any level stops the whole save at this row.
                                  Admissions5.SystemFramework.PageCtrl.ShowMessage(this, di.Cells[1].Text + "请维护校复试划线标准");
                                  return;
                              }
                          }
                      }
                    //如果数据库中不存在记录，则增加记录，否则更新记录
                    int iCount = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_ss_yxfsbzk where nd='" + drpnd.SelectedValue + "' and yxsh='" + drpyx.SelectedValue + "' and zydm='" + di.Cells[0].Text + "'").ToString());
                    string strSql = "";
                    if (iCount == 0)
                    {
                        strSql = "Insert zs_ss_yxfsbzk select '" + drpnd.SelectedValue + "','" + drpyx.SelectedValue + "','" + di.Cells[0].Text + "',";
                        strSql += "'" + txtzzcj.Text + "','" + txtwgycj.Text + "','" + txtywk1cj.Text + "','" + txtywk2cj.Text + "','" + txtzf.Text + "'";
                    }
                    else
                    {
                        strSql = "update zs_ss_yxfsbzk set zzcj='" + txtzzcj.Text + "',";
                        strSql += "wgycj='" + txtwgycj.Text + "',ywk1cj='" + txtywk1cj.Text + "',";
                        strSql += "ywk2cj='" + txtywk2cj.Text + "',zf='" + txtzf.Text + "'";
                        strSql += "where nd='" + drpnd.SelectedValue + "' and yxsh='" + drpyx.SelectedValue + "'";
                        strSql += " and zydm='" + di.Cells[0].Text + "'";
                    }
                    // The fs pair is always deleted first, so clearing either box removes the
                    // stored pair.
                    new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_fsdkjfgzb where nd='" + drpnd.SelectedValue + "' and yxsh='" + drpyx.SelectedValue + "' and zydm='" + di.Cells[0].Text + "'");
                    // A pair is stored only when both boxes are non-empty. Single quotes are
                    // doubled here, which the score boxes do not get.
                    if (txtdkj.Text != "" && txtzfc.Text != "")
                    {
                        new Admissions5.Component.Comm().ExecuteSql(" delete from zs_ss_fsdkjfgzb where  nd='" + drpnd.SelectedValue + "' and yxsh='" + drpyx.SelectedValue + "' and zydm='" + di.Cells[0].Text + "'  Insert zs_ss_fsdkjfgzb select '" + drpnd.SelectedValue + "','" + drpyx.SelectedValue + "','" + di.Cells[0].Text + "','" + txtzfc.Text.Replace("'", "''") + "','" + txtdkj.Text.Replace("'", "''") + "'");
                    }
                    // The score row is written after the fs pair, so a failure here leaves the new
                    // pair already in place.
                    new Admissions5.Component.Comm().ExecuteSql(strSql);
                }
                catch (Exception err)
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, err.Message);
                    return;
                }
            }
            // Rebinds before the procedure runs, so the grid shows the values just saved.
            BindData();

            //计算达线考生
            SqlParameter[] param = new SqlParameter[1];
            // Gets the selected department, or "%" when the placeholder is selected.
            param[0] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            if (drpyx.SelectedValue != "")
                param[0].Value = drpyx.SelectedValue;
            else
                param[0].Value = "%";
            // Runs once after all rows are saved; the confirm text added in Page_Load warns that
            // saving triggers this automatic processing for all candidates.
            new Admissions5.Component.Comm().ExecuteStored("zs_ss_proc_yxfshx", param);

            //所有考生马上进行复试资格确认，并关闭本院系的标准维护
            new Admissions5.Component.Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + drpyx.SelectedValue + "' and lb='S5' and gndm='yxfsbzwh'");
            // Gnkfsz reads the session department, not drpyx, so the lock shows at once only when
            // the two match; for users without a session department it does nothing.
            Gnkfsz();

            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "保存成功！");
        }
       

        /// <summary>
        /// Rebinds the grid, then reapplies the lock check so a locked department's rows are
        /// disabled again.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
            Gnkfsz();
        }

        /// <summary>
        /// The department list is rebuilt first because it is filtered by the chosen year; the grid
        /// then binds with the rebuilt list's selection.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
            BindData();
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // Reads zs_ss_yxfsbzk directly for the chosen year across all departments, so only
            // saved standards appear, unlike the grid, which lists every entry of zs_ss_zydm.
            // Names are looked up from py_xs and py_zy.
            string strSql = "select yxsh,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),";
            strSql += "zydm,zymc=(select mc from py_zy where zydm=a.zydm)";
            strSql += ",zzcj,wgycj,ywk1cj,ywk2cj,zf,";
            strSql += "fs1=(select fs1 from zs_ss_fsdkjfgzb where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm),";
            strSql += "fs2=(select fs2 from zs_ss_fsdkjfgzb where nd=a.nd and yxsh=a.yxsh and zydm=a.zydm)";
            strSql += " from zs_ss_yxfsbzk a where nd='" + drpnd.SelectedValue + "'";
            string FileName = "";

             FileName = "yxfsbz";
                

            // A fresh GUID without hyphens gives each export its own folder, so two exports never
            // share the path of yxfsbz.dbf.
            string sSubDir = Guid.NewGuid().ToString("N");
            SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(this.Server.MapPath("../dbf/" + sSubDir + "/"), FileName, SystemFramework.DbFileMapDataSet.TableType.Card);
            System.Data.DataSet myDs = new Admissions5.Component.Comm().GetList(strSql);
            string sDbf = "";
            // Convert's boolean result decides the outcome. On success, a script opens the written
            // file's relative path in a new browser window; otherwise, a failure message is shown.
            if (dbMap.Convert(myDs))
            {
                sDbf = "../dbf/" + sSubDir + "/" + FileName + ".dbf";
                this.Response.Write("<script language=javascript>window.open('" + sDbf + "')</script>");
            }
            else
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
               

        }

        



    }
}
