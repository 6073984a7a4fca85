/*
 * Exposes two SOAP operations that check a hard-coded user name and password before doing any
 * work. GetGSDataById looks a company up by business-licence registration number on a remote query
 * service configured in AppSettings. When the remote service returns a record, its data is copied
 * into the local tables through the Com.Nornelia data-access classes, and the converted record is
 * sent back to the caller. UpdateGAAuditData saves one audit result as an insert or an update,
 * keyed by registration number. Rows written to the local tables are marked MSG_STATUS "NEW", with
 * MSG_OP 1 on the insert paths and 2 on the update paths. Failures are written to the log through
 * Web.Controls.Common.WriteLog and reported as null, 0 or false rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Services;

namespace ZJServer
{
    using Common = Web.Controls.Common;
    /// <summary>
    /// The web service class; each public WebMethod checks credentials first, then calls the
    /// private helpers below, which share no state except the public msg field.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    public class ZJService : System.Web.Services.WebService
    {
        /// <summary>
        /// Stays null because InitializeComponent adds nothing to it, so the null check in Dispose
        /// keeps components.Dispose from being called on null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only InsertKZ writes this instance field, and it also returns it. In the two web methods
        /// the out parameter named msg hides this field, so assigning msg there sets the parameter,
        /// not the field.
        /// </summary>
        public string msg = string.Empty;

        public ZJService()
        {
            InitializeComponent();
        }

        #region 组件设计器生成的代码
        //注意: 以下过程为Web服务设计器所必需的
        //可以使用Web服务设计器来修改此过程。请不要使用代码编辑器修改它。
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose; the base web service is
            // disposed in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Accepts the two known user names, each paired with its own fixed password. Any other
        /// name, or a wrong password for a known name, returns null and sets msg to the
        /// no-permission text. On success it queries by registration number (flag 1) and converts
        /// the remote record with GSInfoConverter.Covert. A remote miss or any error inside the
        /// lookup also returns null, but msg stays empty, so callers can tell the two outcomes
        /// apart only by msg.
        /// </summary>
        [WebMethod(Description = "按照营业执照注册号查询工商信息")]
        public GSInfo GetGSDataById(string keyValue, string userName, string password, out string msg)
        {
            msg = string.Empty;
            // The name check runs first, so the password branches below are reached only for one
            // of the two accepted names.
            if (userName != "service_user_a" && userName != "service_user_b")
            {
                msg = "您没有权限调用!";
                return null;
            }
            else if (userName == "service_user_a" && password != "<PASSWORD_A>")
            {
                msg = "您没有权限调用!";
                return null;
            }
            else if (userName == "service_user_b" && password != "<PASSWORD_B>")
            {
                msg = "您没有权限调用!";
                return null;
            }
            else
            {
                Web.QueryInterface.CorpInfo resultCorpInfo;
                // The lookup also writes the company into the local tables as a side effect, so
                // this read-style call can insert or update rows.
                if (GetQYXXFromWebserviceByRegNoORCropName(keyValue, 1, out resultCorpInfo))
                    return GSInfoConverter.Covert(resultCorpInfo);
                else
                    return null;
            }
        }
        /// <summary>
        /// Only the second user name, with its password, may save audit data; anyone else gets 0
        /// and the no-permission text. The result is 1 when InsertKZ returns an empty or
        /// whitespace-only message, and 0 otherwise.
        /// </summary>
        [WebMethod(Description = "保存公安审批结果信息")]
        public int UpdateGAAuditData(GAAuditInfo gaAuditInfo, string userName, string password, out string msg)
        {
            msg = string.Empty;
            if (userName != "service_user_b" || password != "<PASSWORD_B>")
            {
                msg = "您没有权限调用!";
                return 0;
            }
            else
            {
                // This assigns the out parameter, not the field; InsertKZ returns its error text,
                // or an empty string on success.
                msg = InsertKZ(gaAuditInfo);
                if (msg.Trim().Length == 0)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Flag 1 searches by registration number and any other value searches by company name. The
        /// local lookup runs first, inside its own try/catch, so a database error there does not
        /// stop the remote query. On a remote hit, the record is written locally only when
        /// belongTrade is non-empty: the trade code is converted, the two tables are written,
        /// shareholders are added, and the enterprise table is written. The method returns true
        /// with the record. A remote null, or any exception from these steps, returns false with a
        /// null record, logs the error and always disposes the proxy.
        /// </summary>
        private bool GetQYXXFromWebserviceByRegNoORCropName(string nmm_strCropKey, int Flag, out Web.QueryInterface.CorpInfo resultCorpInfo)//0表示按企业名称进行检索；1表示按注册号进行检索
        {           
            // These three settings supply the remote service's credentials and address. If a key
            // is absent its value is null.
            String UseId = System.Configuration.ConfigurationSettings.AppSettings["UseId"];
            String Password = System.Configuration.ConfigurationSettings.AppSettings["Password"];
            String wsUrl = System.Configuration.ConfigurationSettings.AppSettings["Web.QueryInterface.Reference"];

            //利用同步系统中WebService查询工商信息并新增/维护到公安数据库
            Web.QueryInterface.QueryInterfaceService nmm_gsConnectWs = new Web.QueryInterface.QueryInterfaceService();
            // The proxy URL is set from configuration, so the endpoint can change without
            // rebuilding.
            nmm_gsConnectWs.Url = wsUrl;
           
            try
            { 
                // nmm_qyxxgsinfo records whether the local QYXX_GS_ip26 store already has the
                // company, while nmm_ciGSInfo holds the remote answer.
                Web.QueryInterface.CorpInfo nmm_ciGSInfo = null;                
                Com.Nornelia.Model.QYXX_GSInfo nmm_qyxxgsinfo=null;       
                if (Flag.Equals(1))
                {

                    // Errors from the local lookup are swallowed and leave nmm_qyxxgsinfo null, so
                    // the code goes on as if no local row existed.
                    try
                    {
                        nmm_qyxxgsinfo = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByID(nmm_strCropKey);                        
                    }
                    catch
                    {
                    }
                    // Exceptions from the remote call are not caught here, so they reach the outer
                    // catch and the method returns false.
                    nmm_ciGSInfo = nmm_gsConnectWs.QueryByRegNo(nmm_strCropKey, UseId, Password);                    
                }
                else
                {
                    try
                    {
                        nmm_qyxxgsinfo = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByQYMC(nmm_strCropKey);                        
                    }
                    catch
                    {
                    }
                    nmm_ciGSInfo = nmm_gsConnectWs.QueryByName(nmm_strCropKey, UseId, Password);
                }
                
                // A null remote answer is turned into an exception with an empty message, so the
                // not-found case also goes through the logging catch and returns false.
                if (nmm_ciGSInfo != null)
                {
                    // Both branches below run the same steps; in each, a record whose belongTrade
                    // is null or empty is returned without writing anything locally.
                    if (nmm_qyxxgsinfo == null)
                    {
                        if (nmm_ciGSInfo.belongTrade != null && nmm_ciGSInfo.belongTrade != "")
                        {
                            // belongTrade is replaced with the code returned by GetHyBhByHyId
                            // before any insert, so the stored trade field (HYBM) holds the
                            // converted value.
                            nmm_ciGSInfo.belongTrade = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetHyBhByHyId(nmm_ciGSInfo.belongTrade);
                            InsertQYXX_GS_ip26(nmm_ciGSInfo);
                            // The enterprise id is looked up by regNo after InsertQYXX_GS_ip26 has
                            // written rows for this company. Each shareholder name is then passed
                            // to InsertTzz with no duplicate check, and an exception here goes to
                            // the outer catch.
                            if (nmm_ciGSInfo.stockInfo != null && nmm_ciGSInfo.stockInfo.Length > 0)
                            {
                                int nmm_qyid=new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQyQyIdByQyYyzzzch(nmm_ciGSInfo.regNo);
                                foreach (Web.QueryInterface.StockInfo nmm_stockCurrent in nmm_ciGSInfo.stockInfo)
                                    new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().InsertTzz(nmm_qyid, nmm_stockCurrent.stockName);
                            }
                            // InsertQYXX_ZJ runs last, and it looks up the QYXX_GS row by company
                            // name for GS_ID, a row the call above may have just created.
                            InsertQYXX_ZJ(nmm_ciGSInfo);

                        }
                    }
                    else
                    {
                        if (nmm_ciGSInfo.belongTrade != null && nmm_ciGSInfo.belongTrade != "")
                        {
                            nmm_ciGSInfo.belongTrade = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetHyBhByHyId(nmm_ciGSInfo.belongTrade);
                            InsertQYXX_GS_ip26(nmm_ciGSInfo);
                            if (nmm_ciGSInfo.stockInfo != null && nmm_ciGSInfo.stockInfo.Length > 0)
                            {
                                int nmm_qyid = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQyQyIdByQyYyzzzch(nmm_ciGSInfo.regNo);
                                foreach (Web.QueryInterface.StockInfo nmm_stockCurrent in nmm_ciGSInfo.stockInfo)
                                    new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().InsertTzz(nmm_qyid, nmm_stockCurrent.stockName);
                            }
                            InsertQYXX_ZJ(nmm_ciGSInfo);
                        }
                    }

                }
                else
                    throw (new Exception(""));
                // The record returned here carries the converted belongTrade value, not the raw
                // value from the remote service.
                resultCorpInfo = nmm_ciGSInfo;
                return true;
            }
            catch (Exception ee)
            {
                // Clearing the out value keeps callers from getting a half-processed record after
                // a failure.
                resultCorpInfo = null;
                Web.Controls.Common.WriteLog(ee.Message + ee.StackTrace);
                return false;
            }
            finally
            {
                // Runs on both success and failure, so the proxy is released even when the method
                // returns from inside try.
                nmm_gsConnectWs.Dispose();
            }
        }

        /// <summary>
        /// Writes the company to two stores in turn: the QYXQ_ZJ table first, then the QYXX_GS
        /// table, through QYXX_GS_ip26. In each store it looks for a row by registration number and
        /// by company name. It inserts when neither lookup finds a row, updates the
        /// registration-number match when there is one, and otherwise re-fetches and updates the
        /// row matched by name. Any exception stops the rest of the method and logs only its
        /// message, so the QYXX_GS half can be skipped after a QYXQ_ZJ failure.
        /// </summary>
        private void InsertQYXX_GS_ip26(Web.QueryInterface.CorpInfo nmm_CorpInfo)
        {

            try
            {
                // An empty scope is replaced by a two-part text in which a missing item shows as
                // "无". For example, ABuItem "" and CBuItem "X" give "许可经营项目：无；一般经营项目：X". A null
                // fareScope is kept as null.
                string nmm_strFarScope = nmm_CorpInfo.fareScope;
                if (nmm_strFarScope == "")
                    nmm_strFarScope = "许可经营项目：" + (nmm_CorpInfo.ABuItem == null || nmm_CorpInfo.ABuItem == "" ? "无" : nmm_CorpInfo.ABuItem)
                        + "；一般经营项目：" + (nmm_CorpInfo.CBuItem == null || nmm_CorpInfo.CBuItem == "" ? "无" : nmm_CorpInfo.CBuItem);
                // Both lookups run before any branch, so the three branches below are chosen by
                // which keys already match an existing row.
                Com.Nornelia.SQLHelperDAL.QYXQ_ZJ dalQYXQ_ZJ = new Com.Nornelia.SQLHelperDAL.QYXQ_ZJ();
                Com.Nornelia.Model.QYXQ_ZJInfo infQYXQ_ZJ_YYZZZCH = dalQYXQ_ZJ.GetQYXQ_ZJInfoByYYZZZCH_ZJ(nmm_CorpInfo.regNo);
                Com.Nornelia.Model.QYXQ_ZJInfo infQYXQ_ZJ_QYMC = dalQYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);

                // Strips a leading "昆山市" (3 characters) or "昆山" (2 characters) from the stored
                // address. The length checks make sure the prefix is not the whole string, so the
                // address is never cut down to empty.
                if (infQYXQ_ZJ_YYZZZCH != null && infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ != null)
                {
                    if (infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ.Length > 3 && infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ.StartsWith("昆山市"))
                        infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ.Substring(3);
                    else if (infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ.Length > 2 && infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ.StartsWith("昆山"))
                        infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ.Substring(2);
                }

                // The insert path runs only when no row matches the regNo and no row matches the
                // corpName.
                if (infQYXQ_ZJ_YYZZZCH == null && infQYXQ_ZJ_QYMC == null)//判断在企业信息（公安）表中是否已经存在该条数据
                {
                    infQYXQ_ZJ_YYZZZCH = new Com.Nornelia.Model.QYXQ_ZJInfo();
                    infQYXQ_ZJ_YYZZZCH.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    infQYXQ_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXQ_ZJ_YYZZZCH.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    infQYXQ_ZJ_YYZZZCH.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    infQYXQ_ZJ_YYZZZCH.JYFW_ZJ = nmm_strFarScope;
                    infQYXQ_ZJ_YYZZZCH.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    infQYXQ_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    // regCapi is divided by one million, so 2500000 is stored as 2.5. If the
                    // conversion fails, the stored value is 0.
                    try { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal("0"); }
                    infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;//注册资本币种
                    // The currency lookup is skipped only for the empty string. A null currency
                    // passes this check and is then searched as "", which is a bare "%" pattern
                    // that matches any HBBM row.
                    if (infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ != "")
                    {
                        // Single quotes are doubled so the name can sit inside the SQL string
                        // literal. The trailing % makes the search a prefix match on BMMC among
                        // rows of type HBBM.
                        string nmm_strSQLCurrentCode = "select BM from GGBM where BMMC like '" + (infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ ?? "").Replace("'", "''") + "%' and BMLX='HBBM'";
                        Com.Nornelia.SQLHelperDAL.QYXX_GS nmm_daQYXX = new Com.Nornelia.SQLHelperDAL.QYXX_GS();
                        DataTable nmm_dtbCurrent = nmm_daQYXX.GetDataSetQYXX_GSBySQL(nmm_strSQLCurrentCode).Tables[0];
                        // If no row matches, the raw currency text from the remote record stays in
                        // the field.
                        if (nmm_dtbCurrent.Rows.Count > 0)
                            infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_dtbCurrent.Rows[0][0].ToString();
                    }
                    // A date that cannot be converted is stored as DateTime.MinValue instead of
                    // stopping the write.
                    try { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = DateTime.MinValue; }
                    // NEW with MSG_OP 1 marks an insert; the update branches below use MSG_OP 2.
                    infQYXQ_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXQ_ZJ_YYZZZCH.MSG_OP = 1;
                    infQYXQ_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    int Nmm_Result_InsertYYZZZCH = dalQYXQ_ZJ.InsertQYXQ_ZJ(infQYXQ_ZJ_YYZZZCH);
                }
                else if (infQYXQ_ZJ_YYZZZCH != null)
                {
                    // Update path for a row matched by registration number; every field is
                    // overwritten from the remote record, including the address that was
                    // prefix-stripped above.
                    infQYXQ_ZJ_YYZZZCH.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    infQYXQ_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXQ_ZJ_YYZZZCH.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    infQYXQ_ZJ_YYZZZCH.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    infQYXQ_ZJ_YYZZZCH.JYFW_ZJ = nmm_strFarScope;
                    infQYXQ_ZJ_YYZZZCH.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    infQYXQ_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal("0"); }
                    infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;//注册资本币种
                    if (infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ != "")
                    {
                        string nmm_strSQLCurrentCode = "select BM from GGBM where BMMC like '" + (infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ ?? "").Replace("'", "''") + "%' and BMLX='HBBM'";
                        Com.Nornelia.SQLHelperDAL.QYXX_GS nmm_daQYXX = new Com.Nornelia.SQLHelperDAL.QYXX_GS();
                        DataTable nmm_dtbCurrent = nmm_daQYXX.GetDataSetQYXX_GSBySQL(nmm_strSQLCurrentCode).Tables[0];
                        if (nmm_dtbCurrent.Rows.Count > 0)
                            infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_dtbCurrent.Rows[0][0].ToString();
                    }
                    try { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = DateTime.MinValue; }
                    infQYXQ_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXQ_ZJ_YYZZZCH.MSG_OP = 2;
                    infQYXQ_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    dalQYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(infQYXQ_ZJ_YYZZZCH);
                }
                else if (infQYXQ_ZJ_QYMC != null)
                {
                    // Update path for a row matched only by name: it is fetched again and then
                    // updated. Unlike the branch above, regCapiType is stored here without the
                    // currency code lookup.
                    infQYXQ_ZJ_YYZZZCH = dalQYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);
                    infQYXQ_ZJ_YYZZZCH.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    infQYXQ_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXQ_ZJ_YYZZZCH.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    infQYXQ_ZJ_YYZZZCH.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    infQYXQ_ZJ_YYZZZCH.JYFW_ZJ = nmm_strFarScope;
                    infQYXQ_ZJ_YYZZZCH.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    infQYXQ_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal("0"); }
                    infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = DateTime.MinValue; }
                    infQYXQ_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXQ_ZJ_YYZZZCH.MSG_OP = 2;
                    infQYXQ_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    dalQYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(infQYXQ_ZJ_YYZZZCH);
                }

                // The second half of the method works the same way on the QYXX_GS store, with its
                // own lookups by registration number and by name.
                Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26 daQYXX = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26();
                Com.Nornelia.Model.QYXX_GSInfo infQYXX_GS_ByYYZZZCH = daQYXX.GetQYXX_GSInfoByID(nmm_CorpInfo.regNo);
                Com.Nornelia.Model.QYXX_GSInfo infQYXX_GS_ByQYMC = daQYXX.GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);
                if (infQYXX_GS_ByYYZZZCH == null && infQYXX_GS_ByQYMC == null)//判断在企业信息（公安）表中是否已经存在该条数据
                {
                    infQYXX_GS_ByYYZZZCH = new Com.Nornelia.Model.QYXX_GSInfo();
                    // The new id is the current last id plus one, read just before the insert.
                    infQYXX_GS_ByYYZZZCH.ID = Convert.ToDecimal(daQYXX.GetLastId() + 1);
                    infQYXX_GS_ByYYZZZCH.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    infQYXX_GS_ByYYZZZCH.QYMC_GS = nmm_CorpInfo.corpName;
                    infQYXX_GS_ByYYZZZCH.FDDBR_GS = nmm_CorpInfo.operManName;
                    infQYXX_GS_ByYYZZZCH.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    infQYXX_GS_ByYYZZZCH.ZCDZ_GS = nmm_CorpInfo.addr;
                    infQYXX_GS_ByYYZZZCH.JYFW_GS = nmm_strFarScope;
                    infQYXX_GS_ByYYZZZCH.HYBM_GS = nmm_CorpInfo.belongTrade;
                    infQYXX_GS_ByYYZZZCH.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try { infQYXX_GS_ByYYZZZCH.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXX_GS_ByYYZZZCH.ZCZB_GS = Convert.ToDecimal("0"); }
                    infQYXX_GS_ByYYZZZCH.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try { infQYXX_GS_ByYYZZZCH.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXX_GS_ByYYZZZCH.CLRQ_GS = DateTime.MinValue; }
                    try { infQYXX_GS_ByYYZZZCH.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXX_GS_ByYYZZZCH.YYZZFZRQ_GS = DateTime.MinValue; }
                    try { infQYXX_GS_ByYYZZZCH.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXX_GS_ByYYZZZCH.YYQXZZRQ_GS = DateTime.MinValue; }
                    // MSG_ID is set equal to the new ID.
                    infQYXX_GS_ByYYZZZCH.MSG_ID = infQYXX_GS_ByYYZZZCH.ID;//这是为了与公安库同步
                    infQYXX_GS_ByYYZZZCH.MSG_STATUS = "NEW";
                    infQYXX_GS_ByYYZZZCH.MSG_OP = 1;
                    infQYXX_GS_ByYYZZZCH.MSG_DATE = System.DateTime.Now;
                    // New rows start as "正常"; the update branches change the status only when a
                    // write-off date is present.
                    infQYXX_GS_ByYYZZZCH.QY_STATUS = "正常";
                    // factCapi is scaled in the same way as regCapi: divided by one million, with
                    // 0 if the conversion fails.
                    try { infQYXX_GS_ByYYZZZCH.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000f); }
                    catch { infQYXX_GS_ByYYZZZCH.SSZB = Convert.ToDecimal("0"); }
                    // A headcount that cannot be converted is stored as 0.
                    try { infQYXX_GS_ByYYZZZCH.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum); }
                    catch { infQYXX_GS_ByYYZZZCH.CYRY = 0; }
                    infQYXX_GS_ByYYZZZCH.GJBM = nmm_CorpInfo.country;
                    daQYXX.InsertQYXX_GS(infQYXX_GS_ByYYZZZCH);
                    // On insert, every shareholder name is added under the new ID, with no
                    // duplicate check.
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        foreach (Web.QueryInterface.StockInfo stockInfo in nmm_CorpInfo.stockInfo)
                            daQYXX.InsertTZZXX_GS(stockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(infQYXX_GS_ByYYZZZCH.ID));
                    }
                }
                else if (infQYXX_GS_ByYYZZZCH != null)
                {
                    // Update path for a row matched by registration number; it keeps the row's
                    // existing ID, so the shareholder rows below attach to that ID.
                    infQYXX_GS_ByYYZZZCH.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    infQYXX_GS_ByYYZZZCH.QYMC_GS = nmm_CorpInfo.corpName;
                    infQYXX_GS_ByYYZZZCH.FDDBR_GS = nmm_CorpInfo.operManName;
                    infQYXX_GS_ByYYZZZCH.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    infQYXX_GS_ByYYZZZCH.ZCDZ_GS = nmm_CorpInfo.addr;
                    infQYXX_GS_ByYYZZZCH.JYFW_GS = nmm_strFarScope;
                    infQYXX_GS_ByYYZZZCH.HYBM_GS = nmm_CorpInfo.belongTrade;
                    infQYXX_GS_ByYYZZZCH.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try { infQYXX_GS_ByYYZZZCH.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXX_GS_ByYYZZZCH.ZCZB_GS = Convert.ToDecimal("0"); }
                    infQYXX_GS_ByYYZZZCH.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try { infQYXX_GS_ByYYZZZCH.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXX_GS_ByYYZZZCH.CLRQ_GS = DateTime.MinValue; }
                    try { infQYXX_GS_ByYYZZZCH.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXX_GS_ByYYZZZCH.YYZZFZRQ_GS = DateTime.MinValue; }
                    try { infQYXX_GS_ByYYZZZCH.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXX_GS_ByYYZZZCH.YYQXZZRQ_GS = DateTime.MinValue; }
                    infQYXX_GS_ByYYZZZCH.MSG_STATUS = "NEW";
                    infQYXX_GS_ByYYZZZCH.MSG_OP = 2;
                    // Only a non-empty writeoffDate sets "注销"; otherwise the status already stored
                    // is left unchanged.
                    if (nmm_CorpInfo.writeoffDate != "")
                        infQYXX_GS_ByYYZZZCH.QY_STATUS = "注销";
                    try { infQYXX_GS_ByYYZZZCH.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000f); }
                    catch { infQYXX_GS_ByYYZZZCH.SSZB = Convert.ToDecimal("0"); }
                    try { infQYXX_GS_ByYYZZZCH.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum); }
                    catch { infQYXX_GS_ByYYZZZCH.CYRY = 0; }
                    infQYXX_GS_ByYYZZZCH.GJBM = nmm_CorpInfo.country;
                    daQYXX.UpdateQYXX_GS(infQYXX_GS_ByYYZZZCH);
                    // On update, a shareholder is added only if TZRIsExists reports that it is not
                    // yet stored under this ID, so running the sync again does not duplicate it.
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        foreach (Web.QueryInterface.StockInfo stockInfo in nmm_CorpInfo.stockInfo)
                            if (!(daQYXX.TZRIsExists(stockInfo.stockName, Convert.ToInt32(infQYXX_GS_ByYYZZZCH.ID))))
                                daQYXX.InsertTZZXX_GS(stockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(infQYXX_GS_ByYYZZZCH.ID));
                    }
                }
                else if (infQYXX_GS_ByQYMC != null)
                {
                    // Update path for a row matched only by name; it is fetched again, and its own
                    // ID then keys the shareholder checks.
                    infQYXX_GS_ByYYZZZCH = daQYXX.GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);
                    infQYXX_GS_ByYYZZZCH.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    infQYXX_GS_ByYYZZZCH.QYMC_GS = nmm_CorpInfo.corpName;
                    infQYXX_GS_ByYYZZZCH.FDDBR_GS = nmm_CorpInfo.operManName;
                    infQYXX_GS_ByYYZZZCH.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    infQYXX_GS_ByYYZZZCH.ZCDZ_GS = nmm_CorpInfo.addr;
                    infQYXX_GS_ByYYZZZCH.JYFW_GS = nmm_strFarScope;
                    infQYXX_GS_ByYYZZZCH.HYBM_GS = nmm_CorpInfo.belongTrade;
                    infQYXX_GS_ByYYZZZCH.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try { infQYXX_GS_ByYYZZZCH.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXX_GS_ByYYZZZCH.ZCZB_GS = Convert.ToDecimal("0"); }
                    infQYXX_GS_ByYYZZZCH.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try { infQYXX_GS_ByYYZZZCH.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXX_GS_ByYYZZZCH.CLRQ_GS = DateTime.MinValue; }
                    try { infQYXX_GS_ByYYZZZCH.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXX_GS_ByYYZZZCH.YYZZFZRQ_GS = DateTime.MinValue; }
                    try { infQYXX_GS_ByYYZZZCH.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXX_GS_ByYYZZZCH.YYQXZZRQ_GS = DateTime.MinValue; }
                    infQYXX_GS_ByYYZZZCH.MSG_STATUS = "NEW";
                    infQYXX_GS_ByYYZZZCH.MSG_OP = 2;
                    if (nmm_CorpInfo.writeoffDate != "")
                        infQYXX_GS_ByYYZZZCH.QY_STATUS = "注销";
                    try { infQYXX_GS_ByYYZZZCH.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000f); }
                    catch { infQYXX_GS_ByYYZZZCH.SSZB = Convert.ToDecimal("0"); }
                    // In this branch the headcount conversion has no fallback, so a bad value
                    // jumps to the catch below and skips the update and the shareholder rows.
                    infQYXX_GS_ByYYZZZCH.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    infQYXX_GS_ByYYZZZCH.GJBM = nmm_CorpInfo.country;
                    daQYXX.UpdateQYXX_GS(infQYXX_GS_ByYYZZZCH);
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        foreach (Web.QueryInterface.StockInfo stockInfo in nmm_CorpInfo.stockInfo)
                            if (!(daQYXX.TZRIsExists(stockInfo.stockName, Convert.ToInt32(infQYXX_GS_ByYYZZZCH.ID))))
                                daQYXX.InsertTZZXX_GS(stockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(infQYXX_GS_ByYYZZZCH.ID));
                    }
                }
            }
            catch (Exception ee)
            {
                // Only the message is logged, with no stack trace, and the exception does not
                // reach GetQYXXFromWebserviceByRegNoORCropName, which still returns true.
                Web.Controls.Common.WriteLog(ee.Message);
            }
        }
        /// <summary>
        /// Performs the same three-way upsert into the QYXQ_ZJ table as the first half of
        /// InsertQYXX_GS_ip26, without the address prefix stripping and without the currency code
        /// lookup. Errors are logged and swallowed.
        /// </summary>
        private void InsertQYXQ_ZJ(Web.QueryInterface.CorpInfo nmm_CorpInfo)
        {
            try
            {
                string nmm_strFarScope = nmm_CorpInfo.fareScope;
                if (nmm_strFarScope == "")
                    nmm_strFarScope = "许可经营项目：" + (nmm_CorpInfo.ABuItem == null || nmm_CorpInfo.ABuItem == "" ? "无" : nmm_CorpInfo.ABuItem)
                        + "；一般经营项目：" + (nmm_CorpInfo.CBuItem == null || nmm_CorpInfo.CBuItem == "" ? "无" : nmm_CorpInfo.CBuItem);
                Com.Nornelia.SQLHelperDAL.QYXQ_ZJ dalQYXQ_ZJ = new Com.Nornelia.SQLHelperDAL.QYXQ_ZJ();
                Com.Nornelia.Model.QYXQ_ZJInfo infQYXQ_ZJ_YYZZZCH = dalQYXQ_ZJ.GetQYXQ_ZJInfoByYYZZZCH_ZJ(nmm_CorpInfo.regNo);
                Com.Nornelia.Model.QYXQ_ZJInfo infQYXQ_ZJ_QYMC = dalQYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);

                // Inserts only when neither the registration number nor the company name matches
                // an existing row; otherwise it updates the regNo match first, and then the name
                // match.
                if (infQYXQ_ZJ_YYZZZCH == null && infQYXQ_ZJ_QYMC == null)//判断在企业信息（公安）表中是否已经存在该条数据
                {
                    infQYXQ_ZJ_YYZZZCH = new Com.Nornelia.Model.QYXQ_ZJInfo();
                    infQYXQ_ZJ_YYZZZCH.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    infQYXQ_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXQ_ZJ_YYZZZCH.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    infQYXQ_ZJ_YYZZZCH.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    infQYXQ_ZJ_YYZZZCH.JYFW_ZJ = nmm_strFarScope;
                    infQYXQ_ZJ_YYZZZCH.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    infQYXQ_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal("0"); }
                    infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;//注册资本币种
                    try { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = DateTime.MinValue; }
                    infQYXQ_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXQ_ZJ_YYZZZCH.MSG_OP = 1;
                    infQYXQ_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    int Nmm_Result_InsertYYZZZCH = dalQYXQ_ZJ.InsertQYXQ_ZJ(infQYXQ_ZJ_YYZZZCH);
                }
                else if (infQYXQ_ZJ_YYZZZCH != null)
                {
                    infQYXQ_ZJ_YYZZZCH.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    infQYXQ_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXQ_ZJ_YYZZZCH.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    infQYXQ_ZJ_YYZZZCH.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    infQYXQ_ZJ_YYZZZCH.JYFW_ZJ = nmm_strFarScope;
                    infQYXQ_ZJ_YYZZZCH.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    infQYXQ_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal("0"); }
                    infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = DateTime.MinValue; }
                    infQYXQ_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXQ_ZJ_YYZZZCH.MSG_OP = 2;
                    infQYXQ_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    dalQYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(infQYXQ_ZJ_YYZZZCH);
                }
                else if (infQYXQ_ZJ_QYMC != null)
                {
                    infQYXQ_ZJ_YYZZZCH = dalQYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);
                    infQYXQ_ZJ_YYZZZCH.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    infQYXQ_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXQ_ZJ_YYZZZCH.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    infQYXQ_ZJ_YYZZZCH.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    infQYXQ_ZJ_YYZZZCH.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    infQYXQ_ZJ_YYZZZCH.JYFW_ZJ = nmm_strFarScope;
                    infQYXQ_ZJ_YYZZZCH.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    infQYXQ_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000f); }
                    catch { infQYXQ_ZJ_YYZZZCH.ZCZJ_ZJ = Convert.ToDecimal("0"); }
                    infQYXQ_ZJ_YYZZZCH.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate); }
                    catch { infQYXQ_ZJ_YYZZZCH.CLRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYZZFZRQ_ZJ = DateTime.MinValue; }
                    try { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd); }
                    catch { infQYXQ_ZJ_YYZZZCH.YYQXZZRQ_ZJ = DateTime.MinValue; }
                    infQYXQ_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXQ_ZJ_YYZZZCH.MSG_OP = 2;
                    infQYXQ_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    dalQYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(infQYXQ_ZJ_YYZZZCH);
                }
            }
            catch (Exception ee)
            {
                Web.Controls.Common.WriteLog(ee.Message);
            }
        }
        /// <summary>
        /// Keeps one enterprise row for the company in the QYXX_ZJ table and links it to the
        /// QYXX_GS row through GS_ID. It inserts a new row unless both the regNo lookup and the
        /// name lookup find one. When both do, it refreshes the name, the type and the "正常" status
        /// on the regNo match. Errors are logged and swallowed.
        /// </summary>
        public void InsertQYXX_ZJ(Web.QueryInterface.CorpInfo nmm_CorpInfo)
        {
            try
            {
                int nmm_gsId = 0;
                // GS_ID is taken from the QYXX_GS row found by name and stays 0 when none exists.
                Com.Nornelia.Model.QYXX_GSInfo infGS = new Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);
                if (infGS != null)
                    nmm_gsId = Convert.ToInt32(infGS.ID);
                Com.Nornelia.SQLHelperDAL.QYXX_ZJ dalQYXX_ZJ = new Com.Nornelia.SQLHelperDAL.QYXX_ZJ();
                Com.Nornelia.Model.QYXX_ZJInfo infQYXX_ZJ_YYZZZCH = dalQYXX_ZJ.GetQYXX_ZJInfoByYYZZZCH(nmm_CorpInfo.regNo);
                Com.Nornelia.Model.QYXX_ZJInfo infQYXX_ZJ_QYMC = dalQYXX_ZJ.GetQYXX_ZJInfoByQYMC(nmm_CorpInfo.corpName);

                // This test uses OR, so a new row is inserted whenever either lookup comes back
                // empty, even if the other one found a row.
                if (infQYXX_ZJ_YYZZZCH == null || infQYXX_ZJ_QYMC == null)//判断在企业信息表中是否已经存在该条数据
                {
                    // Fields the remote record does not supply are set to empty strings, MSG_ID to
                    // 0 and FMRQ_ZJ to DateTime.MinValue.
                    infQYXX_ZJ_YYZZZCH = new Com.Nornelia.Model.QYXX_ZJInfo();
                    infQYXX_ZJ_YYZZZCH.MSG_ID = 0;
                    infQYXX_ZJ_YYZZZCH.ZZJGDM_ZJ = "";
                    infQYXX_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXX_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    infQYXX_ZJ_YYZZZCH.FMRQ_ZJ = DateTime.MinValue;
                    infQYXX_ZJ_YYZZZCH.DH_ZJ = "";
                    infQYXX_ZJ_YYZZZCH.YZBM_ZJ = "";
                    infQYXX_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXX_ZJ_YYZZZCH.MSG_OP = 1;
                    infQYXX_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    infQYXX_ZJ_YYZZZCH.QY_STATUS = "正常";
                    infQYXX_ZJ_YYZZZCH.YYZZZCH = nmm_CorpInfo.regNo;
                    infQYXX_ZJ_YYZZZCH.GS_ID = nmm_gsId;
                    infQYXX_ZJ_YYZZZCH.JGLXBM_ZJ = "";
                    infQYXX_ZJ_YYZZZCH.PZJGMC_ZJ = "";
                    infQYXX_ZJ_YYZZZCH.PZJGDM_ZJ = "";
                    dalQYXX_ZJ.InsertQYXX_ZJ(infQYXX_ZJ_YYZZZCH);
                }
                else if (infQYXX_ZJ_YYZZZCH != null)//判断在企业信息表中是否已经存在该条数据
                {
                    // Only the name, the type code, the status and the message fields are
                    // refreshed; GS_ID and the other columns are left as stored.
                    infQYXX_ZJ_YYZZZCH.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXX_ZJ_YYZZZCH.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    infQYXX_ZJ_YYZZZCH.QY_STATUS = "正常";
                    infQYXX_ZJ_YYZZZCH.MSG_STATUS = "NEW";
                    infQYXX_ZJ_YYZZZCH.MSG_OP = 2;
                    infQYXX_ZJ_YYZZZCH.MSG_DATE = System.DateTime.Now;
                    dalQYXX_ZJ.UpdateQYXX_ZJByMSG_ID(infQYXX_ZJ_YYZZZCH);
                }
                else if (infQYXX_ZJ_QYMC != null)
                {
                    // This branch updates the row found by company name, setting the same fields
                    // as the branch above.
                    infQYXX_ZJ_QYMC.QYMC_ZJ = nmm_CorpInfo.corpName;
                    infQYXX_ZJ_QYMC.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    infQYXX_ZJ_QYMC.QY_STATUS = "正常";
                    infQYXX_ZJ_QYMC.MSG_STATUS = "NEW";
                    infQYXX_ZJ_QYMC.MSG_OP = 2;
                    infQYXX_ZJ_QYMC.MSG_DATE = System.DateTime.Now;
                    dalQYXX_ZJ.UpdateQYXX_ZJByMSG_ID(infQYXX_ZJ_QYMC);
                }
            }
            catch (Exception ee)
            {
                Web.Controls.Common.WriteLog(ee.Message);
            }
        }
        /// <summary>
        /// Saves one audit record keyed by registration number. It updates the record (MSG_OP 2)
        /// when GetGAAuditData returns any row for that number and inserts it (MSG_OP 1) otherwise.
        /// It returns an empty string on success, a validation message for bad input, or the
        /// exception message.
        /// </summary>
        public string InsertKZ(GAAuditInfo gaAuditInfo)
        {
            int Counter = 0;
            // The field is reset on every call, so a message from an earlier call does not leak
            // into this result.
            msg = string.Empty;
            try
            {
                if (gaAuditInfo != null)
                {
                    // A whitespace-only number is rejected. A null regNo throws here instead, and
                    // that exception's message becomes the result in the catch below.
                    if (gaAuditInfo.regNo.Trim().Length == 0)
                    {
                        msg = "保存失败！请您输入营业执照注册号";
                        return msg;
                    }
                    Com.Nornelia.SQLHelperDAL.GAAuditData daGAAuditDataInfo = new Com.Nornelia.SQLHelperDAL.GAAuditData();
                    // Runs the lookup before the model is built; only its row count is used, to
                    // choose between update and insert.
                    DataSet dsGAAuditData = daGAAuditDataInfo.GetGAAuditData(gaAuditInfo.regNo);
                    Com.Nornelia.Model.GAAuditDataInfo infGAAuditData = new Com.Nornelia.Model.GAAuditDataInfo();
                    infGAAuditData.regNo = gaAuditInfo.regNo;
                    infGAAuditData.operName = gaAuditInfo.operName;
                    // A time whose text form is "0001-1-1 0:00:00" is stored as 1888-01-01
                    // instead. DateTime.Parse then reads the text back, so the round-trip depends
                    // on the current culture's date format.
                    infGAAuditData.handleStartTime = DateTime.Parse(gaAuditInfo.handleStartTime.ToString().Replace("0001-1-1 0:00:00", "1888-01-01 00:00:00"));
                    infGAAuditData.handleEndTime = DateTime.Parse(gaAuditInfo.handleEndTime.ToString().Replace("0001-1-1 0:00:00", "1888-01-01 00:00:00"));
                    infGAAuditData.corpName = gaAuditInfo.corpName;
                    infGAAuditData.auditResult = gaAuditInfo.auditResult;
                    infGAAuditData.MSG_STATUS = "NEW";
                    // Any existing row for this number means update; there is no separate check
                    // for duplicates.
                    if (dsGAAuditData.Tables[0].Rows.Count > 0)
                    {
                        infGAAuditData.MSG_OP = 2;
                        daGAAuditDataInfo.UpdateGAAuditData(infGAAuditData);
                    }
                    else
                    {
                        infGAAuditData.MSG_OP = 1;
                        daGAAuditDataInfo.InsertGAAuditData(infGAAuditData);
                    }
                }
                else
                    msg = "参数有误！";
            }
            catch (Exception ee)
            {
                Web.Controls.Common.WriteLog(ee.Message);
                // Appending the exception text makes the returned message non-empty, so
                // UpdateGAAuditData reports 0.
                msg += ee.Message;
            }
            // An empty string means success: the save ran without a validation or exception
            // message.
            return msg;
        }
    }
}
