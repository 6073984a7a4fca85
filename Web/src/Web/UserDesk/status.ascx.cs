/*
 * Page whose only server-side work is data binding. OnInit wires the empty Page_Load to Load, runs
 * base initialization, and then calls GlobalResourcesInit, which runs DataBind before Load fires.
 * Nothing here assigns the public fields, so they keep their empty or false defaults.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.UserDesk
{
    public partial class status :System.Web.UI.Page
    {
        public string  strDoctorID="";
        public string strID = "";
        public string strLogonTime ="";
        public string strNowCount ="";
        public bool blMessage;
        private void Page_Load(object sender, EventArgs e)
        { 
          
            
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            GlobalResourcesInit();

        }


        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        
        public void GlobalResourcesInit()
        {
            this.DataBind();
        }
        #endregion
    }
}
