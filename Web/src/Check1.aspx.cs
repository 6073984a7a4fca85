/*
 * Answers small lookup requests with an HTML fragment, picking one branch by which parameter
 * arrives first: Num checks the session captcha, UserId checks username format and availability,
 * sel writes a province's cities, and anything else updates an application state.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Common;
using Facade;

public class Check1 : Page
{
    String UserId = "";
    String Num = "";
    private int Idx;
    private int IsThrough;
    private string strCity;
    protected void Page_Load(object sender, EventArgs e)
    {
         Response.Charset = "GB2312";
         if (Request["Num"] != null)
         {
             Num = Request["Num"];
             // A missing session value counts as a mismatch.
             if (System.Web.HttpContext.Current.Session["validateNum"] == null || System.Web.HttpContext.Current.Session["validateNum"].ToString() != Num)
             {
                 Response.Write("<em>验证码输入有误!</em>");
             }
             else
             {
                 Response.Write("<em class='correct'>OK</em>");
             }
         }
         else if (Request["UserId"] != null)
         {
             UserId = Request["UserId"].ToLower();
             //验证判断字符串中有什么字符
             Regex reg = new Regex("^[a-z]([0-9]|[a-z]){4,14}$");
             if (!reg.IsMatch(UserId))
             {
                 Response.Write("<em>对不起,用户名无效!</em>");
             }
             else
             {
                 int IsOk = MemberSystem.CheckUserName(UserId);
                 // Only 0 from CheckUserName means the name is free.
                 if (IsOk == 0)
                     Response.Write("<em class='correct'>OK</em>");
                 else
                     Response.Write("<em>对不起.您的用户名存在!</em>");
             }
         }
         else if (Request["sel"] != null)
         {
             int ProvinceId = Convert.ToInt32(Request["sel"].Trim());
             strCity = ProvinceSystem.GetStrCity(ProvinceId);
             Response.Write(strCity);
         }
         else
         {
             // A missing Idx or IsThrough converts to 0.
             Idx = Convert.ToInt32(Request["Idx"]);
             IsThrough = Convert.ToInt32(Request["IsThrough"]);

             // The update runs only for a nonzero current user ID equal to Idx or to 20185;
             // otherwise strYes is 0 and the refusal is written.
             int strYes = (MediaUtil.ReturnUserIDX() != 0 && (MediaUtil.ReturnUserIDX() == Idx || MediaUtil.ReturnUserIDX() == 20185)) ? MemberSystem.UpdateApplyState(Idx, IsThrough) : 0;
             if (strYes == 1)
                 Response.Write("<em>您的申请已经提交.请等待核查.</em>");
             else
                 Response.Write("<em>对不起.您申请条件不满足.</em>");
         }
    }
}
