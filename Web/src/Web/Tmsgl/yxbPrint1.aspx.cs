/*
 * Renders a print layout of the logged-in applicant's record, filled by the same query and field
 * mapping as yxbPrint. It checks neither the login session nor the application window. It relies
 * on the Session loginbmh value that yxbPrint also requires, since it is opened from that page's
 * print button. Data is read once, on the first request.
 */
using System;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	/// <summary>
	/// yxbPrint1 的摘要说明。
	/// </summary>
	public class yxbPrint1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label ViewGenderLabel;
		protected System.Web.UI.WebControls.Label ViewBirthDateLabel;
		protected System.Web.UI.WebControls.Label ViewGraduateCollegeLabel;
		protected System.Web.UI.WebControls.Label ViewGraduateMajorLabel;
		protected System.Web.UI.WebControls.Label ViewApplicantCountLabel;
		protected System.Web.UI.WebControls.Label ViewMajorRankLabel;
		protected System.Web.UI.WebControls.Label ViewExemptionFlagLabel;
		protected System.Web.UI.WebControls.Label ViewPhoneLabel;
		protected System.Web.UI.WebControls.Label ViewIdentityCodeLabel;
		protected System.Web.UI.WebControls.Label ViewPostalCodeLabel;
		protected System.Web.UI.WebControls.Label ViewAddressLabel;
		protected System.Web.UI.WebControls.Label ViewAppliedCollegeLabel;
		protected System.Web.UI.WebControls.Label ViewAppliedMajorLabel;
		protected System.Web.UI.WebControls.Label lblcet4;
		protected System.Web.UI.WebControls.Label lblcet6;
		protected System.Web.UI.WebControls.Label ViewApplicationNoLabel;
		protected System.Web.UI.WebControls.Label ViewApplicationStatusLabel;
		protected System.Web.UI.WebControls.Label ViewPostalCodeText;
		protected System.Web.UI.WebControls.Label ViewReportedFlagLabel;
		protected System.Web.UI.WebControls.Label ViewExamNoLabel;
		protected System.Web.UI.HtmlControls.HtmlTableRow ViewExamNoRow;
		protected System.Web.UI.WebControls.Label ViewAddressText;
		protected System.Web.UI.WebControls.Label ViewNameLabel;
	

		/// <summary>
		/// Postbacks skip the query.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				BindData();
		}

		//BindData
		private void BindData()
		{
			string sql;
			// This SELECT must stay in step with yxbPrint.BindData, since both pages show the same
			// fields; byyx is read once as the code yxdm and once as the college name.
			sql = "select xm,xb,convert(varchar(10),csrq,120) csrq,byyx as yxdm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),byzy,bzyrs,bzypm,case when isnull(sfqhb,'0')='1' then '是' else '否' end sfqhb,";
			sql = sql + "case when isnull(cet4cj,'')<>''then '四级：'+cet4cj else cet4cj end cet4cj ,case when isnull(cet6cj,'')<>'' then '六级：'+cet6cj else cet6cj end cet6cj,lxdh,tmzgbm,yzbm,zgbmtxdz,";
			sql = sql + "sqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh),";
			sql = sql + "sqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh),";
			// A missing session key becomes an empty string through Convert.ToString, so the
			// lookup then matches sqbh = ''.
			sql = sql + "sqrhjqk ,txdz_ks,yzbm_ks,case when isnull(sbldbj,0)='1' then '是' else '否' end  sbld,bkxh   from zs_tmsxxb where sqbh='"+ Convert.ToString(Session["loginbmh"]).Replace("'","''") +"'";
			System.Data.DataTable dt = new Comm().GetList(sql).Tables[0];
			// Only the first matching row is shown; with none, the labels keep their markup text.
			if(dt.Rows.Count>0)
			{
				ViewApplicationNoLabel.Text = Session["loginbmh"].ToString();
				ViewNameLabel.Text = dt.Rows[0]["xm"].ToString();
				ViewGenderLabel.Text = dt.Rows[0]["xb"].ToString();
				ViewBirthDateLabel.Text = dt.Rows[0]["csrq"].ToString();
				ViewGraduateCollegeLabel.Text = dt.Rows[0]["byyx"].ToString();
				ViewGraduateMajorLabel.Text = dt.Rows[0]["byzy"].ToString();
				ViewApplicantCountLabel.Text = dt.Rows[0]["bzyrs"].ToString();
				ViewMajorRankLabel.Text = dt.Rows[0]["bzypm"].ToString();
				ViewExemptionFlagLabel.Text = dt.Rows[0]["sfqhb"].ToString();
				lblcet4.Text = dt.Rows[0]["cet4cj"].ToString();
				lblcet6.Text = dt.Rows[0]["cet6cj"].ToString();
				ViewPhoneLabel.Text = dt.Rows[0]["lxdh"].ToString();
				ViewIdentityCodeLabel.Text = dt.Rows[0]["tmzgbm"].ToString();
				ViewPostalCodeLabel.Text = dt.Rows[0]["yzbm"].ToString();
				ViewAddressLabel.Text = dt.Rows[0]["zgbmtxdz"].ToString();
				ViewAppliedCollegeLabel.Text = dt.Rows[0]["sqyx"].ToString();
				ViewAppliedMajorLabel.Text = dt.Rows[0]["sqzy"].ToString();
				// Decoded from HTML entities, as in yxbPrint.
				ViewApplicationStatusLabel.Text = Server.HtmlDecode(dt.Rows[0]["sqrhjqk"].ToString());
				ViewAddressText.Text = dt.Rows[0]["txdz_ks"].ToString();
				ViewPostalCodeText.Text = dt.Rows[0]["yzbm_ks"].ToString();
				ViewReportedFlagLabel.Text = dt.Rows[0]["sbld"].ToString();
				ViewExamNoLabel.Text = dt.Rows[0]["bkxh"].ToString();
				// Same rule as yxbPrint: the exam number row shows only when the
				// graduating-college code equals 10288.
				if(dt.Rows[0]["yxdm"].ToString()=="10288")
					ViewExamNoRow.Visible =true;
				else
					ViewExamNoRow.Visible =false;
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
