/*
 * Lists the rows of zs_ss_ggkcj for the nd chosen in YearDropDown in a paged, sortable DataGrid.
 * It can also replace those rows from an uploaded MDB, DBF, XLS or XML file, or run the stored
 * procedure p_ss_ggkcjdr_proc for that nd. Paging and sorting handlers write the page number and
 * sort expression to the Session keys "Pagecjdrdc_ss" and "Sortcjdrdc_ss", then call BindData,
 * which rebuilds the grid from a fresh query. Imports go through Imagebutton1_Click, then
 * UploadFile, which sets sUploadPath and returns the name kept in sFileName, then DataImp, which
 * reads both fields, so that order is required.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
    public class ScoreImportPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected String sUploadPath;
        protected String sFileName;
        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.ImageButton btnSearch;

        /// <summary>
        /// Binding runs only on the first request; on postbacks the event handlers call BindData
        /// themselves, and skipping BindNd keeps the user's YearDropDown selection.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack) 
            {
                this.BindNd();
                this.BindData();
            }
        }
        private void BindNd()
        {
            // The union merges nd values from both tables without duplicates, and the descending
            // order puts the largest value first, which becomes the default selection that
            // BindData filters on.
            string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";		
            DataSet ds=(new Comm()).GetList(strSql);
            YearDropDown.DataSource=ds.Tables[0].DefaultView;
            YearDropDown.DataTextField="nd";
            YearDropDown.DataValueField="nd";
            YearDropDown.DataBind();

        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value==null ? value : value.Replace("'","''");
        }
        /// <summary>
        /// An empty string counts as valid because DataImp stores empty scores as null; any other
        /// value must parse as a decimal or the method returns false.
        /// </summary>
        private static bool IsDecimalOrEmpty(string value)
        {
            if (value=="") return true;
            try { decimal.Parse(value); return true; }
            catch { return false; }
        }
        /// <summary>
        /// Each call reruns the full query and loads every matching row; "where 1=1" lets the
        /// optional nd filter be appended with a leading "and".
        /// </summary>
        private void BindData()
        {
            string strSql="select ksbh,ksfsm,zzll,wgy,ywk1,ywk2,zf";
            strSql+="  from  zs_ss_ggkcj where 1=1 ";
            if(YearDropDown.SelectedValue!="")
            {
                strSql+="and nd='"+SqlText(YearDropDown.SelectedValue)+"'";
            }
            strSql+=" order by ksbh ";
            DataSet ds=(new Comm()).GetList(strSql);
            // The grid and the pager both use a page size of 15 so their page counts agree.
            dgData.PageSize=15;
            pager.PageSize=15;
            pager.RecordCount=ds.Tables[0].Rows.Count;
            // The Session holds a 1-based page number and defaults to 1; the grid index set below
            // subtracts 1 because DataGrid pages are 0-based.
            pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagecjdrdc_ss"],"1").ToString());
            this.pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The sort comes from the Session; an empty expression leaves the query's ksbh order
            // in place.
            ds.Tables [0].DefaultView.Sort=Tools.IsNull(Session["Sortcjdrdc_ss"],"").ToString();
            dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagecjdrdc_ss"],"1").ToString())-1;
            dgData.DataSource =ds.Tables[0].DefaultView;
            // If the stored page is past the end, DataBind throws and the catch shows the last
            // page instead. For example, page 3 is stored but only 10 rows now match, so PageCount
            // is 1 and index 0 is used. The Session value is not changed.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The handlers are wired in InitializeComponent before base.OnInit, so they are
            // attached before the Load event and the postback events fire.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {   
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgData.ItemCreated+=new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand+=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged+=new PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion


        /// <summary>
        /// Runs one py_xs query for each of droSSYX1 and droSSYX in every item that contains them,
        /// and binds xsmc as the text and xsbh as the value.
        /// </summary>
        private void dgData_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {

            DropDownList drop1;
            drop1= (DropDownList)e.Item.FindControl("droSSYX1");
            if(drop1!=null)
            {
                drop1.DataSource = (new Comm()).GetList("select xsbh,xsmc from py_xs");
                drop1.DataTextField = "xsmc";
                drop1.DataValueField ="xsbh";
                drop1.DataBind();
            }
            drop1= (DropDownList)e.Item.FindControl("droSSYX");
            if(drop1!=null)
            {
                drop1.DataSource = (new Comm()).GetList("select xsbh,xsmc from py_xs");
                drop1.DataTextField = "xsmc";
                drop1.DataValueField ="xsbh";
                drop1.DataBind();
            }

        }

        private void dgData_ItemCreated(Object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour.
            if (e.Item.ItemIndex>=0)             
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            // The confirm result is returned from onclick, so choosing Cancel stops the
            // LinkButton1 postback.
            LinkButton L=(LinkButton)e.Item.FindControl("LinkButton1");
            if(L!=null)
                L.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

        }
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // NewPageIndex is 0-based here, so 1 is added to match the 1-based value that BindData
            // reads.
            Session["Pagecjdrdc_ss"]=e.NewPageIndex+1;
            BindData();
        }

        /// <summary>
        /// Passes the selected nd as the only parameter and shows either a success message or the
        /// exception text. The grid is not rebound afterwards.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            SqlParameter[] arParms = new SqlParameter[1];
            arParms[0] = new SqlParameter("@nd",SqlDbType.VarChar);
            arParms[0].Value=this.YearDropDown .SelectedValue ;
            try
            {
                (new Comm()).ExecuteStored("p_ss_ggkcjdr_proc",arParms );
                PageCtrl.ShowMessage(this ,"成绩转入成功！");
            }
            catch(Exception ex)
            {
                PageCtrl.ShowMessage(this ,ex.Message);
            }
        }
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("UseEdit.aspx");
        }

        private void pager_PageChanged(object src,PageChangedEventArgs e)
        {
            // The pager's NewPageIndex is stored without adjustment, because BindData treats it as
            // the 1-based page number.
            Session["Pagecjdrdc_ss"]=e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Repeated clicks on one column alternate the direction. The first click stores "ksbh"
        /// with an up arrow, the second stores "ksbh desc" with a down arrow, and the third no
        /// longer matches, so it goes back to "ksbh".
        /// </summary>
        private void dgData_SortCommand(object source,DataGridSortCommandEventArgs e)
        {
            //清除前一页面排序的标志
            for (int i=0;i<dgData.Columns .Count;i++)
            {
                // Both arrow images are first stripped from every header so that only the clicked
                // column shows an arrow after this call.
                dgData.Columns [i].HeaderText =dgData.Columns [i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
                dgData.Columns [i].HeaderText =dgData.Columns [i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
            }
            if(Tools.IsNull(Session["Sortcjdrdc_ss"],"").ToString()==e.SortExpression)
            {
                Session["Sortcjdrdc_ss"]=Session["Sortcjdrdc_ss"]+" desc";
                //设置排序的箭头
                for (int i=0;i<dgData.Columns .Count;i++)
                {
                    if(dgData.Columns [i].SortExpression ==e.SortExpression )
                    {
                        dgData.Columns [i].HeaderText =dgData.Columns [i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sortcjdrdc_ss"]=e.SortExpression ;
                //设置排序的箭头
                for (int i=0;i<dgData.Columns .Count;i++)
                {
                    if(dgData.Columns [i].SortExpression ==e.SortExpression )
                    {
                        dgData.Columns [i].HeaderText =dgData.Columns [i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            this.BindData();
        }



        #region 导入数据
        /// <summary>
        /// 向数据库导入数据
        /// </summary>
        private bool DataImp()
        {


            // Builds a DataSet from the uploaded file and replaces the rows for the selected nd.
            // All insert errors are collected and thrown as one exception; the method never
            // returns false.
            string strFileName = this.sFileName;
            string nd=this.YearDropDown.SelectedValue;
            String strExpName;
            int lenExpName;
            SystemFramework.DbFileMapDataSet ImpDs;

            DataSet ds=new DataSet();

            //从文件名中获得文件类型
            lenExpName=strFileName.Length ;
            // The last three characters of the file name, uppercased, select the reader.
            // Imagebutton1_Click has already limited these to the four handled types.
            strExpName=strFileName.Substring (lenExpName-3,3).ToUpper();

            String strPathUpload=this.sUploadPath;
            strPathUpload=this.Server.MapPath(strPathUpload);
            string strMsg="";

            if (strExpName=="MDB") 
            {
                // Only the MsAccess reader receives the full file path as its first argument; the
                // other three receive the directory.
                ImpDs=new SystemFramework.DbFileMapDataSet(strPathUpload + strFileName,strFileName,SystemFramework.DbFileMapDataSet.TableType.MsAccess );
                ds=ImpDs.Convert ();
            }
            if (strExpName=="DBF") 
            {
                ImpDs=new SystemFramework.DbFileMapDataSet(strPathUpload,strFileName,SystemFramework.DbFileMapDataSet.TableType.DBase);
                ds=ImpDs.Convert ();
            }
            if (strExpName=="XLS") 
            {
                ImpDs=new SystemFramework.DbFileMapDataSet(strPathUpload,strFileName,SystemFramework.DbFileMapDataSet.TableType.Excel); 
                ds=ImpDs.Convert ();
            }
            if (strExpName=="XML") 
            {
                ImpDs=new SystemFramework.DbFileMapDataSet(strPathUpload,strFileName,SystemFramework.DbFileMapDataSet.TableType.Xml); 
                ds=ImpDs.Convert ();
            }

            int RecordCount=0;
            string student;
            int checkRow=0;
            // Every row is validated before anything is deleted, so a bad score aborts the import
            // with the existing rows intact. checkRow is a 1-based row counter, and column 0 is
            // reported as the key.
            foreach(DataRow row in ds.Tables [0].Rows )
            {
                checkRow++;
                if (!IsDecimalOrEmpty(row["zzll"].ToString()) || !IsDecimalOrEmpty(row["wgy"].ToString()) || !IsDecimalOrEmpty(row["ywk1"].ToString()) || !IsDecimalOrEmpty(row["ywk2"].ToString()))
                    throw (new Exception("成绩格式错误在第"+checkRow+"行,关键字：" +row[0].ToString()));
            }
            Comm cm=new Comm();
            try
            {
                // All rows for the nd are removed before inserting. A failure here is added to
                // strMsg instead of stopping, so the inserts still run.
                cm.ExecuteSql("delete from zs_ss_ggkcj where nd='"+SqlText(this.YearDropDown.SelectedValue) +"'");
            }catch(Exception ex){strMsg+=Tools.StringToAlert (ex.Message);}
            decimal p_sum;
            string strsql;
            // Each source row becomes one insert. An empty score becomes null; otherwise the
            // original text is stored quoted, and only non-negative values are added to p_sum.
            foreach(DataRow dt in ds.Tables [0].Rows )
            {
                RecordCount++;
                p_sum=new decimal(0);
                strsql="";
                student=dt[0].ToString();
                strsql+="insert into zs_ss_ggkcj(nd,ksbh,ksfsm,zzll,wgy,ywk1,ywk2,zf)";
                if(dt["zzll"].ToString()=="")
                {
                    strsql=strsql+"  values('"+SqlText(this.YearDropDown .SelectedValue)+"','"+SqlText(dt["ksbh"].ToString())  +"','"+SqlText(dt["ksfsm"].ToString()) + "',null,";
                }
                else
                {
                    if (decimal.Parse(dt["zzll"].ToString())>=0) p_sum+=decimal.Parse(dt["zzll"].ToString());
                    strsql=strsql+"  values('"+SqlText(this.YearDropDown .SelectedValue) +"','"+SqlText(dt["ksbh"].ToString())  +"','"+SqlText(dt["ksfsm"].ToString()) + "','"+SqlText(dt["zzll"].ToString())+"',";
                }
                if(dt["wgy"].ToString ()=="") 
                    strsql+="null,";
                else
                {
                    if (decimal.Parse(dt["wgy"].ToString())>=0) p_sum+=decimal.Parse(dt["wgy"].ToString());
                    strsql=strsql+"'"+SqlText(dt["wgy"].ToString())+"',";
                }
                if(dt["ywk1"].ToString ()=="") 
                    strsql+="null,";
                else
                {
                    if (decimal.Parse(dt["ywk1"].ToString())>=0) p_sum+=decimal.Parse(dt["ywk1"].ToString());
                    strsql=strsql+"'"+SqlText(dt["ywk1"].ToString())+"',";
                }
                if(dt["ywk2"].ToString ()=="") 
                    strsql+="null,";
                else
                {
                    if (decimal.Parse(dt["ywk2"].ToString())>=0) p_sum+=decimal.Parse(dt["ywk2"].ToString());
                    strsql=strsql+"'"+SqlText(dt["ywk2"].ToString())+"',";
                }
                // The source zf column is only checked for emptiness; if it has any value, the
                // computed p_sum is stored. For example, zzll 60, wgy -1, ywk1 80 and an empty
                // ywk2 give a zf of 140.
                if(dt["zf"].ToString ()=="") 
                    strsql+="null)";
                else
                {
                    strsql=strsql+"'"+p_sum+"')";
                }


                // A failed insert records its 1-based row number and column-0 key, and the loop
                // moves on to the next row.
                try
                {
                    cm.ExecuteSql(strsql );
                }catch(Exception ex)
                {
                    strMsg+=Tools.StringToAlert(ex.Message) + " 错误在第"+RecordCount+"行,关键字：" +student+"'<br>";
                }
            }
            // Any collected message is thrown as one exception, which Imagebutton1_Click shows
            // before rebinding the grid.
            if (strMsg.Length==0) 
                this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
            else
                throw (new Exception(strMsg));
            return true;
        }

        /// <summary>
        /// 上传单个文件，返回原始的文件名（可选择时间为路径）
        /// </summary>
        /// <returns>返回原始文件名</returns>
        private String UploadFile() 
        {
            // Returns "" for an empty upload. Otherwise it keeps only the last segment of the
            // client path, splitting on either slash.
            if (upFile.PostedFile.ContentLength > 0) 
            {
                String fName =upFile.PostedFile.FileName;
                fName = fName.Split(new char[2]{'\\','/'})[fName.Split(new char[2] {'\\','/'}).Length - 1]; //原始文件名
                int fSize = upFile.PostedFile.ContentLength;
                String fType = upFile.PostedFile.ContentType;
                String uploaddir;
                // Files are saved under ./uploadfiles/ plus the current four-digit year.
                // sUploadPath keeps this virtual path, and DataImp maps it again.
                uploaddir = @"./uploadfiles/" + System.DateTime.Now.ToString("yyyy") +@"/";
                sUploadPath = uploaddir;
                if(!Directory.Exists(Server.MapPath(uploaddir)))
                    Directory.CreateDirectory(Server.MapPath(uploaddir));
                uploaddir = Server.MapPath(uploaddir)+@"/" ; //新文件物理路径
                upFile.PostedFile.SaveAs(uploaddir + @"/" + fName); //在该路径下保存客户端文件
                return fName;
            }
            return "";
        }

        #endregion

        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Both the empty-file check and the extension check happen before anything is saved.
            if(upFile .PostedFile.ContentLength<=0)
                PageCtrl.ShowMessage(this ,"请选择上传的数据文件!");
            else
            {
                string file_type=upFile .PostedFile .FileName .Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper ();
                // The non-short-circuit & evaluates all four comparisons, but the result is the
                // same as with &&.
                if (file_type!="DBF" & file_type!="XLS" & file_type!="MDB" &file_type!="XML")
                {
                    PageCtrl.ShowMessage(this ,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                 }
                else
                {
                    sFileName=UploadFile ();
                    try
                    {
                        // A successful import rebinds the grid; a failure shows its message and
                        // still rebinds, so the grid reflects whatever rows were deleted or
                        // inserted.
                        if (this.DataImp())this.BindData();
                    }
                    catch(Exception ep)
                    {
                        PageCtrl.ShowMessage(this ,ep.Message);
                        this.BindData();
                    }
                }
            }
        }

        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reruns BindData so the grid shows only rows for the newly selected nd.
            this.BindData ();
        }
    }
}
