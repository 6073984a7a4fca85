/*
 * Builds, on each page load, a client-side script that fills a spreadsheet template with one
 * acceptance letter per admitted applicant and opens print preview. Page_Load queries the
 * applicants and the first unit-info row, then appends script calls to ScriptBuilder, passing each
 * database value through StringToAlert so it can sit inside a single-quoted script literal.
 * Applicants go out in batches of up to 250 sheets. Each batch reopens the template, copies its
 * first sheet as often as needed, fills one sheet per applicant and ends in a single preview call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using Admissions5.Common;
using Admissions5.Component;

namespace Web.Tmsgl
{
	public class dytmsjsh_print : System.Web.UI.Page
    {

        protected System.Data.DataTable ResultTable;

		private void Page_Load(object sender, System.EventArgs e)
		{
            
                // The login call is appended first, so every later template, sheet and cell call
                // in the script comes after it.
                ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_USER_ID','YOUR-SERIAL-NUMBER');");

                        // i walks result rows and j counts sheet copies. y is how many sheets to
                        // insert, z is the sheet index inside the current batch, and n and m are
                        // the number of full 250-row batches and the leftover row count.
                        int i, j, y,z,m,n;
                        string sql="";
                        string nd = "";
                        // The year from session only appears in printed text and is inserted
                        // without StringToAlert. The query below takes its year from zs_dwxx
                        // instead. A missing session entry makes ToString throw.
                        nd = Session["zsnd"].ToString(); 
                        
                          // Both halves of the union keep rows with lqbj '1' and sqshzt '5' (null
                          // counts as '0') whose sqbh is not already flagged with jshdybj '1'.
                          // Rows are tagged nj '1' when the first four digits of the school's
                          // postal code are in the listed set, and '2' otherwise. Names for
                          // school, admitting unit and major are looked up by code through
                          // subqueries.
                          sql+=" select * from ";
                          sql+="(select '1' nj ,a.sqbh,a.xm,byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),byyx as byyxm,";
                          sql+="lqyx=(select yxmc from zs_ss_yxsh where yxsh=a.lqyxsh and nd=(select zsnd from zs_dwxx)),a.lqyxsh,";
                          sql+="lqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.lqzydm and yxsh=a.lqyxsh) from zs_tmsxxb a,zs_yzdw_txdz b ";
                          sql+="where a.byyx=b.dwdm and lqbj='1' and isnull(sqshzt,'0')='5'";
                          sql+=" and a.sqbh not in(select sqbh from zs_tmstjdybj where jshdybj='1') and left(b.yzbm,4) in('2100','2111','2115','2118') ";
                          sql+=" union ";
                          sql+=" select '2' nj,a.sqbh,a.xm,byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),byyx as byyxm,";
                          sql+="lqyx=(select yxmc from zs_ss_yxsh where yxsh=a.lqyxsh and nd=(select zsnd from zs_dwxx)),a.lqyxsh,";
                          sql+="lqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.lqzydm and yxsh=a.lqyxsh) from zs_tmsxxb a,zs_yzdw_txdz b ";
                          sql+=" where a.byyx=b.dwdm and lqbj='1' and isnull(sqshzt,'0')='5'";  
                          sql+=" and a.sqbh not in(select sqbh from zs_tmstjdybj where jshdybj='1') and left(b.yzbm,4) not in('2100','2111','2115','2118') ) a";   
                        
                         
                          
                    // Sorting by nj, then graduating school code, admitting unit code and
                    // application number, fixes which sheet each applicant lands on across all
                    // batches.
                    sql+=" order by nj,byyxm,lqyxsh,sqbh";
                    DataTable dt = new Comm().GetList(sql).Tables[0];

                    // Only the first row of this result is read below, so it must have at least
                    // one row whenever applicants exist.
                    sql="select lxbm,dwdz,yzbm,lxdh,fax,fzr from zs_dwxx";
                    DataTable dt_dwxx = new Comm().GetList(sql).Tables[0];

                    // With no applicants, the script holds only the login call.
                    if(dt.Rows.Count>0)
                    {
                          // Example: 600 rows give n=2 and m=100, so two full batches of 250 and
                          // one of 100. Exactly 250 rows give n=1 and m=0, so only the full-batch
                          // path runs.
                          n=dt.Rows.Count/250;
                          m=dt.Rows.Count%250;
                          
                          if(n>0)
                          {
                                // i covers every row of the full batches, and z=i%250 puts row i
                                // on the matching sheet of the batch currently open.
                                for(i=0;i<n*250;i++)
                                {
                                   // On the first row of each batch the template is reopened, 249
                                   // sheets are inserted, and sheet 0 is copied into sheets 1 to
                                   // 249, giving 250 identical sheets to fill.
                                   if(i%250==0)
                                   {
                                     
                                       ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/tmsjsh.cll','');");
                                       
                                
                                       y=249; 
                                       ScriptBuilder.Append("cWeb.InsertSheet(1,"+y+");");

                                       for(j=1;j<250;j++)
                                       ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
                                   }

                                   z=i%250; 
                                     
                                       // The current sheet is selected before its cells are set.
                                       // The cell calls below also pass z explicitly.
                                       ScriptBuilder.Append("cWeb.SetCurSheet("+z+");");

                                       // Applicant fields fill both the upper and lower parts of
                                       // the sheet. Application number, school, name, unit and
                                       // major each appear twice, and the year is repeated in
                                       // several fixed cells.
                                       ScriptBuilder.Append("cWeb.SetCellString(2,2,"+z+",'" + nd.ToString() + " 年接收外校推荐免试研究生接收函存根'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(10,4,"+z+",'" + StringToAlert(dt.Rows[i]["sqbh"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,5,"+z+",'" + StringToAlert(dt.Rows[i]["byyx"].ToString().Trim())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(9,5,"+z+",'" + StringToAlert(dt.Rows[i]["xm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,6,"+z+",'" + StringToAlert(dt.Rows[i]["lqyx"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(9,6,"+z+",'" + StringToAlert(dt.Rows[i]["lqzy"].ToString())+ "'); ");
                                     
                                       ScriptBuilder.Append("cWeb.SetCellString(10,11,"+z+",'" + StringToAlert(dt.Rows[i]["sqbh"].ToString())+ "'); ");  
                                       ScriptBuilder.Append("cWeb.SetCellString(2,12,"+z+",'" + nd.ToString() + " 年滨海学院接收外校推荐免试研究生接收函'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(2,14,"+z+",'" + StringToAlert(dt.Rows[i]["byyx"].ToString().Trim())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(5,16,"+z+",'" + nd.ToString()+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(8,16,"+z+",'" + StringToAlert(dt.Rows[i]["xm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(7,18,"+z+",'" + nd.ToString()+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(5,19,"+z+",'" + StringToAlert(dt.Rows[i]["lqyx"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(5,20,"+z+",'" + StringToAlert(dt.Rows[i]["lqzy"].ToString())+ "'); "); 


                                       ScriptBuilder.Append("cWeb.SetCellString(3,21,"+z+"," + "' 我校已于" + nd.ToString()+ "'" + "); ");  
                                       ScriptBuilder.Append("cWeb.SetCellString(2,22,"+z+"," + "'和助研金制度。" + nd.ToString()+ "年推'); ");
                                       // These unit contact values come from the first zs_dwxx row
                                       // and are identical on every sheet.
                                       ScriptBuilder.Append("cWeb.SetCellString(11,8,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["fzr"].ToString()) + "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,27,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["fzr"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(7,27,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["lxdh"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(11,27,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["fax"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,28,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["lxbm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(11,28,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["yzbm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,29,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["dwdz"].ToString())+ "'); "); 



                                   // After the 250th row of a batch, print options are set and
                                   // preview is shown before the next batch reopens the template.
                                   // Example: i=249 and i=499 trigger it.
                                   if((i+1)%250==0)
                                   {
                                       ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                                       ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                                   }

                                  
                                }
                          }

                          // The leftover batch sizes the workbook to exactly m sheets. Example:
                          // m=100 inserts 99 sheets and copies sheet 0 into sheets 1 to 99.
                          if(m>0)
                          {
                                
                                     
                                       ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/tmsjsh.cll','');");
                                       
                                
                                       y=m-1; 
                                       ScriptBuilder.Append("cWeb.InsertSheet(1,"+y+");");
                                       
                                       for(j=1;j<m;j++)
                                       ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
                                

                                
                                // Starting at n*250, a multiple of 250, keeps z running from 0 to
                                // m-1, matching the sheets just created.
                                for(i=n*250;i<dt.Rows.Count;i++)
                                {

                                   z=i%250; 
                                     
                                   ScriptBuilder.Append("cWeb.SetCurSheet("+z+");");

                                       // This block repeats the full-batch cell layout, so any
                                       // change to cell positions or text must be made in both
                                       // places to keep the two kinds of batch alike.
                                       ScriptBuilder.Append("cWeb.SetCellString(2,2,"+z+",'" + nd.ToString() + " 年接收外校推荐免试研究生接收函存根'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(10,4,"+z+",'" + StringToAlert(dt.Rows[i]["sqbh"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,5,"+z+",'" + StringToAlert(dt.Rows[i]["byyx"].ToString().Trim())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(9,5,"+z+",'" + StringToAlert(dt.Rows[i]["xm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,6,"+z+",'" + StringToAlert(dt.Rows[i]["lqyx"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(9,6,"+z+",'" + StringToAlert(dt.Rows[i]["lqzy"].ToString())+ "'); ");
                                     
                                       ScriptBuilder.Append("cWeb.SetCellString(10,11,"+z+",'" + StringToAlert(dt.Rows[i]["sqbh"].ToString())+ "'); ");  
                                       ScriptBuilder.Append("cWeb.SetCellString(2,12,"+z+",'" + nd.ToString() + " 年滨海学院接收外校推荐免试研究生接收函'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(2,14,"+z+",'" + StringToAlert(dt.Rows[i]["byyx"].ToString().Trim())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(5,16,"+z+",'" + nd.ToString()+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(8,16,"+z+",'" + StringToAlert(dt.Rows[i]["xm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(7,18,"+z+",'" + nd.ToString()+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(5,19,"+z+",'" + StringToAlert(dt.Rows[i]["lqyx"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(5,20,"+z+",'" + StringToAlert(dt.Rows[i]["lqzy"].ToString())+ "'); "); 


                                       ScriptBuilder.Append("cWeb.SetCellString(3,21,"+z+"," + "'我校已于" + nd.ToString()+ "'" + "); ");  
                                       ScriptBuilder.Append("cWeb.SetCellString(2,22,"+z+"," + "'和助研金制度。" + nd.ToString()+ "年推'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(11,8,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["fzr"].ToString()) + "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,27,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["fzr"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(7,27,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["lxdh"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(11,27,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["fax"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,28,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["lxbm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(11,28,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["yzbm"].ToString())+ "'); ");
                                       ScriptBuilder.Append("cWeb.SetCellString(4,29,"+z+",'" + StringToAlert(dt_dwxx.Rows[0]["dwdz"].ToString())+ "'); "); 


                                }

                                   // The leftover batch never reaches a 250 boundary inside its
                                   // loop, so its single preview call comes after the loop.
                                   ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                                   ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                          }
                                
                          
                    }

                   
           
            
          
        }
        /// <summary>
        /// Removes line breaks and single quotes and turns double quotes into spaces, then applies
        /// JavaScript string encoding. The result can therefore be placed between the single quotes
        /// of the generated calls. Example: "O'Neil\r\n" becomes "ONeil".
        /// </summary>
        public string StringToAlert(string value)//去掉换行与撇号符号
		{
			string value_new=value.Replace("\n","");
			value_new=value_new.Replace("\r","");
			value_new=value_new.Replace('"',' ');
			value_new=value_new.Replace("'","");

			// The encoder escapes characters such as backslashes and control characters, and adds
			// no surrounding quotes, because the callers already write them.
			return HttpUtility.JavaScriptStringEncode(value_new);
		}

        /// <summary>
        /// Each page instance starts with an empty builder, so the script never carries over
        /// between requests.
        /// </summary>
        protected StringBuilder ScriptBuilder = new StringBuilder();//用于存放字符，并在页面加载后写到前台
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {

            // InitializeComponent is what attaches Page_Load to the Load event here. It runs
            // before base.OnInit, so the handler is in place long before Load is raised.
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
