/*
 * Lists rows of a table named in the query string in a paged, sortable grid that reads its data
 * through an ObjectDataSource. On first load, Page_Load reads the table, fields, condition, sort
 * and key field from the query string, adds a hospital filter from session, builds the query with
 * Get_SQL and passes it with the sort to the data source through Bind and CreateObjSrcPara. Table,
 * fields and condition list are kept in ViewState so that sort postbacks can rebuild the same
 * query with a toggled direction. Grid columns come from the comma-separated field list, and each
 * data row gets client-side click handlers keyed by its row number.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL.Admin;
using Parameter = System.Web.UI.WebControls.Parameter;
using System.Web.SessionState;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Web.ClassBase
{
    public partial class SearchData : System.Web.UI.Page
    {
        public string strTitle = "";
        public string iframeName = "";//iframe名称
       
        private string HospitalID = "";
        private string strTable = "";
        private string strFields = "";
        private string orderField = "";
        private string orderType = "";
        private string condition = "";
        private string strPriKeyField = "";

        private string strSQL = "";
        /// <summary>
        /// Starts at 0 on every request because a new page instance is created each time, so data
        /// rows are numbered 0, 1, 2 within each binding.
        /// </summary>
        private int rowIndex = 0;//行号

        protected void Page_Load(object sender, EventArgs e)
        {
            // Expires the response at once so the browser fetches fresh results instead of showing
            // a cached list.
            Response.Expires = -1;
            if (!Page.IsPostBack)
            {
                // ToString on a missing session value or query-string key throws, so the session
                // needs a hospital ID and every key read below must be present.
                HospitalID = Session["HospitalID"].ToString();
                iframeName = Request.QueryString["iframeName"].ToString(); ;
                strTitle = Request.QueryString["strTitle"].ToString();
                strTable = Request.QueryString["strTable"].ToString();
                strFields = Request.QueryString["strFields"].ToString();
                orderField = Request.QueryString["orderField"].ToString();
                orderType = Request.QueryString["orderType"].ToString();
                condition = Request.QueryString["condition"].ToString();
                strPriKeyField = Request.QueryString["strPriKeyField"].ToString();

                ViewState["strTable"] = strTable;
                ViewState["strFields"] = strFields;

                ArrayList alCondition = new ArrayList();
                if (condition.Length > 0)
                {
                    alCondition.Add(condition ?? "");
                }
                // HospitalID comes from ToString above and is never null here, so the hospital
                // filter is always added; for HospitalID "12" the added condition is 医院ID = '12'.
                if (HospitalID != null)
                {
                    alCondition.Add("医院ID = '" + HospitalID + "'");
                }
                strSQL = SearchData.Get_SQL(strTable, strFields, alCondition);
                // The select parameters are set on first load only when both orderField and
                // orderType are non-empty; otherwise the first sort sets them.
                if (orderField.Length > 0 && orderType.Length > 0)
                {
                    this.Bind(strSQL, orderField, orderType);
                }

                // Saved because these fields are empty strings again on postback, and
                // ItemGridView_Sorting rebuilds the query from ViewState.
                ViewState["Condition"] = alCondition;
                ViewState["Page_Index"] = 0;
                ItemGridView.PageIndex = (int)ViewState["Page_Index"];
                if (strFields.Length > 0)
                {
                    this.CreateBoundField(strPriKeyField, strFields);
                }
            }
        }

        /// <summary>
        /// 动态创建BoundField
        /// </summary>
        /// <param name="strPriKeyField">主键</param>
        /// <param name="strFields">数据源获取数据的字段</param>
        private void CreateBoundField(string strPriKeyField, string strFields)
        {
            // For "名称,编号" two columns are added, each using that name as header, data field and
            // sort expression.
            System.Array strs = strFields.Split(new Char[] { ',' });
            for (int i = 0; i < strs.Length; i++)
            {
                BoundField bf = new BoundField();
                bf.HeaderText = strs.GetValue(i).ToString();
                bf.DataField = strs.GetValue(i).ToString();
                bf.SortExpression = strs.GetValue(i).ToString();
                bf.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                bf.HeaderStyle.Wrap = false;

                ItemGridView.Columns.Add(bf);
            }
            // The grid's DataKeys then expose the key field's value for each row.
            ItemGridView.DataKeyNames = new string[] { strPriKeyField };

            ViewState["strPriKeyField"] = strPriKeyField;
        }
        public void Bind(string strSQL,string order,string orderType)
        {
            CreateObjSrcPara(objSrcGridView, strSQL, order, orderType);
        }
        /// <summary>
        /// Clears earlier select parameters first so that calling this again on each sort replaces
        /// strSQL, order and orderType instead of adding duplicates; ObjectDataSource matches these
        /// names to GetOnePageData's parameters.
        /// </summary>
        public void CreateObjSrcPara(ObjectDataSource objSrc, string strSQL,string order,string orderType)
        {
            objSrc.SelectParameters.Clear();
            objSrc.SelectMethod = "GetOnePageData";
            Parameter paraSQL = new Parameter("strSQL", TypeCode.String);
            Parameter paraorder = new Parameter("order", TypeCode.String);
            Parameter paraorderType = new Parameter("orderType", TypeCode.String);

            objSrc.SelectParameters.Add(paraSQL);
            objSrc.SelectParameters.Add(paraorder);
            objSrc.SelectParameters.Add(paraorderType);
           
            // The Parameter objects were added above by reference, so setting their default values
            // afterwards still reaches the data source.
            paraSQL.DefaultValue = strSQL;
            paraorder.DefaultValue = order;
            paraorderType.DefaultValue = orderType;
        }

        protected void ItemGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Stores the requested page so that ItemGridView_Sorted can set it back after a sort.
            ViewState["Page_Index"] = e.NewPageIndex;
        }
        protected void ItemGridView_Sorted(object sender, EventArgs e)
        {
            if (ViewState["Page_Index"] != null)
            {
                ItemGridView.PageIndex = (int)ViewState["Page_Index"];
            }
            else
            {
                ItemGridView.PageIndex = 0;
            }
        }
        /// <summary>
        /// One direction is shared by all columns: the first sort is asc and each later sort flips
        /// it, so sorting column A and then column B sorts B descending.
        /// </summary>
        protected void ItemGridView_Sorting(object sender, GridViewSortEventArgs e)
        {
            ViewState["SortExpression"] = e.SortExpression;
          
            if (ViewState["SortDirection"] == null)
            {
                ViewState["SortDirection"] = "asc";
            }
            else
            {
                if (ViewState["SortDirection"].ToString() == "asc")
                {
                    ViewState["SortDirection"] = "desc";
                }
                else
                {
                    ViewState["SortDirection"] = "asc";
                }
            }
            string strSQL = "";
            // Rebuilt from the values saved on first load, with the same condition list, including
            // the hospital filter.
            strSQL = Get_SQL(ViewState["strTable"].ToString(), ViewState["strFields"].ToString(), ViewState["Condition"] as ArrayList);
            string order = ViewState["SortExpression"].ToString();
            string orderType = ViewState["SortDirection"].ToString();
            this.Bind(strSQL, order, orderType);
        }
        /// <summary>
        /// 得到带条件的SQL语句
        /// </summary>
        /// <param name="strTable"></param>
        /// <param name="strFields"></param>
        /// <param name="al"></param>
        /// <returns></returns>
        public static string Get_SQL(string strTable, string strFields, ArrayList al)
        {
            // Wraps the single table and field list in one-element arrays, with null becoming an
            // empty string.
            string[] strTables = new string[] { strTable ?? "" };
            string[] strField = new string[] { strFields ?? "" };
            return BLL.DBSelect.GetSqlByCondition(strTables, strField, al);
        }

        protected void ItemGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped, so the numbering counts data rows only.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The third data row gets id "2", and its click and double-click handlers receive
                // 2.
                e.Row.Attributes.Add("id", rowIndex.ToString());
                e.Row.Attributes.Add("onClick", "ClickRowCss(" + rowIndex.ToString() + ");");
                e.Row.Attributes.Add("ondblclick", "GridView_ondblClick(" + rowIndex.ToString() + ")");
                rowIndex++;
            }
        }

    }
}
