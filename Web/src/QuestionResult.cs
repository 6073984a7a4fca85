/*
 * Binds the results for question 1 to two repeaters on first load only. It also builds the info
 * string: the client address in a hidden div, followed by the result text carried on the second
 * table.
 */
using System;
using System.Web.UI;
using Common;
using System.Configuration.Assemblies;
using System.Security.Permissions;
using System.Security.Policy;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Xml.Serialization;

public class QuestionResult : Page, IRequiresSessionState
{
    protected string info = "";

    protected Module_Top Top1;
    protected System.Web.UI.WebControls.Repeater rptView;
    protected System.Web.UI.WebControls.Repeater rptQuestion;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            DataBindPage();
        }
    }

    protected void DataBindPage()
    {
        rptView.DataSource = Facade.InfoSystem.QuestionResult(1);
        rptView.DataBind();
        var dt = Facade.InfoSystem.QuestionResultB(1);
        rptQuestion.DataSource = dt;
        rptQuestion.DataBind();
        // The X-Forwarded-For header is preferred when present, otherwise the connection address
        // is used; it is HTML-encoded before embedding.
        var ip = Request.Headers["X-Forwarded-For"] == null ? Request.UserHostAddress : Request.Headers["X-Forwarded-For"].ToString();
        // The second table must carry a "result" extended property, otherwise the ToString call
        // throws.
        info = "<div style='display:none;'>" + HttpUtility.HtmlEncode(ip) + "</div>" + dt.ExtendedProperties["result"].ToString();
    }
}
