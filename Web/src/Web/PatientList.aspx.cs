/*
 * Prepares the patient list page. After checking the session, it copies the department, hospital
 * name and the EntrFlag and NurseDept query values into hidden fields. It then loads the session
 * hospital's departments with ClinicFlag 3 and stores them as JSON in h_DeptDetail for client
 * script. A NurseDept value narrows that list to a single department.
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
using BLL;
using BLL.Admin;

namespace Web
{
    public class PatientList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField h_HospitalName;
        protected System.Web.UI.WebControls.HiddenField h_DeptID;
        protected System.Web.UI.WebControls.HiddenField h_NurseDept;
        protected System.Web.UI.WebControls.HiddenField h_EntrFlag;
        protected System.Web.UI.WebControls.HiddenField h_DeptDetail;

        protected void Page_Load(object sender, EventArgs e)
        {
            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();


            if (!this.Page.IsPostBack)
            {
                // DeptID and HospitalName must be in the session; a missing one throws on
                // ToString.
                h_DeptID.Value = Session["DeptID"].ToString().Trim();

                h_HospitalName.Value = Session["HospitalName"].ToString().Trim();

                if (Request.QueryString["EntrFlag"] != null)
                {
                    h_EntrFlag.Value = Request.QueryString["EntrFlag"].ToString().Trim();
                }
                if (Request.QueryString["NurseDept"] != null)
                {
                    h_NurseDept.Value = Request.QueryString["NurseDept"].ToString().Trim();
                }

                ArrayList arrList = new ArrayList();
                // Conditions are raw SQL fragments that getDeptTable joins with and. The NurseDept
                // value has its single quotes doubled so it stays inside its literal.
                arrList.Add("HospitalID='" + Session["HospitalID"].ToString().Trim() + "'");
                arrList.Add("ClinicFlag=3");
                if(h_NurseDept.Value != "")
                {
                    arrList.Add("DeptID='" + h_NurseDept.Value.ToString().Trim().Replace("'", "''") + "'");//现在 直接用是住院护士站科室
                }
                getDeptTable(arrList);


            }
        }

        /// <summary>
        /// Joins the conditions with " and " and then cuts the trailing 5 characters. For example,
        /// [A, B] gives "A and B and ", which becomes "A and B". Page_Load always passes at least
        /// two conditions, so the where clause is never empty from there.
        /// </summary>
        private void getDeptTable(ArrayList al)
        {
            string strSQL = "";
            if (al != null)
            {
                foreach (object condition in al)
                {
                    strSQL = strSQL + Convert.ToString(condition) + " and ";
                }
                if (strSQL.Length > 0)
                {
                    strSQL = strSQL.Substring(0, strSQL.Length - 5);
                }
            }
            
            string strTable = "select DeptID,DeptName from G_B_Dept where " + strSQL + " order by DeptName asc ;";

            DataTable dt = DAL.CBase.myDataTable(strTable);
            dt.TableName = "WardDept";

            // The JSON text goes into a hidden field rather than the page body, so client script
            // reads it from h_DeptDetail.
            string temp = BLL.BLL.DataTable2Json(dt);


            h_DeptDetail.Value = temp;
        }

    }
}
