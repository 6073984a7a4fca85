/*
 * User control that fills the department drop-down with the session hospital's clinic departments
 * on its first load. It also stores the first department's name in a hidden field. Without a
 * session HospitalID it returns before binding anything.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.UserMenu
{
    public class REGISTMenu : System.Web.UI.UserControl
    {
        protected RadioButton RbtnDept;
        protected DropDownList ddlDeptID;
        protected HiddenField HiddenDeptName;

        private string sesHID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["HospitalID"] == null)
            {
                return;
            }
            sesHID = Session["HospitalID"].ToString();
            if (!IsPostBack)
            {
                BindDept();
            }
        }
        #region //绑定挂号科室
        protected void BindDept()
        {
            System.Data.DataTable DT = new System.Data.DataTable();
             //挂号科室
            DT = BLL.BLL.GetDeptInfo(new ArrayList() { "ClinicFlag = 1", "OutInFlag in (1,2)", "HospitalID='" + sesHID + "'" });
            if (DT != null && DT.Rows.Count > 0)
            {
                ddlDeptID.DataSource = DT;
                ddlDeptID.DataTextField = "DeptName";
                ddlDeptID.DataValueField = "DeptID";
                ddlDeptID.DataBind();

                // The hidden field starts with the first row's name, which matches the item the
                // drop-down selects by default. With no rows nothing is bound.
                HiddenDeptName.Value = DT.Rows[0]["DeptName"].ToString();
            }
        }
        #endregion

    }
}
