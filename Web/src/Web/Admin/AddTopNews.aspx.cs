/*
 * Adds a top-news article from an admin form and separately uploads images into the
 * TopNews/UpDownImg/Home folder. btnAdd_Click builds a web.Code.TopNewsVO from the text boxes, the
 * two checkboxes and the category drop-down, then hands it to TopNewsDAO.AddTopNewsArticle. The
 * form is reset only when that call returns nonzero. Page_Load wires client-side onclick scripts
 * so that the browser can cancel a post back before it reaches the server.
 */
namespace web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		AddTopNews 的摘要说明。
	/// </summary>
	public class AddTopNews : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm MainForm;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.HtmlControls.HtmlInputFile up1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.HtmlControls.HtmlImage IMG1;
		
		
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			ImageButton1.Attributes.Add("onclick","return btnOpen_Click();");
			// Both checks must return true for the add button to post back; a false result from
			// the onclick handler cancels the submit.
			btnAdd.Attributes.Add("onclick","return checkEmpty(TextBox1)&&checkEmpty(TextBox2);");
						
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
		/// Maps drop-down values "1" to "5" to fixed category names; any other value yields null,
		/// which is stored as the category.
		/// </summary>
		private string getCategoryName()
		{
			string CategoryName = null;
			switch(DropDownList1.SelectedValue.ToString())
			{
				case "1":
					CategoryName="电脑";
					break;
				case "2":
					CategoryName="手机";
					break;
				case "3":
					CategoryName="数码相机";
					break;
				case "4":
					CategoryName="MP3";
					break;
				case "5":
					CategoryName="办公外设";
					break;							
			}
			return CategoryName;
		}

		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			web.Code.TopNewsVO topNewsVO= new web.Code.TopNewsVO();
			topNewsVO.Title = TextBox1.Text.Trim();
			// Only "\n" is replaced, so "a\r\nb" becomes "a\r<br>b".
			topNewsVO.Content = TextBox2.Text.Replace("\n","<br>");
			
			//将换行字符更换,保证内容显示界面的正确,并且有文本框中回车\n变为<br>
			
			topNewsVO.AddDate = System.DateTime.Now.ToString();

			// CheckBox1 takes priority: both checked gives IsAtIndex=1 and IsFirst=1; only
			// CheckBox2 gives 1 and 0; neither gives 0 and 0.
			if(CheckBox1.Checked==true)
			{
				topNewsVO.IsAtIndex=1;
				topNewsVO.IsFirst=1;
			}
			else
			{
				if(CheckBox2.Checked==true)
				{
					topNewsVO.IsAtIndex=1;
					topNewsVO.IsFirst=0;
				}
				else
				{
					topNewsVO.IsAtIndex=0;
					topNewsVO.IsFirst=0;
				}

			}

			topNewsVO.CategoryName = getCategoryName();
			
			web.Code.TopNewsDAO topNewsDAO = new  web.Code.TopNewsDAO();
		

			// A zero result leaves every field as typed and shows no message.
			if(topNewsDAO.AddTopNewsArticle(topNewsVO)!=0)
			{
				TextBox1.Text = null;
				TextBox2.Text = null;
				DropDownList1.SelectedIndex = 0;
				CheckBox2.Checked = false;
				CheckBox1.Checked = false;
				Response.Write("<script>alert('新闻已经添加!')</script>");
			}
		}

		protected void Button1_Click(object sender, System.EventArgs e)
		{

			// Splitting on both separators keeps only the last segment when a full client path is
			// sent, e.g. "C:\pics\a.jpg" gives "a.jpg".
			string[] info = up1.PostedFile.FileName.Split('\\', '/');
			string filename=(info[info.Length-1]).ToString();//得到文件名
			
			string[] files=filename.Split('.');
			// The extension is the text after the last dot; a name with no dot such as "photo" is
			// its own extension and is rejected.
			string filetype=files[(files.Length)-1];
			if (filetype=="bmp"||filetype=="jpg" || filetype=="gif" )
			{
				// A file with the same name blocks the upload instead of being overwritten.
				if (System.IO.File.Exists(Server.MapPath("../TopNews/UpDownImg/Home\\"+filename)))
				{
					Response.Write("<script>alert('已有同名的图片，请改名后上传!')</script>");
					return;
				}
				up1.PostedFile.SaveAs(Server.MapPath("../TopNews/UpDownImg/Home\\"+filename));
				Response.Write("<script>alert('上传成功!')</script>");
			}
			else
			{
				Response.Write("<script>alert('你上传的文件格式不对!')</script>");
			}
		}

		protected void CheckBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Panel1 is visible only while CheckBox2 is checked.
			if(CheckBox2.Checked)
			{
				Panel1.Visible = true;
			}
			else
			{
				Panel1.Visible = false;
			}
		}
	}
}
