/*
 * Lets an administrator edit the exemption-application settings kept in zs_tjssqszb and clear
 * applicant data. On first load, Page_Load copies the first row's dates, decoded description,
 * visibility flag and file name into the form. cmdAdd_Click can save an uploaded file under a
 * per-year folder, then either updates every existing row or inserts the first one. SqlText
 * doubles the quotes in each text value. The description is HTML-encoded when saved and decoded
 * when loaded, so those two steps must stay paired. btnDel_Click empties two other tables and
 * leaves the settings row in place.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Tmsgl
{
	/// <summary>
	/// ExemptionApplicationSettings 的摘要说明。
	/// </summary>
	public class ExemptionApplicationSettings : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RadioButton ShowOnRadio;
		protected System.Web.UI.WebControls.RadioButton ShowOffRadio;
		protected FreeTextBoxControls.FreeTextBox txtContext;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ApplyStartDateBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ApplyEndDateBox;
		protected System.Web.UI.WebControls.TextBox txtUrl;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.TextBox txtfilename;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.Button btnDel;
		/// <summary>
		/// Relative folder of the upload in this request, e.g. ./uploadfiles/ plus the four-digit
		/// year; cmdAdd_Click sets it only when a file is posted.
		/// </summary>
		protected string sUploadPath;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Filling only on the first request stops database values from overwriting what the
			// user posts back.
			if (!Page.IsPostBack)
			{
				String SQlString;
				SQlString="select * from zs_tjssqszb";
				// Only row 0 is used; with no rows the controls keep their markup defaults.
				DataTable dt = new Comm().GetList(SQlString).Tables[0];
				if(dt.Rows.Count > 0)
				{
					this.ApplyStartDateBox.Text = dt.Rows[0]["sqksrq"].ToString();
					this.ApplyEndDateBox.Text = dt.Rows[0]["sqjzrq"].ToString();
					// cmdAdd_Click stores sqsm HTML-encoded, so it is decoded before the rich-text
					// editor shows it.
					this.txtContext.Text = Server.HtmlDecode(dt.Rows[0]["sqsm"].ToString());
					// Any value other than the string 1, including an empty column, selects the
					// off radio.
					if(dt.Rows[0]["sfyxckzt"].ToString()=="1")
						this.ShowOnRadio.Checked = true;
					else
						this.ShowOffRadio.Checked = true;
					this.txtfilename.Text = dt.Rows[0]["filename"].ToString();
					this.txtUrl.Text = Request.Url.ToString();
				}
				// The confirm returns false when the user cancels, which stops the postback, so
				// btnDel_Click does not run.
				btnDel.Attributes.Add("onclick","return confirm('确定要清空申请信息吗?')");
			}

		}

		#region Web 窗体设计器生成的代码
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// True when the extension, lowercased after trailing dots and spaces are trimmed, is in
		/// the list; e.g. report.ASPX. trims to report.ASPX, gives .aspx and is rejected. A name
		/// without an extension yields an empty string and passes.
		/// </summary>
		private static bool IsServerExecutable(string name)
		{
			string ext = System.IO.Path.GetExtension(name.TrimEnd('.', ' ')).ToLower();
			string[] blocked = new string[] {".aspx",".asp",".ashx",".asmx",".asax",".ascx",".axd",".config",".cshtml",".vbhtml",".asa",".cer",".cdx",".idc",".shtm",".shtml",".stm",".soap",".rem",".svc"};
			return Array.IndexOf(blocked, ext) >= 0;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSql = "";
			string bs = "";
			string filename = "";
			// bs is the 1/0 flag written to sfyxckzt, the column Page_Load reads back to pick a
			// radio.
			if (ShowOnRadio.Checked)
				bs = "1";
			else
				bs = "0";
			// A zero length means no file was chosen, so filename stays empty and the update
			// leaves goUrl alone.
			if (upFile.PostedFile.ContentLength>0)
			{
				filename = upFile.PostedFile.FileName.ToString();
				//去掉路径,只允许带文件名,否则IE不支持
				string[] pathstr;
				// Some browsers post the full client path; the last backslash-separated piece
				// keeps only the name, e.g. C:\docs\notice.doc gives notice.doc.
				pathstr = filename.Split('\\');
				filename = System.IO.Path.GetFileName(pathstr[pathstr.Length-1]);
				int len = upFile.PostedFile.ContentLength;//通过ContentLength属性获取文件长度，文件大小为：len/1024K
				string sType = upFile.PostedFile.ContentType;//输出客户端Post上的文件的MIME内容类型。
				// Files are grouped by the server's current year, and each year's folder is
				// created on first use.
				string sPath = "./uploadfiles/" + System.DateTime.Now.ToString("yyyy"); 
				this.sUploadPath = sPath;
				if(!System.IO.Directory.Exists(Server.MapPath(sPath)))
				{					
					System.IO.Directory.CreateDirectory(Server.MapPath(sPath)); 
				}
				sPath = Server.MapPath(sPath);
				// The base gets exactly one trailing separator, so the prefix test cannot match a
				// sibling folder whose name only starts with the same text.
				string sBase = System.IO.Path.GetFullPath(sPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
				string sFull = System.IO.Path.GetFullPath(System.IO.Path.Combine(sPath, filename));
				// Rejects empty, dot or dot-dot names, blocked extensions and any name whose
				// resolved path leaves the year folder; in that case nothing is saved and no SQL
				// runs.
				if (filename.Length == 0 || filename == "." || filename == ".." || IsServerExecutable(filename) || !sFull.StartsWith(sBase, StringComparison.OrdinalIgnoreCase))
				{
					PageCtrl.ShowMessage(this,"文件名无效！");
					return;
				}
				upFile.PostedFile.SaveAs(sFull);//上传文件以原文件名存入磁盘
			}

			// Any existing row means the settings are updated in place; only an empty table gets
			// an insert.
			if(new Comm().ExecuteScalar("select count(*) from zs_tjssqszb").ToString()!="0")
			{
				// The statement has no WHERE clause, so every row in zs_tjssqszb receives these
				// values.
				strSql += "UPDATE [dbo].[zs_tjssqszb]";
				strSql += "SET [sqksrq]='"+ SqlText(ApplyStartDateBox.Text) +"',";
				strSql += "[sqjzrq] = '"+ SqlText(ApplyEndDateBox.Text) +"',";
				strSql += "[sqsm] = '"+ SqlText(Server.HtmlEncode(txtContext.Text)) +"',";
				strSql += "[tjxtmc] = '星河学院接收外校推荐免试研究生网上申请系统',";
				strSql += "[sfyxckzt] = '"+ bs +"',";
				strSql += "[filename] = '"+ SqlText(txtfilename.Text) +"'";
				// goUrl is replaced only when a new file was uploaded, so a save without a file
				// keeps the earlier link.
				if (filename.Length > 0)
					strSql += ",[goUrl]='"+SqlText(filename)+"'";
			} 
			else
			{
				strSql += "INSERT INTO [dbo].[zs_tjssqszb] (";
				strSql += "[sqksrq],";
				strSql += "[sqjzrq],";
				strSql += "[sqsm],";
				strSql += "[tjxtmc],";
				strSql += "[sfyxckzt],";
				strSql += "[filename],";
				strSql += "[goUrl]";
				strSql += ") VALUES (";
				strSql += "'"+ SqlText(ApplyStartDateBox.Text) +"',";
				strSql += "'"+ SqlText(ApplyEndDateBox.Text) +"',";
				strSql += "'"+ SqlText(Server.HtmlEncode(txtContext.Text)) +"',";
				strSql += "'星河学院接收外校推荐免试研究生网上申请系统',";
				strSql += "'"+ bs +"',";
				strSql += "'"+ SqlText(txtfilename.Text) +"',";
				// An insert without an upload stores goUrl as an empty string.
				strSql += "'"+ SqlText(filename) +"')";
			}
			
			
			// If execution throws, the success message is skipped and the exception text goes to
			// Tools.StringToAlert instead.
			try
			{
				new Comm().ExecuteSql(strSql);
				PageCtrl.ShowMessage(this,"保存成功！");
			}
			catch (Exception ex)
			{
				Tools.StringToAlert(ex.ToString());
			}		
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// Removes every row from both tables with no condition; the settings in zs_tjssqszb
			// are untouched.
			new Comm().ExecuteSql("Delete from zs_tmsxxb");
			new Comm().ExecuteSql("Delete from zs_tmsmstz");
			PageCtrl.ShowMessage(this,"删除成功!");
		}
	}
}
