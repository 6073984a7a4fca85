/*
 * Fetches a company's registration record from a SOAP registry service, either by registration
 * number or by name, and copies it into several local tables.
 * GetQYXXFromWebserviceByRegNoORCropName is the path this class drives itself, and it runs its
 * steps in an order the later ones depend on. It checks the ip26 table first, queries the service
 * using the endpoint and credentials held in static fields, and calls InsertQYXX_GS_ip26. It then
 * adds shareholder rows and finally calls InsertQYXX_ZJ. InsertQYXX_GS, InsertQYXX_GS_ip26 and
 * InsertQYXQ_ZJ share one upsert pattern: look the company up by registration number and by name,
 * insert when neither matches, and otherwise update the number match or else the name match,
 * marking each write with MSG_STATUS "NEW" and MSG_OP 1 or 2. Every write method catches and logs
 * its own exceptions, so a failure leaves earlier writes in place and shows only in the log.
 */
using System;
using System.Web;
using System.Web.Services.Protocols;
using System.Configuration;
using System.Linq;

using Com.Nornelia.Model;
using Com.Nornelia.SQLHelperDAL;

using Web.QueryInterface;
using Web.Controls;
using System.Data;
namespace Web
{
    using Common = Web.Controls.Common;
    /// <summary>
    /// The class keeps no per-instance state. Its only fields are the three static readonly
    /// settings, which are read once when the type is first used and shared by every instance.
    /// Changing the config after that has no effect on them while the type stays loaded.
    /// </summary>
    public class GetQYXXFromWebservice
    {

        /// <summary>
        /// This account id is sent with every registry query. It is read from the key "UseId", and
        /// a missing key leaves the field null.
        /// </summary>
        private static readonly string nmm_strUserId = ConfigurationSettings.AppSettings["UseId"];
        /// <summary>
        /// The password goes with the account id on both QueryByRegNo and QueryByName. None of the
        /// WriteLog calls in this class include it.
        /// </summary>
        private static readonly string nmm_strPassword = ConfigurationSettings.AppSettings["Password"];
        /// <summary>
        /// The endpoint for the generated proxy comes from the key Web.QueryInterface.Reference. It
        /// is assigned to each new proxy instance before its first call.
        /// </summary>
        private static readonly string nmm_strUrl = ConfigurationSettings.AppSettings["Web.QueryInterface.Reference"];
        /// <summary>
        /// There is nothing to initialise. Any instance behaves the same, so callers can create one
        /// per use.
        /// </summary>
        public GetQYXXFromWebservice()
        {

        }


        /// <summary>
        /// 查询企业信息,并插入数据库,Flag为1，根据营业执照号查询，否则根据企业名称查询
        /// </summary>
        /// <param name="nmm_strCropKey"></param>
        /// <returns></returns>
        public bool GetQYXXFromWebserviceByRegNoORCropName(string nmm_strCropKey, int Flag)
        {
            // Called with Flag 1, nmm_strCropKey is treated as a business-registration number; any
            // other Flag treats it as a company name. Returns true once the registry has answered
            // with a record, and false when it returns nothing or the remote call throws. The
            // proxy is created per call and disposed in the finally block, so it is released on
            // every path.
            QueryInterfaceService nmm_gsService = new QueryInterfaceService();
            // The URL is set before any query, so both the registration-number lookup and the name
            // lookup go to the configured endpoint rather than the default the proxy was generated
            // with.
            nmm_gsService.Url = nmm_strUrl;
            // This try covers every remote call and database write that follows. Any exception
            // that gets past the nested empty catches, or past the helpers' own catches, ends in
            // the single catch at the bottom.
            try
            {
                // Holds the registry's answer. It stays null until one of the two queries returns,
                // and a null value afterwards means the query returned null.
                CorpInfo nmm_CorpInfo = null;
                // Holds the local ip26 record found before the remote call. It is null if no row
                // was found or if the lookup threw; in both cases the later code takes the insert
                // branch.
                QYXX_GSInfo nmm_QYXX_GSInfo = null;
                // Only the exact value 1 selects the registration-number path. 0, 2 or any other
                // number searches by company name instead.
                if (Flag == 1)
                {
                    // The local lookup sits in its own empty catch. If it fails, nmm_QYXX_GSInfo
                    // stays null, so the code falls into the "no local record" branch instead of
                    // aborting before the remote query.
                    Common.WriteLog("Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByID(" + nmm_strCropKey + ")");
                    try
                    {
                        // The key is passed as is, so it must already be in the form the ip26
                        // table stores registration numbers in. A number formatted differently
                        // finds nothing, and the code then treats the company as new.
                        nmm_QYXX_GSInfo = new QYXX_GS_ip26().GetQYXX_GSInfoByID(nmm_strCropKey);
                    }
                    catch
                    {

                    }
                    // A start line and an end line are logged around each call. When a run stalls,
                    // the last logged line shows which lookup or query was in progress.
                    Common.WriteLog("Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByID(" + nmm_strCropKey + ") end");
                    Common.WriteLog("nmm_gsService.QueryByRegNo(" + nmm_strCropKey + ")");
                    // Unlike the local lookup, the remote call is not guarded. A SOAP or network
                    // exception goes straight to the outer catch, is logged with its stack trace,
                    // and the method returns false.
                    nmm_CorpInfo = nmm_gsService.QueryByRegNo(Convert.ToString(nmm_strCropKey), nmm_strUserId, nmm_strPassword);
                    // This line is logged only when QueryByRegNo returns without throwing. If it
                    // is missing from the log, the remote call failed, and the outer catch writes
                    // the details.
                    Common.WriteLog("nmm_gsService.QueryByRegNo(" + nmm_strCropKey + ") end");
                }
                else
                {
                    // The name path follows the same local-then-remote sequence as above, keyed on
                    // the company name.
                    Common.WriteLog("Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByQYMC(" + nmm_strCropKey + ")");
                    try
                    {
                        // Convert.ToString on a string returns it unchanged, so the name is
                        // matched exactly as given. A spelling that differs from the stored name
                        // yields no local record.
                        nmm_QYXX_GSInfo = new QYXX_GS_ip26().GetQYXX_GSInfoByQYMC(Convert.ToString(nmm_strCropKey));
                    }
                    catch
                    {

                    }
                    Common.WriteLog("Com.Nornelia.SQLHelperDAL.QYXX_GS_ip26().GetQYXX_GSInfoByQYMC(" + nmm_strCropKey + ") end");
                    Common.WriteLog("nmm_gsService.QueryByName(" + nmm_strCropKey + ")");
                    // The name query uses the same credentials and error handling as QueryByRegNo.
                    // A null result from either query reaches the same else branch further down.
                    nmm_CorpInfo = nmm_gsService.QueryByName(Convert.ToString(nmm_strCropKey), nmm_strUserId, nmm_strPassword);
                    Common.WriteLog("nmm_gsService.QueryByName(" + nmm_strCropKey + ") end");
                }


                // A null result from the registry is turned into an exception below. That way "no
                // data" and "call failed" both end in the same catch and return false.
                if (nmm_CorpInfo != null)
                {
                    // Only corpName is logged. A null name leaves the text after the prefix empty,
                    // because string concatenation treats null as empty.
                    Common.WriteLog("接口有返回数据" + nmm_CorpInfo.corpName);

                    // Whether the record is new is decided by the local ip26 lookup done before
                    // the remote call, not by the record the registry returns.
                    if (nmm_QYXX_GSInfo == null)
                    {
                        // This block only chooses a log suffix. Nothing is written until the
                        // belongTrade test below.
                        if (nmm_CorpInfo.belongTrade == null)
                        {
                            // A null trade is logged with the fixed literal suffix in place of a
                            // value.
                            Common.WriteLog("/数据库中没有记录，插入新数据" + "rrrrr");
                        }
                        else
                        {
                            Common.WriteLog("/数据库中没有记录，插入新数据" + nmm_CorpInfo.belongTrade);
                        }


                        // When no local record exists and the registry gives no trade, nothing is
                        // written at all. The method still sleeps and returns true.
                        if (nmm_CorpInfo.belongTrade != null && nmm_CorpInfo.belongTrade != "")
                        {
                            // belongTrade is overwritten with the local trade code before
                            // InsertQYXX_GS_ip26 runs, because that method stores belongTrade as
                            // HYBM. If the two lines are swapped, the raw registry value is saved
                            // instead.
                            nmm_CorpInfo.belongTrade = new QYXX_GS_ip26().GetHyBhByHyId(nmm_CorpInfo.belongTrade);
                            // InsertQYXX_GS_ip26 catches and logs its own exceptions, so a failed
                            // write there does not by itself stop this method. The shareholder
                            // pass and InsertQYXX_ZJ still run afterwards.
                            InsertQYXX_GS_ip26(nmm_CorpInfo);
                            // A null or empty stockInfo array skips both the id lookup and the
                            // InsertTzz calls.
                            if (nmm_CorpInfo.stockInfo != null && nmm_CorpInfo.stockInfo.Length > 0)
                            {
                                // The enterprise id is read back by registration number only after
                                // InsertQYXX_GS_ip26 has written the row. Moving this above the
                                // insert would return no id for a new company.
                                int nmm_QyId = new QYXX_GS_ip26().GetQyQyIdByQyYyzzzch(nmm_CorpInfo.regNo);
                                // No existence check runs before InsertTzz, so each element of
                                // stockInfo leads to one call, repeated names included. These rows
                                // are written in addition to the ones InsertQYXX_GS_ip26 adds
                                // through InsertTZZXX_GS.
                                foreach (StockInfo nmm_SInfo in nmm_CorpInfo.stockInfo)
                                {
                                    // A new QYXX_GS_ip26 object is created for every shareholder.
                                    // Nothing is carried between these calls except nmm_QyId.
                                    new QYXX_GS_ip26().InsertTzz(nmm_QyId, nmm_SInfo.stockName);
                                }
                            }
                            // InsertQYXX_ZJ looks up the ip26 record by company name to fill
                            // GS_ID, so it has to run after InsertQYXX_GS_ip26.
                            InsertQYXX_ZJ(nmm_CorpInfo);
                        }
                    }
                    else
                    {
                        // This branch is chosen because ip26 already had a row before the query.
                        // InsertQYXX_GS_ip26 still decides on its own whether to insert or update.
                        Common.WriteLog("数据库中有记录，更新数据");

                        // Same trade-code rewrite and shareholder pass as the insert branch. Here,
                        // however, InsertQYXX_ZJ runs even when belongTrade is empty.
                        if (nmm_CorpInfo.belongTrade != null && nmm_CorpInfo.belongTrade != "")
                        {
                            // The translation overwrites the field on the CorpInfo object itself.
                            // Nothing later in this method reads the registry's original trade
                            // value.
                            nmm_CorpInfo.belongTrade = new QYXX_GS_ip26().GetHyBhByHyId(nmm_CorpInfo.belongTrade);
                            InsertQYXX_GS_ip26(nmm_CorpInfo);
                            if (nmm_CorpInfo.stockInfo != null && nmm_CorpInfo.stockInfo.Length > 0)
                            {
                                // The id is read after InsertQYXX_GS_ip26 has run, keyed on the
                                // registration number the registry returned.
                                int nmm_QyId = new QYXX_GS_ip26().GetQyQyIdByQyYyzzzch(nmm_CorpInfo.regNo);
                                foreach (StockInfo nmm_SInfo in nmm_CorpInfo.stockInfo)
                                {
                                    // This is the same per-shareholder InsertTzz call as in the
                                    // insert branch, again with no existence check first.
                                    new QYXX_GS_ip26().InsertTzz(nmm_QyId, nmm_SInfo.stockName);
                                }
                            }
                        }
                        // InsertQYXX_ZJ catches its own exceptions, so nothing it does can turn
                        // this call's result into false.
                        InsertQYXX_ZJ(nmm_CorpInfo);

                    }

                    // Every successful registry response blocks the calling thread for 7000 ms
                    // before returning. Callers that loop over many companies pay this delay each
                    // time.
                    System.Threading.Thread.Sleep(7000);


                }
                else
                {
                    // Only a null response reaches this line. An exception thrown inside the if
                    // branch above goes straight to the catch and skips this log line.
                    Common.WriteLog("接口没有返回数据");
                    // The message is empty; only the log line above records why the call failed.
                    throw new Exception("");
                }

                // True means the registry answered. It does not report whether any row was
                // actually inserted or updated, because the helpers hide their own failures.
                return true;
            }
            catch (Exception err)
            {
                // Every failure ends here. Writes already made by the insert helpers are not
                // undone.
                Common.WriteLog(err.Message + err.StackTrace);
                // Callers get false both when the registry returned nothing and when an exception
                // was thrown. Only the log tells the two apart: a null response leaves the
                // 接口没有返回数据 line right before the empty-message entry.
                return false;
            }
            finally
            {
                nmm_gsService.Dispose();
            }
        }

        /// <summary>
        /// 插入工商数据库
        /// </summary>
        /// <param name="nmm_CorpInfo"></param>
        public void InsertQYXX_GS(CorpInfo nmm_CorpInfo)
        {
            // Upserts the company into two stores in turn: first the intermediary QYXQ_ZJ table,
            // then the QYXX_GS table with its shareholder rows. Both stages sit in one try whose
            // catch logs only the message, so an exception in the second stage leaves the first
            // stage's write in place. The caller must pass belongTrade in the form HYBM should
            // hold, because this method stores it unchanged.
            try
            {
                // When fareScope is not empty, it is stored as the business scope in both tables
                // exactly as received.
                String strJYFW = nmm_CorpInfo.fareScope;
                // Only an empty string triggers the composed scope; a null fareScope is stored as
                // null. Example: ABuItem empty and CBuItem "零售" give "许可经营项目：无；一般经营项目：零售".
                if (strJYFW == "")
                {
                    strJYFW = "许可经营项目：" + (nmm_CorpInfo.ABuItem != null && nmm_CorpInfo.ABuItem != "" ? nmm_CorpInfo.ABuItem : "无") + "；一般经营项目：" + (nmm_CorpInfo.CBuItem != null && nmm_CorpInfo.CBuItem != "" ? nmm_CorpInfo.CBuItem : "无");
                }
                // One QYXQ_ZJ data-access object serves both lookups and the final insert or
                // update.
                QYXQ_ZJ nmm_QYXQ_ZJ = new QYXQ_ZJ();
                // Matching tries the registration number first and the company name second. A
                // registration-number hit wins whenever both match.
                QYXQ_ZJInfo nmm_QYXQ_ZJ_Yyzzzch = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByYYZZZCH_ZJ(nmm_CorpInfo.regNo);//营业执照证号
                // The name lookup always runs, even when the registration number already matched.
                // Its result only matters when that first lookup found nothing.
                QYXQ_ZJInfo nmm_QYXQ_ZJ_Qymc = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);//企业名称
                // Insert only when neither key matches. In that case MSG_OP is 1; the update
                // branches set it to 2.
                if (nmm_QYXQ_ZJ_Yyzzzch == null && nmm_QYXQ_ZJ_Qymc == null)
                {
                    // In the insert branch every mapped field comes from the registry. regNo and
                    // corpName are stored as the two match keys, so a later run can find this row
                    // again by either one.
                    nmm_QYXQ_ZJ_Yyzzzch = new QYXQ_ZJInfo();
                    nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                    // belongTrade is stored as given. This method does not translate it through
                    // GetHyBhByHyId the way the entry method does.
                    nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    // econKind is copied as the registry supplies it; no code lookup is done for
                    // it here.
                    nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try
                    {
                        // Capital is divided by one million. For example, 5,000,000 becomes 5. If
                        // Convert.ToDecimal throws (for instance on NaN, infinity or an
                        // out-of-range value), the catch stores 0.
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        // Convert.ToDecimal("0") yields 0. The same fallback is used for every
                        // capital conversion in this class.
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                    }
                    // In this method regCapiType is stored as raw text. Only InsertQYXX_GS_ip26
                    // replaces it with a code from GGBM.
                    nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try
                    {
                        // A date that cannot be converted falls back to DateTime.MinValue, so the
                        // row is still written. The same rule applies to the two term dates below.
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                    }
                    // The MSG_STATUS and MSG_OP pair marks the row as a new change: op 1 means an
                    // insert, op 2 means an update.
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 1;
                    // MSG_DATE records when this run made the change, in the server's local time.
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    int nmm_Id = nmm_QYXQ_ZJ.InsertQYXQ_ZJ(nmm_QYXQ_ZJ_Yyzzzch);
                }
                else if (nmm_QYXQ_ZJ_Yyzzzch != null)
                {
                    // Assigning regNo and corpName here means a record matched by one key takes on
                    // the other key from the registry.
                    nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    // Every descriptive field is replaced from the registry, including fields the
                    // registry sends as null or empty. A stored value is not kept when the new one
                    // is blank.
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                    nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 2;
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    // The fetched record, changed in memory, is passed back whole. MSG_ID is never
                    // assigned in this branch, so the update carries the value that was loaded
                    // with the record.
                    nmm_QYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(nmm_QYXQ_ZJ_Yyzzzch);
                }
                else
                {
                    // Inside this else the registration-number match is null, and the two matches
                    // were not both null. So the name match is non-null, and this test always
                    // passes.
                    if (nmm_QYXQ_ZJ_Qymc != null)
                    {
                        // This fetches the row again by name; it is the same lookup that produced
                        // nmm_QYXQ_ZJ_Qymc. It is reached only when there is no
                        // registration-number match.
                        nmm_QYXQ_ZJ_Yyzzzch = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);
                        // Overwriting YYZZZCH_ZJ gives the registry's registration number to a row
                        // that was found only by name. The next run can then match it by number.
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                        nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                        nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                        nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                        nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                        nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                        nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                        nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                        }
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                        }
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                        }
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                        }
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 2;
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                        // The name-matched row is written back through the same update call as the
                        // number-matched one, with op 2.
                        nmm_QYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(nmm_QYXQ_ZJ_Yyzzzch);
                    }
                }

                // The second stage targets the QYXX_GS table and is matched independently of the
                // intermediary table. The two stages can therefore take different branches for the
                // same company, for example an update above and an insert here.
                QYXX_GS nmm_QYXX_GS = new QYXX_GS();
                QYXX_GSInfo nmm_QYXX_GSInfo_Id = nmm_QYXX_GS.GetQYXX_GSInfoByID(nmm_CorpInfo.regNo);//营业执照号
                QYXX_GSInfo nmm_QYXX_GSInfo_Qymc = nmm_QYXX_GS.GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);//企业名称
                // As in the first stage, a row is inserted only when neither key finds one.
                if (nmm_QYXX_GSInfo_Id == null && nmm_QYXX_GSInfo_Qymc == null)
                {
                    nmm_QYXX_GSInfo_Id = new QYXX_GSInfo();
                    // The new id is the last id plus one. MSG_ID copies it, and the shareholder
                    // rows below are keyed on it, so the id must be set before those inserts.
                    nmm_QYXX_GSInfo_Id.ID = Convert.ToDecimal(nmm_QYXX_GS.GetLastId() + 1);
                    nmm_QYXX_GSInfo_Id.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    nmm_QYXX_GSInfo_Id.QYMC_GS = nmm_CorpInfo.corpName;
                    nmm_QYXX_GSInfo_Id.FDDBR_GS = nmm_CorpInfo.operManName;
                    nmm_QYXX_GSInfo_Id.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXX_GSInfo_Id.ZCDZ_GS = nmm_CorpInfo.addr;
                    nmm_QYXX_GSInfo_Id.JYFW_GS = strJYFW;
                    // HYBM_GS gets the same unchanged belongTrade as HYBM_ZJ above.
                    nmm_QYXX_GSInfo_Id.HYBM_GS = nmm_CorpInfo.belongTrade;
                    nmm_QYXX_GSInfo_Id.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try
                    {
                        // Registered capital is scaled the same way as in the intermediary row, so
                        // both tables hold the same figure. For example, 12,000,000 becomes 12.
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal("0");
                    }
                    nmm_QYXX_GSInfo_Id.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = DateTime.MinValue;
                    }

                    // MSG_ID is set equal to the new ID only on insert. The update branches keep
                    // the MSG_ID already stored on the fetched record.
                    nmm_QYXX_GSInfo_Id.MSG_ID = nmm_QYXX_GSInfo_Id.ID;
                    nmm_QYXX_GSInfo_Id.MSG_STATUS = "NEW";
                    nmm_QYXX_GSInfo_Id.MSG_OP = 1;
                    nmm_QYXX_GSInfo_Id.MSG_DATE = DateTime.Now;
                    // A newly inserted enterprise always starts as 正常. Later updates only ever
                    // switch it to 注销.
                    nmm_QYXX_GSInfo_Id.QY_STATUS = "正常";
                    try
                    {
                        // Paid-in capital is scaled the same way: a factCapi of 2,500,000 becomes
                        // 2.5. A conversion that fails stores 0 instead of aborting.
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal("0");
                    }
                    // This conversion is not guarded. If it throws, the outer catch ends the
                    // method after the intermediary table has already been written and before the
                    // QYXX_GS insert.
                    nmm_QYXX_GSInfo_Id.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    // country is copied unchanged into GJBM.
                    nmm_QYXX_GSInfo_Id.GJBM = nmm_CorpInfo.country;
                    // The main row is inserted before the shareholder loop, which links each
                    // shareholder to the ID chosen above.
                    nmm_QYXX_GS.InsertQYXX_GS(nmm_QYXX_GSInfo_Id);
                    // Shareholders of a new record are inserted without an existence check,
                    // because the record did not exist until just now.
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        StockInfo[] nmm_StockInfoArray = nmm_CorpInfo.stockInfo;
                        foreach (StockInfo nmm_StockInfo in nmm_StockInfoArray)
                        {
                            // Each shareholder row carries both the registration number and the
                            // new ID. Convert.ToInt32 turns the decimal ID into the int this call
                            // takes.
                            nmm_QYXX_GS.InsertTZZXX_GS(nmm_StockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID));
                        }
                    }

                }
                else if (nmm_QYXX_GSInfo_Id != null)
                {
                    // In the update by registration number, the stored row keeps its ID and every
                    // mapped field is overwritten from the registry.
                    nmm_QYXX_GSInfo_Id.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    nmm_QYXX_GSInfo_Id.QYMC_GS = nmm_CorpInfo.corpName;
                    nmm_QYXX_GSInfo_Id.FDDBR_GS = nmm_CorpInfo.operManName;
                    nmm_QYXX_GSInfo_Id.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXX_GSInfo_Id.ZCDZ_GS = nmm_CorpInfo.addr;
                    nmm_QYXX_GSInfo_Id.JYFW_GS = strJYFW;
                    nmm_QYXX_GSInfo_Id.HYBM_GS = nmm_CorpInfo.belongTrade;
                    nmm_QYXX_GSInfo_Id.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal("0");
                    }
                    nmm_QYXX_GSInfo_Id.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = DateTime.MinValue;
                    }

                    nmm_QYXX_GSInfo_Id.MSG_STATUS = "NEW";
                    // MSG_OP is set to 2 here, and MSG_ID is not reassigned in this branch.
                    nmm_QYXX_GSInfo_Id.MSG_OP = 2;
                    // A non-empty writeoffDate marks the company as 注销. A null value also differs
                    // from "" and gives the same result. When the date is empty, the stored status
                    // is left as it was.
                    if (nmm_CorpInfo.writeoffDate != "")
                    {
                        nmm_QYXX_GSInfo_Id.QY_STATUS = "注销";
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal("0");
                    }
                    // As in the insert branch, this conversion has no catch. A value it cannot
                    // convert skips UpdateQYXX_GS and the shareholder pass, while the intermediary
                    // write above remains.
                    nmm_QYXX_GSInfo_Id.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    nmm_QYXX_GSInfo_Id.GJBM = nmm_CorpInfo.country;
                    // The row is written back before the shareholder check. TZRIsExists below
                    // tests against the row's ID, which this update does not change.
                    nmm_QYXX_GS.UpdateQYXX_GS(nmm_QYXX_GSInfo_Id);
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        StockInfo[] nmm_StockInfoArray = nmm_CorpInfo.stockInfo;
                        foreach (StockInfo nmm_StockInfo in nmm_StockInfoArray)
                        {
                            // For an existing record, shareholders are inserted only if their name
                            // is not already linked to this enterprise id. Running the import
                            // again therefore adds no duplicates.
                            if (!nmm_QYXX_GS.TZRIsExists(nmm_StockInfo.stockName, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID)))
                            {
                                nmm_QYXX_GS.InsertTZZXX_GS(nmm_StockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID));
                            }
                        }
                    }

                }
                else if (nmm_QYXX_GSInfo_Qymc != null)
                {
                    // This is the name-matched record, fetched again. Its id is reused for the
                    // shareholder checks below.
                    nmm_QYXX_GSInfo_Id = nmm_QYXX_GS.GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);
                    // From here on this branch repeats the number-matched update field by field,
                    // including the status rule and the unguarded head-count conversion.
                    nmm_QYXX_GSInfo_Id.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    nmm_QYXX_GSInfo_Id.QYMC_GS = nmm_CorpInfo.corpName;
                    nmm_QYXX_GSInfo_Id.FDDBR_GS = nmm_CorpInfo.operManName;
                    nmm_QYXX_GSInfo_Id.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXX_GSInfo_Id.ZCDZ_GS = nmm_CorpInfo.addr;
                    nmm_QYXX_GSInfo_Id.JYFW_GS = strJYFW;
                    nmm_QYXX_GSInfo_Id.HYBM_GS = nmm_CorpInfo.belongTrade;
                    nmm_QYXX_GSInfo_Id.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal("0");
                    }
                    nmm_QYXX_GSInfo_Id.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = DateTime.MinValue;
                    }

                    nmm_QYXX_GSInfo_Id.MSG_STATUS = "NEW";
                    nmm_QYXX_GSInfo_Id.MSG_OP = 2;
                    if (nmm_CorpInfo.writeoffDate != "")
                    {
                        nmm_QYXX_GSInfo_Id.QY_STATUS = "注销";
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal("0");
                    }
                    nmm_QYXX_GSInfo_Id.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    nmm_QYXX_GSInfo_Id.GJBM = nmm_CorpInfo.country;
                    // Updates the name-matched row, which by now also carries the registry's
                    // registration number.
                    nmm_QYXX_GS.UpdateQYXX_GS(nmm_QYXX_GSInfo_Id);
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        StockInfo[] nmm_StockInfoArray = nmm_CorpInfo.stockInfo;
                        foreach (StockInfo nmm_StockInfo in nmm_StockInfoArray)
                        {
                            // Shareholders are checked against the ID of the name-matched row, so
                            // a shareholder already linked to it is not added twice.
                            if (!nmm_QYXX_GS.TZRIsExists(nmm_StockInfo.stockName, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID)))
                            {
                                nmm_QYXX_GS.InsertTZZXX_GS(nmm_StockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID));
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Only err.Message is logged, without the stack trace. The log therefore does not
                // show which of the two stages failed.
                Common.WriteLog(err.Message);

            }
        }
        /// <summary>
        /// 插入工商数据库
        /// </summary>
        /// <param name="nmm_CorpInfo"></param>
        public void InsertQYXX_GS_ip26(CorpInfo nmm_CorpInfo)
        {
            // Runs the same two-stage upsert as InsertQYXX_GS, but the second stage writes to the
            // ip26 table through QYXX_GS_ip26. On insert, and on a registration-number update of
            // the intermediary row, the currency text is swapped for a GGBM code. In the insert
            // and number-matched branches the head count falls back to 0. The entry method calls
            // this with belongTrade already translated, and then reads back the row by
            // registration number.
            try
            {
                // The scope is built the same way as in InsertQYXX_GS. If ABuItem and CBuItem are
                // both empty, the result is "许可经营项目：无；一般经营项目：无".
                String strJYFW = nmm_CorpInfo.fareScope;
                if (strJYFW == "")
                {
                    strJYFW = "许可经营项目：" + (nmm_CorpInfo.ABuItem != null && nmm_CorpInfo.ABuItem != "" ? nmm_CorpInfo.ABuItem : "无") + "；一般经营项目：" + (nmm_CorpInfo.CBuItem != null && nmm_CorpInfo.CBuItem != "" ? nmm_CorpInfo.CBuItem : "无");
                }
                // The intermediary-table data-access object is shared by both lookups and the
                // final write.
                QYXQ_ZJ nmm_QYXQ_ZJ = new QYXQ_ZJ();
                QYXQ_ZJInfo nmm_QYXQ_ZJ_Yyzzzch = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByYYZZZCH_ZJ(nmm_CorpInfo.regNo);//营业执照证号

                QYXQ_ZJInfo nmm_QYXQ_ZJ_Qymc = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);//企业名称
                // Strips a leading "昆山市" or "昆山" from the stored address of a registration-number
                // match. The length checks make sure some text remains after the prefix is
                // removed.
                if (nmm_QYXQ_ZJ_Yyzzzch != null && nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ != null)
                {
                    // "昆山市" is tested before "昆山" because the shorter prefix also matches the
                    // longer one and would leave "市" at the front.
                    if (nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ.Length > 3 && nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ.StartsWith("昆山市"))
                    {
                        // For example, "昆山市X" (length 4) becomes "X", while a value of exactly
                        // "昆山市" fails the Length > 3 test and stays whole.
                        nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ.Substring(3);
                    }
                    else if (nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ.Length > 2 && nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ.StartsWith("昆山"))
                    {
                        // A value of exactly "昆山" fails the Length > 2 test and is kept whole.
                        nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ.Substring(2);
                    }
                }
                if (nmm_QYXQ_ZJ_Yyzzzch == null && nmm_QYXQ_ZJ_Qymc == null)
                {
                    // The insert branch is mapped like InsertQYXX_GS's, except that the currency
                    // text is converted below.
                    nmm_QYXQ_ZJ_Yyzzzch = new QYXQ_ZJInfo();
                    nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                    nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    // The registry's currency text is replaced by the code from GGBM (type HBBM)
                    // whose name starts with that text. If no row matches, the original text is
                    // kept; if several match, the first row is used.
                    if (nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ != "")
                    {
                        // Single quotes are doubled because the value goes into a SQL string
                        // literal.
                        string sql = "select BM from GGBM where BMMC like '" + (nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ ?? "").Replace("'", "''") + "%' and BMLX='HBBM'";
                        QYXX_GS tempqyxxGS = new QYXX_GS();
                        // Only the first table of the result is read. With the pattern built
                        // above, a registry text of "美元" searches for names starting with 美元 among
                        // rows whose BMLX is 'HBBM'.
                        DataTable dt = tempqyxxGS.GetDataSetQYXX_GSBySQL(sql).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            // Column 0 is BM, the only column selected. ToString turns a DBNull
                            // into an empty string.
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = dt.Rows[0][0].ToString();
                        }
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 1;
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    int nmm_Id = nmm_QYXQ_ZJ.InsertQYXQ_ZJ(nmm_QYXQ_ZJ_Yyzzzch);
                }
                else if (nmm_QYXQ_ZJ_Yyzzzch != null)
                {
                    // The number-matched update uses the same mapping and currency lookup as the
                    // insert, applied to the fetched row.
                    nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                    nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    // The currency lookup runs only in the insert and registration-number update
                    // branches. The name-matched branch below keeps the raw registry value.
                    if (nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ != "")
                    {
                        string sql = "select BM from GGBM where BMMC like '" + (nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ ?? "").Replace("'", "''") + "%' and BMLX='HBBM'";
                        // The GGBM query runs through a new QYXX_GS data-access object, even
                        // though this stage writes to QYXQ_ZJ.
                        QYXX_GS tempqyxxGS = new QYXX_GS();
                        DataTable dt = tempqyxxGS.GetDataSetQYXX_GSBySQL(sql).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = dt.Rows[0][0].ToString();
                        }
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 2;
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    nmm_QYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(nmm_QYXQ_ZJ_Yyzzzch);
                }
                else
                {
                    if (nmm_QYXQ_ZJ_Qymc != null)
                    {
                        // The row is fetched again by name, then given the registry's registration
                        // number so that later runs match it by number.
                        nmm_QYXQ_ZJ_Yyzzzch = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                        nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                        nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                        nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                        nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                        nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                        nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                        nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                        }
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                        }
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                        }
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                        }
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 2;
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                        nmm_QYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(nmm_QYXQ_ZJ_Yyzzzch);
                    }
                }

                // The second stage writes to the ip26 table. The entry method's earlier lookup and
                // its later id read-back use this same class.
                QYXX_GS_ip26 nmm_QYXX_GS = new QYXX_GS_ip26();
                QYXX_GSInfo nmm_QYXX_GSInfo_Id = nmm_QYXX_GS.GetQYXX_GSInfoByID(nmm_CorpInfo.regNo);//营业执照号
                QYXX_GSInfo nmm_QYXX_GSInfo_Qymc = nmm_QYXX_GS.GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);//企业名称


                // A new ip26 row is inserted only when neither key finds one.
                if (nmm_QYXX_GSInfo_Id == null && nmm_QYXX_GSInfo_Qymc == null)
                {
                    nmm_QYXX_GSInfo_Id = new QYXX_GSInfo();
                    // The id is derived the same way as in InsertQYXX_GS: last id plus one. This
                    // time it is read from the ip26 table.
                    nmm_QYXX_GSInfo_Id.ID = Convert.ToDecimal(nmm_QYXX_GS.GetLastId() + 1);
                    nmm_QYXX_GSInfo_Id.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    nmm_QYXX_GSInfo_Id.QYMC_GS = nmm_CorpInfo.corpName;
                    nmm_QYXX_GSInfo_Id.FDDBR_GS = nmm_CorpInfo.operManName;
                    nmm_QYXX_GSInfo_Id.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXX_GSInfo_Id.ZCDZ_GS = nmm_CorpInfo.addr;
                    nmm_QYXX_GSInfo_Id.JYFW_GS = strJYFW;
                    nmm_QYXX_GSInfo_Id.HYBM_GS = nmm_CorpInfo.belongTrade;
                    nmm_QYXX_GSInfo_Id.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal("0");
                    }
                    // The ip26 row stores the registry's currency text unchanged; only the
                    // intermediary row above gets the GGBM code.
                    nmm_QYXX_GSInfo_Id.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = DateTime.MinValue;
                    }
                    nmm_QYXX_GSInfo_Id.MSG_ID = nmm_QYXX_GSInfo_Id.ID;
                    nmm_QYXX_GSInfo_Id.MSG_STATUS = "NEW";
                    nmm_QYXX_GSInfo_Id.MSG_OP = 1;
                    nmm_QYXX_GSInfo_Id.MSG_DATE = DateTime.Now;
                    nmm_QYXX_GSInfo_Id.QY_STATUS = "正常";
                    try
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal("0");
                    }
                    // In this method a failing head-count conversion stores 0 rather than
                    // aborting. The name-matched branch below has no such guard.
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CYRY = 0;
                    }
                    nmm_QYXX_GSInfo_Id.GJBM = nmm_CorpInfo.country;
                    // The row is inserted before the shareholders, so each shareholder row can use
                    // the new ID.
                    nmm_QYXX_GS.InsertQYXX_GS(nmm_QYXX_GSInfo_Id);
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        StockInfo[] nmm_StockInfoArray = nmm_CorpInfo.stockInfo;
                        foreach (StockInfo nmm_StockInfo in nmm_StockInfoArray)
                        {
                            // Each stockName is inserted without a check, so stockInfo elements
                            // with the same name produce separate rows.
                            nmm_QYXX_GS.InsertTZZXX_GS(nmm_StockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID));
                        }
                    }
                }
                else if (nmm_QYXX_GSInfo_Id != null)
                {
                    // In the number-matched ip26 update, the row keeps its stored ID, and its
                    // status changes only when writeoffDate is not empty.
                    nmm_QYXX_GSInfo_Id.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    nmm_QYXX_GSInfo_Id.QYMC_GS = nmm_CorpInfo.corpName;
                    nmm_QYXX_GSInfo_Id.FDDBR_GS = nmm_CorpInfo.operManName;
                    nmm_QYXX_GSInfo_Id.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXX_GSInfo_Id.ZCDZ_GS = nmm_CorpInfo.addr;
                    nmm_QYXX_GSInfo_Id.JYFW_GS = strJYFW;
                    nmm_QYXX_GSInfo_Id.HYBM_GS = nmm_CorpInfo.belongTrade;
                    nmm_QYXX_GSInfo_Id.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal("0");
                    }
                    nmm_QYXX_GSInfo_Id.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = DateTime.MinValue;
                    }
                    nmm_QYXX_GSInfo_Id.MSG_STATUS = "NEW";
                    nmm_QYXX_GSInfo_Id.MSG_OP = 2;
                    if (nmm_CorpInfo.writeoffDate != "")
                    {
                        nmm_QYXX_GSInfo_Id.QY_STATUS = "注销";
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal("0");
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CYRY = 0;
                    }
                    nmm_QYXX_GSInfo_Id.GJBM = nmm_CorpInfo.country;
                    // The row is written back before the shareholder pass, which relies on its
                    // unchanged ID.
                    nmm_QYXX_GS.UpdateQYXX_GS(nmm_QYXX_GSInfo_Id);
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        StockInfo[] nmm_StockInfoArray = nmm_CorpInfo.stockInfo;
                        foreach (StockInfo nmm_StockInfo in nmm_StockInfoArray)
                        {
                            if (!nmm_QYXX_GS.TZRIsExists(nmm_StockInfo.stockName, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID)))
                            {
                                nmm_QYXX_GS.InsertTZZXX_GS(nmm_StockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID));
                            }
                        }
                    }

                }
                else if (nmm_QYXX_GSInfo_Qymc != null)
                {
                    // The name-matched ip26 row is fetched again; the registry's registration
                    // number replaces the stored one below.
                    nmm_QYXX_GSInfo_Id = nmm_QYXX_GS.GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);
                    nmm_QYXX_GSInfo_Id.YYZZZCH_GS = nmm_CorpInfo.regNo;
                    nmm_QYXX_GSInfo_Id.QYMC_GS = nmm_CorpInfo.corpName;
                    nmm_QYXX_GSInfo_Id.FDDBR_GS = nmm_CorpInfo.operManName;
                    nmm_QYXX_GSInfo_Id.FDDBRSFZJH_GS = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXX_GSInfo_Id.ZCDZ_GS = nmm_CorpInfo.addr;
                    nmm_QYXX_GSInfo_Id.JYFW_GS = strJYFW;
                    nmm_QYXX_GSInfo_Id.HYBM_GS = nmm_CorpInfo.belongTrade;
                    nmm_QYXX_GSInfo_Id.QYLXBM_GS = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.ZCZB_GS = Convert.ToDecimal("0");
                    }
                    nmm_QYXX_GSInfo_Id.ZCZBBZBM_GS = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.CLRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYZZFZRQ_GS = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.YYQXZZRQ_GS = DateTime.MinValue;
                    }

                    nmm_QYXX_GSInfo_Id.MSG_STATUS = "NEW";
                    nmm_QYXX_GSInfo_Id.MSG_OP = 2;
                    if (nmm_CorpInfo.writeoffDate != "")
                    {
                        nmm_QYXX_GSInfo_Id.QY_STATUS = "注销";
                    }
                    try
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal(nmm_CorpInfo.factCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXX_GSInfo_Id.SSZB = Convert.ToDecimal("0");
                    }
                    // This conversion is not guarded. An exception here skips the update and the
                    // shareholder pass for a name-matched record.
                    nmm_QYXX_GSInfo_Id.CYRY = Convert.ToDecimal(nmm_CorpInfo.pracPersonNum);
                    nmm_QYXX_GSInfo_Id.GJBM = nmm_CorpInfo.country;
                    // Updates the name-matched ip26 row, followed by the same existence-checked
                    // shareholder pass.
                    nmm_QYXX_GS.UpdateQYXX_GS(nmm_QYXX_GSInfo_Id);
                    if (nmm_CorpInfo.stockInfo != null)
                    {
                        StockInfo[] nmm_StockInfoArray = nmm_CorpInfo.stockInfo;
                        foreach (StockInfo nmm_StockInfo in nmm_StockInfoArray)
                        {
                            if (!nmm_QYXX_GS.TZRIsExists(nmm_StockInfo.stockName, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID)))
                            {
                                nmm_QYXX_GS.InsertTZZXX_GS(nmm_StockInfo.stockName, nmm_CorpInfo.regNo, Convert.ToInt32(nmm_QYXX_GSInfo_Id.ID));
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Only the message reaches the log. A failure in either stage is reported by this
                // one line, and the entry method still carries on with its shareholder pass.
                Common.WriteLog(err.Message);
            }
        }
        /// <summary>
        /// 插入中介库
        /// </summary>
        /// <param name="nmm_CorpInfo"></param>
        public void InsertQYXQ_ZJ(CorpInfo nmm_CorpInfo)
        {
            // Runs only the intermediary-table upsert from InsertQYXX_GS, with the same mapping.
            // There is no address trimming, no currency-code lookup and no main-table write. The
            // branch choice is also the same: insert when neither key matches, update the number
            // match, otherwise update the name match.
            try
            {
                String strJYFW = nmm_CorpInfo.fareScope;
                // An empty fareScope is rebuilt from the two item fields. With ABuItem "A" and
                // CBuItem empty, the result is "许可经营项目：A；一般经营项目：无".
                if (strJYFW == "")
                {
                    strJYFW = "许可经营项目：" + (nmm_CorpInfo.ABuItem != null && nmm_CorpInfo.ABuItem != "" ? nmm_CorpInfo.ABuItem : "无") + "；一般经营项目：" + (nmm_CorpInfo.CBuItem != null && nmm_CorpInfo.CBuItem != "" ? nmm_CorpInfo.CBuItem : "无");
                }
                QYXQ_ZJ nmm_QYXQ_ZJ = new QYXQ_ZJ();
                QYXQ_ZJInfo nmm_QYXQ_ZJ_Yyzzzch = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByYYZZZCH_ZJ(nmm_CorpInfo.regNo);//营业执照证号
                QYXQ_ZJInfo nmm_QYXQ_ZJ_Qymc = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);//企业名称
                if (nmm_QYXQ_ZJ_Yyzzzch == null && nmm_QYXQ_ZJ_Qymc == null)
                {
                    nmm_QYXQ_ZJ_Yyzzzch = new QYXQ_ZJInfo();
                    nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                    nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try
                    {
                        // Capital is scaled the same way as in the other methods: a regCapi of
                        // 300,000 becomes 0.3.
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                    }
                    // The currency text is stored raw here, as in InsertQYXX_GS.
                    nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 1;
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    int nmm_Id = nmm_QYXQ_ZJ.InsertQYXQ_ZJ(nmm_QYXQ_ZJ_Yyzzzch);
                }
                else if (nmm_QYXQ_ZJ_Yyzzzch != null)
                {
                    // The number-matched row is overwritten from the registry, both keys included.
                    nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                    nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                    nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                    nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                    nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                    nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                    nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                    }
                    try
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                    }
                    catch
                    {
                        nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                    }
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 2;
                    nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    nmm_QYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(nmm_QYXQ_ZJ_Yyzzzch);
                }
                else
                {
                    // This test is always true when reached: the number match is null here, and
                    // the two matches were not both null.
                    if (nmm_QYXQ_ZJ_Qymc != null)
                    {
                        nmm_QYXQ_ZJ_Yyzzzch = nmm_QYXQ_ZJ.GetQYXQ_ZJInfoByQYMC_ZJ(nmm_CorpInfo.corpName);
                        nmm_QYXQ_ZJ_Yyzzzch.YYZZZCH_ZJ = nmm_CorpInfo.regNo;
                        nmm_QYXQ_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                        nmm_QYXQ_ZJ_Yyzzzch.FDDBR_ZJ = nmm_CorpInfo.operManName;
                        nmm_QYXQ_ZJ_Yyzzzch.FDDBRSFZJH_ZJ = nmm_CorpInfo.operManIdentNo;
                        nmm_QYXQ_ZJ_Yyzzzch.ZCDZ_ZJ = nmm_CorpInfo.addr;
                        nmm_QYXQ_ZJ_Yyzzzch.JYFW_ZJ = strJYFW;
                        nmm_QYXQ_ZJ_Yyzzzch.HYBM_ZJ = nmm_CorpInfo.belongTrade;
                        nmm_QYXQ_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal(nmm_CorpInfo.regCapi / 1000000.00f);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.ZCZJ_ZJ = Convert.ToDecimal("0");
                        }
                        nmm_QYXQ_ZJ_Yyzzzch.ZCZBBZBM_ZJ = nmm_CorpInfo.regCapiType;
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.startDate);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.CLRQ_ZJ = DateTime.MinValue;
                        }
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermStart);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYZZFZRQ_ZJ = DateTime.MinValue;
                        }
                        try
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = Convert.ToDateTime(nmm_CorpInfo.fareTermEnd);
                        }
                        catch
                        {
                            nmm_QYXQ_ZJ_Yyzzzch.YYQXZZRQ_ZJ = DateTime.MinValue;
                        }
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_OP = 2;
                        nmm_QYXQ_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                        // The name-matched row is written back with op 2.
                        nmm_QYXQ_ZJ.UpdateQYXQ_ZJByMSG_ID(nmm_QYXQ_ZJ_Yyzzzch);
                    }
                }
            }
            catch (Exception err)
            {
                // Logging the message is the only sign of failure; the method returns nothing.
                Common.WriteLog(err.Message);
            }
        }
        /// <summary>
        /// 插入质监数据
        /// </summary>
        /// <param name="nmm_CorpInfo"></param>
        public void InsertQYXX_ZJ(CorpInfo nmm_CorpInfo)
        {
            // Upserts the company into QYXX_ZJ using the usual choice: insert, update the number
            // match, or update the name match. It carries far fewer fields than the other tables.
            // No registry dates, capital or address are written here, and every branch sets
            // QY_STATUS to 正常.
            try
            {
                // 0 is the GS_ID a new row gets when no ip26 record carries this company name.
                int nmm_GSID = 0;
                // GS_ID is looked up by company name in QYXX_GS_ip26, and stays 0 when no such
                // record exists. This is why callers run InsertQYXX_GS_ip26 first.
                QYXX_GSInfo nmm_QYXX_GSInfo_Qymc = new QYXX_GS_ip26().GetQYXX_GSInfoByQYMC(nmm_CorpInfo.corpName);
                if (nmm_QYXX_GSInfo_Qymc != null)
                    nmm_GSID = Convert.ToInt32(nmm_QYXX_GSInfo_Qymc.ID);

                QYXX_ZJ nmm_QYXX_ZJ = new QYXX_ZJ();
                // The record is looked up by registration number and by name. As in the other
                // methods, the number match takes precedence when both exist.
                QYXX_ZJInfo nmm_QYXX_ZJ_Yyzzzch = nmm_QYXX_ZJ.GetQYXX_ZJInfoByYYZZZCH(nmm_CorpInfo.regNo);
                QYXX_ZJInfo nmm_QYXX_ZJ_Qymc = nmm_QYXX_ZJ.GetQYXX_ZJInfoByQYMC(nmm_CorpInfo.corpName);
                if (nmm_QYXX_ZJ_Yyzzzch == null && nmm_QYXX_ZJ_Qymc == null)
                {
                    // A new record gets empty strings and DateTime.MinValue for every field the
                    // registry does not supply. Only the name, kind, registration number and GS_ID
                    // come from the registry.
                    nmm_QYXX_ZJ_Yyzzzch = new QYXX_ZJInfo();
                    nmm_QYXX_ZJ_Yyzzzch.MSG_ID = 0;
                    nmm_QYXX_ZJ_Yyzzzch.ZZJGDM_ZJ = "";
                    nmm_QYXX_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXX_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    nmm_QYXX_ZJ_Yyzzzch.FMRQ_ZJ = DateTime.MinValue; ;
                    nmm_QYXX_ZJ_Yyzzzch.DH_ZJ = "";
                    nmm_QYXX_ZJ_Yyzzzch.YZBM_ZJ = "";
                    nmm_QYXX_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXX_ZJ_Yyzzzch.MSG_OP = 1;
                    nmm_QYXX_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    // A new QYXX_ZJ row starts as 正常 whatever writeoffDate says, because this
                    // method never reads that field.
                    nmm_QYXX_ZJ_Yyzzzch.QY_STATUS = "正常";
                    nmm_QYXX_ZJ_Yyzzzch.YYZZZCH = nmm_CorpInfo.regNo;
                    nmm_QYXX_ZJ_Yyzzzch.GS_ID = nmm_GSID;
                    nmm_QYXX_ZJ_Yyzzzch.JGLXBM_ZJ = "";
                    nmm_QYXX_ZJ_Yyzzzch.PZJGMC_ZJ = "";
                    nmm_QYXX_ZJ_Yyzzzch.PZJGDM_ZJ = "";
                    nmm_QYXX_ZJ.InsertQYXX_ZJ(nmm_QYXX_ZJ_Yyzzzch);
                }
                else if (nmm_QYXX_ZJ_Yyzzzch != null)
                {
                    // An update refreshes only the name, kind and change markers, and always
                    // resets the status to 正常. GS_ID and the registration number are left as
                    // stored.
                    nmm_QYXX_ZJ_Yyzzzch.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXX_ZJ_Yyzzzch.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    nmm_QYXX_ZJ_Yyzzzch.QY_STATUS = "正常";
                    nmm_QYXX_ZJ_Yyzzzch.MSG_STATUS = "NEW";
                    nmm_QYXX_ZJ_Yyzzzch.MSG_OP = 2;
                    nmm_QYXX_ZJ_Yyzzzch.MSG_DATE = DateTime.Now;
                    // The row is written back with op 2, and its MSG_ID comes from the fetched
                    // row.
                    nmm_QYXX_ZJ.UpdateQYXX_ZJByMSG_ID(nmm_QYXX_ZJ_Yyzzzch);
                }
                else if (nmm_QYXX_ZJ_Qymc != null)
                {
                    // The name-matched record is updated in place; there is no second fetch here,
                    // unlike the other methods.
                    nmm_QYXX_ZJ_Qymc.QYMC_ZJ = nmm_CorpInfo.corpName;
                    nmm_QYXX_ZJ_Qymc.QYLXBM_ZJ = nmm_CorpInfo.econKind;
                    nmm_QYXX_ZJ_Qymc.QY_STATUS = "正常";
                    nmm_QYXX_ZJ_Qymc.MSG_STATUS = "NEW";
                    nmm_QYXX_ZJ_Qymc.MSG_OP = 2;
                    nmm_QYXX_ZJ_Qymc.MSG_DATE = DateTime.Now;
                    // The name-matched row is updated as loaded and keeps its stored registration
                    // number. Unlike the other methods, this branch does not copy regNo onto a
                    // name-matched row.
                    nmm_QYXX_ZJ.UpdateQYXX_ZJByMSG_ID(nmm_QYXX_ZJ_Qymc);
                }
            }
            catch (Exception err)
            {
                // Failures are logged by message only. The entry method has already logged its own
                // progress, and it still returns true after this call.
                Common.WriteLog(err.Message);
            }
        }
    }
}
