/*
 * Maintains the research-direction rows of zs_bs_yjfx for one department and major. A DataGrid
 * lists, edits, inserts and deletes the rows, and an uploaded ACCESS/EXCEL/DBF/XML file can reload
 * the table. The rows can also be exported to a DBF file, and submitting them locks them. The
 * department and major drop-downs drive every query: BindYx must run before BindZy, and BindData
 * reads both selections plus the grid page kept in Session. Gnkfsz checks zs_ss_zykfsz for users
 * tied to a department and stops the request when the function is closed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Admissions2
{
	/// <summary>
	/// Web.Admissions2.ResearchDirectionPage 的摘要说明。
	/// </summary>
	public class ResearchDirectionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList majorList;
		protected System.Web.UI.WebControls.DropDownList departmentList;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Virtual upload folder; UploadFile sets it and DataImp reads it to find the saved file.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.HtmlControls.HtmlTableRow restrictedRow;

        protected System.Web.UI.WebControls.LinkButton submitButton;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;

        #region DataImp
        /// <summary>
        /// Name of the uploaded file without its client path, set just before DataImp runs.
        /// </summary>
        protected string sFileName;
        /// <summary>
        /// On a postback, Gnkfsz runs before any control event, so a closed function ends the
        /// request before the handlers act. On first load the lists and grid are bound, and
        /// restrictedRow is hidden for users tied to a department and shown for others.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        
            if(this.Page.IsPostBack)
                Gnkfsz();
            if(!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
                if (Session["Zsgl_LoginUserYx"].ToString() != "")
                    restrictedRow.Visible = false;
                else
                    restrictedRow.Visible = true;
                Gnkfsz();
            }      
        }

        #region 下拉列表绑定
        private void BindDrop()
        {
            BindYx();
            BindZy();
        }
        #endregion

        #region 权限判断
        /// <summary>
        /// Only users with a department code in Session are checked. When their department's
        /// B1/yxyjfxwh row has syzt '0', a message is shown and the browser goes back. On a
        /// postback the response ends there; on the first load the page still renders.
        /// </summary>
        private void Gnkfsz()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                Comm comm = new Comm();
                DataTable dt = comm.GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1yxyjfxwh' and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0];
                if (dt.Rows.Count > 0 && dt.Rows[0]["syzt"].ToString() == "0")
                {
                    PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    Response.Write("<script language=javascript>history.back();</script>");
                    if (this.Page.IsPostBack)
                        Response.End();
                }
            }
        }
        #endregion

        #region 院系绑定
        private void BindYx()
        {
            Comm comm = new Comm();
            // A department user sees only the department matching their code, using LIKE with no
            // wildcard added; an empty code lists every department.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                departmentList.DataSource = comm.GetList("select * from zs_bs_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'  order by yxsh").Tables[0].DefaultView;
                departmentList.DataTextField = "yxmc";
                departmentList.DataValueField = "yxsh";
                departmentList.DataBind();
            }
            else
            {
                departmentList.DataSource = comm.GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                departmentList.DataTextField = "yxmc";
                departmentList.DataValueField = "yxsh";
                departmentList.DataBind();
            }
        }
        #endregion

        #region 专业绑定
        /// <summary>
        /// Reads departmentList.SelectedValue, so it must run after BindYx and again whenever the
        /// department changes.
        /// </summary>
        private void BindZy()
        {
            Comm comm=new Comm();
            majorList.DataSource = comm.GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlText(departmentList.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
            majorList.DataTextField = "zymc";
            majorList.DataValueField = "zydm";
            majorList.DataBind();
        }
        #endregion

        #region 数据绑定
        private void BindData()
        {
            // id joins yxsh, zydm and yjfxm; the update and delete handlers use this string as the
            // row key.
            string strWhere="select  a.yjfxm,a.yjfxmc,id=(yxsh+zydm+yjfxm),a.zydm,isnull(a.tjbj,'0') as tjbj  from zs_bs_yjfx a where 1=1";
            
            Comm comm=new Comm();
            DataView dataView;
            strWhere = strWhere + " and a.zydm='" + SqlText(majorList.SelectedValue) + "' and a.yxsh='" + SqlText(departmentList.SelectedValue) + "'";
            strWhere = strWhere + " order by yjfxm";
            dataView = comm.GetList(strWhere).Tables[0].DefaultView;
            // The count matches on the major code alone and does not depend on the selected
            // department.
            lblNum.Text = "信息共有："+"("+comm.ExecuteScalar("select count(*) from zs_bs_yjfx where  zydm is not null and zydm='"+SqlText(majorList.SelectedValue)+"'")+")条";                         
            // Restores the page index saved by dgData_PageIndexChanged, or 0 when none is saved.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagebsyjfx"], "0").ToString());
            dgData.DataSource = dataView;
            // DataBind throws when the saved page is past the end, for example page 3 after
            // deletes leave only two pages; the catch moves to the last page and binds again.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount-1;
                dgData.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region dgData_CancelCommand
        /// <summary>
        /// Leaves edit mode without saving and rebinds.
        /// </summary>
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;            
            BindData();     
        }
        #endregion

        #region dgData_EditCommand
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex and then rebinding renders this row with its edit templates.
            dgData.EditItemIndex = e.Item.ItemIndex;            
            BindData();  
            TextBox txtdm=(TextBox)(e.Item.FindControl("txtdm1"));
            TextBox txtmc=((TextBox)(e.Item.FindControl("txtmc1")));
            TextBox txtzydm=((TextBox)(e.Item.FindControl("txtzydm1")));
            TextBox txtdm1=((TextBox)(e.Item.FindControl("txtdm11")));
           
        }
        #endregion

        #region dgData_UpdateCommand
        /// <summary>
        /// Handles both saving an edited row and adding a new one. With a row in edit mode it reads
        /// that row's *1 text boxes; otherwise it reads the new-record boxes and fills the major
        /// box from majorList.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox lbldm=null;
            TextBox txtdm;                                     
            TextBox txtmc;    
            TextBox txtzydm;
            if(dgData.EditItemIndex>=0)
            {                
                // Ignores commands from items outside the data rows.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)return;
                txtdm=(TextBox)(e.Item.FindControl("txtdm1"));
                txtmc=(TextBox)(e.Item.FindControl("txtmc1"));                
                txtzydm=(TextBox)(e.Item.FindControl("txtzydm1"));
                lbldm=(TextBox)(e.Item.FindControl("txtdm11"));                
             }
            else
            {
                txtdm=(TextBox)(e.Item.FindControl("txtdm"));
                txtmc=(TextBox)(e.Item.FindControl("txtmc"));                
                txtzydm=(TextBox)(e.Item.FindControl("txtzydm"));
                txtzydm.Text = majorList.SelectedValue;
            }

            // The checks run in order and stop at the first failure; a one-character code is
            // rejected.
            if (txtdm.Text == "")
                PageCtrl.ShowMessage(this, "研究方向码不能为空!");
            else if (txtdm.Text.Length<2)
                PageCtrl.ShowMessage(this, "研究方向码必须为两位!");
            else if (txtmc.Text == "")
                PageCtrl.ShowMessage(this, "研究方向名称不可为空!");
            else if(departmentList.SelectedValue=="")
                PageCtrl.ShowMessage(this, "请选择院系！");
            else if (majorList.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择专业！");
            else
            {                
                try
                {                    
                    string strSql;
                    int i;
                    if(dgData.EditItemIndex>=0)
                    {
                        strSql="update zs_bs_yjfx set yjfxm='"+SqlText(txtdm.Text)+"',yjfxmc='"+SqlText(txtmc.Text)+"',zydm='"+SqlText(majorList.SelectedValue)+"'";                                              
                        strSql=strSql+",yxsh='"+SqlText(departmentList.SelectedValue)+"'   ";
                        // Finds the row by the old key held in txtdm11 (yxsh+zydm+yjfxm), so code,
                        // name, major and department can all change.
                        strSql=strSql+" where yxsh+zydm+yjfxm='"+SqlText(lbldm.Text)+"'";
                        new Comm().ExecuteSql(strSql);
                    }
                    else
                    {
                        // Refuses an insert when the department+major+code key already exists.
                        i=new Comm().GetList("SELECT yjfxm FROM zs_bs_yjfx WHERE  yxsh+zydm+yjfxm='"+SqlText(departmentList.SelectedValue+majorList.SelectedValue+txtdm.Text.Trim())+"'").Tables[0].Rows.Count;
                        if(i>0)
                        {
                            PageCtrl.ShowMessage(this,"此研究方向码已存在!");
                            return;
                        }
                        strSql="Insert into zs_bs_yjfx(yxsh,zydm,yjfxm,yjfxmc,tjbj) Values ('"+SqlText(departmentList.SelectedValue)+"','"+SqlText(majorList.SelectedValue)+"','"+SqlText(txtdm.Text)+"','"+SqlText(txtmc.Text)+"','0')";
                        new Comm().ExecuteSql(strSql);
                    }
                }
                catch(Exception err)
                {
                    // On a database error the message is shown and the grid stays in its current
                    // mode.
                    PageCtrl.ShowMessage(this,err.Message);
                    return;
                }
                // The grid leaves edit mode only after a successful save.
                dgData.EditItemIndex=-1;                
                BindData();            
            }
        }
        #endregion

        #region dgData_DeleteCommand
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The row key comes from label lbldm1; dgData_ItemCreated adds a browser confirmation
            // before this postback.
            Label lbldm=(Label)(e.Item.FindControl("lbldm1"));            
            string strSql="delete from zs_bs_yjfx where yxsh+zydm+yjfxm='"+SqlText(lbldm.Text)+"'";
            new Comm().ExecuteSql(strSql);            
            BindData();
         }
        #endregion

        #region dgData_ItemCreated
      
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Row highlighting applies only to data rows, where ItemIndex >= 0.
            if(e.Item.ItemIndex>=0)
            {					
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            // Any item that contains LinkButton1 gets a confirmation prompt before it posts back.
            LinkButton cb = (LinkButton)e.Item.FindControl("LinkButton1");
            if (cb != null)
                cb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        #endregion

        #endregion

        #region control Load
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
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
            this.departmentList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.majorList.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.submitButton.Click += new System.EventHandler(this.btntj_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }         
        #endregion

        #region dgData_PageIndexChanged
       
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Saved in Session so that BindData keeps this page across later rebinds.
            Session["Pagebsyjfx"] = e.NewPageIndex; 
            BindData();        
        }
        #endregion

        #region 框架系统方法代码

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page with a fresh request, which drops the postback state.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        #endregion

        #region dgData_ItemDataBound
        /// <summary>
        /// Runs for every item, so the last item that has lbltjbj decides the outcome. When tjbj is
        /// '1' (submitted), the submit button is disabled and the delete link, Linkbutton3 and the
        /// footer are hidden; otherwise they are enabled. With no rows these controls keep their
        /// previous state. Any exception is swallowed.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            Label lbltjbj = ((Label)e.Item.FindControl("lbltjbj"));
            LinkButton link = ((LinkButton)e.Item.FindControl("LinkButton1"));
            LinkButton btnmore = (LinkButton)e.Item.FindControl("Linkbutton3");
            try
            {
                if (lbltjbj != null)
                    if (lbltjbj.Text == "1")
                    {
                        submitButton.Enabled = false;
                        link.Visible = false;
                        btnmore.Visible = false;
                        dgData.ShowFooter = false;
                    }
                    else
                    {
                        submitButton.Enabled = true;
                        link.Visible = true;
                        btnmore.Visible = true;
                        dgData.ShowFooter = true;
                    }
            }
            catch
            { }
        }
        #endregion


        #region

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new department reloads the majors first, because BindData filters on the selected
            // major.
            BindZy();
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


        #endregion

        private bool DataImp()
        {
            string strFileSel= sFileName;
            // The file type is taken from the last three characters of the file name.
            string sFileExt = strFileSel.Substring(strFileSel.Length - 3, 3).ToUpper();
            string strUploadPath;
            strUploadPath= Server.MapPath(sUploadPath);
            string err="";
            DataSet ds=new DataSet();
            if (sFileExt=="MDB")
            {
                // An ACCESS file is opened by its full path; the other types are opened by folder
                // and file name.
                SystemFramework.DbFileMapDataSet dataAccess=new SystemFramework.DbFileMapDataSet (System.IO.Path.Combine(strUploadPath,strFileSel),strFileSel,SystemFramework.DbFileMapDataSet.TableType.ACCESS);
                ds=dataAccess.Convert();						
            }
            if (sFileExt=="DBF")
            {
                SystemFramework.DbFileMapDataSet dataAccess=new SystemFramework.DbFileMapDataSet (strUploadPath,strFileSel,SystemFramework.DbFileMapDataSet.TableType.DBASEⅢ);
                ds=dataAccess.Convert();
            }
            if(sFileExt=="XLS")
            {
                SystemFramework.DbFileMapDataSet dataAccess=new SystemFramework.DbFileMapDataSet (strUploadPath,strFileSel,SystemFramework.DbFileMapDataSet.TableType.EXCEL);
                ds=dataAccess.Convert();
            }
            if(sFileExt=="XML")
            {
                SystemFramework.DbFileMapDataSet dataAccess=new SystemFramework.DbFileMapDataSet (strUploadPath,strFileSel,SystemFramework.DbFileMapDataSet.TableType.XML);
                ds=dataAccess.Convert();
            }
            // If no table was read, including for an unrecognized extension, the import stops
            // before anything is deleted.
            if (ds.Tables.Count == 0)
            {
                PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                return false;
            }
            int k=0;
            string key="";
            Comm comm=new Comm();

            try
            {
                // Clears the whole zs_bs_yjfx table, not just the selected department, before
                // inserting the file's rows. A failure here is recorded and the inserts still run.
                comm.ExecuteSql("delete from zs_bs_yjfx");
            }
            catch(Exception exp)
            {
                err+=Tools.StringToAlert(exp.Message);
            }
            // Rows are inserted one at a time from columns yxsdm, zydm, yjfxdm and yjfxmc, all
            // with tjbj '0'. A failing row adds its 1-based number and first column to the error
            // text, and the loop continues.
            foreach(DataRow dr in ds.Tables[0].Rows)
            {
                k++;
                string strHql="";
                key=dr[0].ToString();
                strHql+="insert into zs_bs_yjfx(yxsh,zydm,yjfxm,yjfxmc,tjbj) values('"+SqlText(dr["yxsdm"].ToString().Trim())+"',";
                strHql+="'"+SqlText(dr["zydm"].ToString().Trim())+"','"+SqlText(dr["yjfxdm"].ToString().Trim())+"','"+SqlText(dr["yjfxmc"].ToString().Trim())+"','0')";
                try
                {
                    comm.ExecuteSql(strHql);
                }
                catch(Exception exp)
                {
                    err+=Tools.StringToAlert(exp.Message)+" 错误在第"+k.ToString()+"行,关键字："+key+"'<br>";
                }
            }

            if(err.Length==0)
                RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");                   
            else
                PageCtrl.ShowMessage(this,err);
            // Returns true whenever a table was read, even if some rows failed, so the caller
            // rebinds the grid.
            return true;
        }

        private string UploadFile()
        {
            // Returns an empty string when nothing was posted.
            if(upFile.PostedFile.ContentLength>0)			
            {
                string sFileName;
                string sFileType;
                string sUploadPath;

                sFileName=upFile.PostedFile.FileName;
                // Keeps only the file name, since the posted name may include a client path with
                // either separator.
                string[] parts=sFileName.Split('\\', '/');
                sFileName=parts[parts.Length-1];					
                int i=upFile.PostedFile.ContentLength;
                sFileType=upFile.PostedFile.ContentType;

                // Files go under ./uploadfiles/<current year>/, and the folder is created when it
                // is missing.
                string YearMonth = System.DateTime.Now.ToString("yyyy");
                sUploadPath = "./uploadfiles/"+YearMonth+"/";
                // Stores the virtual folder in the field for DataImp; the local variable is then
                // replaced by the physical path.
                this.sUploadPath = sUploadPath;
                if (!System.IO.Directory.Exists(Server.MapPath(sUploadPath)))
                    System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));
                sUploadPath = Server.MapPath(sUploadPath);
                upFile.PostedFile.SaveAs(sUploadPath+ "/"+ sFileName);
                return sFileName;
            }
            else
                return "";

        }
        #region 导入
        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (upFile.PostedFile.ContentLength<=0)
            {
                PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
                return;
            }
            string strFileSel = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
            // A name is rejected only when its last three characters are none of MDB, DBF, XLS or
            // XML. For example, a.xls passes whatever its content type.
            if ((upFile.PostedFile.ContentType!="application/msaccess" || strFileSel!="MDB")&strFileSel!="DBF" &strFileSel!="XLS" &strFileSel!="MDB" &strFileSel!="XML")
            {
                PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                return;
            }
            // UploadFile must run first, because DataImp reads sFileName and sUploadPath.
            sFileName=UploadFile(); //上传文件
            if(DataImp())
                BindData();
        }
        #endregion

        #region 提交
        private void btntj_Click(object sender, System.EventArgs e)
        {
            // Submitting requires rows for every major in majorList: with 5 majors listed but rows
            // for only 4 distinct majors, the submit is refused.
            int i=majorList.Items.Count;
            string strSql="select count(distinct zydm) from zs_bs_yjfx where yxsh='"+SqlText(departmentList.SelectedValue)+"'";
            if(i>int.Parse(new Comm().ExecuteScalar(strSql).ToString()))
            {
                PageCtrl.ShowMessage(this,"该院系部分专业研究方向没有维护,不可以提交!");
                return;
            }
            // tjbj '1' makes dgData_ItemDataBound lock the grid, and czzt '0' marks the
            // department's maintenance as no longer operable.
            new Comm().ExecuteSql("Update zs_bs_yjfx set tjbj='1' where yxsh='"+SqlText(departmentList.SelectedValue)+"'");
            new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='"+SqlText(departmentList.SelectedValue)+"' and lb='B1' and gndm='yxyjfxwh'");
            //提交后修改开放状态为'不可操作'
            BindData();
            PageCtrl.ShowMessage(this,"提交成功!");
        }
        #endregion

        #region 导出
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string fName="yjfx";
            BindData();
            // The export is written as ../dbf/yjfx.dbf.
            SystemFramework.DbFileMapDataSet dataAccess=new SystemFramework.DbFileMapDataSet (Server.MapPath("../dbf/"),fName,SystemFramework.DbFileMapDataSet.TableType.DBASEⅢ);

            // The column aliases match the names DataImp reads (yxsdm, zydm, yjfxdm, yjfxmc), so
            // an exported file can be imported again.
            string strSql="select yxsh as yxsdm,zydm,yjfxm yjfxdm,yjfxmc,'0' from zs_bs_yjfx a where 1=1";
            strSql+=" and a.zydm='"+SqlText(majorList.SelectedValue)+"'";
            strSql+=" and a.yxsh='"+SqlText(departmentList.SelectedValue)+"'";
            DataSet ds=new Comm().GetList(strSql);
            string filename="";
            // On success the browser opens the file; the BindData call above has already refreshed
            // the grid.
            if(dataAccess.Convert(ds))
            {
                filename="../dbf/"+fName+".dbf";				
                Response.Write("<script language=javascript>window.open('"+filename+"')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");															
        }
        #endregion
    }
}
