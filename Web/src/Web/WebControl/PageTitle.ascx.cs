namespace Web.WebControl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	public class PageTitle : System.Web.UI.UserControl
	{
	    
	    public string Title
	    {
	        get { return _title; }
	        set { _title = value; }
	    }

        protected String _title = "";
        
		

		private void Page_Load(object sender, System.EventArgs e)
		{
            
			// Works out the page name only on first load, not on postbacks.
			if(!this.Page.IsPostBack)
			{
                string url = this.Request.RawUrl;
                string[] sArray = url.Split('/');
                // Takes the segment after the last slash, e.g. "/shop/list.aspx?id=3" gives
                // "list.aspx?id=3".
                string curPage = sArray[sArray.Length - 1];
                // Cuts that segment at the first "?", leaving "list.aspx".
                if (curPage.IndexOf("?") > 0)
                    curPage = curPage.Substring(0, curPage.IndexOf("?"));
			}
		}


		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		    this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
