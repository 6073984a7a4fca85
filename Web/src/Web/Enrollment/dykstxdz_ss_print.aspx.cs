/*
 * Builds a client-side script that fills a print template with the postcode, exam number, address
 * and name of each row returned by the query the search page saved in Session["ksdzbq"], then
 * opens a print preview. Rows are laid out six per sheet and handled in batches of 1500 per opened
 * template: all full batches come first, then one template for the remainder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Enrollment
{
	public class dykstxdz_ss_print :System.Web.UI.Page
	{
		/// <summary>
		/// Protected so that the page markup can render the script built here.
		/// </summary>
		protected StringBuilder ScriptBuilder=new StringBuilder();
		protected System.Data.DataSet dsXsInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Int32 n,p;
			int linenum=2;
			int xianum,i,j,k;
			int countnum=0;
			string sqlstr=this.Session["ksdzbq"].ToString();			
			ScriptBuilder.Append("  cWeb.Login( 'Sample Report Suite','','YOUR_SERIAL','YOUR_LICENSE_KEY');");

			//获取报名信息
			DataTable dt=new Comm().GetList(sqlstr).Tables[0];
			DataTable dtZsinfo=new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];


			if(dt.Rows.Count>0)
			{
				// j counts full 1500-row batches and k counts the rows left over; e.g. 3100 rows
				// give j=2 and k=100.
				j=dt.Rows.Count/1500;
				k=dt.Rows.Count%1500;

				if(j>0)//大于一条
				{
					for(i=0;i<j*1500;i++)
					{
						// A batch of 1500 rows at six per sheet needs 250 sheets, so 249 sheets
						// are inserted and each is copied from sheet 0.
						if(i%1500==0)//一个工作表	 20个	
						{
							ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dykstxdz.cll','');");
							n=250-1;

							ScriptBuilder.Append("cWeb.InsertSheet(1,"+n+");");
							for(p=1;p<n+1;p++)
								ScriptBuilder.Append("cWeb.CopySheet("+p+",0);");
							countnum=0;
						}
						// Every sixth record restarts at row 2, and linenum then steps by 6, so
						// the records on a sheet start at rows 2, 8, 14, 20, 26 and 32. countnum,
						// the sheet index, advances after each sixth record.
						if(i%6==0)
							linenum=2;

						xianum=linenum;
						// Target cells are cleared before values are written. Each value is
						// escaped with JavaScriptStringEncode for the single-quoted script string.
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",''); ");
						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(8,"+xianum+","+countnum+",''); ");
						xianum=linenum+2;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",''); ");
						xianum=linenum+3;
						this.ScriptBuilder.Append("cWeb.SetCellString(3,"+xianum+","+countnum+",''); ");


						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["yzbm"].ToString())+"'); ");
						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(8,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ksbh"].ToString())+"'); ");
						xianum=linenum+2;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["txdz"].ToString())+"'); ");
						xianum=linenum+4;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString())+"'); ");

						linenum=linenum+6;

						if((i+1)%6==0)
							countnum++;
						if((i+1)%1500==0)
						{
							ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
							ScriptBuilder.Append("cWeb.PrintPreview(0,0);");	
						}								
					}
				}
				if(k>0)//小于一条
				{
					ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dykstxdz.cll','');");
					// The remainder needs ceil(k/6)-1 extra sheets: k=13 gives n=2 (three sheets)
					// and k=12 gives n=1 (two sheets).
					if(k%6==0)
						n=k/6-1;
					else
						n=k/6;

					ScriptBuilder.Append("cWeb.InsertSheet(1,"+n+");");
					for(p=1;p<n+1;p++)
						ScriptBuilder.Append("cWeb.CopySheet("+p+",0);");
					countnum=0;
					// j*1500 is a multiple of 6, so the i%6 sheet tests stay aligned in this loop
					// too.
					for(i=j*1500;i<dt.Rows.Count;i++)
					{
						if(i%6==0)												
							linenum=2;												
						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",''); ");
						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(8,"+xianum+","+countnum+",''); ");
						xianum=linenum+2;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",''); ");
						xianum=linenum+3;
						this.ScriptBuilder.Append("cWeb.SetCellString(3,"+xianum+","+countnum+",''); ");

						
						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["yzbm"].ToString())+"'); ");
						xianum=linenum;
						this.ScriptBuilder.Append("cWeb.SetCellString(8,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["ksbh"].ToString())+"'); ");
						xianum=linenum+2;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["txdz"].ToString())+"'); ");
						xianum=linenum+4;
						this.ScriptBuilder.Append("cWeb.SetCellString(2,"+xianum+","+countnum+",'"+HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString())+"'); ");

						linenum=linenum+6;

						if((i+1)%6==0)
							countnum++;
					}
				}
			}
			ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
		}
		/// <summary>
		/// Removes line breaks and single quotes and turns double quotes into spaces, e.g. a"b'c
		/// becomes a bc.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace('"',' ');
			str=str.Replace("'","");
			return str;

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
