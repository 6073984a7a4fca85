/*
 * Page whose load handler is empty; it sets nothing and runs no code of its own.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;
using Common;
using Facade;

public class LoginUser : System.Web.UI.Page {

	protected void Page_Load(object sender, System.EventArgs e)
	{
    }
}
