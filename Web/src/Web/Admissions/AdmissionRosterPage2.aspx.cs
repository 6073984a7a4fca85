/*
 * Lists admitted candidates (rows of zs_ss_lqb with lqbj='1') in a paged, sortable grid, filtered
 * by year, college, major, admission category and an inclusive candidate-number range. Binddrop
 * fills the cascading drop-downs in year → college → major order, because each list's query reads
 * the selected value of the one before it. BindData builds the SQL from the current filters,
 * queries through Comm.GetList and binds one page of the result. Session keeps the state between
 * postbacks: the 1-based page number, the sort expression, and the last query text that the print
 * page reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;

namespace Web.Admissions
{	
	public class AdmissionRosterPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.CheckBox Chktxdz;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drplqlb;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjsrq;
		protected string sFileName;

		/// <summary>
		/// The lists and grid are filled only on the first request; on postbacks the controls keep
		/// their view state and only the event handlers rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				Binddrop();
				BindData();				
			}
		}

		private void Binddrop()
		{
			// Order matters: BindYx filters by drpnd.SelectedValue and BindZy by
			// drpyx.SelectedValue, so each list must be bound before the one that depends on it.
			BindNd();
			BindYx();
			BindZy();

			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();			
			drplqlb.DataSource = comm.GetList("select lqlbm,lqlbmc from dm_lqlb order by lqlbm");
			drplqlb.DataTextField="lqlbmc";
			drplqlb.DataValueField="lqlbm";				
			drplqlb.DataBind(); 
			// The leading item has an empty value, and BindData adds no category condition when
			// the selected value is empty.
			drplqlb.Items.Insert(0,new ListItem("--请选择--",""));

		}

		private void BindNd()
		{
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();			
			// Years come from both admission rows and unit info, newest first. No blank item is
			// added, so the newest year is selected by default and BindData always filters by a
			// year.
			drpnd.DataSource = comm.GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";				
			drpnd.DataBind(); 			
		}

		private void BindYx()
		{
			// A non-empty session college limits the list to colleges matching that value through
			// LIKE, so the user can only pick from those.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+drpnd.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";				
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";				
				drpyx.DataBind();
			}
			// Only unrestricted users get the blank "any college" item; restricted users always
			// have a college selected.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));	
		}

		private void BindZy()
		{
			drpzy.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+drpnd.SelectedValue+"' and yxsh='"+drpyx.SelectedValue+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";				
			drpzy.DataBind();
			
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// The sub-selects turn codes into display names (student number, exam mode, college,
			// major, category, scholarship) and map xbm '1' to 男 and anything else to 女.
			string strSql="select xh=(select xh from zs_ss_xjybk where ksbh=a.ksbh and nd=a.nd),a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),case xbm when '1' then '男' else '女' end xb,";
			strSql+="yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select top 1  mc from py_zy where zydm=a.zydm),";
			strSql+="lqlb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),a.txdz,jxj=(select lbmc from zs_dm_jxjlb where lbdm=a.jxjlb),a.jxjlb,a.lqlbm,";
			// ksbh1 is the sort key. For exam mode '22' it is '1' followed by the last 4
			// characters of ksbh, otherwise the last 5 characters. For example, ksbh '2023001234'
			// gives '11234' under mode '22' and '01234' otherwise.
			strSql+="a.xxgzdw,case when a.ksfsm='22' then '1'+right(a.ksbh,4) else right(a.ksbh,5) end ksbh1 from zs_ss_lqb a where 1=1 and a.lqbj='1'";
			
			// Each filter is added only when its value is non-empty, so a blank drop-down item
			// means no condition for that column.
			if(drpyx.SelectedValue!="")
				strSql+=" and a.yxsm='"+drpyx.SelectedValue+"'";
			if(drpzy.SelectedValue!="")
				strSql+=" and a.zydm='"+drpzy.SelectedValue+"'";			
			if(drplqlb.SelectedValue != "")
				strSql+=" and a.lqlbm='"+drplqlb.SelectedValue+"'";
			// Both bounds must parse as long and start must not exceed end. Either failure shows a
			// message and returns before the grid is rebound, so the previous result stays on
			// screen.
			if(txtksdm.Text!="" && txtjsdm.Text!="")
			{
				try
				{
					if(long.Parse(txtksdm.Text)>long.Parse(txtjsdm.Text))
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
						return;
					}
				}
				catch
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
					return;
				}
			}
			// Both bounds are inclusive, and either one may be given alone.
			if(txtksdm.Text!="")
				strSql+=" and a.ksbh>='"+txtksdm.Text.Replace("'","''")+"'";
			if(txtjsdm.Text!="")
				strSql+=" and a.ksbh<='"+txtjsdm.Text.Replace("'","''")+"'";
			if(drpnd.SelectedValue!="")
				strSql+=" and a.nd='"+drpnd.SelectedValue+"'";
			
			strSql+=" order by a.yxsm,a.zydm,a.ksfsm,a.ksbh1 ";

			// The finished query is saved for dylqtzs_ss_print, which runs it again to print the
			// same rows.
			Session["lqtzrs"]=strSql;

			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			DataSet ds = comm.GetList(strSql);			
						
			dgData.PageSize = 10;
			pager.PageSize = 10;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number, which defaults to 1 when nothing is stored yet.
			pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedylqtzs_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// Sorting happens in memory on the DataView after the query; an empty expression
			// leaves the SQL ordering as it is.
			ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortdylqtzs_ss"],"").ToString();
						
			// The DataGrid uses a zero-based index, so one is subtracted from the stored page
			// number.
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedylqtzs_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// A stored page can be past the end after the filters change. For example, with 25
			// rows (3 pages) and stored page 5, index 4 fails to bind, so the catch retries at the
			// last page (index 2).
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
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
			this.drpnd.SelectedIndexChanged+=new EventHandler(drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged+=new EventHandler(drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged+=new EventHandler(drpzy_SelectedIndexChanged);
			btnSearch.Click+=new System.Web.UI.ImageClickEventHandler(btnSearch_Click);
			linkPrint.Click+=new EventHandler(linkPrint_Click);
			dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			dgData.SortCommand+=new DataGridSortCommandEventHandler(dgData_SortCommand);
			pager.PageChanged+=new PageChangedEventHandler(pager_PageChanged);
			this.Load+=new System.EventHandler(this.Page_Load);
		}		
		#endregion

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList list;
			list = (DropDownList)e.Item.FindControl("droSSYX1");
			if (list!= null)
			{
				Admissions5.Component.Comm comm=new Admissions5.Component.Comm();

				list.DataSource=comm.GetList("select xsbh,xsmc from py_xs");				

				list.DataTextField="xsmc";
				list.DataValueField="xsbh";
				list.DataBind();
			}
			
			list = (DropDownList)e.Item.FindControl("droSSYX");

			if (list!= null)
			{
				Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
				
				list.DataSource=comm.GetList("select xsbh,xsmc from py_xs");

				list.DataTextField="xsmc";
				list.DataValueField="xsbh";
				list.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex below zero, so only data rows get
			// the hover highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton button = (LinkButton)e.Item.FindControl("LinkButton1");
			if (button!=null)
			{
				// The client-side confirm cancels the postback when the user declines.
				button.Attributes.Add("onclick" , "return confirm('确定要删除该记录吗?')");
			}
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// NewPageIndex from the DataGrid is zero-based; adding one keeps the session value in
			// the same 1-based form that BindData reads.
			Session["Pagedylqtzs_ss"] = e.NewPageIndex + 1;
			BindData();
		}
		
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			Session["Pagedylqtzs_ss"] = e.NewPageIndex;
			BindData();	
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the column that is already stored appends " desc". The next click compares
			// "x desc" with "x", finds no match and goes back to ascending, so repeated clicks
			// alternate. Arrow images are stripped from every header first, so only one column
			// shows an arrow.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortdylqtzs_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortdylqtzs_ss"] = Session["Sortdylqtzs_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdylqtzs_ss"] = e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Rebinding first refreshes Session["lqtzrs"] with the current filters before the
			// print window opens and reads it.
			BindData();
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dylqtzs_ss_print.aspx')</script>");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the year rebuilds the college and major lists for that year.
			BindYx();
			BindZy();
		}
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();			
			BindData();
		}
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
