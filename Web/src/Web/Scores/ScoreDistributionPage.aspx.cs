/*
 * Shows, for a chosen year and full score, a paged and sortable grid of per-subject statistics
 * from the stored procedure p_ss_dydkcjtjb, and lets the user edit and save five score bands kept
 * in zs_ss_fsqjwh. On first load the year and full-score lists are filled and the bands for the
 * default selection are read into ten text boxes. BindData then runs on every request, and again
 * after each event handler. Its grid headers are built from those text boxes, so the boxes must be
 * filled before it runs. Page number and sort order live in session under Pagedydkcjtjb_ss and
 * Sortdydkcjtjb_ss, shared by the grid, the pager and the sort handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores {
	public class ScoreDistributionPage:System.Web.UI.Page {
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ddlFullScore;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.TextBox rangeStart1;
		protected System.Web.UI.WebControls.TextBox rangeEnd1;
		protected System.Web.UI.WebControls.TextBox rangeStart2;
		protected System.Web.UI.WebControls.TextBox rangeStart3;
		protected System.Web.UI.WebControls.TextBox rangeStart5;
		protected System.Web.UI.WebControls.TextBox rangeStart4;
		protected System.Web.UI.WebControls.LinkButton cmdsave;
		protected System.Web.UI.WebControls.TextBox rangeEnd2;
		protected System.Web.UI.WebControls.TextBox rangeEnd3;
		protected System.Web.UI.WebControls.TextBox rangeEnd4;
		protected System.Web.UI.WebControls.TextBox rangeEnd5;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e) {
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) {
				// The lists must be bound before the band query, which reads their selected
				// values; list items persist in view state, so binding again on postback would
				// duplicate the full-score entries.
				BindNd();
				Bindfz();
				// 根据条件读取分数段
				Comm objComm=new Comm();
				DataTable dt = objComm.GetList("select * from zs_ss_fsqjwh where nd='"+EscapeSql(ddlYear.SelectedValue)+"' and mfz='"+EscapeSql(ddlFullScore.SelectedValue)+"'").Tables[0];
				// With no saved row for this year and full score, the band boxes stay empty and
				// the band headers show only "-分人数".
				if (dt.Rows.Count>0) {
					rangeStart1.Text=dt.Rows[0]["fs1"].ToString();
					rangeEnd1.Text=dt.Rows[0]["fs11"].ToString();
					rangeStart2.Text=dt.Rows[0]["fs2"].ToString();
					rangeEnd2.Text=dt.Rows[0]["fs21"].ToString();
					rangeStart3.Text=dt.Rows[0]["fs3"].ToString();
					rangeEnd3.Text=dt.Rows[0]["fs31"].ToString();
					rangeStart4.Text=dt.Rows[0]["fs4"].ToString();
					rangeEnd4.Text=dt.Rows[0]["fs41"].ToString();
					rangeStart5.Text=dt.Rows[0]["fs5"].ToString();
					rangeEnd5.Text=dt.Rows[0]["fs51"].ToString();
				}
			}

			// Runs on postbacks as well, before the event handlers; those handlers bind again so
			// that changed selections or sort order show up.
			BindData();
		}

		/// <summary>
		/// Doubles each single quote so the value sits inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null gives an empty string.
		/// </summary>
		private static string EscapeSql(string value) {
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindNd() {
			// 绑定年度
			Comm objComm=new Comm();
			// UNION drops years present in both tables, and the result column takes the name nd
			// from the first select. Descending order puts the newest year first, so it is
			// selected by default.
			DataTable dt=objComm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0];
			ddlYear.DataSource=dt.DefaultView;
			ddlYear.DataTextField="nd";
			ddlYear.DataValueField="nd";
			ddlYear.DataBind();
		}

		private void Bindfz() {
			// 绑定满分值
			ddlFullScore.Items.Insert(0,new ListItem("100","100"));	
			ddlFullScore.Items.Insert(1,new ListItem("150","150"));	
			ddlFullScore.Items.Insert(2,new ListItem("200","200"));	
			ddlFullScore.Items.Insert(3,new ListItem("300","300"));	
		}

		private void BindData() {
			SqlParameter[] spParam=new SqlParameter[2];
			spParam[0]=new SqlParameter("@nd", SqlDbType.VarChar);
			spParam[0].Value=ddlYear.SelectedValue;
			spParam[1]=new SqlParameter("@mfz", SqlDbType.VarChar);
			spParam[1].Value=ddlFullScore.SelectedValue;

			Comm objcomm=new Comm();
			// The two parameters are passed as VarChar strings, taken straight from the drop-down
			// selections.
			DataSet ds = objcomm.ExecuteStored("p_ss_dydkcjtjb",spParam);
			setDataGrid();

			// Grid and pager both use 15 rows per page, so the grid's page and the pager's page
			// cover the same rows.
			dgData.PageSize=15;

			pager.PageSize =15;				
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number, with "1" passed as the fallback; the grid below
			// subtracts one because DataGrid pages start at 0. Stored page 3 shows pager page 3
			// and grid index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedydkcjtjb_ss"],"1").ToString());

			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdydkcjtjb_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedydkcjtjb_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page past the end, for example page 4 after a change of year leaves 20
				// rows and 2 pages, makes DataBind throw; the bind is retried on the last page the
				// grid reports.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}			
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.ddlFullScore.SelectedIndexChanged += new System.EventHandler(this.drpmfz_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void setDataGrid() {
			String sHeaders="";
			String sFields="";

			// Columns are cleared and rebuilt on every bind, so headers always follow the current
			// band text boxes.
			dgData.Columns.Clear();
			dgData.AllowPaging=true;

			dgData.PageSize =15;

			dgData.AllowSorting=true;
			dgData.AutoGenerateColumns=false;

			sFields="kskm,mfz,ksrs,jgrs,jgl,pjf,fs1drs,fs2drs,fs3drs,fs4drs,fs5drs"; 
			// All four full-score cases build the same header list. Any other value leaves the
			// headers empty, and only the first column is added before the exception is swallowed.
			if(ddlFullScore.SelectedValue=="100")
			{
				sHeaders="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+rangeStart1.Text+"-"+rangeEnd1.Text+"分人数,"+rangeStart2.Text+"-"+rangeEnd2.Text+"分人数,"+rangeStart3.Text+"-"+rangeEnd3.Text+"分人数,"+rangeStart4.Text+"-"+rangeEnd4.Text+"分人数,"+rangeStart5.Text+"-"+rangeEnd5.Text+"分人数,";
			}
			if(ddlFullScore.SelectedValue=="150")
			{
				sHeaders="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+rangeStart1.Text+"-"+rangeEnd1.Text+"分人数,"+rangeStart2.Text+"-"+rangeEnd2.Text+"分人数,"+rangeStart3.Text+"-"+rangeEnd3.Text+"分人数,"+rangeStart4.Text+"-"+rangeEnd4.Text+"分人数,"+rangeStart5.Text+"-"+rangeEnd5.Text+"分人数,";
			}
			if(ddlFullScore.SelectedValue=="200")
			{
				sHeaders="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+rangeStart1.Text+"-"+rangeEnd1.Text+"分人数,"+rangeStart2.Text+"-"+rangeEnd2.Text+"分人数,"+rangeStart3.Text+"-"+rangeEnd3.Text+"分人数,"+rangeStart4.Text+"-"+rangeEnd4.Text+"分人数,"+rangeStart5.Text+"-"+rangeEnd5.Text+"分人数,";
			}
			if(ddlFullScore.SelectedValue=="300")
			{
				sHeaders="考试科目代码及名称,满分值,考试人数,及格人数,及格率,平均分数,"+rangeStart1.Text+"-"+rangeEnd1.Text+"分人数,"+rangeStart2.Text+"-"+rangeEnd2.Text+"分人数,"+rangeStart3.Text+"-"+rangeEnd3.Text+"分人数,"+rangeStart4.Text+"-"+rangeEnd4.Text+"分人数,"+rangeStart5.Text+"-"+rangeEnd5.Text+"分人数,";
			}			
			Session["gs"]=sHeaders; 
			// The header string ends with a comma, so Headers gets 12 entries for the 11 fields;
			// the loop counts fields, so the empty last entry is never used.
			string[] Headers=sHeaders.ToString().Split(',');
			string[] Fields=sFields.ToString().Split(',');
			try
			{
				for(int i=0;i<Fields.Length;i++)
				{
					BoundColumn bc=new BoundColumn();
					bc.DataField=Fields[i];
					bc.HeaderText=HttpUtility.HtmlEncode(Headers[i]);
					bc.HeaderStyle.Wrap=false;
					bc.ItemStyle.Wrap=true;
					bc.SortExpression=Fields[i];
					dgData.Columns.Add(bc);
				}
			}
			catch{}
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e) {
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e) {
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0) {
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// DataGrid page indexes start at 0, so one is added to store the 1-based number used
			// by BindData.
			Session["Pagedydkcjtjb_ss"] = e.NewPageIndex+1;																		
			BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
			// The pager's index is already 1-based and is stored as is.
			Session["Pagedydkcjtjb_ss"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
			for (int i=0;i<dgData.Columns.Count;i++) {
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the column already sorted ascending switches it to descending, for example
			// "kskm" becomes "kskm desc". Clicking it again no longer matches "kskm desc", so the
			// else branch sorts ascending again.
			if (Tools.IsNull(Session["Sortdydkcjtjb_ss"],"").ToString()==e.SortExpression) {
				Session["Sortdydkcjtjb_ss"] = Session["Sortdydkcjtjb_ss"]+" desc";
				for (int i=0;i<dgData.Columns.Count;i++) {
					if (dgData.Columns[i].SortExpression==e.SortExpression) {
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else {
				Session["Sortdydkcjtjb_ss"] = e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++) {
					if (dgData.Columns[i].SortExpression==e.SortExpression) {
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}

			}
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e) {
			BindData();
			// Year and full score are left in session before the print page is opened in a new
			// window.
			Session["nd"]=ddlYear.SelectedValue;
			Session["fz"]=ddlFullScore.SelectedValue;
			// The script key "1" makes the page emit this startup script only once per response.
			this.RegisterStartupScript("1","<script language=javascript>window.open('dydkcjtjb_ss_print.aspx')</script>");
		}

		private void drpmfz_SelectedIndexChanged(object sender, System.EventArgs e) {
			// 根据条件读取分数段
			Comm objComm=new Comm();
			// Page_Load has already bound the grid with the old band texts. The boxes are
			// refreshed here and bound again so the headers match the newly selected full score.
			DataTable dt = objComm.GetList("select * from zs_ss_fsqjwh where nd='"+EscapeSql(ddlYear.SelectedValue)+"' and mfz='"+EscapeSql(ddlFullScore.SelectedValue)+"'").Tables[0];
			if (dt.Rows.Count>0) {
				rangeStart1.Text=dt.Rows[0]["fs1"].ToString();
				rangeEnd1.Text=dt.Rows[0]["fs11"].ToString();
				rangeStart2.Text=dt.Rows[0]["fs2"].ToString();
				rangeEnd2.Text=dt.Rows[0]["fs21"].ToString();
				rangeStart3.Text=dt.Rows[0]["fs3"].ToString();
				rangeEnd3.Text=dt.Rows[0]["fs31"].ToString();
				rangeStart4.Text=dt.Rows[0]["fs4"].ToString();
				rangeEnd4.Text=dt.Rows[0]["fs41"].ToString();
				rangeStart5.Text=dt.Rows[0]["fs5"].ToString();
				rangeEnd5.Text=dt.Rows[0]["fs51"].ToString();
			}
			BindData();
		}

		private void cmdsave_Click(object sender, System.EventArgs e) {
			// 保存
			String strSql;
			// The UPDATE uses escaped literals, while the existence test and the INSERT below use
			// the parameters built from the same trimmed values.
			strSql="update zs_ss_fsqjwh set fs1='"+EscapeSql(rangeStart1.Text.Trim())+"',fs11='"+EscapeSql(rangeEnd1.Text.Trim())+"',fs2='"+EscapeSql(rangeStart2.Text.Trim())+"',fs21='"+EscapeSql(rangeEnd2.Text.Trim())+"',"
				+"fs3='"+EscapeSql(rangeStart3.Text.Trim())+"',fs31='"+EscapeSql(rangeEnd3.Text.Trim())+"',fs4='"+EscapeSql(rangeStart4.Text.Trim())+"',fs41='"+EscapeSql(rangeEnd4.Text.Trim())+"',fs5='"+EscapeSql(rangeStart5.Text.Trim())+"',fs51='"+EscapeSql(rangeEnd5.Text.Trim())+"'"
				+" where nd='"+EscapeSql(ddlYear.SelectedValue)+"' and mfz='"+EscapeSql(ddlFullScore.SelectedValue)+"'";
			// With no band row of the year for this full score, the bands are added as a new row.
			strSql="if exists(select 1 from zs_ss_fsqjwh where nd=@nd and mfz=@mfz) "+strSql
				+" else insert into zs_ss_fsqjwh(nd,mfz,fs1,fs11,fs2,fs21,fs3,fs31,fs4,fs41,fs5,fs51) values(@nd,@mfz,@fs1,@fs11,@fs2,@fs21,@fs3,@fs31,@fs4,@fs41,@fs5,@fs51)";
			// Names and values are paired by position and must stay the same length and order;
			// each parameter's type is inferred from its string value.
			string[] names={"@nd","@mfz","@fs1","@fs11","@fs2","@fs21","@fs3","@fs31","@fs4","@fs41","@fs5","@fs51"};
			string[] values={ddlYear.SelectedValue,ddlFullScore.SelectedValue,rangeStart1.Text.Trim(),rangeEnd1.Text.Trim(),rangeStart2.Text.Trim(),rangeEnd2.Text.Trim(),rangeStart3.Text.Trim(),rangeEnd3.Text.Trim(),rangeStart4.Text.Trim(),rangeEnd4.Text.Trim(),rangeStart5.Text.Trim(),rangeEnd5.Text.Trim()};
			SqlParameter[] parameters=new SqlParameter[names.Length];
			for(int i=0;i<names.Length;i++)
				parameters[i]=new SqlParameter(names[i],values[i]);

			Comm objComm=new Comm();
			objComm.ExecuteSql(strSql,parameters);
		}
	}
}
