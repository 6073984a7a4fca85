/*
 * Builds, from a report table and a heading held in session, a script of calls on a cell-report
 * object named cWeb that opens a template, fills one record per column with 18 records per sheet,
 * and opens a print preview. Page_Load appends each call to ScriptBuilder in order: login, open
 * the template, add and copy sheets, fill cells, then set print options. StringToAlert cleans each
 * field before it goes inside a single-quoted script string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;
using System.Collections.Generic;
using Admissions5;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework; 
namespace Web.Tmsgl
{
    public class fbmstzPint : System.Web.UI.Page
    {
        /// <summary>
        /// Grows across Page_Load into one string of cWeb calls, each ending in a semicolon.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();
        

        private void Page_Load(object sender, System.EventArgs e)
        {
            int i, j, k, l;
            // Each sheet's first record starts at row 2, column 4; both values are reset at every
            // 18th record.
            int begin_row = 2;
            int begin_col = 4;
            int i_temp = 0;  

            DataSet dsReport = (DataSet)Session["fbmstz_DataSet"];
            if (dsReport == null || Session["fbmstz_yx"] == null)
                return;
            ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','CELL_SERIAL_PLACEHOLDER','CELL_LICENSE_KEY_PLACEHOLDER');");
            System.Data.DataTable dt = dsReport.Tables[0];
            string zlmc =Session["fbmstz_yx"].ToString() ;

            ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/fbmstz.cll','');");

               //如果记录数大于18，则要复制多张表
            if (dt.Rows.Count > 1)
            {
                // Sheets needed beyond the first. For 40 rows, 40/18 = 2, so two sheets are
                // inserted and the loop below copies sheet 0 into each to keep the template
                // layout.
                j = dt.Rows.Count / 18;
                if (j > 0)
                    ScriptBuilder.Append("cWeb.InsertSheet(1," + j + ");" ); 
            }

            for (k = 1; k < dt.Rows.Count / 18 + 1; k++)
            { 
                ScriptBuilder.Append("cWeb.CopySheet(" + k + ",0);");
               
            } 
            
            //如果表内查询出数据则做循环
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Sheet index for the record; for example, i=18 (the 19th row) gives l=1.
                    l = i / 18;
                    ScriptBuilder.Append("cWeb.SetCurSheet(" + l+ ");");
                    // The first record on each sheet writes the heading at cell (2,2) and restarts
                    // the column at 4.
                    if (i % 18 == 0)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(2,2," + l + ",'" + zlmc + "'); "); 
			begin_row =2;
                        begin_col = 4;
                        i_temp = 0;

                    }
                    // The six fields fill rows 2 to 7 of the current column.
                    ScriptBuilder.Append("cWeb.SetCellString(" + begin_row + "," + begin_col + "," + l + ",'" + StringToAlert(dt.Rows[i]["sqbh1"].ToString()) + "'); ");
                    i_temp = begin_row + 1;
                    ScriptBuilder.Append("cWeb.SetCellString(" + i_temp + "," +begin_col +"," + l + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString()) + "'); ");
                    i_temp = begin_row +2;
                    ScriptBuilder.Append("cWeb.SetCellString(" + i_temp + "," +begin_col +"," + l + ",'" + StringToAlert(dt.Rows[i]["byyx"].ToString().Trim ()) + "'); ");
                    i_temp = begin_row + 3;
                    ScriptBuilder.Append("cWeb.SetCellString(" + i_temp + "," + begin_col+"," + l + ",'" + StringToAlert(dt.Rows[i]["sqyx"].ToString()) + "'); ");
                    i_temp = begin_row + 4;
                    ScriptBuilder.Append("cWeb.SetCellString(" + i_temp + "," +begin_col+"," + l + ",'" + StringToAlert(dt.Rows[i]["mszy"].ToString()) + "'); ");
                    i_temp = begin_row + 5;
                    ScriptBuilder.Append("cWeb.SetCellString(" + i_temp + "," +begin_col +"," + l + ",'" + StringToAlert(dt.Rows[i]["mssj"].ToString()) + "'); ");

                    // The next record moves one column right, so a full sheet spans columns 4 to
                    // 21.
                    begin_col = begin_col+1; 
                }
                ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
 
            }
            
            // Reached only when both session entries exist; the early return leaves them in place.
            Session.Remove("fbmstz_DataSet");
            Session.Remove("fbmstz_yx");
        }
        //替换双引号单引号回车
        public string StringToAlert(string value)
        {
            // Line breaks and single quotes are dropped and double quotes become spaces before
            // encoding. For example, it's "ok" becomes its  ok .
            string ts = value.Replace("\n", "");
            ts = ts.Replace("\r", "");
            ts = ts.Replace((char)34, ' ');
            ts = ts.Replace("'", "");
            return HttpUtility.JavaScriptStringEncode(ts);
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so Page_Load is attached to Load before the base
            // initialisation continues.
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
