// Small page helpers (global namespace: pages call it with and without using Common) of the site: query string values and client scripts written into the response.
using System.Web;
using System.Web.UI;

public static class js
{
    /// <summary>The value of a query string key, or null when the request lacks it.</summary>
    public static string GetQuertString(string name)
    {
        return HttpContext.Current.Request.QueryString[name];
    }

    private static string Quote(string text)
    {
        return HttpUtility.JavaScriptStringEncode(text);
    }

    public static void ShowMsg(string msg)
    {
        ExecuteScript("alert('" + Quote(msg) + "');");
    }

    public static void ShowMsg(Page page, string msg)
    {
        page.ClientScript.RegisterStartupScript(page.GetType(), "ShowMsg", "alert('" + Quote(msg) + "');", true);
    }

    public static void Redirct(string url)
    {
        ExecuteScript("location.href='" + Quote(url) + "';");
    }

    public static void ExecuteScript(string script)
    {
        HttpContext.Current.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
    }
}
