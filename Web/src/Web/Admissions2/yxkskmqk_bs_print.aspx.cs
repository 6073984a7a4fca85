/*
 * Builds a client-side script, kept in scriptBuffer, that fills a cell report template with the
 * rows of a query passed in through Session and then opens a print preview. Page_Load reads the
 * year and the SQL text from Session and places 42 records on each sheet, adding and copying
 * sheets as needed. It writes five fields of each record down one column and then clears both
 * Session keys. StringToAlert strips line breaks and quotes from every value before it goes into a
 * single-quoted script literal.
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
using System.Text;

namespace Web.Admissions2
{
	/// <summary>
	/// Web.Admissions2.dyyxkskmqk_bs_print 的摘要说明。
	/// </summary>
	public class dyyxkskmqk_bs_print : System.Web.UI.Page
	{
        #region scriptBuffer
        protected StringBuilder scriptBuffer = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {                                                                            
            // j is the first row of a record's block and i is its column; both restart at 2 and 4
            // on every new sheet.
            int j = 2;//班级行
            int i = 4;//班级所在列
            int k=0;
            string strSql = "";     
            // Both keys are required; if either is missing the page returns with no script and the
            // keys stay in Session.
            if (Session["kmqd_zsnd"] == null || Session["kmqd_bs_sql"] == null)
                return;
            string strNd=Session["kmqd_zsnd"].ToString();
            strSql = Session["kmqd_bs_sql"].ToString();

            scriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");

            //open&print
            DataTable dt = new Comm().GetList(strSql).Tables[0];            
            DataTable dt1 = new Comm().GetList("select dwmc from zs_dwxx").Tables[0];

            //打开模板文件                                                 	   
            scriptBuffer.Append("cWeb.OpenFile('../celltemplate/dykmqd.cll','');");

            if (dt.Rows.Count > 1)
            {
                // One extra sheet is added for each full 42 records: 100 rows give x = 2, so
                // sheets 0 to 2 exist. With 41 rows or fewer, x is 0 and nothing is inserted.
                int x = dt.Rows.Count/42;	
                if(x>0)
                    scriptBuffer.Append("cWeb.InsertSheet(1," + x + ");");				
            }

            // Emits CopySheet(t,0) for every added sheet t, so 100 rows give t = 1 and t = 2.
            for(int t=1;t<dt.Rows.Count/42+1;t++)
            {
                scriptBuffer.Append("cWeb.CopySheet(" + t+ "," + 0 + ");");				
            }            
            if (dt.Rows.Count > 0)
            {
                for (int h = 0; h < dt.Rows.Count; h++)
                {
                    // Record h goes to sheet h/42 and column 4 + h%42, so h = 43 lands on sheet 1,
                    // column 5.
                    int sj = h / 42;//签到表所在的sheet位置
                    //行、列、sheet
                    scriptBuffer.Append("cWeb.SetCurSheet(" + sj + ");");
                    // On the first record of a sheet, the year is written into cell (2,2) and the
                    // row and column counters are reset.
                    if (h % 42 == 0)
                    {
                        scriptBuffer.Append("cWeb.SetCellString(2,2," + sj + ",'" + StringToAlert(strNd) + "'); ");
                        j = 2;i=4;k=0;
                    }
                    // Each record fills rows j, j+1, j+2, j+3 and j+6 of its column, so with j = 2
                    // the rows written are 2 to 5 and 8.
                    scriptBuffer.Append("cWeb.SetCellString(" + j + "," + i + "," + sj + ",'" + StringToAlert(dt.Rows[h]["yxmc"].ToString()) + "'); ");
                    k = j+1;
                    scriptBuffer.Append("cWeb.SetCellString(" + k + "," + i + "," + sj + ",'" + StringToAlert(dt.Rows[h]["kskmdm"].ToString()) + "'); ");                                        
                    k = j + 2;
                    scriptBuffer.Append("cWeb.SetCellString(" + k + "," + i + "," + sj + ",'" + StringToAlert(dt.Rows[h]["kskmmc"].ToString())+ "'); ");                                        
                    k = j + 3;
                    scriptBuffer.Append("cWeb.SetCellString(" + k + "," + i + "," + sj + ",'" + StringToAlert(dt.Rows[h]["dydm"].ToString()) + "'); ");                     
                    k = j + 6;
                    scriptBuffer.Append("cWeb.SetCellString(" + k + "," + i + "," + sj + ",'" + StringToAlert(dt.Rows[h]["mtyx"].ToString()) + "'); ");                                                   
                    i++;
                }
                //sheet
                scriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                //preview
                scriptBuffer.Append("cWeb.PrintPreview(0,0);");
            }                                             
            // With the keys removed, reloading this page builds no script until the caller sets
            // them again.
            Session.Remove("kmqd_bs_sql");
            Session.Remove("kmqd_zsnd");
        }

        /// <summary>    
        /// 把字符串替换成能让WebBrowser显示警告的字符串   
        /// </summary>    
        public string StringToAlert(string value)
        {
            // Removes CR, LF and single quotes and turns double quotes into spaces, characters
            // that would otherwise end the literal or split the statement.
            string strAlere = value.Replace("\n", "");
            strAlere = strAlere.Replace("\r", "");
            strAlere = strAlere.Replace('"', ' ');
            strAlere = strAlere.Replace("'", "");
            return strAlere;
        }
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

      
    }
}
