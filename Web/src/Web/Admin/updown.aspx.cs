/*
 * Runs an image-upload dialog page that returns the stored image URL to the window that opened it.
 * Button1_Click checks the extension, refuses an existing name, saves the file under
 * TopNews/UpDownImg, previews it and writes its URL into TextBox1. Button2 closes the dialog and
 * returns TextBox1's value through window.returnValue, while Button3 closes it and returns null.
 */
namespace web.Admin
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		updown 的摘要说明。
	/// </summary>
	
	/// <summary>
	/// 图片上传
	/// </summary>
	public class updown : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm subFrame;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.TextBox TextBox1;

		/// <summary>
		/// These fields live only for the current request; ImgUrl is null unless Button1_Click has
		/// set FileSaveUrl earlier in that same request.
		/// </summary>
		protected string FileName=null;
		protected string FileSaveUrl=null;
	

		protected void Page_Load(object sender, System.EventArgs e)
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		/// <summary>
		/// 返回上传文件的URL
		/// </summary>
		public string ImgUrl
		{
			get{
				return FileSaveUrl;	
		    }
		
		}

		
		/// <summary>
		/// 上传
		/// </summary>
		protected void Button1_Click(object sender, System.EventArgs e)
		{
				// Keeps only the last path segment, e.g. "C:\pics\cat.gif" gives "cat.gif".
				string[] info = upFile.PostedFile.FileName.Split(new char[]{'\\','/'});
				FileName=(info[info.Length-1]).ToString();//得到文件名
				
				string[] files=FileName.Split('.');
				string filetype=files[(files.Length)-1];
							
				if (filetype=="bmp"||filetype=="jpg" || filetype=="gif" )
				{
					if (System.IO.File.Exists(Server.MapPath("../TopNews/UpDownImg\\"+FileName)))
					{
						Response.Write("<script>alert('已有同名的图片，请改名后上传!')</script>");
						return;
					}
					// The returned URL is relative to the TopNews folder ("UpDownImg/cat.gif"),
					// whereas the preview below uses a path relative to this page.
					FileSaveUrl="UpDownImg/"+FileName;//文件在服务器中存放的URL
					upFile.PostedFile.SaveAs(Server.MapPath("../TopNews/UpDownImg\\"+FileName));
					
					Image1.ImageUrl="../TopNews/UpDownImg/"+FileName;//显示上传的图片
					
					// Must follow the FileSaveUrl assignment; otherwise ImgUrl would still be
					// null.
					TextBox1.Text=ImgUrl;//显示图片URL
					
					Response.Write("<script>alert('上传成功!')</script>");
				}
				else
				{
					Response.Write("<script>alert('你上传的文件格式不对!')</script>");
				}

		}

		
		protected void Button2_Click(object sender, System.EventArgs e)
		{
			// TextBox1 holds the URL left by a successful upload, or whatever the user typed; an
			// empty value means there is nothing to return.
			if(TextBox1.Text == null || TextBox1.Text=="")
			{
				Response.Write("<script>alert('请上传图片!')</script>");
			}
			else
			{
				// Reads the box's current client-side value, so edits made after the upload are
				// what the opener receives.
				RegisterStartupScript("key", "<script>window.returnValue=document.subFrame.TextBox1.value;window.opener=null;window.close(this);</script>");
			}
		}

		protected void Button3_Click(object sender, System.EventArgs e)
		{
			// Registered under the same key as Button2's script, and returns null so the opener
			// can tell the dialog was cancelled.
			RegisterStartupScript("key", "<script>window.returnValue=null;window.opener=null;window.close(this);</script>");
		}
	}
}
