/*
 * Ends a user's session and updates the application-wide GLOBAL_USER_LIST. With an ID query value
 * only that entry is removed; without one the whole list is emptied. The list object is changed in
 * place and stored back under the same key, and the session is abandoned in every case.
 */
namespace Web.UserDesk
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class LogOut : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string id;
            ArrayList alUserIDList = Application.Get("GLOBAL_USER_LIST") as ArrayList;
            if (base.Request.QueryString["ID"] != null)
            {
                id = base.Request.QueryString["ID"];
                if ((id != null) && (alUserIDList != null))
                {
                    // ArrayList.Remove drops only the first element equal to id and does nothing
                    // when none matches.
                    alUserIDList.Remove(id);
                    if (Application.Get("GLOBAL_USER_LIST") == null)
                    {
                        Application.Add("GLOBAL_USER_LIST", alUserIDList);
                    }
                    else
                    {
                        Application.Set("GLOBAL_USER_LIST", alUserIDList);
                    }
                }
            }
            else if (alUserIDList != null)
            {
                alUserIDList.Clear();
                if (Application.Get("GLOBAL_USER_LIST") == null)
                {
                    Application.Add("GLOBAL_USER_LIST", alUserIDList);
                }
                else
                {
                    Application.Set("GLOBAL_USER_LIST", alUserIDList);
                }
            }
            // Runs even when the list is absent from application state.
            base.Session.Abandon();
        }
    }
}
