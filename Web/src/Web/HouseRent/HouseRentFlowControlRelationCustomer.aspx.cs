/*
 * Shows the rent status, owners, tenants and task guide for one or more houses, and sends the user
 * on to the rent operation pages. Page_Load first cleans the house ID list from the query string
 * into txtsHouse and stores the contract ID in txtContractID. GetHouseInformation then builds the
 * house link table, the area total, the status label and the button visibility.
 * GetAndSetContractMes fills the price labels and the grid of other contracts, and DisplayOwners
 * and DisplayRents fill the customer links. Finally the house rent state picks either a single
 * action link or the full task table from GreateProcess. The hidden text boxes txtsHouse,
 * txtContractID and txtSalse2nContractID carry these IDs across postbacks to the click handlers,
 * which build the WaitAndRedirect URLs from them, so they must be filled before any handler or
 * later step reads them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using CALDETEC.BusinessRule;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using System.Resources;
using CALDETEC.DataAccess.QueryObject;

namespace Web.HouseRent
{
    /// <summary>
    /// Code-behind page derived from PageBase, which supplies nGetProjectID and CALDETEC_PageInit
    /// used below; all state lives in the controls and in the two int fields reset on each request.
    /// </summary>
    public class HouseRentFlowControlRelationCustomer : CALDETEC.Web.PageBase
    {
        //销售指引数据表格(Table)控件
        protected System.Web.UI.WebControls.Table tblSaleProcess;
        //和房间有关的变量和状态及用于同合同进行比较的常量定义
        protected System.Web.UI.WebControls.Label lblHouseRoom;
        /// <summary>
        /// Gets the status name that GetHouseInformation looks up for the rent state of the first
        /// house row.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblHouseStatus;
        protected System.Web.UI.WebControls.Label lblHouseStyle;
        /// <summary>
        /// Gets the sum of dlBuildArea over all houses in txtsHouse, summed as a decimal in
        /// GetHouseInformation.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblHouseSquare;
        /// <summary>
        /// Gets dlRentPrice of the selected rent contract, and lblHouseTotalPrice gets
        /// dlTotalPrice; both stay unchanged when no contract row matches.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblHousePrice;
        //指引信息字体属性控制
        protected System.Web.UI.HtmlControls.HtmlGenericControl divInner;
        /// <summary>
        /// Holds the current rent contract ID as text; GreateProcess parses it, and DisplayRents,
        /// lblRentCustomer_Click and the relet, handback and change handlers read it back.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtContractID;
        /// <summary>
        /// Set from the nOldContractID column of the matched rent contract in GetAndSetContractMes;
        /// stays 0 when no row matches.
        /// </summary>
        protected int nOldContractID = 0;
        protected System.Web.UI.WebControls.LinkButton lbtHouseEvent;
        /// <summary>
        /// Shows the owner names; clicking it opens the owners' customer records through
        /// LnkCustomName_Click.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton LnkCustomName;
        /// <summary>
        /// Reset to 0 at the start of every Page_Load.
        /// </summary>
        protected int HouseID;	//房间ID
        /// <summary>
        /// Holds either a validated comma-separated house ID list or "0"; every query and URL in
        /// this class that needs houses reads this box.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsHouse;
        /// <summary>
        /// Receives one row per unit group, built by MakeHouseLink.
        /// </summary>
        protected System.Web.UI.WebControls.Table tblHouseLink;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.Label lblHouseTotalPrice;
        protected System.Web.UI.WebControls.Label lblRentFinishDate;
        protected System.Web.UI.WebControls.LinkButton lblRentCustomer;	//租赁客户姓名

        //销售合同ID
        protected System.Web.UI.WebControls.TextBox txtSalse2nContractID;

        /// <summary>
        /// The unsuffixed buttons and their "1B" counterparts form pairs; InitPageButtonSet always
        /// makes exactly one button of each pair visible, depending on the house rent state.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtChargeRent1;
        protected System.Web.UI.WebControls.ImageButton ibtEntrust1;
        protected System.Web.UI.WebControls.ImageButton ibtChangeTenancy1;
        protected System.Web.UI.WebControls.ImageButton ibtRelet1;
        protected System.Web.UI.WebControls.ImageButton ibtHandbackTenancy1;

        /// <summary>
        /// Only the unsuffixed buttons, except ibtChargeRent1, get Click handlers in
        /// InitializeComponent; none of the "1B" buttons is wired here.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtPreConcert1B;
        protected System.Web.UI.WebControls.ImageButton ibtEntrust1B;
        protected System.Web.UI.WebControls.ImageButton ibtHandbackTenancy1B;
        protected System.Web.UI.WebControls.ImageButton ibtRelet1B;
        protected System.Web.UI.WebControls.ImageButton ibtChangeTenancy1B;
        protected System.Web.UI.WebControls.ImageButton ibtChargeRent1B;
        protected System.Web.UI.WebControls.ImageButton ibtPreConcert1;
        /// <summary>
        /// Lists the other rent contracts of the same houses; DisplayOtherRentContract binds it,
        /// and its ItemCommand reloads this page for the chosen contract.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdOtherCustomer;

        /// <summary>
        /// Runs on every request, postbacks included, so the tables are rebuilt from the database
        /// each time before any click handler runs.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Gets the validated house list after the query string is processed, and is reused in
            // the two special-state links.
            string strHouseID = "0";
            int nContractID = 0;

            HouseID = 0;
            int nRetID = 0;

            // A missing or blank nHouseID falls back to "0", so the "in (...)" filters below match
            // no house instead of failing.
            if (Request.Params["nHouseID"] != null && Request.Params["nHouseID"].Trim() != "")
            {
                string sHouseID = Request.Params["nHouseID"].ToString();
                // The list may end with a semicolon and uses semicolons as separators; for example
                // "12;15;" becomes "12;15" and then "12,15".
                if (sHouseID.Substring(sHouseID.Length - 1, 1) == ";") sHouseID = sHouseID.Substring(0, sHouseID.Length - 1);
                sHouseID = sHouseID.Replace(";", ",");
                // Anything that is not a plain list of integers becomes "0", because this text is
                // spliced directly into the " in (...)" filters and into URLs.
                if (!bIsIDList(sHouseID)) sHouseID = "0";
                txtsHouse.Text = sHouseID;
            }
            else
            {
                txtsHouse.Text = "0";
            }

            // int.Parse throws on a non-numeric value; when the parameter is absent, txtContractID
            // keeps whatever value it already had.
            if (Request.Params["nContractID"] != null)
            {
                nContractID = int.Parse(Request.Params["nContractID"].ToString());
                txtContractID.Text = nContractID.ToString();
            }
            // Reads the value back from the text box so both branches above end up with the same
            // string.
            strHouseID = txtsHouse.Text;
            // Must run before the rest: it builds the house links and sets the button visibility,
            // and it returns the rent state of the first house row, or 0 when no house is found.
            int nRentHouseStatus = GetHouseInformation(strHouseID);
            //得到租赁合同以及客户编号
            nRetID = GetAndSetContractMes(nContractID);
            // DisplayOwners runs after GetAndSetContractMes, so its Enabled setting for
            // LnkCustomName wins over the one made there.
            DisplayOwners();
            DisplayRents();

            // State 205 replaces the task table with a single pre-booking link that carries the
            // same SysOperateID 101 as ibtPreConcert1_Click.
            if (nRentHouseStatus == 205)//加审核（待办出租）的流程流转
            {
                TableRow htr;
                TableCell htd;
                HyperLink taskLink = new HyperLink();
                htr = new TableRow();
                htd = new TableCell();
                taskLink.Target = "_parent";
                taskLink.ImageUrl = "../images/Rentstar.gif";
                taskLink.Text = "预租";
                string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + strHouseID;
                // The inner page and its parameters are joined with "||" and "$$" instead of "?"
                // and "&", which would otherwise be read as parameters of the outer query string.
                string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/PreConcert.aspx?nHouseID=" + strHouseID
                    + "$$SysOperateID=101||ReturnUrl=../HouseRent/" + returnUrl;
                taskLink.NavigateUrl = strUrl;
                // The same fixed height is used in every branch that shows a single row, which
                // keeps the panel size constant.
                tblSaleProcess.Height = 269;
                htd.Controls.Add(taskLink);
                htr.Cells.Add(htd);
                tblSaleProcess.Rows.Add(htr);
            }
            else if (nRentHouseStatus == 204)
            {
                TableRow htr;
                TableCell htd;
                HyperLink taskLink = new HyperLink();
                htr = new TableRow();
                htd = new TableCell();
                taskLink.Target = "_parent";
                taskLink.ImageUrl = "../images/CancelSelf.gif";
                taskLink.Text = "取消自用";
                string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + strHouseID;
                string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentHouseInfo.aspx?nHouseID=" + strHouseID
                    + "$$nHouseRentStatus=204||ReturnUrl=../HouseRent/" + returnUrl;
                taskLink.NavigateUrl = strUrl;
                tblSaleProcess.Height = 269;
                htd.Controls.Add(taskLink);
                htr.Cells.Add(htd);
                tblSaleProcess.Rows.Add(htr);
            }
            else
            {
                // Every other state, including 0 when no house was found, gets the task table
                // built from the rent process rows.
                GreateProcess();
            }
        }

        /// <summary>
        /// Accepts one or more unsigned integers separated by commas, with optional spaces around
        /// them; "12, 15" passes, while "", "12," and "-1" fail, and null fails without reaching
        /// the regex.
        /// </summary>
        private static bool bIsIDList(string sIDs)
        {
            return sIDs != null && Regex.IsMatch(sIDs, @"^\s*\d+\s*(,\s*\d+\s*)*$");
        }

        #region 其他租赁合同
        /// <summary>
        /// Binds the rent contracts listed in sContractID that have nContractType 0 to the grid,
        /// one row per contract; the comma-separated ID list is built from parsed integers in
        /// GetAndSetContractMes.
        /// </summary>
        private void DisplayOtherRentContract(string sContractID)//其他合同
        {
            string[] strFields = new string[1];
            strFields[0] = "*";

            string[] strFilterOperate = new string[2];
            string[] strFilterColumn = new string[2];
            strFilterColumn[0] = "nContractID";
            strFilterColumn[1] = "nContractType";

            // The list is placed inside the SQL "in" clause as it is, so it must be a
            // comma-separated list of integers.
            strFilterOperate[0] = " in (" + sContractID + ")";
            strFilterOperate[1] = " = 0";

            CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB HouseRentContractCustomerExtends = new CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB();

            CALDETEC.Common.Data.HouseRentContractCustomerExtendsDetail[] dsHouseRentContractCustomerExtends = HouseRentContractCustomerExtends.GetHouseRentContractCustomerExtendsInfo(strFields, strFilterColumn, strFilterOperate);

            DataTable HouseRentContractCustomerExtendsTable = null;
            if (dsHouseRentContractCustomerExtends != null && dsHouseRentContractCustomerExtends.Length > 0)
            {
                HouseRentContractCustomerExtendsTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(dsHouseRentContractCustomerExtends, typeof(CALDETEC.Common.Data.HouseRentContractCustomerExtendsDetail));
                if (HouseRentContractCustomerExtendsTable != null)
                {
                    // Merges rows that share an nContractID into the first of them and joins their
                    // customer names with " , "; for example (7,A),(9,B),(7,C) becomes (7,"A ,
                    // C"),(9,B).
                    for (int i = 0; i < HouseRentContractCustomerExtendsTable.Rows.Count - 1; i++)
                    {
                        string sTemp = HouseRentContractCustomerExtendsTable.Rows[i]["nContractID"].ToString();
                        for (int j = i + 1; j < HouseRentContractCustomerExtendsTable.Rows.Count; j++)
                        {
                            if (HouseRentContractCustomerExtendsTable.Rows[j]["nContractID"].ToString() == sTemp)
                            {
                                HouseRentContractCustomerExtendsTable.Rows[i]["sCustomerName"] = HouseRentContractCustomerExtendsTable.Rows[i]["sCustomerName"].ToString() + " , " + HouseRentContractCustomerExtendsTable.Rows[j]["sCustomerName"].ToString();
                                // After RemoveAt the next row moves into index j, so j-- makes the
                                // loop check it too; the outer bound Rows.Count - 1 is read again
                                // on every pass, so it follows the shrinking table.
                                HouseRentContractCustomerExtendsTable.Rows.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                    dgdOtherCustomer.DataSource = HouseRentContractCustomerExtendsTable;
                    dgdOtherCustomer.DataBind();
                }
                // The grid is shown whenever the query returned at least one row; otherwise it
                // keeps its markup visibility.
                dgdOtherCustomer.Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// Shows one centred grey row with a no-valid-contract message in place of the task table.
        /// </summary>
        private void NoProcess()
        {
            TableRow htr = new TableRow();
            TableCell htd = new TableCell();
            Label htLabel = new Label();
            htLabel.Text = "此房间没有对应的有效合同";
            htd.Controls.Add(htLabel);
            htr.Cells.Add(htd);
            htr.HorizontalAlign = HorizontalAlign.Center;
            tblSaleProcess.Height = 269;
            htr.BackColor = Color.FromName("#E5E4E2");
            tblSaleProcess.Rows.Add(htr);
        }
        /// <summary>
        /// 指引创建
        /// </summary>
        private void GreateProcess()
        {
            string Url, ProcessUrl;
            string strReqUrl = "";
            string strHouseID = txtsHouse.Text;                          //房间ID
            int nProjectID = 0;
            // Counts the task rows that get a known operation URL; the padding loop at the end
            // fills up to eight rows from this count.
            int nFinishIndex = 0;                                       //判定指向最近未完成任务键
            int nPreFixProcessCount = 0;
            int nContractID = 0;
            nProjectID = nGetProjectID();

            // Precondition: txtContractID holds an integer; 0 means no rent contract is selected,
            // and only the no-contract row is drawn.
            nContractID = int.Parse(txtContractID.Text);
            HyperLink taskLink = new HyperLink();
            if (nContractID == 0)
            {
                NoProcess();
                return;
            }

            // 任务按钮定位

            string[] strItems = new string[1];
            strItems[0] = "*";

            CALDETEC.DataAccess.HouseRentProcessDB dsSaleProcess = new CALDETEC.DataAccess.HouseRentProcessDB();
            CALDETEC.Common.Data.HouseRentProcessDetail[] SaleProcess = new CALDETEC.Common.Data.HouseRentProcessDetail[0];

            // The filter is built from a parsed int, so only a number reaches the query text.
            SaleProcess = dsSaleProcess.GetHouseRentProcessInfo(strItems, "nContractID", "=" + nContractID.ToString());

            // A null result gets the no-contract row; an empty array draws no task rows, and the
            // padding loop adds eight blank rows.
            if (SaleProcess == null)
            {
                NoProcess();
                return;
            }

            //添加至日志 begin
           CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "销售指引（页面层）", "Flowcontrol/Page_Load", SaleProcess, typeof(CALDETEC.Common.Data.ProcessEntryDetail));
            //添加至日志 end

            int nSystemID;

            int nLength = 0;
            int nIndex = 0;
            int isNewOne = 0;
            //继续执行属性Boolean
            bool DirSettle = true;
            // Alternates the grey background row by row; the padding loop goes on with the same
            // flag, so the stripes continue without a break into the blank rows.
            bool ISNew = true;
            nLength = SaleProcess.GetLength(0);
            int nVoidCell = 0;
            int isComplete = 0;
          
            Url = "HouseRentExplorer.aspx?HouseID=" + strHouseID;
            nIndex = 0;
            while (nIndex < nLength)
            {
                TableRow htr = new TableRow();

                // Records with nSystemOperateID 0 still add an empty TableRow below, but they get
                // no cells, do not change the striping and are not counted toward the eight rows.
                if (SaleProcess[nIndex].nSystemOperateID != 0)
                {
                    if (ISNew == true)
                    {
                        htr.BackColor = Color.FromName("#E5E4E2"); ;
                        ISNew = false;
                    }
                    else
                        ISNew = true;
                    htr.BorderWidth = 1;
                    htr.Height = 30;

                    //第一行――生成一个TableCell
                    TableCell htd = new TableCell();
                    // nSystemID first holds the completion status for the marker cell and is then
                    // reused for the operation ID that the switch reads.
                    nSystemID = SaleProcess[nIndex].nCompleteStatus;
                    isNewOne = nSystemID;

                    if (nSystemID == 0 && DirSettle != false)
                    {
                        System.Web.UI.WebControls.Image hImage = new System.Web.UI.WebControls.Image();
                        hImage.ImageUrl = "../Images/Guider.gif";
                        DirSettle = false;
                        htd.Controls.Add(hImage);
                    }
                    else
                    {
                        htd.Controls.Add(new LiteralControl(""));
                    }
                    htr.Cells.Add(htd);

                    //第二行――生成一个TextBox控制条――"LnkItemName"――用于控制任务
                    htd = new TableCell();
                    taskLink = new HyperLink();
                    taskLink.Target = "_parent";
                    taskLink.Text = SaleProcess[nIndex].sItemName;
                    taskLink.ForeColor = Color.FromName("#448CCB");

                    //每行对应的任务ID
                    nSystemID = SaleProcess[nIndex].nSystemOperateID;
                    Url = "HouseRentExplorer.aspx?nHouseID=" + strHouseID;
                    nVoidCell = SaleProcess[nIndex].nRentProcessID;

                    // Chooses the target page by operation ID: 93 and 94 open PreConcert with that
                    // SysOperateID, 95 and 96 open the payment page, and 97 opens InformOccupy;
                    // all of them carry the contract ID and return to the explorer.
                    switch (nSystemID)
                    {
                        case 93:
                            strReqUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/PreConcert.aspx?nContractID="
                                + nContractID + "||SysOperateID=93||nHouseID=" + strHouseID + "||nProductType=1&ReturnUrl=../HouseRent/" + Url;
                            break;
                        case 94:
                            strReqUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/PreConcert.aspx?nContractID="
                                        + nContractID + "||SysOperateID=94||nHouseID=" + strHouseID + "||nProductType=1&ReturnUrl=../HouseRent/" + Url;
                            break;
                        case 95:
                            strReqUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="
                                 + nContractID + "||nProductType=1&ReturnUrl=../HouseRent/" + Url;
                            break;
                        case 96:
                            strReqUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="
                                 + nContractID + "||nProductType=1&ReturnUrl=../HouseRent/" + Url;
                            break;
                        case 97:
                            strReqUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/InformOccupy.aspx?nContractID="
                                + nContractID + "||SysOperateID=97||nHouseID=" + strHouseID + "||nProductType=1&ReturnUrl=../HouseRent/" + Url;
                            break;
                        default:
                            strReqUrl = "";
                            // An unknown operation ID gets an empty URL and cancels the
                            // nFinishIndex++ below, so such a row is drawn but not counted toward
                            // the eight.
                            nFinishIndex--;
                            break;
                    }
                    nPreFixProcessCount = SaleProcess[nIndex].nPrefixProcess;
                    ProcessUrl = strReqUrl;
                    taskLink.NavigateUrl = ProcessUrl;
                    // Completed tasks are drawn blue; the others keep the colour set when the link
                    // was created.
                    if (SaleProcess[nIndex].nCompleteStatus == 1)
                        taskLink.ForeColor = Color.FromName("blue");
                    taskLink.Enabled = true;
                    // A task with a prefix count above zero stays clickable only when isComplete
                    // equals nIndex, meaning every earlier row was counted complete. For example,
                    // rows 0 and 1 complete and row 2 prefixed gives 2 == 2, so the link is
                    // enabled. An incomplete row 1 gives 1 != 2, so the link is disabled and its
                    // URL cleared. A skipped row with operation ID 0 also raises nIndex without
                    // raising isComplete.
                    if (nPreFixProcessCount > 0)//判定是否有前置任务
                    {
                        if (isComplete == nIndex)
                            taskLink.Enabled = true;
                        else
                        {
                            taskLink.Enabled = false;//前置任务未完成时不可点击链接
                            taskLink.NavigateUrl = "";
                        }

                    }
                    nFinishIndex++;
                    htd.Controls.Add(taskLink);

                    htr.Cells.Add(htd);



                    //第三行――生成一个Label控制条――"txtTimeLimint"

                    htd = new TableCell();
                    Label lblDT = new Label();
                    // ToShortDateString formats with the server's current culture.
                    lblDT.Text = SaleProcess[nIndex].dtFinishTimeLimit.ToShortDateString().ToString();
                    htd.Controls.Add(lblDT);

                    htr.Cells.Add(htd);

                    //第四行――生成一个完成标记――"ChkIsComplete"

                    htd = new TableCell();
                    nSystemID = SaleProcess[nIndex].nCompleteStatus;
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "销售指引Page", "FlowControl/Page_Load", "nCompleteStatus = " + nSystemID.ToString());
                    // isComplete is raised here, after the prefix check, so the current row's own
                    // status never affects its own link.
                    if (nSystemID == 1)
                    {
                        isComplete++;
                        System.Web.UI.WebControls.Image hImage = new System.Web.UI.WebControls.Image();
                        hImage.ImageUrl = "../images/smile.gif";
                        htd.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                        htd.Controls.Add(hImage);
                    }
                    else
                    {
                        htd.Controls.Add(new LiteralControl(""));
                    }
                    htr.Cells.Add(htd);
                }

                tblSaleProcess.Rows.Add(htr);
                nIndex++;
            }
            // Adds blank rows that span all four columns until eight rows are counted; for
            // example, five counted task rows get three blank rows, and nine or more get none.
            for (; nFinishIndex < 8; nFinishIndex++)
            {
                TableRow htr = new TableRow();
                TableCell htd = new TableCell();
                htd.ColumnSpan = 4;
                htr.Height = 30;
                if (ISNew == true)
                {
                    htr.BackColor = Color.FromName("#E5E4E2"); ;
                    ISNew = false;
                }
                else
                    ISNew = true;
                htd.Controls.Add(new LiteralControl(""));
                htr.Cells.Add(htd);
                tblSaleProcess.Rows.Add(htr);
            }
        }

        /// <summary>
        /// Loads the rent contracts of all houses in txtsHouse whose nContractState is between 3
        /// and 5. It fills the labels from the one matching nContractID, lists the others in the
        /// grid when there is more than one, and returns the total number of contracts found.
        /// </summary>
        private int GetAndSetContractMes(int nContractID)
        {
            int nRetID = 0;

            //得到出租合同信息描述
            string[] pstrFields = new string[1];

            pstrFields[0] = "*";

            string sHouseID = txtsHouse.Text;
            string[] pstrFilterOperate = new string[2];

            // These two names are passed in the position where the other queries pass their filter
            // columns, paired index by index with the operators in pstrFilterOperate.
            string[] pstrOrder = new string[2];
            pstrOrder[0] = "nHouseID";
            pstrOrder[1] = "nContractState";
            pstrFilterOperate[0] = " in (" + sHouseID + ")";
            pstrFilterOperate[1] = " BETWEEN 3 AND 5";

            CALDETEC.DataAccess.HouseRentContractDB RentContract = new CALDETEC.DataAccess.HouseRentContractDB();

            CALDETEC.Common.Data.HouseRentContractDetail[] arrResult = RentContract.GetHouseRentContractInfo(pstrFields, pstrOrder, pstrFilterOperate);
            DataTable dtHouseRentContract = null;
            if (arrResult != null && arrResult.Length > 0)
            {
                dtHouseRentContract = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrResult, typeof(CALDETEC.Common.Data.HouseRentContractDetail));
            }
            if (dtHouseRentContract != null)
            {
                // The filter is built from an int, so it picks at most the rows of the current
                // contract, and the first of them is used.
                DataRow[] drC = dtHouseRentContract.Select("nContractID =" + nContractID.ToString());

                if (drC != null && drC.Length > 0)
                {
                    // int.Parse requires nOldContractID to be present and numeric in the matched
                    // row.
                    nOldContractID = int.Parse(drC[0]["nOldContractID"].ToString());
                    lblHousePrice.Text = drC[0]["dlRentPrice"].ToString();
                    lblHouseTotalPrice.Text = drC[0]["dlTotalPrice"].ToString();
                    lblRentFinishDate.Text = drC[0]["dtRentEndDate"].ToString();
                    LnkCustomName.Enabled = true;
                }
                string sOtherContractID = "";
                int nTempContractID = 0;
                nRetID = dtHouseRentContract.Rows.Count;
                // With only one contract there is nothing else to list, so the grid is left as it
                // is.
                if (nRetID > 1)
                {
                    for (int i = 0; i < nRetID; i++)
                    {
                        nTempContractID = int.Parse(dtHouseRentContract.Rows[i]["nContractID"].ToString());
                        // Collects every contract except the current one; for example, contracts
                        // 5, 8 and 9 with current 8 give "5,9," and after trimming "5,9". If the
                        // current ID is not among them, all contracts are listed.
                        if (nContractID != nTempContractID)
                            sOtherContractID = sOtherContractID + nTempContractID.ToString() + ",";
                    }

                    if (sOtherContractID != "" && sOtherContractID != null)
                    {
                        sOtherContractID = sOtherContractID.Remove(sOtherContractID.Length - 1, 1);
                        DisplayOtherRentContract(sOtherContractID);
                    }
                }
            }
            return nRetID;
        }


        #region 创建房间链接
        /// <summary>
        /// Fills tblHouseLink with the houses sorted by project, region, building, unit, floor and
        /// house number. The first row starts with a label for the first house's project, region
        /// and building. Following houses are grouped by unit: a new unit starts a new row labelled
        /// unit+floor+house, a new floor in the same unit adds floor+house, and the same floor adds
        /// only the house number. Each entry is a link to HouseInfo for that house. Precondition:
        /// the table has at least one row, which the caller checks.
        /// </summary>
        private bool MakeHouseLink(DataTable houseTable)
        {
            string sUnitName = "";
            string sFloorName = "";
            string sHouse = "";
            // DefaultView is sorted, while houseTable.Rows keeps the original order; every index
            // below goes through the view.
            DataView dvHouse = houseTable.DefaultView;
            dvHouse.Sort = "sProjectName,sRegionName,sBuildingName,sUnitName,sFloorName,sHouseNo ASC";
            int iTotal = houseTable.Rows.Count;
            int j;
            TableRow htr = new TableRow();
            TableCell htd = new TableCell();
            Label hlb = new Label();
            hlb.Text = "";
            hlb.Text += dvHouse[0]["sProjectName"].ToString();
            hlb.Text += dvHouse[0]["sRegionName"].ToString();
            hlb.Text += dvHouse[0]["sBuildingName"].ToString();
            htd.Controls.Add(hlb);
            htr.Cells.Add(htd);

            string Url = "";
            string strsUnitName = "";
            string strsFloorName = "";
            string ReqnHouseID = "";
            for (j = 0; j < iTotal; j++)
            {
                // The return URL always points back to the explorer for the whole house list, not
                // for the single linked house.
                Url = "HouseRentExplorer.aspx?nHouseID=" + txtsHouse.Text;
                sUnitName = dvHouse[j]["sUnitName"].ToString();
                sFloorName = dvHouse[j]["sFloorName"].ToString();
                sHouse = dvHouse[j]["sHouseNo"].ToString();
                // The nested ifs compare each house with the previous one in sort order; the first
                // house (j == 0) always takes the final else branch and joins the first row's
                // cell.
                if (j > 0)
                    if (sUnitName == strsUnitName)
                        if (sFloorName == strsFloorName)
                        {
                            HyperLink h = new HyperLink();
                            if (j < iTotal - 1)
                                h.Text = dvHouse[j]["sHouseNo"].ToString() + ",";
                            else
                                h.Text = dvHouse[j]["sHouseNo"].ToString();

                            ReqnHouseID = dvHouse[j]["nHouseID"].ToString();
                            h.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID=" + ReqnHouseID + "||ReturnUrl=../HouseRent/" + Url;
                            htd.Controls.Add(h);
                            htr.Cells.Add(htd);
                        }
                        else
                        {
                            HyperLink h = new HyperLink();
                            if (j < iTotal - 1)
                                h.Text = dvHouse[j]["sFloorName"].ToString() + dvHouse[j]["sHouseNo"].ToString() + ",";
                            else
                                h.Text = dvHouse[j]["sFloorName"].ToString() + dvHouse[j]["sHouseNo"].ToString() + ",";

                            ReqnHouseID = dvHouse[j]["nHouseID"].ToString();
                            h.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID=" + ReqnHouseID + "||ReturnUrl=../HouseRent/" + Url;
                            htd.Controls.Add(h);
                            htr.Cells.Add(htd);
                        }
                    else
                    {
                        HyperLink h = new HyperLink();
                        if (j < iTotal - 2)
                            h.Text = dvHouse[j]["sUnitName"].ToString() + dvHouse[j]["sFloorName"].ToString() + dvHouse[j]["sHouseNo"].ToString() + ",";
                        else
                            h.Text = dvHouse[j]["sUnitName"].ToString() + dvHouse[j]["sFloorName"].ToString() + dvHouse[j]["sHouseNo"].ToString() + ",";

                        ReqnHouseID = dvHouse[j]["nHouseID"].ToString();
                        h.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID=" + ReqnHouseID + "||ReturnUrl=../HouseRent/" + Url;
                        // A new unit closes the current row by adding it to the table and then
                        // starts a fresh row and cell for the following houses of that unit.
                        tblHouseLink.Rows.Add(htr);
                        htr = new TableRow();
                        htd = new TableCell();
                        htd.Controls.Add(h);
                        htr.Cells.Add(htd);
                    }
                else
                {
                    HyperLink h = new HyperLink();
                    if (j < iTotal - 1)
                        h.Text = dvHouse[j]["sUnitName"].ToString() + dvHouse[j]["sFloorName"].ToString() + dvHouse[j]["sHouseNo"].ToString() + ",";
                    else
                        h.Text = dvHouse[j]["sUnitName"].ToString() + dvHouse[j]["sFloorName"].ToString() + dvHouse[j]["sHouseNo"].ToString();

                    ReqnHouseID = dvHouse[j]["nHouseID"].ToString();
                    h.NavigateUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID=" + ReqnHouseID + "||ReturnUrl=../HouseRent/" + Url;
                    htd.Controls.Add(h);
                    htr.Cells.Add(htd);
                }
                tblHouseLink.Rows.Add(htr);

                // Remembers this house's unit and floor so the next house can be compared with
                // them.
                strsUnitName = sUnitName;
                strsFloorName = sFloorName;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Loads the houses in the validated list sHouseID, draws their links, and sets the area
        /// total, the status name and the button visibility. It returns the rent state of the first
        /// table row, or 0 when no house is found.
        /// </summary>
        private int GetHouseInformation(string sHouseID)
        {
            int nHouseRentStatus = 0;
            string strsHouseID = "";

            // Read House
            CALDETEC.DataAccess.HousesDB House = new CALDETEC.DataAccess.HousesDB();
            CALDETEC.Common.Data.HousesDetail[] HouseResult = House.GetHousesInfo("*", "nHouseID", " in (" + sHouseID + ")");
            DataTable dtHouse = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HouseResult, typeof(CALDETEC.Common.Data.HousesDetail));
            int iTotal = dtHouse.Rows.Count;
            if (dtHouse != null)
            {
                if (dtHouse.Rows.Count > 0)
                {
                    if (MakeHouseLink(dtHouse))
                    {
                        int iI;
                        decimal dlSum = new Decimal(0);
                        // Adds up dlBuildArea with decimal.Parse; for example 88.5 and 92 give
                        // 180.5. A row whose value cannot be parsed throws.
                        for (iI = 0; iI < iTotal; iI++)
                        {
                            dlSum = dlSum + decimal.Parse(dtHouse.Rows[iI]["dlBuildArea"].ToString());
                            strsHouseID = strsHouseID + dtHouse.Rows[iI]["dlBuildArea"].ToString();

                        }
                        lblHouseSquare.Text = dlSum.ToString();

                        //状态控制模块
                        CALDETEC.Common.Data.SaleStatusDetail _SaleStatusDetail = new CALDETEC.Common.Data.SaleStatusDetail();

                        CALDETEC.DataAccess.SaleStatusDB _SaleStatusDB = new CALDETEC.DataAccess.SaleStatusDB();

                        // Visibility and status both come from the first table row only, so a
                        // mixed list of houses shows the state of that first row.
                        InitPageButtonSet((int.Parse(dtHouse.Rows[0]["nHouseRentState"].ToString())));
                        _SaleStatusDetail = _SaleStatusDB.GetSaleStatusInfo(int.Parse(dtHouse.Rows[0]["nHouseRentState"].ToString()));
                        if (_SaleStatusDetail != null)
                        {
                            lblHouseStatus.Text = _SaleStatusDetail.sSaleStatusName;
                        }
                    }
                    // This is the value Page_Load uses to choose between the two single links and
                    // the task table.
                    nHouseRentStatus = int.Parse(dtHouse.Rows[0]["nHouseRentState"].ToString());
                }
            }

            return nHouseRentStatus;
        }

        /// <summary>
        /// Makes exactly one button of each plain/"1B" pair visible. State 204 shows the plain
        /// entrust button and the "1B" form of the others. States 203 and 205 are handled the same
        /// way: the plain pre-booking button and the "1B" form of the rest. Any other state shows
        /// the plain charge, pre-booking, change, relet and handback buttons together with
        /// ibtEntrust1B.
        /// </summary>
        private void InitPageButtonSet(int nHouseRentState)
        {
            if (nHouseRentState == 204)
            {
                ibtChargeRent1B.Visible = true;
                ibtPreConcert1B.Visible = true;
                ibtEntrust1B.Visible = false;
                ibtChangeTenancy1B.Visible = true;
                ibtRelet1B.Visible = true;
                ibtHandbackTenancy1B.Visible = true;
                ibtChargeRent1.Visible = false;
                ibtPreConcert1.Visible = false;
                ibtEntrust1.Visible = true;
                ibtChangeTenancy1.Visible = false;
                ibtRelet1.Visible = false;
                ibtHandbackTenancy1.Visible = false;

            }
            else if (nHouseRentState == 205)
            {
                ibtChargeRent1.Visible = false;
                ibtPreConcert1.Visible = true;
                ibtEntrust1.Visible = false;
                ibtChangeTenancy1.Visible = false;
                ibtRelet1.Visible = false;
                ibtHandbackTenancy1.Visible = false;
                ibtChargeRent1B.Visible = true;
                ibtPreConcert1B.Visible = false;
                ibtEntrust1B.Visible = true;
                ibtChangeTenancy1B.Visible = true;
                ibtRelet1B.Visible = true;
                ibtHandbackTenancy1B.Visible = true;
            }
            else if (nHouseRentState == 203)
            {
                ibtChargeRent1.Visible = false;
                ibtPreConcert1.Visible = true;
                ibtEntrust1.Visible = false;
                ibtChangeTenancy1.Visible = false;
                ibtRelet1.Visible = false;
                ibtHandbackTenancy1.Visible = false;
                ibtChargeRent1B.Visible = true;
                ibtPreConcert1B.Visible = false;
                ibtEntrust1B.Visible = true;
                ibtChangeTenancy1B.Visible = true;
                ibtRelet1B.Visible = true;
                ibtHandbackTenancy1B.Visible = true;
            }
            else
            {
                ibtChargeRent1.Visible = true;
                ibtPreConcert1.Visible = true;
                ibtEntrust1.Visible = false;
                ibtChangeTenancy1.Visible = true;
                ibtRelet1.Visible = true;
                ibtHandbackTenancy1.Visible = true;
                ibtChargeRent1B.Visible = false;
                ibtPreConcert1B.Visible = false;
                ibtEntrust1B.Visible = true;
                ibtChangeTenancy1B.Visible = false;
                ibtRelet1B.Visible = false;
                ibtHandbackTenancy1B.Visible = false;
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler and control events are
        /// attached before the page raises them; CALDETEC_PageInit runs last.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            this.dgdOtherCustomer.SelectedIndexChanged += new System.EventHandler(this.dgdOtherCustomer_SelectedIndexChanged);
            this.lbtHouseEvent.Click += new System.EventHandler(this.lbtHouseEvent_Click);
            this.ibtPreConcert1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreConcert1_Click);
            this.ibtEntrust1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEntrust1_Click);
            this.ibtChangeTenancy1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChangeTenancy1_Click);
            this.ibtRelet1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRelet1_Click);
            this.ibtHandbackTenancy1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHandbackTenancy1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Opens the rent event history of the current houses; a session role of 1 returns without
        /// redirecting, and int.Parse needs nSystemRole to be set in the session.
        /// </summary>
        private void lbtHouseEvent_Click(object sender, System.EventArgs e)
        {
            int nRoleID = int.Parse(Session["nSystemRole"].ToString());
            if (nRoleID == 1)
                return;
            string nhHouseID = txtsHouse.Text;
            string reqUrl = "";
            reqUrl = "../HouseRent/HouseRentEventHistory.aspx?nHouseID=" + nhHouseID;
            Response.Redirect(reqUrl);

        }


        #region 事件
        /// <summary>
        /// Collects the customer IDs of the owner contracts stored in txtSalse2nContractID and
        /// opens their customer records. The box text must pass bIsIDList, otherwise "0" is
        /// queried.
        /// </summary>
        private void LnkCustomName_Click(object sender, System.EventArgs e)
        {
            string strUrl = "";
            string nsCustomerID = "";
            string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + txtsHouse.Text;

            string strFields = "nCustomerID";
            string strFilterColumn = "nContractID";
            string strFilterOperate = " in (" + (bIsIDList(txtSalse2nContractID.Text) ? txtSalse2nContractID.Text : "0") + ")";
            CALDETEC.DataAccess.ContractCustomerExtendsDB ContractCustomerExtends = new CALDETEC.DataAccess.ContractCustomerExtendsDB();
            CALDETEC.Common.Data.ContractCustomerExtendsDetail[] dsContractCustomerExtends = ContractCustomerExtends.GetContractCustomerExtendsInfo(strFields, strFilterColumn, strFilterOperate);
            int iRowCounts = 0;
            int iIndex = 0;


            // With a null result, nsCustomerID stays empty and the customer page receives an empty
            // ID list.
            if (dsContractCustomerExtends != null)
            {
                iRowCounts = dsContractCustomerExtends.Length;
                iIndex = 0;
                while (iIndex < iRowCounts)
                {
                    nsCustomerID = nsCustomerID + dsContractCustomerExtends[iIndex].nCustomerID.ToString() + ",";
                    iIndex++;
                }
                // Every ID is added with a trailing comma, and this removes the last one; for
                // example "3,4," becomes "3,4".
                nsCustomerID = nsCustomerID.Remove(nsCustomerID.Length - 1, 1);
            }

            strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../CustomerInfo/PublicCustomerInfo.aspx?sCustomerIDs="
                + nsCustomerID + "||ReturnUrl=../HouseRent/" + returnUrl;
            Response.Redirect(strUrl);

        }

        #region Owner
        /// <summary>
        /// Reads the contracts with nActivityStatus 1 for the houses in txtsHouse, shows the
        /// customer names in LnkCustomName, and stores the contract ID list in
        /// txtSalse2nContractID. When none is found, the link is disabled and the box keeps its
        /// previous text.
        /// </summary>
        private void DisplayOwners()
        {
            #region 显示业主

            string sCustomerName = "";
            string nContractID = "0";
            string[] strFields = new string[1];
            strFields[0] = "*";

            string[] strFilterOperate = new string[2];
            string[] strFilterColumn = new string[2];
            strFilterColumn[0] = "nHouseID";
            strFilterColumn[1] = "nActivityStatus";
            strFilterOperate[0] = " in (" + txtsHouse.Text + ")";
            strFilterOperate[1] = " = 1";

            CALDETEC.DataAccess.ContractsDB ContractWithCustomers = new CALDETEC.DataAccess.ContractsDB();

            CALDETEC.Common.Data.ContractsDetail[] dsContractWithCustomers = ContractWithCustomers.GetContractsInfo(strFields, strFilterColumn, strFilterOperate);


            if (dsContractWithCustomers != null && dsContractWithCustomers.Length > 0)
            {
                for (int i = 0; i < dsContractWithCustomers.Length; i++)
                {
                    // Each name is added with a trailing comma, and that comma stays in the link
                    // text.
                    sCustomerName = sCustomerName + dsContractWithCustomers[i].sCustomerName + ",";
                    nContractID = nContractID + dsContractWithCustomers[i].nContractID + ",";
                }
                //删除最后','
                txtSalse2nContractID.Text = nContractID.Remove(nContractID.Length - 1, 1);

                LnkCustomName.Text = sCustomerName;
                LnkCustomName.Enabled = true;
            }
            else
            {
                LnkCustomName.Enabled = false;
            }

            #endregion
        }
        #endregion

        #region Renter
        /// <summary>
        /// Shows the customer names of the current rent contract, joined with commas and without a
        /// trailing one, for example "A,B". A null result disables the link, while an empty array
        /// leaves it enabled with an empty text.
        /// </summary>
        private void DisplayRents()
        {
            string sHouseRentCustomerName = "";
            //租赁合同客户。
            string strFields = "sCustomerName";
            string strFilterColumn = "nContractID";
            // A contract ID that is not a plain integer list is replaced with "0" before it goes
            // into the filter.
            string strFilterOperate = " = " + (bIsIDList(txtContractID.Text) ? txtContractID.Text : "0");

            CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB HouseRentContractCustomerExtends = new CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB();

            CALDETEC.Common.Data.HouseRentContractCustomerExtendsDetail[] dsHouseRentContractCustomerExtends = HouseRentContractCustomerExtends.GetHouseRentContractCustomerExtendsInfo(strFields, strFilterColumn, strFilterOperate);

            int iRowCounts = 0;
            int iIndex = 0;

            if (dsHouseRentContractCustomerExtends != null)
            {
                iRowCounts = dsHouseRentContractCustomerExtends.Length;
                iIndex = 0;
                while (iIndex < iRowCounts)
                {
                    sHouseRentCustomerName = sHouseRentCustomerName + dsHouseRentContractCustomerExtends[iIndex].sCustomerName.ToString();
                    if (iIndex < iRowCounts - 1)
                        sHouseRentCustomerName += ",";
                    iIndex++;
                }
                lblRentCustomer.Text = sHouseRentCustomerName;
                lblRentCustomer.Enabled = true;
            }
            else
            {
                lblRentCustomer.Enabled = false;
            }
        }
        #endregion

        #region 预约事件
        /// <summary>
        /// Opens the pre-booking page with SysOperateID 101, the same target as the link built for
        /// state 205 in Page_Load.
        /// </summary>
        private void ibtPreConcert1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string nhHouseID = txtsHouse.Text;
            string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + nhHouseID;
            string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/PreConcert.aspx?nHouseID=" + nhHouseID
                + "$$SysOperateID=101||ReturnUrl=../HouseRent/" + returnUrl;
            Response.Redirect(strUrl);
        }
        #endregion

        /// <summary>
        /// Collects the customer IDs of the current rent contract, joined with commas, and opens
        /// their customer records; a null result sends an empty ID list.
        /// </summary>
        private void lblRentCustomer_Click(object sender, System.EventArgs e)
        {
            string nsCustomerID = "";
            string strFields = "nCustomerID";
            string strFilterColumn = "nContractID";
            string strFilterOperate = " = " + (bIsIDList(txtContractID.Text) ? txtContractID.Text : "0");
            CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB HouseRentContractCustomerExtends = new CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB();

            CALDETEC.Common.Data.HouseRentContractCustomerExtendsDetail[] dsHouseRentContractCustomerExtends = HouseRentContractCustomerExtends.GetHouseRentContractCustomerExtendsInfo(strFields, strFilterColumn, strFilterOperate);

            int iRowCounts = 0;
            int iIndex = 0;
            if (dsHouseRentContractCustomerExtends != null)
            {
                iRowCounts = dsHouseRentContractCustomerExtends.Length;
                iIndex = 0;
                while (iIndex < iRowCounts)
                {
                    nsCustomerID = nsCustomerID + dsHouseRentContractCustomerExtends[iIndex].nCustomerID.ToString();
                    if (iIndex < iRowCounts - 1)
                        nsCustomerID += ",";
                    iIndex++;
                }
            }
            string strUrl = "";
            string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + txtsHouse.Text;
            strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../CustomerInfo/PublicCustomerInfo.aspx?sCustomerIDs="
                + nsCustomerID + "||ReturnUrl=../HouseRent/" + returnUrl;
            Response.Redirect(strUrl);
        }
        /// <summary>
        /// 续租
        /// </summary>
        private void ibtRelet1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string nhHouseID = txtsHouse.Text;
            string nhContractID = txtContractID.Text;
            string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + nhHouseID;
            string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/PreConcert.aspx?nHouseID=" + nhHouseID
                + "$$SysOperateID=100$$nContractID=" + nhContractID + "||ReturnUrl=../HouseRent/" + returnUrl;
            Response.Redirect(strUrl);

        }
        /// <summary>
        /// 委托
        /// </summary>
        private void ibtEntrust1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string nsContractID = txtSalse2nContractID.Text;
            int nHouseRentStatus = 0;
            string nhHouseID = txtsHouse.Text;
            CALDETEC.DataAccess.HousesDB House = new CALDETEC.DataAccess.HousesDB();
            CALDETEC.Common.Data.HousesDetail[] HouseResult = House.GetHousesInfo("*", "nHouseID", " in (" + nhHouseID + ")");
            DataTable dtHouse = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HouseResult, typeof(CALDETEC.Common.Data.HousesDetail));
            int iTotal = dtHouse.Rows.Count;
            if (dtHouse != null)
            {
                if (dtHouse.Rows.Count > 0)
                {
                    nHouseRentStatus = int.Parse(dtHouse.Rows[0]["nHouseRentState"].ToString());
                }
            }
            if (nHouseRentStatus == 204)//状态为可租
            {
                // An empty box or "0" means DisplayOwners found no active owner contract, so there
                // is no owner to act for.
                if (nsContractID != null && nsContractID != "" && nsContractID != "0")
                {
                    string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + nhHouseID;
                    string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/EntrustManage.aspx?nHouseID="
                                    + nhHouseID + "$$SysOperateID=102$$sSaleContractID=" + nsContractID + "||ReturnUrl=../HouseRent/" + returnUrl;
                    Response.Redirect(strUrl);
                }
                else
                {
                    Response.Write("<script language = 'javascript'>alert('提示：没有业主信息，无法进行委托！');</script>");
                }
            }
            else
            {
                Response.Write("<script language = 'javascript'>alert('提示：状态不对，无法进行委托！');</script>");
            }
        }
        /// <summary>
        /// 退租
        /// </summary>
        private void ibtHandbackTenancy1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string nhHouseID = txtsHouse.Text;
            string nhContractID = txtContractID.Text;
            string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + nhHouseID;
            string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/HandBackRent.aspx?nHouseID=" + nhHouseID +
                "$$SysOperateID=104$$nContractID=" + nhContractID + "||ReturnUrl=../HouseRent/" + returnUrl;
            Response.Redirect(strUrl);
        }
        /// <summary>
        /// 换约
        /// </summary>
        private void ibtChangeTenancy1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            string nhHouseID = txtsHouse.Text;
            string nhContractID = txtContractID.Text;

            string returnUrl = "HouseRentExplorer.aspx?nHouseID=" + nhHouseID;
            string strUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/ChangeRent.aspx?nHouseID=" + nhHouseID +
                "$$SysOperateID=103$$nContractID=" + nhContractID + "||ReturnUrl=../HouseRent/" + returnUrl;
            Response.Redirect(strUrl);
        }
        #endregion

        /// <summary>
        /// Reloads this page for the same houses with the chosen row's contract as nContractID, so
        /// every panel is rebuilt for that contract. The first grid column must show nContractID,
        /// because its cell text is parsed with int.Parse.
        /// </summary>
        private void dgdOtherCustomer_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgdOtherCustomer.SelectedIndex = e.Item.ItemIndex;
            int nContractID = int.Parse(e.Item.Cells[0].Text);
            string nhHouseID = txtsHouse.Text;
            string reqUrl = "";
            reqUrl = "../HouseRent/HouseRentFlowControlRelationCustomer.aspx?nHouseID=" + nhHouseID + "&nContractID=" + nContractID.ToString();
            Response.Redirect(reqUrl);
        }

        private void dgdOtherCustomer_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
    }
}
