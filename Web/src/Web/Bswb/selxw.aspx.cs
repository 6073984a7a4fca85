/*
 * Lets a user pick one entry from dm_xwlx_bs into a one-entry selected list and into txtempid and
 * txtname. BindEmp lists the table ordered by dm and narrows it by drplb when drplb carries a
 * non-empty value. It runs on first load and whenever drplb changes. Only type 1 sets the
 * captions, and every type value is copied to txttype.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Microsoft.Web.UI.WebControls;

namespace Web.Bswb
{
	/// <summary>
	/// Summary description for DegreeTypePage.
	/// </summary>
	public class DegreeTypePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ListBox lstEmp;
		protected System.Web.UI.WebControls.ListBox lstSelEmp;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdDel;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtempid;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtname;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label lblmlmc;
		protected System.Web.UI.WebControls.DropDownList drplb;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			cmdCancel.Attributes.Add("onclick","window.close()");
			// Binding happens on first load only, so a postback keeps the highlighted item for the
			// click handlers.
			if(!Page.IsPostBack)
			{
				BindEmp();
				if(Request.QueryString["type"]=="1")
				{
					lbltitle.Text = "最后学位";
					Label5.Text = "待选最后学位：";
					Label6.Text = "己选最后学位：";
				}
				txttype.Text = Tools.IsNull(Request.QueryString["type"],"").ToString();
				lstEmp.Attributes.Add("OnDblClick","document.Form1.cmdAdd.click()");
				lstSelEmp.Attributes.Add("OnDblClick","document.Form1.cmdDel.click()");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.drplb.SelectedIndexChanged += new System.EventHandler(this.drplb_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindEmp()
		{
			string strSql="";
			strSql+="select * from dm_xwlx_bs where 1=1";
			if(drplb.SelectedValue!="")
				strSql+=" and left(dm,1)='"+drplb.SelectedValue.Replace("'","''")+"'";
			strSql+=" order by dm";
			
			lstEmp.DataSource = new Comm().GetList(strSql).Tables[0].DefaultView;         
			lstEmp.DataBind();
		}

		private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();        
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// The selected list holds at most one entry, so an add while one is present only
			// raises an alert.
			if(lstSelEmp.Items.Count>0)
			{
				Page.RegisterStartupScript("1","<script language=javascript>alert('对不起，只能选取单个记录！')</script>");                   				
			}
			else 
			{
				if(lstEmp.SelectedIndex>-1)
				{
					System.Web.UI.WebControls.ListItem tmpItemEmp=new System.Web.UI.WebControls.ListItem();
					tmpItemEmp.Value=lstEmp.SelectedValue;
					tmpItemEmp.Text=lstEmp.SelectedItem.Text;
					// The code and text are copied to txtempid and txtname. Removing the entry
					// later leaves these copies as they are.
					txtempid.Text = lstEmp.SelectedValue;
					txtname.Text = lstEmp.SelectedItem.Text;
					lstSelEmp.Items.Add(tmpItemEmp);
				}
				else
				{
					Page.RegisterStartupScript("1","<script language=javascript>alert('请选取行记录！')</script>");                   
				}
			}
		}

		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			// Only the highlighted selected entry is removed. With nothing highlighted, the
			// handler does nothing.
			if(lstSelEmp.SelectedIndex>-1)
			{
				lstSelEmp.Items.RemoveAt(lstSelEmp.SelectedIndex);
			}
		}

		/// <summary>
		/// The candidate list is rebuilt on the postback after drplb changes, which clears any
		/// highlight in it.
		/// </summary>
		private void drplb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();        
		}

	}
}
