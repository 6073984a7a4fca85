/*
 * Exports all rows of one of two kinds to a FoxPro .dbf file named after the selected radio
 * button. The radio choice sets both the file name and the @lb value passed to p_bs_scsbsj_proc,
 * while @yxsh is fixed to "%". A successful conversion makes the browser open the file; otherwise
 * a failure message appears.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Web.Security;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Text;

namespace Web.Admissions
{
	public class UndergradDataExportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.RadioButton RegistrationRadio;
		protected System.Web.UI.WebControls.RadioButton AdmissionRadio;
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 导出表格
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string strdbfname="";
			// The second file name is used whenever RegistrationRadio is not checked, and the same
			// test decides @lb below, so the name and the data stay matched.
			if (RegistrationRadio.Checked)
				strdbfname = "报名库";  
			else
				strdbfname = "录取库";


			SqlParameter[] parameters ={new SqlParameter("@lb",SqlDbType.NVarChar),new SqlParameter("@yxsh",SqlDbType.NVarChar)};
			if (RegistrationRadio.Checked)
				parameters[0].Value="1";
			else
				parameters[0].Value="2";
			// "%" asks the procedure for every yxsh value.
			parameters[1].Value="%";
			DataSet ds=new Comm().ExecuteStored("p_bs_scsbsj_proc",parameters);

			SystemFramework.DbFileMapDataSet dbfms=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strdbfname,SystemFramework.DbFileMapDataSet.TableType.FoxPro); 

			string excelfile="";
			// When Convert returns false, the message is shown instead of opening the file.
			if (dbfms.Convert(ds))
			{
				excelfile="../dbf/" + strdbfname + ".dbf";
				Response.Write("<script language=javascript>window.open('"+excelfile+"')</script>"); 
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
			
		}
		#endregion
	}
}
