/*
 * Reads an HTML file named by the txtFile box (set through SetSourceFile) and shows its text
 * inside pnlHtml as a Literal; SetSourceFile must run before OutPutHtml, and read errors are only
 * logged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CALDETEC.Common.Debug;
using CALDETEC.Web;
namespace CALDETEC.Web.PrintTemplate
{
	public class UCOutPutHtml : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtFile;
		protected System.Web.UI.WebControls.Panel pnlHtml;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		public void OutPutHtml()
		{
			try
			{
				string sHtmlProgram = "";
				// The path is resolved against the site with Server.MapPath and the file is
				// decoded as GB2312.
				System.IO.StreamReader sr = new System.IO.StreamReader(Server.MapPath((txtFile.Text)),System.Text.Encoding.GetEncoding("gb2312"));
				sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
				while(sr.Peek()>-1)
				{ 
					// Each line has its 22pt line height reduced to 12pt and ends with a tab
					// character in place of its line break.
					sHtmlProgram = sHtmlProgram + sr.ReadLine().Replace("line-height:22.0pt","line-height:12.0pt")+(char)9;
				}
				sr.Close();

				Literal ltlLable = new Literal();
				ltlLable.Text = sHtmlProgram;
				pnlHtml.Controls.Add(ltlLable);

			}
			catch(Exception ee)
			{
				TraceDebug.nWriteLog(4, "打印设置：OutPutHtml", ee.Message);
			}

		}

		public void SetSourceFile(string sFile)
		{
			txtFile.Text = sFile;
		}
	}
}
