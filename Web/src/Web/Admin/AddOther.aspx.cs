/*
 * Admin page that saves a new information article. btnAdd_Click packs the posted category, title
 * and content into an InformationVO and passes it to InformationDAO.addInformation. The form is
 * reset and an alert is written only when that call returns nonzero. Page_Load wires the image
 * button to a client-side btnOpen_Click function, whose return value decides whether the click
 * posts back.
 */
namespace web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		AddOther 的摘要说明。
	/// </summary>
	public class AddOther : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm MainForm;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button btnAdd;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ImageButton1.Attributes.Add("onclick","return btnOpen_Click();");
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

		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			web.Code.InformationVO informationVO= new web.Code.InformationVO();
			// The selected value must be numeric text; Convert.ToInt32 throws on anything else, so
			// nothing is saved.
			informationVO.CategoryId = System.Convert.ToInt32( DropDownList1.SelectedValue.ToString());
			informationVO.Title = TextBox1.Text.Trim();
			informationVO.Content = TextBox2.Text.Replace("\n","<br>");
			
			//将换行字符更换,保证内容显示界面的正确,并且有文本框中回车\n变为<br>
			
			informationVO.AddDate = System.DateTime.Now.ToString();

			web.Code.InformationDAO informationDAO = new  web.Code.InformationDAO();
		

			// A zero result leaves every field filled and writes no message, so the admin can
			// correct and resubmit.
			if(informationDAO.addInformation(informationVO)!=0)
			{
				TextBox1.Text = null;
				TextBox2.Text = null;
				DropDownList1.SelectedIndex = 0;

				Response.Write("<script>alert('新闻已经添加!')</script>");
			}
		}
	}
}
