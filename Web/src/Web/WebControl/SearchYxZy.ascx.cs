/*
 * Provides linked department and major drop-downs that a page embeds and fills with BindDrop. The
 * department list is narrowed by Session "Zsgl_LoginUserYx". The major list is then rebuilt for
 * the chosen department, by BindDropZy or on a department change. The cookie "Zs_SearchYxZyAuto"
 * stores the auto flag. While that flag is on, reading any property saves both selections to
 * "Zs_SearchYxZy", and BindDrop(true) restores them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.WebControl
{
	/// <summary>
	///		SearchYxZy 的摘要说明。
	/// </summary>
	public class SearchYxZy : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
	
		#region 属性
		public string yxValue
		{
			set{Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpyx ,value);}
			// Every getter saves both selections together, not just the one being read, when the
			// previous auto flag is true.
			get{if(GetAutoCookie())SaveSelCookie();return drpyx.SelectedValue;}
		}
		public string zyValue
		{
			set{Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpzy ,value);}
			get{if(GetAutoCookie())SaveSelCookie();return drpzy.SelectedValue;}
		}
		public string yxText
		{
			set{ListItem li=drpyx.Items.FindByText(value);if(li!=null)drpyx.SelectedIndex=drpyx.Items.IndexOf(li);}
			get{if(GetAutoCookie())SaveSelCookie();return drpyx.SelectedItem.Text;}
		}
		public string zyText
		{
			set{ListItem li=drpzy.Items.FindByText(value);if(li!=null)drpzy.SelectedIndex=drpzy.Items.IndexOf(li);}
			get{if(GetAutoCookie())SaveSelCookie();return drpzy.SelectedItem.Text;}
		}
		#endregion

		#region 页面加载初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion


		#region 绑定下拉
		public void BindDrop(bool bAutoIni)
		{
			//绑定下拉
			//其它院系 绑定本院系 和 所有下属机构
			string ssxh=Admissions5.SystemFramework.Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select xwhbh from py_xs where xsbh='"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"'"),"").ToString();
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// When the login department is not its own parent, only that exact code is listed.
				if(Session["Zsgl_LoginUserYx"].ToString()!=ssxh)
				{
					//因为同一单位可以有多个院系，所以查到单位后绑定本单位院系
					drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs where xsbh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by xsbh").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
				else
				{
					// When the login department is its own parent, it and every department under
					// it are listed.
					drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"')").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();

			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定完成以后，自动初始化
			if(bAutoIni)AutoYxIni();
			//还要保存自动设置的值，以便于使用SetYxValue(value)这个属性的时候，这个控件能够明白他到底是不是要保存选项!!!
			SaveAutoCookie(bAutoIni);

			//绑定专业
			BindDropZy(bAutoIni);

		}
		//绑定专业
		private void BindDropZy(bool bAutoIni)
		{
			// Only majors linked to the selected department with xslb '0' are listed. An empty
			// department value finds none, leaving only the placeholder.
			string sSql="select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='"+drpyx.SelectedValue.Replace("'","''")+"' and xslb='0') order by zydm";

			
			drpzy.DataSource=new Admissions5.Component.Comm().GetList(sSql).Tables[0].DefaultView;
			drpzy.DataTextField="mc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			// The major list always starts with an empty placeholder, unlike the department list.
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			if(bAutoIni)AutoZyIni();
			SaveAutoCookie(bAutoIni);
		}
		#endregion

		#region 自动选择方法
		private void AutoYxIni()
		{
			//调用这个方法将设置自动选择的值、再最早Cookie中保存
			HttpCookie bCookie=Request.Cookies["Zs_SearchYxZy"];
			if(bCookie!=null)
			{
				// The restored department is in place before BindDropZy(false) lists its majors.
				// The saved major is applied later, when BindDrop calls BindDropZy with the
				// caller's flag.
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpyx , bCookie.Values["Zs_yxid"].ToString());
				//绑定院系专业课程的专业的方法
				BindDropZy(false);
			}
		}
		private void AutoZyIni()
		{
			HttpCookie bCookie=Request.Cookies["Zs_SearchYxZy"];
			if(bCookie!=null)
			{
				// When no item has the saved major value, the placeholder selection is left to
				// SetDrpValue's handling.
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpzy ,bCookie.Values["Zs_zyid"].ToString());
			}
		}
		#endregion

		#region 追加Cookie方法
		private void SaveSelCookie()
		{
			//追加Cookie
			HttpCookie bCookie=new HttpCookie("Zs_SearchYxZy");
			bCookie.Values.Add("Zs_yxid",drpyx.SelectedValue);
			bCookie.Values.Add("Zs_zyid",drpzy.SelectedValue);
			Response.AppendCookie(bCookie);
		}
		private void SaveAutoCookie(bool bAutoIni)
		{
			//追加Cookie
			HttpCookie bCookie=new HttpCookie("Zs_SearchYxZyAuto");
			bCookie.Values.Add("Zs_auto",bAutoIni.ToString());
			Response.AppendCookie(bCookie);
		}
		private bool GetAutoCookie()
		{
			HttpCookie bCookie=Request.Cookies["Zs_SearchYxZyAuto"];
			if(bCookie!=null)
				return bool.Parse(bCookie.Values["Zs_auto"].ToString());
			else
				return false;
		}
		#endregion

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// The auto flag from the request decides whether the saved major is reapplied after the
		/// list is rebuilt.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//这个方法用来实现动态改变专业
			BindDropZy(GetAutoCookie());
		}
	}
}
