/*
 * Lets the user pick one code from dm_jg for one of four place kinds, chosen by the type query
 * value. Page_Load binds the region list and the code list, sets the title and labels for the
 * type, and keeps the type in txttype. Changing the region rebinds the code list to codes whose
 * first two characters equal the region's xzqh value. cmdAdd moves at most one chosen code into
 * SelectedEmployeeList and copies it into txtempid and txtname; cmdDel removes it from the list
 * again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Mail;
using Admissions5.SystemFramework;
using Admissions5.Component;
namespace Web.Enrollment
{
	public class seljg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ListBox EmployeeList;
		protected System.Web.UI.WebControls.ListBox SelectedEmployeeList;
		
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdDel;
		
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;

		protected System.Web.UI.WebControls.TextBox txtempid;
	
		protected System.Web.UI.WebControls.TextBox txttype;
	
		protected System.Web.UI.WebControls.TextBox txtname;
		protected System.Web.UI.WebControls.DropDownList RegionDropDown;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			cmdCancel.Attributes.Add("onclick", "window.close()");		
			if (!Page.IsPostBack)
			{
				// BindDrop must run first, because BindEmp filters by the region selected after
				// binding. On first load, that is the placeholder at index 0.
				this.BindDrop(); 
				this.BindEmp();
				// Type values 1 to 4 choose the title and label texts. Any other value leaves them
				// unchanged.
				if(Request.QueryString["type"]=="1")
				{
					this.lbltitle.Text  ="出生地";
                    this.Label5.Text = "待选出生地：";
 					this.Label6.Text = "己选出生地：";
				}
				if(Request.QueryString["type"]=="2")
				{
					this.lbltitle.Text  ="籍贯地";
					this.Label5.Text = "待选籍贯地：";
					this.Label6.Text = "己选籍贯地：";
				}

				if(Request.QueryString["type"]=="3")
				{
					this.lbltitle.Text  ="户口所在地";
					this.Label5.Text = "待选户口所在地：";
					this.Label6.Text = "己选户口所在地：";
				}
				if(Request.QueryString["type"]=="4")
				{
					this.lbltitle.Text  ="档案所在地";
					this.Label5.Text = "待选档案所在地：";
					this.Label6.Text = "己选档案所在地：";
				}
				this.txttype.Text=Tools.IsNull(Request.QueryString["type"], "").ToString();
				// A double-click on either list clicks the matching server button through client
				// script, so it adds or removes an item just as the buttons do.
				this.EmployeeList.Attributes.Add("OnDblClick", "document.Form1.cmdAdd.click()");
				this.SelectedEmployeeList.Attributes.Add("OnDblClick", "document.Form1.cmdDel.click()");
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
			
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			this.RegionDropDown.SelectedIndexChanged += new System.EventHandler(this.drpxzqh_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion

		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void BindDrop()
		{
			string strSql="select dqmc,xzqh from dm_xzqh order by dqmc";
			Comm comm=new Comm();
			DataTable dt=comm.GetList(strSql).Tables[0];

			this.RegionDropDown.DataSource=dt.DefaultView;
			this.RegionDropDown.DataTextField="dqmc";
			this.RegionDropDown.DataValueField="xzqh";
			this.RegionDropDown.DataBind();
			// The placeholder is inserted after DataBind at index 0, so it becomes the first item
			// and the one selected by default.
			this.RegionDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindEmp()
		{
			// left(dm,2) compares the first two characters of each code with the selected region's
			// xzqh value, after SqlText escapes it.
			string strSql="select dm,dmmc from dm_jg where left(dm,2)='"+SqlText(this.RegionDropDown.SelectedValue)+"'";
			Comm comm=new Comm();
			DataTable dt=comm.GetList(strSql).Tables[0];
			this.EmployeeList.DataSource =dt.DefaultView;
			this.EmployeeList.DataBind();

		}
		
		private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindEmp();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Only one code may be chosen. Once the selected list has an item, further adds are
			// refused with an alert.
			if (this.SelectedEmployeeList.Items.Count > 0)
			{	
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('对不起，只能选取单个记录！')</script>");
			}
			else
			{
				if (this.EmployeeList.SelectedIndex > -1)
				{
					ListItem x = new ListItem();
					x.Value = this.EmployeeList.SelectedValue;
					x.Text = this.EmployeeList.SelectedItem.Text;
					// The chosen code and its text are also copied into txtempid and txtname.
					// Removing the item with cmdDel does not clear these boxes.
					this.txtempid.Text = this.EmployeeList.SelectedValue;
					this.txtname.Text = this.EmployeeList.SelectedItem.Text;
					this.SelectedEmployeeList.Items.Add(x);
				}
				else
				{
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('请选取行记录！')</script>");
				}
			}
		}

		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			if (this.SelectedEmployeeList.SelectedIndex > -1)
			{
				this.SelectedEmployeeList.Items.RemoveAt(this.SelectedEmployeeList.SelectedIndex);
			}
		}

		private void drpxzqh_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Runs the same query as BindEmp when the region changes, so the code list shows only
			// that region's codes.
			string strSql="select dm,dmmc from dm_jg where left(dm,2)='"+SqlText(this.RegionDropDown.SelectedValue)+"'";
			Comm comm=new Comm();
			DataTable dt=comm.GetList(strSql).Tables[0];
			this.EmployeeList.DataSource =dt.DefaultView;
			this.EmployeeList.DataBind();
		}

	}
}
