/*
 * Lets a user pick one place code into a one-entry selected list and into txtempid and txtname,
 * with the choices narrowed by a region drop-down. BindDrop fills the drop-down. BindEmp, and the
 * drop-down's change handler, list the codes whose first two characters equal the chosen region
 * value. The query string type changes only the captions and is copied to txttype. An add is
 * refused while the selected list holds an entry.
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
	/// Summary description for seljg.
	/// </summary>
	public class seljg : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.DropDownList drpxzqh;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			cmdCancel.Attributes.Add("onclick","window.close()");
			if(!Page.IsPostBack)
			{
				// BindDrop must run first because BindEmp filters on drpxzqh.SelectedValue.
				BindDrop();
				BindEmp();
				if(Request.QueryString["type"]=="1")
				{
					lbltitle.Text = "出生地";
					Label5.Text = "待选出生地：";
					Label6.Text = "己选出生地：";
				}
				if(Request.QueryString["type"]=="2")
				{
					lbltitle.Text = "籍贯地";
					Label5.Text = "待选籍贯地：";
					Label6.Text = "己选籍贯地：";
				}
				if(Request.QueryString["type"]=="3")
				{
					lbltitle.Text = "户口所在地";
					Label5.Text = "待选户口所在地：";
					Label6.Text = "己选户口所在地：";
				}
				if(Request.QueryString["type"]=="4")
				{
					lbltitle.Text = "档案所在地";
					Label5.Text = "待选档案所在地：";
					Label6.Text = "己选档案所在地：";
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
			this.drpxzqh.SelectedIndexChanged += new System.EventHandler(this.drpxzqh_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{
			// The result is bound without naming a table, so the drop-down reads dqmc as its text
			// and xzqh as its value from the first table.
			drpxzqh.DataSource = new Comm().GetList("select dqmc,xzqh from dm_xzqh order by dqmc");
			drpxzqh.DataTextField="dqmc";
			drpxzqh.DataValueField="xzqh";   
			drpxzqh.DataBind();
			// The placeholder is inserted after DataBind, which would otherwise replace it. Its
			// empty value is what BindEmp reads until a region is chosen.
			drpxzqh.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
		}

		private void BindEmp()
		{
			// The region value is matched against the first two characters of dm, so region "11"
			// lists codes such as "1101". Quotes are doubled before the value is spliced into the
			// SQL literal.
			string strSql="select dm,dmmc from dm_jg where left(dm,2)='"+drpxzqh.SelectedValue.Replace("'","''")+"'";
			
			lstEmp.DataSource = new Comm().GetList(strSql).Tables[0].DefaultView;         
			lstEmp.DataBind();
		}

		private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();        
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Only one entry is allowed in the selected list, so cmdDel must remove it before
			// another add.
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
					// The code and text are copied to txtempid and txtname as well. Removing the
					// entry later leaves these copies as they are.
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
			if(lstSelEmp.SelectedIndex>-1)
			{
				lstSelEmp.Items.RemoveAt(lstSelEmp.SelectedIndex);
			}
		}

		/// <summary>
		/// This runs on the postback after the region changes. It repeats BindEmp's query, so the
		/// list is rebuilt and any highlight in it is lost.
		/// </summary>
		private void drpxzqh_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strSql="select dm,dmmc from dm_jg where left(dm,2)='"+drpxzqh.SelectedValue.Replace("'","''")+"'";
			lstEmp.DataSource = new Comm().GetList(strSql).Tables[0].DefaultView;         
			lstEmp.DataBind();
		}
	}
}
