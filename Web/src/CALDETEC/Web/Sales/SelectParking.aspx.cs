/*
 * Builds a two-frame page for choosing a parking space. One frame loads ParkingActiveX.aspx with
 * the old space ID, and the other loads SelectparkingMain.aspx; both receive the return URL.
 * Page_Load takes the project ID from the request, or else from the session, and shows the project
 * name on every request. The frames are written only on the first request, after txtReturnUrl is
 * filled, because both init methods read the return URL from that text box.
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

    public class SelectParking : System.Web.UI.Page
    {
        protected Label lblProjectName;
        protected HtmlGenericControl Div2;
        protected Label lblParkingActiveFrame;
        protected Label lblMainFrame;
        protected TextBox txtReturnUrl;
        protected HtmlGenericControl Div1;
	
        #region "event handler"
        protected override void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
            
        }

        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load); 
        }
        #endregion

        #region "Form events"
        private void Page_Load(object sender, System.EventArgs e)
        {
            int nOldParkingID =0;
            int nProjectID = 0;
			
            // The request value wins. When it is absent, the session must hold a project ID,
            // because that value is parsed directly.
            if (Request.Params["nProjectID"] != null) 
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            else
                nProjectID = int.Parse(Session["nProjectID"].ToString());
			
            if (Request.Params["nOldParkingID"] != null)
                nOldParkingID = int.Parse(Request.Params["nOldParkingID"].ToString());
				
            RealtyProjectsDB objRealtyProject=new RealtyProjectsDB();
            RealtyProjectsDetail realtyproject=objRealtyProject.GetRealtyProjectsInfo(nProjectID);
            if (realtyproject!=null)
                lblProjectName.Text = realtyproject.sProjectName;		
            if(!IsPostBack)
            {
                if (Request.Params["ReturnUrl"] != null)
                    txtReturnUrl.Text=Request.Params["ReturnUrl"].ToString();
                // txtReturnUrl is set just above, so this call and InitMainFrame both see the
                // return URL. When none is given, they pass an empty encoded value.
                InitParkingActiveFrame(nOldParkingID);
                InitMainFrame();
            }
		

        }
        #endregion

        #region "private method"
        /// <summary>
        /// InitParkingActiveFrame
        /// </summary>
        /// <param name="nOldParkingID">int</param>
        private void InitParkingActiveFrame(int nOldParkingID)
        {	
            // Example: old space 7 and return URL "List.aspx" give "
            // ParkingActiveX.aspx?nControlID=2&nOldParkingID=7&ReturnUrl=List.aspx", with the
            // leading space kept as written.
            string strUrl=" ParkingActiveX.aspx?nControlID=2&nOldParkingID="+nOldParkingID.ToString()+"&ReturnUrl="+HttpUtility.UrlEncode(txtReturnUrl.Text);
            string mystrHTML="<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' name='left' marginWidth='0' marginHeight='0' src='"+strUrl+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            lblParkingActiveFrame.Text=mystrHTML;
        }

        /// <summary>
        /// InitMainFrame
        /// </summary>
        private void InitMainFrame()
        {	
            // Only the return URL is passed on; this frame gets no project ID or old space ID
            // here.
            string strUrl="SelectparkingMain.aspx?ReturnUrl="+HttpUtility.UrlEncode(txtReturnUrl.Text);
            string mystrHTML="<IFRAME language='C#' id='MainFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='"+strUrl+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            lblMainFrame.Text=mystrHTML;
        }

        #endregion



    }
}
