/*
 * Builds the rent-progress panel for one or more houses whose IDs arrive in the HouseID request
 * parameter, and sends the user on to related pages when its links and buttons are clicked.
 * Page_Load cleans the ID list into txtsHouse and reads the houses to fill the address links,
 * total area, status label and button set. It then picks the current rent contract into
 * txtContractID and lists the owners, the tenants and the other rent contracts. Depending on the
 * first house's rent state, it shows either a single action link or a step table built from the
 * contract's process rows, after repeated steps are dropped. Hidden text boxes and fields filled
 * during load carry the house and contract IDs to the click handlers, which build nested redirect
 * addresses from them.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Text.RegularExpressions;
using CALDETEC.Web;
using System.Data;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace Web.HouseRent
{
    /// <summary>
    /// Page class for the rent panel. Load has no postback check, so the controls and fields below
    /// are filled again on every request, and the click handlers, which run after Load, see the
    /// values from the current request.
    /// </summary>
    public class HouseRentFlowControl : PageBase
    {
        #region 系统自动生成代码

        protected Table tblSaleProcess;
        protected Label lblHouseRoom;
        protected Label lblHouseStatus;
        protected Label lblHouseStyle;
        protected Label lblHouseSquare;
        protected Label lblHousePrice;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divInner;
        /// <summary>
        /// Holds the ID of the rent contract chosen by GetAndSetContractMes when one is found.
        /// GreateProcess, DisplayRents and the tenant, hand-back and change-tenancy handlers read
        /// it back from here.
        /// </summary>
        protected TextBox txtContractID;
        protected LinkButton lbtHouseEvent;
        protected LinkButton LnkCustomName;
        
        protected int HouseID = 0;
        /// <summary>
        /// Holds the comma-separated house ID list after sSafeIDList has checked it, or "0". The
        /// house-based queries and the return addresses on this page all take their IDs from this
        /// text.
        /// </summary>
        protected TextBox txtsHouse;
        protected Table tblHouseLink;
        protected HyperLink HyperLink1;
        protected Label lblHouseTotalPrice;
        protected Label lblRentFinishDate;
        /// <summary>
        /// Rent contract ID. Page_Load resets it to 0, GetAndSetContractMes sets it, and
        /// GreateProcess parses it again from txtContractID. ibtChargeRent1B_Click reads it, so it
        /// depends on Load having run earlier in the same request.
        /// </summary>
        protected int nContractID = 0;
        protected LinkButton lblRentCustomer;
        /// <summary>
        /// Comma-separated IDs of the ownership contracts found by DisplayOwners.
        /// LnkCustomName_Click and ibtEntrust1_Click read them back.
        /// </summary>
        protected TextBox txtSalse2nContractID;
        /// <summary>
        /// Lists the houses' other rent contracts, one row per contract with its customer names
        /// joined. It is filled by DisplayOtherRentContract.
        /// </summary>
        protected DataGrid dgdOtherCustomer;

        /// <summary>
        /// Old contract ID, copied from the chosen rent contract row in GetAndSetContractMes.
        /// </summary>
        protected int nOldContractID = 0;

        /// <summary>
        /// The buttons come in pairs, a plain one and one whose name ends in B. InitPageButtonSet
        /// shows exactly one button of each pair, according to the first house's rent state.
        /// </summary>
        protected ImageButton ibtEntrust1;
        protected ImageButton ibtEntrust1B;
        protected ImageButton ibtPreConcert1;
        protected ImageButton ibtChangeTenancy1;
        protected ImageButton ibtHandbackTenancy1;
        protected ImageButton ibtRelet1;
        protected ImageButton ibtChangeTenancy1B;
        protected ImageButton ibtHandbackTenancy1B;
        protected ImageButton ibtRelet1B;
        protected ImageButton ibtPreConcert1B;

        #endregion

        /// <summary>
        /// Returns the list unchanged only when it is non-empty and made of digits, commas and
        /// whitespace; otherwise it returns "0". This matters because the text is spliced into the
        /// in (...) and = conditions passed to the data classes. For example "12, 15" passes, while
        /// "12;15" or "" becomes "0".
        /// </summary>
        private static string sSafeIDList(string sIDs)
        {
            if (sIDs == null || !Regex.IsMatch(sIDs, "^[0-9,\\s]+$")) return "0";
            return sIDs;
        }

        /// <summary>
        /// The order of calls matters. GetHouseInformation runs first, so the first house's state
        /// is known and the button pairs are set. GetAndSetContractMes must fill txtContractID
        /// before DisplayRents and GreateProcess read it. DisplayOwners fills txtSalse2nContractID
        /// for the owner and entrust handlers.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string sHouseID = "0";
            int nBodyDisplayNo = 0;
            HouseID = 0; nContractID = 0;

            // The parameter may use semicolons between IDs and may end with one. A trailing
            // semicolon is cut and the rest are turned into commas before the check, so "3;7;"
            // becomes "3;7" and then "3,7". A missing or blank parameter leaves the list as "0".
            if (Request.Params.Get("HouseID") != null && Request.Params.Get("HouseID").Trim() != "")
            {
                string strHouseID = Request.Params.Get("HouseID").ToString();
                if (strHouseID.Substring(strHouseID.Length - 1, 1) == ";") strHouseID = strHouseID.Substring(0, strHouseID.Length - 1);
                strHouseID = strHouseID.Replace(";", ",");
                txtsHouse.Text = sSafeIDList(strHouseID);
            }
            else txtsHouse.Text = "0";
            sHouseID = txtsHouse.Text;

            // Only the first house's rent state comes back, and that state alone picks the branch
            // below.
            int HouseRentState = GetHouseInformation(sHouseID);
            nBodyDisplayNo = GetAndSetContractMes(sHouseID);

            DisplayOwners();
            DisplayRents();

            // States 205 and 204 each show a single action link in place of the step table. Any
            // other state builds the table from the contract's process rows.
            if (HouseRentState == 205)
            {
                TableRow trPreRent1 = new TableRow();
                TableCell tcPreRent1 = new TableCell();
                HyperLink hypPreRent1 = new HyperLink();
                trPreRent1 = new TableRow();
                tcPreRent1 = new TableCell();
                hypPreRent1.Target = "_parent";
                hypPreRent1.ImageUrl = "../images/Rentstar.gif";
                hypPreRent1.Text = "预租";
                // The target page and its parameters are packed into one ReturnUrl value, with ||
                // and $$ separating the parts, followed by a return address to the explorer for
                // this house list.
                string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + sHouseID;
                string HyperLinkReturnUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentSubscribe.aspx?nHouseID="
                                + sHouseID + "$$SysOperateID=101||ReturnUrl=../HouseRent/" + strReturnFirstUrl;
                hypPreRent1.NavigateUrl = HyperLinkReturnUrl;
                tblSaleProcess.Height = 269;
                tcPreRent1.Controls.Add(hypPreRent1);
                trPreRent1.Cells.Add(tcPreRent1);
                tblSaleProcess.Rows.Add(trPreRent1);
            }
            else if (HouseRentState == 204)
            {
                TableRow trCancelRent = new TableRow();
                TableCell tcCancelRent = new TableCell();
                HyperLink hypCancelRent = new HyperLink();
                trCancelRent = new TableRow();
                tcCancelRent = new TableCell();
                hypCancelRent.Target = "_parent";
                hypCancelRent.ImageUrl = "../images/CancelSelf.gif";
                hypCancelRent.Text = "取消自用";
                // This has the same shape as the 205 link, but it points at the house information
                // page and passes the rent status 204 along.
                string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + sHouseID;
                string HyperLinkReturnUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentHouseInfo.aspx?nHouseID="
                                + sHouseID + "$$nHouseRentStatus=204||ReturnUrl=../HouseRent/" + strReturnFirstUrl;
                hypCancelRent.NavigateUrl = HyperLinkReturnUrl;
                tblSaleProcess.Height = 269;
                tcCancelRent.Controls.Add(hypCancelRent);
                trCancelRent.Cells.Add(tcCancelRent);
                tblSaleProcess.Rows.Add(trCancelRent);
            }
            else GreateProcess();
        }

        /// <summary>
        /// Reads the customer rows for the given comma-separated contract IDs and merges rows of
        /// the same contract into one, joining their customer names with " , ". For example, rows
        /// (7, A), (7, B), (9, C) become (7, "A , B") and (9, C). An empty or null result leaves
        /// the grid as it was.
        /// </summary>
        private void DisplayOtherRentContract(string sContractID)
        {
            string[] strFields = new string[] { "*" };
            // The conditions pair with refField by position: the contract ID must be in the list,
            // and nContractType must equal 0.
            string[] getCondition = new string[2] { " in (" + sContractID + ")", " = 0" };
            string[] refField = new string[2] { "nContractID", "nContractType" };

            HouseRentContractCustomerExtendsDB db = new HouseRentContractCustomerExtendsDB();
            HouseRentContractCustomerExtendsDetail[] details = db.GetHouseRentContractCustomerExtendsInfo(
                strFields, refField, getCondition);

            DataTable dt = null;
            if (details != null && details.Length > 0)
            {
                dt = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(HouseRentContractCustomerExtendsDetail));
                if (dt != null)
                {
                    // Each later row with the same contract ID is folded into row i and then
                    // removed. Both loop bounds read Rows.Count afresh, so they shrink as rows go.
                    for (int i = 0; i < dt.Rows.Count - 1; i++)
                    {
                        string contractid = dt.Rows[i]["nContractID"].ToString();
                        for (int j = i + 1; j < dt.Rows.Count; j++)
                        {
                            if (dt.Rows[j]["nContractID"].ToString() == contractid)
                            {
                                dt.Rows[i]["sCustomerName"] = dt.Rows[i]["sCustomerName"].ToString() + " , " + dt.Rows[j]["sCustomerName"].ToString();
                                dt.Rows.RemoveAt(j);
                                // Stepping j back makes the row that slid into position j be
                                // checked on the next pass.
                                j--;
                            }
                        }
                    }
                    dgdOtherCustomer.DataSource = dt;
                    dgdOtherCustomer.DataBind();
                }
                // Visible is set whenever any rows came back, even if the conversion produced no
                // table.
                dgdOtherCustomer.Visible = true;
            }           
        }

        /// <summary>
        /// Adds one grey, centred message row in place of the step table. It is used when there is
        /// no contract ID or no process rows.
        /// </summary>
        private void NoProcess()
        {
            TableRow tra = new TableRow();
            TableCell tca = new TableCell();
            Label lab = new Label();
            lab.Text = "此房间没有对应的有效合同";
            tca.Controls.Add(lab);
            tra.Cells.Add(tca);
            tra.HorizontalAlign = HorizontalAlign.Center;
            tblSaleProcess.Height = 269;
            tra.BackColor = Color.FromName("#E5E4E2");
            tblSaleProcess.Rows.Add(tra);

        }

        /// <summary>
        /// Draws the step table for the rent contract in txtContractID. Each process row with a
        /// non-zero operation ID becomes a row with a marker cell, a link to the page for that
        /// step, its deadline and a done mark. Blank rows then pad the count of steps whose
        /// operation ID is listed up to eight.
        /// </summary>
        private void GreateProcess()
        {
            string sNavigateUrl, strBackUrl;
            string sReturnUrl = "";
            string nHouseID = txtsHouse.Text;
            int HouseAppearProcessNumber = 0;
            int nNowNodeDisEntryNum = 0, nNowFinishedNodeNum = 0, nLastFinishedNodeNumber = 0;

            HouseAppearProcessNumber = nGetProjectID();
            // txtContractID was filled by GetAndSetContractMes earlier in this request; 0 means no
            // contract was chosen.
            nContractID = int.Parse(txtContractID.Text);
            HyperLink hplOutput = new HyperLink();
            if (nContractID == 0) NoProcess();
            else
            {
                string[] strFields = new string[] { "*" };
                HouseRentProcessDetail[] details;
                HouseRentProcessDB db = new HouseRentProcessDB();
                // The condition is passed as a ready fragment: "=" followed by the integer
                // contract ID.
                details = db.GetHouseRentProcessInfo(strFields, "nContractID", "=" + nContractID.ToString());

                if (details == null) NoProcess();
                else
                {
                    TraceDebug.nWriteLog((int)TraceDebug.MessageType.Information, "销售指引（页面层）", "Flowcontrol/Page_Load", details, typeof(ProcessEntryDetail));

                    int i = 0, j = 0;
                    DataTable TransProcessBasic = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(HouseRentProcessDetail));
                    // There are two deduplication passes. The first looks only at incomplete
                    // steps, in ascending deadline order. The second looks at all remaining steps,
                    // latest deadline first. Deleted rows leave the table, but the loop below
                    // walks the survivors in the table's own order, not the sorted order used for
                    // deduplication.
                    TransProcessBasic = dtDeletePartExpenseProcess(TransProcessBasic, 0, 0);
                    TransProcessBasic = dtDeletePartExpenseProcess(TransProcessBasic, 2, 1);
                    i = TransProcessBasic.Rows.Count;

                    // bDiff alternates the row shading and starts with grey. IsFound stays true
                    // until the first incomplete shown step has received the guide image, so only
                    // that one step gets it.
                    bool bDiff = true;
                    bool IsFound = true;
                    int lComplete = 0;
                    nNowNodeDisEntryNum = 0;    //新显示的指引进程数
                    int lNowNodeDisEntryNum = 0;//新取得的指引单元ID
                    // lLastFinishedNodeNumber takes each row's nPrefixProcess, and only whether it
                    // is above zero matters. nLastFinishedNodeNumber counts the completed shown
                    // steps seen so far.
                    int lLastFinishedNodeNumber = 0;
                    strBackUrl = "HouseRentExplorer.aspx?HouseID=" + nHouseID;

                    for (j = 0; j < i; j++)
                    {
                        TableRow MyRow = new TableRow();

                        // A row whose operation ID is 0 gets no cells and does not flip the
                        // shading, yet its empty row is still added to the table after the if
                        // block.
                        lNowNodeDisEntryNum = int.Parse(TransProcessBasic.Rows[j]["nSystemOperateID"].ToString());
                        lComplete = int.Parse(TransProcessBasic.Rows[j]["nCompleteStatus"].ToString());

                        if (lNowNodeDisEntryNum != 0)
                        {
                            if (bDiff)
                            {
                                MyRow.BackColor = Color.FromName("#E5E4E2");
                                bDiff = false;
                            }
                            else bDiff = true;
                            MyRow.BorderWidth = 1;
                            MyRow.Height = 30;

                            TableCell cell1 = new TableCell();
                            if (lComplete == 0 && IsFound != false)
                            {
                                System.Web.UI.WebControls.Image imgSales = new System.Web.UI.WebControls.Image();
                                imgSales.ImageUrl = "../Images/Guider.gif";
                                IsFound = false;
                                cell1.Controls.Add(imgSales);
                            }
                            else cell1.Controls.Add(new LiteralControl(""));
                            MyRow.Cells.Add(cell1);

                            TableCell cell2 = new TableCell();
                            hplOutput = new HyperLink();
                            hplOutput.Target = "_parent";
                            hplOutput.Text = TransProcessBasic.Rows[j]["sItemName"].ToString();
                            hplOutput.ForeColor = Color.FromName("#448CCB");
                            strBackUrl = "HouseRentExplorer.aspx?nHouseID=" + nHouseID;
                            // The process row's own ID is used only in the address for operation
                            // 94.
                            nNowFinishedNodeNum = int.Parse(TransProcessBasic.Rows[j]["nRentProcessID"].ToString());
                            // Each listed operation ID maps to the page that carries out that
                            // step; 95, 96, 99 and 100 all go to the same payment page with only
                            // the contract ID. Inside ShowUrl the parameters are separated by ||
                            // so that a standard query parser keeps them inside the one ShowUrl
                            // value, ahead of the outer &ReturnUrl.
                            switch (lNowNodeDisEntryNum)
                            {
                                case 93:
                                    //可以租赁登记
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/RentSubscribe.aspx?nContractID=" + nContractID.ToString() + "||SysOperateID=93||nHouseID="
                                            + nHouseID + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                case 94://续租合同或意向合同
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/RentSignContract.aspx?nContractID=" + nContractID.ToString()
                                            + "||nProcessID=" + nNowFinishedNodeNum.ToString()
                                            + "||nHouseID="
                                            + nHouseID + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                case 95://收租赁订金
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/HouseRentPaymentOperate.aspx?nContractID=" + nContractID.ToString()
                                                + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                case 96://收租赁定金
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/HouseRentPaymentOperate.aspx?nContractID=" + nContractID.ToString()
                                                + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                case 97://通知入住
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/InformOccupy.aspx?nContractID=" + nContractID.ToString()
                                                + "||SysOperateID=97||nHouseID="
                                            + nHouseID + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                case 99://收租金
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/HouseRentPaymentOperate.aspx?nContractID=" + nContractID.ToString()
                                                + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                case 100://收押金
                                    sReturnUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/HouseRentPaymentOperate.aspx?nContractID=" + nContractID.ToString()
                                                + "||nProductType=1&ReturnUrl=../HouseRent/" + strBackUrl;
                                    break;
                                default:
                                    // An unknown operation ID undoes the increment made below, so
                                    // it does not count as a shown step. Its link gets no address.
                                    sReturnUrl = "";
                                    nNowNodeDisEntryNum--;
                                    break;
                            }
                            // Worked case for the prefix rule: if steps 0 and 1 are complete, the
                            // count is 2 when j is 2, so step 2 stays clickable even though it has
                            // a prefix. Had step 1 been open, the count would be 1 and step 2's
                            // link would be disabled.
                            lLastFinishedNodeNumber = int.Parse(TransProcessBasic.Rows[j]["nPrefixProcess"].ToString());
                            sNavigateUrl = sReturnUrl;
                            hplOutput.NavigateUrl = sNavigateUrl;
                            // Completed steps show their link text in blue; open steps keep the
                            // lighter blue set above.
                            if (lComplete == 1)
                                hplOutput.ForeColor = System.Drawing.Color.FromName("blue");
                            hplOutput.Enabled = true;
                            // A step that has a prefix process stays clickable only while the
                            // count of finished steps equals j. Otherwise its link is disabled
                            // and cleared.
                            if (lLastFinishedNodeNumber > 0)
                                if (nLastFinishedNodeNumber == j)
                                    hplOutput.Enabled = true;
                                else
                                {
                                    hplOutput.Enabled = false;
                                    hplOutput.NavigateUrl = "";
                                }
                            nNowNodeDisEntryNum++;
                            cell2.Controls.Add(hplOutput);
                            MyRow.Cells.Add(cell2);

                            TableCell cell3 = new TableCell();
                            Label lab = new Label();
                            // The deadline text is parsed and shown as a short date in the current
                            // culture; text that cannot be parsed throws.
                            lab.Text = System.DateTime.Parse(TransProcessBasic.Rows[j]["dtFinishTimeLimit"].ToString()).ToShortDateString();
                            cell3.Controls.Add(lab);
                            MyRow.Cells.Add(cell3);

                            TableCell cell4 = new TableCell();
                            TraceDebug.nWriteLog(
                                0, "销售指引Page", "FlowControl/Page_Load", "nCompleteStatus = " + lComplete.ToString());
                            // Completing a step raises the finished count, which the prefix check
                            // uses on the steps that follow.
                            if (lComplete == 1)
                            {
                                nLastFinishedNodeNumber++;
                                System.Web.UI.WebControls.Image imgSmall = new System.Web.UI.WebControls.Image();
                                imgSmall.ImageUrl = "../images/smile.gif";
                                cell4.HorizontalAlign = HorizontalAlign.Left;
                                cell4.Controls.Add(imgSmall);
                            }
                            else cell4.Controls.Add(new LiteralControl(""));
                            MyRow.Cells.Add(cell4);
                        }

                        tblSaleProcess.Rows.Add(MyRow);
                    }
                    // Pads the table with blank, alternately shaded rows spanning four columns
                    // until eight counted steps are shown. Five counted steps give three blank
                    // rows, and ten give none.
                    for (; nNowNodeDisEntryNum < 8; nNowNodeDisEntryNum++)
                    {
                        TableRow MyRow = new TableRow();
                        TableCell cell = new TableCell();
                        cell.ColumnSpan = 4;
                        MyRow.Height = 30;
                        if (bDiff)
                        {
                            MyRow.BackColor = Color.FromName("#E5E4E2");
                            bDiff = false;
                        }
                        else bDiff = true;
                        cell.Controls.Add(new LiteralControl(""));
                        MyRow.Cells.Add(cell);
                        tblSaleProcess.Rows.Add(MyRow);
                    }
                }
            }
        }

        /// <summary>
        /// Removes repeated steps from the process table in place and returns the same table, or
        /// null for a null table. Rows are sorted by item name, operation ID and deadline. The
        /// first row of each name-and-ID group is kept, and every later row of that group with a
        /// non-zero dlMoneyToPay is deleted. With status 0 and order mode 0 only incomplete rows
        /// are examined, with the earliest deadline first. Any other pair examines all rows with
        /// the latest deadline first.
        /// </summary>
        private DataTable dtDeletePartExpenseProcess(DataTable dtProcessDetail, int nCompleteStatus, int nOrderMode)
        {
            if (dtProcessDetail == null) return null;
            TraceDebug.nWriteLog(
                    (int)TraceDebug.MessageType.Information, "租赁管理", "HouseRentFlowControl/dtDeletePartExpenseProcess()",
                     " 删除以前进程数量:" + dtProcessDetail.Rows.Count.ToString());

            DataRow[] rows = null;
            // In the sort text, desc applies only to the deadline; name and operation ID stay
            // ascending in both modes.
            if (nCompleteStatus == 0 && nOrderMode == 0)
                rows = dtProcessDetail.Select("nCompleteStatus = 0", "sItemName, nSystemOperateID, dtFinishTimeLimit");
            else
                rows = dtProcessDetail.Select("", "sItemName, nSystemOperateID, dtFinishTimeLimit desc");

            string sitemname = "";
            string sSystemOperateID = "";
            int i;
            if (rows != null)
            {
                TraceDebug.nWriteLog(
                    (int)(TraceDebug.MessageType.Information), "租赁管理", "HouseRentFlowControl/dtDeletePartExpenseProcess()", (" 查询到事件数量:" + rows.Length));
                // With fewer than two rows there is nothing to compare, so the table comes back
                // untouched.
                if (rows.Length > 1)
                {
                    // rows[0] becomes the first group head without a money check, so it is never
                    // deleted.
                    sitemname = rows[0]["sItemName"].ToString();
                    sSystemOperateID = rows[0]["nSystemOperateID"].ToString();
                    for (i = 1; i < rows.Length; i++)
                    {
                        decimal dlShouldMoney = decimal.Parse(rows[i]["dlMoneyToPay"].ToString());
                        // A zero-money row is neither deleted nor taken as the new head, so the
                        // comparison goes on against the last head. Example: one group sorted with
                        // money 500, 0, 500 keeps the first row, skips and keeps the zero row, and
                        // deletes the third.
                        if (dlShouldMoney == 0)
                        {
                            continue;
                        }
                        if (sitemname == rows[i]["sItemName"].ToString() && sSystemOperateID == rows[i]["nSystemOperateID"].ToString())
                        {
                            //删除上一个：所有指引信息中保留销售状态最后改变的那一条。
                            rows[i].Delete();
                            // AcceptChanges commits the deletion at once, which takes the row out
                            // of the table's Rows, so the count logged afterwards drops. The loop
                            // then moves on to the next entry of the rows array.
                            dtProcessDetail.AcceptChanges();
                        }
                        else
                        {
                            sitemname = rows[i]["sItemName"].ToString();
                            sSystemOperateID = rows[i]["nSystemOperateID"].ToString();
                        }
                    }
                }
            }
            TraceDebug.nWriteLog(
                    (int)TraceDebug.MessageType.Information, "租赁管理", "HouseRentFlowControl/dtDeletePartExpenseProcess()",
                    " 第一次删除以后进程数量:" + dtProcessDetail.Rows.Count.ToString());
            return dtProcessDetail;
        }

        /// <summary>
        /// Reads the rent contracts of the listed houses whose state is between 3 and 5 and picks
        /// the current one, showing its rent price, total and end date. It passes the other
        /// contracts to DisplayOtherRentContract and returns the number of contract rows found, or
        /// 0 when there are none.
        /// </summary>
        private int GetAndSetContractMes(string sHouseID)
        {
            int iBodayNum = 0;

            string[] strFields = new string[] { "*" };
            // The house IDs are spliced into an in (...) clause, and the contract state is bounded
            // with BETWEEN 3 AND 5. Both arrays pair with refField by position.
            string[] getCondition = new string[] { " in (" + sHouseID + ")", " BETWEEN 3 AND 5" };
            string[] refField = new string[] { "nHouseID", "nContractState" };

            HouseRentContractDB db = new HouseRentContractDB();
            HouseRentContractDetail[] details = db.GetHouseRentContractInfo(strFields, refField, getCondition);

            DataTable dt = null;
            if (details != null && details.Length > 0)
                dt = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(HouseRentContractDetail));
            if (dt != null)
            {
                ContractsDB dbc = new ContractsDB();
                ContractsDetail[] detc = dbc.GetContractsInfo(strFields, refField, getCondition);
                // A contract in state 4 or 5 is preferred, and the first state-3 contract is taken
                // only when none exists. Among several matches, the first row in query order wins.
                // Example: contracts 11 (state 3) and 12 (state 4) give 12, which leaves 11 for
                // the other list.
                DataRow[] drs = dt.Select("nContractState ='4' or nContractState ='5'");
                if (drs != null && drs.Length > 0)
                {
                    nContractID = int.Parse(drs[0]["nContractID"].ToString());
                    nOldContractID = int.Parse(drs[0]["nOldContractID"].ToString());
                    txtContractID.Text = drs[0]["nContractID"].ToString();
                    lblHousePrice.Text = drs[0]["dlRentPrice"].ToString();
                    lblHouseTotalPrice.Text = drs[0]["dlTotalPrice"].ToString();
                    lblRentFinishDate.Text = drs[0]["dtRentEndDate"].ToString();
                    LnkCustomName.Enabled = true;
                }
                else
                {
                    DataRow[] drs1 = dt.Select("nContractState ='3'");
                    if (drs1 != null && drs1.Length > 0)
                    {
                        nContractID = int.Parse(drs1[0]["nContractID"].ToString());
                        nOldContractID = int.Parse(drs1[0]["nOldContractID"].ToString());
                        txtContractID.Text = drs1[0]["nContractID"].ToString();
                        lblHousePrice.Text = drs1[0]["dlRentPrice"].ToString();
                        lblHouseTotalPrice.Text = drs1[0]["dlTotalPrice"].ToString();
                        lblRentFinishDate.Text = drs1[0]["dtRentEndDate"].ToString();
                        LnkCustomName.Enabled = true;
                    }
                }
                string strOtherConIDS = "";
                int OtherRentContractID = 0;
                // Any row whose ID equals the chosen contract is left out of the other list.
                iBodayNum = dt.Rows.Count;
                // This runs only when more than one contract came back. If none was chosen,
                // nContractID is still the 0 set in Page_Load, so every contract goes to the other
                // list.
                if (iBodayNum > 1)
                {
                    for (int i = 0; i < iBodayNum; i++)
                    {
                        OtherRentContractID = int.Parse(dt.Rows[i]["nContractID"].ToString());
                        if (nContractID != OtherRentContractID)
                            strOtherConIDS = strOtherConIDS + OtherRentContractID.ToString() + ",";
                    }

                    if (strOtherConIDS != "" && strOtherConIDS != null)
                    {
                        // The trailing comma is removed before the list goes into the in (...)
                        // clause.
                        strOtherConIDS = strOtherConIDS.Remove(strOtherConIDS.Length - 1, 1);
                        DisplayOtherRentContract(strOtherConIDS);
                    }
                }
            }
            return iBodayNum;
        }

        /// <summary>
        /// Fills tblHouseLink with one link per house, each pointing to the house information page,
        /// in order of project, region, building, unit, floor and house number. The first cell
        /// starts with the project, region and building names of the first sorted house.
        /// dvCustomer[0] needs at least one row, which GetHouseInformation checks before calling.
        /// Always returns true.
        /// </summary>
        private bool MakeHouseLink(DataTable houseTable)
        {
            string blockname = "";
            string unitname = "";
            string houseno = "";

            DataView dvCustomer = houseTable.DefaultView;
            dvCustomer.Sort = "sProjectName,sRegionName,sBuildingName,sUnitName,sFloorName,sHouseNo ASC";
            int count = houseTable.Rows.Count;
            int i;
            TableRow trow = new TableRow();
            TableCell tcell = new TableCell();
            Label Label = new Label();
            Label.Text = "";
            Label.Text += dvCustomer[0]["sProjectName"].ToString();
            Label.Text += dvCustomer[0]["sRegionName"].ToString();
            Label.Text += dvCustomer[0]["sBuildingName"].ToString();
            tcell.Controls.Add(Label);
            trow.Cells.Add(tcell);
            string sReturnUrl = "";
            string strUnitName = "";
            string strFloorName = "";
            string strHouseID = "";
            for (i = 0; i < count; i++)
            {
                sReturnUrl = "HouseRentExplorer.aspx?nHouseID=" + txtsHouse.Text;
                blockname = dvCustomer[i]["sUnitName"].ToString();
                unitname = dvCustomer[i]["sFloorName"].ToString();
                houseno = dvCustomer[i]["sHouseNo"].ToString();
                // A house on the same unit and floor as the one before gets only its number, a new
                // floor within the unit adds the floor name, and a new unit starts a new table
                // row. Example: houses A-3-01, A-3-02 and B-1-01 give a link joining A, 3 and 01,
                // then 02 in the same cell, then a new row whose link joins B, 1 and 01.
                if (i > 0)
                    if (blockname == strUnitName)
                        if (unitname == strFloorName)
                        {
                            HyperLink hplOutput = new HyperLink();
                            // In this branch every link except the last gets a trailing comma.
                            if (i < count - 1) hplOutput.Text = dvCustomer[i]["sHouseNo"].ToString() + ",";
                            else hplOutput.Text = dvCustomer[i]["sHouseNo"].ToString();
                            strHouseID = dvCustomer[i]["nHouseID"].ToString();
                            hplOutput.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID="
                                    + strHouseID + "||ReturnUrl=../HouseRent/" + sReturnUrl;
                            tcell.Controls.Add(hplOutput);
                            trow.Cells.Add(tcell);
                        }
                        else
                        {
                            HyperLink hplOutput = new HyperLink();
                            if (i < count - 1) hplOutput.Text = dvCustomer[i]["sFloorName"].ToString() + dvCustomer[i]["sHouseNo"].ToString() + ",";
                            else hplOutput.Text = dvCustomer[i]["sFloorName"].ToString() + dvCustomer[i]["sHouseNo"].ToString() + ",";
                            strHouseID = dvCustomer[i]["nHouseID"].ToString();
                            hplOutput.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID="
                                    + strHouseID + "||ReturnUrl=../HouseRent/" + sReturnUrl;
                            tcell.Controls.Add(hplOutput);
                            trow.Cells.Add(tcell);
                        }
                    else
                    {
                        HyperLink hplOutput = new HyperLink();
                        if (i < count - 2) hplOutput.Text = dvCustomer[i]["sUnitName"].ToString() + dvCustomer[i]["sFloorName"].ToString() + dvCustomer[i]["sHouseNo"].ToString() + ",";
                        else hplOutput.Text = dvCustomer[i]["sUnitName"].ToString() + dvCustomer[i]["sFloorName"].ToString() + dvCustomer[i]["sHouseNo"].ToString() + ",";
                        strHouseID = dvCustomer[i]["nHouseID"].ToString();
                        hplOutput.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID="
                                + strHouseID + "||ReturnUrl=../HouseRent/" + sReturnUrl;


                        tblHouseLink.Rows.Add(trow);
                        trow = new TableRow();
                        tcell = new TableCell();
                        tcell.Controls.Add(hplOutput);
                        trow.Cells.Add(tcell);
                    }
                else
                {
                    HyperLink hplOutput = new HyperLink();
                    if (i < count - 1) hplOutput.Text = dvCustomer[i]["sUnitName"].ToString() + dvCustomer[i]["sFloorName"].ToString() + dvCustomer[i]["sHouseNo"].ToString() + ",";
                    else hplOutput.Text = dvCustomer[i]["sUnitName"].ToString() + dvCustomer[i]["sFloorName"].ToString() + dvCustomer[i]["sHouseNo"].ToString();
                    strHouseID = dvCustomer[i]["nHouseID"].ToString();
                    hplOutput.NavigateUrl =
                    "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID="
                            + strHouseID + "||ReturnUrl=../HouseRent/" + sReturnUrl;
                    tcell.Controls.Add(hplOutput);
                    trow.Cells.Add(tcell);
                }
                // The current row is added after each house, and the unit and floor just seen
                // become the values the next house is compared with.
                tblHouseLink.Rows.Add(trow);
                strUnitName = blockname;
                strFloorName = unitname;
            }
            return true;
        }

        /// <summary>
        /// Reads the listed houses, builds their address links, shows the summed build area and the
        /// first house's status name, and sets the button pairs from that house's rent state. It
        /// returns that state, or 0 when no house row is found.
        /// </summary>
        private int GetHouseInformation(string sHouseID)
        {
            int nHouseRentState = 0;

            HousesDB db = new HousesDB();
            // The house list goes into the in (...) clause as is; it has already passed
            // sSafeIDList in Page_Load.
            HousesDetail[] details = db.GetHousesInfo("*", "nHouseID", " in (" + sHouseID + ")");

            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(HousesDetail));
            int iDisplayNo = dt.Rows.Count;

            if (dt != null && dt.Rows.Count > 0)
            {
                if (MakeHouseLink(dt))
                {
                    #region House info
                    int i;
                    decimal BuildAreaTotal = 0;
                    // Build areas are added as decimals; for example, 80.5 and 60 give 140.5 in
                    // lblHouseSquare.
                    for (i = 0; i < iDisplayNo; i++)
                    {
                        BuildAreaTotal = BuildAreaTotal + decimal.Parse(dt.Rows[i]["dlBuildArea"].ToString());
                    }
                    lblHouseSquare.Text = BuildAreaTotal.ToString();

                    SaleStatusDetail SaleStatus = new SaleStatusDetail();
                    SaleStatusDB dbs = new SaleStatusDB();
                    //出租状态
                    InitPageButtonSet(int.Parse(dt.Rows[0]["nHouseRentState"].ToString()));
                    // The rent state is looked up as a sale status ID to get its display name; a
                    // null result leaves the label as it was.
                    SaleStatus = dbs.GetSaleStatusInfo(int.Parse(dt.Rows[0]["nHouseRentState"].ToString()));
                    if (SaleStatus != null)
                    {
                        lblHouseStatus.Text = SaleStatus.sSaleStatusName;
                    }
                    #endregion
                }
                nHouseRentState = int.Parse(dt.Rows[0]["nHouseRentState"].ToString());
            }
            return nHouseRentState;
        }

        /// <summary>
        /// Sets all ten buttons for states 204, 205 and 203, and uses one shared layout for every
        /// other state, so in every case exactly one button of each pair shows. The plain entrust
        /// button shows only in state 204. The plain hand-back button shows in 203 and in the
        /// shared layout. The plain change-tenancy and relet buttons show only in the shared
        /// layout.
        /// </summary>
        private void InitPageButtonSet(int nHouseRentState)
        {
            if (nHouseRentState == 204)
            {
                ibtPreConcert1B.Visible = true;
                ibtPreConcert1.Visible = false;
                ibtChangeTenancy1B.Visible = true;
                ibtChangeTenancy1.Visible = false;
                ibtHandbackTenancy1B.Visible = true;
                ibtHandbackTenancy1.Visible = false;
                ibtEntrust1.Visible = true;
                ibtEntrust1B.Visible = false;
                ibtRelet1.Visible = false;
                ibtRelet1B.Visible = true;
            }
            else if (nHouseRentState == 205)
            {
                ibtPreConcert1.Visible = true;
                ibtPreConcert1B.Visible = false;
                ibtChangeTenancy1.Visible = false;
                ibtChangeTenancy1B.Visible = true;
                ibtHandbackTenancy1.Visible = false;
                ibtHandbackTenancy1B.Visible = true;
                ibtEntrust1B.Visible = true;
                ibtEntrust1.Visible = false;
                ibtRelet1B.Visible = true;
                ibtRelet1.Visible = false;
            }
            else if (nHouseRentState == 203)
            {
                ibtPreConcert1.Visible = true;
                ibtPreConcert1B.Visible = false;
                ibtChangeTenancy1.Visible = false;
                ibtChangeTenancy1B.Visible = true;
                ibtHandbackTenancy1.Visible = true;
                ibtHandbackTenancy1B.Visible = false;
                ibtEntrust1B.Visible = true;
                ibtEntrust1.Visible = false;
                ibtRelet1B.Visible = true;
                ibtRelet1.Visible = false;
            }
            else
            {
                ibtPreConcert1.Visible = true;
                ibtPreConcert1B.Visible = false;
                ibtChangeTenancy1.Visible = true;
                ibtChangeTenancy1B.Visible = false;
                ibtHandbackTenancy1.Visible = true;
                ibtHandbackTenancy1B.Visible = false;
                ibtEntrust1B.Visible = true;
                ibtEntrust1.Visible = false;
                ibtRelet1B.Visible = false;
                ibtRelet1.Visible = true;
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load and the click handlers, so it has to run before
        /// the page reaches Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.LnkCustomName.Click += new System.EventHandler(this.LnkCustomName_Click);
            this.lblRentCustomer.Click += new System.EventHandler(this.lblRentCustomer_Click);
            this.dgdOtherCustomer.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdOtherCustomer_ItemCommand);
            this.lbtHouseEvent.Click += new System.EventHandler(this.lbtHouseEvent_Click);
            this.ibtPreConcert1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreConcert1_Click);
            this.ibtChangeTenancy1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChangeTenancy1_Click);
            this.ibtHandbackTenancy1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHandbackTenancy1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// A session role of 1 ends the handler with no redirect, so the page just renders again.
        /// Any other role goes to the event history for the house list. nSystemRole must be present
        /// in the session as integer text.
        /// </summary>
        private void lbtHouseEvent_Click(object sender, System.EventArgs e)
        {
            int nSystemRole = int.Parse(Session["nSystemRole"].ToString());
            if (nSystemRole == 1) return;

            string nHouseID = txtsHouse.Text;
            string sReturnUrl = "";
            sReturnUrl = "../HouseRent/HouseRentEventHistory.aspx?nHouseID=" + nHouseID;

            Response.Redirect(sReturnUrl);
        }

        /// <summary>
        /// Collects the customer IDs of the ownership contracts stored by DisplayOwners, then
        /// redirects to the public customer page with them and a return address to this house list.
        /// </summary>
        private void LnkCustomName_Click(object sender, System.EventArgs e)
        {
            string strRUFirst = "";
            string sCustomerIDs = "";
            // 获得当前页面返回地址
            string sReturnUrl = "HouseRentExplorer.aspx?nHouseID=" + txtsHouse.Text;

            #region
            string strFields = "nCustomerID";
            // The text box value goes through sSafeIDList again before it enters the in (...)
            // clause; a rejected value asks for contract 0.
            string getCondition = " in (" + sSafeIDList(txtSalse2nContractID.Text) + ")";
            string refField = "nContractID";

            ContractCustomerExtendsDB db = new ContractCustomerExtendsDB();
            ContractCustomerExtendsDetail[] details = db.GetContractCustomerExtendsInfo(
                strFields, refField, getCondition);

            int iBodayNum = 0;
            int i = 0;

            if (details != null)
            {
                iBodayNum = details.Length;
                for (; i < iBodayNum; i++)
                    sCustomerIDs = sCustomerIDs + details[i].nCustomerID.ToString() + ",";

                sCustomerIDs = sCustomerIDs.Remove(sCustomerIDs.Length - 1, 1);
            }
            #endregion
            strRUFirst = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../CustomerInfo/PublicCustomerInfo.aspx?sCustomerIDs="
                                    + sCustomerIDs + "||ReturnUrl=../HouseRent/" + sReturnUrl;

            Response.Redirect(strRUFirst);
        }

        /// <summary>
        /// Finds the contracts of the listed houses whose nActivityStatus is 1. It shows their
        /// customer names, each followed by a comma, as the owner link text, and stores their
        /// contract IDs, joined by commas, in txtSalse2nContractID. With no such contract, the link
        /// is disabled and the stored IDs are left as they were.
        /// </summary>
        private void DisplayOwners()
        {
            string sOwners = "";
            string sContractIDs = "0";

            string[] strFields = new string[] { "*" };
            string[] getCondition = new string[] { " in (" + txtsHouse.Text + ")", " = 1" };
            string[] refField = new string[] { "nHouseID", "nActivityStatus" };

            ContractsDB db = new ContractsDB();
            ContractsDetail[] details = db.GetContractsInfo(strFields, refField, getCondition);

            if (details != null && details.Length > 0)
            {
                for (int i = 0; i < details.Length; i++)
                {
                    sOwners = sOwners + details[i].sCustomerName + ",";
                    sContractIDs = sContractIDs + details[i].nContractID + ",";
                }
                txtSalse2nContractID.Text = sContractIDs.Remove(sContractIDs.Length - 1, 1);

                LnkCustomName.Text = sOwners;
                LnkCustomName.Enabled = true;
            }
            else LnkCustomName.Enabled = false;
        }

        /// <summary>
        /// Shows the tenants of the contract in txtContractID as comma-separated names with no
        /// trailing comma; a null result disables the link. The contract text passes through
        /// sSafeIDList, so a value that is not numeric asks for contract 0.
        /// </summary>
        private void DisplayRents()
        {
            string sRents = "";

            #region
            string strFields = "sCustomerName";
            string getCondition = " = " + sSafeIDList(txtContractID.Text);
            string refField = "nContractID";

            HouseRentContractCustomerExtendsDB db = new HouseRentContractCustomerExtendsDB();
            HouseRentContractCustomerExtendsDetail[] details = db.GetHouseRentContractCustomerExtendsInfo(
                strFields, refField, getCondition);

            int iBodayNum = 0;
            int i = 0;

            if (details != null)
            {
                iBodayNum = details.Length;
                for (; i < iBodayNum; i++)
                {
                    sRents += details[i].sCustomerName.ToString();
                    if (i < iBodayNum - 1) sRents += ",";
                }

                lblRentCustomer.Text = sRents;
                lblRentCustomer.Enabled = true;
            }
            else lblRentCustomer.Enabled = false;
            #endregion
        }

        /// <summary>
        /// Opens the rent subscription page for the current house list, with a return address to
        /// the explorer.
        /// </summary>
        private void ibtPreConcert1_Click(object sender, ImageClickEventArgs e)
        {
            string strHouesID = txtsHouse.Text;
            string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + strHouesID;
            string HyperLinkReturnUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentSubscribe.aspx?nHouseID="
                            + strHouesID + "||ReturnUrl=../HouseRent/" + strReturnFirstUrl;

            Response.Redirect(HyperLinkReturnUrl);
        }

        /// <summary>
        /// Runs the same query as DisplayRents but collects customer IDs for the public customer
        /// page. When nothing is found, the ID list in the address is empty.
        /// </summary>
        private void lblRentCustomer_Click(object sender, System.EventArgs e)
        {
            string sHouseOwner = "";
            string strCustomerIDs = "";
            // 获得当前页面返回地址
            string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + txtsHouse.Text;

            #region
            string strFields = "nCustomerID";
            string getCondition = " = " + sSafeIDList(txtContractID.Text);
            string refField = "nContractID";

            HouseRentContractCustomerExtendsDB db = new HouseRentContractCustomerExtendsDB();
            HouseRentContractCustomerExtendsDetail[] details = db.GetHouseRentContractCustomerExtendsInfo(
                strFields, refField, getCondition);

            int iBodayNum = 0;
            int i = 0;

            if (details != null)
            {
                iBodayNum = details.Length;
                for (; i < iBodayNum; i++)
                {
                    strCustomerIDs += details[i].nCustomerID.ToString();
                    if (i < iBodayNum - 1) strCustomerIDs += ",";
                }
            }
            #endregion
            sHouseOwner = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../CustomerInfo/PublicCustomerInfo.aspx?sCustomerIDs="
                                    + strCustomerIDs + "||ReturnUrl=../HouseRent/" + strReturnFirstUrl;

            Response.Redirect(sHouseOwner);
        }

        private void ibtRelet1_Click(object sender, ImageClickEventArgs e)
        {

        }

        /// <summary>
        /// Reads the first house's rent state again from the database. Only state 204, together
        /// with at least one stored owner contract ID, leads to the entrust page; otherwise an
        /// alert script is written into the response.
        /// </summary>
        private void ibtEntrust1_Click(object sender, ImageClickEventArgs e)
        {
            String sContractID = txtSalse2nContractID.Text;
            int nHouseRentState = 0;
            String nHouseID = txtsHouse.Text;

            HousesDB db = new HousesDB();
            HousesDetail[] details = db.GetHousesInfo("*", "nHouseID", " in (" + nHouseID + ")");

            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(HousesDetail));
            int iDisplayNo = dt.Rows.Count;

            if (dt != null && dt.Rows.Count > 0)
            {
                nHouseRentState = int.Parse(dt.Rows[0]["nHouseRentState"].ToString());
            }

            if (nHouseRentState == 204)
                if (sContractID != null && sContractID != "" && sContractID != "0")
                {
                    string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + nHouseID;
                    string HyperLinkReturnUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/EntrustManage.aspx?nHouseID="
                            + nHouseID + "$$SysOperateID=102$$sSaleContractID=" + sContractID + "||ReturnUrl=../HouseRent/" + strReturnFirstUrl;

                    Response.Redirect(HyperLinkReturnUrl);
                }
                else Response.Write("<script language = 'javascript'>alert('提示：没有业主信息，无法进行委托！');</script>");
            else Response.Write("<script language = 'javascript'>alert('提示：状态不对，无法进行委托！');</script>");


        }

        /// <summary>
        /// Passes the house list and the current rent contract ID, joined with $$ inside ShowUrl,
        /// to the tenancy hand-back page.
        /// </summary>
        private void ibtHandbackTenancy1_Click(object sender, ImageClickEventArgs e)
        {
            string strHouseID = txtsHouse.Text;
            string strContractID = txtContractID.Text;
            string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + strHouseID;

            string HyperLinkReturnUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentBackHouse.aspx?nHouseID="
                            + strHouseID + "$$nContractID=" + strContractID + "||ReturnUrl=../HouseRent/" + strReturnFirstUrl;

            Response.Redirect(HyperLinkReturnUrl);
        }

        /// <summary>
        /// Same pattern as the hand-back handler, but it opens the rent adjustment page instead.
        /// </summary>
        private void ibtChangeTenancy1_Click(object sender, ImageClickEventArgs e)
        {
            string strHouseID = txtsHouse.Text;
            string strContractID = txtContractID.Text;
            string strReturnFirstUrl = "HouseRentExplorer.aspx?nHouseID=" + strHouseID;

            string HyperLinkReturnUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentAdjustExpense.aspx?nHouseID="
                            + strHouseID + "$$nContractID=" + strContractID + "||ReturnUrl=../HouseRent/" + strReturnFirstUrl;

            Response.Redirect(HyperLinkReturnUrl);
        }

        /// <summary>
        /// Expects the first cell of the clicked grid row to hold the contract ID as plain integer
        /// text, and opens the related-customer page for that contract and the house list. The
        /// local nContractID hides the field of the same name.
        /// </summary>
        private void dgdOtherCustomer_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            dgdOtherCustomer.SelectedIndex = e.Item.ItemIndex;
            int nContractID = int.Parse(e.Item.Cells[0].Text);

            string nHouseID = txtsHouse.Text;
            string sReturnUrl = "";
            sReturnUrl = "../HouseRent/HouseRentFlowControlRelationCustomer.aspx?nHouseID="
                + nHouseID + "&nContractID=" + nContractID.ToString();
            Response.Redirect(sReturnUrl);
        }

        /// <summary>
        /// Uses the nContractID field, which Page_Load sets earlier in the same request and which
        /// is 0 when no rent contract was found.
        /// </summary>
        private void ibtChargeRent1B_Click(object sender, ImageClickEventArgs e)
        {
            String nHouseID = txtsHouse.Text;
            string sReturnUrl = "HouseRentExplorer.aspx?nHouseID=" + nHouseID;
            string strReturnFirstUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/HouseRentPaymentOperate.aspx?nContractID=" + nContractID + "||nProductType=1&ReturnUrl=../HouseRent/" + sReturnUrl;

            Response.Redirect(strReturnFirstUrl);
        }
    }
}
