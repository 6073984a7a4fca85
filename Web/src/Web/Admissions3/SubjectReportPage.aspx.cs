/*
 * Shows a per-subject statistics table produced by the stored procedure p_kmtjsjfs_bs_proc, with
 * print and DBF export. BindData binds the procedure's first table to dgData and leaves the whole
 * DataSet in Session under kmtjsjqd_ds. The print page kmtjsjqd_bs_print reads that entry and then
 * removes it, so printing rebinds first. Export calls the procedure again and writes the result to
 * sjfs.dbf under ../dbf/.
 */
namespace Web.Admissions3
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Admissions5.Component;
    using Admissions5.SystemFramework;
    using SystemFramework;

    /// <summary>
    /// 按科目统计表
    /// </summary>
    public class SubjectReportPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected string sFileName;


        #region 页面初始化
        private void Page_Load(object sender, System.EventArgs e)
        {

            if (!Page.IsPostBack)
                BindData();
        }
        #endregion

        #region 获得表数据
        private void BindData()
        {
            // @yxsh is always sent as an empty string of at most three characters.
            SqlParameter parm1 = new SqlParameter("@yxsh", SqlDbType.VarChar, 3);
            parm1.Value = "";             
            DataSet ds = new Comm().ExecuteStored("p_kmtjsjfs_bs_proc", new SqlParameter[] { parm1 });

            //过程输出结果集
            dgData.DataSource = ds.Tables[0].DefaultView;
            // The print page removes this entry after use, so each print needs a fresh BindData.
            Session["kmtjsjqd_ds"] = ds;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // DataBind throws for a page index past the end; the retry moves to the last page.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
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
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Data rows only, since header, footer and pager items have ItemIndex -1.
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
        }

        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            BindData();
            // The script runs when the response loads in the browser, after BindData has refreshed
            // the Session data the print page needs.
            this.RegisterStartupScript("1", "<script language=javascript>window.open('kmtjsjqd_bs_print.aspx')</script>");
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string sFilePath;
            string sFormName = "sjfs";
            BindData();
            SqlParameter parm1 = new SqlParameter("@yxsh", SqlDbType.VarChar, 3);
            parm1.Value = "";             
            // Queries afresh instead of reusing the Session copy, so the file holds the data as of
            // the click.
            DataSet ds = new Comm().ExecuteStored("p_kmtjsjfs_bs_proc", new SqlParameter[] { parm1 });
            
            //导出到DBF
            DbFileMapDataSet dsf = new DbFileMapDataSet(Server.MapPath("../dbf/"), sFormName, DbFileMapDataSet.TableType.dbf);
            sFilePath = "";
            // On success a script opens the generated file in a new window; otherwise an error
            // message is shown.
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
