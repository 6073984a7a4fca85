/*
 * Edits one applicant record in zs_tmsxxb, picked by the "id" query-string value. On the first
 * request the page fills the lookup lists and then copies the record's columns into the controls.
 * The applied-major list depends on the chosen applied college, so it is rebuilt whenever that
 * college is set: during loading and when the user changes it. Saving builds one UPDATE statement
 * from every control and targets the id kept in lblid. A failed save shows the database error; a
 * successful one shows a confirmation.
 */
#region

using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

#endregion

namespace Web.Tmsgl
{
    public class sqxxedit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox AwardsTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected System.Web.UI.WebControls.DropDownList AppliedMajorDropDown;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.DropDownList AppliedCollegeDropDown;
        protected System.Web.UI.WebControls.TextBox WorkUnitAddressTextBox;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.TextBox PostalCodeTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox WorkUnitTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox PhoneTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator18;
        protected System.Web.UI.WebControls.DropDownList QualificationFlagDropDown;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
        protected System.Web.UI.WebControls.TextBox MajorRankTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
        protected System.Web.UI.WebControls.TextBox MajorHeadcountTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
        protected System.Web.UI.WebControls.TextBox GraduateMajorTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected System.Web.UI.WebControls.DropDownList GraduateCollegeDropDown;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
        protected System.Web.UI.WebControls.TextBox IdNumberTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
        protected System.Web.UI.WebControls.DropDownList GenderDropDown;
        /// <summary>
        /// Holds the id of the loaded row; SaveData uses its text in the WHERE clause, and the
        /// label's view state carries it across postbacks.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblid;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.TextBox NameTextBox;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.TextBox txtcet4;
        protected System.Web.UI.WebControls.TextBox txtcet6;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;



        /// <summary>
        /// Binding runs only on the first request, because on postbacks view state already holds
        /// the lists and the user's edits, and rebinding would overwrite them. BindDrop must come
        /// before BindData, since BindData selects items that only exist once the lists are filled.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null becomes the empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void BindDrop()
        {
            Comm comm = new Comm();

            //加载毕业院校
            GraduateCollegeDropDown.DataSource = comm.GetList("select yxmc,yxdm from dm_gdyxdw order by yxmc");
            GraduateCollegeDropDown.DataTextField = "yxmc";
            GraduateCollegeDropDown.DataValueField = "yxdm";
            GraduateCollegeDropDown.DataBind();
            // The placeholder goes at index 0 with an empty value, so an unchosen list yields an
            // empty SelectedValue.
            GraduateCollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

            //加载报考高校
            AppliedCollegeDropDown.DataSource = comm.GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
            AppliedCollegeDropDown.DataTextField = "yxmc";
            AppliedCollegeDropDown.DataValueField = "yxsh";
            AppliedCollegeDropDown.DataBind();
            AppliedCollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

            //加载报考专业
            AppliedMajorDropDown.DataSource = comm.GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + EscapeSql(AppliedCollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            AppliedMajorDropDown.DataTextField = "zymc";
            AppliedMajorDropDown.DataValueField = "zydm";
            AppliedMajorDropDown.DataBind();
            AppliedMajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));



        }


        /// <summary>
        /// Loads the record whose id matches the query string. If no row matches, the controls keep
        /// their defaults and lblid keeps its markup text.
        /// </summary>
        private void BindData()
        {
            string strSQL = "select * from zs_tmsxxb where id='" + EscapeSql(Request.QueryString["id"]) + "'";
            DataSet ds = new Comm().GetList(strSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                lblid.Text = Tools.IsNull(ds.Tables[0].Rows[0]["id"], "").ToString();

                NameTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["xm"], "").ToString();
                PageCtrl.SetDrpValue(GenderDropDown, Tools.IsNull(ds.Tables[0].Rows[0]["xb"], "").ToString());
                BirthDateEdit.Text = Tools.IsNull(ds.Tables[0].Rows[0]["csrq"], "").ToString();
                IdNumberTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["sfzh"], "").ToString();
                // Selecting by the stored code works only because BindDrop has already filled this
                // list.
                PageCtrl.SetDrpValue(GraduateCollegeDropDown, ds.Tables[0].Rows[0]["byyx"].ToString());


                GraduateMajorTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["byzy"], "").ToString();
                MajorHeadcountTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["bzyrs"], "").ToString();
                MajorRankTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["bzypm"], "").ToString();
                PageCtrl.SetDrpValue(QualificationFlagDropDown, ds.Tables[0].Rows[0]["sfqhb"].ToString());
                txtcet4.Text = Tools.IsNull(ds.Tables[0].Rows[0]["cet4cj"], "").ToString();
                txtcet6.Text = Tools.IsNull(ds.Tables[0].Rows[0]["cet6cj"], "").ToString();
                PhoneTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["lxdh"], "").ToString();
                WorkUnitTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["tmzgbm"], "").ToString();
                PostalCodeTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["yzbm"], "").ToString();
                WorkUnitAddressTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["zgbmtxdz"], "").ToString();

                // Order matters here: select the stored college, rebuild the majors for that
                // college, then select the stored major. The stored major code exists in the list
                // only after the rebuild.
                PageCtrl.SetDrpValue(AppliedCollegeDropDown, Tools.IsNull(ds.Tables[0].Rows[0]["sqyxsh"], "").ToString());
                AppliedMajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + EscapeSql(AppliedCollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
                AppliedMajorDropDown.DataTextField = "zymc";
                AppliedMajorDropDown.DataValueField = "zydm";
                AppliedMajorDropDown.DataBind();
                AppliedMajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
                PageCtrl.SetDrpValue(AppliedMajorDropDown, Tools.IsNull(ds.Tables[0].Rows[0]["sqzydm"], "").ToString());
                AwardsTextBox.Text = Tools.IsNull(ds.Tables[0].Rows[0]["sqrhjqk"], "").ToString();
            }

        }



        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and click handlers are attached
        /// before those events fire.
        /// </summary>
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.AppliedCollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpsqyx_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        //保存数据
        private bool SaveData()
        {
            // Every editable column is written as a quoted string literal, numeric-looking ones
            // such as bzyrs and bzypm included. Some free-text values also pass through
            // Tools.StringToAlert before escaping; dropdown values and a few text boxes are only
            // escaped.
            string SQL;
            SQL = "Update zs_tmsxxb";
            SQL += " set xm='" + EscapeSql(Tools.StringToAlert(NameTextBox.Text)) + "',";
            SQL += "xb='" + EscapeSql(GenderDropDown.SelectedValue) + "',";
            SQL += "csrq='" + EscapeSql(BirthDateEdit.Text) + "',";
            SQL += "sfzh='" + EscapeSql(Tools.StringToAlert(IdNumberTextBox.Text.Trim())) + "',";
            SQL += "byyx='" + EscapeSql(GraduateCollegeDropDown.SelectedValue) + "',";
            SQL += "byzy='" + EscapeSql(GraduateMajorTextBox.Text) + "',";
            SQL += "bzyrs='" + EscapeSql(MajorHeadcountTextBox.Text) + "',";
            SQL += "bzypm='" + EscapeSql(MajorRankTextBox.Text) + "',";
            SQL += "sfqhb='" + EscapeSql(QualificationFlagDropDown.SelectedValue) + "',";
            SQL += "cet4cj='" + EscapeSql(Tools.StringToAlert(txtcet4.Text)) + "',";
            SQL += "cet6cj='" + EscapeSql(Tools.StringToAlert(txtcet6.Text)) + "',";
            SQL += "lxdh='" + EscapeSql(Tools.StringToAlert(PhoneTextBox.Text)) + "',";
            SQL += "tmzgbm='" + EscapeSql(Tools.StringToAlert(WorkUnitTextBox.Text)) + "',";
            SQL += "yzbm='" + EscapeSql(PostalCodeTextBox.Text) + "',";
            SQL += "zgbmtxdz='" + EscapeSql(Tools.StringToAlert(WorkUnitAddressTextBox.Text)) + "',";

            SQL += "sqyxsh='" + EscapeSql(AppliedCollegeDropDown.SelectedValue) + "',";
            SQL += "sqzydm='" + EscapeSql(AppliedMajorDropDown.SelectedValue) + "',";
            // The target row is the one whose id was shown in lblid when the page loaded, not the
            // current query string.
            SQL += "sqrhjqk='" + EscapeSql(Tools.StringToAlert(AwardsTextBox.Text)) + "' where id='" + EscapeSql(lblid.Text) + "'";

            // Returns true whenever ExecuteSql does not throw, so an update that matches no row
            // still counts as saved.
            try
            {
                new Comm().ExecuteSql(SQL);
                return true;
            }
            catch (Exception e)
            {
                // The exception text goes through Tools.StringToAlert before display. Returning
                // false keeps cmdAdd_Click from showing the success message.
                PageCtrl.ShowMessage(this, "保存时发生错误,错误信息:" + Tools.StringToAlert(e.Message));
                return false;
            }

        }

        /// <summary>
        /// Saves and confirms. Failures are reported inside SaveData, so only success is handled
        /// here.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            if (SaveData())
                PageCtrl.ShowMessage(this, "保存成功!");
        }

        /// <summary>
        /// Runs on a postback in which the applied college changed. It repeats the major query for
        /// the new college, and the rebuilt list leaves the placeholder selected, discarding the
        /// major chosen before.
        /// </summary>
        private void drpsqyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            AppliedMajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and yxsh='" + EscapeSql(AppliedCollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            AppliedMajorDropDown.DataTextField = "zymc";
            AppliedMajorDropDown.DataValueField = "zydm";
            AppliedMajorDropDown.DataBind();
            AppliedMajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
    }
}
