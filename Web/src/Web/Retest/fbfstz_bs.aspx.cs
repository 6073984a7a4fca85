/*
 * Edits one faculty's notice stored in zs_fstzsz_bs: interview time, interview place and two
 * rich-text fields, fstz and fsxz. Each faculty has one row with no year, and a tjbj flag marks it
 * as submitted. Every request runs Gnkfsz, which reads the faculty's switch row in zs_ss_zykfsz. A
 * closed syzt sends the browser back; a closed czzt makes the form read-only. Saving updates an
 * existing row or inserts a new one. Submitting saves, sets tjbj to '1' and closes czzt, so the
 * form locks in the same response. Rich text is HTML-encoded when stored and decoded for display.
 */
namespace Web.Retest
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI;

    using Admissions5.SystemFramework;
    using Infragistics.WebUI.WebDataInput;

	public class DeclarationPublishPage : Page
	{
            protected System.Web.UI.WebControls.LinkButton cmdRefresh;
            protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
            protected System.Web.UI.WebControls.TextBox txtbszf;
            protected System.Web.UI.WebControls.TextBox txtbsxs;
            protected System.Web.UI.WebControls.TextBox txtmszf;
            protected System.Web.UI.WebControls.TextBox txtmsxs;
            protected System.Web.UI.WebControls.TextBox txtzsfs;
            protected System.Web.UI.WebControls.TextBox txtkyzff;
            protected System.Web.UI.WebControls.TextBox txtkyxss;
            protected System.Web.UI.WebControls.TextBox txtkyzf;
            protected System.Web.UI.WebControls.TextBox txtkyxs;
            protected System.Web.UI.WebControls.TextBox txttlxss;
            protected System.Web.UI.WebControls.TextBox txtbzz;
            protected System.Web.UI.WebControls.TextBox txttlxs;
            protected System.Web.UI.WebControls.TextBox txtbz;
            protected System.Web.UI.WebControls.Button btnGx;
            protected System.Web.UI.WebControls.TextBox txttlzf;
            protected System.Web.UI.WebControls.RadioButton rdo1;
            protected System.Web.UI.WebControls.RadioButton rdo2;
            protected System.Web.UI.WebControls.CheckBox chksftms;
            protected System.Web.UI.WebControls.DropDownList drpksfs;
            protected System.Web.UI.WebControls.DropDownList drpyx;
            protected System.Web.UI.WebControls.TextBox txtsj;
            protected System.Web.UI.WebControls.TextBox txtdd;
            protected HyperLink lnkExit;			
                protected System.Web.UI.WebControls.LinkButton btntj;
                protected LinkButton cmdAdd;
                protected Button btnUrl;
                protected FreeTextBoxControls.FreeTextBox txtFstz;
                protected FreeTextBoxControls.FreeTextBox txtfsxz;
                protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (! this.Page.IsPostBack)
			{
                // The confirm prompt is attached once; WebControl attributes are kept in view
                // state, so it stays on later postbacks. Cancelling the prompt stops the postback.
                btntj.Attributes.Add("onclick", "return confirm('提交后，院系不可以修改如需修改请与招办联系,确认提交吗?')");
                BindDrop();   
                // Gnkfsz runs after the dropdown is filled and before data loads. It runs again on
                // every postback, before any click handler, so the switches are enforced on each
                // request.
                Gnkfsz();
				BindData();	

							
			}
			else
				Gnkfsz();
		}

        private void BindDrop()
        {			
            BindYx();
        }
       
        #region 绑定院系

        private void BindYx()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // A faculty user sees only faculties matching the session code through like; an
                // empty code lists all faculties. A null session value makes ToString throw.
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            // The placeholder's empty value makes BindData search for yxsh = '', which normally
            // clears the form until a faculty is picked.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        #endregion

        private void BindData()
        {

            // Rows are keyed by faculty code alone; the first match fills the form.
            string sSql = "select * from zs_fstzsz_bs where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "'";
            DataSet rsData = new Admissions5.Component.Comm().GetList(sSql);

            if (rsData.Tables[0].Rows.Count > 0)
            {
                // mssj and msdz are cast directly, so a DBNull in either raises
                // InvalidCastException, while fstz and fsxz go through ToString.
                txtsj.Text = (string)rsData.Tables[0].Rows[0]["mssj"];
                txtdd.Text = (string)rsData.Tables[0].Rows[0]["msdz"];
                this.txtFstz.Text = GetHtmlDecode(rsData.Tables[0].Rows[0]["fstz"].ToString());
                this.txtfsxz.Text = GetHtmlDecode(rsData.Tables[0].Rows[0]["fsxz"].ToString());              
            }
            else
            {
                txtsj.Text = "";
                txtdd.Text = "";
                this.txtFstz.Text = "";
                this.txtfsxz.Text = "";                 

            }
            
        }
        /// <summary>
        /// Reverses the HtmlEncode applied in SaveAS so both editors receive the original markup.
        /// </summary>
        public string GetHtmlDecode(string sValue)
        {
            return (Server.HtmlDecode(sValue).ToString());
        }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.btnUrl.Click += new System.EventHandler(this.btnUrl_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.btntj.Click += new System.EventHandler(this.btntj_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

       

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
             
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            SaveAS();
            BindData();
            PageCtrl.ShowMessage(this,"保存成功!");
        

        }
        /// <summary>
        /// Finds the switch row by matching the concatenation of lb and gndm, for the session's
        /// faculty rather than the dropdown's. With no matching row, the page stays fully usable.
        /// </summary>
        private void Gnkfsz() //功能开放设置
        {
            DataTable dt = new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1fbfstz' and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'").Tables[0];
            if (dt.Rows.Count > 0)
            {
                // With syzt at "0", a message and a script that sends the browser back are
                // written. On the first load, binding still continues after this.
                if (dt.Rows[0]["syzt"].ToString() == "0")   //使用状态 0关 1开
                {
                    PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    Response.Write("<script language=javascript>history.back();</script>");
                    // On a postback, Response.End stops the request here, so no save or submit
                    // handler runs.
                    if (Page.IsPostBack) Response.End();
                }
                else if (dt.Rows[0]["czzt"].ToString() == "0")    //操作状态 1开 0关
                {
                    // Editing is closed but the page stays open: the save and submit buttons are
                    // disabled and all four inputs become read-only.
                    cmdAdd.Enabled = false;
                    btntj.Enabled = false;
                    txtsj.ReadOnly = true;
                    txtdd.ReadOnly = true;
                    txtFstz.ReadOnly = true;
                    txtfsxz.ReadOnly = true;
                }
            }                                  

        }
        /// <summary>
        /// Chooses among three cases by tjbj, where null counts as '0'. An unsubmitted row is
        /// updated and the form is reloaded. If the faculty has no row at all, a new row is
        /// inserted. A submitted row is still updated, without a reload here.
        /// </summary>
        private void SaveAS() //保存
        {
            // The scalar is converted to string before it is compared with "0".
            if (new Admissions5.Component.Comm().ExecuteScalar("select count(yxsh) from zs_fstzsz_bs where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "' and isnull(tjbj,'0')='0'").ToString() != "0")
            {
                new Admissions5.Component.Comm().ExecuteSql("update zs_fstzsz_bs set mssj='" + Admissions5.SystemFramework.Tools.SafeSql(this.txtsj.Text) + "',msdz='" + Admissions5.SystemFramework.Tools.SafeSql(this.txtdd.Text) + "',fstz='" + Tools.SafeSql(Server.HtmlEncode(this.txtFstz.Text)) + "',fsxz='" + Tools.SafeSql(Server.HtmlEncode(this.txtfsxz.Text)) + "' where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "'");
                BindData();
            }
            else if(new Admissions5.Component.Comm().ExecuteScalar("select count(yxsh) from zs_fstzsz_bs where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "' and isnull(tjbj,'0')='1'").ToString() =="0")
            {
                // Reached only when there is no unsubmitted row and no submitted row. The values
                // go in by position: faculty, time, place, encoded fstz, encoded fsxz, then '0'
                // and '0'.
                new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_fstzsz_bs select '" + Tools.SafeSql(drpyx.SelectedValue) + "','" + Admissions5.SystemFramework.Tools.SafeSql(this.txtsj.Text) + "','" + Admissions5.SystemFramework.Tools.SafeSql(this.txtdd.Text) + "','" + Tools.SafeSql(Server.HtmlEncode(this.txtFstz.Text)) + "','" + Tools.SafeSql(Server.HtmlEncode(this.txtfsxz.Text)) + "','0','0'");
            }
            else
            {
                // A submitted row gets the same update as in the first branch, and tjbj stays at
                // '1'.
                new Admissions5.Component.Comm().ExecuteSql("update zs_fstzsz_bs set mssj='" + Admissions5.SystemFramework.Tools.SafeSql(this.txtsj.Text) + "',msdz='" + Admissions5.SystemFramework.Tools.SafeSql(this.txtdd.Text) + "',fstz='" + Tools.SafeSql(Server.HtmlEncode(this.txtFstz.Text)) + "',fsxz='" + Tools.SafeSql(Server.HtmlEncode(this.txtfsxz.Text)) + "' where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "'");
            }
        }

        /// <summary>
        /// Order matters here. The save writes the current text, tjbj marks the row as submitted,
        /// czzt closes editing, and then Gnkfsz reads the new switch state and locks the form
        /// before the reload.
        /// </summary>
        private void btntj_Click(object sender, System.EventArgs e)
        {
            SaveAS();
            new Admissions5.Component.Comm().ExecuteSql("update zs_fstzsz_bs set tjbj='1' where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "'");
            // The switch is closed for the session's faculty, while tjbj was set for the
            // dropdown's faculty; for a faculty user these are the same.
            new Admissions5.Component.Comm().ExecuteSql("update zs_ss_zykfsz set czzt=0 where lb+gndm='B1fbfstz' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'");  //操作状态为关
            Gnkfsz();
            BindData();
            PageCtrl.ShowMessage(this, "提交成功!");
        }

        private void btnUrl_Click(object sender, System.EventArgs e)
        {
            // Opens yxjkxx_bs.aspx in a new window through a startup script registered under key
            // "1", which runs when the returned page loads in the browser.
            string sScript = String.Empty;
            sScript = "yxjkxx_bs.aspx";
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + sScript + "')</script>");
        }
	}
}
