/*
 * Builds, on page load, a script that drives a report control named cWeb to lay out exam cards and
 * open a print preview. The records come from SQL text held in session state, and a second query
 * supplies the values used to build photo file names. Records are placed sixteen per sheet: the
 * record index divided by 16 gives the sheet, and the remainder picks one of sixteen fixed slots.
 * Every text value and photo path passes through StringToAlert before it is spliced into
 * single-quoted script literals. The finished script builds up in ScriptBuilder.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Admissions5.Component;
using System.Text;
namespace Web.Retest
{
	/// <summary>
	///		ExamCardPrintPage 的摘要说明。
	/// </summary>
	public class ExamCardPrintPage : System.Web.UI.Page
	{

        /// <summary>
        /// Collects every cWeb call as one script string, in the order the control must run them:
        /// login, open the template, add and copy sheets, fill cells, then print setup. It is
        /// protected, so a class derived from this page can read it. It starts empty on each
        /// request because ASP.NET creates a new page object per request.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuilder = new StringBuilder();

		/// <summary>
		/// Throws NullReferenceException before any cell call is built if the nd, bt or sql session
		/// entry is missing, because each is read with ToString. With zero records the script still
		/// logs in, opens the template and runs CopySheet zero times, but no cells are filled and
		/// no preview is requested.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		    // 在此处放置用户代码以初始化页面

            //查询考生基本信息初始条件	
		    int icnt;
		    // l is the number of extra sheets to insert, m counts the sheet copies, and icnt is
		    // the sheet index of the current record.
		    int l, m;
            // Fixed first coordinate of the title cell, which is written at (2,2) on each sheet.
            int iWeb = 2;
            // Base first coordinate of each group of four records: positions 0, 1, 2 and 3 within
            // a group use 2, 3, 4 and 5.
            int iInfo = 2;
            // Starts empty and is replaced by the session query text before it is used.
            string sP = "";
            // nd feeds the photo-name query, and bt is the title written at the top of each sheet.
            string nd=Session["nd"].ToString();
            string bt=Session["bt"].ToString();
            // The query text is taken whole from session. Its result must supply zjhm, ksbh, xm1
            // and bmh, or the DataRow indexer throws in the loop below.
            sP = Session["sql"].ToString();
           
            //*******************软件唯一标识号******************************** 

            ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_SERIAL','LICENSE-KEY-PLACEHOLDER');");       
            //*******************软件唯一标识号********************************

            DataTable zjInfo;
            // Only the first table of the returned set is used.
            zjInfo = new Comm().GetList(sP).Tables[0];

            DataTable zsnd;
            // Quotes in nd are doubled so the value stays inside the SQL string literal, and
            // right(...,2) keeps its last two characters, so an nd ending in 34 yields 34. Only
            // the first row's dwdm and nd are used later. If zs_dwxx has no rows, the first photo
            // check throws when it reads Rows[0].
            zsnd = new Comm().GetList("select zsnd,right('"+nd.Replace("'", "''")+"',2) as nd,dwdm from zs_dwxx").Tables[0];

            // Loads the card template. The sheet calls that follow act on this file, so this call
            // must come before them.
            ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/fskszp_ss.cll','');");
            
            //根据行数增加sheet数量
            if (zjInfo.Rows.Count > 1)
            {
                // Integer division gives one extra sheet per full block of 16 records. For 40
                // records, l = 2, which emits InsertSheet(1,2) and then CopySheet(1,0) and
                // CopySheet(2,0). The fill loop then writes records 0-15, 16-31 and 32-39 to
                // sheets 0, 1 and 2. With exactly 16 records, l is 1, so one sheet is added even
                // though every record lands on sheet 0.
                l = zjInfo.Rows.Count / 16;
                // The copy loop below runs for m = 1 up to the same rows/16, so the counts of
                // inserted and copied sheets match.
                if (l > 0)
                    ScriptBuilder.Append("cWeb.InsertSheet(1," + l + ");");
            }
            //复制sheet
            for (m = 1; m < zjInfo.Rows.Count / 16 + 1; m++)
                ScriptBuilder.Append("cWeb.CopySheet(" + m + ",0);");


            // Cells, photos and the print calls are generated only when there is at least one
            // record.
            if (zjInfo.Rows.Count > 0)
            {                
                for(int i=0;i< zjInfo.Rows.Count;i++)
                {                   
                    
                    // Sheet index of record i. For example, record 37 gives 37/16 = 2, so it goes
                    // on the third sheet, in slot 37 % 16 = 5.
                    icnt = i / 16;
                    // Emitted for every record, not only when a new sheet starts, so each
                    // following cell and image call acts on the sheet chosen for this record.
                    ScriptBuilder.Append("cWeb.SetCurSheet(" + icnt + ");");
                    //背景底板模板
                    if (i % 16 == 0)
                        ScriptBuilder.Append("cWeb.SetCellString(" + iWeb + "," + 2 + "," + icnt + ",'" + StringToAlert(bt) + "'); ");
                    //基本信息
                   
                    if(i%16==0)
                    {
                        // Slot layout shared by all sixteen branches: slot p writes zjhm, ksbh and
                        // xm1 at second coordinates 4+4*(p/4), 5+4*(p/4) and 6+4*(p/4), with first
                        // coordinate iInfo + p%4. Its photo goes to the same first coordinate,
                        // with second coordinate 3+4*(p/4). Slot 0 also follows the title, which
                        // is written only when i%16 is 0.
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 4 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 5 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 6 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        // The first photo name joins dwdm, the two-character nd and the trimmed
                        // bmh with underscores. It is checked on disk through Server.MapPath
                        // relative to this page, and the Trim keeps trailing spaces in bmh out of
                        // the file name.
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                           
                            // AddImage gets a path relative to the page. Its return value is kept
                            // in the script variable photo, which the next SetCellImage call uses.
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            // When neither photo file exists, no image call is emitted, so the
                            // photo cell keeps whatever the template holds.
                            ScriptBuilder.Append("cWeb.SetCellImage(" + iInfo + "," + 3 + "," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                // Fallback name made of a fixed prefix and the trimmed ksbh. It is
                                // tried only when the first name is not found on disk.
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(" + iInfo + "," + 3 + "," + icnt + ",photo,1,1,1); ");
                        }
                    }
                    
                    // Slot 1 uses the same second coordinates as slot 0, one step further on the
                    // first coordinate (3).
                    if(i%16==1)
                    {
                        // The fields keep the order zjhm, ksbh, xm1 across the trio in every slot.
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 4 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 5 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 6 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        // The existence check is rebuilt for every record. Only bmh changes
                        // between records, because dwdm and nd always come from the first zsnd
                        // row.
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            // From this slot onward, the photo target is written as literal
                            // coordinates instead of being built from iInfo, so changing iInfo
                            // moves the text cells of slots 1-15 but not their photos.
                            ScriptBuilder.Append("cWeb.SetCellImage(3,3," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(3,3," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    // Slot 2, first coordinate 4.
                    if(i%16==2)
                    {                       
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 4 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 5 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 6 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                           
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(4,3," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(4,3," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==3)
                    {                        
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 4 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 5 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 6 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(5,3," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(5,3," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    // Slot 4 starts the second group of four: the text moves to second coordinates
                    // 8, 9 and 10 and the photo to 7, while the first coordinate restarts at
                    // iInfo.
                    if(i%16==4)
                    {
                        // For example, record 20 lands here, since 20 % 16 = 4, on sheet 1 at
                        // first coordinate 2.
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 8 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 9 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 10 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            // For slots 4-7 the photo sits at second coordinate 7, one step before
                            // the text trio that starts at 8.
                            ScriptBuilder.Append("cWeb.SetCellImage(2,7," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(2,7," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==5)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 8 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 9 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 10 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(3,7," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(3,7," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==6)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 8 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 9 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 10 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(4,7," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(4,7," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==7)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 8 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 9 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 10 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                           
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(5,7," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                           
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(5,7," + icnt + ",photo,1,1,1); ");
                        }
                    }
                    
                    // Slot 8 starts the third group: text at second coordinates 12-14, photo at
                    // 11.
                    if(i%16==8)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 12 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 13 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 14 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(2,11," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(2,11," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==9)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 12 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 13 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 14 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(3,11," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(3,11," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==10)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 12 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 13 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 14 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(4,11," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(4,11," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==11)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 12 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 13 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 14 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(5,11," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(5,11," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    // Slot 12 starts the last group: text at second coordinates 16-18, photo at
                    // 15.
                    if(i%16==12)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 16 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 17 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + iInfo + "," + 18 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(2,15," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(2,15," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==13)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 16 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 17 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+1) + "," + 18 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                           
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(3,15," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(3,15," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    if(i%16==14)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 16 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 17 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+2) + "," + 18 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(4,15," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(4,15," + icnt + ",photo,1,1,1); ");
                        }
                    }

                    // Slot 15 is the last on a sheet. Record 16 moves to sheet 1 and starts again
                    // at slot 0, with a new title cell.
                    if(i%16==15)
                    {                       
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 16 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 17 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(" + (iInfo+3) + "," + 18 + "," + icnt + ",'" + StringToAlert(zjInfo.Rows[i]["xm1"].ToString()) + "'); ");
                        if (File.Exists(Server.MapPath("../photo/" + zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim() + ".jpg")))
                        {                           
                            ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + StringToAlert(zsnd.Rows[0]["dwdm"].ToString() + "_" + zsnd.Rows[0]["nd"].ToString() + "_" + zjInfo.Rows[i]["bmh"].ToString().Trim()) + ".jpg');");
                            ScriptBuilder.Append("cWeb.SetCellImage(5,15," + icnt + ",photo,1,1,1); ");
                        }
                        else if (File.Exists(Server.MapPath("../photo/" + "10681YZ01_"  + zjInfo.Rows[i]["ksbh"].ToString().Trim() + ".jpg")))
                        {                            
                                ScriptBuilder.Append("photo=cWeb.AddImage('../Photo/" + "10681YZ01_"  + StringToAlert(zjInfo.Rows[i]["ksbh"].ToString().Trim()) + ".jpg');");
                                ScriptBuilder.Append("cWeb.SetCellImage(5,15," + icnt + ",photo,1,1,1); ");
                        }
                    }
                }
                // The print option and the preview are emitted after every cell, so the preview
                // shows the filled sheets.
                ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
            }
            // Clears the zsnd session entry on every load, even when no records were found. The
            // nd, bt and sql entries read above stay in session.
            Session.Remove("zsnd");
        }


        /// <summary>
        /// Prepares a value for a single-quoted script string literal. Backslashes are doubled,
        /// line breaks and single quotes are dropped, double quotes become spaces, and &lt; is
        /// written as \x3C, which the script reads back as &lt;, while the page source no longer
        /// holds a raw &lt; from the data. For example, a'b &lt;c&gt; becomes ab \x3Cc&gt;. A null
        /// value throws on the first Replace.
        /// </summary>
        public string StringToAlert(string value)
        {
            // Backslashes must be doubled first. Doing it after the < step would also double the
            // backslash in \x3C and turn the escape into literal text.
            string s = value.Replace("\\", "\\\\");
            // Line feeds and carriage returns are removed rather than escaped, so a multi-line
            // value collapses onto one line.
            s = s.Replace("\n", "");
            s = s.Replace("\r", "");
            // Double quotes become spaces, so the word spacing around them is kept.
            s = s.Replace('"', ' ');
            // Single quotes are removed outright rather than escaped, since each value is placed
            // between single quotes in the script.
            s = s.Replace("'", "");
            s = s.Replace("<", "\\x3C");
            return s;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches Page_Load to the Load event before base.OnInit runs, so the handler is in place
        /// before Load fires later in the page life cycle.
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
