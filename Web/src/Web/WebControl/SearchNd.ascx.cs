using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.WebControl
{
	/// <summary>
	///		SearchNd: the admissions-year picker of the query pages, built like SearchYx: the years
	///		of the registrations and the current admissions year, newest first; with auto-init the
	///		last year chosen is restored from a cookie.
	/// </summary>
	public class SearchNd : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList drpnd;

		#region 属性
		public string NdValue
		{
			set{Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpnd ,value);}
			get{if(GetAutoCookie())SaveSelCookie();return drpnd.SelectedValue;}
		}
		#endregion

		#region 绑定下拉
		public void BindDrop(bool bAutoIni)
		{
			drpnd.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
			if(bAutoIni)AutoIni();
			SaveAutoCookie(bAutoIni);
		}
		#endregion

		#region 自动选择方法
		private void AutoIni()
		{
			HttpCookie bCookie=Request.Cookies["Zs_SearchNd"];
			if(bCookie!=null && bCookie.Values["Zs_nd"]!=null)
				NdValue=bCookie.Values["Zs_nd"];
		}
		#endregion

		#region 追加Cookie方法
		private void SaveSelCookie()
		{
			HttpCookie bCookie=new HttpCookie("Zs_SearchNd");
			bCookie.Values.Add("Zs_nd",drpnd.SelectedValue);
			Response.AppendCookie(bCookie);
		}
		private void SaveAutoCookie(bool bAutoIni)
		{
			HttpCookie bCookie=new HttpCookie("Zs_SearchNdAuto");
			bCookie.Values.Add("Zs_auto",bAutoIni.ToString());
			Response.AppendCookie(bCookie);
		}
		private bool GetAutoCookie()
		{
			HttpCookie bCookie=Request.Cookies["Zs_SearchNdAuto"];
			bool auto;
			return bCookie!=null && bool.TryParse(bCookie.Values["Zs_auto"], out auto) && auto;
		}
		#endregion
	}
}
