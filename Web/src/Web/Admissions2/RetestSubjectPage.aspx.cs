/*
 * Shows, edits and imports the rows of zs_ss_jcfskm for the year picked in YearDropDown. Every
 * query is scoped by YearDropDown.SelectedValue, so the year list must be bound before any grid
 * query runs. The DataGrid supports paging, inline edit, insert and delete, and after each change
 * the handlers call BindData to reload the grid. The current page index is kept in
 * Session["zs_ss_fskmpage"]. An upload runs in a fixed order: Imagebutton1_Click calls UploadFile,
 * which sets sUploadPath and sFileName, then DataImp, which reads both and replaces the year's
 * rows, then BindData. lnkToExcel_Click exports the year's rows to a DBF file.
 */
namespace Web.Admissions2
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using SystemFramework;
    using Infragistics.WebUI.WebDataInput; 

    public class RetestSubjectPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.DataGrid dgData;

        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        /// <summary>
        /// Relative upload folder set by UploadFile; DataImp maps it to a physical path, so
        /// UploadFile must run earlier in the same request.
        /// </summary>
        protected string sUploadPath;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        /// <summary>
        /// Bare file name returned by UploadFile; DataImp takes its last three characters as the
        /// file type.
        /// </summary>
        protected string sFileName;

        /// <summary>
        /// Binds only on the first request; on postbacks the controls keep view state and the event
        /// handlers rebind when needed.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack) 
            {
                // BindDrop runs first because BindData filters on the year selected in
                // YearDropDown.
                BindDrop();
                 BindData();
            }
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {   //转义SQL字符串中的单引号
            return value == null ? null : value.Replace("'", "''");
        }

        #region 初始化页面选框中的内容
        
        private void BindDrop()
        {   //初始化年度的选择
            BindNd();
        }
        
        private void BindNd()
        {   //绑定年度
            // UNION drops duplicate years across zs_sbm.nd and zs_dwxx.zsnd, and the result column
            // takes the name nd from the first select; sorting descending makes the latest year
            // the first, default item.
            this.YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField="nd";
            YearDropDown.DataValueField="nd";
            YearDropDown.DataBind();
        }
        #endregion

        #region 初始化数据表单
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindData()
        {
            #region  构造SQL语句
            // mtyxmc is looked up from py_xs by matching xsbh to mtyx, and dkbjmc is filled only
            // when dkbj is '1'.
            string strSql="select nd,fskmdm,fskmmc,";
            strSql+="mtyxmc=(select xsmc from py_xs where xsbh=mtyx),mtyx,mfz,";
            strSql+="case when dkbj='1' then '单考' else '' end dkbjmc,dkbj,bz from zs_ss_jcfskm ";
            strSql += " where nd='" + SqlText(YearDropDown.SelectedValue) + "'";

            #endregion 
            DataView dvDate = new Admissions5.Component.Comm().GetList(strSql).Tables[0].DefaultView;
            this.lblNum.Text = "信息共有：(" + dvDate.Table.Rows.Count +")条";
            // Restores the page saved by dgData_PageIndexChanged, or page 0 when the session holds
            // none.
            this.dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["zs_ss_fskmpage"], "0").ToString());
            
            // If the saved page no longer exists for this data, e.g. page 3 saved but the chosen
            // year fills only two pages, DataBind throws and the catch falls back to the last page
            // and binds again.
            try
            {
                this.dgData.DataSource=dvDate;
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
                this.dgData.DataBind();
            }

            
        }
        #endregion

        #region 有关数据列表的操作
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {//取消修改
            // Leaving edit mode needs a rebind so the row is rendered from its normal template
            // again.
            this.dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)//编辑
        {
            
            // EditItemIndex is set before BindData so the row is built from the edit template;
            // during that bind dgData_ItemDataBound fills drpmtyx1, which the loop below then
            // selects from.
            dgData.EditItemIndex=e.Item.ItemIndex;
            BindData();
            
            DropDownList ControlDropDownList;
            Label lblControl;
            CheckBox ControlCheckBox;
            Label lblControl1;
            // Only the row in edit mode holds drpmtyx1 and chkdkbj1, so the null checks skip every
            // other row; the labels carry the stored mtyx and dkbj values.
            foreach(DataGridItem dgr in dgData.Items)
            {
                //命题院系
                ControlDropDownList=(DropDownList)dgr.FindControl("drpmtyx1");
                lblControl=(Label)dgr.FindControl("lblmtyx1");
                if(ControlDropDownList!=null&&lblControl!=null)
                {
                    // The option whose value equals the stored mtyx is selected; with no match the
                    // list keeps its default first option.
                    for(int i=0;i<ControlDropDownList.Items.Count;i++)
                        if(ControlDropDownList.Items[i].Value==lblControl.Text.Trim())
                            ControlDropDownList.Items[i].Selected=true;
                }
                //单考标记
                ControlCheckBox=(CheckBox)dgr.FindControl("chkdkbj1");
                lblControl1=(Label)dgr.FindControl("lbldkbj1");
                if(ControlCheckBox!=null&&lblControl1!=null)
                {
                    // Only the exact text 1 ticks the box; any other value, empty included, clears
                    // it.
                    if(lblControl1.Text=="1")
                        ControlCheckBox.Checked=true;
                    else
                        ControlCheckBox.Checked=false;
                }
            }  

        }

        /// <summary>
        /// Handles both saving an edited row and adding a new one; when no row is in edit mode, the
        /// command is treated as an insert and reads the controls without the 1 suffix from the
        /// item that raised it.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)//更新和增加
        {
            
            TextBox txtControl,txtControl1,txtControl3,txtZf;
            DropDownList ControlDropDownList;
            int dj=0;
            CheckBox chkControl;
            if(dgData.EditItemIndex>=0)
            {
                // While a row is being edited, a command from an item outside the data rows, such
                // as a header or footer, is ignored.
                if(e.Item.ItemIndex<0||e.Item.ItemIndex>= dgData.Items.Count)
                    return;
                txtControl=(TextBox)e.Item.FindControl("txtkskmdm1");
                // txtkskmdm11 holds the code as it was before editing; the update matches on it so
                // the code itself can be changed.
                txtControl1=(TextBox)e.Item.FindControl("txtkskmdm11");
                ControlDropDownList=(DropDownList)e.Item.FindControl("drpmtyx1");
                txtControl3=(TextBox)e.Item.FindControl("txtkskmmc1");
                txtZf=(TextBox)e.Item.FindControl("txtmfz1");
                chkControl=(CheckBox)e.Item.FindControl("chkdkbj1");
            }
            else
            {
                txtControl=(TextBox)e.Item.FindControl("txtkskmdm");
                txtControl1=(TextBox)e.Item.FindControl("txtkskmdm11");
                ControlDropDownList=(DropDownList)e.Item.FindControl("drpmtyx");
                txtControl3=(TextBox)e.Item.FindControl("txtkskmmc");
                txtZf=(TextBox)e.Item.FindControl("txtmfz");
                chkControl=(CheckBox)e.Item.FindControl("chkdkbj");
            }
            //验证设置
            if (txtControl.Text=="")
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"复试科目代码不可为空!");
                return;
            }
            else if(txtControl3.Text=="")
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目名称不可为空!");
                return;
            }


            try
            {
                //更新或者新增
                if (dgData.EditItemIndex >= 0)
                {
                    // dkbj is stored as 1 or 0, the same values dgData_EditCommand reads back.
                    if(chkControl.Checked)
                        dj=1;
                    else
                        dj=0;

                    string strSql;
                    strSql="update zs_ss_jcfskm set fskmdm='"+ SqlText(txtControl.Text) + "',";
                    strSql+="fskmmc='" + SqlText(txtControl3.Text) + "',";
                    strSql+="mtyx='" + SqlText(ControlDropDownList.SelectedValue) + "',mfz='" + SqlText(txtZf.Text) + "',";
                    strSql+="dkbj='" + dj + "'";
                    // The row is matched by its original code and the selected year, so rows with
                    // that code in other years are untouched.
                    strSql+=" where fskmdm='" + SqlText(txtControl1.Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'";
                    
                    new Admissions5.Component.Comm().ExecuteSql(strSql);
                }
                else
                {
                    Admissions5.Component.Comm myComm=new Admissions5.Component.Comm();

                    // An insert is refused when the code already exists for the selected year; the
                    // same code in another year is accepted.
                    if(int.Parse(myComm.ExecuteScalar("SELECT count(*) FROM zs_ss_jcfskm Where fskmdm='" + SqlText(txtControl.Text) +"' and nd='" + SqlText(YearDropDown.SelectedValue) + "'"))>0)
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"复试科目代码不可重复，请确定后输入!");
                        return;
                    }

                    string strSql;
                    if(chkControl!=null&&chkControl.Checked)
                        dj=1;
                    // The insert gives no column list, so these values are placed by position and
                    // must follow the table's column order.
                    strSql="Insert zs_ss_jcfskm select '" + SqlText(YearDropDown.SelectedValue) + "','" + SqlText(txtControl.Text) + "',";
                    strSql+="'" + SqlText(txtControl3.Text) + "','" + SqlText(ControlDropDownList.SelectedValue) + "',";
                    strSql+="'" + SqlText(txtZf.Text) + "','0','" + dj + "',null,null";
                    new Admissions5.Component.Comm().ExecuteSql(strSql);
                }
            }
            catch(Exception ex)
            {
                // On a database error the message is shown and the grid stays in edit mode, so the
                // entry can be corrected.
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ex.Message);
                return;
            }
            // The grid leaves edit mode and reloads only after a successful save.
            dgData.EditItemIndex = -1;
            BindData();
                

        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)//删除数据
        {
            // The code comes from the lblkskmdm label of the clicked row, and the delete is
            // limited to the selected year.
            Label lblControl=(Label)e.Item.FindControl("lblkskmdm");
            string strSql;
            strSql="delete zs_ss_jcfskm where fskmdm='" + SqlText(lblControl.Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'";
            new Admissions5.Component.Comm().ExecuteSql(strSql);

            BindData();
        }

        /// <summary>
        /// 对数据列表进行初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // 设置删除操作确认窗口
            if (e.Item.ItemIndex >= 0) 
            {
                // Hover colours go only to data rows; header and footer items have an ItemIndex of
                // -1.
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }

            // Returning false from confirm cancels the client click, so no postback and no delete
            // happen when the user declines.
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
            if(lb!=null)
                lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
        }
        #endregion

        #region 事件函数
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Storing the index in the session lets every later BindData call, after edits or a
            // year change, return to this page.
            Session["zs_ss_fskmpage"] = e.NewPageIndex;
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {//页面刷新
            // Reloads the page with a plain GET, so the next request is not a postback and
            // Page_Load binds everything afresh; the saved page index stays in the session.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {//查询
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {//学院选择
            BindData();
        }

        #endregion
        #region web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so the handlers, including Page_Load,
            // are attached before the page raises its events.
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
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion 
        /// <summary>
        /// Runs for every bound item and fills any mtyx drop-down it holds with py_xs rows, showing
        /// xsmc and storing xsbh; a failure is swallowed and leaves the list empty.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            DropDownList ControlDropDownList=null;
            DropDownList ControlDropDownList1=null;

            ControlDropDownList=(DropDownList)e.Item.FindControl("drpmtyx");
            ControlDropDownList1=(DropDownList)e.Item.FindControl("drpmtyx1");
            //所属院系初始化
            try
            {
                if (ControlDropDownList!=null)
                {
                    ControlDropDownList.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs order by xsbh").Tables[0];
                    ControlDropDownList.DataTextField="xsmc";
                    ControlDropDownList.DataValueField="xsbh";
                    ControlDropDownList.DataBind();

                }
                if(ControlDropDownList1!=null)
                {
                    ControlDropDownList1.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs order by xsbh").Tables[0];
                    ControlDropDownList1.DataTextField="xsmc";
                    ControlDropDownList1.DataValueField="xsbh";
                    ControlDropDownList1.DataBind();
                }
            }
            catch
            {
                
            }
            
        }
        #region 数据导入
        /// <summary>
        /// Replaces the selected year's rows with the uploaded file's contents: it reads the file
        /// into a DataSet by type, deletes the year's rows, then inserts one row per record.
        /// </summary>
        private bool DataImp()
        {
            string strfile = sFileName;
            string strExtent = strfile.Substring(strfile.Length - 3, 3).ToUpper();
            string sUploadPath = Server.MapPath(this.sUploadPath);
            string strErr = "";

            System.Data.DataSet ds = new System.Data.DataSet();

            if (strExtent == "MDB")//处理MDB文件
            {
                // MDB is given the full file path, while DBF, XLS and XML are given the folder and
                // file name separately.
                SystemFramework.DbFileMapDataSet myDbDataset = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(sUploadPath, strfile), strfile, DbFileMapDataSet.TableType.MDB);
                ds = myDbDataset.Convert();
            }

            if (strExtent == "DBF")//处理DBF文件
            {
                SystemFramework.DbFileMapDataSet myDbDataset = new SystemFramework.DbFileMapDataSet(sUploadPath, strfile, DbFileMapDataSet.TableType.DBF);
                ds = myDbDataset.Convert();
            }

            if (strExtent == "XLS")//处理XLS文件
            {
                SystemFramework.DbFileMapDataSet myDbDataset = new SystemFramework.DbFileMapDataSet(sUploadPath, strfile, DbFileMapDataSet.TableType.Excel);
                ds = myDbDataset.Convert();
            }
            if (strExtent == "XML")//处理XML文件
            {
                SystemFramework.DbFileMapDataSet myDbDataset = new SystemFramework.DbFileMapDataSet(sUploadPath, strfile, DbFileMapDataSet.TableType.XML);
                ds = myDbDataset.Convert();
            }
            // i numbers the file rows from 1 and keyval holds each row's first column; both appear
            // only in error messages.
            int i = 0;
            string keyval = "";

            //存贮
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            try
            {
                // A failed delete is recorded, but the import still goes on.
                comm.ExecuteSql("delete from zs_ss_jcfskm where nd='" + SqlText(YearDropDown.SelectedValue) + "'");
            }
            catch(Exception ex)
            {
                strErr += Admissions5.SystemFramework.Tools.StringToAlert(ex.Message);
            }

            string sSql;
            // Only the first table is read; each row must have kskmdm, kskmmc and mtyx columns,
            // stored as fskmdm, fskmmc and mtyx.
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                i = i + 1;
                sSql = "";
                keyval = dr[0].ToString();
                sSql = sSql + "insert into zs_ss_jcfskm(nd,fskmdm,fskmmc,mtyx,mfz) values('"
                    + SqlText(YearDropDown.SelectedValue) + "','"
                    + SqlText(dr["kskmdm"].ToString().Trim()) + "',"
                    + "'" + SqlText(dr["kskmmc"].ToString().Trim()) + "','"
                    + SqlText(dr["mtyx"].ToString().Trim()) + "','150')";
                try
                {
                    comm.ExecuteSql(sSql);
                }
                catch (Exception ex)
                {
                    // A failed insert adds its message, row number and key to strErr and the loop
                    // moves on, so one bad row does not stop the rest.
                    strErr = strErr + Admissions5.SystemFramework.Tools.StringToAlert(ex.Message) + " 错误在第" + i.ToString() + "行,关键字：" + keyval + "'<br>";
                }
            }

            // Sets mfz to 150 on every row of the selected year after the loop.
            comm.ExecuteSql("update zs_ss_jcfskm set mfz='150' where nd='" + SqlText(YearDropDown.SelectedValue) + "'");
            // The success alert appears only when no errors were collected; otherwise all messages
            // are shown together. The method returns true in both cases, so the caller always
            // rebinds.
            if (strErr.Length == 0)
            {
                //返回导入成功
                this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            }
            else
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, strErr);
                
            }
            //返回成功
            return true;


        }

        /// <summary>
        /// Saves the posted file into a folder named after the current year under ./uploadfiles/,
        /// creating it when absent. It records the folder in sUploadPath and returns the bare name,
        /// or an empty string when nothing was posted.
        /// </summary>
        private string UploadFile()
        {
            
            if (upFile.PostedFile.ContentLength > 0)
            {
                string strFilename = upFile.PostedFile.FileName;

                //获取FileName
                strFilename=System.IO.Path.GetFileName(strFilename);

                int tslength = upFile.PostedFile.ContentLength;
                string sttype = upFile.PostedFile.ContentType;

                string UploadPath;
                UploadPath = "./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + "/";

                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(Server.MapPath(UploadPath));
                sUploadPath = UploadPath;
                UploadPath = Server.MapPath(UploadPath);

                upFile.PostedFile.SaveAs(UploadPath + "/" + strFilename);
                return strFilename;
            }
            else
            {
                return "";
            }
        }

        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (upFile.PostedFile.ContentLength <= 0)
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
            }
            else
            {
                string strFileExtension;
                //文件类型
                strFileExtension = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
                //检查这个类型
                if (strFileExtension != "DBF" & strFileExtension != "XLS" & strFileExtension != "MDB" & strFileExtension != "XML")
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                    return;
                }
                else
                {
                    // UploadFile must run first because DataImp reads the sFileName and
                    // sUploadPath it sets.
                    this.sFileName = this.UploadFile();

                    if (this.DataImp()==true)
                        this.BindData();
                }

            }

        }
        #endregion


        #region 查看科目信息
        protected void LinkButton6_Click(object sender, System.EventArgs e)
        {
            //得到控件对象
            System.Web.UI.WebControls.LinkButton lb = (System.Web.UI.WebControls.LinkButton)sender;
            // The button sits in a table cell inside the grid row, so walking up two parents
            // reaches the row holding lblkskmdm.
            System.Web.UI.WebControls.TableCell td = (System.Web.UI.WebControls.TableCell)lb.Parent;
            System.Web.UI.WebControls.DataGridItem dgi = (System.Web.UI.WebControls.DataGridItem)td.Parent;
            System.Web.UI.WebControls.Label lblControl = (System.Web.UI.WebControls.Label)dgi.FindControl("lblkskmdm");

            //弹出窗口
            string srtScript = "<script>window.open('yxkmView.aspx?kmdm=" + Server.UrlEncode(lblControl.Text).Replace("'", "%27") + "');</script>";
            Response.Write(srtScript);

        }
        #endregion



        /// <summary>
        /// Writes the selected year's codes, names and mtyx, with the mtyx name looked up from
        /// py_xs, to ../dbf/fskm.dbf through DbFileMapDataSet, then opens that file in a new
        /// browser window.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string strPath = "fskm";

            SystemFramework.DbFileMapDataSet myDbFileMapDataSet = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), strPath, DbFileMapDataSet.TableType.DBF);
            string strSql;
            strSql = "select fskmdm,fskmmc,";
            strSql += "mtyxmc=(select xsmc from py_xs where xsbh=mtyx),mtyx from zs_ss_jcfskm ";
            strSql = strSql + " where nd='" + SqlText(YearDropDown.SelectedValue) + "'";
            System.Data.DataSet ds = new Admissions5.Component.Comm().GetList(strSql);
            string strFilename = "";
            if (myDbFileMapDataSet.Convert(ds))
            {//导出成功
                strFilename = "../dbf/" + strPath + ".dbf";
                Response.Write("<script language=javascript>window.open('" + strFilename + "')</script>");
                return;
            }
            else
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
                return;
            }

        }
    }
}
