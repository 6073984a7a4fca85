/*
 * Provides a department drop-down that pages embed and fill by calling BindDrop. The choices are
 * narrowed by the department code in Session "Zsgl_LoginUserYx". Two cookies carry state between
 * requests. "Zs_SearchYxAuto" records whether auto-selection was requested. When it is on, reading
 * yxValue or yxText saves the current choice to "Zs_SearchYx", and a later BindDrop(true) restores
 * that choice.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.WebControl
{
	/// <summary>
	///		SearchYx 的摘要说明。
	/// </summary>
	public class SearchYx : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
	
		#region 属性
		public string yxValue
		{
			set{SetYxValue(value);}
			// The getter has a side effect: when the auto flag from the previous request is true,
			// it writes the selection cookie before returning the value.
			get{if(GetAutoCookie())SaveSelCookie();return drpyx.SelectedValue;}
		}
		public string yxText
		{
			// FindByText picks the first item with matching text. When no item matches, the
			// selection is left unchanged.
			set{ListItem li=drpyx.Items.FindByText(value);if(li!=null)drpyx.SelectedIndex=drpyx.Items.IndexOf(li);}
			get{if(GetAutoCookie())SaveSelCookie();return drpyx.SelectedItem.Text;}
		}
		#endregion


		#region 页面加载初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion


		#region 设置下拉
		private void SetYxValue(string id)
		{	//根据提供的值设置下拉的显示
			// Setting i to Count ends the loop after the first match. An unknown id leaves the
			// current selection as it was.
			for(int i=0;i<drpyx.Items.Count;i++)
			{
				if(drpyx.Items[i].Value==id)
				{
					drpyx.ClearSelection();
					drpyx.Items[i].Selected=true;
					i=drpyx.Items.Count;
				}
			}
		}
		public void BindDrop(bool bAutoIni)
		{
			//绑定下拉
			string ssxh=Admissions5.SystemFramework.Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select xwhbh from py_xs where xsbh='"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"'"),"").ToString();
			// Session "Zsgl_LoginUserYx" must be set before BindDrop is called, since it is read
			// with ToString. ssxh holds that department's xwhbh, or "" when no row is found.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// A department whose xwhbh differs from its own code gets only itself. LIKE
				// without wildcards matches the exact code.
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
					// A department whose xwhbh equals its own code gets every department under it,
					// excluding code '990'.
					drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and xsbh<>'990')").Tables[0].DefaultView;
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
			
			// Only unrestricted users get the empty placeholder, so restricted users always have a
			// real department selected.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定完成以后，自动初始化，绑定院系专业的查询控件同样拥有这个功能
			if(bAutoIni)AutoIni();
			//还要保存自动设置的值，以便于使用SetYxValue这个属性的时候，这个控件能够明白他到底是不是要保存选项!!!
			SaveAutoCookie(bAutoIni);
		}
		#endregion

		#region 自动选择方法(ini前缀代表内部使用方法)
		private void AutoIni()
		{
			//调用这个方法将设置自动选择的值、再最早Cookie中保存
			HttpCookie bCookie=Request.Cookies["Zs_SearchYx"];
			if(bCookie!=null)
			{
				// The cookie is read after binding, so the items it selects already exist.
				SetYxValue(bCookie.Values["Zs_yxid"].ToString());
			}
		}
		#endregion

		#region 追加Cookie方法
		private void SaveSelCookie()
		{
			//追加Cookie
			HttpCookie bCookie=new HttpCookie("Zs_SearchYx");
			bCookie.Values.Add("Zs_yxid",drpyx.SelectedValue);
			Response.AppendCookie(bCookie);
		}
		private void SaveAutoCookie(bool bAutoIni)
		{
			//追加Cookie
			HttpCookie bCookie=new HttpCookie("Zs_SearchYxAuto");
			bCookie.Values.Add("Zs_auto",bAutoIni.ToString());
			Response.AppendCookie(bCookie);
		}
		private bool GetAutoCookie()
		{
			HttpCookie bCookie=Request.Cookies["Zs_SearchYxAuto"];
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
	}
}
