/*
 * Lists certificates filtered by the house chosen in the UCHouseSelect control and by certificate
 * type, pages them in dgdCertificate, and shows the selected certificate in the UCCertificate
 * control. OnInit casts the generic user controls to their typed fields and hides the
 * new-certificate form before Page_Load runs. The public dgdCertificateBind is the single refresh
 * path used on load, by Go and by paging. The new-certificate button swaps the list panel for the
 * new-certificate form.
 */
using System;
using System.Data;
using System.Web;
using CALDETEC.Web.Include;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// CertificateManager 的摘要说明。
	/// </summary>
	public class CertificateManage :PageBase
	{
		public CALDETEC.Web.Include.UCHouseSelect myUCHouseSelect;
		/// <summary>
		/// These are the declared user controls; OnInit casts them into the typed fields so the
		/// page can call DataRefash and toggle visibility.
		/// </summary>
		public System.Web.UI.UserControl UCCertificate1;
		public UCCertificate myUCCertificate;
		public System.Web.UI.UserControl UCNewCertificate1;
		public UCNewCertificate myUCNewCertificate;	
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlCertificateType;
		protected System.Web.UI.WebControls.DataGrid dgdCertificate;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Panel pnlCertificateList;
		protected System.Web.UI.WebControls.LinkButton lbtClose;
		protected System.Web.UI.WebControls.ImageButton imgPrint;
		protected System.Web.UI.WebControls.ImageButton ibtGo;
		protected System.Web.UI.WebControls.ImageButton ibtNewCertificate;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// The id comes from the session or, failing that, from the request; one of the two
				// must be present, since there is no default.
				int nCompanyID = 0;
				if (this.Session["nCompanyID"] != null)
					nCompanyID = int.Parse(this.Session["nCompanyID"].ToString());
				else
					nCompanyID = int.Parse(this.Request.Params["nCompanyID"].ToString());
				this.txtCompanyID.Text = nCompanyID.ToString();

				// Must run before dgdCertificateBind, which reads the current selection from this
				// control.
				this.myUCHouseSelect.UCInit(nCompanyID, "1,2,3,4,5");
				this.ListCertificateType();
				this.dgdCertificateBind();
			
			}
		}

		#region OnInit 与 InitializeComponent 中代码为 Web 窗体设计器所必需
		override protected void OnInit(EventArgs e) 
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			// A cast throws InvalidCastException if the declared control is not of the expected
			// type.
			this.myUCCertificate = (UCCertificate)this.UCCertificate1;
			this.myUCNewCertificate = (UCNewCertificate)this.UCNewCertificate1;
			this.myUCNewCertificate.Visible = false;
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtGo.Click +=new ImageClickEventHandler(ibtGo_Click);
			this.ibtNewCertificate.Click+=new ImageClickEventHandler(ibtNewCertificate_Click);
			this.dgdCertificate.PageIndexChanged+=new DataGridPageChangedEventHandler(dgdCertificate_PageIndexChanged);
			this.dgdCertificate.SelectedIndexChanged+=new EventHandler(this.dgdCertificate_SelectedIndexChanged);
			
			this.Load+=new EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Fetches every certificate type with empty filter strings. It returns true only when at
		/// least one type exists. An empty table gets a single "选择证明类型" row with id 0, which
		/// dgdCertificateBind then passes on as type 0. A null result leaves the list empty, which
		/// also yields type 0.
		/// </summary>
		private bool ListCertificateType()  // 列出项目中证明类型
		{
			bool bResult = false;
			this.ddlCertificateType.Items.Clear();
			//数组
			string[] saGet = new string[2];
			saGet[0] = "nCertificateTypeID";
			saGet[1] = "sCertificateTypeName";

			string[] saWhere1 = new string[1];
			string[] saWhere2 = new string[1];
			saWhere1[0] = ""; 
			saWhere2[0] = "";
			CALDETEC.DataAccess.CertificateTypeDB myCertificateTypeDB								= new CALDETEC.DataAccess.CertificateTypeDB();
			CALDETEC.Common.Data.CertificateTypeDetail[] myCertificateTypeDetail= myCertificateTypeDB.GetCertificateTypeInfo(saGet, saWhere1, saWhere2 );

			TraceDebug.nWriteLog( 0, "界面层 证明管理", "ListCertificateType",  myCertificateTypeDetail, typeof(CALDETEC.Common.Data.CertificateTypeDetail));
		
			if(myCertificateTypeDetail != null)
			{
				DataTable dt =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myCertificateTypeDetail, typeof(CALDETEC.Common.Data.CertificateTypeDetail));
				if (dt.Rows.Count !=0)
				{
					ddlCertificateType.DataSource = dt;
					ddlCertificateType.DataBind();
					bResult = true;
				}
				else
				{
					DataRow dr;
					dr = dt.NewRow();
					dr["nCertificateTypeID"] = "0";
					dr["sCertificateTypeName"] = "选择证明类型";
					dt.Rows.InsertAt(dr, 0);
					ddlCertificateType.DataSource = dt;
					ddlCertificateType.DataBind();
				}
			}
			return bResult;
		}

		/// <summary>
		/// The certificate id is taken from the first cell of the clicked row and passed to the
		/// detail control.
		/// </summary>
		private void dgdCertificate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.dgdCertificate.SelectedItem.Cells[0].Text != null)
			{
				int nCertificateID = int.Parse(this.dgdCertificate.SelectedItem.Cells[0].Text);
				this.myUCCertificate.DataRefash(nCertificateID);		
			}
		}

		private void ibtNewCertificate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCertificateList.Visible = false;
			this.myUCNewCertificate.Visible = true;
		}
	
		public void dgdCertificateBind()
		{
			// Refreshes the control's selection before its nProjectID and the other values are
			// read below.
			this.myUCHouseSelect.GetValue();

			CALDETEC.Common.Data.ProductBaseDetail myDetail = new CALDETEC.Common.Data.ProductBaseDetail();

			myDetail.nProjectID			= this.myUCHouseSelect.nProjectID;
			int nProjectID = this.myUCHouseSelect.nProjectID;
			myDetail.nBuildingRegionID  = this.myUCHouseSelect.nRegionID;
			myDetail.nBuildingID  	    = this.myUCHouseSelect.nBuildingID;
			myDetail.nFloorNo  			= this.myUCHouseSelect.nFloor;
			myDetail.nBuildingUnitID	= this.myUCHouseSelect.nUnit;
			int nCertificateTypeID		= 0;
			if (this.ddlCertificateType.SelectedIndex != -1)
			{
				nCertificateTypeID			= int.Parse(this.ddlCertificateType.SelectedItem.Value);
			}
			CALDETEC.Common.Data.CertificatesDetail[] myCertificateDetails= new CALDETEC.DataAccess.CertificatesDB().rGetCertificatesInfo(myDetail, nCertificateTypeID); 
			// Stays empty when the query returns null, so the grid binds to no rows.
			DataTable dt = new DataTable();
			if (myCertificateDetails != null)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"证明管理", "Page load取出此条件的证明记录为空", myDetail, typeof(CALDETEC.Common.Data.ProductBaseDetail));
				dt =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myCertificateDetails, typeof(CALDETEC.Common.Data.CertificatesDetail));    //注意排序
				int nCount = dt.Rows.Count;
				int nPageSum;
				int nPageSize = this.dgdCertificate.PageSize;
				// This is a ceiling division: 7 rows at 5 per page give 2 pages, and an
				// out-of-range page index is reset to 0 before binding.
				if (nCount % nPageSize == 0)
					nPageSum = nCount / nPageSize;
				else
					nPageSum = nCount / nPageSize + 1;
				if (nPageSum <= this.dgdCertificate.CurrentPageIndex || this.dgdCertificate.CurrentPageIndex < 0)
					this.dgdCertificate.CurrentPageIndex = 0;
				// This check sees the items from the previous bind; it is repeated after DataBind
				// against the new rows.
				if (this.dgdCertificate.SelectedIndex == -1 || this.dgdCertificate.SelectedIndex >= this.dgdCertificate.Items.Count)
					this.dgdCertificate.SelectedIndex = 0;
			}
			this.dgdCertificate.DataSource = dt;
			this.dgdCertificate.DataBind();

			if (this.dgdCertificate.SelectedIndex == -1 || this.dgdCertificate.SelectedIndex >= this.dgdCertificate.Items.Count)
				this.dgdCertificate.SelectedIndex = 0;
			// The detail control is refreshed only when the page has rows; otherwise it keeps
			// showing its last certificate.
			if (this.dgdCertificate.Items.Count != 0 && this.dgdCertificate.SelectedItem.Cells[0].Text != null)
			{
				int nCertificateID = int.Parse(this.dgdCertificate.SelectedItem.Cells[0].Text);
				this.myUCCertificate.DataRefash(nCertificateID);		
			}
		}
		private void dgdCertificate_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgdCertificate.CurrentPageIndex = e.NewPageIndex;
			this.dgdCertificateBind();
		}

		/// <summary>
		/// Re-reads the house selection and certificate type, then rebinds the list.
		/// </summary>
		private void ibtGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dgdCertificateBind();
		}
	}
}
