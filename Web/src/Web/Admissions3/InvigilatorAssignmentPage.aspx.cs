/*
 * Assigns invigilators to exam rooms. dgData lists rooms from zs_bs_kcap, each carrying two
 * comma-terminated strings, jkls1 and jkls2, built from the invigilator grid's second and first
 * cells. A room's update command stores its row index in Session and opens InvigilatorTable. That
 * panel is a searchable list from zs_bs_jkls, minus ids already held in any room's jkls2, and
 * clicking an entry appends it to that room. btnSave writes every room's strings back and refills
 * zs_bs_kcap_tmp, which the DBF export reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using SystemFramework;

namespace Web.Admissions3
{
    public class InvigilatorAssignmentPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.TextBox InvigilatorSearchBox;
        protected System.Web.UI.WebControls.LinkButton Linkbutton4;
        /// <summary>
        /// Candidate list; its update command assigns the clicked invigilator to the room
        /// remembered in Session["itemid"].
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid InvigilatorGrid;
        /// <summary>
        /// Picker panel: hidden on first load and after clearing a room, shown by dgData's update
        /// command, hidden by Imagebutton3.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable InvigilatorTable;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton btnSave;
        protected System.Web.UI.WebControls.LinkButton Linkbutton3;
        protected System.Web.UI.WebControls.DataGrid dgData;

        private void Page_Load(object sender, System.EventArgs e)
        {

            //当第一次加载页面时执行
            if (!IsPostBack)
            {
                //绑定DataGrid
                InvigilatorTable.Visible = false;
                // BindData must run first, because BindDatajkjs builds its exclusion filter from
                // the jkls2 labels in dgData's bound rows.
                BindData();
                BindDatajkjs();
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
            this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
            this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
            this.InvigilatorGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.InvigilatorGrid_PageIndexChanged);
            this.InvigilatorGrid.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.InvigilatorGrid_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
        /// colour.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            //Check if the item is an item
            if (e.Item.ItemIndex >= 0)
            {
                //Attach the onmouseover and onmouseout client-side events
                //to the DataGrid item 
                e.Item.Attributes.Add("onMouseOver",
                    "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut",
                    "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
            // When the user cancels the confirm, the onclick returns false and the browser sends
            // no postback, so the button's server event does not fire.
            if (lb != null)
            lb.Attributes.Add("onclick","return confirm('确定取消吗?')");
        }

        #region 绑定dataGrid
        
        /// <summary>
        /// Binds the room summary from BiuldSQL; lblNum counts all rows returned, not just the
        /// current page.
        /// </summary>
        private void BindData()
        {
            //数据库相关处理类 
            Comm comm = new Comm();
            //取得要显示的数据
            DataView myDataSet = comm.GetList(BiuldSQL()).Tables[0].DefaultView;
            //获取总个数
            lblNum.Text = "共有：(" + myDataSet.Count + ")个考场";
            dgData.DataSource = myDataSet;
            //显示数据
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // DataBind throws when CurrentPageIndex is past the last page, e.g. after rows
                // disappear; the retry rebinds on the last page PageCount reports.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }
        /// <summary>
        /// Builds the candidate query: codes '1' in xb and sfzjk become text, InvigilatorSearchBox
        /// adds a name filter, and ids already in any dgData row are left out.
        /// </summary>
        private void BindDatajkjs()
        {
            string strSql = "";
            string strname = "";

            strSql += "select id,xm,zbh,case when xb='1' then '男' else '女' end xb,";
            strSql += "case when sfzjk='1' then '是' else '否' end sfzjk from zs_bs_jkls where 1=1";
            if (InvigilatorSearchBox.Text != "")
                strSql += " and xm like '%" + EscapeSql(InvigilatorSearchBox.Text.Trim()) + "%'";

            //排除已安排的监考老师
            foreach (System.Web.UI.WebControls.DataGridItem dtItem in dgData.Items)
            {
                Label jkls = (Label)dtItem.FindControl("jkls2");
                if (jkls != null && jkls.Text.Trim() != "")
                    strname += jkls.Text;
            }
            if (strname.Length > 0)
            {
                // Each jkls2 ends in a comma, so "12,15," plus "7," gives "12,15,7,"; cutting the
                // last character leaves "12,15,7", which ToSqlInList turns into '12','15','7'.
                strname = strname.Substring(0, strname.Length - 1);
                strSql += " and id not in(" + ToSqlInList(strname) + ")";
            }


            Comm comm = new Comm();
            //取得要显示的数据
            DataView myDataSet = comm.GetList(strSql).Tables[0].DefaultView;
            InvigilatorGrid.DataSource = myDataSet;
            //显示数据
            try
            {
                InvigilatorGrid.DataBind();
            }
            catch
            {
                // Same last-page retry as BindData.
                InvigilatorGrid.CurrentPageIndex = InvigilatorGrid.PageCount - 1;
                InvigilatorGrid.DataBind();
            }
        }

        /// <summary>
        /// For each zs_bs_kcap row it takes the address from zs_jsjbxx by jsbh, plus the lowest and
        /// highest ksbh and the distinct ksbh count for that jsbh. DISTINCT collapses rows that
        /// match in every column.
        /// </summary>
        private string BiuldSQL()
        {
           string sql = "select distinct kch,jsbh,ksdd=(select dz from zs_jsjbxx where jsdm=a.jsbh),";
           sql += "ksksbh=(select min(ksbh) from zs_bs_kcap where jsbh=a.jsbh),";
           sql += "jzksbh=(select max(ksbh) from zs_bs_kcap where jsbh=a.jsbh),";
           sql += "yprs=(select count(distinct ksbh) from zs_bs_kcap where jsbh=a.jsbh),";
           sql += "jkls1,jkls2 from zs_bs_kcap a";

            return  sql + " order by kch";
        }
        #endregion
      
       
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {

            //设置NewPage属性(dataGrid所处于的页码）
            Session["pageklsap"] = e.NewPageIndex;
            // Sets the page, then rebinds; the index is also kept in Session.
            dgData.CurrentPageIndex = e.NewPageIndex;
            //显示该页的数据
            BindData();
        }
        /// <summary>
        /// ItemIndex is the row's position within the current page's Items, the same collection
        /// InvigilatorGrid_UpdateCommand indexes later.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            InvigilatorTable.Visible = true;
            BindDatajkjs();
            Session["itemid"] = e.Item.ItemIndex;
        }
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            // Clears both columns for every zs_bs_kcap row with the jsbh found in the row's first
            // cell, then rebinds so the grid shows stored values.
            new Comm().ExecuteSql("update zs_bs_kcap set jkls1=null,jkls2=null where jsbh='" + EscapeSql(e.Item.Cells[0].Text) + "'");
            this.BindData();
            //清空
            TextBox jkls1 = (TextBox)e.Item.FindControl("jkls1");
            Label jkls2 = (Label)e.Item.FindControl("jkls2");
            if (jkls1 != null && jkls2 != null)
            {
                jkls1.Text = ""; jkls2.Text = "";
            }
            // The picker is closed because its target room was just emptied.
            InvigilatorTable.Visible = false;
            PageCtrl.ShowMessage(this, "取消成功!");

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal: a'b becomes
        /// a''b; null gives an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, drops empty pieces, trims and quotes each: "12, 15,,7" gives
        /// '12','15','7'.
        /// </summary>
        private static string ToSqlInList(string values)
        {
            // Empty or null input gives an empty string; an "in()" built from it is rejected by SQL
            // Server.
            string[] parts = (values ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
                parts[i] = "'" + EscapeSql(parts[i].Trim()) + "'";
            return string.Join(",", parts);
        }

        #region 保存记录
        /// <summary>
        /// Runs two batches in order: one update per row keyed by jsbh, then an emptying of
        /// zs_bs_kcap_tmp followed by one insert per assigned id. If the first batch throws, the
        /// second is skipped and the error text is shown.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string strsql = "";
            string strsql1 = " delete from zs_bs_kcap_tmp";
            try
            {
                string id1 = "";
                Label jkls2;
                TextBox jkls1;
                string[] temp1;
                foreach (System.Web.UI.WebControls.DataGridItem dtItem in dgData.Items)
                {
                    id1 = dgData.DataKeys[dtItem.ItemIndex].ToString();
                    jkls1 = (TextBox)dtItem.FindControl("jkls1");
                    jkls2 = (Label)dtItem.FindControl("jkls2");
                    // Rows without a jkls2 label add nothing to either batch.
                    if (jkls2 != null)
                    {
                        //循环更改
                        strsql = strsql + " update zs_bs_kcap set jkls1='" + EscapeSql(jkls1.Text) + "',jkls2='" + EscapeSql(jkls2.Text) + "' where jsbh='" + EscapeSql(dtItem.Cells[0].Text) + "'";
                        temp1 = null;
                        if (jkls2.Text.Length > 0)
                        {
                            // The trailing comma is cut before splitting, so "12,15," yields 12
                            // and 15 with no empty entry.
                            temp1 = jkls2.Text.Substring(0, jkls2.Text.Length - 1).Split(',');
                            for (int sl = 0; sl < temp1.Length; sl++)
                                strsql1 += " insert into zs_bs_kcap_tmp select '" + EscapeSql(dtItem.Cells[1].Text) + "','" + EscapeSql(temp1[sl].ToString()) + "' ";
                        }
                        else
                            strsql1 += " select ''";

                    }

                }
                new Comm().ExecuteSql(strsql);
                new Comm().ExecuteSql(strsql1);
            }
            catch (System.Exception eSql)
            {
                PageCtrl.ShowMessage(this, "保存出错! " + eSql.Message);
                return;
            }
            PageCtrl.ShowMessage( this, "保存成功!");
        }
        #endregion
       
        private void InvigilatorGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {

            //设置NewPage属性(dataGrid所处于的页码）
            Session["page1xwyyjklsap"] =e.NewPageIndex;
            // Same paging pattern for the candidate grid.
            InvigilatorGrid.CurrentPageIndex = e.NewPageIndex;
            //显示该页的数据
            BindDatajkjs();
        }
        /// <summary>
        /// Closes the picker without touching any assignment.
        /// </summary>
        private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            InvigilatorTable.Visible = false;
        }
        /// <summary>
        /// Requires dgData_UpdateCommand to have set Session["itemid"] earlier. Appends the clicked
        /// entry's second cell to jkls1 and its first cell to jkls2, each with a trailing comma, so
        /// two picks give e.g. "12,15,". The change lives only in the controls until btnSave_Click.
        /// </summary>
        private void InvigilatorGrid_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            string idx = Session["itemid"].ToString();
            TextBox jkls1 = (TextBox)dgData.Items[Convert.ToInt32(idx)].FindControl("jkls1");
            Label jkls2 = (Label)dgData.Items[Convert.ToInt32(idx)].FindControl("jkls2");
            if (jkls1 != null && jkls2 != null)
            {
                jkls1.Text = jkls1.Text + e.Item.Cells[1].Text + ",";
                jkls2.Text = jkls2.Text + e.Item.Cells[0].Text + ",";
            }
            // Rebinding with the new jkls2 text removes the chosen id from the candidates.
            BindDatajkjs();
        }
        /// <summary>
        /// Reruns the candidate query; BindDatajkjs reads the search box itself.
        /// </summary>
        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
            BindDatajkjs();
        }

        /// <summary>
        /// Collects ids from rows whose jkls1 and jkls2 are both non-empty. For each invigilator,
        /// kch comes from zs_bs_kcap_tmp, which only btnSave_Click refills, so unsaved picks export
        /// without it.
        /// </summary>
        private void Linkbutton3_Click(object sender, System.EventArgs e)
        {
            //导出监考安排
            string sFormName = "监考";
            string stmp = "";//用于存放监考老师
            string stmp1 = "";//顺便获取监考老师ID

            //获取监考老师id
            TextBox jkls1;
            Label jkls2;
            foreach (System.Web.UI.WebControls.DataGridItem dtItem in dgData.Items)
            {
                jkls1 = (TextBox)dtItem.FindControl("jkls1");
                jkls2 = (Label)dtItem.FindControl("jkls2");
                if (jkls1 != null && jkls2 != null && jkls1.Text != "" && jkls2.Text != "")
                {
                    stmp = stmp + jkls1.Text;
                    stmp1 = stmp1 + jkls2.Text;
                }
            }
            if(stmp1!="")
            stmp1 = stmp1.Substring(0, stmp1.Length - 1);//去除逗号

            string strSqlOne = "select xm,zbh,case when xb='1' then '男' else '女' end xb,bm,case when sfzjk='1' then '是' else '否' end sfzjk,";
            string inList = ToSqlInList(stmp1);
            // With no ids the list becomes NULL; id in(NULL) matches no rows and avoids an empty
            // in().
            strSqlOne += "bz,kch=(select kch from zs_bs_kcap_tmp where jsbh=id) from zs_bs_jkls where id in(" + (inList != "" ? inList : "NULL") + ")";


            // The file is written under ../dbf/ with sFormName as its name; Convert returns
            // whether that worked.
            DbFileMapDataSet dsf = new DbFileMapDataSet(Server.MapPath("../dbf/"), sFormName, DbFileMapDataSet.TableType.dbf);
            DataSet ds = new Comm().GetList(strSqlOne);//监考老师DataSet

            string sFilePath = "";
            if (dsf.Convert(ds))
            {
                sFilePath = "../dbf/" + sFormName + ".dbf";//DBF文件路径
                Response.Write("<script language=javascript>window.open('" + sFilePath + "')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");

        }
    }
}
