/*
 * Provides four reports, each printable in a new browser window or downloadable as a CSV file.
 * BindDrop fills three drop-down lists on the first request only, and view state keeps their items
 * and selections on later postbacks. The image buttons put the current selection in session state
 * and register a startup script that opens a separate print page. The link buttons read zsnd from
 * zs_dwxx, run a stored procedure with that value and the selection, bind the rows to a grid and
 * write the CSV built from that grid into the response. The back button redirects to
 * RetestStandardPage2.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class ExportReportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton PrintXkmlButton;
		protected System.Web.UI.WebControls.ImageButton PrintCategoryButton;
		protected System.Web.UI.WebControls.DropDownList CategoryDropDown;
		protected System.Web.UI.WebControls.ImageButton PrintYxfmlsButton;
		protected System.Web.UI.WebControls.ImageButton PrintHxlbButton;
		protected System.Web.UI.WebControls.ImageButton PeriodButton;
		protected System.Web.UI.WebControls.ImageButton BackToSettingsButton;
		protected System.Web.UI.WebControls.DropDownList XkmlHxlbDropDown;
		protected System.Web.UI.WebControls.DropDownList HxlbDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		/// <summary>
		/// Each of dgData1 to dgData4 is bound only by its export handler, in the same request that
		/// exports it, so a grid holds data just for that request.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.DataGrid dgData2;
		protected System.Web.UI.WebControls.DataGrid dgData3;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and click handlers are attached
		/// before ASP.NET raises those events.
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
			this.BackToSettingsButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnmnhxsz_Click);
			this.PrintXkmlButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnazxkmlsxfx_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.PrintCategoryButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnamlfyxsxfx_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.PrintYxfmlsButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnayxfmlsxfx_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.PrintHxlbButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnayxhzsxfx_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Rebinding on a postback would reset each list to its first item before the click
				// handler reads SelectedValue, so binding happens on the first request only.
				BindDrop();
			}
		}
		private void BindDrop()
		{
			// Each item shows the code and the description joined by a space and posts back only
			// the code. Binding the returned set itself uses its first table.
			CategoryDropDown.DataSource=new Comm().GetList("select zydm+' '+zyms zyms,zydm from zs_ss_xxfsbzk where hxlb='01' and ksfsm='21' order by zydm");
			CategoryDropDown.DataTextField="zyms";
			CategoryDropDown.DataValueField="zydm";
			CategoryDropDown.DataBind();
			// The blank-valued first item lets the user choose no category; the handlers replace
			// that empty value with '%'.
			CategoryDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			// Both hxlb lists get the same dm_hxlb rows and have no blank item, so a row is always
			// selected unless the query returns nothing; then SelectedValue is "".
			XkmlHxlbDropDown.DataSource=new Comm().GetList("select * from dm_hxlb where hxlbdm in('05','06','07')").Tables[0].DefaultView;
			XkmlHxlbDropDown.DataTextField="hxmc";
			XkmlHxlbDropDown.DataValueField="hxlbdm";
			XkmlHxlbDropDown.DataBind();
			HxlbDropDown.DataSource=new Comm().GetList("select * from dm_hxlb where hxlbdm in('05','06','07')").Tables[0].DefaultView;
			HxlbDropDown.DataTextField="hxmc";
			HxlbDropDown.DataValueField="hxlbdm";
			HxlbDropDown.DataBind();		
		}

		private void btnazxkmlsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The session value is set during this postback, before the browser runs the
			// window.open script, so it is already stored when the new window requests its page.
			Session["xkmlsxfx_hxlb"]=XkmlHxlbDropDown.SelectedValue;
			// Every handler registers its script under the key "1". Only one click event runs per
			// postback, so two scripts never share that key in one request.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('xkmlsxfx_print.aspx')</script>");
		}

		private void btnamlfyxsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			// Example: with "--请选择--" selected, SelectedValue is "" and the char '%' is stored;
			// choosing a category stores its code string.
			if(CategoryDropDown.SelectedValue=="")
				Session["mlfyxsxfx_ml"]='%';
			else
				Session["mlfyxsxfx_ml"]=CategoryDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('mlfyxsxfx_print.aspx')</script>");
			
		}

		private void btnayxfmlsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlike the other print buttons, this one stores no selection in session.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('yxfmlsxfx_print.aspx')</script>");		
		}

		private void btnayxhzsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["yxhzsffx_hxlb"]=HxlbDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('yxhzsxfx_print.aspx')</script>");		
		}

		private void btnmnhxsz_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("RetestStandardPage2.aspx");
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// zsnd is read again on every export. Whatever Tools.IsDBNull returns for the scalar,
			// with "" as its fallback argument, becomes @nd as text.
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			SqlParameter[] parms=new SqlParameter[2];
			parms[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@hxlb",SqlDbType.VarChar);
			parms[0].Value=nd;
			parms[1].Value=XkmlHxlbDropDown.SelectedValue;
			// Only the default view of the first table is bound, so any further result sets from
			// the procedure are not used.
			dgData1.DataSource=new Comm().ExecuteStored("p_ss_axkmlsxfx_proc",parms).Tables[0].DefaultView;
			dgData1.DataBind();
			string fileNm="azxkwlsxfx";
			// The column range 0 to Columns.Count-1 covers every declared grid column. The string
			// that ExportDvToCsvFile returns is written straight into this response.
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData1,0,dgData1.Columns.Count-1,fileNm));		
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			SqlParameter[] parms=new SqlParameter[2];
			parms[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@xkdm",SqlDbType.VarChar);
			parms[0].Value=nd;
			// Same rule as the print button: an empty category becomes '%'.
			if(CategoryDropDown.SelectedValue=="")
				parms[1].Value='%';
			else
				parms[1].Value=CategoryDropDown.SelectedValue;
			dgData2.DataSource=new Comm().ExecuteStored("p_ss_amlfyxsxfx_proc",parms).Tables[0].DefaultView;
			dgData2.DataBind();
			string fileNm="amlfyxsxfx";
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData2,0,dgData2.Columns.Count-1,fileNm));		
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			SqlParameter[] parms=new SqlParameter[2];
			parms[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			parms[0].Value=nd;
			// No list filters this report, so @yxsh is always "%".
			parms[1].Value="%";
			dgData3.DataSource=new Comm().ExecuteStored("p_ss_ayxfmlsxfx_proc",parms).Tables[0].DefaultView;
			dgData3.DataBind();
			string fileNm="ayxfmlsxfx";
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData3,0,dgData3.Columns.Count-1,fileNm));		
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			SqlParameter[] parms=new SqlParameter[2];
			parms[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@hxlb",SqlDbType.VarChar);
			parms[0].Value=nd;
			// The CSV uses the same HxlbDropDown selection that the print button stores under
			// yxhzsffx_hxlb, so both outputs agree.
			parms[1].Value=HxlbDropDown.SelectedValue;
			dgData4.DataSource=new Comm().ExecuteStored("p_ss_ayxhzsxfx_proc",parms).Tables[0].DefaultView;
			dgData4.DataBind();
			string fileNm="ayxhzsxfx";
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData4,0,dgData4.Columns.Count-1,fileNm));		
		}
		




	}
}
