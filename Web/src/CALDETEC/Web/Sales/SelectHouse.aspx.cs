/*
 * Shows the current project's name and embeds a house-picking frame that loads ActiveX.aspx. On
 * the first request only, the project ID, an old house ID and an optional return URL are read from
 * the request and session. The project name comes from RealtyProjectsDB. The frame URL carries the
 * old house ID and the encoded return URL. Postbacks leave both labels as they were.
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

    public class SelectHouse : System.Web.UI.Page
    {
        #region "private member"
        protected System.Web.UI.WebControls.Label lblHouseInfo;
        protected System.Web.UI.WebControls.Label lblActiveX;
        protected System.Web.UI.WebControls.Label lblProjectName;
        #endregion

        #region "event handler"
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

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                int nOldHouseID = 0;
                int nProjectID = 0;
				if(Request.Params["nProjectID"] != null)
                    nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				// A project ID in the session replaces one passed in the request, so the query
				// value counts only when the session has none.
				if(Session["nProjectID"]!=null)
					nProjectID = int.Parse(Session["nProjectID"].ToString());
                if(Request.Params["nOldHouseID"]!=null)
                    nOldHouseID = int.Parse(Request.Params["nOldHouseID"].ToString());
				
                RealtyProjectsDB objRealtyProject=new RealtyProjectsDB();
                RealtyProjectsDetail realtyproject=objRealtyProject.GetRealtyProjectsInfo(nProjectID);
                if (realtyproject != null)
                    lblProjectName.Text = realtyproject.sProjectName;

                // Example: old house 15 with ReturnUrl "a.aspx?x=1" gives
                // "ActiveX.aspx?nControlID=2&nOldHouseID=15&ReturnUrl=a.aspx%3fx%3d1".
                string url="ActiveX.aspx?nControlID=2&nOldHouseID="+nOldHouseID.ToString();
                if (Request.Params["ReturnUrl"] != null)
                    url=url+"&ReturnUrl="+HttpUtility.UrlEncode(Request.Params["ReturnUrl"].ToString());

                lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+url+"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
            }
        }
    }
}
