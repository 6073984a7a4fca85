/*
 * Adds a goods item from an admin page. On first load it fills the top-category list, then fills
 * the subcategory list for the selected category. Button1 uploads a bmp, jpg or gif image into a
 * folder chosen by top category and keeps its relative path in ViewState, where the imgurl
 * property reads it back. Button2 builds a GoodsVO from the form fields and that stored path and
 * passes it to addGoods, so ImgUrl is null if nothing was uploaded first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using web.Code;

namespace web.Admin
{
	/// <summary>
	/// AddGoods 的摘要说明。
	/// </summary>
	public class AddGoods : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.Button Button2;
		protected GoodsDAO goodsDAO = new GoodsDAO();
		/// <summary>
		/// Returns the path saved by Button1_Click, kept across postbacks in ViewState; it is null
		/// until an upload succeeds.
		/// </summary>
		public string imgurl
		{
			get{return (string)ViewState["FileSaveUrl"];}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack )
			{
				DataSet ds = new DataSet();
				ds = goodsDAO.getCategory();
				//绑定一级栏目到dropdownlist1
				this.DropDownList1.DataSource = ds.Tables[0];
				this.DropDownList1.DataTextField = "CategoryName";
				this.DropDownList1.DataValueField = "CategoryId";
				this.DropDownList1.DataBind();
				// Called directly so the subcategory list matches the first category on initial
				// load, since no change event fires then.
				this.DropDownList1_SelectedIndexChanged(sender,e);
			}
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

		protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each call rebinds DropDownList2, so its items always belong to the currently
			// selected top category.
			String cid = DropDownList1.SelectedValue;
			//绑定子栏目到dropdownlist2
			this.DropDownList2.DataSource = goodsDAO.getSubCategory(cid).Tables[0];
			this.DropDownList2.DataTextField = "SubCateName";
			this.DropDownList2.DataValueField = "SubCateId";
			this.DropDownList2.DataBind();
		}

		protected void Button2_Click(object sender, System.EventArgs e)
		{
			web.Code.GoodsVO goodsVO = new web.Code.GoodsVO();
			// Convert.ToInt32 throws if DropDownList2 has no selection, for example when the
			// category has no subcategories.
			goodsVO.SubCategoryId = Convert.ToInt32(DropDownList2.SelectedValue);
			goodsVO.GoodsName = TextBox1.Text.Trim();
			goodsVO.ImgUrl = imgurl;
			goodsVO.Price = Textbox2.Text.Trim();
			goodsVO.Droped_Price = TextBox3.Text.Trim();
			goodsVO.Description = Textbox4.Text.Trim();
			// Stored as text in the server's current culture format.
			goodsVO.AddDate = DateTime.Now.ToString();
			if(CheckBox1.Checked == true)
			{
				goodsVO.IsCommend = "1";
			}
			else
			{
				goodsVO.IsCommend = "0";
			}
			// A zero result means the add failed, and no message is shown.
			if( goodsDAO.addGoods(goodsVO) != 0)//如果添加失败则返回0
			{
				Response.Write("<script>alert('商品已经添加')</script>");
			}
		}
		/// <summary>
		/// Maps top category ids "1" to "5" to image subfolders; any other id returns null, which
		/// concatenates as an empty folder segment.
		/// </summary>
		private string getSaveUrl()
		{
			string str = null;
			switch (this.DropDownList1.SelectedValue)
			{
				case "1":
					str ="Pc";
					break;
				case "2":
					str="Mobile";
					break;
				case "3":
					str = "Camera";
					break;
				case "4":
					str="MP3";
					break;
				case "5":
					str =  "OA";
					break;
			}
			return str; 
		}
		protected void Button1_Click(object sender, System.EventArgs e)
		{
			//检查文件格式
			String FilePath =upFile.PostedFile.FileName ;
			// Keeps the text after the last slash or backslash, so "C:\pics\a.jpg" gives "a.jpg";
			// with no separator, the index is -1 and the whole name is kept.
			String imgName= FilePath.Substring(FilePath.LastIndexOfAny(new char[]{'\\','/'})+1);
			// The extension check is case-sensitive, so "a.JPG" is rejected.
			String fileForm = FilePath.Substring(FilePath.LastIndexOf(".")+1);
			if(fileForm == "bmp" || fileForm =="jpg" || fileForm =="gif")
			{
				// Refuses to overwrite an existing file of the same name in that category folder.
				if (System.IO.File.Exists(Server.MapPath("../Products/ProductsImg/"+getSaveUrl()+"\\"+imgName)))
				{
					Response.Write("<script>alert('已有同名的图片，请改名后上传!')</script>");
					return;
				}
				// Uses forward slashes and is relative to the Products folder.
				ViewState["FileSaveUrl"] ="ProductsImg/"+getSaveUrl()+"/"+imgName;
				upFile.PostedFile.SaveAs(Server.MapPath("../Products/ProductsImg/"+getSaveUrl()+"\\"+imgName));
				Response.Write("<script>alert('上传成功!')</script>"); 
			}	
			else
			{ 
				Response.Write("<script>alert('你上传的文件格式不对!')</script>"); 
			}
		}
	}
}
