/*
 * Shows per-subject statistics from the stored procedure p_bs_dydkcjtjb for the current zsnd year
 * of zs_dwxx and a chosen full-score value, using five editable score bands as column titles. The
 * band limits live in zs_bs_fsqjwh, one row per year and mfz. They are loaded into the ten text
 * boxes on first load and when the full score changes, and cmdsave_Click writes them back.
 * BindData runs on every request from Page_Load and again after each handler, and it rebuilds the
 * grid columns through setDataGrid each time. Paging and sorting are kept in the session keys
 * Pagedydkcjtjb_bs (1-based) and Sortdydkcjtjb_bs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer ;


namespace Web.Scores
{
	public class SubjectScoreSummaryPage : Page
	{
		protected HyperLink lnkExit;
		protected AspNetPager pager;
		protected DataGrid dgData;
		protected string sUploadPath;
		protected ImageButton btnSearch;
		protected DropDownList FullScoreDropDown;
		protected LinkButton linkPrint;
		protected TextBox Band1From;
		protected TextBox Band1To;
		protected TextBox Band2From;
		protected TextBox Band3From;
		protected TextBox Band5From;
		protected TextBox Band4From;
		protected LinkButton cmdsave;
		protected TextBox Band2To;
		protected TextBox Band3To;
		protected TextBox Band4To;
		protected TextBox Band5To;
		protected string sFileName;//统计表文件名
		void Page_Load(object sender, EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Bindfz must run first, because the band query reads FullScoreDropDown's selected
				// value, which is 100 once the items exist.
				Bindfz();

				DataTable dt=new Comm().GetList("select * from zs_bs_fsqjwh where nd=(select zsnd from zs_dwxx) and mfz='"+SqlText(FullScoreDropDown.SelectedValue)+"'").Tables[0];
				// Only the first matching band row is used; with none, the boxes keep their markup
				// values.
				if (dt.Rows.Count>0)
				{
					Band1From.Text=dt.Rows[0]["fs1"].ToString();
					Band1To.Text=dt.Rows[0]["fs11"].ToString();
					Band2From.Text=dt.Rows[0]["fs2"].ToString();
					Band2To.Text=dt.Rows[0]["fs21"].ToString();
					Band3From.Text=dt.Rows[0]["fs3"].ToString();
					Band3To.Text=dt.Rows[0]["fs31"].ToString();
					Band4From.Text=dt.Rows[0]["fs4"].ToString();
					Band4To.Text=dt.Rows[0]["fs41"].ToString();
					Band5From.Text=dt.Rows[0]["fs5"].ToString();
					Band5To.Text=dt.Rows[0]["fs51"].ToString();
				}
			}
			// Runs on every request, before any event handler; handlers that change state bind
			// again afterwards.
			BindData();
		}

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Bindfz()
		{
			// Called only on first load, since view state keeps the items on postback and a second
			// call would duplicate them. Inserting in this order makes 100 the default selection.
			FullScoreDropDown.Items.Insert(0,new ListItem("100","100"));
			FullScoreDropDown.Items.Insert(1,new ListItem("150","150"));
			FullScoreDropDown.Items.Insert(2,new ListItem("200","200")); 
			FullScoreDropDown.Items.Insert(3,new ListItem("300","300")); 
		}
		private void BindData()
		{
			
			SqlParameter[] parameters={
										  new SqlParameter("@nd",SqlDbType.VarChar),//年度
										  new SqlParameter("@mfz",SqlDbType.VarChar)//满分值
									  };
			// The year comes from zs_dwxx, not from the page, and is converted to text for the
			// VarChar parameter.
			parameters[0].Value=new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString();
			parameters[1].Value=FullScoreDropDown.SelectedValue;
			DataSet ds=new Comm().ExecuteStored("p_bs_dydkcjtjb",parameters);
    
			//动态设置表头 
			this.setDataGrid();
			dgData.PageSize=15;
			pager.PageSize=15;
			// The pager counts every returned row, while the grid pages the same view itself, so
			// both use page size 15.
			pager.RecordCount=ds.Tables[0].Rows.Count;

			// The session page is 1-based: the pager gets it as is and the grid gets it minus 1.
			// Example: a stored 3 gives grid page index 2.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedydkcjtjb_bs"],"1").ToString());  
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortdydkcjtjb_bs"],"").ToString() ; 
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedydkcjtjb_bs"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Falls back to the last page when the stored page is beyond the rows now
				// returned.
				dgData.CurrentPageIndex = dgData.PageCount-1;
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
			this.FullScoreDropDown.SelectedIndexChanged += new System.EventHandler(this.drpmfz_SelectedIndexChanged);
			this.btnSearch.Click += new ImageClickEventHandler(btnSearch_Click);
			this.cmdsave.Click+=new EventHandler(cmdsave_Click);
			this.linkPrint.Click+=new EventHandler(linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged +=new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 动态设置表头 
		/// </summary>
		private void setDataGrid()
		{
			//动态制作表头
			string strColumn="";
			string strSortExpression="";
			String[] columns;
			string[] SortExpressions;
			// Columns are cleared and rebuilt on every bind from the current band boxes.
			dgData.Columns.Clear();
			dgData.AllowPaging =true;
			dgData.PageSize=15;
			dgData.AllowSorting =true;
			dgData.AutoGenerateColumns = false;

			//设置数据的固定部分
			strSortExpression="kskm,mfz,ksrs,jgrs,jgl,pjf,fs1drs,fs2drs,fs3drs,fs4drs,fs5drs";

			//设置动态部分
			if (FullScoreDropDown.SelectedValue=="100")
			{
				// Band titles join the two box values; boxes 90 and 100 give 90-100分人数. The
				// trailing comma leaves an empty twelfth entry after Split, which the loop never
				// reads because it runs over the eleven sort expressions.
				strColumn="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+Band1From.Text+"-"+Band1To.Text+"分人数,"+Band2From.Text+"-"+Band2To.Text+"分人数,"+Band3From.Text+"-"+Band3To.Text+"分人数,"+Band4From.Text+"-"+Band4To.Text+"分人数,"+Band5From.Text+"-"+Band5To.Text+"分人数,";
			}

			if (FullScoreDropDown.SelectedValue=="150")
			{
				strColumn="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+Band1From.Text+"-"+Band1To.Text+"分人数,"+Band2From.Text+"-"+Band2To.Text+"分人数,"+Band3From.Text+"-"+Band3To.Text+"分人数,"+Band4From.Text+"-"+Band4To.Text+"分人数,"+Band5From.Text+"-"+Band5To.Text+"分人数,";
			}

			if (FullScoreDropDown.SelectedValue=="200")
			{
				strColumn="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+Band1From.Text+"-"+Band1To.Text+"分人数,"+Band2From.Text+"-"+Band2To.Text+"分人数,"+Band3From.Text+"-"+Band3To.Text+"分人数,"+Band4From.Text+"-"+Band4To.Text+"分人数,"+Band5From.Text+"-"+Band5To.Text+"分人数,";
			}

			if (FullScoreDropDown.SelectedValue=="300")
			{
				strColumn="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+Band1From.Text+"-"+Band1To.Text+"分人数,"+Band2From.Text+"-"+Band2To.Text+"分人数,"+Band3From.Text+"-"+Band3To.Text+"分人数,"+Band4From.Text+"-"+Band4To.Text+"分人数,"+Band5From.Text+"-"+Band5To.Text+"分人数,";
			}
            			
			Session["gs_bs"]=strColumn;


			columns=strColumn.ToString().Split(',');
			SortExpressions = strSortExpression.ToString().Split(',');
			try
			{
				// For a full score other than 100, 150, 200 or 300, strColumn stays empty and
				// Split gives one entry. columns[1] then throws on the second pass, and the empty
				// catch leaves the grid with only the first column.
				for(int i=0;i<SortExpressions.Length;i++ )
				{
					//添加列到表格
					BoundColumn column =new BoundColumn();
					column.DataField = SortExpressions[i];
					// Titles are HTML-encoded because the band parts come from typed text.
					column.HeaderText=HttpUtility.HtmlEncode(columns[i]) ;
					column.HeaderStyle.Wrap=false;
					column.ItemStyle.Wrap =true;
					column.SortExpression=SortExpressions[i];
					dgData.Columns.Add(column); 
				}
			}
			catch { }
		}



		#region //TableRow隔行换色
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colors.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored 1-based; BindData subtracts 1 for the grid.
			Session["Pagedydkcjtjb_bs"]= e.NewPageIndex + 1 ;
			this.BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//执行查询操作			
			this.BindData();
		}

		private void pager_PageChanged(Object src, PageChangedEventArgs e) 
		{
			// Stored as is; BindData treats the pager's index as 1-based.
			Session["Pagedydkcjtjb_bs"]= e.NewPageIndex ;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{ 
			//去除列排序箭头符号
			for (int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//增加列排序箭头符号
			if ( Tools.IsNull(Session["Sortdydkcjtjb_bs"],"").ToString()  == e.SortExpression )
			{
				Session["Sortdydkcjtjb_bs"] = Session["Sortdydkcjtjb_bs"]  + " desc" ;
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdydkcjtjb_bs"] = e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			
			// Binds first so gs_bs holds the current titles, then passes the year and full score
			// to the print page through nd_bs and fz_bs.
			BindData();
			Session["nd_bs"]=new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString() ;
			Session["fz_bs"]=FullScoreDropDown.SelectedValue ;

			// The startup script under key 1 opens the print page in a new browser window after
			// this response loads.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dydkcjtjb_bs_print.aspx')</script>");
		}

		private void drpmfz_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Page_Load has already bound with the new full score but the old band boxes; this
			// reload fills the boxes for the new value and binds again so the titles match. With
			// no stored row, the previous boxes stay.
			DataTable dt=new Comm().GetList("select * from zs_bs_fsqjwh where nd=(select zsnd from zs_dwxx) and mfz='"+SqlText(FullScoreDropDown.SelectedValue)+"'").Tables[0];
			if (dt.Rows.Count>0)
			{
					Band1From.Text=dt.Rows[0]["fs1"].ToString();
					Band1To.Text=dt.Rows[0]["fs11"].ToString();
					Band2From.Text=dt.Rows[0]["fs2"].ToString();
					Band2To.Text=dt.Rows[0]["fs21"].ToString();
					Band3From.Text=dt.Rows[0]["fs3"].ToString();
					Band3To.Text=dt.Rows[0]["fs31"].ToString();
					Band4From.Text=dt.Rows[0]["fs4"].ToString();
					Band4To.Text=dt.Rows[0]["fs41"].ToString();
					Band5From.Text=dt.Rows[0]["fs5"].ToString();
					Band5To.Text=dt.Rows[0]["fs51"].ToString();
			}
			BindData();
		}

		private void cmdsave_Click(object sender, System.EventArgs e)
		{
			// The update branch embeds escaped literals, while the insert branch uses the
			// parameters below; @mfz also feeds the exists test.
			string sql="update zs_bs_fsqjwh set fs1='"+SqlText(Band1From.Text.Trim())+"',fs11='"+SqlText(Band1To.Text.Trim())+"',"+
				"fs2='"+SqlText(Band2From.Text.Trim())+"',fs21='"+SqlText(Band2To.Text.Trim())+"',"+
				"fs3='"+SqlText(Band3From.Text.Trim())+"',fs31='"+SqlText(Band3To.Text.Trim())+"',"+
				"fs4='"+SqlText(Band4From.Text.Trim())+"',fs41='"+SqlText(Band4To.Text.Trim())+"',"+
				"fs5='"+SqlText(Band5From.Text.Trim())+"',fs51='"+SqlText(Band5To.Text.Trim())+"'";

			sql=sql+" where nd=(select zsnd from zs_dwxx) and mfz='"+SqlText(FullScoreDropDown.SelectedValue)+"'";
			// With no band row of the year for this full score, the bands are added as a new row.
			sql="if exists(select 1 from zs_bs_fsqjwh where nd=(select zsnd from zs_dwxx) and mfz=@mfz) "+sql+
				" else insert into zs_bs_fsqjwh(nd,mfz,fs1,fs11,fs2,fs21,fs3,fs31,fs4,fs41,fs5,fs51) select zsnd,@mfz,@fs1,@fs11,@fs2,@fs21,@fs3,@fs31,@fs4,@fs41,@fs5,@fs51 from zs_dwxx";
			// Names and values pair by position, and every value is trimmed text, as in the
			// update.
			string[] names={"@mfz","@fs1","@fs11","@fs2","@fs21","@fs3","@fs31","@fs4","@fs41","@fs5","@fs51"};
			string[] values={FullScoreDropDown.SelectedValue,Band1From.Text.Trim(),Band1To.Text.Trim(),Band2From.Text.Trim(),Band2To.Text.Trim(),Band3From.Text.Trim(),Band3To.Text.Trim(),Band4From.Text.Trim(),Band4To.Text.Trim(),Band5From.Text.Trim(),Band5To.Text.Trim()};
			SqlParameter[] parameters=new SqlParameter[names.Length];
			for(int i=0;i<names.Length;i++)
				parameters[i]=new SqlParameter(names[i],values[i]);
			new Comm().ExecuteSql(sql,parameters);
			// Rebinds so the column titles show the saved bands before the confirmation appears.
			BindData();

			PageCtrl.ShowMessage(this,"保存成功!");
		}

	}
}
