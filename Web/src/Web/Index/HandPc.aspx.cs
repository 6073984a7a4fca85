/*
 * Category landing page that binds two lists on every request. The first holds the newest
 * information articles of category 1; the second holds the recommended goods of category 1, found
 * by joining goods to category through SubCategory. Both queries go through one DataOperater:
 * newCommand builds the command and CreateDataSource turns it into a bindable source.
 */
namespace web.Index
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		HandPc 的摘要说明。
	/// </summary>
	public class HandPc : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.DataList DataList2;
		
		protected System.Web.UI.WebControls.DataList DataList3;
		protected System.Web.UI.WebControls.DataList Datalist4;
		protected System.Web.UI.WebControls.DataList Datalist5;
		protected System.Web.UI.WebControls.DataList Datalist6;
		protected web.Controls.bottom1 Bottom1;

	
		protected void Page_Load(object sender, System.EventArgs e)
		{
					
			// Runs on postbacks too, so both lists are queried again each time.
			BindList();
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
		/// Truncates text for display. Strings shorter than 14 characters are returned whole; a
		/// 20-character title yields its first 14 characters plus "…". A null argument throws.
		/// </summary>
		public string GetString14(string str)
		{
			if(str.Length<14)
				return str.Substring(0,str.Length);
			else
				return str.Substring(0,14) + "…";
		}
		
		private void BindList()
		{
			
			String strSql = "";
			System.Data.SqlClient.SqlCommand comm;
			
			web.Code.DataOperater dataOper = new web.Code.DataOperater();
			
			strSql = "select Title,AddDate,InformationId from information where CategoryId = 1 order by AddDate desc";
			comm = dataOper.newCommand(strSql);
			this.DataList1.DataSource = dataOper.CreateDataSource(comm);
			DataList1.DataBind();
			
			// Keeps goods whose SubCategoryId maps to a SubCategory under CategoryId 1 and whose
			// IsCommend is 1, newest first.
			strSql = "select GoodsName,AddDate,GoodsId from goods,category,SubCategory where goods.SubCategoryId = SubCategory.SubCateId and category.CategoryId = SubCategory.CategoryId and category.CategoryId = 1 and IsCommend = 1 order by AddDate desc";
			comm = dataOper.newCommand(strSql);
			this.DataList2.DataSource = dataOper.CreateDataSource(comm);
			DataList2.DataBind();
			
		}
	}
}
