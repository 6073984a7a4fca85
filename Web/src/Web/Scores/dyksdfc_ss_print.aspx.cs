/*
 * Builds a client-side print script that lists the ksbh values, optionally with xm, for each exam
 * subject on a cell report template, with one print preview per page. Page_Load reads the search
 * criteria and two ready-made SQL query texts from session and runs them through Comm.GetList. For
 * each subject it lists the rows grouped by py_xs college, grouped by zs_dm_bmd bmddm, or as one
 * ungrouped list. Each page holds up to 100 rows in four columns of 25, and StringToAlert prepares
 * text before it goes inside a quoted script argument. All output accumulates in PrintScript, and
 * six session keys are removed at the end.
 */
namespace Web.Scores
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using System.Text;
    /// <summary>
    /// 打印查询结果。dyksdfc_ss_print 的摘要说明。
    /// </summary>
    public class dyksdfc_ss_print : System.Web.UI.Page
    {
        protected DataSet dsXsInfo;        

      /// <summary>
      /// Runs on each request through the handler that InitializeComponent attaches. The session
      /// keys year, kskm, xs, yxsm, xm, bmd, bdyqkwj and dyqkwj must all be present, because each
      /// is read with ToString and no null check. The single-letter ints are shared scratch
      /// counters for all three branches, so several later steps depend on the value a loop left
      /// behind when it ended.
      /// </summary>
      private void Page_Load(object sender, System.EventArgs e)
      {
            // i starts as a row count and is later reused as the number of full 25-row columns. y
            // and k hold the full-page count and remainder of a 100-row split, j holds the rows
            // left past the full columns, and g, h, f and p index pages, columns and rows.
            int i;
            int j;
            int k;
            int x;
            int y;
            int h;
            int r;
            int m;
            int n;
            int g;
            int a;
            int b;
            int f;
            int p;
            string kskm;
            string xs;
            string yxsm;
            string xm;
            string bmd;
            string bdyqkwj;
            string dyqkwj;
            // year, yxsm and bmd have single quotes doubled because they are pasted inside SQL
            // string literals below. kskm and xs are used as whole query texts, so they are taken
            // as they are.
            string year = Session["year"].ToString().Replace("'", "''");
            // kskm holds a complete query that is run as it is below. Its result must supply
            // kskmdm and kskmmc for each subject.
            kskm = Session["kskm"].ToString();
            // xs holds the base student query. It must already contain a WHERE clause, because
            // every later step appends " and ..." and finally " order by ksbh". Its rows must
            // carry ksbh and xm.
            xs = Session["xs"].ToString();
            yxsm = Session["yxsm"].ToString().Replace("'", "''");
            // When xm equals "1", each cell shows ksbh, a space and xm, and the column header
            // reads 考生编号及姓名. Any other value prints ksbh alone under 考生编号.
            xm = Session["xm"].ToString();
            bmd = Session["bmd"].ToString().Replace("'", "''");
            // bdyqkwj and dyqkwj are compared with "1" on each subject pass. They add a NOT IN or
            // an IN filter on the zs_ss_cscj rows whose cj is '-1' or '-2' for that year and
            // subject.
            bdyqkwj = Session["bdyqkwj"].ToString();
            dyqkwj = Session["dyqkwj"].ToString();
            // The script starts with a Login call on the client cWeb object. Every later call
            // appended to PrintScript targets the same object, so this call has to come first.
            PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID','LICENSE_KEY');");
			// Only the first row of zs_dwxx is used later. Its dwmc and tbr values go into the
			// header cells of every page.
			DataTable dt_dwxx = new Admissions5.Component.Comm().GetList("select * from zs_dwxx").Tables[0];//把单位学校信息赋值进去.
			// Each row of this result drives one pass of a subject loop. An empty result skips all
			// printing, but the session cleanup at the end still runs.
			DataTable dt_xmxx = new Admissions5.Component.Comm().GetList(kskm).Tables[0];
			// The yxsm filter is added only for a real code; both '-1' and the empty string leave
			// the query unfiltered. Example: yxsm "-1" and bmd "" add no filter, and the run then
			// takes the bmddm grouping below.
			if (yxsm != "-1" && yxsm != "")
            {         
           		xs = xs + " and yxsm='" + yxsm + "'";                      
            }
			// The bmddm filter follows the same rule, and both filters can be added together when
			// both codes are set.
			if (bmd != "-1" && bmd != "")
			{
            	xs = xs + " and bmddm='" + bmd + "'";            
			}
			// ywy keeps the query with only the session filters. Each subject pass restarts from
			// it, so the previous subject's conditions are not carried over.
			string ywy = xs;
			// xydm and bmddm look up the labels for the session's yxsm and bmd codes. Only the
			// ungrouped branch uses them, to fill cell (8,3), and each yields no label when no row
			// matches.
			DataTable xydm = new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs where xsbh='"+yxsm+"'").Tables[0];
            DataTable bmddm = new Admissions5.Component.Comm().GetList("select bmddm,bmdmc from zs_dm_bmd  where bmddm='"+bmd+"'").Tables[0];
			// The branches are tried in order: empty yxsm first, then empty bmd, then the
			// ungrouped list. An empty yxsm wins even when bmd is also empty.
			if(dt_xmxx.Rows.Count>0)//科目以科目打印
            {
            	// yxsm != "-1" always holds once yxsm == "" is true, so only the empty string
            	// enters this branch.
            	if(yxsm != "-1" && yxsm == "")//以学院打印
            	{
            		for(a=0;a<dt_xmxx.Rows.Count;a++)//考试科目的循环
            		{                        
                        xs = ywy;//每个科目都从基本条件重新开始
                        
                        // With bdyqkwj set to "1", every ksbh that has a cj of '-1' or '-2' in
                        // zs_ss_cscj for this subject and year is dropped from the list.
                        if (bdyqkwj == "1")
                        {
                            xs += " and ksbh not in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='" + year + "' and kskmdm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "')";
                        }
                        // With dyqkwj set to "1", the list keeps only the ksbh values that have
                        // such a zs_ss_cscj row.
                        if (dyqkwj == "1")
                        {
                            xs += " and ksbh  in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='" + year + "' and kskmdm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "') ";
                        }
                        // A row belongs to the subject when any of zzllm, wgym, ywk1m or ywk2m
                        // equals the subject's kskmdm.
                        xs = xs + " and (zzllm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or wgym='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or ywk1m='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or ywk2m='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "')";
                        // Rows with ksfsm '22' are left out here and in the other two branches.
                        xs += " and ksfsm<>'22' ";
                        // kskm_yxsm saves the per-subject query so that each group below can start
                        // from it. The group filter and "order by ksbh" have to be appended last.
                        string kskm_yxsm = xs;
            			// The groups are the py_xs rows whose xsbh appears as yxsm in zs_sbm for
            			// this year and subject, sorted by xsbh. This lookup does not apply the
            			// flag or ksfsm filters, so a group can return no rows from the full
            			// query. The count check below skips such a group.
            			DataTable zyhz = new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs where xsbh in(select distinct yxsm from zs_sbm where nd='"+year+"' and (zzllm='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"' or wgym='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"' or  ywk1m='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"' or ywk2m='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"') ) order by xsbh").Tables[0];
            			if(zyhz.Rows.Count>0)
            			{
            				for(b=0;b<zyhz.Rows.Count;b++)
            				{
            					// xs has to be reset for each group. Without the reset, each
            					// group's yxsm condition and order by clause would be added on top
            					// of the previous group's.
            					xs=kskm_yxsm;
								xs=xs+" and yxsm='"+zyhz.Rows[b]["xsbh"].ToString()+"' order by ksbh";
								DataTable bjhz = new Admissions5.Component.Comm().GetList(xs).Tables[0];
								// bjhz is in ksbh order, and rows are placed on pages, column by
								// column, in that order.
								i=bjhz.Rows.Count;
								if (bjhz.Rows.Count > 0)
								{
									// A page holds 100 rows. Example: 230 rows give y = 2 full
									// pages and k = 30 left over. 60 rows give y = 0 and k = 60,
									// and those are printed on the single page built here.
									y = i / 100;
									k = i % 100;
									if (y == 0)//不足100人
                                    {
                                        // Each page reopens the template and writes its header
                                        // cells: (4,3) dwmc, (2,2) subject code plus name, (3,31)
                                        // tbr, (3,33) the current time, and (8,3) the group's xsbh
                                        // plus xsmc. Every cell is first set to '' and then to its
                                        // value.
                                        PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
										PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
										PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
										PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");       
										PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");   
										PrintScript.Append("cWeb.SetCellString(4,3,0,'"+StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString())+"'); ");
										PrintScript.Append("cWeb.SetCellString(2,2,0,'"+StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString()+dt_xmxx.Rows[a]["kskmmc"])+"'); ");
                                        PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
										// DateTime.Now is formatted with the server's current
										// culture and does not pass through StringToAlert.
										PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");    
										PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");        
										PrintScript.Append("cWeb.SetCellString(8,3,0,'"+StringToAlert(zyhz.Rows[b]["xsbh"].ToString()+zyhz.Rows[b]["xsmc"])+"'); ");
                                            // Here y is 0, so k is the whole row count. Example
                                            // for k = 60: i = 2 full columns and j = 10 rows left.
                                            // Columns 2 and 6 take rows 0-49, and column 10 takes
                                            // rows 50-59.
                                            i = k / 25;//每列25人
											j = k % 25;
											if (i == 0)//如果当前班小于25了
											{
												x=2;//【2是值列的数字部分 x的值列】
												m=2;//【2是行标志起始值，也即是姓名那一行 m行*】
                                                // The header text goes in row 4 of each used column,
                                                // and data starts at row 5. Column numbers step by 4
                                                // for each group of 25: 2, 6, 10, 14.
                                                if (xm == "1")
												{
													PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
												}
												else
												{
													PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
												}
												// With fewer than 25 rows, row h goes to cell (2, 5
												// + h), so at most cell rows 5-28 are used.
												for(h=0;h<j;h++)//从学生信息行的第一行开始写数据
												{
													r=5;//r初始行标志 初始为5的时候是第一行数据哦
													n=r+h;//r+0 r+1-n意指 n每次递增
													if (xm == "1")//判断姓名是否打印
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[h]["ksbh"]+" "+bjhz.Rows[h]["xm"])+"'); ");
													}
													else
													{
														// When xm is not "1", ksbh is written as it is. The
														// branch with names passes the combined text through
														// StringToAlert.
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[h]["ksbh"]+"'); ");
													}								
												}
											}
											else
											{
                                                // Full column h covers rows h*25 to h*25+24. Because
                                                // n uses f % 25, they land on cell rows 5 to 29.
                                                for (h = 0; h < i; h++)//将数据和下一列数据列开始
												{
													x=2;
													m=x+4*h;//x列的值标志
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}												
													for(f=h*25;f<(h+1)*25;f++)//每列25条数据
													{
														r=5;//行的值r标志
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}
                                                // After the loop h equals i, so m = 2 + 4*i is the
                                                // next free column. Example: i = 2 gives column 10
                                                // for rows 50 onward.
                                                if (j != 0) //说明余下的不足25个人单独的数据处理
												{
                                                    x = 2;
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													// f runs to the end of bjhz. Fewer than 100 rows
													// exist here, so at most 24 rows fill this last
													// column.
													for(f=h*25;f<bjhz.Rows.Count;f++)
													{
														r=5;
														n=r+f%25;//这个代表 行  f%25为25行以下的计算余数
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}		
												}			
											}
										// PrintPreview ends the page, so a group with fewer than
										// 100 rows gets exactly one preview.
										PrintScript.Append("cWeb.PrintPreview(0,0);");
									}
									else//大于等于100人的处理
                                    {
										// Each full page fills all four columns. p = f + g*100
										// maps column slot f (0-99) to a row of page g. Example: g
										// = 1 and h = 2 give f 50-74, p 150-174, in cell rows 5-29
										// of column 10.
										for(g=0;g<y;g++)//100人了最外面一定有一个用100做切割的循环
										{
											PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
											PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
											PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");       
											// The header writes repeat on every page because each
											// page starts from a freshly opened template.
											PrintScript.Append("cWeb.SetCellString(4,3,0,'"+StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString())+"'); ");                              
											PrintScript.Append("cWeb.SetCellString(2,2,0,'"+StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString()+dt_xmxx.Rows[a]["kskmmc"])+"'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");      
											PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");        
											PrintScript.Append("cWeb.SetCellString(8,3,0,'"+StringToAlert(zyhz.Rows[b]["xsbh"].ToString()+zyhz.Rows[b]["xsmc"])+"'); ");
											for(h=0;h<4;h++)//每页4列，每列25人 25*4 =100
											{
												x=2;
												m=x+4*h;
                                                if (xm == "1")
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
												}
												else
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
												}
                                                for (f = h * 25; f < 25 * (h + 1); f++)
												{//行的处理
													r=5;
													n=r+f%25;//n标记行
													p=f+g*100;//数据行号
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[p]["ksbh"]+" "+bjhz.Rows[p]["xm"])+"'); ");		
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[p]["ksbh"]+"'); ");
													}
												}
											}
											// One preview follows each full 100-row page. The
											// leftover rows get their own page afterwards.
											PrintScript.Append("cWeb.PrintPreview(0,0);");
										}
                                        // When the page loop ends, g equals y, so g*100 below is
                                        // the first leftover row. Example: with 230 rows, y = 2,
                                        // and leftover rows 200-229 go on a third page.
                                        if (k != 0)//余下不足100人的数据处理
										{
											PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
											PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
											PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");       
											PrintScript.Append("cWeb.SetCellString(4,3,0,'"+StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString())+"'); ");                              
											PrintScript.Append("cWeb.SetCellString(2,2,0,'"+StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString()+dt_xmxx.Rows[a]["kskmmc"])+"'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");      
											PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");        
											PrintScript.Append("cWeb.SetCellString(8,3,0,'"+StringToAlert(zyhz.Rows[b]["xsbh"].ToString()+zyhz.Rows[b]["xsmc"])+"'); ");
                                            // Example for k = 30: i = 1 and j = 5. Column 2 takes
                                            // rows 200-224, and column 6 takes rows 225-229 in
                                            // cell rows 5-9.
                                            i = k / 25;//余下的处理
											j = k % 25;
											if (i == 0)//余下的不足25人的情况
											{
												x=2;
												m=2;
                                                if (xm == "1")
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
												}
												else
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
												}
												// h counts cell rows from 5 while f walks bjhz from
												// the first leftover row. Both advance together, so
												// j rows are written.
												h=0;
												f=g*100;
												while(h<j)
												{
													r=5;
													n=r+h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
													}
													h=h+1;
													f=f+1;
												}
											}
											else//余下的里面的大于等于25的情况
											{
                                                for (h = 0; h < i; h++)
												{
													x=2;
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													// g*100 + h*25 is a multiple of 25, so f % 25 still
													// yields cell rows 5-29 in each column of the
													// leftover page.
													f=g*100+h*25;
													for(f=g*100+h*25;f<(h+1)*25+g*100;f++)//这里需要注意使用的是限制大小
													{
														r=5;
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}
                                                // After the loop h equals i, so this partial column
                                                // sits right after the full ones.
                                                if (j != 0)//余下不足25人的处理
												{
													x=2;
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													f=g*100+h*25;
													// The partial column runs from g*100 + i*25 to the
													// last row of bjhz, which is at most 24 rows.
													for(f=g*100+h*25;f<bjhz.Rows.Count;f++)
													{
														r=5;
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}						
											}
											// This preview closes the leftover page, after the y
											// full-page previews.
											PrintScript.Append("cWeb.PrintPreview(0,0);");
										}
									}
								}
							}
						}
					}
                }
                else if(bmd != "-1" && bmd == "")//以报名点打印
				{
            		// Reached when yxsm is not empty and bmd is empty. It repeats the college
            		// layout with bmddm groups, and each page's (8,3) label is bmddm plus bmdmc.
            		for(a=0;a<dt_xmxx.Rows.Count;a++)//考试科目的循环
            		{
                        // The same per-subject reset as in the college branch, so each subject
                        // starts from ywy.
                        xs = ywy;
                        if (bdyqkwj == "1")
                        {
                            xs += " and ksbh not in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='" + year + "' and kskmdm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "')";
                        }
                        if (dyqkwj == "1")
                        {
                            xs += " and ksbh  in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='" + year + "' and  kskmdm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "') ";
                        }
                        xs = xs + " and (zzllm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or wgym='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or ywk1m='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or ywk2m='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "')";
                        xs += " and ksfsm<>'22' ";//黑名单
            			string kskm_yxsm = xs;
            			// The groups are the zs_dm_bmd rows whose bmddm appears in zs_sbm for this
            			// year and subject, ordered by bmddm. As with the college lookup, a listed
            			// group can get no rows from the filtered query.
            			DataTable zyhz = new Admissions5.Component.Comm().GetList("select bmddm,bmdmc from zs_dm_bmd where bmddm in(select distinct bmddm from zs_sbm where nd='"+year+"' and (zzllm='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"' or wgym='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"' or  ywk1m='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"' or ywk2m='"+dt_xmxx.Rows[a]["kskmdm"].ToString()+"') ) order by bmddm").Tables[0];
            			if(zyhz.Rows.Count>0)
            			{
            				for(b=0;b<zyhz.Rows.Count;b++)
            				{
            					xs=kskm_yxsm;
								// Only this group's bmddm filter is applied, because bmd is empty
								// in this branch and no session bmddm filter was added.
								xs=xs+" and bmddm='"+zyhz.Rows[b]["bmddm"].ToString()+"' order by ksbh";
								DataTable bjhz = new Admissions5.Component.Comm().GetList(xs).Tables[0];
								// The count check skips groups whose filtered query returns
								// nothing, so such groups produce no page.
								i=bjhz.Rows.Count;
								if (bjhz.Rows.Count > 0)
								{
									// The same 100-row page split as the college branch. Example:
									// 120 rows give y = 1 and k = 20.
									y = i / 100;
									k = i % 100;
									if (y == 0)
									{
										// The header cells match the college branch except for
										// (8,3), which holds the bmddm plus bmdmc of this group.
										PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
										PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
										PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
										PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");       
										PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");   
										PrintScript.Append("cWeb.SetCellString(4,3,0,'"+StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString())+"'); ");                              
										PrintScript.Append("cWeb.SetCellString(2,2,0,'"+StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString()+dt_xmxx.Rows[a]["kskmmc"])+"'); ");
                                        PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
										PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");    
										PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");        
										PrintScript.Append("cWeb.SetCellString(8,3,0,'"+StringToAlert(zyhz.Rows[b]["bmddm"].ToString()+zyhz.Rows[b]["bmdmc"])+"'); ");
                                            i = k / 25;//判断是否大于25
											j = k % 25;//求取余数
											if (i == 0)//当前不足25个人的处理
											{
												x=2;
												m=2;
												if (xm == "1")
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
												}
												else
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
												}
												// Row indexes start at 0 here because no full pages
												// came before this one.
												for(h=0;h<j;h++)
												{
													r=5;//此处标注表格的起始行数位置
													n=r+h;
													if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[h]["ksbh"]+" "+bjhz.Rows[h]["xm"])+"'); ");		
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[h]["ksbh"]+"'); ");
													}
												}
											}
											else
											{
                                                for (h = 0; h < i; h++)//求取能被25整除的所有 数据
												{
                                                    x = 2;//此处标注表格的起始列数的位置【以每一次循环为单位】
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													// Each full column takes 25 consecutive rows from
													// h*25, placed in cell rows 5-29.
													for(f=h*25;f<(h+1)*25;f++)
													{
														r=5;
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}
                                                if (j != 0)//判断不能被整除的有多少
												{
                                                    x = 2;
													// After the loop h equals i, which can be 1 to 3
													// here because k is below 100. The partial column
													// therefore lands in column 6, 10 or 14.
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													// This runs to the end of bjhz and covers the j rows
													// left after the full columns.
													for(f=h*25;f<bjhz.Rows.Count;f++)//从余下的行开始算起
													{
														r=5;
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}			
											}
											// One preview for a group that fits on a single page.
											PrintScript.Append("cWeb.PrintPreview(0,0);");
										}
									else
									{
										// Full pages for this group, each with four columns of 25
										// rows taken from p = f + g*100.
										for(g=0;g<y;g++)
										{
											PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
											PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
											PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");       
											PrintScript.Append("cWeb.SetCellString(4,3,0,'" + StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString()) + "'); ");                              
											PrintScript.Append("cWeb.SetCellString(2,2,0,'"+StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString()+dt_xmxx.Rows[a]["kskmmc"])+"'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");      
											PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");        
											PrintScript.Append("cWeb.SetCellString(8,3,0,'"+StringToAlert(zyhz.Rows[b]["bmddm"].ToString()+zyhz.Rows[b]["bmdmc"])+"'); ");
											for(h=0;h<4;h++)//垂直四次 每次输出了25条数据
											{
												x=2;
												m=x+4*h;
                                                if (xm == "1")
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
												}
												else
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
												}
                                                // f is the slot within the page (0-99), and p adds
                                                // g*100 to pick the actual row.
                                                for (f = h * 25; f < 25 * (h + 1); f++)
												{
													r=5;
													n=r+f%25;
													p=f+g*100;//数据行号
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[p]["ksbh"]+" "+bjhz.Rows[p]["xm"])+"'); ");		
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[p]["ksbh"]+"'); ");
													}
												}
											}
											PrintScript.Append("cWeb.PrintPreview(0,0);");
										}
                                        if (k != 0)//余下的
										{
											// The leftover page relies on g equalling y after the
											// page loop to locate its first row.
											PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
											PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
											PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");       
											PrintScript.Append("cWeb.SetCellString(4,3,0,'" + StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString()) + "'); ");                              
											PrintScript.Append("cWeb.SetCellString(2,2,0,'"+StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString()+dt_xmxx.Rows[a]["kskmmc"])+"'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");      
											PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");        
											PrintScript.Append("cWeb.SetCellString(8,3,0,'"+StringToAlert(zyhz.Rows[b]["bmddm"].ToString()+zyhz.Rows[b]["bmdmc"])+"'); ");
                                            i = k / 25;//余下的处理
											j = k % 25;
											// Example for k = 20: i = 0 and j = 20, so the
											// leftover rows fill column 2 only.
											if (i == 0)
											{
												x=2;
												m=2;
                                                if (xm == "1")//和以上的处理方式一样
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
												}
												else
												{
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
													PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
												}
												h=0;
												// f starts at g*100, the first row not yet printed,
												// and h counts cell rows from 5.
												f=g*100;
												while(h<j)
												{
													r=5;
													n=r+h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
													}
													h=h+1;
													f=f+1;
												}
											}
											else
											{
                                                for (h = 0; h < i; h++)
												{
													x=2;
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													f=g*100+h*25;
													// Column h of the leftover page covers the 25 rows
													// starting at g*100 + h*25.
													for(f=g*100+h*25;f<(h+1)*25+g*100;f++)
													{
														r=5;
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}
                                                if (j != 0)
												{
													x=2;
													m=x+4*h;
                                                    if (xm == "1")
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号及姓名'); ");
													}
													else
													{
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,''); ");
														PrintScript.Append("cWeb.SetCellString("+m+",4,0,'考生编号'); ");
													}
													f=g*100+h*25;
													// The last partial column runs from g*100 + i*25 to
													// the end of bjhz.
													for(f=g*100+h*25;f<bjhz.Rows.Count;f++)
													{
														r=5;
														n=r+f%25;
                                                        if (xm == "1")
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+StringToAlert(bjhz.Rows[f]["ksbh"]+" "+bjhz.Rows[f]["xm"])+"'); ");		
														}
														else
														{
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,''); ");
															PrintScript.Append("cWeb.SetCellString("+m+","+n+",0,'"+bjhz.Rows[f]["ksbh"]+"'); ");
														}
													}
												}						
											}
											// Closes the leftover page for this group.
											PrintScript.Append("cWeb.PrintPreview(0,0);");
										}
									}
								}
							}
						}
					}																		
                }
                else//以班级打印
                {
                    // Reached when neither yxsm nor bmd is empty. There are no sub-groups, so each
                    // subject yields one list, and its pages take their (8,3) label from xydm or
                    // bmddm.
                    for (a = 0; a < dt_xmxx.Rows.Count; a++)//考试科目的循环
                    {
                        xs = ywy;
                        if (bdyqkwj == "1")
                        {
                            xs += " and ksbh not in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='" + year + "' and kskmdm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "')";
                        }
                        if (dyqkwj == "1")
                        {
                            xs += " and ksbh  in(select distinct ksbh from zs_ss_cscj where cj in('-1','-2') and nd='" + year + "'and kskmdm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "') ";
                        }
                        xs = xs + " and (zzllm='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or wgym='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or ywk1m='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "' or ywk2m='" + dt_xmxx.Rows[a]["kskmdm"].ToString() + "')";
                        // order by is appended directly here because no group filter follows.
                        xs += " and ksfsm<>'22' order by ksbh";
                        DataTable bjhz = new Admissions5.Component.Comm().GetList(xs).Tables[0];//当前考试科目下符合条件的考生
                        i = bjhz.Rows.Count;
                        if (bjhz.Rows.Count > 0)
                        {
                            // Paging works as above, but the whole list for one subject is split.
                            // Example: 250 rows give two full pages and a 50-row page.
                            y = i / 100;
                            k = i % 100;
                            if (y == 0)
                            {
                                // The page header is written as in the other branches, apart from
                                // the (8,3) label below.
                                PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
                                PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(4,3,0,'" + StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString()) + "'); ");
                                PrintScript.Append("cWeb.SetCellString(2,2,0,'" + StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString() + dt_xmxx.Rows[a]["kskmmc"]) + "'); ");
                                PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");
                                // When both xydm and bmddm have a row, the bmddm label is written
                                // second and replaces the xydm one in (8,3). When neither has a
                                // row, (8,3) keeps whatever the template holds.
                                if (xydm.Rows.Count > 0)
                                {
                                    PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(8,3,0,'" + StringToAlert(xydm.Rows[0]["xsbh"].ToString() + xydm.Rows[0]["xsmc"]) + "'); ");
                                }
                                if (bmddm.Rows.Count > 0)
                                {
                                    PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(8,3,0,'" + StringToAlert(bmddm.Rows[0]["bmddm"].ToString() + bmddm.Rows[0]["bmdmc"]) + "'); ");
                                }
                                // i and j split a list of fewer than 100 rows into full 25-row
                                // columns and a remainder, as in the grouped branches.
                                i = k / 25;
                                j = k % 25;
                                if (i == 0)//班级人数不足25
                                {
                                    x = 2;
                                    m = 2;
                                    if (xm == "1")
                                    {
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                    }
                                    else
                                    {
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                    }
                                    // Rows 0 to j-1 go to cell rows 5 onward of column 2.
                                    for (h = 0; h < j; h++)
                                    {
                                        r = 5;
                                        n = r + h;
                                        if (xm == "1")
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[h]["ksbh"] + " " + bjhz.Rows[h]["xm"]) + "'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[h]["ksbh"] + "'); ");
                                        }
                                    }
                                }
                                else
                                {
                                    for (h = 0; h < i; h++)
                                    {
                                        x = 2;
                                        m = x + 4 * h;
                                        if (xm == "1")
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                        }
                                        // Full column h takes rows h*25 to h*25+24.
                                        for (f = h * 25; f < (h + 1) * 25; f++)
                                        {
                                            r = 5;
                                            n = r + f % 25;
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[f]["ksbh"] + " " + bjhz.Rows[f]["xm"]) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[f]["ksbh"] + "'); ");
                                            }
                                        }
                                    }
                                    // The partial column follows the full ones at m = 2 + 4*i.
                                    if (j != 0)
                                    {
                                        x = 2;
                                        m = x + 4 * h;
                                        if (xm == "1")
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                        }
                                        // f runs from i*25 to the end of the list.
                                        for (f = h * 25; f < bjhz.Rows.Count; f++)
                                        {
                                            r = 5;
                                            n = r + f % 25;
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[f]["ksbh"] + " " + bjhz.Rows[f]["xm"]) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[f]["ksbh"] + "'); ");
                                            }
                                        }
                                    }
                                }
                                // One preview when the whole subject fits on a single page.
                                PrintScript.Append("cWeb.PrintPreview(0,0);");
                            }
                            else
                            {
                                // Each full page uses p = f + g*100 to pick rows 0-99 of page g.
                                // Example: page g = 2 holds rows 200-299.
                                for (g = 0; g < y; g++)
                                {
                                    PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
                                    PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(4,3,0,'" + StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2,0,'" + StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString() + dt_xmxx.Rows[a]["kskmmc"]) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");
                                    // The label is written on every page, in the same
                                    // xydm-then-bmddm order.
                                    if (xydm.Rows.Count > 0)
                                    {
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,'" + StringToAlert(xydm.Rows[0]["xsbh"].ToString() + xydm.Rows[0]["xsmc"]) + "'); ");
                                    }
                                    if (bmddm.Rows.Count > 0)
                                    {
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,'" + StringToAlert(bmddm.Rows[0]["bmddm"].ToString() + bmddm.Rows[0]["bmdmc"]) + "'); ");
                                    }
                                    for (h = 0; h < 4; h++)
                                    {
                                        x = 2;
                                        m = x + 4 * h;
                                        if (xm == "1")
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                        }
                                        for (f = h * 25; f < 25 * (h + 1); f++)
                                        {
                                            r = 5;
                                            n = r + f % 25;
                                            p = f + g * 100;
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[p]["ksbh"] + " " + bjhz.Rows[p]["xm"]) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[p]["ksbh"] + "'); ");
                                            }
                                        }
                                    }
                                    PrintScript.Append("cWeb.PrintPreview(0,0);");
                                }
                                // g equals y after the page loop, so g*100 is the first leftover
                                // row. Example: 250 rows give y = 2, k = 50 and leftover rows
                                // 200-249.
                                if (k != 0)
                                {
                                    PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_ss.cll','');");
                                    PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(4,3,0,'" + StringToAlert(dt_dwxx.Rows[0]["dwmc"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2,0,'" + StringToAlert(dt_xmxx.Rows[a]["kskmdm"].ToString() + dt_xmxx.Rows[a]["kskmmc"]) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31,0,'" + StringToAlert(dt_dwxx.Rows[0]["tbr"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33,0,'" + System.DateTime.Now + "'); ");
                                    if (xydm.Rows.Count > 0)
                                    {
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,'" + StringToAlert(xydm.Rows[0]["xsbh"].ToString() + xydm.Rows[0]["xsmc"]) + "'); ");
                                    }
                                    if (bmddm.Rows.Count > 0)
                                    {
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,'" + StringToAlert(bmddm.Rows[0]["bmddm"].ToString() + bmddm.Rows[0]["bmdmc"]) + "'); ");
                                    }
                                    // Example for k = 50: i = 2 and j = 0, giving full columns 2
                                    // and 6 and no partial column.
                                    i = k / 25;
                                    j = k % 25;
                                    if (i == 0)
                                    {
                                        x = 2;
                                        m = 2;
                                        if (xm == "1")
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                        }
                                        h = 0;
                                        // f starts at the first leftover row while h counts cell
                                        // rows from 5. j is at most 24 here.
                                        f = g * 100;
                                        while (h < j)
                                        {
                                            r = 5;
                                            n = r + h;
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[f]["ksbh"] + " " + bjhz.Rows[f]["xm"]) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[f]["ksbh"] + "'); ");
                                            }
                                            h = h + 1;
                                            f = f + 1;
                                        }
                                    }
                                    else
                                    {
                                        for (h = 0; h < i; h++)
                                        {
                                            x = 2;
                                            m = x + 4 * h;
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                            }
                                            // g*100 + h*25 is a multiple of 25, so n = 5 + f % 25
                                            // runs from 5 to 29 in each column.
                                            f = g * 100 + h * 25;
                                            for (f = g * 100 + h * 25; f < (h + 1) * 25 + g * 100; f++)
                                            {
                                                r = 5;
                                                n = r + f % 25;
                                                if (xm == "1")
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[f]["ksbh"] + " " + bjhz.Rows[f]["xm"]) + "'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[f]["ksbh"] + "'); ");
                                                }
                                            }
                                        }
                                        // After the loop h equals i, which puts the partial column
                                        // right after the full ones.
                                        if (j != 0)
                                        {
                                            x = 2;
                                            m = x + 4 * h;
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                            }
                                            f = g * 100 + h * 25;
                                            // Covers the rows from g*100 + i*25 to the end of
                                            // bjhz.
                                            for (f = g * 100 + h * 25; f < bjhz.Rows.Count; f++)
                                            {
                                                r = 5;
                                                n = r + f % 25;
                                                if (xm == "1")
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + StringToAlert(bjhz.Rows[f]["ksbh"] + " " + bjhz.Rows[f]["xm"]) + "'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + ",0,'" + bjhz.Rows[f]["ksbh"] + "'); ");
                                                }
                                            }
                                        }
                                    }
                                    // Closes the leftover page for this subject.
                                    PrintScript.Append("cWeb.PrintPreview(0,0);");
                                }
                            }
                        }
                    }
                }                                                               
            }
        // Runs after all branches, even when there are no subjects. Only these six keys are
        // removed, and bdyqkwj and dyqkwj stay in session. A later request to this page needs the
        // removed keys set again, since Page_Load reads them with ToString at its start.
        Session.Remove("kskm");
		Session.Remove("xs");
		Session.Remove("yxsm");
		Session.Remove("xm");
		Session.Remove("bmd");
        Session.Remove("year");	
      }
   
            
       /// <summary>
       /// Prepares a value for the single-quoted arguments of the generated calls. It drops line
       /// breaks and single quotes, turns double quotes into spaces, then lets
       /// JavaScriptStringEncode escape the rest, such as backslashes. Example: O'Neil "A" becomes
       /// ONeil  A with a trailing space. A null value throws at the first Replace.
       /// </summary>
       public string StringToAlert(string value)//字符转义函数
       {
           string rstr = value.Replace("\n", "");
           rstr = rstr.Replace("\r", "");
           // Double quotes are turned into spaces rather than dropped, so the text on either side
           // stays apart.
           rstr = rstr.Replace('"', ' ');
           rstr = rstr.Replace("'", "");
           return System.Web.HttpUtility.JavaScriptStringEncode(rstr);
       }

        #region Web Form Designer generated code
        /// <summary>
        /// Attaches Page_Load to the Load event before base.OnInit runs, so the handler is in place
        /// for this request's Load stage.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

		/// <summary>
		/// Holds every client call that Page_Load appends, in order. It starts with one Login call,
		/// then each page adds an OpenFile, its header and data cell writes, and a PrintPreview.
		/// Each request gets a new page instance and so a new, empty builder, and this class never
		/// writes the builder to the response itself.
		/// </summary>
		protected System.Text.StringBuilder PrintScript = new StringBuilder();
    }
}
