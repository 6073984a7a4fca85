/*
 * Turns the statCondition query value into strTree, JavaScript text that declares tree_json, a
 * tree of report pages under one root. statCondition is a list of SubSysID,action pairs separated
 * by |. Each recognized action picks a report page URL and a statID. The user's saved custom items
 * for that SubSysID, statID and hospital are fetched and added under it. Each action node gets a
 * configuration child with ConfigFlag=1, then one child per custom item with ConfigFlag=0. Without
 * statCondition, strTree stays empty.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using BLL.Admin;
using DAL;

namespace Web.UserDesk
{
    public class mainFrame : System.Web.UI.Page
    {
        /// <summary>
        /// Holds a complete var statement, not bare JSON, so the markup can emit it as script text.
        /// </summary>
        public string strTree = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session HospitalID must exist or ToString throws; it limits the custom items to this
            // hospital.
            string strHosID = Session["HospitalID"].ToString();
            //病区统计报表还是clinic统计报表
            string Entrance = "";
            // Entrance changes only the 住院收费统计 link, where it is appended as a query value.
            if (Request.QueryString["Entrance"] != null)
            {
                Entrance = Request.QueryString["Entrance"].ToString();
            }
            string statCondition = "";
            if (Request.QueryString["statCondition"] != null)
            {
                statCondition = Request.QueryString["statCondition"].ToString();
                // statID and stats keep their values between iterations. An action that matches no
                // branch reuses the previous pair's page and statID, or empty strings on the first
                // part. SubSysID is refreshed from every pair.
                string SubSysID = "";
                string statID = "";
                string stats = "";
                string action = "";
                
                // For example, "Drug,药品库存统计|Lab,检验统计" splits into two pairs. A part without a
                // comma, such as the empty part after a trailing |, produces no node.
                string[] par = statCondition.Split('|');
                // The root node has id 1 and is open; action nodes are appended to its children,
                // which are closed after the loop.
                strTree = " var tree_json=[{ \r\n 'id':1,\r\n'text':'统计报表',\r\n'state':'open',\r\n'children':[\r\n";
                for (int i = 0; i < par.Length; i++)
                {
                    if (par[i].Contains(','))
                    {
                        // Only the first two comma fields are used. par2[1] always exists because
                        // the part contains a comma, though it may be empty.
                        string[] par2 = par[i].ToString().Split(',');
                        SubSysID = par2[0].ToString();

                        action = par2[1].ToString();
                        // Each branch sets stats, the report page relative to this folder, and
                        // statID, the key for the saved custom items. statID often differs from
                        // the action text; for example, 药品入库统计 maps to 药品入库.
                        if (action == "住院人次")
                        {
                            statID = "住院人次";
                            // This page gets no Flag value, unlike the drug pages that follow,
                            // which all pass Flag=DRUG.
                            stats = "../Stat/Stat_Pat_Admission_Info.aspx";
                           
                        }
                        else if (action == "药品入库统计")
                        {
                            statID = "药品入库";
                            stats = "../Stat/Stat_Drug_Import.aspx?Flag=DRUG";

                        }
                        else if (action == "药品入库统计[包含返厂]")
                        {
                            // The bracketed drug variants keep the full action text as statID and
                            // use the pages whose names end in 2.
                            statID = "药品入库统计[包含返厂]";
                            stats = "../Stat/Stat_Drug_Import2.aspx?Flag=DRUG";
                        }
                        else if (action == "药品出库统计")
                        {
                            statID = "药品出库";
                            stats = "../Stat/Stat_Drug_Export.aspx?Flag=DRUG";
                        }
                        else if (action == "药品出库统计[包含返库]")
                        {
                            statID = "药品出库统计[包含返库]";
                            stats = "../Stat/Stat_Drug_Export2.aspx?Flag=DRUG";

                        }
                        else if (action == "药品库存统计")
                        {
                            statID = "药品库存";
                            stats = "../Stat/Stat_Drug_Stock.aspx?Flag=DRUG";
                        }
                        else if (action == "药品结转统计")
                        {
                            statID = "药品结转";
                            stats = "../Stat/Stat_Drug_Balance.aspx?Flag=DRUG";

                        }
                        else if (action == "物资入库统计[包含返厂]")
                        {
                            statID = "物资入库统计[包含返厂]";
                            // The bracketed 物资 variants reuse the same Materl pages as the plain
                            // ones, but pass Flag=INSTRM2 instead of INSTRM.
                            stats = "../Stat/Stat_Materl_Import.aspx?Flag=INSTRM2";

                        }
                        else if (action == "物资出库统计[包含返库]")
                        {
                            statID = "物资出库统计[包含返库]";
                            stats = "../Stat/Stat_Materl_Export.aspx?Flag=INSTRM2";

                        }
                        else if (action == "物资入库统计")
                        {
                            statID = "物资入库";
                            stats = "../Stat/Stat_Materl_Import.aspx?Flag=INSTRM";

                        }
                        else if (action == "物资出库统计")
                        {
                            statID = "物资出库";
                            stats = "../Stat/Stat_Materl_Export.aspx?Flag=INSTRM";

                        }
                        else if (action == "物资库存统计")
                        {
                            statID = "物资库存";
                            stats = "../Stat/Stat_Materl_Stock.aspx?Flag=INSTRM";

                        }
                        else if (action == "物资结转统计")
                        {
                            statID = "物资结转";
                            stats = "../Stat/Stat_Materl_Balance.aspx?Flag=INSTRM";

                        }
                        else if (action == "医嘱摆药统计")
                        {
                            statID = "医嘱摆药";
                            stats = "../Stat/Stat_Drug_Dispense.aspx?Flag=DRUG";

                        }
                        else if (action == "处方发药统计")
                        {
                            statID = "药品处方发药";
                            stats = "../Stat/Stat_Drug_Recipe.aspx?Flag=DRUG";

                        }
                        else if (action == "药品用量排行")
                        {
                            // Actions with an empty statID, like this one, still run the
                            // custom-item lookup with that empty key.
                            statID = "";
                            stats = "../Stat/Stat_Drug_Dosage_ByDoctor.aspx";
                        }
                        else if (action == "药品销售统计")
                        {
                            statID = "";
                            stats = "../Stat/Stat_Drug_Sale.aspx";
                        }
                        else if (action == "检查统计")
                        {
                            statID = "检查";
                            stats = "../Stat/Stat_Exam_Apply.aspx";

                        }
                        else if (action == "检查报告统计")
                        {
                            statID = "检查报告";
                            stats = "../Stat/Stat_Exam_Report.aspx";

                        }
                        else if (action == "检验统计")
                        {
                            statID = "检验";
                            stats = "../Stat/Stat_Lis_Apply.aspx";

                        }
                        else if (action == "检验报告统计")
                        {
                            statID = "检验报告";
                            stats = "../Stat/Stat_Lis_Report.aspx";

                        }
                        else if (action == "住院结账统计")
                        {
                            statID = "住院收费结账";
                            stats = "../Stat/Stat_IBill_CheckOut.aspx";

                        }
                        else if (action == "住院收费统计")
                        {
                            statID = "住院收退费";
                            // Entrance is appended as it came in the query string, so this link
                            // alone depends on it.
                            stats = "../Stat/Stat_IBill_Fee.aspx?Entrance=" + Entrance; 
                           
                        }
                        else if (action == "病人手术统计")
                        {
                            statID = "病人手术";
                            stats = "../Stat/Stat_IDoct_Operation.aspx";

                        }
                        else if (action == "病人输血统计")
                        {
                            statID = "病人输血";
                            stats = "../Stat/Stat_IDoct_Pat_Transfusion.aspx";

                        }
                        else if (action == "病人医嘱统计")
                        {
                            statID = "病人医嘱";
                            stats = "../Stat/Stat_IDoct_Order.aspx";
                        }
                        else if (action == "病人会诊统计")
                        {
                            statID = "住院会诊";
                            stats = "../Stat/Stat_IDoct_Consultation.aspx";

                        }
                        else if (action == "住院史统计")
                        {
                            statID = "住院史";
                            stats = "../Stat/Stat_IDoct_Patients.aspx";

                        }
                        else if (action == "病案归档工作量")
                        {
                            statID = "病案归档工作量";
                            stats = "../Stat/Stat_Case_WorkLoad.aspx";

                        }
                        else if (action == "出院病人")
                        {
                            statID = "出院病人";
                            stats = "../Stat/Stat_Case_OutHosPersion.aspx";
                        }
                        else if (action == "门诊结账")
                        {
                            statID = "门诊收费结账";
                            stats = "../Stat/Stat_OBill_CheckOut.aspx";

                        }
                        else if (action == "门诊收费")
                        {
                            statID = "门诊收退费";
                            stats = "../Stat/Stat_OBill_Fee.aspx";

                        }
                        else if (action == "门诊会诊")
                        {
                            statID = "门诊会诊";
                            stats = "../Stat/Stat_ODoct_Consultation.aspx";

                        }
                        else if (action == "门诊接诊")
                        {
                            statID = "门诊接诊";
                            stats = "../Stat/Stat_oDoct_Regist.aspx";
                        }
                        else if (action == "开方费用")
                        {
                            statID = "门诊医生开方费用";
                            stats = "../Stat/Stat_oDoct_Fee.aspx";
                        }
                        else if (action == "接诊病人统计")
                        {
                            statID = "";
                            // Some actions point outside ../Stat, to oDOCT, MrCLAS, Regist and
                            // ACCNT pages.
                            stats = "../oDOCT/oDoct_Statistic_Index.aspx";
                        }
                        else if (action == "书写病历统计")
                        {
                            statID = "";
                            stats = "../MrCLAS/Case_His_Statistic.aspx";
                        }
                        else if (action == "预交金収退统计")
                        {
                            statID = "预交金收退";
                            stats = "../Stat/Stat_Prepay_RR.aspx";
                        }
                        else if (action == "挂号员工作量")
                        {
                            statID = "";
                            stats = "../Regist/Regist_Stat_ByOperator.aspx";
                        }
                        else if (action == "科室医生工作量")
                        {
                            statID = "";
                            stats = "../Regist/Regist_Stat_ByDept.aspx";
                        }
                        else if (action == "挂号种类工作量")
                        {
                            statID = "";
                            stats = "../Regist/Regist_Stat_ByRegistType.aspx";
                        }
                        else if (action == "挂号结帐历史")
                        {
                            statID = "";
                            // This link already has a query string, so the ? test below joins the
                            // extra values with & instead of ?.
                            stats = "../ACCNT/ACCNT_Gathering.aspx?Act_History=Regist&Act_Type=3";
                        }
                        else if (action == "门诊挂号")
                        {
                            statID = "门诊挂号";
                            stats = "../Stat/Stat_REGIST_Regist.aspx";
                        }
                        else if (action == "挂号收费")
                        {
                            statID = "门诊挂号收费";
                            stats = "../Stat/Stat_REGIST_Fee.aspx";
                        }
                        else if (action == "挂号结账")
                        {
                            statID = "门诊挂号结账";
                            stats = "../Stat/Stat_REGIST_CheckOut.aspx";
                        }
                        else if (action == "全院费用")
                        {
                            statID = "收入";
                            stats = "../Stat/Stat_Fee.aspx";
                        }
                        else if (action == "手术统计")
                        {
                            statID = "手术";
                            stats = "../Stat/Stat_Surgry_Operation.aspx";
                        }
                        else if (action == "手术申请统计")
                        {
                            statID = "手术申请";
                            stats = "../Stat/Stat_Surgry_OperationApply.aspx";
                        }
                        else if (action == "手术费用统计")
                        {
                            statID = "手术收费";
                            stats = "../Stat/Stat_Surgry_OperationFee.aspx";
                        }
                        else if (action == "病历质量等级统计")
                        {
                            statID = "病历质量";
                            stats = "../Stat/Stat_EMRQC_MrQuality.aspx";
                        }
                        else if (action == "病历缺陷统计")
                        {
                            statID = "病历缺陷";
                            stats = "../Stat/Stat_EMRQC_MrDefects.aspx";
                        }
                        else if (action == "病历质控工作量统计")
                        {
                            // This branch also clears SubSysID, so the lookup uses an empty
                            // SubSysID and statID. The subaction below is then the action text
                            // itself.
                            statID = "";
                            SubSysID = "";
                            stats = "../Stat/Stat_EMRQC_Workload.aspx";
                        }
                        else if (action == "检验科室工作量统计")
                        {
                            statID = "工作量统计";
                            // The two workload branches overwrite the pair's SubSysID with Lab or
                            // Exam. They share one page and are told apart by Src.
                            SubSysID = "Lab";
                            stats = "../Stat/Stat_Exam_Workload.aspx?Src=Lab";
                        }
                        else if (action == "检查科室工作量统计")
                        {
                            statID = "工作量统计";
                            SubSysID = "Exam";
                            stats = "../Stat/Stat_Exam_Workload.aspx?Src=Exam";
                        }

                        string subaction = "";
                        // Every action except 病历质控工作量统计 gets a configuration child titled with the
                        // action plus -自定义报表.
                        if (action != "病历质控工作量统计")
                        {
                            subaction = action + "-自定义报表";
                        }
                        else
                        {
                            subaction = action;
                        }
                        //获取用户的自定义统计项目。
                        DataTable dtItem = BLL.BLL.Get_SItemIDFrom_G_S_Stat_User(SubSysID, statID, strHosID);

                        // A comma goes before every action node whose part index is above 0,
                        // because i counts all parts, including skipped ones.
                        if (i > 0)
                        {
                            strTree += ",";
                        }

                        // Action node ids are i + 2, so the first part gets 2 after the root's 1,
                        // and every configuration child gets id 3. Text is HTML-encoded and then
                        // JavaScript-string-encoded so quotes cannot end the single-quoted
                        // literal. attributes is the page URL plus ConfigFlag=1, joined with &
                        // when stats already has ? and with ? otherwise; for example,
                        // ../Stat/Stat_Fee.aspx?ConfigFlag=1.
                        strTree +=
                        "{\r\n" +
                        " 'id':" + (i + 2) + ",\r\n" +
                        " 'text':'" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(action)) + "', \r\n" +
                        " 'state':'open',\r\n" +
                        " 'children':[{ \r\n" +
                        "     'id':3,\r\n" +
                        "     'text':'" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(subaction)) + "',\r\n" +
                        "     'attributes':'" + HttpUtility.JavaScriptStringEncode(stats + (stats.Contains("?") ? "&" : "?") + "ConfigFlag=1") + "'\r\n" +
                        " } ";

                        //自定义统计项个数
                        if (!action.Contains("物资") && dtItem !=null)
                        {
                            // Custom items are left out for every action containing 物资 and when
                            // the lookup returns null. Each row's SItemID becomes one child.
                            for (int j = 0; j < dtItem.Rows.Count; j++)
                            {

                                // Child ids are (i + 2) * (j + 1): for i = 0 the items get 2, 4,
                                // 6, and for i = 1 they get 3, 6, 9. The URL adds ConfigFlag=0,
                                // SubSysID, statID and SItemID, and is wrapped in encodeURI, which
                                // runs in the browser when tree_json is evaluated.
                                strTree +=
                                " ,{ \r\n" +
                                "     'id':" + ((i + 2) * (j + 1)) + ",\r\n" +
                                "     'text':'" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(dtItem.Rows[j]["SItemID"].ToString())) + "',\r\n" +
                                "     'attributes':encodeURI('" + HttpUtility.JavaScriptStringEncode(stats + (stats.Contains("?") ? "&" : "?") + "ConfigFlag=0&SubSysID=" + SubSysID + "&statID=" + statID + "&SItemID=" + dtItem.Rows[j]["SItemID"].ToString()) + "')\r\n" +
                                "     } ";
                            }
                        }
                        // Closes the action node's children array and then the node itself.
                        strTree+=
                        " ]\r\n" +
                        "}\r\n";
                    }
                }
                // Closes the root's children, the root node and the tree_json array; this runs
                // only when statCondition was given.
                strTree += "]}]\r\n";
            }
        }
    }
}
