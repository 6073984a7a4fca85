/*
 * Lets a user pick a college and check that its retest setup is complete before opening the print
 * page for retest admission rules. The college list comes from zs_ss_yxsh for the current
 * admission year (zsnd in zs_dwxx), narrowed to the user's own college when the session names one.
 * Three buttons go to the setup pages. The print button checks three setup tables in a fixed order
 * and opens the print page only when all three have rows. It hands the chosen code to that page
 * through Session["yxsh"].
 */
using System;
using System.ComponentModel;
using System.Data;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class RetestAdmissionPage3 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton PrintButton;
		protected System.Web.UI.WebControls.ImageButton OptionButton; 
		protected System.Web.UI.WebControls.ImageButton DepartmentSetupButton;
		protected System.Web.UI.WebControls.ImageButton WeightSetupButton; 
		protected System.Web.UI.WebControls.ImageButton AdmissionRuleButton; 
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				BindYx();
		}

		private void BindYx()
		{
			// An empty session value means the user is not tied to a college, so every college for
			// the year is listed. The key must be present, since ToString is called on it
			// directly.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// Quotes are doubled so the value stays inside the SQL literal. With no wildcard
				// in the value, LIKE acts as an exact match on yxsh.
				this.DepartmentDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
				this.DepartmentDropDown.DataTextField="yxmc";
				this.DepartmentDropDown.DataValueField="yxsh";
				this.DepartmentDropDown.DataBind();
			}
			else
			{
				this.DepartmentDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
				this.DepartmentDropDown.DataTextField="yxmc";
				this.DepartmentDropDown.DataValueField="yxsh";
				this.DepartmentDropDown.DataBind();
			}
	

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
			this.DepartmentSetupButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnyxfsbzwh_Click);
			this.WeightSetupButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnzhcjqzwh_Click);
			this.AdmissionRuleButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnlqmpgzsz_Click);
			this.PrintButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnayxfmlsxfx_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnyxfsbzwh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("RetestLinePage.aspx");
		}

		private void btnzhcjqzwh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ScoreWeightSettingsPage.aspx");
		}

		private void btnlqmpgzsz_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../Admissions/AdmissionRuleSettingsPage.aspx");
		}

		private void btnayxfmlsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string nd=Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString().Replace("'","''");
			// This is stored before the checks. When a check fails, the session still holds the
			// code, but the print page is not opened.
			Session["yxsh"]=this.DepartmentDropDown.SelectedValue;
			// The three counts are checked in order: retest line standard, then score weights,
			// then ranking rules. Only the first missing one is reported, so the user fixes them
			// one at a time.
			if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(yxsh) from zs_ss_yxfsbzk where nd='"+nd+"'and yxsh='"+this.DepartmentDropDown.SelectedValue.Replace("'","''")+"'"))==0)
				PageCtrl.ShowMessage(this,"请先维护院系复试划线标准！");
			else
			{
				if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(yxsh) from zs_ss_zhcjxsb where nd='"+nd+"'and yxsh='"+this.DepartmentDropDown.SelectedValue.Replace("'","''")+"'"))==0)
					PageCtrl.ShowMessage(this,"请先维护综合成绩计算权重！");
				else
				{
					if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(yxsh) from zs_ss_xylqgzb where nd='"+nd+"'and yxsh='"+this.DepartmentDropDown.SelectedValue.Replace("'","''")+"'"))==0)
						PageCtrl.ShowMessage(this,"请先维护院系录取排名规则设置！");
					else
						this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('fslqxzwh_ss_print.aspx')</script>");
				}
			}

		}





	}
}
