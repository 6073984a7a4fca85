/*
 * Displays the details of one certificate in text boxes that can be locked. The host calls
 * DataRefash with a certificate ID to fetch the record and fill the boxes. The type name is looked
 * up separately from the certificate's type ID. The host may then call LockUC to stop editing.
 * Page_Load loads nothing, so the boxes stay empty until DataRefash runs.
 */
namespace CALDETEC.Web.Financial.FinancialOperate
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common.Data;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;
	

	public abstract class UCCertificate : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblnCertificateID;
		protected System.Web.UI.WebControls.TextBox txtnCertificateID;
		protected System.Web.UI.WebControls.Label lblsCertificateCode;
		protected System.Web.UI.WebControls.TextBox txtsCertificateCode;
		protected System.Web.UI.WebControls.Label lblnContractID;
		protected System.Web.UI.WebControls.TextBox txtnContractID;
		protected System.Web.UI.WebControls.Label lbldtCreateDate;
		protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
		protected System.Web.UI.WebControls.Label lblsCurrencySystemCode;
		protected System.Web.UI.WebControls.TextBox txtsCurrencySystemCode;
		protected System.Web.UI.WebControls.Label lblnDeveloperID;
		protected System.Web.UI.WebControls.TextBox txtnDeveloperID;
		protected System.Web.UI.WebControls.Label lblsDeveloperName;
		protected System.Web.UI.WebControls.TextBox txtsDeveloperName;
		protected System.Web.UI.WebControls.Label lblnBankID;
		protected System.Web.UI.WebControls.TextBox txtnBankID;
		protected System.Web.UI.WebControls.Label lblsCreator;
		protected System.Web.UI.WebControls.TextBox txtsCreator;
		protected System.Web.UI.WebControls.Label lblnBankName;
		protected System.Web.UI.WebControls.TextBox txtnBankName;
		protected System.Web.UI.WebControls.Label lblnProjectName;
		protected System.Web.UI.WebControls.Label lblnCertificateTypeName;
		protected System.Web.UI.WebControls.TextBox txtnCertificateTypeName;
		protected System.Web.UI.WebControls.Label lblnUserName;
		protected System.Web.UI.WebControls.TextBox txtnUserName;
		protected System.Web.UI.WebControls.TextBox txtnProjectName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		#region Web Form Designer generated code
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

		#region 刷新数据，nCertificateID =证明编号参数
		public void DataRefash(int nCertificateID)
		{

		
			//获取Certificate table的数据
			TraceDebug.nWriteLog(0,"证明管理（页面层）","DataRefash() 取证明详细信息",nCertificateID.ToString());
			// A null result means no certificate was found. Every box keeps its previous contents
			// and only a log entry is written.
			CertificatesDetail myCertificate = new CALDETEC.DataAccess.CertificatesDB().GetCertificatesInfo(nCertificateID);

			if(myCertificate!=null)
			{
				// The numeric IDs are written as text for display; nothing here reads them back.
				txtnCertificateID.Text=myCertificate.nCertificateID.ToString();
				txtnContractID.Text=myCertificate.nContractID.ToString();
				txtnDeveloperID.Text=myCertificate.nDeveloperID.ToString();
				txtnBankID.Text=myCertificate.nBankID.ToString();

				// ToString is called on each string field, so each must be non-null here.
				// Otherwise a NullReferenceException stops the refresh part-way, with earlier
				// boxes already filled.
				txtsCertificateCode.Text=myCertificate.sCertificateCode.ToString();
				txtnProjectName.Text=myCertificate.sProjectName.ToString();
				// ToShortDateString uses the current culture's short date pattern, so the text
				// depends on the server culture.
				txtdtCreateDate.Text=myCertificate.dtCreateDate.ToShortDateString();
				txtsCurrencySystemCode.Text=myCertificate.sCurrencySystemCode.ToString();
				txtsDeveloperName.Text=myCertificate.sDeveloperName.ToString();
				txtsCreator.Text=myCertificate.sCreator.ToString();
				txtnBankName.Text=myCertificate.sBankName.ToString();
				txtnUserName.Text=myCertificate.sUserName.ToString();

				//获取Certificate name的数据
				CertificateTypeDB MyCertificateTypeDB=new CertificateTypeDB();
				// The certificate record holds only the type ID, so the type name needs a second
				// lookup. A null detail here throws before the name is written.
				CertificateTypeDetail myCertificateTypeDetail =MyCertificateTypeDB.GetCertificateTypeInfo(myCertificate.nCertificateTypeID);
				txtnCertificateTypeName.Text=myCertificateTypeDetail.sCertificateTypeName.ToString();


			}
			else
			{
				TraceDebug.nWriteLog(3,"项目设置（小项目页面层）",".GetRealtyProjectsInfo (nProjectID)",myCertificate,typeof(CertificatesDetail));
			}

		}

			

		
		#endregion

		#region 锁操作界面
		//锁操作界面 
		public void LockUC()
		{
			// Disables every text box that DataRefash fills, so the displayed certificate cannot
			// be edited. Labels are left alone, and nothing here enables the boxes again.
			this.txtnCertificateID.Enabled=false;
			this.txtsCertificateCode.Enabled=false;
			this.txtnContractID.Enabled=false;
			this.txtnProjectName.Enabled=false;
			this.txtdtCreateDate.Enabled=false;
			this.txtsCurrencySystemCode.Enabled=false;
			this.txtnDeveloperID.Enabled=false;
			this.txtsDeveloperName.Enabled=false;
			this.txtnBankID.Enabled=false;
			this.txtsCreator.Enabled=false;
			this.txtnBankName.Enabled=false;
			this.txtnUserName.Enabled=false;
			this.txtnCertificateTypeName.Enabled=false;
		}
		#endregion
	}
}
