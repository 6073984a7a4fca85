/*
 * Maintains the zs_yzdw_txdz table through a paged DataGrid, with inline edit, insert, delete and
 * a bulk import from an uploaded file. Every grid command ends in BindData, which requeries the
 * whole table and restores the page index kept in Session, so paging survives postbacks. An insert
 * is told apart from an edit by EditItemIndex being -1. The import button first saves the upload
 * through UploadFile, which sets sUploadPath, and then calls DataImp, which reads sUploadPath and
 * sFileName. DataImp replaces the table's contents inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.SystemManage
{
    public class PostalUnitAddressPage : System.Web.UI.Page
    {
        #region 控件定义
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected HyperLink lnkExit;
        /// <summary>
        /// Set by UploadFile and read by DataImp within the same request; it is not kept between
        /// postbacks.
        /// </summary>
        protected String sUploadPath;
        /// <summary>
        /// Holds the bare name returned by UploadFile; DataImp depends on it being assigned before
        /// it runs.
        /// </summary>
        protected String sFileName;
        #endregion

        #region 页面装载
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binds only on the first request; postbacks rebuild the grid from view state and
            // rebind in the command handlers.
            if (!this.Page.IsPostBack == true) this.BindData();
        }

        private void BindData()// Display all data.
        {
            Comm DBCallCommand = new Comm();
            string strSql = "select * from zs_yzdw_txdz order by dwdm";
            DataView dataView = DBCallCommand.GetList( strSql ).Tables[0].DefaultView;
            lblNum.Text = "信息共有：(" + DBCallCommand.ExecuteScalar("select count(*) from zs_yzdw_txdz") + ")条";
            // The saved page index from dgData_PageIndexChanged, or 0 when the Session entry is
            // missing.
            dgData.CurrentPageIndex = int.Parse((Tools.IsNull(Session["pageyzdwdzsz"], "0")).ToString());
            dgData.DataSource = dataView;
            // A saved index can point past the last page after rows disappear. For example, with
            // ten rows per page, 21 rows give pages 0 to 2; deleting one row leaves pages 0 and 1,
            // so index 2 makes DataBind throw. The catch then rebinds on the last page.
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

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // -1 leaves edit mode, so the row is rendered read-only on the rebind.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            this.dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }
        #endregion
        #region dgData_UpdateCommand
        /// <summary>
        /// Serves both editing an existing row and adding a new one, picking the text boxes by
        /// whether a row is in edit mode.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtdwdm;
            TextBox txtdwdm1;
            TextBox txtdwmc;
            TextBox txtlxbm;
            TextBox txtdz;
            TextBox txtyzbm;
            TextBox txtlxr;
            TextBox txtlxdh;
            TextBox txtyddh;
            TextBox txtfax;
            TextBox txtemail;
            if (dgData.EditItemIndex >= 0)//常规修改
            {
                // Ignores a command from an item outside the data rows, such as a header or
                // footer.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                txtdwdm = (TextBox)e.Item.FindControl("txtdwdm1");
                // This box supplies the WHERE key, while dwdm is set from txtdwdm1, so the key
                // column itself can be changed by an edit.
                txtdwdm1 = (TextBox)e.Item.FindControl("txtdwdm11");
                txtdwmc = (TextBox)e.Item.FindControl("txtdwmc1");
                txtlxbm = (TextBox)e.Item.FindControl("txtlxbm1");
                txtdz = (TextBox)e.Item.FindControl("txtdz1");
                txtyzbm = (TextBox)e.Item.FindControl("txtyzbm1");
                txtlxr = (TextBox)e.Item.FindControl("txtlxr1");
                txtlxdh = (TextBox)e.Item.FindControl("txtlxdh1");
                txtyddh = (TextBox)e.Item.FindControl("txtyddh1");
                txtfax = (TextBox)e.Item.FindControl("txtfax1");
                txtemail = (TextBox)e.Item.FindControl("txtemail1");
            }
            else//常规新增
            {
                // With no row in edit mode, the values come from the input boxes whose IDs have no
                // trailing 1.
                txtdwdm = (TextBox)e.Item.FindControl("txtdwdm");
                txtdwdm1 = (TextBox)e.Item.FindControl("txtdwdm12");
                txtdwmc = (TextBox)e.Item.FindControl("txtdwmc");
                txtlxbm = (TextBox)e.Item.FindControl("txtlxbm");
                txtdz = (TextBox)e.Item.FindControl("txtdz");
                txtyzbm = (TextBox)e.Item.FindControl("txtyzbm");
                txtlxr = (TextBox)e.Item.FindControl("txtlxr");
                txtlxdh = (TextBox)e.Item.FindControl("txtlxdh");
                txtyddh = (TextBox)e.Item.FindControl("txtyddh");
                txtfax = (TextBox)e.Item.FindControl("txtfax");
                txtemail = (TextBox)e.Item.FindControl("txtemail");
            }

            // Only the two code and name fields are required; the other fields may be empty
            // strings.
            if (txtdwdm.Text == "")
                PageCtrl.ShowMessage(this,"单位代码不可为空!");
            else if (txtdwmc.Text == "")
                PageCtrl.ShowMessage(this,"单位名称不可为空!");
            else
            {
                try
                {
                    string strSql;
                    if (dgData.EditItemIndex >= 0)//常规修改
                    {
                        strSql = "update zs_yzdw_txdz set dwdm='" + SqlText(txtdwdm.Text) + "',dwmc='" + SqlText(txtdwmc.Text) + "',lxbm='" + SqlText(txtlxbm.Text)
                                   + "',dz='" + SqlText(txtdz.Text) + "'";
                        strSql = strSql + ",yzbm='" + SqlText(txtyzbm.Text) + "',lxr='" + SqlText(txtlxr.Text) + "',lxdh='" + SqlText(txtlxdh.Text)
                                   + "',yddh='" + SqlText(txtyddh.Text) + "',fax='" + SqlText(txtfax.Text) + "',email='" + SqlText(txtemail.Text) + "'"
                                   + "  where dwdm='" + SqlText(txtdwdm1.Text) + "' ";
                        // Any exception from this statement or the insert lands in the catch below
                        // and leaves the grid in its current mode.
                        new Comm().ExecuteSql(strSql);

                    }
                    else//新增
                    {
                        // Looks for existing rows whose dwdm equals the txtdwdm12 box; any hit
                        // stops the insert before the INSERT statement is built.
                        DataTable dt = new Comm().GetList("SELECT dwdm FROM zs_yzdw_txdz Where dwdm='" + SqlText(txtdwdm1.Text) + "'").Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            PageCtrl.ShowMessage(this, "代码不可重复，请确定后输入!");
                            return;
                        }
                      
                        strSql = "Insert into zs_yzdw_txdz(dwdm,dwmc,lxbm,dz,yzbm,lxr,lxdh,yddh,fax,email)";
                        strSql = strSql + " values ('" + SqlText(txtdwdm.Text) + "','" + SqlText(txtdwmc.Text) + "','" + SqlText(txtlxbm.Text) + "','"
                                   + SqlText(txtdz.Text) + "','" + SqlText(txtyzbm.Text) + "','" + SqlText(txtlxr.Text) + "','" + SqlText(txtlxdh.Text) + "','"
                                   + SqlText(txtyddh.Text) + "','" + SqlText(txtfax.Text) + "','" + SqlText(txtemail.Text) + "')";
                        new Comm().ExecuteSql(strSql); 
                    }
                }
                catch
                {
                    PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
                    return;
                }
                // Reached only after a successful write; it drops edit mode and shows the new
                // data.
                dgData.EditItemIndex = -1;
                BindData();
            }
        }
        #endregion
        #region dgData_DeleteCommand
        /// <summary>
        /// Reads the key from the row's lbldwdm label; the confirm dialog added in
        /// dgData_ItemCreated runs before this postback.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            try
            {
                Label lbldwdm = (Label)e.Item.FindControl("lbldwdm");
                string sql1 = "delete from zs_yzdw_txdz where dwdm='" + SqlText(lbldwdm.Text) + "'";
                new Comm().ExecuteSql(sql1);
                // Rebinds only when the delete succeeds; on failure the alert script is written
                // and the grid keeps its rendered state.
                BindData();
            }
            catch
            {
                Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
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
            // InitializeComponent runs before base.OnInit, so the Load and grid handlers are
            // attached before those events fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 事件处理
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            // Stored in Session so that BindData, the refresh redirect and later postbacks reopen
            // the same page.
            Session["pageyzdwdzsz"] = e.NewPageIndex;
            BindData();
        }

        #region dgData_ItemCreated
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton myButton;
            myButton = (LinkButton)e.Item.FindControl("LinkButton1");
            if (myButton != null)
                myButton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }
        #endregion
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page with a fresh GET, which discards view state and any edit mode,
            // while the Session page index is kept.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }
        #endregion
        #region 数据导入
        /// 数据库中写入数据
        private bool DataImp()
        {
            string sFName = sFileName;
            // The last three characters, uppercased, act as the type: "data.xls" gives "XLS".
            // Imagebutton1_Click only calls this for the four types handled below.
            string fileExt = sFName.Substring(sFName.Length - 3, 3).ToUpper(); ;//文件扩展名
            string sSaveFolder = Server.MapPath(sUploadPath);//存储文件夹
            string errormessage = "";

            DataSet myDs = new DataSet();

            if (fileExt == "MDB")
            {
                SystemFramework.DbFileMapDataSet mdb = new SystemFramework.DbFileMapDataSet(sSaveFolder + sFName, sFName, SystemFramework.DbFileMapDataSet.TableType.MdbFile);
                myDs = mdb.Convert();

            }

            if (fileExt == "DBF")
            {
                SystemFramework.DbFileMapDataSet dbf = new SystemFramework.DbFileMapDataSet(sSaveFolder, sFName, SystemFramework.DbFileMapDataSet.TableType.DbfFile);
                myDs = dbf.Convert();
            }
            if (fileExt == "XLS")
            {
                SystemFramework.DbFileMapDataSet excel = new SystemFramework.DbFileMapDataSet(sSaveFolder, sFName, SystemFramework.DbFileMapDataSet.TableType.ExcelFile);
                myDs = excel.Convert();
            }
            if (fileExt == "XML")
            {
                SystemFramework.DbFileMapDataSet xml = new SystemFramework.DbFileMapDataSet(sSaveFolder, sFName, SystemFramework.DbFileMapDataSet.TableType.XmlFile);
                myDs = xml.Convert();
            }
            int currentRowIndex = 0;
            string currentRow = "";
            Comm callCommand = new Comm();
            // Every one of the ten target columns must exist in the first imported table, or the
            // import stops before any rows are deleted.
            foreach(string col in new string[]{"dwdm","dwmc","lxbm","dz","yzbm","lxr","lxdh","yddh","fax","email"})
            {
                if(!myDs.Tables[0].Columns.Contains(col))
                {
                    PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
                    return false;
                }
            }
            //删除与导入在同一事务中，有一行出错则全部回滚
            SqlTransaction trans=callCommand.GetTran();
            SqlConnection conn=trans.Connection;
            try
            {
                // A failure here is collected rather than thrown, and later forces a rollback.
                callCommand.ExecuteSql(trans,CommandType.Text,"delete from zs_yzdw_txdz");
            }
            catch (Exception ex)
            {
                errormessage = errormessage + Tools.StringToAlert(ex.Message);

            }
            // Each row failure is added to errormessage and the loop carries on, so every bad row
            // is reported, with its 1-based position and its first-column value.
            foreach (DataRow drow in myDs.Tables[0].Rows)
            {
                currentRowIndex++;
                string strcolumns = "";
                // The first column of the row serves as the key shown in error messages.
                currentRow = drow[0].ToString();
                strcolumns = "insert into zs_yzdw_txdz(dwdm,dwmc,lxbm,dz,yzbm,lxr,lxdh,yddh,fax,email) values('" + SqlText(drow["dwdm"].ToString()) + "','" + SqlText(drow["dwmc"].ToString()) + "',";
                strcolumns = strcolumns + "'" + SqlText(drow["lxbm"].ToString()) + "','" + SqlText(drow["dz"].ToString()) + "','" + SqlText(drow["yzbm"].ToString()) + "','" + SqlText(drow["lxr"].ToString()) + "','" + SqlText(drow["lxdh"].ToString()) + "',";
                strcolumns = strcolumns + "'" + SqlText(drow["yddh"].ToString()) + "','" + SqlText(drow["fax"].ToString()) + "','" + SqlText(drow["email"].ToString()) + "')";
                try
                {
                    callCommand.ExecuteSql(trans,CommandType.Text,strcolumns);
                }
                catch (Exception ex)
                {
                    errormessage = errormessage + Tools.StringToAlert(ex.Message) + " 错误在第" + currentRowIndex.ToString() + "行,关键字：" + currentRow + "'<br>";
                }

            }
            // Commits only when neither the delete nor any insert failed; a single error rolls
            // back the delete as well.
            if(errormessage.Length==0)
                trans.Commit();
            else
                trans.Rollback();
            callCommand.CloseConnection(conn);
            if (errormessage.Length == 0)
                this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
            else
                PageCtrl.ShowMessage(this, errormessage);
            // Returns true whenever the column check passed, even after a rollback, so the caller
            // goes on to trim and rebind.
            return true;
        }

        /// <summary>
        /// Doubles single quotes so that a value stays inside its quoted SQL literal, for example
        /// a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
        #region 数据库文件上传
        /// <summary>
        /// Returns the bare file name once the upload is saved, or an empty string when nothing was
        /// posted.
        /// </summary>
        private string UploadFile()
        {
            if (upFile.PostedFile.ContentLength > 0)
            {
                string sFileName;
                int iFileSize;
                string sFileType;
                string sSaveFolder;//文件存放路径

                //文件传入流
                sFileName = upFile.PostedFile.FileName;

                // A posted name may include a client-side path; keeping the last segment after
                // either separator turns C:\data\a.xls into a.xls.
                string[] fe = sFileName.Split('\\', '/');
                sFileName = fe[fe.Length - 1];
                iFileSize = upFile.PostedFile.ContentLength;
                sFileType = upFile.PostedFile.ContentType;
                // Files are grouped in one folder per year under uploadfiles, and the folder is
                // created on first use.
                sSaveFolder = "./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + "/";
                // Kept as the virtual path, which DataImp maps again with Server.MapPath.
                sUploadPath = sSaveFolder;
                if (!System.IO.Directory.Exists(Server.MapPath(sSaveFolder)))
                    System.IO.Directory.CreateDirectory(Server.MapPath(sSaveFolder));
                sSaveFolder = Server.MapPath(sSaveFolder);
                // An existing file with the same name in this year's folder is overwritten by
                // SaveAs.
                upFile.PostedFile.SaveAs(sSaveFolder + "/" + sFileName);
                return sFileName;
            }
            return "";
        }
        /// 点击数据库文件上传
        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (upFile.PostedFile.ContentLength <= 0)
                PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
            else
            {
                string fileExt = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper(); ;//文件扩展名
                // Uses non-short-circuit &, which gives the same result as && for these bool
                // comparisons.
                if (fileExt != "DBF" & fileExt != "XLS" & fileExt != "MDB" & fileExt != "XML" )
                    PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                else
                {
                    //导入数据
                    sFileName = UploadFile();
                    if (DataImp())
                    {
                        // Trims leading and trailing spaces from dwmc, dz and yzbm across the
                        // whole table after the import, outside the import transaction.
                        new Comm().ExecuteSql("update zs_yzdw_txdz set dwmc=ltrim(rtrim(dwmc)),dz=ltrim(rtrim(dz)),yzbm=ltrim(rtrim(yzbm)) ");
                        BindData();
                    }
                }
            }
        }


        #endregion
    }
}
