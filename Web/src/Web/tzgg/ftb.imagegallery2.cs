/*
 * Handles an image upload posted from a gallery page. It checks the target folder, the file name
 * and the extension, then saves the file under the application's physical root and shows a result
 * message. On every path it ends by writing a script call that hands the file name back to the
 * client. IsValidFileType gates the extension, and IsInsideFolder requires the resolved folder to
 * lie under the root.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.tzgg
{
	/// <summary>
	///		ftb_imagegallery2 的摘要说明。
	/// </summary>
	public class ftb_imagegallery2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button UploadImage;
		protected System.Web.UI.WebControls.Button DeleteImage;
		protected System.Web.UI.WebControls.Literal ResultsMessage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden FileToDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden RootImagesFolder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CurrentImagesFolder;
		protected System.Web.UI.HtmlControls.HtmlInputFile UploadFile;

		//All fields below are for localization(汉化) of the UI
		private string NoFileMessage = "您没有选择文件。";
		private string UploadSuccessMessage = "上传成功";
		private string UploadFailureMessage = "上传失败。";
		private string NoFolderSpecifiedMessage = "您要上传到的文件夹不存在。";
		private string InvalidFileTypeMessage = "您无法上传这种类型的文件。";
		/// <summary>
		/// IsValidFileType compares these case-insensitively, so JPG and jpg both pass.
		/// </summary>
		private string[] AcceptedFileTypes = new string[] {"jpg", "jpeg", "jpe", "gif", "png"};

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.UploadImage.Click += new System.EventHandler(this.UploadImage_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void UploadImage_Click(object sender, System.EventArgs e)
		{
			//上传函数
			string uploadfile="";
			// The else branches further down pair with these ifs from the innermost out: bad
			// extension, empty file name, empty folder, and last an invalid page, which also shows
			// the file-type message.
			if (Page.IsValid)
				if (this.CurrentImagesFolder.Value != "")
					if (UploadFile.PostedFile.FileName.Trim() != "")
						if(IsValidFileType(UploadFile.PostedFile.FileName))
					{
				
				try
				{
					string ServerPath = "";
					
					uploadfile = UploadFile.PostedFile.FileName;
					// Keeps the text after the last backslash, then lets GetFileName drop any
					// other path part, so a browser-sent C:\pics\a.jpg is saved as a.jpg.
					uploadfile = Path.GetFileName(uploadfile.Substring(uploadfile.LastIndexOf("\\") + 1));
					string rootPath = Path.GetFullPath(System.Web.HttpContext.Current.Request.PhysicalApplicationPath);
					// Leading slashes are trimmed so Path.Combine does not treat the folder as
					// rooted and discard rootPath; GetFullPath then resolves any .. segments
					// before the containment check.
					ServerPath = Path.GetFullPath(Path.Combine(rootPath, CurrentImagesFolder.Value.TrimStart('\\', '/')));
					if (IsInsideFolder(rootPath, ServerPath))
					{
						UploadFile.PostedFile.SaveAs(Path.Combine(ServerPath, uploadfile));
						ResultsMessage.Text = UploadSuccessMessage;
					}
					else
						ResultsMessage.Text = NoFolderSpecifiedMessage;
				}
				catch
				{
					ResultsMessage.Text = UploadFailureMessage;
				}
			}
			else
				ResultsMessage.Text = InvalidFileTypeMessage;
			else
				ResultsMessage.Text = NoFileMessage;
			else
				ResultsMessage.Text = NoFolderSpecifiedMessage;
			else
				ResultsMessage.Text = InvalidFileTypeMessage;

			//回调回调函数
			DisplayImages(uploadfile);
		}

		public void DisplayImages(string UploadFileName)
		{

			// Backslashes are doubled before quotes are escaped so the name stays one
			// single-quoted script string; the name is empty when a check before the save failed.
			Response.Write("<script>returnImage('" + UploadFileName.Replace("\\", "\\\\").Replace("'", "\\'") + "','10','10');</script>");
		}
		private static bool IsInsideFolder(string folder, string path)
		{
			string sep = Path.DirectorySeparatorChar.ToString();
			// Both sides end with a separator, so a sibling folder such as site2 does not pass as
			// inside site, while the root folder itself still counts as inside.
			string root = folder.EndsWith(sep) ? folder : folder + sep;
			string full = path.EndsWith(sep) ? path : path + sep;
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/** IsValidFileType()
		 *
		 * Takes a filename as input and returns true if its extension is an accepted image type.
		 **/
		private bool IsValidFileType(string FileName)
		{
			// Takes everything after the last dot, so a.tar.gif yields gif; with no dot
			// LastIndexOf gives -1 and the whole name is compared.
			string Extension = FileName.Substring(FileName.LastIndexOf(".") + 1, FileName.Length - FileName.LastIndexOf(".") - 1);
			for(int i = 0; i < AcceptedFileTypes.Length; i++)
				if(Extension.ToUpper() == AcceptedFileTypes[i].ToUpper())
					return true;
			return false;
		}
	}
}
