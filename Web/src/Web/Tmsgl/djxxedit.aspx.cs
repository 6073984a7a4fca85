/*
 * Lets a signed-in applicant edit their own zs_tmsxxb record, found by the sqbh and sfzh values
 * held in the loginbmh and loginbmhpwd session entries. Every request first checks the sign-in,
 * the sqksrq to sqjzrq window in zs_tjssqszb and the record's sqshzt. Any failed check hides tab1
 * and shows tab2 with a message. Otherwise the first load fills the dropdowns through BindDrop and
 * then copies the record into the form through BindData. Button1 saves the form through SaveData
 * as a single UPDATE keyed by the id kept in lblid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Infragistics.WebUI.WebDataInput;
namespace Web.Tmsgl
{
	public class djxxedit : System.Web.UI.Page
	{
		 
		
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
		protected System.Web.UI.WebControls.DropDownList drpsfqhb;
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
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.TextBox txtsqrhjqk;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblid;
		protected System.Web.UI.HtmlControls.HtmlTable tab2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox txtcet4;
		protected System.Web.UI.WebControls.TextBox txtcet6;
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with true ends the response, so nothing below runs for a visitor
			// without loginbmh.
			if(Session["loginbmh"]==null)
			{
				this.Response.Redirect("login.aspx",true);
				
			}
			else
			{
				// These headers mark the page as already expired and not cacheable, so going back
				// in the browser fetches a fresh copy with current checks instead of a stale form.
				Response.Buffer     =   true;   
                Response.ExpiresAbsolute   =   System.DateTime.Now.AddDays(-1);
                Response.Expires   =0;   
                Response.CacheControl   =   "no-cache";   
 
 				// Style 120 cut to varchar(10) keeps only the yyyy-mm-dd part, so both limits
 				// parse as midnight of their day.
 				DateTime jsrq=System.DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),sqjzrq,120) from zs_tjssqszb").ToString());
				DateTime ksrq=System.DateTime.Parse(new Comm().ExecuteScalar("select convert(varchar(10),sqksrq,120) from zs_tjssqszb").ToString());
				// Closing at jsrq plus one day keeps the whole last day open: with jsrq at
				// midnight of day D, requests are allowed until 00:00 of day D+1.
				if (System.DateTime.Now>=jsrq.AddDays(1))
				{
					lblmsg.Text="报名截止时间:"+jsrq.ToString("yyyy年MM月dd日")+", 已经过了报名时段,请与研究生院联系!";
					this.tab1.Visible=false;
					this.tab2.Visible=true;
					return;
				}
				// The comparison is inclusive, so at exactly midnight of ksrq the page is still
				// closed; it opens at any later moment.
				if (System.DateTime.Now<=ksrq)
				{
					lblmsg.Text="报名开放时间:"+ksrq.ToString("yyyy年MM月dd日")+"--"+jsrq.ToString("yyyy年MM月dd日");
					this.tab1.Visible=false;
					this.tab2.Visible=true;
					return;
				}
				
				// abs treats negative and positive sqshzt alike; only 0 lets the record be edited,
				// and any other value shows the review message.
				string strSql="select abs(sqshzt) from zs_tmsxxb where sqbh='"+SqlText(Session["loginbmh"])+"' and sfzh='"+SqlText(Session["loginbmhpwd"])+"'";
				int sqshzt=int.Parse(new Comm().ExecuteScalar(strSql));
				if (sqshzt!=0)
				{
					lblmsg.Text="该学生信息审核中．．．．不可以修改!";
					this.tab1.Visible=false;
					this.tab2.Visible=true;
					return;
				}

				// These checks also run on postbacks, so the panels are reset each time, but the
				// lists and fields are filled only once and then kept in ViewState.
				this.tab1.Visible=true;
				this.tab2.Visible=false;
				if(!this.IsPostBack)
				{
					BindDrop();
					BindData();
				
				}
			}
		}

		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'","''");
		}

		private void BindDrop()
		{
			this.drpbyyx.DataSource =new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
				this.drpbyyx.DataTextField="yxmc";
				this.drpbyyx.DataValueField="yxdm";
				this.drpbyyx.DataBind();
				// Each list gets a placeholder item with an empty value at index 0, so an
				// untouched list posts an empty string.
				this.drpbyyx.Items.Insert(0,new ListItem("--请选择--",""));

	
				//部门院系
		
					this.drpsqyx.DataSource =new Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
					this.drpsqyx.DataTextField="yxmc";
					this.drpsqyx.DataValueField="yxsh";
					this.drpsqyx.DataBind();
					this.drpsqyx.Items.Insert(0,new ListItem("--请选择--",""));

				// drpsqyx still shows its placeholder here, so this query filters on an empty
				// yxsh. BindData rebinds the list once the record's sqyxsh is selected. The nd
				// subquery expects zs_dwxx to hold a single row.
				this.drpsqzy.DataSource =new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + this.drpsqyx.SelectedValue + "' order by zydm").Tables[0].DefaultView;
				this.drpsqzy.DataTextField="zymc";
				this.drpsqzy.DataValueField="zydm";
				this.drpsqzy.DataBind();
				this.drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
			


		}

		private void BindData()
		{
			// Matches only the signed-in applicant's row; if none matches, the form stays as
			// BindDrop left it.
			string strSql="select * from zs_tmsxxb where sqbh='"+SqlText(Session["loginbmh"])+"' and sfzh='"+SqlText(Session["loginbmhpwd"])+"'";
			DataSet ds=new Comm().GetList(strSql);
			if (ds.Tables[0].Rows.Count>0)
			{
				// lblid keeps the record id across postbacks through ViewState and becomes the
				// WHERE key in SaveData.
				this.lblid.Text=Tools.IsNull(ds.Tables[0].Rows[0]["id"],"").ToString();
				this.txtxm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["xm"],"").ToString();
				PageCtrl.SetDrpValue(this.drpxb,Tools.IsNull(ds.Tables[0].Rows[0]["xb"],"").ToString());
				this.txtcsrq.Text=Tools.IsNull(ds.Tables[0].Rows[0]["csrq"],"").ToString();
				this.txtzjhm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["sfzh"],"").ToString();
				PageCtrl.SetDrpValue(this.drpbyyx,ds.Tables[0].Rows[0]["byyx"].ToString());
				this.txtbyzy.Text=Tools.IsNull(ds.Tables[0].Rows[0]["byzy"],"").ToString();
				this.txtbzyrs.Text=Tools.IsNull(ds.Tables[0].Rows[0]["bzyrs"],"").ToString();
				this.txtbzypm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["bzypm"],"").ToString();
				PageCtrl.SetDrpValue(this.drpsfqhb,ds.Tables[0].Rows[0]["sfqhb"].ToString());
				this.txtcet4.Text=Tools.IsNull(ds.Tables[0].Rows[0]["cet4cj"],"").ToString();
				this.txtcet6.Text=Tools.IsNull(ds.Tables[0].Rows[0]["cet6cj"],"").ToString();
				this.txtlxdh.Text=Tools.IsNull(ds.Tables[0].Rows[0]["lxdh"],"").ToString();
				this.txtzgbm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["tmzgbm"],"").ToString();
				this.txtyzbm.Text=Tools.IsNull(ds.Tables[0].Rows[0]["yzbm"],"").ToString();
				this.txtzgbmtxdz.Text=Tools.IsNull(ds.Tables[0].Rows[0]["zgbmtxdz"],"").ToString();
				// drpsqyx must be set before drpsqzy is rebound, because the zs_ss_zydm query
				// below reads its SelectedValue. The stored sqzydm can be selected only once
				// drpsqzy holds that yxsh's zydm values.
				PageCtrl.SetDrpValue(this.drpsqyx,Tools.IsNull(ds.Tables[0].Rows[0]["sqyxsh"],"").ToString());
				//绑定专业方向
				this.drpsqzy.DataSource =new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + this.drpsqyx.SelectedValue + "' order by zydm").Tables[0].DefaultView;
				this.drpsqzy.DataTextField="zymc";
				this.drpsqzy.DataValueField="zydm";
				this.drpsqzy.DataBind();
				this.drpsqzy.Items.Insert(0,new ListItem("--请选择--",""));
				PageCtrl.SetDrpValue(this.drpsqzy,Tools.IsNull(ds.Tables[0].Rows[0]["sqzydm"],"").ToString());
				this.txtsqrhjqk.Text=Tools.IsNull(ds.Tables[0].Rows[0]["sqrhjqk"],"").ToString();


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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// SaveData shows its own error message, so only the success message is shown here; the
		/// form is not reloaded after saving.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if (SaveData())
			{
				PageCtrl.ShowMessage(this,"保存成功!");
				return;
			}
		}

		private bool SaveData()
		{
			// Some text fields pass through Tools.StringToAlert and the rest through SqlText
			// before being placed in quotes. Every column is rewritten, including ones the user
			// left unchanged.
			string strSql="Update zs_tmsxxb";
			strSql=strSql+" set xm='"+Tools.StringToAlert(this.txtxm.Text)+"',";
			strSql=strSql+"xb='"+SqlText(this.drpxb.SelectedValue)+"',";
			strSql=strSql+"csrq='"+SqlText(this.txtcsrq.Text)+"',";
			strSql=strSql+"byyx='"+SqlText(this.drpbyyx.SelectedValue)+"',";
			strSql=strSql+"byzy='"+SqlText(this.txtbyzy.Text)+"',";
			strSql=strSql+"bzyrs='"+SqlText(this.txtbzyrs.Text)+"',";
			strSql=strSql+"bzypm='"+SqlText(this.txtbzypm.Text)+"',";
			strSql=strSql+"sfqhb='"+SqlText(this.drpsfqhb.SelectedValue)+"',";
			strSql=strSql+"cet4cj='"+Tools.StringToAlert(this.txtcet4.Text)+"',";
			strSql=strSql+"cet6cj='"+Tools.StringToAlert(this.txtcet6.Text)+"',";
			strSql=strSql+"lxdh='"+Tools.StringToAlert(this.txtlxdh.Text)+"',";
			strSql=strSql+"tmzgbm='"+Tools.StringToAlert(this.txtzgbm.Text)+"',";
			strSql=strSql+"yzbm='"+SqlText(this.txtyzbm.Text)+"',";
			strSql=strSql+"zgbmtxdz='"+Tools.StringToAlert(this.txtzgbmtxdz.Text)+"',";
			strSql=strSql+"sqyxsh='"+SqlText(this.drpsqyx.SelectedValue)+"',";
			strSql=strSql+"sqzydm='"+SqlText(this.drpsqzy.SelectedValue)+"',";
			strSql=strSql+"sqrhjqk='"+Tools.StringToAlert(this.txtsqrhjqk.Text)+"'";
			// Only the row whose id matches lblid changes, and BindData filled lblid from the
			// applicant's own record.
			strSql=strSql+" where id='"+SqlText(this.lblid.Text)+"'";
			// Any exception from the database call is caught, shown through PageCtrl.ShowMessage
			// and turned into a false result, so Button1_Click shows no success message.
			try
			{
				new Comm().ExecuteSql(strSql);
				return true;
			}
			catch(Exception ex)
			{
				PageCtrl.ShowMessage(this,"保存时发生错误,错误信息:"+Tools.StringToAlert(ex.Message));
				return false;
			}
		}

	 
	}
}
