/*
 * Shows a logged-in applicant their stored application record, but only while the window set in
 * zs_tjssqszb is open. Page_Load sends visitors without Session loginbmh to the login page and
 * turns off browser caching. It then compares now with the start and end dates; outside the window
 * it hides the form and shows a message instead. Inside the window, BindData loads the zs_tmsxxb
 * row whose sqbh equals the session value into the labels. The print button opens yxbPrint1.aspx,
 * which reads the same session key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	/// <summary>
	/// yxbPrint 的摘要说明。
	/// </summary>
	public class yxbPrint : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label MessageLabel;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlTable FormTable;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.Label NameLabel;
		protected System.Web.UI.WebControls.Label GenderLabel;
		protected System.Web.UI.WebControls.Label BirthDateLabel;
		protected System.Web.UI.WebControls.Label GraduateCollegeLabel;
		protected System.Web.UI.WebControls.Label GraduateMajorLabel;
		protected System.Web.UI.WebControls.Label ApplicantCountLabel;
		protected System.Web.UI.WebControls.Label MajorRankLabel;
		protected System.Web.UI.WebControls.Label ExemptionFlagLabel;
		protected System.Web.UI.WebControls.Label PhoneLabel;
		protected System.Web.UI.WebControls.Label IdentityCodeLabel;
		protected System.Web.UI.WebControls.Label PostalCodeLabel;
		protected System.Web.UI.WebControls.Label AddressLabel;
		protected System.Web.UI.WebControls.Label AppliedCollegeLabel;
		protected System.Web.UI.WebControls.Label AppliedMajorLabel;
		protected System.Web.UI.WebControls.Label lblcet4;
		protected System.Web.UI.WebControls.Label lblcet6;
		protected System.Web.UI.WebControls.Label ApplicationStatusLabel;
		protected System.Web.UI.WebControls.Label ApplicationNoLabel;
		protected System.Web.UI.WebControls.Label ReportedFlagLabel;
		protected System.Web.UI.WebControls.Label ExamNoLabel;
		protected System.Web.UI.HtmlControls.HtmlTableRow ExamNoRow;
		protected System.Web.UI.WebControls.Label PostalCodeText;
		protected System.Web.UI.WebControls.Label AddressText;
		protected System.Web.UI.HtmlControls.HtmlTable NoticeTable;
	
		/// <summary>
		/// Visitors without Session loginbmh go to login.aspx, with the lx query value passed on as
		/// oid; the true argument ends the response so nothing below runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Session["loginbmh"]==null)
				Response.Redirect("login.aspx?oid="+ Tools.IsNull(Request.QueryString["lx"],"").ToString(),true);
			else
			{
				//禁止浏览器缓存
				Response.Buffer=true;
				// A past absolute expiry plus Expires 0 and no-cache make browsers refetch the
				// page rather than show a stored copy.
				Response.ExpiresAbsolute =DateTime.Now.AddDays(-1);
				Response.Expires=0;
				Response.CacheControl="no-cache";
				string sql;
				// Style 120 cut to 10 characters gives yyyy-mm-dd, which DateTime.Parse reads back
				// as midnight of that day.
				sql="select convert(varchar(10),sqjzrq,120) from zs_tjssqszb";
				DateTime dt1 = DateTime.Parse(new Comm().ExecuteScalar(sql).ToString());
				sql = "select convert(varchar(10),sqksrq,120) from zs_tjssqszb";
				DateTime dt2 = DateTime.Parse(new Comm().ExecuteScalar(sql).ToString());
				// Adding one day keeps the end date itself open: with end day D, the form closes
				// at the midnight that starts the day after D.
				if(DateTime.Now>=dt1.AddDays(1))
				{
					MessageLabel.Text = "报名截止时间:"+dt1.ToString("yyyy年MM月dd日")+", 已经过了报名时段,请与研究生院联系!";
					FormTable.Visible = false;
					NoticeTable.Visible = true;
				}
				else if(DateTime.Now<=dt2)
				{
					// This branch is reached only before the end cutoff. A time at or before
					// midnight of the start day counts as not yet open, so any moment after that
					// midnight is open.
					MessageLabel.Text = "报名开放时间:"+dt2.ToString("yyyy年MM月dd日") + "--" + dt1.ToString("yyyy年MM月dd日");
					FormTable.Visible = false;
					NoticeTable.Visible = true;
				}
				else
				{
					// Bound only on the first request, so the labels are read from the database
					// once per visit.
					if (!Page.IsPostBack)
						BindData();
				}
			}
		}
		//BindData
		private void BindData()
		{
			string sql;
			// byyx is selected twice: the raw code as yxdm for the check below, and the college
			// name from dm_gdyxdw under byyx. Flags become 是 or 否 in SQL, and CET scores get a
			// level prefix only when not empty.
			sql = "select xm,xb,convert(varchar(10),csrq,120) csrq,byyx as yxdm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),byzy,bzyrs,bzypm,case when isnull(sfqhb,'0')='1' then '是' else '否' end sfqhb,";
			sql = sql + "case when isnull(cet4cj,'')<>''then '四级：'+cet4cj else cet4cj end cet4cj ,case when isnull(cet6cj,'')<>'' then '六级：'+cet6cj else cet6cj end cet6cj,lxdh,tmzgbm,yzbm,zgbmtxdz,";
			// Applied college and major names are looked up for the year held in zs_dwxx.zsnd.
			sql = sql + "sqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh),";
			sql = sql + "sqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh),";
			// Quotes in the session value are doubled before it goes into the literal.
			sql = sql + "sqrhjqk ,txdz_ks,yzbm_ks,case when isnull(sbldbj,0)='1' then '是' else '否' end  sbld,bkxh  from zs_tmsxxb where sqbh='"+ Convert.ToString(Session["loginbmh"]).Replace("'","''") +"'";
			DataTable dt = new Comm().GetList(sql).Tables[0];
			// With no matching row every label keeps its markup text.
			if(dt.Rows.Count>0)
			{
				ApplicationNoLabel.Text = Session["loginbmh"].ToString();
				NameLabel.Text = dt.Rows[0]["xm"].ToString();
				GenderLabel.Text = dt.Rows[0]["xb"].ToString();
				BirthDateLabel.Text = dt.Rows[0]["csrq"].ToString();
				GraduateCollegeLabel.Text = dt.Rows[0]["byyx"].ToString();
				GraduateMajorLabel.Text = dt.Rows[0]["byzy"].ToString();
				ApplicantCountLabel.Text = dt.Rows[0]["bzyrs"].ToString();
				MajorRankLabel.Text = dt.Rows[0]["bzypm"].ToString();
				ExemptionFlagLabel.Text = dt.Rows[0]["sfqhb"].ToString();
				lblcet4.Text = dt.Rows[0]["cet4cj"].ToString();
				lblcet6.Text = dt.Rows[0]["cet6cj"].ToString();
				PhoneLabel.Text = dt.Rows[0]["lxdh"].ToString();
				IdentityCodeLabel.Text = dt.Rows[0]["tmzgbm"].ToString();
				PostalCodeLabel.Text = dt.Rows[0]["yzbm"].ToString();
				AddressLabel.Text = dt.Rows[0]["zgbmtxdz"].ToString();
				AppliedCollegeLabel.Text = dt.Rows[0]["sqyx"].ToString();
				AppliedMajorLabel.Text = dt.Rows[0]["sqzy"].ToString();
				// sqrhjqk is decoded from HTML entities before display.
				ApplicationStatusLabel.Text = Server.HtmlDecode(dt.Rows[0]["sqrhjqk"].ToString());
				AddressText.Text = dt.Rows[0]["txdz_ks"].ToString();
				PostalCodeText.Text = dt.Rows[0]["yzbm_ks"].ToString();
				ReportedFlagLabel.Text = dt.Rows[0]["sbld"].ToString();
				ExamNoLabel.Text = dt.Rows[0]["bkxh"].ToString();
				// The exam number row shows only when the graduating-college code equals 10288;
				// any other code hides it.
				if(dt.Rows[0]["yxdm"].ToString()=="10288")
					ExamNoRow.Visible =true;
				else
					ExamNoRow.Visible =false;
			}
		}
		
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// The script is written straight into the response, so the new window opens in the
			// browser after this postback returns.
			Response.Write("<script>window.open('yxbPrint1.aspx');</script>");
		}
}
}
