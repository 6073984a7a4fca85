/*
 * Shows the registration form only while today is inside the window stored in zs_tjssqszb, fills
 * the graduate-school, department and major lists, and on submit writes one row into zs_tmsxxb.
 * Page_Load checks the window and binds the lists, but only on the first request.
 * drpsqyx_SelectedIndexChanged refills the majors whenever the department changes. Button1_Click
 * runs SaveData under a process-wide lock. SaveData derives the next sqbh from the table and
 * inserts positional values. Button1_Click then passes that sqbh to result.aspx through
 * Session["sqbh"].
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using Admissions5.Component;
using System.Data.SqlClient;
using Admissions5.SystemFramework;


namespace Web.Tmsgl
{
	/// <summary>
	/// register1 的摘要说明。
	/// </summary>
	public class register1 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.DropDownList drpxb;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.DropDownList drpbyyx;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.TextBox txtbyzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
		protected System.Web.UI.WebControls.TextBox txtbzyrs;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.TextBox txtbzypm;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator18;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtzgbm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtyzbm;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.TextBox txtzgbmtxdz;
		protected System.Web.UI.WebControls.DropDownList drpsqyx;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.DropDownList drpsqzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
		protected System.Web.UI.WebControls.TextBox txtsqrhjqk;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlTable tab2;
		protected System.Web.UI.WebControls.DropDownList drpsfqhb;
		protected System.Web.UI.WebControls.TextBox txtcet4;
		protected System.Web.UI.WebControls.TextBox txtcet6;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		/// <summary>
		/// Static, so it is shared by every request in this application domain; holding it around
		/// SaveData keeps two submissions in this process from reading the same max(sqbh) and
		/// building the same number.
		/// </summary>
		private static readonly object saveLock=new object();

		/// <summary>
		/// Everything here runs only on the first request, never on postbacks, so the window is
		/// checked when the form is opened, not when it is submitted.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				// A client-side confirm prompt; if the user cancels, the postback does not happen
				// and Button1_Click never runs.
				Button1.Attributes.Add("onclick","return confirm('提交信息后不可以修改,确认提交信息吗?,')"); 
				Session.Remove("loginbmh");
				Session.Remove("loginbmhpwd");
				
				// These settings mark the response as already expired and not cacheable, so the
				// browser fetches the form again instead of showing a stored copy.
				Response.Buffer=true;   
				Response.ExpiresAbsolute=System.DateTime.Now.AddDays(-1);
				Response.Expires=0;   
				Response.CacheControl="no-cache";


				// Style 120 gives yyyy-mm-dd and varchar(10) keeps only the date part, so both
				// values parse to midnight; ExecuteScalar uses only the first row's value.
				DateTime sqjzrq=DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),sqjzrq,120) from zs_tjssqszb").ToString());
				DateTime sqkrq=DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),sqksrq,120) from zs_tjssqszb").ToString());
				// Adding a day keeps the whole close date open: with sqjzrq at midnight of day D,
				// the form is hidden from midnight of D+1 onward.
				if(DateTime.Now>=sqjzrq.AddDays(1))
				{
					lblmsg.Text="报名截止时间:"+sqjzrq.ToString("yyyy年MM月dd日")+", 已经过了报名时段,请与研究生院联系!";
					tab1.Visible=false;
					tab2.Visible=true;
				}
				else if(DateTime.Now<=sqkrq)
				{
					// Now <= sqkrq is still true at exactly midnight of the opening day, so the
					// form appears from just after that moment.
					lblmsg.Text="报名开放时间:"+sqkrq.ToString("yyyy年MM月dd日")+"--"+sqjzrq.ToString("yyyy年MM月dd日");
					tab1.Visible=false;
					tab2.Visible=true;
				}
				else
				{
					tab1.Visible=true;
					tab2.Visible=false;
				}
			}
		}
		/// <summary>
		/// Fills three lists and puts an empty-valued placeholder at the top of each. The
		/// department and major queries are restricted to zs_dwxx.zsnd, the same year SaveData uses
		/// as the sqbh prefix.
		/// </summary>
		private void BindDrop()
		{	
			//绑定毕业院校
			this.drpbyyx.DataSource =new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxmc");
			this.drpbyyx.DataTextField="yxmc";
			this.drpbyyx.DataValueField="yxdm";
			this.drpbyyx.DataBind();
			this.drpbyyx.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定院系
			this.drpsqyx.DataSource =new Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
			this.drpsqyx.DataTextField="yxmc";
			this.drpsqyx.DataValueField="yxsh";
			this.drpsqyx.DataBind();
			this.drpsqyx.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定专业
			this.drpsqzy.DataSource =new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='"+this.drpsqyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			// In the query above, drpsqyx has only just been bound and has no selection. Its
			// SelectedValue is therefore the placeholder's empty string, and the major list holds
			// only rows matching yxsh=''.
			this.drpsqzy.DataTextField="zymc";
			this.drpsqzy.DataValueField="zydm";
			this.drpsqzy.DataBind();
			this.drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));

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
			this.drpsqyx.SelectedIndexChanged += new System.EventHandler(this.drpsqyx_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebinds the majors for the chosen department, doubling single quotes so the value stays
		/// inside the SQL literal; choosing the placeholder filters on yxsh=''.
		/// </summary>
		private void drpsqyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpsqzy.DataSource =new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='"+this.drpsqyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			this.drpsqzy.DataTextField="zymc";
			this.drpsqzy.DataValueField="zydm";
			this.drpsqzy.DataBind();
			this.drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(!this.Page.IsValid)
			{
				return;
			}
			//插入报名信息表
			string re;
			lock(saveLock)
			{
				re=SaveData();
			}
			// SaveData returns an empty string after showing its own error, so on failure the user
			// stays on the form with the entered values.
			if(re!="")
			{
				// result.aspx reads the new number from this key.
				Session["sqbh"]=re;
				Response.Redirect("result.aspx");
			}
		}
		//插入报名信息表
		private string SaveData()
		{
			// nd is the prefix of every generated sqbh.
			string nd=new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString();
			string sqbh="";
			// An empty table starts numbering at 0001, because max over no rows would yield NULL.
			if(int.Parse(new Comm().ExecuteScalar("select count(id) from zs_tmsxxb").ToString())==0)
			{
				sqbh=nd+"0001";
			}
			else
			{
				// Prefixing '1' before converting keeps the leading zeros. A highest suffix of
				// 0041 becomes 10041, plus one gives 10042, and right(...,4) returns 0042, so sqbh
				// becomes nd followed by 0042. The max covers all rows regardless of year, and a
				// suffix of 9999 rolls over to 0000.
				sqbh=nd+new Comm().ExecuteScalar("select right(max(convert(int,'1'+right(sqbh,4)))+1,4) from zs_tmsxxb").ToString();
			}
			// Insert ... Select has no column list, so the values must match zs_tmsxxb's columns
			// in number and order; adding or reordering a column changes what lands where.
			string insert="Insert Into zs_tmsxxb";
			// Fields passed through StringToAlert lose their single quotes, while the others have
			// them doubled, so only the latter keep apostrophes.
			insert+=" Select '"+sqbh+"','"+StringToAlert(txtxm.Text)+"',";
				insert+="'"+StringToAlert(txtzjhm.Text)+"',";
				insert+="null,";
				insert+="'"+drpxb.SelectedValue.Replace("'","''")+"',";
				insert+="'"+txtcsrq.Text.Replace("'","''")+"',";
				insert+="'"+drpbyyx.SelectedValue.Replace("'","''")+"',";
				insert+="'"+StringToAlert(txtbyzy.Text)+"',";
				insert+="'"+txtbzyrs.Text.Replace("'","''")+"',";
				insert+="'"+txtbzypm.Text.Replace("'","''")+"',";
				insert+="'"+drpsfqhb.SelectedValue.Replace("'","''")+"',";
				insert+="'"+StringToAlert(txtcet4.Text)+"',";
				insert+="'"+StringToAlert(txtcet6.Text)+"',";
				insert+="'"+StringToAlert(txtlxdh.Text)+"',";
				insert+="'"+StringToAlert(txtzgbm.Text)+"',";
				insert+="'"+txtyzbm.Text.Replace("'","''")+"',";
				insert+="'"+txtzgbmtxdz.Text.Replace("'","''")+"',";
				insert+="'"+drpsqyx.SelectedValue.Replace("'","''")+"',";
				insert+="'"+drpsqzy.SelectedValue.Replace("'","''")+"',";
				insert+="'"+txtsqrhjqk.Text.Replace("'","''")+"',";
				// The trailing literals fill the remaining columns with two '0' values and nulls.
				insert+="'0','0',null,null,null,null,null,null,null,null,null,null";
			
			try
			{
				new Comm().ExecuteSql(insert);
				return sqbh;
			}
			catch(Exception err)
			{
				// Any database error is shown through PageCtrl.ShowMessage with line breaks and
				// quotes stripped from its message, and the empty return tells Button1_Click not
				// to redirect.
				PageCtrl.ShowMessage(this,"保存时发生错误,错误信息:"+StringToAlert(err.Message)); 
				return "";
			}
		}
		/// <summary>
		/// Removes CR and LF, turns double quotes (char 34) into spaces (char 32) and drops single
		/// quotes. For example, He said "it's" becomes He said  its with a trailing space.
		/// </summary>
		public string StringToAlert(string value) 
		{   string text=value.Replace("\n","");   
			text=text.Replace("\r","");  
			text=text.Replace(Convert.ToChar(34),Convert.ToChar(32));   
			text=text.Replace("'","");   
			return text; 
		}
	}
}
