/*
 * Runs a questionnaire that allows one entry per IP. On first load it ends the response if the IP
 * has already answered. On submit it stores the respondent's profile under question 1, then
 * updates item counts from the encoded choice text.
 */
using System;
using System.Collections;

public partial class Question : System.Web.UI.Page
{
    protected Module_Top Top1;
    protected System.Web.UI.HtmlControls.HtmlInputText txtName;
    protected System.Web.UI.WebControls.DropDownList ddlSex;
    protected System.Web.UI.WebControls.DropDownList ddlAge;
    protected System.Web.UI.WebControls.DropDownList ddlEdu;
    protected System.Web.UI.WebControls.DropDownList ddlSalary;
    protected System.Web.UI.HtmlControls.HtmlInputText txtTel;
    protected System.Web.UI.HtmlControls.HtmlInputText txtAddress;
    protected System.Web.UI.HtmlControls.HtmlTextArea txtQC;
    protected System.Web.UI.WebControls.TextBox txtChoose;
    protected System.Web.UI.WebControls.Button btnRun;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            string userip = Request.UserHostAddress;
            bool _iscommit = Facade.InfoSystem.QuestionCheckIP(userip);
            if (_iscommit)
            {
                Response.Write("您已经参与过该问卷！");
                Response.End();
            }
        }
    }

    protected void btnRun_Click(object sender, EventArgs e)
    {
        string userip = Request.UserHostAddress;
        // The IP is checked again because Page_Load checks only on first load and skips postbacks;
        // a repeat IP returns without saving.
        bool _iscommit = Facade.InfoSystem.QuestionCheckIP(userip);
        if (_iscommit)
        {
            return;
        }
        else
        {
            Common.QUserInfo model = new Common.QUserInfo();
            model.UserIP = userip;
            model.QID = 1;
            // UserName holds the user index as text, which is 0 for a guest.
            model.UserName = Common.MediaUtil.ReturnUserIDX().ToString();
            model.Sex = Convert.ToInt32(ddlSex.SelectedValue);
            model.Education = Convert.ToInt32(ddlEdu.SelectedValue);
            model.Salary = Convert.ToInt32(ddlSalary.SelectedValue);
            model.Age = Convert.ToInt32(ddlAge.SelectedValue);
            model.UserTel = Common.MediaUtil.htmlReplace(Server.HtmlEncode(txtTel.Value.Trim()));
            model.UserAddress = Common.MediaUtil.htmlReplace(Server.HtmlEncode(txtAddress.Value.Trim()));
            model.Remark = Common.MediaUtil.htmlReplace(Server.HtmlEncode(txtQC.Value.Trim()));

            Facade.InfoSystem.QuestionInserUser(model);

            string str = txtChoose.Text.Trim();
            // txtChoose holds groups separated by '$', each an item id followed by values
            // separated by '&'; "$3&1&2$5&4" updates item 3 with 1 and 2, and item 5 with 4.
            ArrayList li = new ArrayList(str.Split('$'));
            // The loop starts at 1 because the piece before the first '$' is skipped; empty input
            // gives a single piece, so no counts change.
            for (int i = 1; i < li.Count; i++)
            {
                string choose = li[i].ToString();
                ArrayList liu = new ArrayList(choose.Split('&'));
                // Convert.ToInt32 throws on a non-numeric part, and by then the user row has
                // already been inserted.
                int itemid = Convert.ToInt32(liu[0]);

                for (int a = 1; a < liu.Count; a++)
                {
                    Facade.InfoSystem.QuestionUpdateItemCount(itemid, Convert.ToInt32(liu[a]));
                }
            }
          
            js.ShowMsg("填写完毕!");
            js.Redirct("Default.aspx");
        }
    }
}
