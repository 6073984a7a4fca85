/*
 * Lists admitted applicants in dgData. BindData queries zs_tmsxxb joined to zs_tmstjdybj, shows
 * the row count, and applies the sort expression kept in Session["Sortnlqksgs_ss"] before binding.
 * Clicking a header flips that session value between ascending and descending, moves the arrow
 * image to the clicked header, and binds again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Data.OleDb;

namespace Web.Tmsgl
{
	/// <summary>
	/// AdmittedListPage 的摘要说明。
	/// </summary>
	public class AdmittedListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblnum;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds here; sort clicks rebind through dgData_SortCommand.
			if(!this.Page.IsPostBack)
				BindData();
		}

		private void BindData()
		{
			string strSql="";
			strSql="select a.sqbh,a.xm,byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),";
			strSql+="lqyx=(select yxmc from zs_ss_yxsh where yxsh=a.lqyxsh and nd=(select zsnd from zs_dwxx)),";
			strSql+="lqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=a.lqzydm and yxsh=a.lqyxsh),";
            // *= is the older SQL Server left outer join, so jssj is null for applicants with no
            // zs_tmstjdybj row. Rows must have lqbj '1' and sqshzt '5', with null sqshzt counting
            // as '0'.
            strSql += "convert(varchar(10),b.jssj,120) jssj,byyx from zs_tmsxxb a,zs_tmstjdybj b where a.sqbh*=b.sqbh and lqbj='1' and isnull(sqshzt,'0')='5'";
            strSql += "and a.sqbh in(select sqbh from zs_tmstjdybj where isnull(jshdybj,'0')='1') order by jssj desc,a.byyx,a.sqbh";
			DataSet tmp_ds=new Comm().GetList(strSql);
			
			lblnum.Text="记录总数："+tmp_ds.Tables[0].Rows.Count;
			// An empty session value leaves the view unsorted, so rows keep the SQL order: jssj
			// descending, then byyx, then sqbh.
			tmp_ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortnlqksgs_ss"],"").ToString();
			dgData.DataSource=tmp_ds.Tables[0].DefaultView;
			// If binding fails, the page index moves to the last page and binding is retried; this
			// covers a saved index past the end, such as index 4 when only 3 pages remain.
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
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images from the previous sort are removed from every header first, so at most
			// one column shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// A second click on the same column appends " desc", turning "xm" into "xm desc". A
			// third click no longer equals "xm", so sorting restarts ascending.
			if(Tools.IsNull(Session["Sortnlqksgs_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortnlqksgs_ss"]=Session["Sortnlqksgs_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortnlqksgs_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			// The grid is rebound so the new session sort and header text take effect in this
			// response.
			BindData();        
		}
	}
}
