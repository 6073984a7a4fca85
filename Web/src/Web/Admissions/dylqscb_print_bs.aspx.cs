/*
 * Loads the admitted doctoral candidates for one department, or for all of them, through a stored
 * procedure, and builds in Script a sequence of calls on a client-side report object named cWeb.
 * The calls go in a fixed order: log in, open the template, add one sheet per 21 candidates, then
 * select each candidate's sheet and fill one line, and finally set print options and open a
 * preview. The department comes from two session keys, and both are removed after the page has
 * run.
 */
using System;
using System.ComponentModel;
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
	public class dylqscb_print_bs : System.Web.UI.Page
	{
		/// <summary>
		/// Result of the procedure. Only Tables[0] is read, and each of its rows is one candidate
		/// line.
		/// </summary>
		protected System.Data.DataSet Results;
		/// <summary>
		/// Collects the generated call text during Page_Load. Each call ends with a semicolon, so
		/// the calls run one after another.
		/// </summary>
		protected System.Text.StringBuilder Script=new StringBuilder();
     
		
        private void Page_Load(object sender, System.EventArgs e)
		{
			
			
			string yxsh,yxmc;
			int tno;
			// sno is the base that every field position adds a fixed offset to, and hno is the
			// line of the current candidate, starting at 5. Both are reset at each new sheet.
			int sno=2;
			int hno=5;
			int no=0;

			// Appended first, before any template, sheet or cell call.
			Script.Append("  cWeb.Login( '东软通用报表系统',"+"''"+",'SERIAL_PLACEHOLDER_1','SERIAL_PLACEHOLDER_2');");


			int nt1,lno,rno;
            // Admission year for the titles, read from zs_dwxx. A null result becomes an empty
            // string, so the title then starts without a year.
            string nd = Admissions5.SystemFramework.Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();

           
			
			// These session values must be set before the page loads; without them nothing is
			// printed.
			if(Session["dylqscb_yxsh"]==null)
				return;
			yxsh=Session["dylqscb_yxsh"].ToString();
			yxmc=Session["dylqscb_yxmc"].ToString();
			
			
			SqlParameter[] parameters = {
													
													new SqlParameter("@yxsh", SqlDbType.VarChar)
               };


			// An empty department code means all departments: the procedure gets '%', and the
			// titles below use the all-departments wording.
			if(yxsh=="")    
				parameters[0].Value=  "%";
			else
				parameters[0].Value= yxsh;

			// The row count of the returned table drives all of the paging below.
			Results=new Comm().ExecuteStored("p_bs_dylqscb_proc" ,parameters);
			
			
	
			//---------------------打开文件--------------------//
			Script.Append("cWeb.OpenFile('../celltemplate/nlqksshb_bs.cll','');");


          
			
			// Each sheet holds 21 candidates. With 45 rows, nt1=2 and rno=3, so InsertSheet(1,2)
			// and CopySheet for sheets 1 and 2 give three sheets. With 42 rows, rno=0, nt1 drops
			// to 1 and only sheet 1 is copied, giving two. With zero rows no sheets are added and
			// no preview follows.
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
                    
					// Sheet index for this candidate: rows 0–20 go to sheet 0 and rows 21–41 to
					// sheet 1, which matches the sheets created above.
					lno=tno/21;
					Script.Append("cWeb.SetCurSheet("+lno+");");
					
					// The first candidate on each sheet writes the title and resets the offsets,
					// so every sheet's lines restart at 5.
					if(tno%21==0)
					{
						if(yxsh=="")
						{
							Script.Append("cWeb.SetCellString(2,2,"+lno+",'"+HttpUtility.JavaScriptStringEncode(nd)+"'+'年各院系招收攻读博士学位研究生拟录取考生审查表'); ");
						}
						else
						{
							Script.Append("cWeb.SetCellString(2,2,"+lno+",'"+HttpUtility.JavaScriptStringEncode(nd)+"'+'年"+HttpUtility.JavaScriptStringEncode(yxmc)+"'+'招收攻读博士学位研究生拟录取考生审查表'); ");
						}
						sno=2;hno=5;no=0;

					}
					
					// The total is taken from the zs column of the first row and is rewritten for
					// every candidate.
					Script.Append("cWeb.SetCellString(2,3,"+lno+",'拟录取共："+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[0]["zs"].ToString())+"人 '); ");
					
					//准考证号//
					Script.Append("cWeb.SetCellString("+sno+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ksbh"].ToString())+"'); ");
					//姓名//
					no=sno+1;
					// Each field lands at sno plus a fixed offset on line hno. Values are
					// JavaScript-encoded because they sit inside single-quoted literals.
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["xm"].ToString().Trim())+"'); ");
					//考生联系方式//
					no=sno+2;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["kslxfs"].ToString().Trim())+"'); ");
					//所在单位//
					no=sno+3;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ssbydw"].ToString())+"'); ");
					//毕业学校//
					no=sno+4;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["byny"].ToString())+"'); ");
					//学位//
					no=sno+5;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["xw"].ToString())+"'); ");
					//考生来源//
														
					no=sno+6;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ksly"].ToString())+"'); ");
					//报名方式//
					no=sno+7;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["ksfs"].ToString())+"'); ");
					//类别//
					no=sno+8;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["lqlb"].ToString())+"'); ");
					//拟录取单位//
					no=sno+9;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["wpdw"].ToString())+"'); ");
					//专业//
					no=sno+10;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["zymc"].ToString())+"'); ");
					//导师姓名//
					no=sno+11;
					Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'"+HttpUtility.JavaScriptStringEncode(Results.Tables[0].Rows[tno]["dsxm"].ToString())+"'); ");
					//统计表//
					if(Results.Tables[0].Rows[tno]["tjb"].ToString()== "1")
					{
						// A flag value of "1" writes a box mark at its offset (12–15). Any other
						// value leaves that cell as it is in the template.
						no=sno+12;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					if(Results.Tables[0].Rows[tno]["xy"].ToString()== "1")
					{
						no=sno+13;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					if(Results.Tables[0].Rows[tno]["xsqkb"].ToString()== "1")
					{
						no=sno+14;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}
					if(Results.Tables[0].Rows[tno]["da"].ToString() == "1")
					{
						no=sno+15;
						Script.Append("cWeb.SetCellString("+no+","+hno+","+lno+",'□'); ");
					}

					hno+=1;
				}
				
				
				// Issued once, after every cell has been written, and only when rows exist.
				Script.Append("cWeb.PrintSetSheetOpt(3);");
				Script.Append("cWeb.PrintPreview(0,0);");


			}
			// The department selection is cleared after one use, so a reload of this page prints
			// nothing.
			Session.Remove("dylqscb_yxsh");
			Session.Remove("dylqscb_yxmc");


		}


		/// <summary>
		/// Removes line breaks and single quotes and turns double quotes into spaces, so a'b"c
		/// followed by a newline becomes ab c.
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
			// InitializeComponent runs before the base init, so Page_Load is attached to Load in
			// time.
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
