/*
 * Builds a module's desk page from the fun query value. It stores the value in
 * Session["SubSysID"], puts its upper-case form in a hidden field, and loads the module's body
 * control into PlaceHolder1 and its menu control into PlaceHolderMenu. It always adds the common
 * query menu for the same module. All of this happens only on the first request; without fun,
 * every placeholder stays empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL.Admin;

namespace Web.UserDesk
{
    public partial class taskListFmNew : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolderMenu;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolderQuery;
        protected System.Web.UI.WebControls.HiddenField hid_fun;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Dynamically added controls are not rebuilt automatically, so after a postback the
            // placeholders hold none of the controls added in BindControl.
            if (!IsPostBack)
            {
                BindControl();
            }
        }

        public void BindControl()
        {
            if (Request.QueryString["fun"] != null)
            {
                // Session keeps the value as given, while the hidden field and the switch use the
                // upper-case form, so "odoct" and "ODOCT" pick the same controls.
                string ModuleID = Request.QueryString["fun"];
                Session["SubSysID"] = ModuleID;

                

                hid_fun.Value = ModuleID.ToUpper();
                // Each case adds the body control before its menu control. A code with no case
                // adds neither, yet the query menu below is still added.
                switch (ModuleID.ToUpper())
                {
                    case "MAINT"://系统管理
                        // LoadControl resolves these paths from this page's folder, so ../UserMenu
                        // is the UserMenu folder beside UserDesk.
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/SYSTEM.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/SYSTEMMenu.ascx"));
                        break;
                    case "REGIST"://门诊挂号
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/REGIST.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/REGISTMenu.ascx"));
                        break;
                    // File names here are often mixed case (oBill, oDISP, iBILL) while the labels
                    // are upper-case; only the label has to match the upper-cased code.
                    case "OBILL":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/oBill.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/oBillMenu.ascx"));
                        break;
                    case "BLOOD":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/BLOOD.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/BLOODMenu.ascx"));
                        break;
                    case "ODISP":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/oDISP.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/oDISPMenu.ascx"));
                        break;
                    case "ODOCT":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/oDOCT.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/oDOCTMenu.ascx"));
                        break;
                    case "PREPAY":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/PREPAY.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/PREPAYMenu.ascx"));
                        break;
                    case "ADMIT":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/ADMIT.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/ADMITMenu.ascx"));
                        break;
                    case "IBILL":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/iBILL.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/iBILLMenu.ascx"));
                        break;
                    case "ACCNT":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/ACCNT.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/ACCNTMenu.ascx"));
                        break;
                    case "INURSE":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/iNURSE.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/iNURSEMenu.ascx"));
                        break;
                    case "IDOCT":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/iDOCT.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/iDOCTMenu.ascx"));
                        break;
                    case "CARD":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/CARD.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/CARDMenu.ascx"));
                        break;
                    case "STATIS":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/STATIS.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/STATISMenu.ascx"));
                        break;
                    case "QUERY"://统计查询模块
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/QUERY.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/QUERYMenu.ascx"));
                        break;
                    case "DRUG": //药品模块
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/DRUG.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/DrugMenu.ascx"));
                        break;
                   
                    case "AUTHOR": //权限
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/AUTHOR.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/AUTHORMenu.ascx"));
                        break;
                    case "PRICE": //物价
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/PRICE.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/PRICEMenu.ascx"));
                        break;
                    case "INSINT": //医保
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/INSInt.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/INSIntMenu.ascx"));
                        break;
                    // Labels match exact spellings after upper-casing, so a code spelled any other
                    // way, for example SURGERY, falls through and loads nothing.
                    case "SURGRY":/*手术*/
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/SURGRY.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/SURGRYMenu.ascx"));
                        break;
                    case "LAB":/*检验*/
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/LAB.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/LABMenu.ascx"));
                        break;
                    case "EXAM":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/EXAM.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/EXAMMenu.ascx"));/*检查*/
                        break;
                    case "INSTRM":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/INSTRM.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/INSTRMMenu.ascx"));
                        break;
                    case "MRCLAS":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/MrCLAS.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/MrCLASMenu.ascx"));
                        break;
                    case "MATERL":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/MATERL.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/MATERLMenu.ascx"));
                        break;
                    case "PATDIR":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/PatDir.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/PatDirMenu.ascx"));
                        break;
                    case "CPATH":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/Cpath.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/CpathMenu.ascx"));
                        break;
                    case "RECKON"://成本核算
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/Reckon.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/ReckonMenu.ascx"));
                        break;
                    case "DRUGPASS":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/DrugPass.ascx"));/*合理用药*/
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/DrugPassMenu.ascx"));
                        break;
                    case "ONURSE":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/oNurse.ascx"));
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/oNurseMenu.ascx"));/*门诊护士*/
                        break;
                    case "EMRQC":
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/EMRQC.ascx"));/*病历质控*/
                        this.PlaceHolderMenu.Controls.Add(this.LoadControl("../UserMenu/EMRQCMenu.ascx"));
                        break;
                    // The only code that loads a body control without a menu control, which leaves
                    // PlaceHolderMenu empty.
                    case "MATERL_N": //护士端材料购领
                        PlaceHolder1.Controls.Add(this.LoadControl("../UserMenu/MATERL_N.ascx"));
                        break;
                 
                }

                // The cast needs CommonQueryMenu.ascx to derive from Web.UserMenu.CommonQueryMenu;
                // otherwise it throws InvalidCastException.
                UserMenu.CommonQueryMenu conQuery = (Web.UserMenu.CommonQueryMenu)this.Page.LoadControl("../UserMenu/CommonQueryMenu.ascx");
                // ModuleID is set before the control is added, because adding it to the
                // placeholder during Page_Load runs its Init and Load at once, and those would
                // otherwise see no module.
                conQuery.ModuleID = ModuleID;
                PlaceHolderQuery.Controls.Add(conQuery);

            }
        }
    }
}
