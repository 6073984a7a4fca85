/*
 * Lists the current term's candidates with their four subject scores and a total, imports
 * replacement scores from an uploaded file, and exports the list to a DBF file. BindData reads the
 * current page and sort expression from two session keys on every rebind, so the paging and
 * sorting handlers write those keys first and then call BindData. An import runs through
 * btnSearch_Click, then UploadFile, then DataImp. UploadFile saves the file and passes its folder
 * and name to DataImp through the sUploadPath and sFileName fields, so it must run first.
 */
namespace Web.Scores {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.IO;
    using System.Data.OleDb;
    using Admissions5.Common;
    using Wuqi.Webdiyer;

    /// <summary>
    /// 成绩导入
    /// </summary>
    public class ScoreImportExportPage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// Virtual folder of the saved upload, set by UploadFile and mapped to a disk path by
        /// DataImp; it is empty until an upload happens in the same request.
        /// </summary>
        protected string sUploadPath;
        /// <summary>
        /// Bare name of the saved upload, with client folders stripped; DataImp picks its reader
        /// from the last three characters.
        /// </summary>
        protected string sFileName;
        protected System.Web.UI.WebControls.ImageButton Imagebutton2;
        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;

        private void Page_Load(object sender, System.EventArgs e) {
            // Only the first request binds here; on postbacks each handler calls BindData itself
            // after updating session state.
            if(!Page.IsPostBack) {
                BindData();
            }
        }

        /// <summary>
        /// Runs the listing query, fixes 15 rows per page on both the grid and the external pager,
        /// and restores the stored page and sort order before binding.
        /// </summary>
        private void BindData() {
            DataSet ds = new Admissions5.Component.Comm().GetList(BiuldSQL());

            dgData.PageSize = 15;
            pager.PageSize = 15;
            // The record count is the full row count, not one page; for example, 31 rows at 15 per
            // page make 3 pages.
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session key holds a 1-based page and defaults to "1" when absent; int.Parse
            // throws if it holds anything non-numeric.
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecjdrdc_bs"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>"; 
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>"; 
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>"; 
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录"; 

            // The sort string is a column expression, optionally followed by " desc", as written
            // by dgData_SortCommand; an empty string keeps the query's ksbh order.
            ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortcjdrdc_bs"], "").ToString();
            // The grid counts pages from 0, so one is subtracted: a stored page 3 becomes grid
            // page 2.
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecjdrdc_bs"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try {
                dgData.DataBind();
            }
            catch {
                // If the stored page lies past the end, for example after rows were removed,
                // binding throws and the grid falls back to its last page; the session value is
                // left unchanged.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        /// <summary>
        /// Builds one row per candidate in zs_bbk. Each score column is a correlated subquery that
        /// takes the first cj in zs_bs_cscj with the same ksbh and a dydm slot from '1' to '4',
        /// which are the same slots DataImp writes.
        /// </summary>
        private string BiuldSQL() {
            string sData = "select ksbh,xm,bkyxsm,bkyxsmc,bkzydm,bkzymc,bkbdxm,wgymc,";
            sData += "wgycj=(select top 1 cj from zs_bs_cscj where ksbh=zs_bbk.ksbh and dydm='1'),";
            sData += "ywk1mc,ywk1cj=(select top 1 cj from zs_bs_cscj where ksbh=zs_bbk.ksbh and dydm='2'),ywk2mc,";
			sData += "ywk2cj=(select top 1  cj from zs_bs_cscj where ksbh=zs_bbk.ksbh and dydm='3'),";
			sData += " ywk3mc,ywk3cj=(select top 1  cj from zs_bs_cscj where ksbh=zs_bbk.ksbh and dydm='4'),";
			// The total adds all of the candidate's cj values, counting null as 0, and skips
			// values '-1' and '-2' and subject code '4401'.
			sData += "zf=(select sum(isnull(cj,0)) from zs_bs_cscj where ksbh=zs_bbk.ksbh and cj not in('-1','-2') and kskmdm!='4401' ) from zs_bbk";
			// Keeps only candidates whose rxjj matches the zs_bszsbmsz row with currentxq='1' and
			// whose sqrq lies between that row's wbksrq and wbjzrq; each scalar subquery errors if
			// more than one such row exists.
			sData += " where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') order by ksbh ";

            return sData;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e) {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
            // Header, footer and pager items have ItemIndex -1, so hover colouring applies only to
            // data rows.
            if(e.Item.ItemIndex >= 0) {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            // Rows without LinkButton1, such as the header, return null here, hence the check.
            LinkButton btnDelete = (LinkButton)e.Item.FindControl("LinkButton1");
            if(btnDelete != null) btnDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            // DataGrid paging gives a 0-based NewPageIndex; the session key holds the pager's
            // 1-based page, so one is added.
            Session["Pagecjdrdc_bs"] = e.NewPageIndex + 1;
            BindData();
        }

        /// <summary>
        /// Wired to Imagebutton1 as the import action, despite its name.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            if(upFile.PostedFile.ContentLength <= 0) {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
                return;
            }
            // The type is taken from the last three characters of the client file name, in upper
            // case, so "a.xls" and "A.XLS" both pass; a name shorter than three characters makes
            // Substring throw.
            string sTypeName = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
            if(sTypeName!="DBF" &&  sTypeName != "XLS" && sTypeName != "MDB" && sTypeName != "XML") {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                return;
            }

            // Must run before DataImp, which reads the sFileName and sUploadPath that this call
            // sets.
            sFileName = UploadFile();

            // DataImp either returns true or throws, so the grid rebinds only when no row failed.
            if(DataImp()) BindData();
        }

        private string UploadFile() {
            if(upFile.PostedFile.ContentLength > 0) {
                string strFileName = upFile.PostedFile.FileName;
                // The posted name may carry a client path; splitting on both separators keeps the
                // last segment, so "C:\data\cj.xls" becomes "cj.xls".
                string[] sFile = strFileName.Split('\\', '/');
                strFileName = sFile[sFile.Length - 1];
                int iSize = upFile.PostedFile.ContentLength;
                string FileType = upFile.PostedFile.ContentType;
                string sPath = "./uploadfiles/cjk/";
                sUploadPath = sPath;

                if(!System.IO.Directory.Exists(Server.MapPath(sPath))) {
                    System.IO.Directory.CreateDirectory(Server.MapPath(sPath));
                }

                sPath = Server.MapPath(sPath);

                upFile.PostedFile.SaveAs(sPath + "/" + strFileName);

                return strFileName;

            }
            // Reached only when the upload is empty, which btnSearch_Click already rejects.
            return "";
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal: O'Neil becomes
        /// O''Neil. DBNull becomes an empty string, while a null reference throws.
        /// </summary>
        private static string SqlText(object value) {
            return value.ToString().Replace("'", "''");
        }

        private bool DataImp() {
            string sFileName = this.sFileName;
            // Any extension other than the four handled leaves ds with no tables, so ds.Tables[0]
            // below would throw.
            string sTypeName = sFileName.Substring(sFileName.Length - 3, 3).ToUpper();
            string sSavePath = Server.MapPath(sUploadPath);
            string sQuery = "";

            DataSet ds = new DataSet();
             if(sTypeName == "MDB") {
                // The MDB branch passes the file's full path; the other types pass the folder and
                // file name apart.
                SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(sSavePath, sFileName), sFileName, SystemFramework.DbFileMapDataSet.TableType.MDB);
                ds = dbMap.Convert();
            }
            if(sTypeName == "DBF") {
                SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sSavePath, sFileName, SystemFramework.DbFileMapDataSet.TableType.DBF);
                ds = dbMap.Convert();
            }
            if(sTypeName == "XLS") {
                SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sSavePath, sFileName, SystemFramework.DbFileMapDataSet.TableType.XLS);
                ds = dbMap.Convert();
            }
            if(sTypeName == "XML") {
                SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sSavePath, sFileName, SystemFramework.DbFileMapDataSet.TableType.XML);
                ds = dbMap.Convert();
            } 


            // Counts failed rows, so the number in each message is the failure's sequence number,
            // not the row's position in the file.
            int i = 0;
            string strErr = "";
            string sMessage = "";

            //导入数据
            foreach(DataRow dr in ds.Tables[0].Rows) {
                // Each source row becomes one batch. It first deletes that candidate's rows from
                // zs_bs_cscjtmp1, zs_bs_cscjtmp2 and zs_bs_cscj, restricted to current-term
                // candidates, and then inserts the four slots into each table without that
                // restriction.
                try {
                    //删除旧数据
                    sQuery = " delete from zs_bs_cscjtmp1 where ksbh='"+SqlText(dr["ksbh"])+"' and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1'))";
                    sQuery += " delete from zs_bs_cscjtmp2 where ksbh='"+SqlText(dr["ksbh"])+"' and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') )";
                    sQuery += " delete from zs_bs_cscj where ksbh='"+SqlText(dr["ksbh"])+"' and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') )";

					//插入数据
					sQuery+=" insert into zs_bs_cscjtmp1(ksbh,dydm,kskmdm,cj) ";
					// Slot '1' takes wgym and wgycj, and slots '2' to '4' take ywk1m/ywk1cj to
					// ywk3m/ywk3cj. If the source table lacks any of these columns, or ksbh or xm,
					// the row throws and is recorded as an error.
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','1','" + SqlText(dr["wgym"]) + "','"+SqlText(dr["wgycj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp1(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','2','" + SqlText(dr["ywk1m"]) + "','"+SqlText(dr["ywk1cj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp1(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','3','" + SqlText(dr["ywk2m"]) + "','"+SqlText(dr["ywk2cj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp1(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','4','" + SqlText(dr["ywk3m"]) + "','"+SqlText(dr["ywk3cj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp2(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','1','" + SqlText(dr["wgym"]) + "','"+SqlText(dr["wgycj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp2(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','2','" + SqlText(dr["ywk1m"]) + "','"+SqlText(dr["ywk1cj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp2(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','3','" + SqlText(dr["ywk2m"]) + "','"+SqlText(dr["ywk2cj"])+"' ";
					sQuery+=" insert into zs_bs_cscjtmp2(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','4','" + SqlText(dr["ywk3m"]) + "','"+SqlText(dr["ywk3cj"])+"' ";
					sQuery+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','1','" + SqlText(dr["wgym"]) + "','"+SqlText(dr["wgycj"])+"' ";
					sQuery+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','2','" + SqlText(dr["ywk1m"]) + "','"+SqlText(dr["ywk1cj"])+"' ";
					sQuery+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','3','" + SqlText(dr["ywk2m"]) + "','"+SqlText(dr["ywk2cj"])+"' ";
					sQuery+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) ";
					sQuery+=" select '" + SqlText(dr["ksbh"]) + "','4','" + SqlText(dr["ywk3m"]) + "','"+SqlText(dr["ywk3cj"])+"' ";


                    new Admissions5.Component.Comm().ExecuteSql(sQuery);
                }
                catch(Exception one) {
                    i = i + 1;
                    // The xm value identifies the failed row in the message.
                    sMessage = dr["xm"].ToString();
                    strErr = strErr + Admissions5.SystemFramework.Tools.StringToAlert(one.Message) + " 错误在第" + i.ToString() + "行,关键字：" + sMessage + "'<br>";
                }
            }

            // Rows that succeeded stay written even when others failed; all errors are joined into
            // one exception for the caller.
            if(strErr.Length == 0)
                Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            else
                throw new Exception(strErr);
            return true;
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e) {
            // The external pager already reports a 1-based page, so it is stored as-is, unlike the
            // grid's 0-based index.
            Session["Pagecjdrdc_bs"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
            // Removes both arrow images from every header first, so only the clicked column shows
            // an arrow afterward.
            for(int i = 0; i < dgData.Columns.Count; i++) dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");

            // Clicking the same column again appends " desc". A third click compares "ksbh desc"
            // with "ksbh", finds no match, and sorts ascending again.
            if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortcjdrdc_bs"], "").ToString() == e.SortExpression) {
                Session["Sortcjdrdc_bs"] = Session["Sortcjdrdc_bs"] + " desc";

                for(int i = 0; i < dgData.Columns.Count; i++) {
                    if(dgData.Columns[i].SortExpression == e.SortExpression) {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else {
                Session["Sortcjdrdc_bs"] = e.SortExpression;

                for(int i = 0; i < dgData.Columns.Count; i++) {
                    if(dgData.Columns[i].SortExpression == e.SortExpression) {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }

            BindData();
        }

        /// <summary>
        /// Export action: rebinds the grid, writes the listing to cj.dbf under ../dbf/ and opens
        /// that file in a new window.
        /// </summary>
        private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sFileName = "cj";
            BindData();

            SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), sFileName, SystemFramework.DbFileMapDataSet.TableType.DBF);

            // The query runs again on its own, so the export holds every row in ksbh order,
            // ignoring the grid's paging and session sort.
            DataSet ds = new Admissions5.Component.Comm().GetList(BiuldSQL());

            string sURL = "";
            // Convert(ds) reports success as a bool; the link is written only on success.
            if(dbMap.Convert(ds)) {
                sURL = "../dbf/" + sFileName + ".dbf";
                Response.Write("<script language=javascript>window.open('" + sURL + "')</script>");
            }
            else
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }
    }
}
