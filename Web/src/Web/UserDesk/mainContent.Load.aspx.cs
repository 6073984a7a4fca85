/*
 * On the first request of this page, sets Session["StockDeptFlag"] to "9" when it is missing and,
 * when the application has no GLOBAL_NURSE_CONSUM_ITEM entry, asks NUR_PATI_FEE_REC_Bll to load
 * the nurse consumable items.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL.Admin;
using BLL;
using System.Data.SqlClient;

namespace Web.UserDesk
{
    public partial class mainContent : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                {
                    if (Session["StockDeptFlag"] == null)
                    {
                        Session["StockDeptFlag"] = "9";//设置为缺省值：9:不受限
                    }

                    if (Application.Get("GLOBAL_NURSE_CONSUM_ITEM") == null)
                    {
                         NUR_PATI_FEE_REC_Bll baseBLL = new NUR_PATI_FEE_REC_Bll();
                         baseBLL.Load_Nurse_Consumable_Item();
                    }
                }
        }
    }
}
