/*
 * Registers a new member from a posted form and, on first display, preselects the visitor's
 * province from their IP address. A first load or any non-POST request sets the captcha image and
 * binds the province list through DownListDataBind, which asks SearchCity for the visitor's
 * region. A POST back runs LoadRegister, which checks the captcha against the session, validates
 * the region and nickname, inserts the member and then writes the login cookies through
 * WriteCookie. SearchCity casts three HashClass arrays and an IP range table out of application
 * state, so these must be present there before this page is served.
 */
#region

using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;
using DataAccess;
using Facade;

#endregion

public class register : Page
{
    protected DropDownList ddlProvince;
    protected HtmlInputText username;
    protected HtmlInputText usernick;
    protected HtmlInputRadioButton radiobutton1;
    protected HtmlInputRadioButton radiobutton0;
    protected HtmlSelect year;
    protected HtmlSelect month;
    protected HtmlSelect day;
    protected HtmlInputText email;
    protected HtmlInputText txtchecknum;
    protected System.Web.UI.WebControls.Image Image1;
    protected HtmlForm frmReg;
    protected string strVideoInfo;

    protected String Introducer = "Web9158";
    protected int RegSource = 1;
    protected int VideoId = 0;
    protected int Cid = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs only when the request is both a postback and an HTTP POST; every other
        // request just renders the form again.
        if (!Page.IsPostBack || Request.HttpMethod != "POST")
        {
            Image1.ImageUrl = "ValidateNum.aspx";

            DownListDataBind();
        }
        else
        {
            LoadRegister();
        }
    }

    private  void LoadRegister()
    {
        

        // An empty captcha is rejected here, before the session value is even read.
        String varcode = txtchecknum.Value.Trim();
        if (varcode == null || varcode == "")
        {
                Page.RegisterClientScriptBlock("", "<script>alert('验证码输入错误!');</script>");
                return;
        }

        // ddlCity has no server-side field on this page, so province and city are both read from
        // the raw posted form.
        String Province = Request.Form["ddlProvince"].Trim();
        String City = Request.Form["ddlCity"].Trim();
        if (Province == "" || City == "")
        {
            Page.RegisterClientScriptBlock("", "<script>alert('省份和城市没选择');location.href='Register1.aspx?id=" + VideoId +
                                               "&rs=" + RegSource + "';</script>");
            return;
        }



        // The comparison ignores case, and a missing session value counts as a mismatch.
        if (System.Web.HttpContext.Current.Session["validateNum"] == null || System.Web.HttpContext.Current.Session["validateNum"].ToString().ToLower() != varcode.ToLower())

        {
            Page.RegisterClientScriptBlock("YZkeys", "<script>alert('验证码输入错误!');</script>");
            return;
        }

        // Removing the stored code after a match means each captcha image can pass only once, so a
        // second submit needs a new image.
        System.Web.HttpContext.Current.Session.Remove("validateNum");

        // The account name is lowered before it is stored, so names that differ only in case map
        // to the same stored value.
        String b = Server.HtmlEncode(username.Value.Trim().ToLower());

        String c = Server.HtmlEncode(usernick.Value.Trim());
        if (c.Length == 0)
        {
            Page.RegisterClientScriptBlock("", "<script>alert('呢称不能为空!');location.href='Register.aspx?id=" + VideoId +
                                               "&rs=" + RegSource + "';</script>");
            return;
        }

        if (CheckString.CheckNickName(c.ToLower()) == false)
        {
            Page.RegisterClientScriptBlock("keys", "<script>alert('呢称输入违法字符!');location.href='Register.aspx?id=" + VideoId
                                                   + "&rs=" + RegSource + "';</script>");
            return;
        }

        // The password comes from the password_cnf field and is encrypted with the shared key. The
        // same encrypted string is later placed in the login cookie.
        String e = Server.HtmlEncode(encrypttools.Encrypt(Request.Form["password_cnf"].Trim(), encrypttools.myKey));

        int g = radiobutton1.Checked ? 1 : 0;
        DateTime dt = DateTime.Now;
        // Age uses the year alone. A birth year 30 below the current year gives 30, even when the
        // birthday has not yet come this year.
        int i = (dt.Year - Convert.ToInt32(year.Value));
        // The parts are joined with no padding, so year 2000, month 5 and day 7 give "200057".
        String j = year.Value + month.Value + day.Value;

        // Province and city must be numeric strings, because Convert.ToInt32 throws on anything
        // else.
        int k = Convert.ToInt32(Province);
        int l = Convert.ToInt32(City);

        String m = Server.HtmlEncode(email.Value.Trim());


        string iptest = Request.UserHostAddress;
        // A positive result is taken as the new member's index and passed to WriteCookie as
        // UserIdx.
        int n = MemberSystem.InsertMember(b, c, e, g, i, j, k, l, 1, m, iptest, RegSource, Introducer);
        if (n > 0)
        {
            // The extra stat update runs only when the IsNetCom app setting is "1".
            if(ConfigurationSettings.AppSettings["IsNetCom"].ToString() == "1")
            {
                MemberSystem.UpdateStatBydate(b);
            }
            // The new member is logged in with Level 1, IsVip 1, Stage 1, no photo, no video
            // approval and IsHome "False".
            WriteCookie(n, b, 1, 1, e, iptest, 1, c, 0, 0, g, "False");
            Response.Write("<script>alert('" + b + " 恭喜您，您已经注册成功了！');location.href='Default.aspx';</script>");
            return;
        }
        else
        {
            Response.Write("<script>alert('注册失败!');location.href='Register.aspx';</script>");
            return;
        }
    }


    private void DownListDataBind()
    {
        string ip = HttpContext.Current.Request.UserHostAddress.ToString();
        string str = SearchCity(ip);
        // SearchCity always returns five pipe-separated parts, which are empty when nothing
        // matches, so indexes 0 to 3 always exist.
        string[] info = str.Split('|');
        string ddlSelValue = info[0].ToString();
        string ErrorCity = info[1].ToString();
        string type = info[2].ToString();
        string isbar = info[3].ToString();

        System.Data.DataTable dt = ProvinceSystem.GetProvince();
        ddlProvince.DataSource = dt;
        ddlProvince.DataTextField = "pro";
        ddlProvince.DataValueField = "pid";
        ddlProvince.DataBind();
        // With no match, a placeholder item with value "0" goes to the top of the list; otherwise
        // the looked-up province is preselected.
        if (ddlSelValue == "")
        {
            ddlProvince.Items.Insert(0, new ListItem("请选择", "0"));

        }
        else
        {
            ddlProvince.SelectedValue = ddlSelValue;
            if (ErrorCity != "")
            {
                int ic = int.Parse(ErrorCity);
            }
           

        }

        // A province change calls the client-side GetCity function.
        ddlProvince.Attributes.Add("onchange", "GetCity('0');");

    }


    private string SearchCity(string ip)
    {
        string Pid = "";
        string Cid = "";
        string Type = "";
        string IsBar = "";
        string IPAddress = "";

        // This value is the length handed to the top-level search, so only mylist3[0..15] are
        // searched.
        int FindIndx = 16;

        HashClass[] mylist1 = (HashClass[])Application["hash1"];
        HashClass[] mylist2 = (HashClass[])Application["hash2"];
        HashClass[] mylist3 = (HashClass[])Application["hash3"];
        DataTable mylist4 = (DataTable)Application["iptable"];

        long numIP = long.Parse(ip.Split('.').GetValue(0).ToString()) * 256 * 256 * 256 +
                     long.Parse(ip.Split('.').GetValue(1).ToString()) * 256 * 256 +
                     long.Parse(ip.Split('.').GetValue(2).ToString()) * 256 +
                     long.Parse(ip.Split('.').GetValue(3).ToString());
        // Each level's matching entry supplies m_startIdx..m_endIdx bounds for the next level
        // down. The last bounds index rows of iptable, where the address range itself is checked.
        int findID1 = this.binary(mylist3, FindIndx, numIP);
        if (findID1 != -1)
        {
            int startID1 = mylist3[findID1].m_startIdx;
            int endID1 = mylist3[findID1].m_endIdx;
            int findID2 = this.binary(mylist2, startID1, endID1, numIP);
            if (findID2 != -1)
            {
                int startID2 = mylist2[findID2].m_startIdx;
                int endID2 = mylist2[findID2].m_endIdx;
                int findID3 = this.binary(mylist1, startID2, endID2, numIP);
                if (findID3 != -1)
                {
                    int startID3 = mylist1[findID3].m_startIdx;
                    int endID3 = mylist1[findID3].m_endIdx;
                    int findResult = this.binary(mylist4, startID3, endID3, numIP);
                    if (findResult != -1)
                    {
                        Pid = mylist4.Rows[findResult]["Pid"].ToString();
                        Cid = mylist4.Rows[findResult]["Cid"].ToString();
                        Type = mylist4.Rows[findResult]["Type"].ToString().Trim();
                        IsBar = mylist4.Rows[findResult]["IsBar"].ToString().Trim();
                        IPAddress = mylist4.Rows[findResult]["IPAddress"].ToString();
                    }
                }
            }
        }

        return Pid + "|" + Cid + "|" + Type + "|" + IsBar + "|" + IPAddress;

    }

    /// <summary>
    /// Looks for the bucket index mid with m_fint &lt;= value &lt; the next entry's m_fint, so the
    /// entries must be sorted ascending by m_fint. For example, with n=16 and value lying between
    /// entries 5 and 6: mid 7 is too high, so high becomes 6; mid 3 is too low, so low becomes 4;
    /// then mid 5 matches and 5 is returned. When low meets high, that index is returned without a
    /// further check.
    /// </summary>
    private int binary(HashClass[] arraylist, int n, long value)
    {
        int low = 0;
        int high = n - 1;
        int mid = (n) / 2;

        while (low <= high)
        {
            mid = (low + high) / 2;
            if (low == high)
            {
                return low;
            }
            if (arraylist[mid].m_fint <= value && arraylist[mid + 1].m_fint > value)
            {
                return mid;
            }
            if (arraylist[mid].m_fint > value)
                high = mid - 1;
            if (arraylist[mid].m_fint < value)
                low = mid + 1;
        }
        return -1;
    }
    /// <summary>
    /// Same bucket search as above, but limited to the inclusive index range start..end of one
    /// parent entry.
    /// </summary>
    private int binary(HashClass[] arraylist, int start, int end, long value)
    {
        int low = start;
        int high = end;
        int mid = end / 2;
        while (low <= high)
        {
            mid = (low + high) / 2;
            if (low == high)
            {
                return low;
            }
            if (arraylist[mid].m_fint <= value && arraylist[mid + 1].m_fint > value)
            {
                return mid;
            }
            if (arraylist[mid].m_fint > value)
                high = mid - 1;
            if (arraylist[mid].m_fint < value)
                low = mid + 1;
        }

        return -1;
    }


    /// <summary>
    /// A row matches when ipfromint &lt;= value &lt;= iptoint, which needs the rows sorted by
    /// ipfromint. Returns the row index or -1.
    /// </summary>
    private int binary(DataTable dt, int start, int end, long value)
    {
        int low = start;
        int high = end;
        int mid = end / 2;
        while (low <= high)
        {
            mid = (low + high) / 2;

            DataRow dr = dt.Rows[mid];
            if (Convert.ToInt64(dr["ipfromint"]) <= value && Convert.ToInt64(dr["iptoint"]) >= value)
            {
                return mid;
            }
            if (Convert.ToInt64(dr["ipfromint"]) > value)
                high = mid - 1;
            if (Convert.ToInt64(dr["ipfromint"]) < value)
                low = mid + 1;
        }

        return -1;
    }

    /// <summary>
    /// Writes the five login cookies, all under one shared domain. C_info holds the encrypted
    /// comma-joined user record, C_stat holds the user id, and the other cookies hold fixed flag
    /// values.
    /// </summary>
    private void WriteCookie(int UserIdx, string UserId, int Level, int IsVip, string Password, string RegisterIp,
                             int Stage, string UserName, int IsPhoto, int IsVideoApprove, int MySex, string IsHome)
    {
        HttpCookie cookieinfo = new HttpCookie("C_info");
        HttpCookie cookiesign = new HttpCookie("C_sign");
        HttpCookie cookiestat = new HttpCookie("C_stat");
        HttpCookie cookiefashion = new HttpCookie("C_fashion");
        HttpCookie cookieislock = new HttpCookie("C_islock");


        cookieinfo.Domain = "branora.example";
        cookiesign.Domain = "branora.example";
        cookiestat.Domain = "branora.example";
        cookiefashion.Domain = "branora.example";
        cookieislock.Domain = "branora.example";

        // Commas in the nickname are swapped for full-width commas so the record always splits
        // back into exactly 12 fields.
        string xUserName = UserName.Replace(",", "，");
        String txt_c = UserId + "," + UserIdx + "," + Level + "," + IsVip + "," + Password + "," + RegisterIp + "," +
                       Stage + "," + xUserName + "," + IsPhoto + "," + IsVideoApprove + "," + MySex + "," + IsHome;

        cookieinfo.Value = encrypttools.Encrypt(txt_c, encrypttools.myKey);
        cookiesign.Value = "1";
        cookiestat.Value = UserId;
        cookiefashion.Value = "0";
        cookieislock.Value = "0";

        Response.AppendCookie(cookieinfo);
        Response.AppendCookie(cookiesign);
        Response.AppendCookie(cookiestat);
        Response.AppendCookie(cookiefashion);
        Response.AppendCookie(cookieislock);

    }
}
