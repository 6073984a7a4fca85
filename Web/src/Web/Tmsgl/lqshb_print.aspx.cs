/*
 * Builds a client-side script that fills and print-previews one form sheet per record, for the
 * record IDs held in session under "yxnlqgl_sID". Page_Load splits the IDs into blocks of 250. For
 * each block it opens the template and clones its first sheet until the block has one sheet per
 * record. It then queries each record by ID and writes its fields into fixed cells on that
 * record's sheet. After each block it appends a print preview, and at the end it clears the
 * session entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Tmsgl
{
	/// <summary>
	/// lqshb_print 的摘要说明。
	/// </summary>
	public class lqshb_print : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the most recent per-record query result; it is replaced on every loop iteration,
		/// so after Page_Load only the last record's DataSet remains.
		/// </summary>
		protected System.Data.DataSet Results;
		/// <summary>
		/// Accumulates JavaScript statements that drive the cWeb object; it is protected so the
		/// page markup, whose class derives from this one, can reach it.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
		/// <summary>
		/// Emits the login call, then the full 250-record blocks, then one shorter block for any
		/// leftover IDs. For example, 620 IDs give page_size 2 (records 0–499, two previews) plus a
		/// remainder block of 120 records (500–619, sheets 0–119, a third preview). With exactly
		/// 500 IDs the remainder block is skipped; with fewer than 250 only the remainder block
		/// runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// q is the sheet index within the current block (0–249), and j and n1 size and clone
			// the sheets.
			int i,j,n1,q;
			int page_size;
			// The cast throws if the session entry holds something other than a string array; a
			// missing entry returns before any script is written and leaves the session untouched.
			string[] xhdArray=(string[])(Session["yxnlqgl_sID"]);
			if(xhdArray==null) return;
			string sql="";
			ScriptBuffer.Append("  cWeb.Login( '示例报表用户','','REGISTRATION_CODE','SERIAL_NUMBER');");
			// Integer division gives the number of complete 250-record blocks, e.g. 620 / 250 = 2;
			// the leftover 120 are handled after this branch.
			page_size=xhdArray.Length /250;
			if(page_size>0)
			{
				// Covers only records that fall in complete blocks, so i stops at page_size*250
				// and the remainder loop resumes from there.
				for(i=0;i<page_size*250;i++)
				{
					// The first record of each block starts a fresh workbook, so every block
					// prints independently of the previous one.
					if(i%250==0)
					{
						ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/nlqspb_tms.cll','');");
						// The template already has sheet 0, so 249 more sheets give 250 in total,
						// one per record in the block.
						j=249;
						ScriptBuffer.Append("cWeb.InsertSheet(1,"+j+");");
						n1=1;
						// Copies sheet 0 into sheets 1–249 so each new sheet carries the same
						// layout before data is written into it.
						for(;n1<250;n1++)
							ScriptBuffer.Append("cWeb.CopySheet("+n1+",0);");
					}
					//*************选择不同的页将数据放出来************************************
					q=i%250;
					// Cell writes below pass q as the sheet argument; the record at position i
					// always lands on sheet i%250 of its block.
					ScriptBuffer.Append("cWeb.SetCurSheet("+q+");");
			
					//*******开始环节将数据库中的算出来将循环放进去**************
					sql="";
					// Returns at most one row per ID. Lookups turn codes into names using the year
					// from zs_dwxx, flags become 是/否, and the CET scores get a level prefix only
					// when they are non-empty.
					sql+="select xm,xb,convert(varchar(10),csrq,120) csrq,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),byzy,bzyrs,bzypm,case when isnull(sfqhb,'0')='1' then '是' else '否' end sfqhb,";
					sql+="case when isnull(cet4cj,'')<>''then '四级：'+cet4cj else cet4cj end cet4cj ,case when isnull(cet6cj,'')<>'' then '六级：'+cet6cj else cet6cj end cet6cj,lxdh,tmzgbm,yzbm,zgbmtxdz,";
					sql+="sqyx=(select ltrim(rtrim(yxmc)) from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh),";
					sql+="sqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)";
					sql+=",lqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),";
					sql+="lqzy=(select  zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm and yxsh=zs_tmsxxb.lqyxsh),";
					// Single quotes in the ID are doubled before being placed inside the quoted
					// SQL literal.
					sql+="ds=(select isnull(dsxm,'') from zs_dsxx where yxsh=zs_tmsxxb.lqyxsh and zydm=zs_tmsxxb.lqzydm and dsbh=zs_tmsxxb.dsbh) from zs_tmsxxb where id='"+xhdArray[i].ToString().Replace("'","''")+"'";
					Results=new Admissions5.Component.Comm().GetList(sql);
					// If no row matches the ID, nothing is written and that sheet keeps only the
					// template content copied from sheet 0.
					if(Results.Tables[0].Rows.Count>0)
					{
                        // Each value goes through StringToAlert and then JavaScriptStringEncode,
                        // which escapes quotes and backslashes so it stays inside the
                        // single-quoted script literal.
                        ScriptBuffer.Append(" cWeb.SetCellString(3,3,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["xm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(5,3,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["xb"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,3,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["csrq"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(3,4,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["byyx"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,4,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["byzy"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(3,5,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["bzyrs"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(5,5,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["bzypm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,5,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["sfqhb"].ToString()))+"'); ");

                        // Both CET scores share one cell, joined by two spaces; when both are
                        // empty the cell gets just those spaces.
                        ScriptBuffer.Append(" cWeb.SetCellString(3,6,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["cet4cj"].ToString()+"  "+Results.Tables[0].Rows[0]["cet6cj"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,6,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["lxdh"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(4,7,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["tmzgbm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,7,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["yzbm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(4,8,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["zgbmtxdz"].ToString()))+"'); ");

                        ScriptBuffer.Append(" cWeb.SetCellString(3,9,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["sqyx"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,9,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["sqzy"].ToString()))+"'); ");

                        ScriptBuffer.Append(" cWeb.SetCellString(3,12,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["lqyx"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(3,13,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["lqzy"].ToString()))+"'); ");
						// A tutor name writes both the label in column 2 and the name in column 3
						// of row 14. Otherwise both cells are set to empty strings, so the label
						// never appears without a name.
						if(Results.Tables[0].Rows[0]["ds"].ToString()!="")
						{
                            ScriptBuffer.Append(" cWeb.SetCellString(2,14,"+q+",'导师：'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(3,14,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["ds"].ToString()))+"'); ");
						}else
						{
							ScriptBuffer.Append(" cWeb.SetCellString(2,14,"+q+",''); ");
							ScriptBuffer.Append(" cWeb.SetCellString(3,14,"+q+",''); ");
						}

					}
					// Fires on the 250th record of each block (i = 249, 499, …), after that
					// block's last sheet is filled, so each full block is previewed before the
					// next OpenFile replaces it.
					if((i+1)%250==0)
					{
						ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
						ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
					}
				}

			}
			// Runs when the ID count is not a multiple of 250, including any count under 250,
			// where it is the only block.
			if(xhdArray.Length%250>0)
			{
				ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/nlqspb_tms.cll','');");
				// For 120 leftover IDs, j = 119 new sheets are inserted beside the template's
				// sheet 0, giving 120 sheets for records 500–619.
				j=xhdArray.Length %250-1;
				ScriptBuffer.Append("cWeb.InsertSheet(1,"+j+");");
				n1=1;
				for(;n1<xhdArray.Length %250;n1++)
					ScriptBuffer.Append("cWeb.CopySheet("+n1+",0);");
				// Continues from the first ID not covered by a full block; q again restarts at 0
				// because i%250 resets at each multiple of 250.
				i=page_size*250;
				for(;i<xhdArray.Length;i++)
				{
					//*************选择不同的页将数据放出来************************************
					q=i%250;
					ScriptBuffer.Append("cWeb.SetCurSheet("+q+");");
			
					//*******开始环节将数据库中的算出来将循环放进去**************
					sql="";
					sql+="select xm,xb,convert(varchar(10),csrq,120) csrq,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),byzy,bzyrs,bzypm,case when isnull(sfqhb,'0')='1' then '是' else '否' end sfqhb,";
					sql+="case when isnull(cet4cj,'')<>''then '四级：'+cet4cj else cet4cj end cet4cj ,case when isnull(cet6cj,'')<>'' then '六级：'+cet6cj else cet6cj end cet6cj,lxdh,tmzgbm,yzbm,zgbmtxdz,";
					sql+="sqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh),";
					sql+="sqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)";
					sql+=",lqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),";
					sql+="lqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm and yxsh=zs_tmsxxb.lqyxsh),";
					// Same fields as the full-block query, but the tutor lookup takes top 1, so a
					// single name is returned even if several zs_dsxx rows match. The
					// applied-institution name here is also not trimmed.
					sql+="ds=(select top 1 isnull(dsxm,'') from zs_dsxx where yxsh=zs_tmsxxb.lqyxsh and zydm=zs_tmsxxb.lqzydm and dsbh=zs_tmsxxb.dsbh) from zs_tmsxxb where id='"+xhdArray[i].ToString().Replace("'","''")+"'";
					Results=new Admissions5.Component.Comm().GetList(sql);
					if(Results.Tables[0].Rows.Count>0)
					{
                        ScriptBuffer.Append(" cWeb.SetCellString(3,3,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["xm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(5,3,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["xb"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,3,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["csrq"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(3,4,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["byyx"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,4,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["byzy"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(3,5,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["bzyrs"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(5,5,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["bzypm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,5,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["sfqhb"].ToString()))+"'); ");
						
                        ScriptBuffer.Append(" cWeb.SetCellString(3,6,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["cet4cj"].ToString()+"  "+Results.Tables[0].Rows[0]["cet6cj"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,6,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["lxdh"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(4,7,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["tmzgbm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,7,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["yzbm"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(4,8,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["zgbmtxdz"].ToString()))+"'); ");

                        ScriptBuffer.Append(" cWeb.SetCellString(3,9,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["sqyx"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(7,9,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["sqzy"].ToString()))+"'); ");

                        ScriptBuffer.Append(" cWeb.SetCellString(3,12,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["lqyx"].ToString()))+"'); ");
                        ScriptBuffer.Append(" cWeb.SetCellString(3,13,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["lqzy"].ToString()))+"'); ");
						if(Results.Tables[0].Rows[0]["ds"].ToString()!="")
						{
                            ScriptBuffer.Append(" cWeb.SetCellString(2,14,"+q+",'导师：'); ");
                            ScriptBuffer.Append(" cWeb.SetCellString(3,14,"+q+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(Results.Tables[0].Rows[0]["ds"].ToString()))+"'); ");
						}else
						{
							ScriptBuffer.Append(" cWeb.SetCellString(2,14,"+q+",''); ");
							ScriptBuffer.Append(" cWeb.SetCellString(3,14,"+q+",''); ");
						}
					
					}
				}
				// Unlike the full-block loop, which previews inside the loop on its 250th record,
				// the remainder block previews once after all its sheets are filled.
				ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			}
			// Removing the IDs means a reload finds a null entry and returns early, so the same
			// batch is not printed twice. This line is reached only after every query succeeds; an
			// exception above leaves the entry in place.
			Session.Remove("yxnlqgl_sID");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// Load event is raised.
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
