/*
 * Builds, on page load, a client-side script that fills an admission letter template with one
 * sheet per student returned by a SQL query held in session. Page_Load runs that query and a
 * unit-info query through Comm, then appends calls on a cWeb object to stmp. Students go in
 * batches of 250: each full batch reopens the template, sets up its sheets, fills them and ends
 * with a print preview, and a final partial batch does the same for the remainder. The session key
 * is removed afterwards, so each query is printed once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Text;
using Admissions5.Component;


namespace Web.Admissions
{
	public class dylqtzs_ss_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
	
		/// <summary>
		/// Script text for the client, reachable from the page markup because it is protected; it
		/// stays empty when no query is in session.
		/// </summary>
		protected StringBuilder stmp=new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			string strSql;
			// A later load after the key has been removed also ends here, so it emits no script.
			if(Session["lqtzrs"]==null)
				return;
			strSql=Session["lqtzrs"].ToString();

			// The login call always comes first in the script, ahead of any template being opened.
			stmp.Append("  cWeb.Login( '东软通用报表系统','','<serial-1>','<serial-2>');");

			Comm comm=new Comm();
			DataTable dt = comm.GetList(strSql).Tables[0];

			// Unit details; only the first row's dwmc is used below, so this table must have at
			// least one row.
			DataTable dwdt = comm.GetList("select dwmc,zsnd,dwdm,yzbm,dwdz from zs_dwxx").Tables[0];

			if(dt.Rows.Count>0)
			{
				int LoopCount;
				int	 intCount;
				int divNum;int divNumY;

				int KSNum;
				

				
				// Example: 620 rows give divNum 2 and divNumY 120, so rows 0 to 499 fill two full
				// batches and rows 500 to 619 fill the remainder.
				divNum=dt.Rows.Count/250;		//设置每页显示为250个，并求余数
				divNumY=dt.Rows.Count%250;

				if(divNum>0)					//定义了多页
				{
					for(LoopCount=0;LoopCount<divNum*250;LoopCount++)
					{
						// At LoopCount 0, 250, 500 and so on the template is reopened, so each
						// batch is built in a fresh file.
						if(LoopCount%250==0)			//填充一次行数据
						{
							stmp.Append("cWeb.OpenFile('../celltemplate/lqtzd_ss.cll','');");

							// The batch needs sheet indexes 0 to 249, so InsertSheet gets 249 and
							// CopySheet is called with each index from 1 to 249 and 0.
							KSNum=249;			//取定页数据
							stmp.Append("cWeb.InsertSheet(1,"+KSNum+");");
							for(intCount=1;intCount<250;intCount++)
								stmp.Append("cWeb.CopySheet("+intCount+",0);");
						}

						// Position inside the batch selects the sheet; for example row 263 goes to
						// sheet 13.
						KSNum=LoopCount%250;
				

						stmp.Append("cWeb.SetCurSheet("+KSNum+");");

						//通知信
						stmp.Append("cWeb.SetCellString(4,3,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["ksbh"].ToString())+"');");
						// Each database value is passed through JavaScriptStringEncode before it
						// is placed between single quotes, so quotes in the data cannot end the
						// script literal.
						stmp.Append("cWeb.SetCellString(7,3,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xm"].ToString())+"');");
						stmp.Append("cWeb.SetCellString(9,3,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xb"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(10,20,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xh"].ToString())+"'); ");
						// The school name goes through StringToAlert before it is encoded.
						stmp.Append("cWeb.SetCellString(4,4,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(dt.Rows[LoopCount]["yxmc"].ToString()))+"'); ");
						stmp.Append("cWeb.SetCellString(7,4,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["zymc"].ToString())+"'); ");
						// The emitted '  ' + puts two spaces ahead of the trimmed value.
						stmp.Append("cWeb.SetCellString(2,6,"+KSNum+",'  '+'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xxgzdw"].ToString().Trim())+"'); ");
						stmp.Append("cWeb.SetCellString(9,6,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["ksbh"].ToString())+"'); ");

						//录取校准单
						stmp.Append("cWeb.SetCellString(4,7,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xm"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(2,8,"+KSNum+",'  '+'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["zymc"].ToString().Trim())+"'); ");
						stmp.Append("cWeb.SetCellString(5,20,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xm"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(5,22,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(dt.Rows[LoopCount]["yxmc"].ToString()))+"'); ");
						stmp.Append("cWeb.SetCellString(5,23,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["zymc"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(6,25,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["lqlb"].ToString())+"'); ");
						//第一学年奖学金
						if (dt.Rows[LoopCount]["lqlbm"].ToString()=="24"&&dt.Rows[LoopCount]["jxjlb"].ToString()!="05")
						{
							// This cell is written only when lqlbm is "24" and jxjlb is not "05";
							// otherwise the template's own content stays.
							stmp.Append("cWeb.SetCellString(5,26,"+KSNum+",'奖学金等级(第一学年)：'+'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["jxj"].ToString())+"'); ");
						}
						// The same unit name goes on every sheet.
						stmp.Append("cWeb.SetCellString(8,30,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dwdt.Rows[0]["dwmc"].ToString())+"'); ");
						// The date comes from the server clock while the script is built, not at
						// print time.
						stmp.Append("cWeb.SetCellString(8,31,"+KSNum+",'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");						

						// After the 250th row of a batch (LoopCount 249, 499 and so on), print
						// options and a preview close that batch before the next file is opened.
						if((LoopCount+1)%250==0)
						{
							stmp.Append("cWeb.PrintSetSheetOpt(3);");
							stmp.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}

				if(divNumY>0)		//填充余下行数
				{
					stmp.Append("cWeb.OpenFile('../celltemplate/lqtzd_ss.cll','');");

					// Example: a remainder of 120 gives InsertSheet(1,119) and copies for indexes
					// 1 to 119.
					KSNum=divNumY-1;
					stmp.Append("cWeb.InsertSheet(1,"+KSNum+");");
					for(intCount=1;intCount<divNumY;intCount++)
						stmp.Append("cWeb.CopySheet("+intCount+",0);");
					// This continues where the full batches stopped. Because that start is a
					// multiple of 250, the remainder rows map to sheets 0 to divNumY-1.
					for(LoopCount= divNum*250;LoopCount<dt.Rows.Count;LoopCount++)
					{
						KSNum=LoopCount%(250);

						stmp.Append("cWeb.SetCurSheet("+KSNum+");");

						stmp.Append("cWeb.SetCellString(4,3,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["ksbh"].ToString())+"');");
						stmp.Append("cWeb.SetCellString(7,3,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xm"].ToString())+"');");
						stmp.Append("cWeb.SetCellString(9,3,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xb"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(10,20,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xh"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(4,4,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(dt.Rows[LoopCount]["yxmc"].ToString()))+"'); ");
						stmp.Append("cWeb.SetCellString(7,4,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["zymc"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(2,6,"+KSNum+",'  '+'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xxgzdw"].ToString().Trim())+"'); ");
						stmp.Append("cWeb.SetCellString(9,6,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["ksbh"].ToString())+"'); ");

						//录取校准单
						stmp.Append("cWeb.SetCellString(4,7,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xm"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(2,8,"+KSNum+",'  '+'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["zymc"].ToString().Trim())+"'); ");
						stmp.Append("cWeb.SetCellString(5,20,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["xm"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(5,22,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(dt.Rows[LoopCount]["yxmc"].ToString()))+"'); ");
						stmp.Append("cWeb.SetCellString(5,23,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["zymc"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(6,25,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["lqlb"].ToString())+"'); ");
						//第一学年奖学金
						if (dt.Rows[LoopCount]["lqlbm"].ToString()=="24"&&dt.Rows[LoopCount]["jxjlb"].ToString()!="05")
						{
							stmp.Append("cWeb.SetCellString(5,26,"+KSNum+",'奖学金等级(第一学年)：'+'"+HttpUtility.JavaScriptStringEncode(dt.Rows[LoopCount]["jxj"].ToString())+"'); ");
						}
						stmp.Append("cWeb.SetCellString(8,30,"+KSNum+",'"+HttpUtility.JavaScriptStringEncode(dwdt.Rows[0]["dwmc"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(8,31,"+KSNum+",'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");						
					}				
					// The remainder gets a single preview after all of its rows are filled.
					stmp.Append("cWeb.PrintSetSheetOpt(3);");
					stmp.Append("cWeb.PrintPreview(0,0);");
				}
			}			
			// Only reached when a query was present, since the early return skips it.
			Session.Remove("lqtzrs");			
		}
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs.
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
