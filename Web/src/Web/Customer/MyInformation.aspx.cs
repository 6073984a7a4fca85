/*
 * Shows and edits a customer's profile in an editable DataGrid. Page_Load copies the session's
 * LoginName into the Name field on every request, because the edit, cancel and update handlers
 * rebind through BindData, which queries by that name. An anonymous first visit with a CustomerId
 * parameter shows that record by id; without one the visitor is sent to login. Update gathers the
 * edited row's values, resolves the customer id from Name, and leaves edit mode only when
 * updateMyInformation returns nonzero.
 */
namespace web.Customer
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		MyInformation 的摘要说明。
	/// </summary>
	public class MyInformation : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

	
		protected void Page_Load(object sender, System.EventArgs e)
		{
				
			
			
			// 在此处放置用户代码以初始化页面
			if(Session["LoginName"]!=null)
				Name = Session["LoginName"].ToString();
			// Initial binding happens only on the first request. On postbacks the grid comes back
			// from view state, and the command handlers rebind as needed.
			if(!Page.IsPostBack)
			{
				if((Session["LoginName"]==null))
				{
					
					// CustomerId must be numeric, or Convert.ToInt32 throws. The return skips the
					// login redirect below.
					if((Request.Params["CustomerId"]!=null))
					{
						int CustomerId;
						CustomerId = System.Convert.ToInt32(Request.Params["CustomerId"].ToString());
						web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();
						DataGrid1.DataSource = customerDAO.getMyInformation(CustomerId);
						DataGrid1.DataBind();
						return;
					}
					Response.Redirect("../Login.aspx?Return=" + Request.Url.ToString());
				}
				else
				{
					Name = Session["LoginName"].ToString();
					BindData();
				}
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
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);

		}
		#endregion

	
		private void BindData()
		{
			web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();
			
			DataGrid1.DataSource = customerDAO.getMyInformation(Name);
			DataGrid1.DataBind();
		}

		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			// The grid must be rebound after EditItemIndex changes so the chosen row renders with
			// its edit template.
			DataGrid1.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		/// <summary>
		/// Maps the stored code "0" or "1" to display text. Any other value, null included, returns
		/// null.
		/// </summary>
		public string getSex(string virtualSex)
		{
			string strSex=null;
			switch(virtualSex)
			{
				case "0":
					strSex="男";
					break;
				case "1":
					strSex="女";
					break;
			}
			return strSex;
		}

		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex = -1;
			BindData();
		}

		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// These ids must match the row's edit template. If an id is missing, FindControl
			// returns null and reading Text throws.
			string realName = ((TextBox)(e.Item.FindControl("TextBox2"))).Text;
			string address = ((TextBox)(e.Item.FindControl("TextBox3"))).Text;

			RadioButtonList sexButton = (RadioButtonList)(e.Item.FindControl("RadioButtonList1"));
			string sex = sexButton.SelectedValue;

			string phone = ((TextBox)(e.Item.FindControl("TextBox4"))).Text;
			string email = ((TextBox)(e.Item.FindControl("TextBox5"))).Text;
			string qq=((TextBox)(e.Item.FindControl("TextBox6"))).Text;

			web.Code.CustomerVO customerVO = new web.Code.CustomerVO();
			customerVO.RealName = realName;
			customerVO.Address = address;
			customerVO.Sex = sex;
			customerVO.Phone = phone;
			customerVO.Email = email;
			customerVO.QQ = qq;

			web.Code.CustomerDAO customerDAO = new  web.Code.CustomerDAO();
			// The id is looked up from Name, the session login name copied in Page_Load. It is not
			// read from the grid row.
			customerVO.CustomerId = customerDAO.getUserId(Name);

			if(customerDAO.updateMyInformation(customerVO)!=0)
			{
				Response.Write("<script>alert('修改成功!')</script>");
				DataGrid1.EditItemIndex = -1;
				BindData();
			}
		}

		/// <summary>
		/// Holds the session login name for the current request, set in Page_Load. It stays null
		/// when nobody is logged in.
		/// </summary>
		private string Name=null;
	}
}
