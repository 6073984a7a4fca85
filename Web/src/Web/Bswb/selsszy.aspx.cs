/*
 * Lets a user choose one major from a list narrowed by a category drop-down, or type one in, and
 * holds the pick in a one-entry selected list and in txtempid and txtname. The query string type
 * sets the captions and picks the table. Types 1, 2 and 5 read one table and show the code joined
 * to the name. Types 3 and 4 read another table and show the name alone. BindEmp builds the list
 * from the type and drpml, and changing drpml rebinds it. cmdAdd_Click and Button1_Click each add
 * only while the selected list is empty.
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
	/// Summary description for selsszy.
	/// </summary>
	public class selsszy : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.DropDownList drpml;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			cmdCancel.Attributes.Add("onclick","window.close()");
			if(!Page.IsPostBack)
			{
				// BindEmp runs before drpml is filled, so drpml has no selection yet and the first
				// load lists the whole table for the type.
				BindEmp();
				if(Request.QueryString["type"]=="1")
				{
					lbltitle.Text = "硕士毕业专业";
					Label5.Text = "待选硕士毕业专业：";
					Label6.Text = "己选硕士毕业专业：";
				}
				if(Request.QueryString["type"]=="2")
				{
					lbltitle.Text = "硕士学位专业";
					Label5.Text = "待选硕士学位专业：";
					Label6.Text = "己选硕士学位专业：";
				}
				if(Request.QueryString["type"]=="3")
				{
					lbltitle.Text = "本科毕业专业";
					Label5.Text = "待选本科毕业专业：";
					Label6.Text = "己选本科毕业专业：";
				}
				if(Request.QueryString["type"]=="4")
				{
					lbltitle.Text = "学士学位专业";
					Label5.Text = "待选学士学位专业：";
					Label6.Text = "己选学士学位专业：";
				}
				if(Request.QueryString["type"]=="5")
				{
					lbltitle.Text = "博士学位专业";
					Label5.Text = "待选博士学位专业：";
					Label6.Text = "己选博士学位专业：";
				}
				// Categories come from xk_ml, with mlmc as the text and mldm as the value. The
				// placeholder goes in after DataBind so that the bind does not replace it.
				drpml.DataSource = new Comm().GetList("select * from xk_ml").Tables[0].DefaultView;
				drpml.DataTextField="mlmc";
				drpml.DataValueField="mldm";
				drpml.DataBind();
				drpml.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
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
			this.drpml.SelectedIndexChanged += new System.EventHandler(this.drpml_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindEmp()
		{
			string strSql="";
			// The columns are aliased to jwzymc and jwzydm in both branches, so the list binds the
			// same names whichever table is read.
			if(Request.QueryString["type"]=="1" || Request.QueryString["type"]=="2"|| Request.QueryString["type"]=="5")
			{
				strSql+="select zydm+zymc jwzymc,zydm jwzydm from zs_hsszydm where 1=1";
				if(drpml.SelectedValue!="")
					strSql+=" and left(zydm,2)='"+drpml.SelectedValue.Replace("'","''")+"'";
				strSql+=" order by zydm";
			}
			if(Request.QueryString["type"]=="3" || Request.QueryString["type"]=="4" )
			{
				// For types 3 and 4 the text is the name alone, while the value is still the code.
				strSql+="select zymc as jwzymc,zydm jwzydm from zs_xs_zydm where 1=1";
				if(drpml.SelectedValue!="")
					strSql+=" and left(zydm,2)='"+drpml.SelectedValue.Replace("'","''")+"'";
				strSql+=" order by zydm";
			}
			lstEmp.DataSource = new Comm().GetList(strSql).Tables[0].DefaultView;         
			lstEmp.DataBind();
		}

		private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();        
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Only one entry is allowed. All alerts here share the key "1", so at most one alert
			// is registered per request.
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
					// The code and text are copied to txtempid and txtname. cmdDel_Click does not
					// clear them.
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

		private void drpml_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// The same one-entry rule as cmdAdd_Click applies, but the entry comes from the text
			// in TextBox1.
			if(lstSelEmp.Items.Count>0)
			{
				Page.RegisterStartupScript("1","<script language=javascript>alert('对不起，只能添加单个记录！')</script>");                   				
			}
			else 
			{
				if(TextBox1.Text.Trim()!="")
				{
					System.Web.UI.WebControls.ListItem tmpItemEmp=new System.Web.UI.WebControls.ListItem();
					// A typed major has no table code, so the fixed value "00000" is stored as its
					// code in the list and in txtempid.
					tmpItemEmp.Value="00000";
					tmpItemEmp.Text=TextBox1.Text;
					txtempid.Text = "00000";
					txtname.Text = TextBox1.Text;
					lstSelEmp.Items.Add(tmpItemEmp);
				}
				else
				{
					Page.RegisterStartupScript("1","<script language=javascript>alert('请添加记录！')</script>");                   
				}
			}
		}
	}
}
