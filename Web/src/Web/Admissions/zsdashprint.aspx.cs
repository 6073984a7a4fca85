/*
 * Builds a script of cWeb report-control calls that fills a cell template with master's admission
 * political-review results and opens a print preview. Page_Load reads the stored query, year and
 * type from session. It runs the query once for each college code found in zs_ss_lqb. For each
 * college that has rows, it opens the template, adds one sheet per 20 students, writes the headers
 * and rows, and queues a preview. All text collects in stmp in call order, and the session keys
 * are cleared at the end.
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
	public class zsdashprint : System.Web.UI.Page
	{
        /// <summary>
        /// Holds every cWeb statement in the order the client must run them; each college's block,
        /// from OpenFile through PrintPreview, is appended after the previous college's block.
        /// </summary>
        protected StringBuilder stmp = new StringBuilder();
        protected System.Data.DataSet ds;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Login is appended before the session check, so a request with no stored query still
            // produces a script, one that contains only this call.
            stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE_SERIAL_NUMBER');");
            if (Session["sql"] == null)
                return;
            
            #region 所有学院列表
            
            // Gives one row per distinct college code in zs_ss_lqb, sorted by code; yxmc is the
            // first matching xsmc from py_xs and is used only as a sheet header.
            DataSet colleges = new Comm().GetList("select distinct yxsm,yxmc=(select  top 1  xsmc from py_xs where xsbh=zs_ss_lqb.yxsm) from zs_ss_lqb order by yxsm");
            foreach (DataRow dr in colleges.Tables[0].Rows)
            {
                string sql = Session["sql"].ToString();
                // The stored query must end inside a WHERE clause, expose alias b and carry no
                // ORDER BY, because this appends another condition and the sort. Quotes in the
                // code are doubled, so O'X becomes 'O''X'.
                sql += " and b.yxsm='" + dr["yxsm"].ToString().Replace("'", "''") + "'  order by xh ";
                DataSet students = new Comm().GetList(sql);
                DataTable dt = students.Tables[0];
                if (dt.Rows.Count > 0)
                {

                    // lx and nd are read only once rows exist, and both must be in session
                    // whenever sql is, or ToString throws; an lx other than 1, 2 or 3 leaves the
                    // title without a suffix.
                    string lx = Session["lx"].ToString();
                    string bt = Session["nd"].ToString()+"年录取硕士研究生政审结果";
                    if (lx.ToString() == "1") bt += "(需要调档的应届生)";
                    if (lx.ToString() == "2") bt += "(需要调档的往届生)";
                    if (lx.ToString() == "3") bt += "(不需要调档的考生)";



                    // The template is reopened for each college, so every college becomes its own
                    // document with its own print setup and preview.
                    stmp.Append("cWeb.OpenFile('../celltemplate/zshjb.cll','');"); //文件名

                    if (dt.Rows.Count > 0)
                    {
                        // Sheet 0 comes from the template, and extra sheets are added so that
                        // sheet i / 20 exists for every row. With 45 rows, isheet is 2 and xsheet
                        // is 5, so InsertSheet(1,2), CopySheet(1,0) and CopySheet(2,0) are
                        // emitted, giving sheets 0 to 2.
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
                            // An exact multiple of 20 needs one sheet fewer. With 40 rows, isheet
                            // drops to 1, so InsertSheet(1,1) and CopySheet(1,0) are emitted for
                            // sheets 0 and 1.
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
                            // Headers are written once per sheet, on the first row that lands
                            // there: the title goes to column 2, row 2, and the college name to
                            // column 3, row 5.
                            if (i % 20 == 0)
                            {
                                stmp.Append("cWeb.SetCellString(2,2," + xi + ",'" + bt + "'); ");//表头
                                stmp.Append("cWeb.SetCellString(3,5," + xi + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(dr["yxmc"].ToString())) + "'); ");//表头

                            }



                            // Data starts at template row 7, so result row 23 goes to sheet 1, row
                            // 7 + 3 = 10. Each field passes through Tools.StringToAlert and then
                            // JavaScriptStringEncode so it fits inside the single-quoted literal.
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
                    // These are appended only after every cell for this college has been set, so
                    // the client runs them once the college's sheets are complete.
                    stmp.Append("cWeb.PrintSetSheetOpt(3);");
                    stmp.Append("cWeb.PrintPreview(0,0);");
                }
            }
            #endregion

            // Clearing these values means a second load prints nothing; the caller must set them
            // again before each print.
            Session.Remove("sql");
            Session.Remove("lx");
            Session.Remove("hg");
        }

        /// <summary>
        /// Attaches Page_Load to the Load event before the base class handles Init.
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
