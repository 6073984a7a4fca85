/*
 * Shows a paged grid of rows from stored procedure p_ss_nlqksb_proc for the chosen year and yxsh.
 * The export link calls the same procedure with the same parameters and writes the result to a DBF
 * file. First load only fills drpnd and then drpyx, which filters by the selected year. BindData
 * runs after an Image3 click or a page change. It reads the 1-based page number from Session key
 * "Page_scnlqk_ss" and the sort expression from "Sort_scnlqk_ss".
 */
namespace Web.Admissions
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Admissions5.Component;
    using Admissions5.SystemFramework;
    using Wuqi.Webdiyer;

    /// <summary>
    ///		scnlqk 的摘要说明。
    /// </summary>
    public class scnlqk_ss : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lbljlzs;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.TextBox txtksbh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected Wuqi.Webdiyer.AspNetPager pager;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // The grid stays empty until a search or paging postback.
                BindDrop();
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit so Load and control events reach them.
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged +=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        
        /*----自定义方法--------*/

        private void BindDrop()
        {
            // BindYx reads drpnd.SelectedValue, so the years must be bound first.
            BindNd();
            BindYx();
        }


        private void BindNd()
        {
            // The union merges years from both tables without duplicates, newest first. No blank
            // entry is added, so the newest year is selected by default and @nd always carries a
            // year when the list is non-empty.
            string sqlstr= "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
            drpnd.DataSource=new Admissions5.Component.Comm().GetList(sqlstr).Tables [0].DefaultView;
            drpnd.DataTextField="nd";
            drpnd.DataValueField="nd";
            drpnd.DataBind();
        }

        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be set, or ToString throws. A non-empty value is a
            // LIKE pattern on yxsh that restricts the list.
            if(Session["Zsgl_LoginUserYx"].ToString()!="")
            {
                drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+drpnd.SelectedValue.Replace("'","''") +"' order by yxsh").Tables [0].DefaultView;
                drpyx.DataTextField="yxmc";
                drpyx.DataValueField="yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue.Replace("'","''") +"' order by yxsh").Tables [0].DefaultView;
                drpyx.DataTextField="yxmc";
                drpyx.DataValueField="yxsh";
                drpyx.DataBind();
            }
            // Only the unrestricted list gets a blank entry, which BindData turns into '%'.
            if(Session["Zsgl_LoginUserYx"].ToString()=="")
                drpyx.Items.Insert(0,new ListItem("--请选择--",""));

        }

        private void BindData()
        {
            // The procedure receives the selected year as @nd and the yxsh or '%' as @yxsh.
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@nd", SqlDbType.VarChar);
            parameters[0].Value = drpnd.SelectedValue;
            parameters[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            if (drpyx.SelectedValue != "")
                parameters[1].Value = drpyx.SelectedValue;
            else
                parameters[1].Value = "%";

            DataSet ds = new Admissions5.Component.Comm().ExecuteStored("p_ss_nlqksb_proc", parameters);
            dgData.PageSize = 15;
            pager.PageSize = 15;
            // The whole result is loaded, so RecordCount is the full count and the DataGrid pages
            // it in memory.
            pager.RecordCount = ds.Tables[0].Rows.Count;


            // The stored page number is 1-based and defaults to 1.
            pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Page_scnlqk_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数："
                + "<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数："
                + "<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页："
                + "<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页："
                + "<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // An empty sort string keeps the order the procedure returns.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_scnlqk_ss"], "").ToString();
            // Converted to the grid's 0-based index, so stored page 4 becomes index 3.
            dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Page_scnlqk_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // An out-of-range stored page makes DataBind throw, so the grid is rebound on its last
            // page.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

            // Items.Count is the number of rows on the current page, not the full total shown by
            // the pager.
            lbljlzs.Text = "列表记录总数：" + dgData.Items.Count.ToString();
        }


        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1 and get no hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid's 0-based index is stored plus 1 to keep Session 1-based.
            Session["Page_scnlqk_ss"] = e.NewPageIndex + 1;
            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is already 1-based, matching what BindData assigns back.
            Session["Page_scnlqk_ss"] = e.NewPageIndex;
            BindData();
        }
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// The export reuses BindData's procedure and parameters, so it holds the same rows without
        /// the grid's paging or sort.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string filename = "lqxxk";
            SqlParameter[] parameters = new SqlParameter[2];
            SystemFramework.DbFileMapDataSet ToDbf = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), filename, SystemFramework.DbFileMapDataSet.TableType.Dbf);
            parameters[0] = new SqlParameter("@nd", SqlDbType.VarChar);
            parameters[0].Value = drpnd.SelectedValue;
            parameters[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            if (drpyx.SelectedValue != "")
                parameters[1].Value = drpyx.SelectedValue;
            else
                parameters[1].Value = "%";
            DataSet ds = new Admissions5.Component.Comm().ExecuteStored("p_ss_nlqksb_proc", parameters);

            string newfile = "";
            // On success a script opens ../dbf/lqxxk.dbf in a new window; otherwise a failure
            // message is shown.
            if (ToDbf.Convert(ds))
            {
                newfile = "../dbf/" + filename + ".dbf";
                Response.Write("<script language=javascript>window.open('" + newfile + "')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");


        }
    }
}
