/*
 * Lists the result of stored procedure p_zsml_dsxxcx_proc for one chosen department or for all.
 * The list is paged by a DataGrid and an AspNetPager and has a toggled sort, with page and sort
 * kept in session keys Pagedscx_ss and Sortdscx_ss. BindData also stores a second result of the
 * procedure under dsxx_DataSet. The print handler adds a title under dsxx_zsnd and opens
 * dsxxcx_ss_print.aspx, which reads and removes both values. The export handler runs the same
 * procedure and writes the rows to a dBase file for download.
 */
namespace Web.Admissions2
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Wuqi.Webdiyer;


	/// <summary>
	///		dsxxcx 的摘要说明。
	/// </summary>
	public class dsxxcx_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;

		/// <summary>
		/// 页面事件处理函数
		/// </summary>
		/// <param name="sender">传入参数</param>
		/// <param name="e">传入参数</param>		
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			// Needs Zsgl_LoginUserYx in session. Both branches keep only departments whose nd
			// equals the zsnd in zs_dwxx, and a non-empty user department narrows further by LIKE
			// on yxsh.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")	
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();			
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();			
			}
			// Only unrestricted users get the blank prompt item, and BindData turns its empty
			// value into % for @yxsh.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")	drpyx.Items.Insert(0,new ListItem("--请选择--",""));																								
		}
		//数据绑定
		private void BindData()
		{
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@yxsh",System.Data.SqlDbType.VarChar);
			// With no selection the procedure receives %, the same value the export passes.
			if (drpyx.SelectedValue!="")
				parms[0].Value=drpyx.SelectedValue;
			else
				parms[0].Value="%";
			System.Data.DataSet ds=comm.ExecuteStored("p_zsml_dsxxcx_proc",parms);
			// The print page takes its rows from this second result, and every bind refreshes it
			// so it follows the current department.
			Session["dsxx_DataSet"]=comm.ExecuteStored("p_zsml_dsxxcx_proc",parms);
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session page number is 1-based and defaults to 1; the grid uses it minus one.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedscx_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortdscx_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedscx_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page past the last one makes DataBind throw, so the grid falls back to
				// its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}				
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
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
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
			// Converts the grid's 0-based index to the 1-based value the pager and BindData
			// expect.
			Session["Pagedscx_ss"]=e.NewPageIndex+1;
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
			// The pager reports a 1-based page, so it is stored as is.
			Session["Pagedscx_ss"]=e.NewPageIndex;
			BindData();				
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i=0;i<dgData.Columns.Count;i++)
			dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// A repeat click on the ascending column makes zydm into zydm desc with a down arrow.
			// The next click no longer matches and goes back to zydm with an up arrow.
			if (Admissions5.SystemFramework.Tools.IsNull(Session["Sortdscx_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortdscx_ss"]+=" desc";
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
				Session["Sortdscx_ss"]=e.SortExpression;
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

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string dsn="dsxx";	
			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@yxsh",System.Data.SqlDbType.VarChar);
			if (drpyx.SelectedValue!="")
				parms[0].Value=drpyx.SelectedValue;
			else
				parms[0].Value="%";
			// Every export writes to the same dsxx.dbf under ../dbf/, and the browser opens that
			// path only when Convert reports success.
			SystemFramework.DbFileMapDataSet df=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),dsn,SystemFramework.DbFileMapDataSet.TableType.dBase3);
			DataSet ds=new Admissions5.Component.Comm().ExecuteStored("p_zsml_dsxxcx_proc",parms);
			string url = "";
			if (df.Convert(ds))
			{
				url = "../dbf/" + dsn + ".dbf";
				string script="<script language=javascript>window.open('"+url+"')</script>";
				Response.Write(script);
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// Rebinding first makes dsxx_DataSet in session match the current selection before the
			// print window reads it.
			BindData();
			string zsnd=new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx");
			// The title joins the year from zs_dwxx with the selected department's text, or uses
			// the all-departments wording when nothing is chosen.
			if(drpyx.SelectedValue!="")
				Session["dsxx_zsnd"]=zsnd+"年"+drpyx.SelectedItem.Text.Trim()+"招收硕士研究生指导教师名单";
			else
				Session["dsxx_zsnd"]=zsnd+"年各院系招收硕士研究生指导教师名单";
			string script="<script language=javascript>window.open('dsxxcx_ss_print.aspx')</script>";		
			// Registered as a startup script so the print window opens once this postback's page
			// has loaded in the browser.
			this.Page.RegisterStartupScript("1",script); 		
		}	
	}



}
