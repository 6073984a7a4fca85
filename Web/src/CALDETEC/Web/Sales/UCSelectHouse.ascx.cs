/*
 * User control that, on its first load, shows the current project's name and embeds ActiveX.aspx
 * in a fixed-size iframe through a label. The project ID is taken from the request and then from
 * the session.
 */
namespace CALDETEC.Web.Sales
{
  using System;
  using System.Data.SqlClient;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using CALDETEC.Common.Debug;
  using CALDETEC.DataAccess;
  using CALDETEC.Common.Data;
  using CALDETEC.Common.Security;

  /// <summary>
  ///		UCSelectHouse 的摘要说明。
  /// </summary>
  public abstract class UCSelectHouse : System.Web.UI.UserControl
  {
    protected System.Web.UI.WebControls.Label lblActiveX;
    protected System.Web.UI.WebControls.Label lblHouseInfo;
    protected System.Web.UI.WebControls.Label lblProjectName;

    private void Page_Load(object sender, System.EventArgs e)
    {
      if (!this.IsPostBack)
      {
        // 活动对象........................................
        RealtyProjectsDB rdProject = new RealtyProjectsDB();
        int nProjectID =0;
        if (Request.Params["nProjectID"] !=null)  
          nProjectID =int.Parse(Request.Params["nProjectID"].ToString());

        // The session value is read second, so it overrides the request. With nProjectID=5 in the
        // request and 7 in the session, project 7 is shown.
        if (Session["nProjectID"] != null)
          nProjectID =  int.Parse(Session["nProjectID"].ToString()); 
		
        RealtyProjectsDetail rd = rdProject.GetRealtyProjectsInfo(nProjectID);
        lblProjectName.Text  = rd.sProjectName;
		
        // The iframe is written as raw HTML into lblActiveX, 375 by 350 pixels with no scrolling
        // or border.
        string strURL = "ActiveX.aspx?nControlID=2";
        lblActiveX.Text = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\"" + 
          strURL   + "\"  width = " + 375 + 
          " height = " + 350 + " scrolling=no frameborder=0></IFRAME>";
		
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
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion
  }
}
