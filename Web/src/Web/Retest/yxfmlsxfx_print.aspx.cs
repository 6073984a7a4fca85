/*
 * Produces, at page load, a cWeb script that opens the yxfmlsxfx.cll template and fills it from
 * p_ss_ayxfmlsxfx_proc, run for the year stored in zs_dwxx. Sheets hold 26 records each, so the
 * extra sheets are inserted and copied from sheet 0 before any cell is set. Each record fills four
 * text cells and sixteen count cells on its row. Output holds the finished script.
 */
namespace Web.Retest
{
    using System;
    using System.Web.UI;
    using System.Data;
    using System.Text;
    using System.Data.SqlClient;
    using Admissions5.Component;
    using Admissions5.SystemFramework;

    public class yxfmlsxfx_print : Page
    {
        protected DataSet ds;
        /// <summary>
        /// Script text in call order; protected so the inheriting markup page can read it.
        /// </summary>
        protected StringBuilder Output = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {
            int i = 0;
            int k, y;
            int wfzs = 2;
            int r = 4;
            int c = 0;
            Output.Append("  cWeb.Login( '东软通用报表系统','','<LICENSE_USER>','<LICENSE_SERIAL>');");
            // A DBNull year becomes an empty string via Tools.IsDBNull, and that value is passed
            // as @nd.
            string year = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString();
			
		
            SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@nd", SqlDbType.VarChar),
				new SqlParameter("@yxsh", SqlDbType.VarChar)};
            parameters[0].Value = year;
            // @yxsh is always the literal "%".
            parameters[1].Value = "%";
            ds = new Comm().ExecuteStored("p_ss_ayxfmlsxfx_proc", parameters);

            Output.Append("cWeb.OpenFile('../celltemplate/yxfmlsxfx.cll','');");//打开模板文件

            //复制sheet
            if (ds.Tables[0].Rows.Count > 1)
            {
                // For 30 records, 30 / 26 = 1 sheet is inserted; records 0–25 fill sheet 0 and
                // 26–29 fill sheet 1.
                int sheetNo = ds.Tables[0].Rows.Count / 26;
                if (sheetNo > 0)
                    Output.Append("cWeb.InsertSheet(1," + sheetNo + ");");
            }
            // Copies sheet 0 onto each inserted sheet, so each one starts from the same template
            // layout.
            for (k = 1; k < ds.Tables[0].Rows.Count / 26 + 1; k++)
                Output.Append("cWeb.CopySheet(" + k + ",0);");//Sheet0页代表要从那一页开始
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                //设置编辑页--从第0页开始

                y = i / 26;
                // Every cell call below passes y as its sheet argument, matching this
                // current-sheet call.
                Output.Append("cWeb.SetCurSheet(" + y + ");");

                // The first record of each sheet starts again at column 2, row 4.
                if (i % 26 == 0)
                {
                    wfzs = 2;
                    r = 4;
                    c = 0;
                }
                //设置单元格的内容	
                Output.Append("cWeb.SetCellString(" + wfzs + "," + r + "," + y + ",'" + ds.Tables[0].Rows[i]["yxsh"].ToString() + "'); ");
                c = wfzs + 1;
                Output.Append("cWeb.SetCellString(" + c + "," + r + "," + y + ",'" + ds.Tables[0].Rows[i]["yxmc"].ToString() + "'); ");
                c = wfzs + 2;
                Output.Append("cWeb.SetCellString(" + c + "," + r + "," + y + ",'" + ds.Tables[0].Rows[i]["xkdm"].ToString() + "'); ");
                c = wfzs + 3;
                // Only this text field is cleaned by StringToAlert before being quoted.
                Output.Append("cWeb.SetCellString(" + c + "," + r + "," + y + ",'" + StringToAlert(ds.Tables[0].Rows[i]["xkmc"].ToString()) + "'); ");
                //一追踪
                c = wfzs + 4;
                // Columns 6 to 10 take the first group of five counts, written unquoted.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["mnx1rs"].ToString() + "); ");
                c = wfzs + 5;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tk1rs"].ToString() + "); ");
                c = wfzs + 6;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["c20f1rs"].ToString() + "); ");
                c = wfzs + 7;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["dk1rs"].ToString() + "); ");
                c = wfzs + 8;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["qj1rs"].ToString() + "); ");
                //二追踪
                c = wfzs + 9;
                // Second group of five counts, columns 11 to 15.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["mnx2rs"].ToString() + "); ");
                c = wfzs + 10;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tk2rs"].ToString() + "); ");
                c = wfzs + 11;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["c20f2rs"].ToString() + "); ");
                c = wfzs + 12;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["dk2rs"].ToString() + "); ");
                c = wfzs + 13;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["qj2rs"].ToString() + "); ");
                //三追踪
                c = wfzs + 14;
                // Third group of five counts, columns 16 to 20.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["mnx3rs"].ToString() + "); ");
                c = wfzs + 15;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tk3rs"].ToString() + "); ");
                c = wfzs + 16;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["c20f3rs"].ToString() + "); ");
                c = wfzs + 17;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["dk3rs"].ToString() + "); ");
                c = wfzs + 18;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["qj3rs"].ToString() + "); ");
                c = wfzs + 19;
                // msrs fills column 21, after the three groups.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["msrs"].ToString() + "); ");
                // Each record takes the next row down on its sheet.
                r++;
            }

            // Appended only after every cell call, so the preview shows filled sheets.
            Output.Append("cWeb.PrintSetSheetOpt(3);");
            Output.Append("cWeb.PrintPreview(0,0);");


        }

        /// <summary>
        /// 将字符串中的换行、回车符转换为空
        /// </summary>
        public string StringToAlert(string value)
        {
            // Line breaks go, double quotes become spaces, apostrophes go; "x\r\ny" becomes "xy".
            string newvalue = value.Replace("\n", "");
            newvalue = newvalue.Replace("\r", "");
            newvalue = newvalue.Replace('"', ' ');
            newvalue = newvalue.Replace("'", "");
            return newvalue;
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // 
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The Load handler is attached here, before Load runs.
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
