/*
 * Builds a print job for the admitted master's candidates of one department, or of all
 * departments, for a year taken from the session. The year and the department are sent to a stored
 * procedure. The result then drives a sequence of calls on a client-side cWeb object held in
 * Script: log in, open the template, add sheets at 21 candidates each, fill one line per
 * candidate, then set print options and open a preview. Several selection keys are removed from
 * the session at the end.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using System.Text;
namespace Web.Admissions
{
	public class dylqscb_print_ss : System.Web.UI.Page
	{
		/// <summary>
		/// Procedure result. Only Tables[0] is read, one row per candidate.
		/// </summary>
		protected System.Data.DataSet Results;
		protected System.Text.StringBuilder Script=new StringBuilder();
     
		private void Page_Load(object sender, System.EventArgs e)
		{
		    
			

			string yxsh,yxmc;
			int tno;
			// sno is the base for the field offsets and hno the current candidate's line, starting
			// at 5. Both reset on each new sheet.
			int sno=2;
			int hno=5;
			int no=0;

			Script.Append("  cWeb.Login( '东软通用报表系统',"+"''"+",'SERIAL_PLACEHOLDER_1','SERIAL_PLACEHOLDER_2');");


			int nt1,lno,rno;
			String nd;
			
			
            // Year and department come from the session; the department is cleared after each
            // print, so a reload prints nothing. The year is also passed to the procedure.
            if(Session["yxsh"]==null)
                return;
            nd=Session["nd"].ToString();
			yxsh=Session["yxsh"].ToString();
			yxmc=Session["yxmc"].ToString();
		
			
			SqlParameter[] parameters = {
													new SqlParameter("@nd", SqlDbType.VarChar),
													new SqlParameter("@yxsh", SqlDbType.VarChar)
            };


			// The year goes to the procedure as @nd and also starts each sheet title.
			parameters[0].Value=  nd;


			// An empty department code sends '%' and selects the all-departments title below.
			if(yxsh=="")    
				parameters[1].Value=  "%";
			else
				parameters[1].Value= yxsh;

			Results=new Comm().ExecuteStored("p_ss_dylqscb_proc" ,parameters);
			
			
	
			//---------------------打开文件--------------------//
			Script.Append("cWeb.OpenFile('../celltemplate/nlqksshb_ss.cll','');");


          
			
			// Sheets hold 21 candidates. With 22 rows, nt1=1 and rno=1, so InsertSheet(1,1) plus
			// CopySheet(1,0) give two sheets. With 21 rows, nt1 becomes 0, InsertSheet(1,0) is
			// still issued, and no copy follows, leaving one sheet.
			nt1 = (Results.Tables[0].Rows.Count)/21;
			rno = (Results.Tables[0].Rows.Count)%21;//最后一张的行数 
			if(rno>0)
			{
				if(nt1>0)
					Script.Append("cWeb.InsertSheet(1,"+nt1+");");
				for(int rt=1;rt<(Results.Tables[0].Rows.Count)/21+1;rt++)
					Script.Append("cWeb.CopySheet("+rt+",0);");
			}
			else
			{
				if(nt1>0)
				{
					nt1=nt1-1;
					Script.Append("cWeb.InsertSheet(1,"+nt1+");");
				}
			
				for(int rt=1;rt<(Results.Tables[0].Rows.Count)/21;rt++)
					Script.Append("cWeb.CopySheet("+rt+",0);");
			}

			if(Results.Tables[0].Rows.Count>0)
			{
				
				for(tno=0;tno<Results.Tables[0].Rows.Count;tno++)
				{
                    
					// Rows 0–20 go to sheet 0, rows 21–41 to sheet 1, and so on, matching the
					// sheets created above.
					lno=tno/21;
					Script.Append("cWeb.SetCurSheet("+lno+");");
					
					// The title and offset reset happen only for the first candidate on each
					// sheet.
					if(tno%21==0)
					{
						if(yxsh=="")
						{
							Script.Append("cWeb.SetCellString(2,2,"+lno+",'"+HttpUtility.JavaScriptStringEncode(nd)+"'+'各院系招收攻读硕士学位研究生拟录取考生审核'); ");
						}
						else
						{
							Script.Append("cWeb.SetCellString(2,2,"+lno+",'"+HttpUtility.JavaScriptStringEncode(nd)+"'+'"+HttpUtility.JavaScriptStringEncode(yxmc)+"'+'招收攻读硕士学位研究生拟录取考生审核'); ");
						}
						sno=2;hno=5;no=0;

					}
					
					

					//准考证号//
					Script.Append("cWeb.SetCellString("+sno+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ksbh"].ToString())+"'); ");
					//姓名//
					no=sno+1;
					// Field values are JavaScript-encoded because they are placed inside
					// single-quoted literals. Name and contact are trimmed; the other fields are
					// written as stored.
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["xm"].ToString().Trim())+"'); ");
					//考生联系方式//
					no=sno+2;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["kslxfs"].ToString().Trim())+"'); ");					//学历//
					no=sno+3;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["xl"].ToString())+"'); ");
					//毕业院校//
					no=sno+4;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["byny"].ToString())+"'); ");
					//考生来源//
					no=sno+5;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ksly"].ToString())+"'); ");
					//报名方式//
					no=sno+6;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ksfs"].ToString())+"'); ");
					//类别//
					no=sno+7;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["lqlb"].ToString())+"'); ");
					//院部（学院）//
					no=sno+8;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["yxmc"].ToString())+"'); ");
					//专业//
					no=sno+9;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["zymc"].ToString())+"'); ");
					//统计表//
					if(Results.Tables[0].Rows[tno]["tjb"].ToString()== "1")
					{
						// A flag of "1" puts a box mark at offsets 10–13. Any other value writes
						// nothing there.
						no=sno+10;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					if(Results.Tables[0].Rows[tno]["xy"].ToString()== "1")
					{
						no=sno+11;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					if(Results.Tables[0].Rows[tno]["xsqkb"].ToString()== "1")
					{
						no=sno+12;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					if(Results.Tables[0].Rows[tno]["da"].ToString() == "1")
					{
						no=sno+13;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					// Moves to the next line. After 21 candidates, the reset above takes over on
					// the next sheet.
					hno+=1;
				}
				
				
				// Print setup and preview come once, after all cells are written, and only when
				// rows were returned.
				Script.Append("cWeb.PrintSetSheetOpt(3);");
				Script.Append("cWeb.PrintPreview(0,0);");

			}

			// Besides the department keys, three more selection keys are cleared. "nd" stays in
			// the session.
			Session.Remove("yxsh");
			Session.Remove("yxmc");
			Session.Remove("ksbhxm");
			Session.Remove("zydm");
			Session.Remove("ksfs");

			
		}
       
		/// <summary>
		/// Drops line breaks and single quotes and turns double quotes into spaces, so a'b"c
		/// followed by a newline returns ab c.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str = value.Replace("\n", "");
			str = str.Replace("\r", "");
			str = str.Replace('"',' ');
			str = str.Replace("'", "");
			return str;
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Page_Load is attached to Load before the base init runs.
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
