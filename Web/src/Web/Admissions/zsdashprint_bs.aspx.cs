/*
 * Produces a client script that drives the cWeb report control to print doctoral admission
 * political-review results, one document per college. Page_Load takes the base query, year and
 * type from session. It filters the query by each college code in zs_ss_lqb. Whenever students
 * come back, it lays them out on template sheets of 20 rows each with page headers, then asks for
 * a preview. Statements pile up in stmp in the order the client must run them, and sql, lx and hg
 * are dropped from session afterwards.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Admissions5;
using Admissions5.SystemFramework;
using Admissions5.Component;


namespace Web.Admissions
{
	public class zsdashprint_bs : System.Web.UI.Page
	{
        /// <summary>
        /// Grows across the whole request; the per-college blocks follow one another after the
        /// single Login call.
        /// </summary>
        protected StringBuilder stmp = new StringBuilder();
        protected System.Data.DataSet ds;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Emitted before the early return, so even a request with no stored query yields a
            // script containing this call.
            stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE_SERIAL_NUMBER');");
            if (Session["sql"] == null)
                return;
            
            #region 所有学院列表
            
            // Lists each college code once, in code order, paired with one display name looked up
            // from py_xs for the sheet header.
            DataSet colleges = new Comm().GetList("select distinct yxsm,yxmc=(select  top 1  xsmc from py_xs where xsbh=zs_ss_lqb.yxsm) from zs_ss_lqb order by yxsm");
            foreach (DataRow dr in colleges.Tables[0].Rows)
            {
                string sql = Session["sql"].ToString();
                // The appended text needs the session query to leave a WHERE clause open, use
                // alias a, and have no ORDER BY of its own. Doubling quotes turns a code such as
                // O'X into 'O''X'.
                sql += " and a.yxsm='" + dr["yxsm"].ToString().Replace("'", "''") + "'  order by xh ";
                DataSet students = new Comm().GetList(sql);
                DataTable dt = students.Tables[0];
                if (dt.Rows.Count > 0)
                {

                    // These keys are read only for colleges with results and must be present then,
                    // or ToString throws. Only lx values 1, 2 and 3 add a suffix to the
                    // year-prefixed title.
                    string lx = Session["lx"].ToString();
                    string bt = Session["nd"].ToString() + "年录取博士研究生政审结果";
                    if (lx.ToString() == "1") bt += "(需要调档的应届生)";
                    if (lx.ToString() == "2") bt += "(需要调档的往届生)";
                    if (lx.ToString() == "3") bt += "(不需要调档的考生)";



                    // Every college with rows triggers its own OpenFile, so each college's results
                    // fill a fresh copy of the template.
                    stmp.Append("cWeb.OpenFile('../celltemplate/zshjb.cll','');"); //文件名

                    if (dt.Rows.Count > 0)
                    {
                        // Extra sheets are created so that index i / 20 is valid for each row. For
                        // example, 61 rows give isheet 3 and xsheet 1, so the script emits
                        // InsertSheet(1,3) and CopySheet calls for sheets 1, 2 and 3 from sheet 0,
                        // for four sheets in all.
                        int isheet = dt.Rows.Count / 20;   //每页20行
                        int xsheet = dt.Rows.Count % 20;
                        if (xsheet > 0)
                        {
                            if (isheet > 0)
                            {
                                stmp.Append("cWeb.InsertSheet(1," + isheet + ");");  //插入页
                            }
                            for (int n = 1; n < dt.Rows.Count / 20 + 1; n++)
                            {
                                stmp.Append("cWeb.CopySheet(" + n + ",0);");
                            }

                        }
                        else
                        {
                            // When the count divides evenly by 20, the last sheet is full and no
                            // partial one is needed. With 60 rows, isheet becomes 2, so
                            // InsertSheet(1,2) is followed by CopySheet(1,0) and CopySheet(2,0).
                            if (isheet > 0)
                            {
                                isheet = isheet - 1;
                                stmp.Append("cWeb.InsertSheet(1," + isheet + ");");  //插入页
                            }
                            for (int n = 1; n < dt.Rows.Count / 20; n++)
                            {
                                stmp.Append("cWeb.CopySheet(" + n + ",0);");
                            }
                        }

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            int xi = i / 20;
                            stmp.Append("cWeb.SetCurSheet(" + xi + ");"); //-设置当前页--//
                            // The first row placed on each sheet also writes that sheet's headers:
                            // the title at column 2, row 2, and the college name at column 3, row
                            // 5.
                            if (i % 20 == 0)
                            {
                                stmp.Append("cWeb.SetCellString(2,2," + xi + ",'" + bt + "'); ");//表头
                                stmp.Append("cWeb.SetCellString(3,5," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dr["yxmc"].ToString())) + "'); ");//表头

                            }



                            // Template rows from 7 on hold students. Result row 45 lands on sheet
                            // 2, row 7 + 5 = 12. Values are fed through Tools.StringToAlert and
                            // then JavaScriptStringEncode before being placed between single
                            // quotes.
                            int row = 7 + i % 20;//取余
                            stmp.Append("cWeb.SetCellString(2," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["ksbh"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(3," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["xm"].ToString().Trim())) + "'); ");
                            stmp.Append("cWeb.SetCellString(4," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["sfyjs"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(5," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["lqlb"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(6," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["xxgzdw"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(7," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["xsmc"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(8," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["bkzy"].ToString())) + "'); ");

                            stmp.Append("cWeb.SetCellString(9," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["xddf"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(10," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["dadf"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(11," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["zsbfhf"].ToString())) + "'); ");
                            stmp.Append("cWeb.SetCellString(12," + row + "," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dt.Rows[i]["zsjg"].ToString())) + "'); ");
                       

                        }
                    }
                    // Added after the last row of the college, so print setup and preview act on
                    // fully populated sheets.
                    stmp.Append("cWeb.PrintSetSheetOpt(3);");
                    stmp.Append("cWeb.PrintPreview(0,0);");
                }
            }
            #endregion

            // After removal, a reload prints nothing, so the caller must store the query again.
            Session.Remove("sql");
            Session.Remove("lx");
            Session.Remove("hg");
        }

        /// <summary>
        /// Hooks Page_Load to the Load event, then lets the base class run its own Init handling.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
	}
}
