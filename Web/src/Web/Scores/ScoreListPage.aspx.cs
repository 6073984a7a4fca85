/*
 * Lists every candidate of the selected year with four per-subject scores and a total, and exports
 * the same list as a DBF file. BiuldSQL builds the query that both BindData and the export use, so
 * grid and file come from the same SQL. The first load binds only the year list, and the grid
 * stays empty until a search, page or sort event calls BindData. Page and sort state live in
 * session keys ending in sckscjk_ss.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;
using SystemFramework;

namespace Web.Scores
{
    public class ScoreListPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;
        protected string sFileName;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        #region "窗体事件"
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                
                // Only the year list is bound here; rows appear once the search button triggers
                // BindData.
                BindNd();

            }
        }
        private void BindNd()
        {
            //年度
            YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();

        }
        private void BindData()
        {
            DataSet ds = new Comm().GetList(BiuldSQL());
            dgData.PageSize = 15;
            pager.PageSize = 15;
            pager.RecordCount = ds.Tables[0].Rows.Count;


            // The session page value is one-based with a default of 1; the grid index below
            // subtracts 1 from it.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page" + "sckscjk_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The sort saved by dgData_SortCommand applies only to the grid's view; the SQL itself
            // orders by ksbh.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort" + "sckscjk_ss"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page" + "sckscjk_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, for instance because the stored page lies past the end of a
                // smaller result, the grid falls back to its last page and binds again.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

        }


        #endregion

        #region "Web 窗体设计器生成的代码"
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private string BiuldSQL()
        {
            string strSql;
            // Total zf adds the four scores and counts NULL or any negative value as 0, so marks
            // such as -1 or -2 add nothing. E.g. zzll -1, wgy 60, ywk1 NULL and ywk2 80 give
            // 0+60+0+80 = 140.
            strSql = "select *,case when isnull(zzll,0)<0 then 0 else isnull(zzll,0) end";
            strSql = strSql + "+case when isnull(wgy,0)<0 then 0 else isnull(wgy,0) end+case when isnull(ywk1,0)<0 then 0 else isnull(ywk1,0) end";
            strSql = strSql + "+case when isnull(ywk2,0)<0 then 0 else isnull(ywk2,0) end  zf from ";
            strSql = strSql + " (select a.ksbh,a.xm,a.ksfsm,";
            // Department and major names are looked up by code in py_xs and py_zy; each score is
            // the candidate's cj row in zs_ss_cscj for the year with a fixed dydm.
            strSql = strSql + "yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),zymc=(select mc from py_zy where zydm=a.bkzydm),";
            strSql = strSql + "zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
            strSql = strSql + "wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
            strSql = strSql + "ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
            // The fourth score accepts dydm 4 or 5; if a candidate has rows for both, the dydm 4
            // row is used.
            strSql = strSql + "ywk2=(select top 1 cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5') order by dydm)";
            strSql = strSql + " from zs_sbm a where 1=1 ";
            // The year filter sits inside the derived table a, and the outer query orders by ksbh.
            strSql = strSql + " and  a.nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "') a  order by a.ksbh";
            return strSql;

        }

        private static string EscapeQuotes(string value)
        {
            // Doubles single quotes for the year literal; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows get the hover highlight; header, footer and pager items have negative
            // indexes.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lnkDel = (LinkButton)(e.Item.FindControl("LinkButton1"));
            if (lnkDel != null)
            {
                //加删除确认
                lnkDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }
        #region "分页、排序、查询事件"
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {

            // Adding 1 turns the grid's zero-based index into the one-based number BindData reads;
            // e.g. NewPageIndex 2 is stored as 3, and BindData sets grid page 2.
            Session["Page" + "sckscjk_ss"] = e.NewPageIndex + 1;
            BindData();
        }
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();

        }
        #endregion

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("UseEdit.aspx");
        }

        private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager reports a one-based page, so it is stored unchanged.
            Session["Page" + "sckscjk_ss"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            //清除列名称上的排序符号
            for (int i = 0; i <= dgData.Columns.Count - 1; i++)
            {
                // Strips both arrow images from every header so that afterwards only the clicked
                // column shows one.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }

            // Clicking the stored expression again switches to descending; any other value,
            // including the stored 'x desc' form, resets to ascending, so clicks cycle 'zf', 'zf
            // desc', 'zf'.
            if (Tools.IsNull(Session["Sort" + "sckscjk_ss"], "").ToString() == e.SortExpression)
            {
                //设置排序方向
                Session["Sort" + "sckscjk_ss"] = Session["Sort" + "sckscjk_ss"] + " desc";
                //在列名称中增加排序符号
                for (int i = 0; i <= dgData.Columns.Count - 1; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        // 下降的箭头
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                //设置排序方向
                Session["Sort" + "sckscjk_ss"] = e.SortExpression;
                //在列名称中增加排序符号
                for (int i = 0; i <= dgData.Columns.Count - 1; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        // 上升的箭头
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }

            //重新绑定数据
            BindData();
        }


        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {

            string dwdm = "";
            // The export file name is the value read from zs_dwxx followed by 'SCJ'; e.g. 'X'
            // gives XSCJ.dbf under ../dbf/.
            dwdm = new Comm().ExecuteScalar("select dwdm from zs_dwxx");
            dwdm = dwdm + "SCJ";

            // BindData refreshes the grid; the export runs its own query below through BiuldSQL,
            // so the grid's session sort does not apply to the file.
            BindData();

            // Writes a Fox-type table into the site's dbf folder; the result of Convert decides
            // between opening the file and showing the failure message.
            DbFileMapDataSet dbfMapDs = new DbFileMapDataSet(Server.MapPath("../dbf/"), dwdm, DbFileMapDataSet.TableType.Fox);
            DataSet ds= new Comm().GetList(BiuldSQL());
            string FileUrl = "";
            if (dbfMapDs.Convert(ds))
            {
                FileUrl = "../dbf/" + dwdm + ".dbf";
                // The script written into the response opens the generated file in a new browser
                // window.
                Response.Write("<script language=javascript>window.open('" + FileUrl + "')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");

        }

    }
}
