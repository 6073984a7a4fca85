/*
 * Serves plain-text answers about the print models of the hospital held in session;
 * IRequiresSessionState gives it that Session access. With a PrintModelType query value it returns
 * HTML for a select list of that type's models. Otherwise it returns the first six-digit path
 * prefix that none of the hospital's models uses yet. Requests with no HospitalID in session get
 * an empty body.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using BLL.PrintModel;

using System.Text.RegularExpressions;

namespace Web.PrintModel
{
    public class PrintModel_Handler : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();

            context.Response.ContentType = "text/plain";

            string hospitalId ="";
            if (context.Session["HospitalID"] != null)
            {
                hospitalId=  context.Session["HospitalID"].ToString();
            }

            if (hospitalId == "")
            {
                context.Response.Write("");
                return;
            }
            string printModelType = context.Request.QueryString["PrintModelType"];
            string getMPathName = context.Request.QueryString["GetMPathName"];
   
            string retStr = "";


            if (printModelType != null && printModelType.Trim() != "")
            {
                System.Data.DataTable tempDt = BLL.PrintModel.PrintModel.GetPrtMNameByType(printModelType, hospitalId);
                
                retStr = "<select id=\"Models\" name=\"Models\" onchange=\"ModelListOnclick(this.value)\" style=\"WIDTH: 264px\">\r\n";
               
                // The leading empty option lets the list start with no model chosen. Each option
                // has column 0 as its value and column 2 as its Mpath attribute, and shows column
                // 1 followed by column 2 in brackets, all HTML-encoded.
                retStr += "<option value=''></option>";
                for(int i=0; i<tempDt.Rows.Count; i++)
                {
                    string tempStr1 = tempDt.Rows[i][0].ToString();
                    string tempStr2 = HttpUtility.HtmlEncode(tempDt.Rows[i][1].ToString());
                    string tempStr3 = tempDt.Rows[i][2].ToString();
                    if (tempStr2 == "")
                    {
                        // Keeps an unnamed model from showing as a blank entry; this text is
                        // markup, so it is added after encoding.
                        tempStr2 = "&nbsp;&nbsp;";
                    }
                    retStr += "<option value=\""+HttpUtility.HtmlEncode(tempStr1)+"\" Mpath=\""+HttpUtility.HtmlEncode(tempStr3)+"\">"+tempStr2+"(" + HttpUtility.HtmlEncode(tempStr3) + ")</option>\r\n";  
                }
                retStr += "</select>\r\n";
                context.Response.Write(retStr);
                return;
            }

            // A missing parameter is null and also passes this test, so every request without
            // PrintModelType reaches this branch.
            if (getMPathName != "")
            {
                System.Data.DataTable tempDt = BLL.PrintModel.PrintModel.GetPrtMNameByType(hospitalId);
                int k = 0;
                // Tries 000000, 000001 and so on until no PrtMPath starts with the candidate; with
                // paths beginning 000000 and 000001 the answer is 000002. The prefix is only
                // digits, so it needs no quoting inside the LIKE filter.
                while (tempDt.Select("PrtMPath like '" + IntConvertString(k) + "%'").Length > 0)
                {
                    k++;
                }
                context.Response.Write(IntConvertString(k));
            }
        }
        //将int 数型的序号数字转换成长度为6的string型字符串，不足6位前面补0
        public string IntConvertString(int i)
        {
            // Left-pads with zeros: 42 gives "000042", while numbers of seven or more digits come
            // back at their own length.
            string tempStr=i.ToString();
            while (tempStr.Length < 6)
            {
                tempStr = "0" + tempStr;
            }
            return tempStr;
        }
        /// <summary>
        /// 判断字符串输入是否为数字
        /// </summary>
        /// <param name="inString">输入要验证的字符串</param>
        /// <returns>true：验证成功，false：验证失败</returns>
        public static bool IsInt(string inString)
        {
            // Needs at least one non-zero digit: "007" and "10" match, while "0", "000" and "" do
            // not; surrounding spaces are trimmed first.
            Regex reg = new Regex("^[0-9]*[1-9][0-9]*$");
            return reg.IsMatch(inString.Trim());
        }
        public bool IsReusable
        {
            get
            {
                // ASP.NET creates a new instance of this handler for each request.
                return false;
            }
        }

        #endregion
    }
}
