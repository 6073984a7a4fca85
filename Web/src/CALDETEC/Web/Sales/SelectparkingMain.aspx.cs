/*
 * Shows the details of one parking space and lets the user pick it as the new space. The first
 * request reads the space ID and old space ID from the query string and fills the labels from
 * ParkingsDB. It keeps both IDs in text boxes so they survive postbacks. Clicking the select
 * button checks that the shown status is the available one. It then writes a script that sends the
 * parent window to the return page or to the parking change page, carrying the new and old IDs.
 * IsWebUrl and IsSameSite decide whether a supplied return URL may be used.
 */
namespace CALDETEC.Web.Sales
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using CALDETEC.DataAccess;
    using CALDETEC.Common.Data;
    using CALDETEC.Common.Constant;

    public class SelectparkingMain : System.Web.UI.Page
    {
        #region "private member"
        protected TextBox txtReturnUrl;
        protected System.Web.UI.WebControls.Label lblArea;
        protected System.Web.UI.WebControls.Label lblParkingTypeName;
        protected System.Web.UI.WebControls.Label lblUnitPrice;
        protected System.Web.UI.WebControls.Label lblTotalPrice;
        protected System.Web.UI.WebControls.TextBox txtParkingID;
        protected System.Web.UI.WebControls.Label lblParkingCode;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.ImageButton ibtSelect;
        protected System.Web.UI.WebControls.Label lblStatusID;
        protected System.Web.UI.WebControls.TextBox txtOldParkingID;
        #endregion

        #region "event handler"
        private void Page_Load(object sender, System.EventArgs e)
        {
            // This runs on every request, so on postbacks the return URL is read again from the
            // query string, and that is the value ibtSelect_Click sees.
            if (Request.Params["ReturnUrl"] != null)
                txtReturnUrl.Text=Request.Params["ReturnUrl"].ToString();
            if(!IsPostBack)
            {
                txtReturnUrl.Text="";
                if (Request.Params["nOldParkingID"] != null)
                    txtOldParkingID.Text = Request.Params["nOldParkingID"].ToString();
                // -1 stays in txtParkingID when no space ID is given. The labels then stay empty,
                // and the select button refuses the choice.
                int nParkingID = -1;
                if (Request.Params["nParkingID"] != null) 
                {
                    nParkingID = int.Parse(Request.Params["nParkingID"].ToString());
                    DisplayParkingData(nParkingID);
                }
                txtParkingID.Text = nParkingID.ToString();
            }
        }

		
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.ibtSelect.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelect_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #endregion

        #region "private method"
       /// <summary>
        /// DisplayParkingData
        /// </summary>
        /// <param name="nParkingID">int</param>
        private void DisplayParkingData(int nParkingID)
        {
            ParkingsDB parkingsDB = new ParkingsDB();
            ParkingsDetail parkingDetail = parkingsDB.GetParkingsInfo(nParkingID);
            // When no record is found, the labels keep their blank text, so lblStatusID does not
            // parse and the select button rejects the space.
            if (parkingDetail != null)
            {
                lblParkingCode.Text = parkingDetail.sparkingCode;
                lblParkingTypeName.Text = parkingDetail.sParkingTypeName;
                lblArea.Text= parkingDetail.dlArea.ToString();
                lblUnitPrice.Text= parkingDetail.dlUnitPrice.ToString();
                lblTotalPrice.Text= parkingDetail.dlTotalPrices.ToString();
                lblStatus.Text = parkingDetail.sSaleStatusDesc;
                // ibtSelect_Click compares this numeric status against SaleStatus.Available.
                lblStatusID.Text = parkingDetail.nSaleStatusID.ToString();
                
            }
        }
		
		/// <summary>
		///  车位改迁
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void ibtSelect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // lblStatusID holds a number when DisplayParkingData has set it. An empty label is
            // treated as a space that may not be chosen.
            int nStatus;
            bool bHasStatus=int.TryParse(lblStatusID.Text, out nStatus); 
            int nPayNoticeAllow=(int)SaleStatus.Available; //可售状态
           
            if(!bHasStatus || nStatus!=nPayNoticeAllow)
			{
				Response.Write("<script language = 'javascript'>alert('请选择可售车位！');</script>");
			}
            else
            {
                string strReturnUrl = "<script language=javascript>";
                // The given return URL is used only when IsWebUrl and IsSameSite accept it. Otherwise the
                // ParkingChange page is used. For example, "Contract.aspx" with new space 12 and
                // old space 7 gives "Contract.aspx?nNewParkingID=12&nParkingID=7".
                // JavaScriptStringEncode lets the URL sit inside the single-quoted script string.
                if(txtReturnUrl.Text.Length>0 && IsWebUrl(txtReturnUrl.Text) && IsSameSite(txtReturnUrl.Text))
                    strReturnUrl+="parent.location.href='" +HttpUtility.JavaScriptStringEncode(txtReturnUrl.Text+"?nNewParkingID="+txtParkingID.Text+"&nParkingID="+txtOldParkingID.Text);
                else
                    strReturnUrl+="parent.location.href='" +HttpUtility.JavaScriptStringEncode("../Sales/Parking/ParkingChange.aspx?nNewParkingID="+txtParkingID.Text+"&nParkingID="+txtOldParkingID.Text);
                // The closing quote ends the script string opened in the branch above.
                strReturnUrl+="'</script>";
                Response.Write(strReturnUrl);
            }
        }

        private static bool IsWebUrl(string sUrl)
        {
            Uri uri;
            if (!Uri.TryCreate(sUrl.Trim(), UriKind.RelativeOrAbsolute, out uri))
                return false;
            return !uri.IsAbsoluteUri || uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Relative URLs pass unless they name another host; absolute ones pass only for this host.
        /// </summary>
        private bool IsSameSite(string sUrl)
        {
            // Tabs and line breaks are removed first because browsers drop them inside URLs.
            // Without this, "/\t/host" would get past the prefix checks below.
            string sClean = sUrl.Trim().Replace("\t", "").Replace("\r", "").Replace("\n", "");
            // Uri treats prefixes such as "//host" or "\\host" as relative, but a browser reads
            // them as another host, so they are refused before parsing.
            if (sClean.StartsWith("//") || sClean.StartsWith("/\\") || sClean.StartsWith("\\"))
                return false;
            Uri uri;
            if (!Uri.TryCreate(sClean, UriKind.RelativeOrAbsolute, out uri))
                return false;
            return !uri.IsAbsoluteUri || string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
