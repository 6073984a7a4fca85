/*
 * Shows a signed-in applicant the state of their application. Page_Load sends a visitor without
 * loginbmh in session to the login page; otherwise it turns off caching and, on the first request
 * only, reads the application row matching both the loginbmh and loginbmhpwd session values. A
 * flag in zs_tjssqszb decides whether the status is published. If it is not, only number and name
 * are shown. If it is, the sqshzt code picks the status text, and codes 3 and 5 also fill the
 * interview or admission details.
 */
using System;
using System.Data;
using System.Web;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	public class ApplicationStatusPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label NameLabel;
		/// <summary>
		/// Panel1 holds the interview notice fields and Panel2 the college and major pair; in this
		/// code only codes 3 and 5 make them visible.
		/// </summary>
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label InterviewTimeLabel;
		protected System.Web.UI.WebControls.Label InterviewPlaceLabel;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.Label ContactPhoneLabel;
		protected System.Web.UI.WebControls.Label CollegeCaptionLabel;
		protected System.Web.UI.WebControls.Label CollegeNameLabel;
		protected System.Web.UI.WebControls.Label MajorCaptionLabel;
		protected System.Web.UI.WebControls.Label MajorNameLabel;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Label StatementLabel;
        protected System.Web.UI.WebControls.Label lblstatus;
		protected System.Web.UI.WebControls.Label RemarkLabel;
        protected System.Web.UI.WebControls.Label ApplicationNoLabel;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["loginbmh"] == null)
			{
				// The lx query value is passed on as oid, with Tools.IsNull giving an empty string
				// when lx is absent; passing true ends the response, so nothing below runs for
				// this visitor.
				Response.Redirect("login.aspx?oid=" + Tools.IsNull(Request.QueryString["lx"],"").ToString(), true);
			}
			else
			{
				// An expiry in the past plus no-cache keep browsers and proxies from reusing an
				// earlier copy, so the status is read afresh on each visit.
				Response.Buffer=true;
				Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);	
				Response.Expires=0;	
				Response.CacheControl="no-cache";

				// The lookup runs only on the first request, not on postbacks.
				if(!Page.IsPostBack)
				{
					// sqyx and lxfs come from the applying college sqyxsh when tjbj is null or
					// '0', and from the college tjyx otherwise; every lookup uses the year stored
					// in zs_dwxx.
					string sql="select sqbh,xm,sqshzt,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where";
					sql+=" nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else";
				    sql+=" (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx," ;
					sql+="case when isnull(tjbj,'0')='0' then (select lxfs from zs_ss_yxsh where";
					sql+=" nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else";
					sql+=" (select lxfs from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end lxfs,";
                    sql += "lqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),";
                    // top 1 picks a single name when the major code matches more than one row for
                    // the year.
                    sql += "lqzy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm),";
                    sql += "lqyxlxfs=(select lxfs from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),";
                    // Both session values are escaped with QuoteSql; a pair that matches no row
                    // leaves every label unfilled.
                    sql += "mszy=(select top 1 zymc from zs_ss_zydm where zydm=zs_tmsxxb.mszy and nd=(select zsnd from zs_dwxx)) from zs_tmsxxb where sqbh='" + QuoteSql(Session["loginbmh"]) + "' and sfzh='" + QuoteSql(Session["loginbmhpwd"]) + "'";

					DataSet ds=(new Comm()).GetList(sql);
                    // isnull turns a missing flag into '0', so only an explicit '1' publishes the
                    // status.
                    string isopenzt = (new Comm()).ExecuteScalar("select isnull(sfyxckzt,'0') from zs_tjssqszb").ToString();
                    if (isopenzt == "1")
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            ApplicationNoLabel.Text = ds.Tables[0].Rows[0]["sqbh"].ToString();
                            NameLabel.Text = ds.Tables[0].Rows[0]["xm"].ToString();
                            string status = ds.Tables[0].Rows[0]["sqshzt"].ToString();
                            // An sqshzt value not listed below leaves lblstatus unchanged; codes 0
                            // to 5 step through the review stages, and each negative code carries
                            // a refusal text.
                            switch (status)
                            {
                                case "0":
                                    lblstatus.Text = "招办等待考生书面申请材料";
                                    // ExecuteScalar's result is converted with Convert.ToString,
                                    // so a missing row in zs_tmsxxb_sqclbj leaves the remark
                                    // empty.
                                    RemarkLabel.Text = Convert.ToString((new Comm()).ExecuteScalar("select bz from zs_tmsxxb_sqclbj where sqbh='" + QuoteSql(ApplicationNoLabel.Text) + "'"));
                                    break;
                                case "1":
                                    lblstatus.Text = "申请信息招办审核合格递交院系审核";
                                    break;
                                case "-1":
                                    lblstatus.Text = "申请信息招办审核不合格谢谢申请";
                                    break;
                                case "2":
                                    lblstatus.Text = "己被院系拟面试等待招办确认";
                                    break;
                                case "-2":
                                    lblstatus.Text = "申请信息院系审核不合格退回招办";
                                    break;
                                // Code 3 shows the interview notice, the college to ask and its
                                // phone, and the interview college and major.
                                case "3":
                                    lblstatus.Text = "招办己确认面试资格";
                                    Panel1.Visible = true;
                                    // A missing notice row leaves time, place and statement empty
                                    // while Panel1 is still shown.
                                    DataTable dt = (new Comm()).GetList("select * from zs_tmsmstz where sqbh='" + QuoteSql(ds.Tables[0].Rows[0]["sqbh"]) + "'").Tables[0];
                                    if (dt.Rows.Count > 0)
                                    {
                                        InterviewTimeLabel.Text = dt.Rows[0]["mssj"].ToString();
                                        InterviewPlaceLabel.Text = dt.Rows[0]["msdz"].ToString();
                                        // The stored statement is HTML-decoded before it is put in
                                        // the label.
                                        StatementLabel.Text = Server.HtmlDecode(dt.Rows[0]["sm"].ToString());
                                    }
                                    lblyx.Visible = true;
                                    ContactPhoneLabel.Visible = true;
                                    // These use sqyx and lxfs, so they follow the tjbj choice made
                                    // in the query.
                                    lblyx.Text = "如有疑问请咨询" + ds.Tables[0].Rows[0]["sqyx"].ToString();
                                    ContactPhoneLabel.Text = "联系电话:025-" + ds.Tables[0].Rows[0]["lxfs"].ToString();
                                    Panel2.Visible = true;
                                    CollegeCaptionLabel.Text = "面试院系";
                                    CollegeNameLabel.Text = ds.Tables[0].Rows[0]["sqyx"].ToString();
                                    MajorCaptionLabel.Text = "面试专业";
                                    // mszy is the name looked up from the application's mszy code.
                                    MajorNameLabel.Text = ds.Tables[0].Rows[0]["mszy"].ToString();
                                    break;
                                case "-3":
                                    lblstatus.Text = "申请信息院系审核不合格条件不符合谢谢申请";
                                    break;
                                case "4":
                                    lblstatus.Text = "己被院系拟录取等待招办确认";
                                    break;
                                case "-4":
                                    lblstatus.Text = "面试不合格,退回招办";
                                    break;
                                // Code 5 shows the admitting college lqyx with its own phone
                                // lqyxlxfs, and the admitted major lqzy.
                                case "5":
                                    lblstatus.Text = "招办确认拟录取";
                                    lblyx.Visible = true;
                                    ContactPhoneLabel.Visible = true;
                                    lblyx.Text = "如有疑问请咨询" + ds.Tables[0].Rows[0]["lqyx"].ToString();
                                    ContactPhoneLabel.Text = "联系电话:025-" + ds.Tables[0].Rows[0]["lqyxlxfs"].ToString();
                                    Panel2.Visible = true;
                                    CollegeCaptionLabel.Text = "录取院系";
                                    // The caption says admitted college and the value is the
                                    // admitted college lqyx, as in the enquiry line above.
                                    CollegeNameLabel.Text = ds.Tables[0].Rows[0]["lqyx"].ToString();
                                    MajorCaptionLabel.Text = "录取专业";
                                    MajorNameLabel.Text = ds.Tables[0].Rows[0]["lqzy"].ToString();
                                    break;
                                case "-5":
                                    lblstatus.Text = "条件不符合谢谢申请";
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // With the status withheld, number and name are still filled, and a fixed
                        // withheld message takes the place of the status.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            ApplicationNoLabel.Text = ds.Tables[0].Rows[0]["sqbh"].ToString();
                            NameLabel.Text = ds.Tables[0].Rows[0]["xm"].ToString();
                            lblstatus.Text = "申请状态不公布!";
                        }
                    }
				}
			}
		}

        /// <summary>
        /// Doubles each single quote so the value fits inside a single-quoted SQL literal; a null
        /// session value becomes an empty string.
        /// </summary>
        private static string QuoteSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
