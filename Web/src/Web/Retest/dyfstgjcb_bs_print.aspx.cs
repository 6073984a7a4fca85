/*
 * Turns the print query saved in session into client script that fills one copy of a sheet
 * template per examinee and previews it for printing. Rows are handled in batches of 250: each
 * batch opens the template, makes 250 sheets, fills one sheet per row and previews it. The
 * remainder goes into a last workbook sized to fit. The script text builds up in scriptBuilder,
 * and every database value passes through JsString before it is placed in a quoted JavaScript
 * string.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
    using Admissions5.SystemFramework;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Text;
    using Component = Admissions5.Component;

	public class dyfstgjcb_bs_print : System.Web.UI.Page
	{
		
		protected System.Data.DataTable resultTable;
		protected System.Text.StringBuilder scriptBuilder=new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without both the query and the year in session no script is built.
			if(Session["sqldyfstgjcb_bs"]==null||Session["nd"]==null) return;


			 
			scriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_USER_ID','YOUR_LICENSE_KEY');");

			string sqlStr="";
			int i,j,cou,yuzj,excu,inde;
			string nd;
			sqlStr=Session["sqldyfstgjcb_bs"].ToString();
			nd=Session["nd"].ToString();

			DataTable dtview=new Component.Comm().GetList(sqlStr).Tables[0];
			DataTable dtzsnd=new Component.Comm().GetList("select zsnd,right('"+nd.Replace("'","''")+"',2) as nd,dwdm from zs_dwxx").Tables[0];

			if(dtview.Rows.Count>0)
			{
				// For 620 rows, cou is 2 and yuzj is 120, so rows 0 to 499 fill two full workbooks
				// and rows 500 to 619 fill a third one of 120 sheets.
				cou=dtview.Rows.Count/250;
				yuzj=dtview.Rows.Count%250;
				if(cou>0)
				{
					for(i = 0; i < cou*250; i++)
					{
						if(i%250==0)
						{
							scriptBuilder.Append("cWeb.OpenFile('../celltemplate/dyfstgjcb_bs.cll','');");
							inde=249;
							// Together with CopySheet(j,0) for j from 1 to 249, this gives the 250
							// sheets that one batch fills.
							scriptBuilder.Append("cWeb.InsertSheet(1,"+inde+");");
							for(j = 1; j < 250; j++)
							{
								scriptBuilder.Append("cWeb.CopySheet("+j+",0);");
							}
						}
						// The sheet index is the row's position within its batch, e.g. row 263
						// goes on sheet 13.
						excu=i%250;
						scriptBuilder.Append("cWeb.SetCurSheet("+excu+");");

						scriptBuilder.Append("cWeb.SetCellString(16,6,"+excu+",'"+JsString(dtview.Rows[i]["ksbh"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(6,6,"+excu+",'"+JsString(dtview.Rows[i]["yxmc"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(4,7,"+excu+",'"+JsString(dtview.Rows[i]["xm"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(10,7,"+excu+",'"+JsString(dtview.Rows[i]["xb"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(13,7,"+excu+",'"+JsString(dtview.Rows[i]["csrq"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(10,8,"+excu+",'"+JsString(dtview.Rows[i]["hf"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(13,8,"+excu+",'"+JsString(dtview.Rows[i]["jg"].ToString().Trim())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(4,8,"+excu+",'"+JsString(dtview.Rows[i]["mz"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(4,9,"+excu+",'"+JsString(dtview.Rows[i]["zymc"].ToString())+"'); ");

						scriptBuilder.Append("cWeb.SetCellString(2,2,"+excu+",'"+JsString(Tools.IsNull(Session["dyfstgjcb_sm_bs"],"").ToString())+"'); ");
						if(dtzsnd.Rows.Count>0)
							scriptBuilder.Append("cWeb.SetCellString(2,4,"+excu+",'"+JsString(dtzsnd.Rows[0]["zsnd"].ToString())+"年样本学院博士复试体格检查表'); ");

						// After the 250th row of a batch, the filled workbook is previewed before
						// the next OpenFile starts another.
						if((i+1)%250==0)
						{
							scriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
							scriptBuilder.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				if(yuzj>0)
				{
					scriptBuilder.Append("cWeb.OpenFile('../celltemplate/dyfstgjcb_bs.cll','');");
					// The last workbook gets only yuzj sheets, and its rows use i%250, which runs
					// from 0 to yuzj-1.
					inde=yuzj-1;
					scriptBuilder.Append("cWeb.InsertSheet(1,"+inde+");");
					for(j = 1; j < yuzj; j++)
					{
						scriptBuilder.Append("cWeb.CopySheet("+j+",0);");
					}
					for(i = cou*250; i < dtview.Rows.Count; i++)
					{
						excu=i%250;
						scriptBuilder.Append("cWeb.SetCurSheet("+excu+");");

						scriptBuilder.Append("cWeb.SetCellString(16,6,"+excu+",'"+JsString(dtview.Rows[i]["ksbh"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(6,6,"+excu+",'"+JsString(dtview.Rows[i]["yxmc"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(4,7,"+excu+",'"+JsString(dtview.Rows[i]["xm"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(10,7,"+excu+",'"+JsString(dtview.Rows[i]["xb"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(13,7,"+excu+",'"+JsString(dtview.Rows[i]["csrq"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(10,8,"+excu+",'"+JsString(dtview.Rows[i]["hf"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(13,8,"+excu+",'"+JsString(dtview.Rows[i]["jg"].ToString().Trim())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(4,8,"+excu+",'"+JsString(dtview.Rows[i]["mz"].ToString())+"'); ");
						scriptBuilder.Append("cWeb.SetCellString(4,9,"+excu+",'"+JsString(dtview.Rows[i]["zymc"].ToString())+"'); ");

						scriptBuilder.Append("cWeb.SetCellString(2,2,"+excu+",'"+JsString(Tools.IsNull(Session["dyfstgjcb_sm_bs"],"").ToString())+"'); ");
						if(dtzsnd.Rows.Count>0)
							scriptBuilder.Append("cWeb.SetCellString(2,4,"+excu+",'"+JsString(dtzsnd.Rows[0]["zsnd"].ToString())+"年样本学院博士复试体格检查表'); ");
					}
					scriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
					scriptBuilder.Append("cWeb.PrintPreview(0,0);");
				}

			}
			// Once the year is removed, reloading this page without a new print request stops at
			// the check at the top.
			Session.Remove("sqldyfstgjcb");	//释放	
			Session.Remove("dyfstgjcb_sm_bs");	//释放	
			Session.Remove("nd");	//释放	
		}


		/// <summary>
		/// Removes line breaks and single quotes and turns double quotes into spaces.
		/// </summary>
		public string StringToAlert(string value)
		{
			string newStr=value.Replace("\n","");
			newStr=newStr.Replace("\r","");
			newStr=newStr.Replace('"',' ');
			newStr=newStr.Replace("'","");
			return newStr;
		}

		private static string JsString(string value)
		{
			if(value==null) return "";
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<0x20||c=='\u2028'||c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码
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
