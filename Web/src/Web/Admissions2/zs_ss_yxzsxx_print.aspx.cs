/*
 * Builds a client-side script for the cWeb report control that opens a cell template, fills it
 * from a DataSet left in session, and then opens a print preview. Records are laid out 40 to a
 * sheet. The session flag yxzsxx_lb picks which of two DataSets is read, and the year in zsxx_zsnd
 * is written at the head of each sheet. All calls are appended to ScriptBuffer in the order the
 * control must run them: login, open file, sheet setup, cell filling, print. At the end the
 * session entries are removed, so each handoff prints once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions2
{
	public class zs_ss_yxzsxx_print : System.Web.UI.Page
	{
		/// <summary>
		/// Collects the cWeb script calls made in Page_Load; it stays empty when no DataSet is
		/// found in session.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuffer=new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,j;
			int RowNum =2 ;//行号
			int k=4;
			int n= 0;
			string nd=Admissions5.SystemFramework.Tools.IsNull(Session["zsxx_zsnd"],"").ToString();
			System.Data.DataSet ds;
			// A yxzsxx_lb of "1" selects yxzsxx_ss_Set, and any other value or none selects
			// yxzsxx_bs_Set; the same test at the end removes whichever key was read here.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["yxzsxx_lb"],"").ToString()=="1")
				ds=(System.Data.DataSet)Session["yxzsxx_ss_Set"];
			else ds=(System.Data.DataSet)Session["yxzsxx_bs_Set"];
			if(ds==null) return;

			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE_SERIAL');");

			System.Data.DataTable dt=ds.Tables[0];
			System.Data.DataTable yxmc=new Comm().GetList("select dwmc from zs_dwxx").Tables[0];
			ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/zyjh.cll','');");
			

			#region 页面数处理
			//共打印页数
			if(dt.Rows.Count>1)
			{
				// j is the number of whole 40-record blocks passed to InsertSheet; with 95 rows j
				// is 95/40 = 2, and with 30 rows j is 0 and no call is made.
				j=dt.Rows.Count/40;
				//增加页数
				if(j>0)
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+j+");");
			}
			//复制sheet页
			for(i=1;i<dt.Rows.Count/40+1;i++)
				ScriptBuffer.Append("cWeb.CopySheet("+i+",0);");
			#endregion

			if(dt.Rows.Count>0)
			{
				//总行数
				for(i=0;i<dt.Rows.Count;i++)
				{
					#region 普通模式页处理
					//当前页
					j=i/40;
					//选择页
					ScriptBuffer.Append("cWeb.SetCurSheet("+j+");");
					//头一行之前记录头两行信息
					if(i%40==0)
					{						
						// On the first record of each sheet, the year goes into cell (2,2) and the
						// counters restart, so every sheet begins its records at k = 4.
						ScriptBuffer.Append("cWeb.SetCellString(2,2,"+j+",'"+nd+"'); ");
						RowNum=2;
						k=4;
						n=0;
					}
					// Each record takes one k position and three RowNum positions: zydm at RowNum,
					// zymc at RowNum+1, jzgbrs at RowNum+2. k then advances, so record 45 lands on
					// sheet 1 at k = 4 + 5 = 9.
					ScriptBuffer.Append("cWeb.SetCellString("+RowNum+","+k+","+j+",'"+dt.Rows[i]["zydm"].ToString()+"'); ");
					n=RowNum+1;
					ScriptBuffer.Append("cWeb.SetCellString("+n+","+k+","+j+",'"+dt.Rows[i]["zymc"].ToString()+"'); ");
					n=RowNum+2;
					ScriptBuffer.Append("cWeb.SetCellString("+n+","+k+","+j+",'"+dt.Rows[i]["jzgbrs"].ToString()+"'); ");
					k=k+1;

					#endregion
				}
				// Print setup and preview are emitted only when at least one record was written.
				ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			}

			// Removing the DataSet makes it single use: a reload finds none and returns before any
			// script is built.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["yxzsxx_lb"],"").ToString()=="1")
				Session.Remove("yxzsxx_ss_Set");
			else Session.Remove("yxzsxx_bs_Set");
			Session.Remove("zsxx_zsnd");  
		}
		/// <summary>
		/// Removes CR and LF, turns double quotes into spaces and drops single quotes, so the text
		/// can sit inside a quoted script string.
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
