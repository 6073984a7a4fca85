/*
 * Lets a user pick one institution from a database list, or type one in, and holds the pick in a
 * one-entry selected list and in txtempid and txtname. The query string value "type" sets the
 * captions in Page_Load and picks the table BindEmp reads: values 1 and 2 read one table, and
 * values 3 to 6 read another. BindEmp fills the candidate list on first load and again on each
 * search. cmdAdd_Click adds the highlighted candidate and Button1_Click adds the typed text, but
 * only while the selected list is empty, so cmdDel_Click must clear it before another pick.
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
	/// Summary description for seldw.
	/// </summary>
	public class seldw : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.TextBox txtsearch;
		protected System.Web.UI.WebControls.Label lblgjz;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			cmdCancel.Attributes.Add("onclick","window.close()");
			// Binding happens on first load only. Rebinding on a postback would rebuild the list
			// and lose the item the user highlighted before the click handlers read it.
			if(!Page.IsPostBack)
			{
				// txtsearch is still empty here, so the first load lists the whole table for the
				// type.
				BindEmp();
				if(Request.QueryString["type"]=="1")
				{
					lbltitle.Text = "获学士学位单位";
					Label5.Text = "待选学士学位单位：";
					Label6.Text = "己选学士学位单位：";
				}
				if(Request.QueryString["type"]=="2")
				{
					lbltitle.Text = "本科毕业单位";
					Label5.Text = "待择本科毕业单位：";
					Label6.Text = "己选本科毕业单位：";
				}
				if(Request.QueryString["type"]=="3")
				{
					lbltitle.Text = "硕士学位单位";
					Label5.Text = "待选硕士学位单位：";
					Label6.Text = "己选硕士学位单位：";
				}
				if(Request.QueryString["type"]=="4")
				{
					lbltitle.Text = "硕士毕业单位";
					Label5.Text = "待选硕士毕业单位：";
					Label6.Text = "己选硕士毕业单位：";
				}
				if(Request.QueryString["type"]=="5")
				{
					lbltitle.Text = "博士学位单位";
					Label5.Text = "待选博士学位单位：";
					Label6.Text = "己选博士学位单位：";
				}
				if(Request.QueryString["type"]=="6")
				{
					lbltitle.Text = "博士毕业单位";
					Label5.Text = "待选博士毕业单位：";
					Label6.Text = "己选博士毕业单位：";
				}
                // The type travels with the form in txttype. Tools.IsNull supplies the fallback
                // when the query string has no type.
                txttype.Text = Tools.IsNull(Request.QueryString["type"],"").ToString();
				// A double-click on either list clicks the matching button, so that gesture goes
				// through the same server handlers.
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
			this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindEmp()
		{
			string strSql="";
			// The list text is the code joined to the name, and the value is the bare code.
			if(Request.QueryString["type"]=="1" || Request.QueryString["type"]=="2")
			{
				strSql+="select yxdm+yxmc as yxmc,yxdm from dm_xsxwdw_bs where 1=1";
				// Quotes in the search text are doubled before it goes into the LIKE pattern,
				// which matches the text anywhere in the name.
				if(txtsearch.Text.Trim()!="")
					strSql+=" and yxmc like '%"+txtsearch.Text.Replace("'","''")+"%'";
				strSql+=" order by yxdm";
			}
			if(Request.QueryString["type"]=="3" || Request.QueryString["type"]=="4" || Request.QueryString["type"]=="5" || Request.QueryString["type"]=="6")
			{
				// The columns are aliased to yxmc and yxdm so that both branches bind the same
				// column names.
				strSql+="select dwdm+dwmc as yxmc,dwdm as yxdm from zs_yzdw_bs where 1=1";
				if(txtsearch.Text.Trim()!="")
					strSql+=" and dwmc like '%"+txtsearch.Text.Replace("'","''")+"%' ";
				strSql+=" order by yxdm";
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
			// The selected list holds at most one entry. Every alert on this page uses the key
			// "1", so at most one alert is registered per request.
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
					// The pick is also copied to txtempid and txtname. cmdDel_Click does not clear
					// them.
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

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			BindEmp(); 
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(lstSelEmp.Items.Count>0)
			{
				Page.RegisterStartupScript("1","<script language=javascript>alert('对不起，只能添加单个记录！')</script>");                   				
			}
			else 
			{
				if(TextBox1.Text.Trim()!="")
				{
					System.Web.UI.WebControls.ListItem tmpItemEmp=new System.Web.UI.WebControls.ListItem();
					// A typed entry has no code from the table, so the fixed value "00000" is
					// stored as its code in both the list and txtempid.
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
