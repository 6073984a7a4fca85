/*
 * Shows a college's check summary from proc_zs_ss_lqtj and lets the college submit it once. The
 * college code comes from Session["nlqgl_yxsm"], with an empty string when it is missing. Running
 * the procedure with @tjlx "0" produces the displayed summary plus, in the second table, an Rvalue
 * gate. Running it with @tjlx "1" performs the submission. After submitting, the matching
 * zs_ss_zykfsz row for lb S6 and gndm ssnlqgl gets czzt '0', and the button is disabled.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Admissions
{
	public class AdmissionSubmitPage : System.Web.UI.Page
	{
		#region HTML字段
        protected System.Web.UI.WebControls.LinkButton SubmitButton;
        protected System.Web.UI.WebControls.LinkButton lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!this.Page.IsPostBack)
            {
                // Returning false from the confirm dialog cancels the postback, so btntj_Click
                // runs only after the user accepts.
                SubmitButton.Attributes.Add("onclick","return confirm('提交后，不可以修改确定提交吗?')");          
                BindData();
            }
		}

		#region 填充数据
		private void BindData()
		{
		    SqlParameter[] parms = new SqlParameter[2] ;
            // The college code parameter is sized to three characters.
            parms[0] = new SqlParameter("@yxsh", SqlDbType.NVarChar,3);
            parms[0].Value = Tools.IsNull(Session["nlqgl_yxsm"], "").ToString();
            parms[1] = new SqlParameter("@tjlx", SqlDbType.NVarChar, 1);
            parms[1].Value ="0";

            DataSet ds = new Comm().ExecuteStored("proc_zs_ss_lqtj", parms); 
            dgData.DataSource = ds.Tables[0].DefaultView;
           dgData.DataBind();
		}
		#endregion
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
            this.SubmitButton.Click += new System.EventHandler(this.btntj_Click);
            this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btntj_Click(object sender, System.EventArgs e)
		{

            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@yxsh", SqlDbType.NVarChar,3);
            parms[0].Value = Tools.IsNull(Session["nlqgl_yxsm"], "").ToString();
            parms[1] = new SqlParameter("@tjlx", SqlDbType.NVarChar, 1);
            parms[1].Value = "0";
            DataSet ds = new Comm().ExecuteStored("proc_zs_ss_lqtj", parms);
            // Reads only the first row of the second result table. An Rvalue of "0" blocks
            // submission; any other value lets it proceed.
            if (ds.Tables[1].Rows[0]["Rvalue"].ToString()=="0")
            {
                PageCtrl.ShowMessage(this, "条件不符合不可以提交");
                return;
            }
            else
            {
                SqlParameter[] parms1 = new SqlParameter[2];
                parms1[0] = new SqlParameter("@yxsh", SqlDbType.NVarChar,3);
                parms1[0].Value = Tools.IsNull(Session["nlqgl_yxsm"], "").ToString();
                parms1[1] = new SqlParameter("@tjlx", SqlDbType.NVarChar, 1);
                parms1[1].Value = "1";
                ds = new Comm().ExecuteStored("proc_zs_ss_lqtj",parms1);
                // Single quotes in the session college code are doubled before it is placed in the
                // quoted literal.
                new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + Tools.IsNull(Session["nlqgl_yxsm"], "").ToString().Replace("'", "''") + "' and lb='S6' and gndm='ssnlqgl'");
                // The disabled state persists through view state on later postbacks of this page.
                SubmitButton.Enabled = false;
                PageCtrl.ShowMessage(this, "提交成功!");
            }
			
		}

        private void lnkExit_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("AdmissionManagementPage.aspx");
        }
	}
}
