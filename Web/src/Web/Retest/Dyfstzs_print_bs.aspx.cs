/*
 * Builds a client-side script that fills and previews batches of printable notice sheets.
 * Page_Load selects candidate rows either by filter values kept in session or by an explicit id
 * list in session, and reads one settings row. For each candidate it appends calls on cWeb that
 * write the row's values into cells of its own sheet in a template workbook. Rows are grouped 250
 * to a workbook, and each workbook ends with a print preview call. SqlText escapes values placed
 * in SQL literals, JsText escapes values placed in single-quoted script strings, and all output
 * collects in Script.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Text;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.SystemFramework;
	using Admissions5.Component;
	
	public class Dyfstzs_print_bs : System.Web.UI.Page
	{
		protected DataTable ResultTable;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The login call is appended first, so it comes before any template is opened.
			Script.Append("  cWeb.Login( '示例报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
			string sqlstr="";
			// A flag of "1" builds a filtered query from the session values; any other value
			// prints only the ids held in Dyfstzs_sID.
			if(Session["Dyfstzs_Check"].ToString()=="1")
			{
				sqlstr += "select a.ksbh,a.xm,a.xlm,a.bkyxsm,a.bkzydm,left(a.xwm,1) as xwm,";
				sqlstr += "zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),a.kslym,";
				// px1, the last five characters of ksbh, is the final sort key.
				sqlstr += "right(a.ksbh,5) px1,a.ksfsm,a.zxjh";
				sqlstr += " from zs_bbk a where fsbj='1'";
				// Each filter is added only when its session value is non-empty, and SqlText
				// doubles any quotes before the value goes inside the literal.
				if(Tools.IsNull(Session["Dyfstzs_yx"],"").ToString()!="")sqlstr = sqlstr + " and a.bkyxsm='"+ SqlText(Tools.IsNull(Session["Dyfstzs_yx"],"").ToString())+ "'";
				if(Tools.IsNull(Session["Dyfstzs_zy"],"").ToString()!="")sqlstr = sqlstr + " and a.bkzydm='"+ SqlText(Tools.IsNull(Session["Dyfstzs_zy"],"").ToString())+ "'";
				if(Tools.IsNull(Session["Dyfstzs_ksfs"],"").ToString()!="")sqlstr = sqlstr + " and a.ksfsm='"+ SqlText(Session["Dyfstzs_ksfs"].ToString())+ "'";
				// A single value matches either an exact ksbh or any xm that contains it.
				if(Tools.IsNull(Session["Dyfstzs_ksbh"],"").ToString()!="")sqlstr = sqlstr + " and (a.ksbh='"+ SqlText(Tools.IsNull(Session["Dyfstzs_ksbh"],"").ToString()) + "' or a.xm like'%" + SqlText(Tools.IsNull(Session["Dyfstzs_ksbh"],"").ToString()) + "%')";
				sqlstr += "  order by a.bkyxsm,a.ksfsm,a.bkzydm,px1";
			}
			else
			{
				// The list must hold at least one id, because Substring removes the trailing
				// comma. For example, {"A1","B2"} becomes 'A1','B2'.
				string[] ids = (string[])Session["Dyfstzs_sID"];
				string idss = "";
				for(int i=0;i<ids.Length;i++)
					idss=idss+"'"+SqlText(ids[i].ToString())+"',";
				idss=idss.Substring(0,idss.Length-1);
				sqlstr += "select a.ksbh,a.xm,a.xlm,a.bkyxsm,a.bkzydm,left(a.xwm,1) as xwm,";
				sqlstr += "zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),a.kslym,a.ksfsm";
				sqlstr = sqlstr + " from zs_bbk a where a.ksbh in(" + idss + ")";
			}
			DataTable zs1 = new Comm().GetList(sqlstr).Tables[0];
			// Only the first row of this table is used below; if the table is empty, those four
			// cells are not written.
			DataTable zs2 = new Comm().GetList("select * from zs_bs_fstzsbz").Tables[0];
			if(zs1.Rows.Count>0)
			{
				// m counts full workbooks and n the rows left over. With 600 rows, m=2 and n=100,
				// so rows 0 to 499 fill two full workbooks and rows 500 to 599 fill a third.
				int m=zs1.Rows.Count/250;
				int n=zs1.Rows.Count%250;
				if(m>0)
				{
					for(int j=0;j<m*250;j++)
					{
						if(j%250==0)
						{
							// At the start of each block of 250, the template is reopened,
							// InsertSheet is called with 249, and CopySheet is called for each
							// index from 1 to 249 with 0 as the second argument.
							Script.Append("cWeb.OpenFile('../celltemplate/fstzs_bs.cll','');");
							int sheetc=249;
							Script.Append("cWeb.InsertSheet(1," + sheetc + ");");
							for(int k=1;k<250;k++)
								Script.Append("cWeb.CopySheet(" + k + ",0);");
						}		
						// The sheet index restarts at 0 for every block, so row 250 goes on sheet
						// 0 of the second workbook.
						int curindex=j%250;
						Script.Append("cWeb.SetCurSheet(" + curindex + ");");
						// Every SetCellString call passes curindex as its third argument, which
						// keeps each value on the current row's sheet; zsnd is queried again for
						// each row.
						Script.Append("cWeb.SetCellString(2,2," + curindex + ",'" + JsText(new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString())+ "年招收博士研究生复试通知书存根'); ");
						Script.Append("cWeb.SetCellString(2,3," + curindex + ",'"+ JsText(zs1.Rows[j]["bkyxsm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(6,3," + curindex + ",'"+ JsText(zs1.Rows[j]["zymc"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(15,3," + curindex + ",'"+ JsText(zs1.Rows[j]["ksbh"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(20,3," + curindex + ",'"+ JsText(zs1.Rows[j]["xm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(2,5," + curindex + ",'"+ JsText(new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString())+ "年招收博士研究生复试通知书'); ");
						Script.Append("cWeb.SetCellString(18,7," + curindex + ",'"+ JsText(zs1.Rows[j]["ksbh"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(2,8," + curindex + ",'"+ JsText(zs1.Rows[j]["xm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(8,7," + curindex + ",'"+ JsText(zs1.Rows[j]["bkyxsm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(13,7," + curindex + ",'"+ JsText(zs1.Rows[j]["zymc"].ToString())+ "'); ");
						if(zs2.Rows.Count>0)
						{
							Script.Append("cWeb.SetCellString(7,13," + curindex + ",'"+ JsText(zs2.Rows[0]["fssj"].ToString())+ "'); ");
							Script.Append("cWeb.SetCellString(7,14," + curindex + ",'"+ JsText(zs2.Rows[0]["fsdd"].ToString())+ "'); ");
							Script.Append("cWeb.SetCellString(7,15," + curindex + ",'"+ JsText(zs2.Rows[0]["bz"].ToString())+ "'); ");
							Script.Append("cWeb.SetCellString(2,20," + curindex + ",'"+ JsText(StringToAlert(zs2.Rows[0]["zysx"].ToString()))+ "'); ");
						}

						// The reminder goes only to rows where xlm is "3" and the first character
						// of xwm is "4". All other rows get empty strings in the same two cells.
						if(zs1.Rows[j]["xlm"].ToString()=="3" && zs1.Rows[j]["xwm"].ToString()=="4")
						{
							Script.Append("cWeb.SetCellString(2,16," + curindex + ",'提醒'); ");
							Script.Append("cWeb.SetCellString(7,16," + curindex + ",'您需参加同等学力加试，具体安排请见院系复试通知！'); ");							
						}
						else
						{
							Script.Append("cWeb.SetCellString(2,16," + curindex + ",''); ");
							Script.Append("cWeb.SetCellString(7,16," + curindex + ",''); ");
						}
				
						// The preview is appended after the 250th row of each block, at j=249 and
						// j=499 in the 600-row example.
						if((j+1)%250==0)
						{
							Script.Append("cWeb.PrintSetSheetOpt(3);");
							Script.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				// The last workbook gets only n-1 inserted sheets. In the example, rows 500 to 599
				// use sheets 0 to 99.
				if(n>0)
				{
					Script.Append("cWeb.OpenFile('../celltemplate/fstzs_bs.cll','');");
					int sheetc=n-1;
					Script.Append("cWeb.InsertSheet(1," + sheetc + ");");
					for(int k=1;k<n;k++)
						Script.Append("cWeb.CopySheet(" + k + ",0);");
					for(int j=m*250;j<zs1.Rows.Count;j++)
					{
						int curindex=j%250;
						Script.Append("cWeb.SetCurSheet(" + curindex + ");");
						Script.Append("cWeb.SetCellString(2,2," + curindex + ",'" + JsText(new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString())+ "年招收博士研究生复试通知书存根'); ");
						Script.Append("cWeb.SetCellString(2,3," + curindex + ",'"+ JsText(zs1.Rows[j]["bkyxsm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(6,3," + curindex + ",'"+ JsText(zs1.Rows[j]["zymc"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(15,3," + curindex + ",'"+ JsText(zs1.Rows[j]["ksbh"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(20,3," + curindex + ",'"+ JsText(zs1.Rows[j]["xm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(2,5," + curindex + ",'"+ JsText(new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString())+ "年招收博士研究生复试通知书'); ");
						Script.Append("cWeb.SetCellString(18,7," + curindex + ",'"+ JsText(zs1.Rows[j]["ksbh"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(2,8," + curindex + ",'"+ JsText(zs1.Rows[j]["xm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(8,7," + curindex + ",'"+ JsText(zs1.Rows[j]["bkyxsm"].ToString())+ "'); ");
						Script.Append("cWeb.SetCellString(13,7," + curindex + ",'"+ JsText(zs1.Rows[j]["zymc"].ToString())+ "'); ");
						if(zs2.Rows.Count>0)
						{
							Script.Append("cWeb.SetCellString(7,13," + curindex + ",'"+ JsText(zs2.Rows[0]["fssj"].ToString())+ "'); ");
							Script.Append("cWeb.SetCellString(7,14," + curindex + ",'"+ JsText(zs2.Rows[0]["fsdd"].ToString())+ "'); ");
							Script.Append("cWeb.SetCellString(7,15," + curindex + ",'"+ JsText(zs2.Rows[0]["bz"].ToString())+ "'); ");
							Script.Append("cWeb.SetCellString(2,20," + curindex + ",'"+ JsText(StringToAlert(zs2.Rows[0]["zysx"].ToString()))+ "'); ");
						}

						if(zs1.Rows[j]["xlm"].ToString()=="3" && zs1.Rows[j]["xwm"].ToString()=="4")
						{
							Script.Append("cWeb.SetCellString(2,16," + curindex + ",'提醒'); ");
							Script.Append("cWeb.SetCellString(7,16," + curindex + ",'您需参加同等学力加试，具体安排请见院系复试通知！'); ");							
						}
						else
						{
							Script.Append("cWeb.SetCellString(2,16," + curindex + ",''); ");
							Script.Append("cWeb.SetCellString(7,16," + curindex + ",''); ");
						}
					}
					
					// The remainder workbook is always short of 250 rows, so its preview is
					// appended once after its loop.
					Script.Append("cWeb.PrintSetSheetOpt(3);");
					Script.Append("cWeb.PrintPreview(0,0);");
				}
			}
			// These filter keys are cleared once the script has been built.
			Session.Remove("Dyfstzs_yx");
			Session.Remove("Dyfstzs_zy");
			Session.Remove("Dyfstzs_ksbh");
			Session.Remove("Dyfstzs_mys");
		}
		/// <summary>
		/// Removes line breaks and single quotes and turns double quotes into spaces, so
		/// "a\"b'c\r\n" becomes "a bc". JsText is still applied to the result.
		/// </summary>
		public string StringToAlert(string value)
		{
			string myValue=value.Replace("\n","");
			myValue=myValue.Replace("\r","");
			myValue=myValue.Replace('"',' ');
			myValue=myValue.Replace("'","");
			return myValue;
		}
		/// <summary>
		/// Returns "" for null; otherwise it doubles each single quote, so O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)return "";
			return value.Replace("'","''");
		}
		private static string JsText(string value)
		{
			if(value==null)return "";
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<' '||c=='\u2028'||c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load to Load before the base class raises Init.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
		/// Page_Load fills this builder in call order, so the login call, each workbook's setup,
		/// cell writes and preview appear in that sequence.
		/// </summary>
		protected StringBuilder Script = new StringBuilder();
	}
}
