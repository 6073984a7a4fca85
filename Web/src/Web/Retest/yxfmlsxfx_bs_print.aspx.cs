/*
 * Builds, during page load, a script of cWeb calls that opens a cell-report template, fills it
 * with one row per record from p_bs_ayxfmlsxfx_proc, and ends with print setup and preview.
 * Records go 26 to a sheet. Extra sheets are inserted and copied from sheet 0 first. Each record's
 * text and count cells are then set on the sheet picked by its index.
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

    public class yxfmlsxfx_bs_print : Page
    {
        protected DataSet ds;
        /// <summary>
        /// Collects the script text in call order; it is protected, so the markup page that
        /// inherits this class can read it after Load.
        /// </summary>
        protected StringBuilder Output = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {
            int i = 0;
            int k, y;
            // wfzs is a record's first column, r its row on the current sheet and c the column
            // being written; all three restart every 26 records.
            int wfzs = 2;
            int r = 4;
            int c = 0;
            Output.Append("  cWeb.Login( '东软通用报表系统','','<LICENSE_USER>','<LICENSE_SERIAL>');");
            string year = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString();			
		
            SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@yxsh", SqlDbType.VarChar)};
            // @yxsh is always sent as the literal "%"; no value from the request reaches the
            // procedure.
            parameters[0].Value = "%";
            ds = new Comm().ExecuteStored("p_bs_ayxfmlsxfx_proc", parameters);

            Output.Append("cWeb.OpenFile('../celltemplate/yxfmlsxfx_bs.cll','');");//打开模板文件

            //复制sheet
            if (ds.Tables[0].Rows.Count > 1)
            {
                // One extra sheet per full block of 26 records: for 60 records, 60 / 26 = 2 sheets
                // are inserted, and records 0–25, 26–51 and 52–59 land on sheets 0, 1 and 2.
                int sheetNo = ds.Tables[0].Rows.Count / 26;
                if (sheetNo > 0)
                    Output.Append("cWeb.InsertSheet(1," + sheetNo + ");");
            }
            // Uses the same rows / 26 count as the insert, so each inserted sheet receives sheet
            // 0's layout before any cell is written.
            for (k = 1; k < ds.Tables[0].Rows.Count / 26 + 1; k++)
                Output.Append("cWeb.CopySheet(" + k + ",0);");//Sheet0页代表要从那一页开始
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                //设置编辑页--从第0页开始

                y = i / 26;
                Output.Append("cWeb.SetCurSheet(" + y + ");");

                // A new sheet restarts at column 2, row 4; record 27 has y = 1, and since record
                // 26 took row 4, it lands on row 5.
                if (i % 26 == 0)
                {
                    wfzs = 2;
                    r = 4;
                    c = 0;
                }
                //设置单元格的内容	
                Output.Append("cWeb.SetCellString(" + wfzs + "," + r + "," + y + ",'" + ds.Tables[0].Rows[i]["yxsh"].ToString() + "'); ");
                // Columns 2 to 5 hold the four text fields, each wrapped in single quotes inside
                // the emitted call.
                c = wfzs + 1;
                Output.Append("cWeb.SetCellString(" + c + "," + r + "," + y + ",'" + ds.Tables[0].Rows[i]["yxmc"].ToString() + "'); ");
                c = wfzs + 2;
                Output.Append("cWeb.SetCellString(" + c + "," + r + "," + y + ",'" + ds.Tables[0].Rows[i]["xkdm"].ToString() + "'); ");
                c = wfzs + 3;
                // Only this field passes through StringToAlert, which keeps its quoted literal on
                // one line and free of apostrophes.
                Output.Append("cWeb.SetCellString(" + c + "," + r + "," + y + ",'" + StringToAlert(ds.Tables[0].Rows[i]["xkmc"].ToString()).ToString() + "'); ");
                //一追踪
                c = wfzs + 4;
                // Columns 6 to 11 take the first group of six counts, written unquoted as
                // SetCellDouble's value.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["mnx1rs"].ToString() + "); ");
                c = wfzs + 5;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tk1rs"].ToString() + "); ");
                c = wfzs + 6;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["wp1rs"].ToString() + "); ");
                c = wfzs + 7;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["pt1rs"].ToString() + "); ");
                c = wfzs + 8;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tqgb1rs"].ToString() + "); ");
                c = wfzs + 9;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["sbld1rs"].ToString() + "); ");
                //二追踪
                c = wfzs + 10;
                // Second group of six counts, columns 12 to 17.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["mnx2rs"].ToString() + "); ");
                c = wfzs + 11;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tk2rs"].ToString() + "); ");
                c = wfzs + 12;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["wp2rs"].ToString() + "); ");
                c = wfzs + 13;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["pt2rs"].ToString() + "); ");
                c = wfzs + 14;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tqgb2rs"].ToString() + "); ");
                c = wfzs + 15;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["sbld2rs"].ToString() + "); ");
                //三追踪
                c = wfzs + 16;
                // Third group of six counts, columns 18 to 23.
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["mnx3rs"].ToString() + "); ");
                c = wfzs + 17;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tk3rs"].ToString() + "); ");
                c = wfzs + 18;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["wp3rs"].ToString() + "); ");
                c = wfzs + 19;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["pt3rs"].ToString() + "); ");
                c = wfzs + 20;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["tqgb3rs"].ToString() + "); ");
                c = wfzs + 21;
                Output.Append("cWeb.SetCellDouble(" + c + "," + r + "," + y + "," + ds.Tables[0].Rows[i]["sbld3rs"].ToString() + "); ");

                // Next record goes one row lower on the same sheet until the reset above starts a
                // new one.
                r++;
            }

            Output.Append("cWeb.PrintSetSheetOpt(3);");
            Output.Append("cWeb.PrintPreview(0,0);");


        }

        /// <summary>
        /// 将字符串中的换行、回车符转换为空
        /// </summary>
        public string StringToAlert(string value)
        {
            // Line breaks are removed, double quotes become spaces, then apostrophes are dropped:
            // the text a'b"c comes out as ab c.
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
            // InitializeComponent runs first, so the Load handler is attached before the page
            // reaches Load.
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
