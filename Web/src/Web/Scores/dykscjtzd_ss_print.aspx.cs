#region
/****************************************************
* 类名： 考试成绩通知单设市打印
* 功能: 成绩查询输出类
*****************************************************/

#endregion

using System;
using System.Text;
using System.Data;

using Microsoft.Web.UI.WebControls;

using Admissions5.Component;

namespace Web.Scores
{
	public class dykscjtzd_ss_print : System.Web.UI.Page
	{
		/// <summary>
		/// Collects the script text as a run of cWeb calls, each ended by a semicolon, so they run
		/// in the order they are appended. The order is OpenFile, then InsertSheet and CopySheet,
		/// then SetCurSheet and SetCellString, then the print calls. The field is protected so the
		/// page markup class, which derives from this one, can read it.
		/// </summary>
		protected System.Text.StringBuilder SheetScript = new System.Text.StringBuilder();
		protected System.Data.DataSet dsXsInfo;

		/// <summary>
		/// Reads the report settings from session, loads the records and the settings row, and
		/// escapes both tables. It then appends one of two layouts to SheetScript: four records per
		/// sheet when cscjdgs is "1", otherwise one record per sheet in files of up to 250 sheets.
		/// Last, it clears two of the session keys.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			#region
			// i is declared here, not in the loops, because the multi-sheet path reuses its value
			// after a loop ends. After the copy loop and after the fill loop it holds sheetCount,
			// which then serves as the index of the sheet for the left-over records.
			int i = 0;
			// In the four-per-sheet path j walks record indexes. In the default path it also walks
			// sheet indexes in the CopySheet loops.
			int j;
			//用来控制分页
			int x;
			// All three session keys must be set before this page loads, because ToString on a
			// missing key throws. cjd is handed to GetList as query text, the same way the literal
			// select on dt2 is.
			string cjd = Session["cjd"].ToString();
			string sfdytxdz = Session["sfdytxdz"].ToString();
			string cscjdgs = Session["cscjdgs"].ToString();

			//帐号出处+
			SheetScript.Append("  cWeb.Login( '示例公司','','<LICENSE_ID>','<LICENSE_SERIAL>');");
			Comm comm = new Comm();

			// dt1 holds one row per record to print. Every later step indexes its rows by
			// position.
			DataTable dt1 = comm.GetList(cjd).Tables[0];


			// Only the first row of this settings table is ever read. Each read is guarded by a
			// Rows.Count check, so an empty table just leaves those cells unwritten.
			DataTable dt2 = comm.GetList("select cjtzdbzxx,zsnd,dwmc from zs_dwxx").Tables[0];

			// Escaping must happen before any row text goes into SheetScript. After this, string
			// columns hold no quote, backslash, angle bracket, ampersand or control character.
			// Only values from non-string columns, turned into text by ToString, still rely on
			// StringToAlert.
			EncodeForScript(dt1);
			EncodeForScript(dt2);

			#region 套打报表

			// Exactly "1" picks the four-per-sheet template; any other value, including an empty
			// string, falls to the default layout.
			if (cscjdgs == "1")
			{
				#region
				if (dt1.Rows.Count > 0)
				{
					// Records are grouped four to a sheet. For example, 10 rows give sheetCount 2
					// and singleCount 2: rows 0–7 fill sheets 0 and 1, and rows 8 and 9 go on
					// sheet 2.
					int sheetCount = dt1.Rows.Count / 4;
					int singleCount = dt1.Rows.Count % 4;
                    
				
					// Reached with 1 to 3 rows. Everything is written to sheet 0 of a freshly
					// opened template, with no sheets inserted or copied.
					if (sheetCount == 0)
					{
						SheetScript.Append("cWeb.OpenFile('../celltemplate/kscjtzd_ss.cll','');");
	
						#region 打印任一sheet
						// Here i stays below 4, so i%4 equals i. Row 0 goes to the top left, 1 to
						// the bottom left, 2 to the top right and 3 to the bottom right.
						for (i=0;i<singleCount;i++)
						{
							// Records whose position in the group of four is 0 or 1 use the left
							// column set (2 to 18). Positions 2 and 3 use the right set.
							if(i%4<2)
							{
								#region
								int rowstart;
								int rowend;
								// The bmh, txdz and xm cells, plus ksbh a few rows lower, are
								// written only when sfdytxdz is exactly "1". Otherwise those cells
								// keep whatever the template holds.
								if (sfdytxdz == "1")
								{
									// An odd index moves the block down six rows. For i = 1, row 2
									// becomes 8 and row 5 becomes 11; for i = 0 the rows stay 2
									// and 5.
									rowstart = 2;
									rowend = rowstart+(i%2)*6;//*时改,*2
									// In this single-sheet path each cell is first set to an empty
									// string and then to its value. Both writes target the same
									// cell on sheet 0.
									SheetScript.Append("cWeb.SetCellString("+rowend+",2,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",3,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",5,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",2,0,'"+StringToAlert(dt1.Rows[i]["bmh"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",3,0,'"+StringToAlert(dt1.Rows[i]["txdz"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",5,0,'"+StringToAlert(dt1.Rows[i]["xm"].ToString())+"'); ");

									rowstart = 5;
									rowend = rowstart+(i%2)*6;//*时改,*2
									SheetScript.Append("cWeb.SetCellString("+rowend+",2,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",2,0,'"+StringToAlert(dt1.Rows[i]["ksbh"].ToString())+"'); ");
								}
								// ksbh and xm go to columns 8 and 9 of row 3 (or 9) whatever
								// sfdytxdz holds.
								rowstart = 3;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",8,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",9,0,''); ");
							
								SheetScript.Append("cWeb.SetCellString("+rowend+",8,0,'"+StringToAlert(dt1.Rows[i]["ksbh"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",9,0,'"+StringToAlert(dt1.Rows[i]["xm"].ToString())+"'); ");
							
								// Three row groups fill columns 12 to 15. Row 2 gets the columns
								// ending in m, row 3 those ending in mc, and row 6 the bare
								// columns plus zf in column 16. Each group gets the same six-row
								// offset.
								rowstart = 2;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",12,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",13,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",14,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",15,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",12,0,'"+StringToAlert(dt1.Rows[i]["zzllm"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",13,0,'"+StringToAlert(dt1.Rows[i]["wgym"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",14,0,'"+StringToAlert(dt1.Rows[i]["ywk1m"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",15,0,'"+StringToAlert(dt1.Rows[i]["ywk2m"].ToString())+"'); ");
							
								rowstart = 3;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",12,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",13,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",14,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",15,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",12,0,'"+StringToAlert(dt1.Rows[i]["zzllmc"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",13,0,'"+StringToAlert(dt1.Rows[i]["wgymc"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",14,0,'"+StringToAlert(dt1.Rows[i]["ywk1mc"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",15,0,'"+StringToAlert(dt1.Rows[i]["ywk2mc"].ToString())+"'); ");
							
								rowstart = 6;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",12,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",13,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",14,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",15,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",16,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",12,0,'"+StringToAlert(dt1.Rows[i]["zzll"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",13,0,'"+StringToAlert(dt1.Rows[i]["wgy"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",14,0,'"+StringToAlert(dt1.Rows[i]["ywk1"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",15,0,'"+StringToAlert(dt1.Rows[i]["ywk2"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",16,0,'"+StringToAlert(dt1.Rows[i]["zf"].ToString())+"'); ");

								rowstart = 2;
								rowend = rowstart+(i%2)*6;//*时改,*2
								// The settings text goes in column 18 at row 2 (or 8), once per
								// record, so a lower record writes the same text again.
								if (dt2.Rows.Count > 0)
								{
									SheetScript.Append("cWeb.SetCellString("+rowend+",18,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",18,0,'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
								}						
								#endregion
							}
							else
							{
								#region
								// The right half mirrors the left with every column shifted by 22:
								// 2→24, 8→30, 12→34, 16→38 and 18→40. The rows and the odd-index
								// offset stay the same.
								int rowstart;
								int rowend;
								if (sfdytxdz == "1")
								{
									rowstart = 2;
									rowend = rowstart+(i%2)*6;//*时改,*2
									SheetScript.Append("cWeb.SetCellString("+rowend+",24,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",25,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",27,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",24,0,'"+StringToAlert(dt1.Rows[i]["bmh"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",25,0,'"+StringToAlert(dt1.Rows[i]["txdz"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",27,0,'"+StringToAlert(dt1.Rows[i]["xm"].ToString())+"'); ");
								
									rowstart = 5;
									rowend = rowstart+(i%2)*6;//*时改,*2
									SheetScript.Append("cWeb.SetCellString("+rowend+",24,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",24,0,'"+StringToAlert(dt1.Rows[i]["ksbh"].ToString())+"'); ");
								}
								rowstart = 3;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",30,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",31,0,''); ");
							
								SheetScript.Append("cWeb.SetCellString("+rowend+",30,0,'"+StringToAlert(dt1.Rows[i]["ksbh"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",31,0,'"+StringToAlert(dt1.Rows[i]["xm"].ToString())+"'); ");
							
								rowstart = 2;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",34,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",35,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",36,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",37,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",34,0,'"+StringToAlert(dt1.Rows[i]["zzllm"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",35,0,'"+StringToAlert(dt1.Rows[i]["wgym"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",36,0,'"+StringToAlert(dt1.Rows[i]["ywk1m"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",37,0,'"+StringToAlert(dt1.Rows[i]["ywk2m"].ToString())+"'); ");
							
								rowstart = 3;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",34,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",35,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",36,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",37,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",34,0,'"+StringToAlert(dt1.Rows[i]["zzllmc"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",35,0,'"+StringToAlert(dt1.Rows[i]["wgymc"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",36,0,'"+StringToAlert(dt1.Rows[i]["ywk1mc"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",37,0,'"+StringToAlert(dt1.Rows[i]["ywk2mc"].ToString())+"'); ");
							
								rowstart = 6;
								rowend = rowstart+(i%2)*6;//*时改,*2

								SheetScript.Append("cWeb.SetCellString("+rowend+",34,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",35,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",36,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",37,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",38,0,''); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",34,0,'"+StringToAlert(dt1.Rows[i]["zzll"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",35,0,'"+StringToAlert(dt1.Rows[i]["wgy"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",36,0,'"+StringToAlert(dt1.Rows[i]["ywk1"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",37,0,'"+StringToAlert(dt1.Rows[i]["ywk2"].ToString())+"'); ");
								SheetScript.Append("cWeb.SetCellString("+rowend+",38,0,'"+StringToAlert(dt1.Rows[i]["zf"].ToString())+"'); ");

								rowstart = 2;
								rowend = rowstart+(i%2)*6;//*时改,*2
								if (dt2.Rows.Count > 0)
								{
									SheetScript.Append("cWeb.SetCellString("+rowend+",40,0,''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",40,0,'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
								}	
								#endregion
							}
						}
						#endregion
					}
				
					else
					{
						#region
						// Reached with 4 or more rows. One template file is opened and then grown
						// so that sheets 0 to sheetCount, or to sheetCount−1 when no rows are left
						// over, can be addressed.
						SheetScript.Append("cWeb.OpenFile('../celltemplate/kscjtzd_ss.cll','');");
						// The count passed is sheetCount when a partial group remains and
						// sheetCount−1 otherwise. For example, 10 rows pass 2 and 8 rows pass 1.
						if (singleCount!=0)
							SheetScript.Append("cWeb.InsertSheet(1,"+sheetCount+");");
						else
						{
							int temSheet = sheetCount-1;
							SheetScript.Append("cWeb.InsertSheet(1,"+temSheet+");");
						}
						// Sheets 1 to sheetCount−1 each get a CopySheet call with source argument
						// 0. When the loop ends, i equals sheetCount.
						for (i=1;i<sheetCount;i++)
							SheetScript.Append("cWeb.CopySheet("+i+",0);");
						// This relies on i still being sheetCount from the loop above, so the
						// extra sheet for left-over rows is prepared too.
						if (singleCount!=0)
							SheetScript.Append("cWeb.CopySheet("+i+",0);");


						// Each full sheet i takes rows i*4 to i*4+3. SetCurSheet comes first, and
						// every SetCellString also carries i as its sheet argument.
						for (i=0;i<sheetCount;i++)
						{
							SheetScript.Append("cWeb.SetCurSheet("+i+");");

							#region 打印每一sheet
							// For i = 2, j runs 8 to 11. Because i*4 is a multiple of 4, j%4 gives
							// the same four positions as in the single-sheet path.
							for (j=i*4;j<(i+1)*4;j++)
							{
								if(j%4<2)
								{
									#region
									int rowstart;
									int rowend;
									if (sfdytxdz == "1")
									{
										rowstart = 2;
										rowend = rowstart+(j%2)*6;//*时改,*2
										// Here the address and ksbh/xm cells get their values
										// directly, with no empty write first. The score blocks
										// below still blank each cell before writing.
										SheetScript.Append("cWeb.SetCellString("+rowend+",2,"+i+",'"+StringToAlert(dt1.Rows[j]["bmh"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",3,"+i+",'"+StringToAlert(dt1.Rows[j]["txdz"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",5,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");
										rowstart = 5;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",2,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									}
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2
							
									SheetScript.Append("cWeb.SetCellString("+rowend+",8,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",9,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");

									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllm"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",'"+StringToAlert(dt1.Rows[j]["wgym"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1m"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2m"].ToString())+"'); ");

									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllmc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",'"+StringToAlert(dt1.Rows[j]["wgymc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1mc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2mc"].ToString())+"'); ");
							
									rowstart = 6;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",16,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",'"+StringToAlert(dt1.Rows[j]["zzll"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",'"+StringToAlert(dt1.Rows[j]["wgy"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",16,"+i+",'"+StringToAlert(dt1.Rows[j]["zf"].ToString())+"'); ");

									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2
									if (dt2.Rows.Count > 0)
									{
										SheetScript.Append("cWeb.SetCellString("+rowend+",18,"+i+",'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
									}	
									#endregion
								}
								else
								{
									#region
									int rowstart;
									int rowend;
									if (sfdytxdz == "1")
									{
										rowstart = 2;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",24,"+i+",'"+StringToAlert(dt1.Rows[j]["bmh"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",25,"+i+",'"+StringToAlert(dt1.Rows[j]["txdz"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",27,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");
								
										rowstart = 5;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",24,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									}
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",30,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",31,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");
							
									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllm"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",'"+StringToAlert(dt1.Rows[j]["wgym"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1m"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2m"].ToString())+"'); ");
							
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllmc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",'"+StringToAlert(dt1.Rows[j]["wgymc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1mc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2mc"].ToString())+"'); ");
							
									rowstart = 6;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",38,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",'"+StringToAlert(dt1.Rows[j]["zzll"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",'"+StringToAlert(dt1.Rows[j]["wgy"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",38,"+i+",'"+StringToAlert(dt1.Rows[j]["zf"].ToString())+"'); ");

									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2
									if (dt2.Rows.Count > 0)
									{
										SheetScript.Append("cWeb.SetCellString("+rowend+",40,"+i+",'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
									}	
									#endregion
								}
							}

							#endregion
						}

						#region 打印剩余sheet
						// i equals sheetCount here, since the fill loop above left it there. That
						// makes it the index of the last, partly filled sheet.
						if (singleCount!=0)
						{
							SheetScript.Append("cWeb.SetCurSheet("+i+");");

							// Only the leftover rows are placed. With 10 rows, j takes 8 and 9,
							// which land top left and bottom left on sheet 2; the right half of
							// that sheet is not written.
							for (j=sheetCount*4;j<dt1.Rows.Count;j++)
							{
								if(j%4<2)
								{
									#region
									int rowstart;
									int rowend;
									if (sfdytxdz == "1")
									{
										rowstart = 2;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",2,"+i+",'"+StringToAlert(dt1.Rows[j]["bmh"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",3,"+i+",'"+StringToAlert(dt1.Rows[j]["txdz"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",5,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");
										rowstart = 5;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",2,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									}
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2
							
									SheetScript.Append("cWeb.SetCellString("+rowend+",8,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",9,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");

									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllm"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",'"+StringToAlert(dt1.Rows[j]["wgym"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1m"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2m"].ToString())+"'); ");
							
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllmc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",'"+StringToAlert(dt1.Rows[j]["wgymc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1mc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2mc"].ToString())+"'); ");

									rowstart = 6;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",16,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",12,"+i+",'"+StringToAlert(dt1.Rows[j]["zzll"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",13,"+i+",'"+StringToAlert(dt1.Rows[j]["wgy"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",14,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",15,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",16,"+i+",'"+StringToAlert(dt1.Rows[j]["zf"].ToString())+"'); ");

									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2
									if (dt2.Rows.Count > 0)
									{
										SheetScript.Append("cWeb.SetCellString("+rowend+",18,"+i+",'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
									}	
									#endregion
								}
								else
								{
									#region
									int rowstart;
									int rowend;
									if (sfdytxdz == "1")
									{
										rowstart = 2;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",24,"+i+",'"+StringToAlert(dt1.Rows[j]["bmh"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",25,"+i+",'"+StringToAlert(dt1.Rows[j]["txdz"].ToString())+"'); ");
										SheetScript.Append("cWeb.SetCellString("+rowend+",27,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");
								
										rowstart = 5;
										rowend = rowstart+(j%2)*6;//*时改,*2
										SheetScript.Append("cWeb.SetCellString("+rowend+",24,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									}
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",30,"+i+",'"+StringToAlert(dt1.Rows[j]["ksbh"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",31,"+i+",'"+StringToAlert(dt1.Rows[j]["xm"].ToString())+"'); ");
							
									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllm"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",'"+StringToAlert(dt1.Rows[j]["wgym"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1m"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2m"].ToString())+"'); ");
							
									rowstart = 3;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",'"+StringToAlert(dt1.Rows[j]["zzllmc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",'"+StringToAlert(dt1.Rows[j]["wgymc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1mc"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2mc"].ToString())+"'); ");
							
									rowstart = 6;
									rowend = rowstart+(j%2)*6;//*时改,*2

									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",38,"+i+",''); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",34,"+i+",'"+StringToAlert(dt1.Rows[j]["zzll"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",35,"+i+",'"+StringToAlert(dt1.Rows[j]["wgy"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",36,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk1"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",37,"+i+",'"+StringToAlert(dt1.Rows[j]["ywk2"].ToString())+"'); ");
									SheetScript.Append("cWeb.SetCellString("+rowend+",38,"+i+",'"+StringToAlert(dt1.Rows[j]["zf"].ToString())+"'); ");

									rowstart = 2;
									rowend = rowstart+(j%2)*6;//*时改,*2
									if (dt2.Rows.Count > 0)
									{
										SheetScript.Append("cWeb.SetCellString("+rowend+",40,"+i+",'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
									}	
									#endregion
								}
							}
						}						
						#endregion

						#endregion
					}
				}
				// These print calls are appended whenever cscjdgs is "1", including when dt1 has
				// no rows and no file was opened.
				SheetScript.Append("cWeb.PrintSetSheetOpt(3);");
				SheetScript.Append("cWeb.PrintPreview(0,0);");				

				#endregion
			}

				#endregion

				#region 默认报表
			else if (dt1.Rows.Count > 0)
			{
				// The default layout puts one record per sheet and at most 250 sheets per file.
				// For example, 600 rows give two full files of 250 (rows 0–499) and one file of
				// 100 sheets (rows 500–599).
				int sheetCount = dt1.Rows.Count/250;
				int singleCount = dt1.Rows.Count%250;

				if (sheetCount > 0)
				{
					// This loop covers only full batches, so i stops at sheetCount*250.
					for (i=0;i<sheetCount*250;i++)
					{
						// The first record of each batch opens a fresh copy of the template.
						// Sheets are inserted and copied so that sheet indexes 0 to 249 exist
						// before any cell is written.
						if (i%250==0)
						{
							SheetScript.Append("cWeb.OpenFile('../celltemplate/kscjtzd1_ss.cll','');");
							int temSheet = 249;
							SheetScript.Append("cWeb.InsertSheet(1,"+temSheet+");");
							for (j=1;j<250;j++)
								SheetScript.Append("cWeb.CopySheet("+j+",0);");
						}
						// x is the record's sheet within its batch. For example, i = 263 gives x =
						// 13.
						x = i%250;
						SheetScript.Append("cWeb.SetCurSheet("+x+");");
						if (dt2.Rows.Count > 0)
							SheetScript.Append("cWeb.SetCellString(2,2,"+x+",'"+StringToAlert(dt2.Rows[0]["zsnd"].ToString()+dt2.Rows[0]["dwmc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(5,6,"+x+",'"+StringToAlert(dt1.Rows[i]["ksbh"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,6,"+x+",'"+StringToAlert(dt1.Rows[i]["bmh"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,7,"+x+",'"+StringToAlert(dt1.Rows[i]["lxdh"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(5,7,"+x+",'"+StringToAlert(dt1.Rows[i]["xm"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,10,"+x+",'"+StringToAlert(dt1.Rows[i]["zzllm"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,11,"+x+",'"+StringToAlert(dt1.Rows[i]["wgym"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,12,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk1m"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,13,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk2m"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,10,"+x+",'"+StringToAlert(dt1.Rows[i]["zzllmc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,11,"+x+",'"+StringToAlert(dt1.Rows[i]["wgymc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,12,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk1mc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,13,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk2mc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,10,"+x+",'"+StringToAlert(dt1.Rows[i]["zzll"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,11,"+x+",'"+StringToAlert(dt1.Rows[i]["wgy"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,12,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk1"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,13,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk2"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,14,"+x+",'"+StringToAlert(dt1.Rows[i]["zf"].ToString())+"'); ");
						if (dt2.Rows.Count > 0)
							SheetScript.Append("cWeb.SetCellString(2,16,"+x+",'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");

						// The last record of a batch sets up printing and previews that file. This
						// comes before the next iteration opens the next file, so each batch of
						// 250 is previewed on its own.
						if ((i+1)%250==0)
						{
							SheetScript.Append("cWeb.PrintSetSheetOpt(3);");
							SheetScript.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}

				// Left-over rows get their own file, sized to exactly singleCount sheets.
				if (singleCount > 0)
				{
						SheetScript.Append("cWeb.OpenFile('../celltemplate/kscjtzd1_ss.cll','');");
						// With 100 left-over rows, 99 sheets are inserted and sheets 1 to 99 get
						// copy calls, giving indexes 0 to 99.
						int temSheet = singleCount-1;
						SheetScript.Append("cWeb.InsertSheet(1,"+temSheet+");");
						for (j=1;j<singleCount;j++)
							SheetScript.Append("cWeb.CopySheet("+j+",0);");
					// Since sheetCount*250 is a multiple of 250, x restarts at 0 here. For
					// example, row 500 writes sheet 0 and row 599 writes sheet 99.
					for (i=sheetCount*250;i<dt1.Rows.Count;i++)
					{
						x = i%250;
						SheetScript.Append("cWeb.SetCurSheet("+x+");");
						if (dt2.Rows.Count > 0)
							SheetScript.Append("cWeb.SetCellString(2,2,"+x+",'"+StringToAlert(dt2.Rows[0]["zsnd"].ToString()+dt2.Rows[0]["dwmc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(5,6,"+x+",'"+StringToAlert(dt1.Rows[i]["ksbh"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,6,"+x+",'"+StringToAlert(dt1.Rows[i]["bmh"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,7,"+x+",'"+StringToAlert(dt1.Rows[i]["lxdh"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(5,7,"+x+",'"+StringToAlert(dt1.Rows[i]["xm"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,10,"+x+",'"+StringToAlert(dt1.Rows[i]["zzllm"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,11,"+x+",'"+StringToAlert(dt1.Rows[i]["wgym"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,12,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk1m"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(2,13,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk2m"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,10,"+x+",'"+StringToAlert(dt1.Rows[i]["zzllmc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,11,"+x+",'"+StringToAlert(dt1.Rows[i]["wgymc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,12,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk1mc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(4,13,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk2mc"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,10,"+x+",'"+StringToAlert(dt1.Rows[i]["zzll"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,11,"+x+",'"+StringToAlert(dt1.Rows[i]["wgy"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,12,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk1"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,13,"+x+",'"+StringToAlert(dt1.Rows[i]["ywk2"].ToString())+"'); ");
						SheetScript.Append("cWeb.SetCellString(10,14,"+x+",'"+StringToAlert(dt1.Rows[i]["zf"].ToString())+"'); ");
						if (dt2.Rows.Count > 0)
							SheetScript.Append("cWeb.SetCellString(2,16,"+x+",'"+StringToAlert(dt2.Rows[0]["cjtzdbzxx"].ToString())+"'); ");
					}
							
					// The remainder file is previewed once, after all its sheets are filled.
					SheetScript.Append("cWeb.PrintSetSheetOpt(3);");
					SheetScript.Append("cWeb.PrintPreview(0,0);");				
				}
			}
			#endregion

			
			// Only cjd and sfdytxdz are removed; cscjdgs stays in session. A later load of this
			// page throws at the first session read unless cjd and sfdytxdz are set again.
			Session.Remove("cjd");
			Session.Remove("sfdytxdz");
			#endregion
		}


		/// <summary>
		/// Rewrites every non-null string cell of the table in place, through ScriptText. The
		/// DataTable's own data is changed, so every later read of these rows sees the escaped
		/// text.
		/// </summary>
		private static void EncodeForScript(DataTable table)
		{
			foreach (DataColumn column in table.Columns)
			{
				// Columns of any other type keep their values. Their ToString text is cleaned only
				// by StringToAlert.
				if (column.DataType != typeof(string))
					continue;
				column.ReadOnly = false;
				column.MaxLength = -1;
				foreach (DataRow row in table.Rows)
				{
					// DBNull cells are left as they are, and their later ToString gives an empty
					// string. This check also means ScriptText never receives null.
					if (row[column] != DBNull.Value)
						row[column] = ScriptText((string)row[column]);
				}
			}
		}

		private static string ScriptText(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}


		/// <summary>
		/// Deletes \n, \r and single quotes and turns each double quote into a space. For example,
		/// a"b'c followed by CR LF becomes "a bc". value must not be null; callers pass ToString
		/// results, which never are.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str = value.Replace("\n","");
			str = str.Replace("\r","");
			str = str.Replace('"',' ').ToString();
			str = str.Replace("'","");
			return str;

		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The designer hook attaches Page_Load before base.OnInit runs, so the handler is in place
		/// when the page raises Load.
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
	}
}
