/*
 * Shows supervisors from zs_bs_dsxx with their planned numbers from zs_bs_yxnzrs in a grid paged
 * by an AspNetPager, filtered by DropFaculty and DropMajor, and saves edited numbers back. The
 * one-based page index, the sort expression and the last result DataSet are kept in Session so
 * each rebind can restore them, and cmdPint_Click stores a DataSet and title there before opening
 * its print page. Save deletes and reinserts one zs_bs_yxnzrs row per grid row keyed by the
 * concatenation of yxsh, zydm and dsbh, and the list query joins on that same concatenation.
 * lnkToExcel_Click writes the query result to a DBF file and opens it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer; 

using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Admissions2
{
	public class SupervisorQuotaPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DropFaculty;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// External pager that drives dgData's page; both must share the page size set in BindData.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList DropMajor;
		protected System.Web.UI.WebControls.LinkButton BtnStatistics;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
	

		private void Page_Load(object sender, System.EventArgs e)
		{       
			if (!Page.IsPostBack)
			{
				// Lists must be bound before BindData, which reads both selections.
				BindDrop();
				BindData();
			}
		}

		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}
	
		private void  BindDrop()
		{
			// Faculties come first because BindZy filters by DropFaculty.SelectedValue; with the
			// empty first item selected it passes the empty value.
			BindYx();
			BindZy();
		}
		private void  BindYx()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// A non-empty session value narrows the list with LIKE, so % or _ in it act as
				// wildcards.
				DropFaculty.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				DropFaculty.DataTextField="yxmc";
				DropFaculty.DataValueField="yxsh";
				DropFaculty.DataBind();
			}	
			else
			{
				DropFaculty.DataSource=new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				DropFaculty.DataTextField="yxmc";
				DropFaculty.DataValueField="yxsh";
				DropFaculty.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				DropFaculty.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void  BindZy()
		{
			// No empty item is added, so when the list has items the first major is selected and
			// BindData filters by it; only an empty list leaves the major filter off.
			DropMajor.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlText(DropFaculty.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			DropMajor.DataTextField="zymc";
			DropMajor.DataValueField="zydm";
			DropMajor.DataBind();
		}

		private void  BindData()
		{
			DataSet ds=new Comm().GetList(BuildSQL());
			// Saved for the print page opened by cmdPint_Click, which overwrites it with its own
			// result.
			Session["dsnzrs_bs_Set"]=ds;
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session holds a one-based page, default 1; the pager is one-based while the DataGrid
			// is zero-based, so Session 3 gives pager page 3 and grid index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagenzrswh_bs"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// The sort is set on the same DefaultView used as DataSource; the empty string keeps
			// the query's order by dsbh.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdscx_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagenzrswh_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the restored page no longer exists, DataBind throws and the grid falls back
				// to its last page.
				dgData.CurrentPageIndex= dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		private string BuildSQL()
		{
			// A dssx of '1' gets the first label and any other value, including null, the second.
			string sql="select a.dsbh,a.dsxm,case when a.dssx='1' then '专职' else '兼职' end dssx,";
			sql+="a.zydm,zjlx=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm,b.zsrs from zs_bs_dsxx a,";
			// The *= operator is the older SQL Server outer join syntax: every supervisor is kept,
			// and zsrs is null when no zs_bs_yxnzrs row has id equal to yxsh+zydm+dsbh.
			sql+="zs_bs_yxnzrs b where a.yxsh+a.zydm+a.dsbh*=b.id";
			if(DropFaculty.SelectedValue!="")
				sql=sql+" and a.yxsh='"+SqlText(DropFaculty.SelectedValue)+"'";
			if(DropMajor.SelectedValue!="")
				sql=sql+" and a.zydm='"+SqlText(DropMajor.SelectedValue)+"'";
			sql+=" order by a.dsbh";
			return sql;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex> -1)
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
			this.DropFaculty.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.DropMajor.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.BtnStatistics.Click += new System.EventHandler(this.btntj_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid gives a zero-based index; adding one keeps the stored value one-based like
			// the pager's.
			Session["Pagenzrswh_bs"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+this.Request.CurrentExecutionFilePath+"'</script>");
		}

				private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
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

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already one-based and is stored as is.
			Session["Pagenzrswh_bs"]=e.NewPageIndex;
			BindData();
		}


		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips any arrow image from every header before marking the newly sorted column.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the column already sorted ascending appends desc and shows the down arrow;
			// any other click sorts ascending. E.g. clicking dsbh stores dsbh, again stores dsbh
			// desc, and a third click differs from dsbh desc so it goes back to dsbh.
			if(Tools.IsNull(Session["Sortdscx_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortdscx_bs"]=Session["Sortdscx_bs"]+" desc";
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
				Session["Sortdscx_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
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
			// Save already rebinds; the message is shown only if Save returns without throwing.
			Save();
			BindData();
			PageCtrl.ShowMessage(this,"保存成功!");
		}
		/// <summary>
		/// Builds one batch of delete-then-insert statements for every row on the current grid page
		/// that has a txtnzsrs box and runs the batch in a single ExecuteSql call. Cells 0 and 3
		/// must hold dsbh and zydm in the grid's column order.
		/// </summary>
		private void Save()
		{
			string strSql="";
			foreach(DataGridItem Item in dgData.Items)
			{
				string dsbh=Item.Cells[0].Text;
				string zydm=Item.Cells[3].Text;
				string yxsh=DropFaculty.SelectedValue;
				// With no faculty selected, each row's faculty is looked up by supervisor and
				// major.
				if(yxsh=="")
					yxsh=new Comm().ExecuteScalar("select yxsh from zs_bs_dsxx where dsbh='"+SqlText(dsbh)+"' and zydm='"+SqlText(zydm)+"'");
				TextBox txtnzsrs=(TextBox)Item.FindControl("txtnzsrs");
				if(txtnzsrs!=null)
				{
					// The id is the plain concatenation yxsh+zydm+dsbh, matching the join in
					// BuildSQL; e.g. 01, 0701 and 123 give 010701123.
					strSql+=" delete from zs_bs_yxnzrs where id='"+SqlText(yxsh)+"'+'"+SqlText(zydm)+"'+'"+SqlText(dsbh)+"' ";
					// Values are inserted by position, and the entered number is stored as the
					// text typed.
					strSql+=" Insert Into zs_bs_yxnzrs Select '"+SqlText(yxsh)+"'+'"+SqlText(zydm)+"'+'"+SqlText(dsbh)+"','"+SqlText(yxsh)+"','"+SqlText(zydm)+"','"+SqlText(dsbh)+"','"+SqlText(txtnzsrs.Text)+"'";
				}
			}
			new Comm().ExecuteSql(strSql);
			BindData();
		}
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// Saves first so the printed numbers include unsaved edits.
			Save();
			string strSql="select a.dsbh,a.dsxm,case when a.dssx='1' then '专职' else '兼职' end dssx,";
			strSql+="a.zydm,zjlx=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm,";
			// The key is built from the selected faculty rather than a.yxsh, so with no faculty
			// selected it starts with the empty string.
			strSql+="b.zsrs from zs_bs_dsxx a,zs_bs_yxnzrs b where '"+SqlText(DropFaculty.SelectedValue)+"'+a.zydm+a.dsbh*=b.id";
			// Keeps only supervisors with a saved number other than '0'; those with no
			// zs_bs_yxnzrs row are dropped too.
			strSql+=" and '"+SqlText(DropFaculty.SelectedValue)+"'+a.zydm+a.dsbh in(select id from zs_bs_yxnzrs where zsrs<>'0')";
			strSql+=" order by a.zydm,a.dsbh";
			DataSet ds=new Comm().GetList(strSql);
			Session["dsnzrs_bs_Set"]=ds;
			string nd=new Comm().ExecuteScalar("select zsnd from zs_dwxx");
			if(DropFaculty.SelectedValue!="")			
				Session["zsxx_ds_zsnd"]=nd+"年"+DropFaculty.SelectedItem.Text.Trim()+"招收博士生导师拟招人数";
			else
				Session["zsxx_ds_zsnd"]=nd+"年招收博士生导师拟招人数";
			// The print page opens in a new window once the response loads.
			RegisterStartupScript("1","<script language=javascript>window.open('dsnzrswh_bs_print.aspx')</script>");
		}

		private void btntj_Click(object sender, System.EventArgs e)
		{
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string dbfName="dsxx";
			// Writes the full BuildSQL result, unsorted and unpaged, as dsxx.dbf under ../dbf/,
			// and opens it only when Convert reports success.
			SystemFramework.DbFileMapDataSet excelFile=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),dbfName,SystemFramework.DbFileMapDataSet.TableType.DBF);
			DataSet ds=new Comm().GetList(BuildSQL());
			string url="";
			if(excelFile.Convert(ds))
			{							
				url="../dbf/"+dbfName+".dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");					
			}					
		}
		/// <summary>
		/// Renders the table through a new unpaged DataGrid as HTML with an Excel content type,
		/// then ends the response so no page markup follows; a null table writes nothing.
		/// </summary>
		public void DataTable2Excel(System.Data.DataTable dtData) 
		{ 
			DataGrid dgExport = null; 
			HttpContext curContext = HttpContext.Current; 
			System.IO.StringWriter strWriter = null; 
			HtmlTextWriter htmlWriter = null; 

			if(dtData != null) {
			// 设置编码和附件格式 
				curContext.Response.ContentType = "application/vnd.ms-excel";
				curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
				curContext.Response.Charset = "";
			// 导出excel文件
				strWriter= new System.IO.StringWriter();
				htmlWriter = new HtmlTextWriter(strWriter);

			// 为了解决dgData中可能进行了分页的情况，需要重新定义一个无分页的DataGrid
				dgExport = new DataGrid();

				dgExport.DataSource = dtData.DefaultView;
				dgExport.AllowPaging = false;
				dgExport.DataBind();
		
				dgExport.RenderControl(htmlWriter);
				curContext.Response.Write(strWriter.ToString()); 
				curContext.Response.End(); 
			}
		}
	}
}
