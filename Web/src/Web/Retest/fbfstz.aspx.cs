/*
 * Edits one faculty's retest notice for a chosen year: interview time, interview place and a
 * rich-text description stored in zs_fstzsz. On first load the year list is filled, then the
 * faculty list for that year, then the stored row for that pair is shown. Changing the year
 * rebinds the faculties before reloading data, because both the faculty query and the data query
 * read the current dropdown selections. Saving updates the row for the year and faculty pair when
 * one exists and inserts it otherwise. The description is HTML-encoded when stored, and
 * GetHtmlDecode reverses this for display.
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

	public class PublishDescriptionPage : Page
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
            protected System.Web.UI.WebControls.DropDownList drpnd;
            protected System.Web.UI.WebControls.DropDownList drpyx;
            protected System.Web.UI.WebControls.TextBox txtsj;
            protected System.Web.UI.WebControls.TextBox txtdd;

            protected FreeTextBoxControls.FreeTextBox txtContext; 
            protected HyperLink lnkExit;
            protected LinkButton cmdAdd;
            protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
	

		/// <summary>
		/// Binding only on the first request keeps the user's dropdown choices and edits across
		/// postbacks; the event handlers rebind when a selection changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{



			// 在此处放置用户代码以初始化页面
			if (! this.Page.IsPostBack)
			{
                BindDrop();               
				BindData();	
							
			}
		}

       

        /// <summary>
        /// BindNd must run before BindYx, because the faculty query filters on the selected year.
        /// </summary>
        private void BindDrop()
        {
            BindNd();
            BindYx();
        }
        #region 绑定年度
        private void  BindNd()
		{
			// Years come from both zs_sbm and zs_dwxx, deduplicated by the union and sorted newest
			// first, so the newest year is selected by default.
			drpnd.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField="nd";
            drpnd.DataValueField="nd";
            drpnd.DataBind();			
		}
        #endregion

        #region 绑定院系
        private void BindYx()
        {
            // A user whose session holds a faculty code sees only faculties matching it through
            // like; an empty code shows every faculty for the year. A null session value makes
            // ToString throw.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + Tools.SafeSql(drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + Tools.SafeSql(drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }

            // Only the all-faculty list gets the leading placeholder. Its empty value makes
            // BindData look for yxsh = '', which normally finds nothing and clears the fields.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        #endregion

        private void BindData()
        {

            // One row is expected per year and faculty pair; only the first match is read.
            string sSql = "select * from zs_fstzsz where nd='" + Tools.SafeSql(drpnd.SelectedValue) + "' and yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "'";
            DataSet rsData = new Admissions5.Component.Comm().GetList(sSql);

            if (rsData.Tables[0].Rows.Count > 0)
            {
                // mssj and msdz are cast directly, so a DBNull in either raises
                // InvalidCastException, whereas sm goes through ToString and becomes an empty
                // string.
                txtsj.Text = (string)rsData.Tables[0].Rows[0]["mssj"];
                txtdd.Text = (string)rsData.Tables[0].Rows[0]["msdz"];
                txtContext.Text =GetHtmlDecode(rsData.Tables[0].Rows[0]["sm"].ToString());
               

            }
            else
            {
                txtsj.Text = "";
                txtdd.Text = "";
                txtContext.Text ="";
              
            }            
        }
         /// <summary>
         /// Undoes the HtmlEncode applied in SaveAS so the editor receives the original markup.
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
            this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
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

        /// <summary>
        /// Saves first, then reloads from the database so the form shows what was actually stored.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            SaveAS();
            BindData();
            PageCtrl.ShowMessage(this,"保存成功!");
        

        }
        /// <summary>
        /// nd and yxsh together identify the row; any count other than "0" selects the update path.
        /// </summary>
        private void SaveAS() //保存
        {
            if (new Admissions5.Component.Comm().ExecuteScalar("select count(nd) from zs_fstzsz where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "' and nd='" + Tools.SafeSql(drpnd.SelectedValue) + "'  ") !="0")
            {
                // Besides time, place and description, the update also sets tmsfs to an empty
                // string.
                new Admissions5.Component.Comm().ExecuteSql("update zs_fstzsz set mssj='" + Admissions5.SystemFramework.Tools.StringToAlert(this.txtsj.Text) + "',msdz='" + Admissions5.SystemFramework.Tools.SafeSql(this.txtdd.Text) + "',tmsfs='',sm='" + Tools.SafeSql(Server.HtmlEncode(this.txtContext.Text)) + "' where yxsh='" + Tools.SafeSql(drpyx.SelectedValue) + "' and nd='" + Tools.SafeSql(drpnd.SelectedValue) + "'  ");
                BindData();
            }
            else
            {


                // The insert supplies values by position: year, faculty, time, place, encoded
                // description, an empty string, then '0' and '0'. It therefore depends on the
                // table's column order.
                new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_fstzsz select '" + Tools.SafeSql(drpnd.SelectedValue) + "','" + Tools.SafeSql(drpyx.SelectedValue) + "','" + Admissions5.SystemFramework.Tools.SafeSql(this.txtsj.Text) + "','" + Admissions5.SystemFramework.Tools.SafeSql(this.txtdd.Text) + "','" + Tools.SafeSql(Server.HtmlEncode(this.txtContext.Text)) + "','','0','0'");
                
            }
        }

        /// <summary>
        /// The faculty list is rebuilt for the new year first, so BindData queries with a faculty
        /// that belongs to that year.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
           
            BindData();
        }
	}
}
