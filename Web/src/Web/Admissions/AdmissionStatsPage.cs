/*
 * Shows the first result table of stored procedure zs_ss_lqjgtj in a grid, loaded once on the
 * first request and kept in view state afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Admissions
{
	public class AdmissionStatsPage : System.Web.UI.Page
	{
		#region HTML字段
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack )
			{
				BindData();
			}
		}

		#region 填充数据
		private void BindData()
		{
            Comm objcomm = new Comm();

		    SqlParameter[] parms = new SqlParameter[1];
            parms[0] = new SqlParameter("@yxsm", SqlDbType.VarChar );
            // The single @yxsm parameter is always the string "%"; this page has no college
            // choice.
            parms[0].Value = "%";
            DataSet ds = objcomm.ExecuteStored("zs_ss_lqjgtj",parms); 
            
            dgData.DataSource = ds.Tables[0].DefaultView;
            // If binding throws for an out-of-range page index, the grid retries on its last page.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
