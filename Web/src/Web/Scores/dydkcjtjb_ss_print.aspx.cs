/*
 * Builds a client-side script that fills and previews a printed score statistics report, fifteen
 * data rows per sheet. Page_Load reads a comma-separated header list plus two filter values from
 * session state and passes the filters to a stored procedure. For each sheet it appends
 * cell-control calls to ScriptBuilder: open the template, write the header values on row 3, write
 * data rows from row 4, then preview. Every string placed in the script goes through JsEncode
 * first. The three session keys are removed once the script is built.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Web;
using Admissions5.Component;


namespace Web.Scores
{
	/// <summary>
	/// Code-behind page whose only output is the script text accumulated in ScriptBuilder during
	/// Load.
	/// </summary>
	public class dydkcjtjb_ss_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;

		/// <summary>
		/// Needs Session["gs"], Session["fz"] and Session["nd"] to be set, or ToString throws a
		/// NullReferenceException. "gs" must split into at least 11 values, because every branch
		/// reads gs[0] through gs[10] and fewer values throw an IndexOutOfRangeException. If
		/// anything throws, the session keys are not removed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The login call comes first in the script, ahead of every OpenFile, SetCellString and
			// PrintPreview call appended below.
			ScriptBuilder.Append("  cWeb.Login( 'Sample Licensee','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
			//成绩统计报表
			string[] gs=Session["gs"].ToString().Split(',');
			// Header values are encoded once here because they are written into single-quoted
			// script literals in each sheet's header block below.
			for (int i = 0; i < gs.Length; i++)
			{
				gs[i] = JsEncode(gs[i]);
			}
			string fz=Session["fz"].ToString();              //模方组编号
			string nd=Session["nd"].ToString();               //年度
			int page, row, col, pages, rest, line, rowCount;
			// Both parameters are VarChar and take the raw session strings, so the filter values
			// reach the procedure as text, not inside the script.
			SqlParameter[] sp3 = new SqlParameter[]
			{
				new SqlParameter("@nd",SqlDbType.VarChar),
				new SqlParameter("@mfz",SqlDbType.VarChar)
			};
			sp3[0].Value = nd;
			sp3[1].Value = fz;

			// Only the first result table is used, and its columns are read by name: kskm, mfz,
			// ksrs, jgrs, jgl, pjf and fs1drs through fs5drs.
			DataTable dtTemplate3 = new Comm().ExecuteStored("p_ss_dydkcjtjb", sp3).Tables[0];
			if (dtTemplate3.Rows.Count > 0)
			{
				rowCount = dtTemplate3.Rows.Count;
				// Fifteen data rows fit on one sheet. For example, 37 rows give pages = 2 and rest
				// = 7: two full sheets and then a third sheet with 7 rows. Exactly 15 rows give
				// pages = 1 and rest = 0, so only one sheet is produced.
				pages = rowCount / 15;
				rest = rowCount % 15;

			
				// pages is 0 only when there are 1 to 14 rows, so everything fits on a single
				// sheet.
				if (pages == 0)
				{
					ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_ss.cll','');");
					// The switch maps header index to template column: 0→2, 1→5, 2→6, 3→7, then 4
					// through 10 go to columns 9 through 15, skipping column 8. These are the same
					// columns the data loop writes, so each header sits above its data.
					for (col = 0; col < 11; col++)
					{
						switch (col)
						{
							case 0:
								ScriptBuilder.Append("cWeb.SetCellString(2,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 1:
								ScriptBuilder.Append("cWeb.SetCellString(5,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 2:
								ScriptBuilder.Append("cWeb.SetCellString(6,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 3:
								ScriptBuilder.Append("cWeb.SetCellString(7,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 4:
								ScriptBuilder.Append("cWeb.SetCellString(9,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 5:
								ScriptBuilder.Append("cWeb.SetCellString(10,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 6:
								ScriptBuilder.Append("cWeb.SetCellString(11,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 7:
								ScriptBuilder.Append("cWeb.SetCellString(12,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 8:
								ScriptBuilder.Append("cWeb.SetCellString(13,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 9:
								ScriptBuilder.Append("cWeb.SetCellString(14,3,0,'" + gs[col].ToString() + "'); ");
								break;
							case 10:
								ScriptBuilder.Append("cWeb.SetCellString(15,3,0,'" + gs[col].ToString() + "'); ");
								break;
						}
					}

					for (row = 0; row < rowCount; row++)
					{
						// Data starts on template row 4, under the header row 3. With at most 14
						// rows here, the last line used is 17.
						line = 4 + row;

						ScriptBuilder.Append("cWeb.SetCellString(2," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["kskm"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["mfz"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(6," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["ksrs"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["jgrs"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(9," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["jgl"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["pjf"].ToString()) + "'); ");

                        ScriptBuilder.Append("cWeb.SetCellString(11," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs1drs"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(12," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs2drs"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(13," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs3drs"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(14," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs4drs"].ToString()) + "'); ");
						ScriptBuilder.Append("cWeb.SetCellString(15," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs5drs"].ToString()) + "'); ");
					}
					ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
				}
				else
				{
					// Each full sheet reopens the template, so the previous sheet's cells are not
					// carried over. After its cells are filled, each sheet gets its own
					// PrintPreview call.
					for (page = 0; page < pages; page++)
					{
						ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_ss.cll','');");
						for (col = 0; col < 11; col++)
						{
							switch (col)
							{
								case 0:
									ScriptBuilder.Append("cWeb.SetCellString(2,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 1:
									ScriptBuilder.Append("cWeb.SetCellString(5,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 2:
									ScriptBuilder.Append("cWeb.SetCellString(6,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 3:
									ScriptBuilder.Append("cWeb.SetCellString(7,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 4:
									ScriptBuilder.Append("cWeb.SetCellString(9,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 5:
									ScriptBuilder.Append("cWeb.SetCellString(10,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 6:
									ScriptBuilder.Append("cWeb.SetCellString(11,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 7:
									ScriptBuilder.Append("cWeb.SetCellString(12,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 8:
									ScriptBuilder.Append("cWeb.SetCellString(13,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 9:
									ScriptBuilder.Append("cWeb.SetCellString(14,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 10:
									ScriptBuilder.Append("cWeb.SetCellString(15,3,0,'" + gs[col].ToString() + "'); ");
									break;
							}
						}
						for (row = page * 15; row < (page+1) * 15; row++)
						{
							line = 4 + (row % 15);
							ScriptBuilder.Append("cWeb.SetCellString(2," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["kskm"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(5," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["mfz"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(6," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["ksrs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(7," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["jgrs"].ToString()) + "'); ");
                            ScriptBuilder.Append("cWeb.SetCellString(9," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["jgl"].ToString()) + "'); ");
                            ScriptBuilder.Append("cWeb.SetCellString(10," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["pjf"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(11," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs1drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(12," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs2drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(13," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs3drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(14," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs4drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(15," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs5drs"].ToString()) + "'); ");
						}
						// Preview is issued per sheet, after that sheet's cells are filled and
						// before the next OpenFile.
						ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
					}
					//剩余的几行判断求余数，不为0就再打印 余下的行数     
					if (rest != 0)
					{
						ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_ss.cll','');");
						for (col = 0; col < 11; col++)
						{
							switch (col)
							{
								case 0:
									ScriptBuilder.Append("cWeb.SetCellString(2,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 1:
									ScriptBuilder.Append("cWeb.SetCellString(5,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 2:
									ScriptBuilder.Append("cWeb.SetCellString(6,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 3:
									ScriptBuilder.Append("cWeb.SetCellString(7,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 4:
									ScriptBuilder.Append("cWeb.SetCellString(9,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 5:
									ScriptBuilder.Append("cWeb.SetCellString(10,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 6:
									ScriptBuilder.Append("cWeb.SetCellString(11,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 7:
									ScriptBuilder.Append("cWeb.SetCellString(12,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 8:
									ScriptBuilder.Append("cWeb.SetCellString(13,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 9:
									ScriptBuilder.Append("cWeb.SetCellString(14,3,0,'" + gs[col].ToString() + "'); ");
									break;
								case 10:
									ScriptBuilder.Append("cWeb.SetCellString(15,3,0,'" + gs[col].ToString() + "'); ");
									break;
							}
						}
						for (row = pages * 15; row < dtTemplate3.Rows.Count; row++)
						{
							line = 4 + (row % 15);
							ScriptBuilder.Append("cWeb.SetCellString(2," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["kskm"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(5," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["mfz"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(6," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["ksrs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(7," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["jgrs"].ToString()) + "'); ");
                            ScriptBuilder.Append("cWeb.SetCellString(9," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["jgl"].ToString()) + "'); ");
                            ScriptBuilder.Append("cWeb.SetCellString(10," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["pjf"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(11," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs1drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(12," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs2drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(13," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs3drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(14," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs4drs"].ToString()) + "'); ");
							ScriptBuilder.Append("cWeb.SetCellString(15," + line + ",0,'" + JsEncode(dtTemplate3.Rows[row]["fs5drs"].ToString()) + "'); ");
						}
						ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
					}
				}

				// The filters are cleared only after the whole script has been built, so a later
				// request must set them again.
				Session.Remove("fz");
				Session.Remove("nd");
				Session.Remove("gs");
			}
			else
			{
				// An empty result still produces one sheet with only the header row filled, then a
				// preview.
				ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_ss.cll','');");
				for (col = 0; col < 11; col++)
				{
					switch (col)
					{
						case 0:
							ScriptBuilder.Append("cWeb.SetCellString(2,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 1:
							ScriptBuilder.Append("cWeb.SetCellString(5,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 2:
							ScriptBuilder.Append("cWeb.SetCellString(6,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 3:
							ScriptBuilder.Append("cWeb.SetCellString(7,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 4:
							ScriptBuilder.Append("cWeb.SetCellString(9,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 5:
							ScriptBuilder.Append("cWeb.SetCellString(10,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 6:
							ScriptBuilder.Append("cWeb.SetCellString(11,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 7:
							ScriptBuilder.Append("cWeb.SetCellString(12,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 8:
							ScriptBuilder.Append("cWeb.SetCellString(13,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 9:
							ScriptBuilder.Append("cWeb.SetCellString(14,3,0,'" + gs[col].ToString() + "'); ");
							break;
						case 10:
							ScriptBuilder.Append("cWeb.SetCellString(15,3,0,'" + gs[col].ToString() + "'); ");
							break;
					}
				}
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
				// This branch clears the same three keys as the non-empty branch, so the session
				// ends in the same state either way.
				Session.Remove("gs");
				Session.Remove("fz");
				Session.Remove("nd");
			}
		}

		/// <summary>
		/// Cleans text for a message. It drops CR and LF, turns each double quote into a space and
		/// drops single quotes. For example, He said "it's" becomes He said  its  (the double
		/// quotes become spaces).
		/// </summary>
		public string StringToAlert(string  value)   
		{   
			string str=value.Replace( "\n", "" ); 
			str = str.Replace( "\r", "" );            
			str = str.Replace('\"',' ');   
			str = str.Replace("'","");  
			return str; 
		} 

		private static string JsEncode(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				// U+2028 and U+2029 are included because script parsers can treat them as line
				// breaks, which would end the literal early.
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
				{
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Load is wired in InitializeComponent before base.OnInit runs, so Page_Load is attached
		/// before the page raises its Init event.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Each page instance starts with an empty builder. Page_Load appends to it, so the calls
        /// appear in it in the order they were appended.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();
        
        
    }
}
