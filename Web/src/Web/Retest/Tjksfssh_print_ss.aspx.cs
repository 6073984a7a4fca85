/*
 * Builds, on each load, a script of cWeb calls that fills printable sheets, one per candidate
 * number read from the session. Page_Load takes the string array stored under Tjksfssh_ss and
 * splits it into batches of 250. For each batch it appends calls that open a template, clone its
 * first sheet, select each sheet in turn and write one query row into fixed cells. Each entry runs
 * its own query through GetList. The session entry is removed once the script is built, so a later
 * load finds null.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Tjksfssh_print_ss 的摘要说明。
	/// </summary>
	public class Tjksfssh_print_ss : System.Web.UI.Page
	{
     /// <summary>
     /// Holds only the result of the latest per-entry query; each loop pass replaces it.
     /// </summary>
     protected System.Data.DataSet QueryResult;
	  /// <summary>
	  /// Accumulates the generated script statements in the order the calls must run.
	  /// </summary>
	  protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{

            int i,j,sum,mok,mo,ls,k;
            // A missing session entry gives null here, and reading Length below then throws; an
            // empty array yields a script holding only the Login call.
            string[] ahzd = (string[])Session["Tjksfssh_ss"];
			string sql="";
                ScriptBuffer.Append("  cWeb.Login( 'REPORT_LICENSE_NAME','','REPORT_LICENSE_ID','REPORT_LICENSE_SERIAL');");
                // Worked example: 600 entries give mok = 2 full batches and mo = 100 left over;
                // 250 entries give mok = 1 and mo = 0, so the remainder branch is skipped.
                mok = ahzd.Length / 250;
                mo = ahzd.Length % 250;
                if (mok > 0)
                {
                    for (i = 0; i < mok * 250; i++)
                    {
                        // At the start of each full batch a fresh template is opened, 249 sheets
                        // are inserted after sheet 0, and each is filled by copying sheet 0,
                        // giving sheets 0 to 249.
                        if ((i % 250) == 0)
                        {
                            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/tjwxyjs_ss.cll','');");
                            sum = 250 - 1;
                            ScriptBuffer.Append("cWeb.InsertSheet(1," + sum + ");");
                            for (j = 1; j < 250; j++) ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");
                        }
                        //设置当前页
                        k = i % 250;
                        // k maps the entry to its sheet within the current batch; entry 260, for
                        // example, goes to sheet 10 of the second batch.
                        ScriptBuffer.Append("cWeb.SetCurSheet(" + k + ");");
                        sql = "select nd,ksbh,xm,ybkdw=(select top 1 dwmc from zs_yzdw where dwdm=a.bkdwdm),";
                        sql += "ybkzy=(select jwzymc from xk_xwzydm where jwzydm=a.bkzydm),";
                        // The key is embedded in the SQL literal with single quotes doubled; the
                        // subqueries turn code columns into names, and TOP 1 keeps ybkdw to one
                        // value when several rows match.
                        sql += "tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm) from zs_ss_tjxxb a where ksbh='" + ahzd[i].ToString().Replace("'", "''") + "'";
                        QueryResult = new Admissions5.Component.Comm().GetList(sql);

                        // When no row matches, the sheet keeps the template content unchanged;
                        // when several match, only the first is used.
                        if (QueryResult.Tables[0].Rows.Count > 0)
                        {
                            // Values are JavaScript-encoded because each is placed inside a
                            // single-quoted script literal; the third argument is the sheet index
                            // k.
                            ScriptBuffer.Append(" cWeb.SetCellString(2,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ksbh"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(5,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["xm"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(8,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkdw"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(8,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkdw"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(12,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkzy"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(15,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["tjyx"].ToString()) + "'); ");

                            ScriptBuffer.Append(" cWeb.SetCellString(2,14," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkdw"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(8,16," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["xm"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(15,16," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ksbh"].ToString()) + "'); ");
                            // The year cell wraps the nd value in fixed text rather than showing
                            // it alone.
                            ScriptBuffer.Append(" cWeb.SetCellString(2,18," + k + ",'校" + QueryResult.Tables[0].Rows[0]["nd"].ToString() + "年度'); ");
                            // The date comes from the server clock at the moment the script is
                            // built, not when it is printed.
                            ScriptBuffer.Append(" cWeb.SetCellString(14,26," + k + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'); ");                        
                        }
                        // After the 250th entry of a batch (i = 249, 499, ...) the batch is
                        // previewed, before the next pass opens a new template.
                        if (((i + 1) % 250) == 0)
                        {
                            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                        }
                    }
                }
                //剩余的余数
                if (mo > 0)
                {
                    // The remainder gets its own template with mo sheets; for mo = 100 that is 99
                    // inserted sheets plus sheet 0.
                    ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/tjwxyjs_ss.cll','');");
                    sum = mo - 1;
                    ScriptBuffer.Append("cWeb.InsertSheet(1," + sum + ");");
                    for (j = 1; j < mo; j++) ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");

                    // Starts where the full batches ended; k runs from 0 to mo - 1, matching the
                    // sheets created above.
                    for (i = mok * 250; i < ahzd.Length; i++)
                    {   
                        //设置当前页
                        k = i % 250;
                        ScriptBuffer.Append("cWeb.SetCurSheet(" + k + ");");
                        sql = "select nd,ksbh,xm,ybkdw=(select top 1 dwmc from zs_yzdw where dwdm=a.bkdwdm),";
                        sql += "ybkzy=(select jwzymc from xk_xwzydm where jwzydm=a.bkzydm),";
                        sql += "tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm) from zs_ss_tjxxb a where ksbh='" + ahzd[i].ToString().Replace("'", "''") + "'";
                        QueryResult = new Admissions5.Component.Comm().GetList(sql);

                        if (QueryResult.Tables[0].Rows.Count > 0)
                        {
                            ScriptBuffer.Append(" cWeb.SetCellString(2,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ksbh"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(5,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["xm"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(8,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkdw"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(8,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkdw"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(12,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkzy"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(15,7," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["tjyx"].ToString()) + "'); ");

                            ScriptBuffer.Append(" cWeb.SetCellString(2,14," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ybkdw"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(8,16," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["xm"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(15,16," + k + ",'" + HttpUtility.JavaScriptStringEncode(QueryResult.Tables[0].Rows[0]["ksbh"].ToString()) + "'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(2,18," + k + ",'校" + QueryResult.Tables[0].Rows[0]["nd"].ToString() + "年度'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(14,26," + k + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'); ");
                        }
                    }
                    // The remainder is previewed once, after all its sheets are filled.
                    ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                    ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                }
            
            // Reached only if the loops finish; an exception during the queries leaves the entry
            // in the session.
            Session.Remove("Tjksfssh_ss");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires Page_Load to Load through InitializeComponent before the base OnInit runs.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
