/*
 * Lists rows of zs_bs_dsxx joined to their zs_ss_zydm names in a DataGrid paged together with an
 * AspNetPager, filtered by a department drop-down. The current page number and sort expression
 * live in session keys Pagedscx_bs and Sortdscx_bs. Each handler that changes filter, page or sort
 * writes those keys and then calls BindData, which rebuilds the query from the drop-down every
 * time. What the drop-down offers depends on the logged-in user's department held in session.
 */
namespace Web.Admissions2
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Wuqi.Webdiyer;


	/// <summary>
	///		dsxxcx 的摘要说明。
	/// </summary>
	public class dsxxcx_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;

		/// <summary>
		/// 页面事件处理函数
		/// </summary>
		/// <param name="sender">传入参数</param>
		/// <param name="e">传入参数</param>		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds; on postbacks the controls keep their state and the
			// event handlers rebind.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}					
		}	
		/// <summary>
		/// 下拉列表绑定
		/// </summary>
		private void BindDrop()
		{
			BindYx();
		}
		/// <summary>
		/// 院系下拉列表绑定
		/// </summary>
		private void BindYx()
		{
			// Needs Zsgl_LoginUserYx in session, since ToString is called on it directly. A
			// non-empty value limits the list to zs_bs_yxsh rows whose yxsh matches it with LIKE;
			// an empty value lists all of zs_ss_yxsh.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")	
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;

				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();			
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh  order by yxsh").Tables[0].DefaultView;
		
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();			
			}
			// Only unrestricted users get the blank prompt item, and its empty value makes
			// BuildSQL add no department condition.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")	drpyx.Items.Insert(0,new ListItem("--请选择--",""));																								
		}
		//数据绑定
		private void BindData()
		{
			System.Data.DataSet ds=new Admissions5.Component.Comm().GetList(BuildSQL());
			dgData.PageSize=15;
			pager.PageSize = 15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session page number is 1-based for the pager and defaults to 1; the grid below
			// uses the same number minus one.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedscx_bs"],"1").ToString());	
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The session sort is applied to the DefaultView, so the full result is sorted in
			// memory before the grid pages it.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortdscx_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedscx_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page past the end, say page 5 after a filter leaves 20 rows (2 pages),
				// makes DataBind throw, so the grid is rebound on its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}				
		}
		/// <summary>
		/// 组织CommandText
		/// </summary>
		/// <returns>CommandText</returns>
		private string BuildSQL()
		{
			string sql="select a.zydm,b.zymc,dsxm,zsrs from zs_bs_dsxx a left join zs_ss_zydm b on a.zydm=b.zydm where 1=1";
			// An empty selection adds no condition and lists all departments; a chosen value is
			// embedded with apostrophes doubled.
			if (drpyx.SelectedValue!="")
				sql+=" and a.yxsh='"+drpyx.SelectedValue.Replace("'","''")+"'";
			sql+=" order by a.yxsh,a.zydm";
			return sql;
		}		
		//鼠标滚动DataGrid显示状态
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's page index is 0-based; adding one keeps the session value in the pager's
			// 1-based form.
			Session["Pagedscx_bs"]=e.NewPageIndex+1;
			BindData();
		}
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");	
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();			
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();			
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();			
		}
		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's page number is already 1-based, so it is stored unchanged.
			Session["Pagedscx_bs"]=e.NewPageIndex;
			BindData();				
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are first stripped from every header so that only the clicked column
			// shows one.
			for (int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// A second click on the column sorted ascending appends desc, turning zydm into zydm
			// desc. A third click compares zydm desc with zydm, finds no match, and resets to
			// ascending.
			if (Admissions5.SystemFramework.Tools.IsNull(Session["Sortdscx_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortdscx_bs"]+=" desc";
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdscx_bs"]=e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();				
		}



		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();			
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();			
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();			
		}



		private void btnSave_Click(object sender, System.EventArgs e)
		{
			foreach (DataGridItem dgi in this.dgData.Items)  
			{
				string dsbh=dgi.Cells[0].Text;
				TextBox txtnzsrs=(TextBox)dgi.FindControl("txtnzsrs");
				if(txtnzsrs!=null)        
				{ 
					// Each row's first cell text picks the record and its txtnzsrs box supplies
					// the new zsrs; rows without that box are skipped.
					new Admissions5.Component.Comm().ExecuteSql("Update zs_bs_dsxx set zsrs='" + txtnzsrs.Text.Replace("'","''") + "' where dsbh='" + dgi.Cells[0].Text.Replace("'","''") + "'");
				}
			}
			BindData();
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功!");
		}

	}
}
