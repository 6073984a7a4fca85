/*
 * Lists candidates from zs_bbk and rooms from zs_jsjbxx, and lets the user create or remove
 * zs_bs_kcap rows. Each row links a candidate ksbh to a room jsbh, a kch, a unit code dydm ('1',
 * '2' or '3') and a seat order kept in bz. BindGrid builds the candidate query from the
 * rdowp/rdoyp mode, the unit checkboxes, the practical-course box and the ksbh range, and
 * BindGrid1 fills the room grid with capacity and assigned counts. Every handler changes control
 * state or table rows and then rebinds one or both grids. The current page of each grid is kept in
 * Session["page"] and Session["page1"], and the assign and remove actions read the checked rows of
 * both grids on the same postback.
 */
using System;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Text;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Web.Admissions3
{
	/// <summary>
	/// Code-behind for the room-assignment page; all data access goes through Comm.GetList and
	/// Comm.ExecuteSql with SQL built as strings.
	/// </summary>
	public class ExamRoomAssignmentPage : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label lblNum;
        /// <summary>
        /// Candidate grid: Cells[0] holds the chkSel checkbox and Cells[1] the ksbh text that
        /// GetChkID collects.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox txtAssignNo;
        protected System.Web.UI.WebControls.Button btnDel1;
        protected System.Web.UI.WebControls.Button btnDelXs1;
        protected System.Web.UI.WebControls.Button btnAutoAssign;
        protected System.Web.UI.WebControls.Button btnRemoveAssign;
        /// <summary>
        /// Room grid bound to jsdm, dz, ksrl, yprs, kch; code reads Cells[0] as the room code,
        /// Cells[2] as capacity and Cells[3] as the assigned count.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid roomGrid;
        protected System.Web.UI.WebControls.Label roomCountLabel;
        /// <summary>
        /// When rdowp is checked BindGrid lists candidates still lacking rows, otherwise it lists
        /// existing assignments.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdowp;
        protected System.Web.UI.WebControls.RadioButton rdoyp;
        protected System.Web.UI.WebControls.TextBox txtSearchRoom;
        protected System.Web.UI.WebControls.LinkButton Linkbutton4;
        protected System.Web.UI.HtmlControls.HtmlTable tblRoomInfo;
        protected System.Web.UI.WebControls.CheckBox chkSelectAll;
        protected System.Web.UI.WebControls.CheckBox chkUnit1;
        protected System.Web.UI.WebControls.CheckBox chkUnit2;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.TextBox txtExamNoEnd;
        protected System.Web.UI.WebControls.TextBox txtExamNoStart;
        protected System.Web.UI.WebControls.CheckBox chkPracticalCourse;
        protected System.Web.UI.WebControls.Label lblAssignedSeatTotal;
        /// <summary>
        /// Filled only by JSchkSel_CheckedChanged with capacity minus assigned count over the
        /// checked rooms.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblSeatsRemaining;
        /// <summary>
        /// Checking it checks all three unit boxes (see chkAllUnits_CheckedChanged); any
        /// single-unit handler clears it.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkAllUnits;
        protected System.Web.UI.WebControls.CheckBox chkUnit3;

        private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs only on the first request; later requests keep control state from view state
            // and rebind in the handlers.
            if (!this.Page.IsPostBack)
            {
                // All unit boxes start checked so the first BindGrid passes its "select a unit"
                // guard.
                this.chkAllUnits.Checked = true;
                this.chkUnit1.Checked = true;
                this.chkUnit2.Checked = true;
                this.chkUnit3.Checked = true;
                BindGrid();
                BindGrid1();
            }
        }
        /// <summary>
        /// Builds one SELECT for the candidate grid, runs it and binds it to dgData at the page
        /// saved in Session["page"]; it also flips which of the assign and remove buttons is
        /// enabled for the mode.
        /// </summary>
        private void BindGrid()
        {
             string StrSql="";
             // Rebinding replaces the rows, so the header select-all box is cleared to match.
             chkSelectAll.Checked = false;
             // With no unit box checked nothing is queried and the grid keeps its previous rows.
             if(!this.chkAllUnits.Checked && !this.chkUnit1.Checked && !this.chkUnit2.Checked && !this.chkUnit3.Checked)
             {
                  PageCtrl.ShowMessage(this,"请选择单元!");
                  return;
              }
              else
              {
                // Unassigned mode: kch, zwh and dydm are empty placeholder columns so the grid has
                // the same columns as in assigned mode.
                if (rdowp.Checked == true)
                {
                     StrSql += "select ksbh,xm,bkyxsmc,kch='',zwh='','' dydm";
                     // Restricts to the rxjj and the sqrq window read from the zs_bszsbmsz row
                     // with currentxq='1'.
                     StrSql += " from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between " +
                         "(select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
                    // Each checked unit adds its own NOT IN, and the conditions are ANDed. With
                    // units 1 and 2 checked, only candidates lacking both a unit-1 and a unit-2
                    // row are listed.
                    if(this.chkUnit1.Checked == true)
                        StrSql += " and a.ksbh not in(select ksbh from zs_bs_kcap where dydm='1')";
                    if (this.chkUnit2.Checked == true)
                        StrSql += " and a.ksbh not in(select ksbh from zs_bs_kcap where dydm='2')";
                    if (this.chkUnit3.Checked == true)
                        StrSql += " and a.ksbh not in(select ksbh from zs_bs_kcap where dydm='3')";
                    // Excludes candidates with any zs_bs_kcap row at all, which already covers the
                    // three per-unit exclusions.
                    if(this.chkAllUnits.Checked == true)
                        StrSql += " and a.ksbh not in(select ksbh from zs_bs_kcap)";
                    // Keeps only candidates whose ywk2m is a zs_bs_kskm subject with sjkm='1'.
                    if (this.chkPracticalCourse.Checked == true)
                        StrSql += " and a.ywk2m in(select kskmdm from zs_bs_kskm where sjkm='1')";
                    // Auto-assign is offered only while unassigned candidates are listed; removal
                    // only in assigned mode.
                    btnAutoAssign.Enabled = true;
                    btnRemoveAssign.Enabled = false;
                 }
                 else
                 {
                     // Assigned mode: each block below replaces StrSql with "=". When several
                     // boxes are checked the last one wins, so All beats unit 3, unit 3 beats unit
                     // 2, and unit 2 beats unit 1.
                     if (chkUnit1.Checked)
                     {
                         // Scalar subqueries pull this unit's kch, dydm and bz, with bz shown as
                         // zwh.
                         StrSql = "select ksbh,xm,bkyxsmc,kch=(select kch from zs_bs_kcap where ksbh=a.ksbh and dydm='1'),";
                         StrSql += "dydm=(select dydm from zs_bs_kcap where ksbh=a.ksbh and dydm='1'),zwh=(select bz from zs_bs_kcap where ksbh=a.ksbh and dydm='1')";
                         StrSql += " from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
                             " and (select wbjzrq from zs_bszsbmsz where currentxq='1') and a.ksbh in(select ksbh from zs_bs_kcap where dydm='1')";
                         if (chkPracticalCourse.Checked == true)
                             StrSql += " and a.ksbh in(select ksbh from zs_bbk where ywk2m in (select kskmdm from zs_bs_kskm where sjkm='1'))";
                     }
                     if (chkUnit2.Checked)
                     {
                         StrSql = "select ksbh,xm,bkyxsmc,kch=(select kch from zs_bs_kcap where ksbh=a.ksbh and dydm='2'),";
                         StrSql += "dydm=(select dydm from zs_bs_kcap where ksbh=a.ksbh and dydm='2'),zwh=(select bz from zs_bs_kcap where ksbh=a.ksbh and dydm='2')";
                         StrSql += " from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
                             " and (select wbjzrq from zs_bszsbmsz where currentxq='1') and a.ksbh in(select ksbh from zs_bs_kcap where dydm='2')";
                         if (chkPracticalCourse.Checked == true)
                             StrSql += " and a.ksbh in(select ksbh from zs_bbk where ywk2m in (select kskmdm from zs_bs_kskm where sjkm='1'))";
                     }
                     if (chkUnit3.Checked)
                     {
                         StrSql = "select ksbh,xm,bkyxsmc,kch=(select kch from zs_bs_kcap where ksbh=a.ksbh and dydm='3'),";
                         StrSql += "dydm=(select dydm from zs_bs_kcap where ksbh=a.ksbh and dydm='3'),zwh=(select bz from zs_bs_kcap where ksbh=a.ksbh and dydm='3')";
                         StrSql += " from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
                             " and (select wbjzrq from zs_bszsbmsz where currentxq='1') and a.ksbh in(select ksbh from zs_bs_kcap where dydm='3')";
                         if (chkPracticalCourse.Checked == true)
                             StrSql += " and a.ksbh in(select ksbh from zs_bbk where ywk2m in (select kskmdm from zs_bs_kskm where sjkm='1'))";
                     }
                     if (chkAllUnits.Checked)
                     {
                         // All-units query reads zs_bs_kcap directly with alias a, so there is one
                         // row per assignment. A candidate placed in all three units appears three
                         // times, and the later a.ksbh filters and ORDER BY still apply.
                         StrSql = "select ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh),bkyxsmc=(select bkyxsmc from zs_bbk where ksbh=a.ksbh)," +
                           "kch,dydm,ywk2m=(select ywk2m from zs_bbk where ksbh=a.ksbh),bz as zwh from zs_bs_kcap a where 1=1";

                         if (chkPracticalCourse.Checked == true)
                             StrSql += " and a.ksbh in(select ksbh from zs_bbk where ywk2m in (select kskmdm from zs_bs_kskm where sjkm='1'))";

                     }
                     // The reverse of the button states set in unassigned mode.
                     btnAutoAssign.Enabled = false;
                     btnRemoveAssign.Enabled = true;
                 }
                 // Start and end both given: inclusive string comparison on ksbh, so start "A001"
                 // and end "A010" includes "A005". Start only: substring match. An end with no
                 // start is ignored.
                 if (txtExamNoStart.Text.Trim() != "")
                 {
                     if (txtExamNoEnd.Text.Trim() != "")
                         StrSql += " and a.ksbh>='" + txtExamNoStart.Text.Replace("'", "''") + "' and a.ksbh<='" + txtExamNoEnd.Text.Replace("'", "''") + "'";
                     else
                         StrSql += " and a.ksbh like '%" + txtExamNoStart.Text.Replace("'", "''") + "%'";
                 }
                 StrSql += "  order by a.ksbh ";
                
                 // Uses only the first table of the result set.
                 DataTable dt = new Comm().GetList(StrSql).Tables[0];
                 // The count covers all matching rows, not just the visible page.
                 lblNum.Text = "(共:" + dt.Rows.Count.ToString() + "人)";
                 // Restores the page set by dgData_PageIndexChanged, with "0" passed to
                 // Tools.IsNull as the fallback.
                 dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["page"], "0").ToString());
                 dgData.DataSource = dt.DefaultView;
                 // A saved page can be past the end after the filter shrinks the result. For
                 // example, at ten rows a page, page index 4 with only 8 rows fails, so the catch
                 // moves to the last page and binds again.
                 try
                 {
                     dgData.DataBind();
                 }
                 catch
                 {
                    dgData.CurrentPageIndex = dgData.PageCount - 1;
                    dgData.DataBind();
                 }
              }
        }
        /// <summary>
        /// Fills roomGrid with every zs_jsjbxx room sorted by dz. Each row carries its capacity
        /// ksrl, yprs as the count of distinct ksbh assigned to it, and its kch. It then totals
        /// yprs over the rows shown.
        /// </summary>
        private void BindGrid1()
        {
            StringBuilder StrSql=new StringBuilder();
            StrSql.Append("select jsdm,dz,ksrl,yprs=");
            StrSql.Append("(select count(distinct ksbh) from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm),");
            // The kch column is a scalar subquery over distinct kch for the room;
            // btnAutoAssign_Click reuses a room's existing kch so each room keeps a single one.
            StrSql.Append("kch=(select distinct kch from zs_bs_kcap where  jsbh=zs_jsjbxx.jsdm) from zs_jsjbxx order by dz");
            DataView dv= new Comm().GetList(StrSql.ToString()).Tables[0].DefaultView;
            roomCountLabel.Text="(共:"+dv.Count.ToString()+"教室)";  
            // Session["page1"] is shared with Linkbutton4_Click and roomGrid_PageIndexChanged.
            roomGrid.CurrentPageIndex = int.Parse(Tools.IsNull(Session["page1"], "0").ToString());
            roomGrid.DataSource=dv;
            // Same out-of-range page recovery as in BindGrid.
            try
            {
                roomGrid.DataBind();
            }
            catch
            {
                roomGrid.CurrentPageIndex = roomGrid.PageCount - 1;
                roomGrid.DataBind();
            }
            // Sums Cells[3] (yprs) over the items on the current page only. Two visible rooms with
            // 12 and 30 give 42; empty cells are skipped.
            int ypzws = 0;
            foreach (DataGridItem dm in roomGrid.Items)
            {
                if (dm.Cells[3].Text != "")
                    ypzws += int.Parse(dm.Cells[3].Text);
            }
            lblAssignedSeatTotal.Text = ypzws.ToString();
        }
        		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the control handlers before base.OnInit, so
		/// they are in place before Load and postback events are raised.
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
            btnAutoAssign.Click += new System.EventHandler(btnAutoAssign_Click);
            btnRemoveAssign.Click += new System.EventHandler(btnRemoveAssign_Click);
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            this.rdowp.CheckedChanged += new System.EventHandler(this.rdowp_CheckedChanged);
            this.rdoyp.CheckedChanged += new System.EventHandler(this.rdoyp_CheckedChanged);
            this.chkAllUnits.CheckedChanged += new System.EventHandler(this.chkAllUnits_CheckedChanged);
            this.chkUnit1.CheckedChanged += new System.EventHandler(this.chkUnit1_CheckedChanged);
            this.chkUnit2.CheckedChanged += new System.EventHandler(this.chkUnit2_CheckedChanged);
            this.chkUnit3.CheckedChanged += new System.EventHandler(this.chkUnit3_CheckedChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);      
            this.chkPracticalCourse.CheckedChanged += new System.EventHandler(this.chkPracticalCourse_CheckedChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
            this.roomGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.roomGrid_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// Only rebinds the candidate grid with the current filters.
        /// </summary>
        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
           BindGrid();
        }

        /// <summary>
        /// Adds row hover colouring and a delete confirmation to dgData items as they are created.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // When confirm returns false the click is cancelled on the client and no postback
            // happens.
            System.Web.UI.WebControls.LinkButton ld = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("Linkbutton2");
            if (ld != null)
            {
                //----删除时添加确认提示
                ld.Attributes.Add("onclick", "return confirm('确定要删除该学生信息吗?')");
            }

        }

        /// <summary>
        /// Checks that no more than one room is ticked, then rebinds the candidate grid; it writes
        /// no data.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string chkId = "";
            chkId = GetJsChkID();
            String[] a_chkId = chkId.Split(',');
            try
            {
                // Split on an empty string yields one element, so zero ticked rooms also passes
                // this check.
                if (a_chkId.Length > 1)
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "只允许选择一个教室！");
                    return;
                }

            }
            catch (Exception)
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "分配出错，请与管理员联系!");
            }
            BindGrid();


        }

        /// <summary>
        /// Deletes the zs_xj row whose id is the grid's DataKeys entry for the clicked item, then
        /// rebinds.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Comm cm = new Comm();
            cm.ExecuteSql("delete from zs_xj where id='" + Convert.ToString(dgData.DataKeys[e.Item.ItemIndex]).Replace("'", "''") + "'");
            BindGrid();
        }
        //--------取得选择ID--------
        private string GetChkID()
        {
            // Joins Cells[1] of every row on the current page whose chkSel is checked. Checked
            // rows "A1" and "A3" give "A1,A3"; no checked rows give "".
            int i = 0;
            string idstr = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem Item = dgData.Items[i];
                CheckBox cb = (CheckBox)Item.FindControl("chkSel");
                if (cb.Checked)
                {
                    idstr = idstr + Item.Cells[1].Text + ",";
                }
            }
            if (idstr != "")
                idstr = idstr.Substring(0, idstr.Length - 1);  //去掉最后的逗号
            return idstr;
        }
        //--------取得教室选择ID--------
        private string GetJsChkID()
        {
            // Returns the ItemIndex of each checked room row, not its code. Checking the first and
            // third rows gives "0,2". The indexes refer to the current page's items, so callers
            // must resolve them through roomGrid.Items before any rebind.
            int i = 0;
            string idstr = "";
            for (i = 0; i < roomGrid.Items.Count; i++)
            {
                DataGridItem Item = roomGrid.Items[i];
                CheckBox cb = (CheckBox)Item.FindControl("JSchkSel");                          
                if (cb.Checked == true)
                {                 
                    idstr = idstr+Item.ItemIndex+",";
                }
            }
            if(idstr != "")
                idstr = idstr.Substring(0, idstr.Length - 1);  //去掉最后的逗号
            return idstr;
        }
        //删除学籍信息
        private void btnDelXs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Deletes the zs_xj rows whose id matches each selected Cells[1] value.
            string idstr = "";
            idstr = GetChkID();
            String[] a_idstr = idstr.Split(',');

            // An empty selection only writes an alert script; splitting "" above produced one
            // empty element that is never used.
            if (idstr == "")
            {
                //显示错误信息
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            }
            else
            {
                for (int i = 0; i < a_idstr.Length; i++)
                {
                    new Comm().ExecuteSql("Delete from zs_xj where id='" + a_idstr[i].Replace("'", "''") + "'");
                }
            }
            BindGrid();
        }

        private void rdoyp_CheckedChanged(object sender, System.EventArgs e)
        {
            // Switching mode rebinds so the grid and the enabled buttons follow the new mode.
            BindGrid();
            chkSelectAll.Checked = false;
        }

        private void rdowp_CheckedChanged(object sender, System.EventArgs e)
        {
           BindGrid();
           chkSelectAll.Checked = false;
        }

        /// <summary>
        /// Shows a success message and rebinds; it writes nothing itself.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
           PageCtrl.ShowMessage(this,"保存成功"); 
           BindGrid();
        }

        /// <summary>
        /// Clears xh on the zs_xj rows for the selected ids, leaving the rows in place.
        /// </summary>
        private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string idstr = "";
            idstr = GetChkID();
            String[] a_idstr = idstr.Split(',');

            if (idstr == "")
            {
                //显示错误信息
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            }
            else
            {
                for (int i = 0; i < a_idstr.Length; i++)
                {
                    new Comm().ExecuteSql("update zs_xj set xh='' where id='" + a_idstr[i].Replace("'", "''") + "'");
                }
            }
            BindGrid();
        }

        /// <summary>
        /// Fills the ticked rooms in tick order with the ticked candidates in grid order. Each room
        /// gets only up to its free seats, and seat numbers continue after the room's existing
        /// count. Each checked unit gets a delete-then-insert zs_bs_kcap row. Rooms that already
        /// have rows keep their kch; empty rooms get a new one.
        /// </summary>
        private void btnAutoAssign_Click(object sender, System.EventArgs e)
        {
            try
            {
                int s = 0;      //按教室循环的变量
                int k = 0;      //按学生循环的变量
                // s1 is how many candidates went into rooms that have filled; k1 is how many went
                // into the current room.
                int s1 = 0;
                int k1 = 0;
                int kch;
                Comm cm;
                string StrSql = "";
                // The next kch for an empty room is the current maximum plus one, or 1 when the
                // table is empty or the maximum is null.
                StrSql = "select max(kch) as kch  from zs_bs_kcap";
                DataTable dt = new Comm().GetList(StrSql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["kch"].ToString() != "")
                        kch = int.Parse(dt.Rows[0]["kch"].ToString()) + 1;
                    else
                        kch = 1;
                }
                else
                {
                    kch = 1;
                }
                string jsId = "";
                string ksId = "";
                jsId = GetJsChkID();
                ksId = GetChkID();
                String[] a_jsId = jsId.Split(',');
                String[] a_ksId = ksId.Split(',');
                // These early returns leave the try before the rebinds at the end, so the grids
                // stay as they were.
                if (ksId == "")
                {
                    Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                    return;
                }
                if (jsId == "")
                {
                    Response.Write("<SCRIPT>alert('请选择教室!')</SCRIPT>");
                    return;
                }
                int order = 1;       //座位号
                for (; s < a_jsId.Length; s++)
                {
                    // Room code from Cells[0] of the ticked row, looked up by the index from
                    // GetJsChkID.
                    string jsbh = roomGrid.Items[Convert.ToInt32(a_jsId[s])].Cells[0].Text.Replace("'", "''");
                    DataTable jsyprs = new Comm().GetList("select count(distinct ksbh) as aprs from zs_bs_kcap " +
                        " where  jsbh='" + jsbh + "'").Tables[0];
                    // Seat numbering continues after the candidates already in the room: 28 placed
                    // gives first new seat 29.
                    order = Convert.ToInt32(jsyprs.Rows[0]["aprs"].ToString()) + 1;

                    // The room's existing kch, if any, is reused so the room keeps a single kch.
                    DataTable jskch = new Comm().GetList("select distinct kch from zs_bs_kcap where jsbh='" + jsbh + "'").Tables[0];

                    // A room whose count already reaches its capacity (Cells[2]) is skipped and k
                    // is unchanged.
                    if (Convert.ToInt32(jsyprs.Rows[0]["aprs"].ToString()) < int.Parse(roomGrid.Items[Convert.ToInt32(a_jsId[s])].Cells[2].Text))
                    {
                        for (; k < a_ksId.Length; k++)
                        {
                            // Free seats = capacity - assigned. Trace: room R1 has 30 seats with
                            // 28 taken, room R2 is empty, and five candidates are ticked. R1 takes
                            // candidates 0 and 1 at seats 29 and 30; at k=2 the else branch runs.
                            // R2 then takes candidates 2 to 4 at seats 1 to 3 under the new kch.
                            if (k1 < int.Parse(roomGrid.Items[Convert.ToInt32(a_jsId[s])].Cells[2].Text) -
                                Convert.ToInt32(jsyprs.Rows[0]["aprs"].ToString()))
                            {
                                string cnsh = a_ksId[k].ToString().Trim().Replace("'", "''");
                                DataTable ysh = new Comm().GetList("select ksbh from zs_bbk where  ksbh='" + cnsh + "'").Tables[0];
                                    // The delete and insert go in one batch, so a candidate keeps
                                    // at most one row per unit and re-assigning moves it.
                                    if (jskch.Rows.Count > 0)             //如果该教室已安排
                                    {
                                        if (chkUnit1.Checked == true)
                                        {
                                            cm = new Comm();
                                            cm.ExecuteSql("Delete from zs_bs_kcap where ksbh='" + cnsh + "'" +
                                                " and dydm='1' " + 
                                                " insert into zs_bs_kcap(ksbh,jsbh,kch,dydm,bz) values('" +
                                            cnsh + "','" + jsbh + "','" +
                                             jskch.Rows[0]["kch"].ToString().Replace("'", "''") + "','1','" + order + "')");
                                        }
                                        if (chkUnit2.Checked == true)
                                        {
                                            cm = new Comm();
                                            cm.ExecuteSql("Delete from zs_bs_kcap where ksbh='" + cnsh + "'" +
                                                " and dydm='2' insert into zs_bs_kcap(ksbh,jsbh,kch,dydm,bz) values('" +
                                            cnsh + "','" + jsbh + "','" +
                                             jskch.Rows[0]["kch"].ToString().Replace("'", "''") + "','2','" + order + "')");
                                        }
                                        if (chkUnit3.Checked == true)
                                        {
                                            cm = new Comm();
                                            cm.ExecuteSql("Delete from zs_bs_kcap where ksbh='" + cnsh + "'" +
                                                " and dydm='3' insert into zs_bs_kcap(ksbh,jsbh,kch,dydm,bz) values('" +
                                            cnsh + "','" + jsbh + "','" +
                                             jskch.Rows[0]["kch"].ToString().Replace("'", "''") + "','3','" + order + "')");
                                        }
                                    }
                                    else
                                    {                               //如果该教室未安排
                                        // Empty room: the running kch is used, which is advanced
                                        // each time a room fills.
                                        if (chkUnit1.Checked == true)
                                        {
                                            cm = new Comm();
                                            cm.ExecuteSql("Delete from zs_bs_kcap where ksbh='" + cnsh + "'" +
                                                " and dydm='1' insert into zs_bs_kcap(ksbh,jsbh,kch,dydm,bz) values('" +
                                            cnsh + "','" + jsbh +
                                            "','" + kch + "','1','" + order + "')");
                                        }
                                        if (chkUnit2.Checked == true)
                                        {
                                            cm = new Comm();
                                            cm.ExecuteSql("Delete from zs_bs_kcap where ksbh='" + cnsh + "'" +
                                                " and dydm='2' insert into zs_bs_kcap(ksbh,jsbh,kch,dydm,bz) values('" +
                                            cnsh + "','" + jsbh +
                                            "','" + kch + "','2','" + order + "')");
                                        }
                                        if (chkUnit3.Checked == true)
                                        {
                                            cm = new Comm();
                                            cm.ExecuteSql("Delete from zs_bs_kcap where ksbh='" + cnsh + "'" +
                                                " and dydm='3' insert into zs_bs_kcap(ksbh,jsbh,kch,dydm,bz) values('" +
                                            cnsh + "','" + jsbh +
                                            "','" + kch + "','3','" + order + "')");
                                        }
                                    }
                                    // k1 and order advance only when a candidate is placed.
                                    k1 = k1 + 1;
                                    order = order + 1;
                            }
                            else
                            {
                                // Room full: k points to the first unplaced candidate (break skips
                                // k++), s1 adds this room's placements, and the next room gets a
                                // fresh kch. Candidates left when all ticked rooms are full get no
                                // rows.
                                k = s1 + k1;
                                s1 = s1 + k1;
                                k1 = 0;
                                order = 1;
                                kch = kch + 1;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception objErr)
            {
                // Rows written before the exception stay in place; only the message is shown.
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "保存出错! " + objErr.Message.ToString());
            }
            // Both grids are rebound so the candidate list and the room counts show the new rows.
            BindGrid();
            BindGrid1();
        }
        /// <summary>
        /// Deletes the zs_bs_kcap row for each ticked candidate and each checked unit box among 1
        /// to 3.
        /// </summary>
        private void btnRemoveAssign_Click(object sender, System.EventArgs e)
        {
            // Same unit guard as BindGrid.
            if (!chkAllUnits.Checked && !chkUnit1.Checked && !chkUnit2.Checked && !chkUnit3.Checked)
            {
                PageCtrl.ShowMessage(this, "请选择单元");
                return;
            }
            string idstr = "";
            idstr = GetChkID();
            String[] a_idstr = idstr.Split(',');

            if (idstr == "")
            {
                //显示错误信息
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            }
            else
            {
                // One DELETE per candidate per checked unit; candidates with no matching row are
                // unaffected.
                for (int i = 0; i < a_idstr.Length; i++)
                {
                    if (chkUnit1.Checked == true)
                        new Comm().ExecuteSql("delete from zs_bs_kcap  where ksbh='" + a_idstr[i].Replace("'", "''") + "' and dydm='1'");
                    if (chkUnit2.Checked == true)
                        new Comm().ExecuteSql("delete from zs_bs_kcap  where ksbh='" + a_idstr[i].Replace("'", "''") + "' and dydm='2'");
                    if (chkUnit3.Checked == true)
                        new Comm().ExecuteSql("delete from zs_bs_kcap  where ksbh='" + a_idstr[i].Replace("'", "''") + "' and dydm='3'");
                }
            }
            // Both grids are rebound because room counts change as rows are removed.
            BindGrid();
            BindGrid1();
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Saved in Session so BindGrid reopens this page on later rebinds.
            Session["page"] = e.NewPageIndex;
            BindGrid();
        }
        private void roomGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Saved in Session for BindGrid1 and Linkbutton4_Click.
            Session["page1"] = e.NewPageIndex;
            BindGrid1();
        }

        /// <summary>
        /// Rebinds the room grid with the BindGrid1 query limited to rooms whose dz contains the
        /// search text, at 15 rows a page. Unlike BindGrid1 it leaves lblAssignedSeatTotal
        /// unchanged, and the next BindGrid1 call drops the filter.
        /// </summary>
        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("select jsdm,dz,ksrl,yprs=");
            sbSql.Append("(select count(distinct ksbh) from zs_bs_kcap");
            sbSql.Append(" where jsbh=zs_jsjbxx.jsdm),kch=(select distinct kch from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm)");
            sbSql.Append(" from zs_jsjbxx where dz like '%" + txtSearchRoom.Text.Replace("'", "''") + "%' order by dz");


            // Same count label, saved page and out-of-range recovery as BindGrid1.
            DataView dv = new Comm().GetList(sbSql.ToString()).Tables[0].DefaultView;
            roomCountLabel.Text = "(共:" + dv.Count.ToString() + "教室)";
            roomGrid.CurrentPageIndex = int.Parse(Tools.IsNull(Session["page1"], "0").ToString());
            roomGrid.PageSize = 15;
            roomGrid.DataSource = dv;
            try
            {
                roomGrid.DataBind();
            }
            catch
            {
                roomGrid.CurrentPageIndex = roomGrid.PageCount - 1;
                roomGrid.DataBind();
            }
        }

        /// <summary>
        /// Only rebinds the candidate grid.
        /// </summary>
        private void drpjxl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Sets every chkSel on the current page to the select-all state; rows on other pages are
        /// not touched.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            int i;
            if (chkSelectAll.Checked)
            {
                for (i = 0; i < dgData.Items.Count; i++)
                {
                    CheckBox cb = (CheckBox)dgData.Items[i].Cells[0].FindControl("chkSel");
                    if (cb != null)
                    {
                        cb.Checked = true;
                    }
                    else
                    {
                        // A row without chkSel stops the loop after showing the message; earlier
                        // rows stay changed.
                        PageCtrl.ShowMessage(this, "出现错误,请与管理员联系！");
                        return;
                    }
                }
            }
            else
            {
                for (i = 0; i < dgData.Items.Count; i++)
                {
                    CheckBox cb = (CheckBox)dgData.Items[i].Cells[0].FindControl("chkSel");
                    if (cb != null)
                    {
                        cb.Checked = false;
                    }
                    else
                    {
                        PageCtrl.ShowMessage(this, "出现错误,请与管理员联系！");
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Keeps the three unit boxes equal to the All box, then rebinds both grids.
        /// </summary>
        private void chkAllUnits_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkAllUnits.Checked == true)
            {
                chkUnit1.Checked = true;
                chkUnit2.Checked = true;
                chkUnit3.Checked = true;
            }
            else
            {
                chkUnit1.Checked = false;
                chkUnit2.Checked = false;
                chkUnit3.Checked = false;
            }
            BindGrid();
            BindGrid1();
        }

        /// <summary>
        /// Applies the ksbh range and the other filters by rebinding.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Rebinds so the sjkm='1' subject filter is applied or dropped.
        /// </summary>
        private void chkPracticalCourse_CheckedChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Adds capacity (Cells[2]) and assigned count (Cells[3]) over the ticked rooms on the
        /// current page and shows the difference. Ticking rooms at 30/28 and 40/0 shows 70 - 28 =
        /// 42.
        /// </summary>
        protected void JSchkSel_CheckedChanged(object sender, System.EventArgs e)
        {
            int zws = 0;
            int yprs = 0;
            foreach (DataGridItem dm in roomGrid.Items)
            {
                CheckBox ch = (CheckBox)dm.FindControl("JSchkSel");
                if (ch != null)
                {
                    if (ch.Checked == true)
                    {
                        zws = zws + int.Parse(dm.Cells[2].Text);
                        yprs = yprs + int.Parse(dm.Cells[3].Text);
                    }
                }
            }
            lblSeatsRemaining.Text = Convert.ToString(zws - yprs); 
        }

        /// <summary>
        /// Checking a unit makes it the only checked box and clears All, so assigned mode queries
        /// exactly that unit. Unchecking clears only All, which can leave no box checked; BindGrid
        /// then shows its prompt.
        /// </summary>
        private void chkUnit1_CheckedChanged(object sender, System.EventArgs e)
        {
            if(this.chkUnit1.Checked)
            {
                this.chkAllUnits.Checked = false;
                this.chkUnit2.Checked = false;
                this.chkUnit3.Checked = false;
                BindGrid();
            }
            else
            {
                this.chkAllUnits.Checked = false;
                BindGrid();
            }
        }

        /// <summary>
        /// Same exclusive-unit rule as chkUnit1_CheckedChanged, for unit 2.
        /// </summary>
        private void chkUnit2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.chkUnit2.Checked)
            {
                this.chkAllUnits.Checked = false;
                this.chkUnit1.Checked = false;
                this.chkUnit3.Checked = false;
                 BindGrid();
            }
            else
            {
                this.chkAllUnits.Checked = false;
                 BindGrid();
            }
        }

        /// <summary>
        /// Same exclusive-unit rule as chkUnit1_CheckedChanged, for unit 3.
        /// </summary>
        private void chkUnit3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.chkUnit3.Checked)
            {
                this.chkAllUnits.Checked = false;
                this.chkUnit1.Checked = false;
                this.chkUnit2.Checked = false;
                BindGrid();
            }
            else
            {
                this.chkAllUnits.Checked = false;
                BindGrid();
            }
        }

        
       
	}
}
