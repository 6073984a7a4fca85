/*
 * Lists examinees of the selected year, college and major from zs_sbm, and lets the user move
 * checked examinees to another college and major, undo that move, or open a print page for them.
 * On first load the drop-downs are filled in the order year, college, major, because each later
 * query filters on the earlier selection; then BindData runs the query built by BuildSql. The page
 * number and sort expression live in Session, so they survive postbacks and every handler that
 * rebinds reuses them. A transfer first saves the examinee's prior college and major in
 * zs_ss_tjxxbxx and then overwrites zs_sbm; cancelling copies the saved values back and deletes
 * that row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class ExamineeAdjustmentPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox UndergradScoreBox;
		protected System.Web.UI.WebControls.TextBox UndergradRatioBox;
		protected System.Web.UI.WebControls.TextBox InterviewScoreBox;
		protected System.Web.UI.WebControls.TextBox InterviewRatioBox;
		protected System.Web.UI.WebControls.TextBox ConvertedScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchRatioBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchCoefficientBox;
		protected System.Web.UI.WebControls.TextBox TotalRatioBox;
		protected System.Web.UI.WebControls.TextBox RemarkTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalCoefficientBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox ExamineeSearchBox;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink cmdExit;
		protected System.Web.UI.WebControls.Button ConfirmScoreButton;
		protected System.Web.UI.WebControls.Button CancelScoreButton;
		protected System.Web.UI.WebControls.DropDownList TransferMajorDropDown;
		protected System.Web.UI.WebControls.DropDownList TransferCollegeDropDown;
		protected System.Web.UI.WebControls.ImageButton ConfirmTransferButton;
		protected System.Web.UI.WebControls.ImageButton CancelTransferButton;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.HtmlControls.HtmlTable LayoutTable;
		protected System.Web.UI.WebControls.CheckBox TransferredOnlyCheckBox;
		protected Wuqi.Webdiyer.AspNetPager pager;

		/// <summary>
		/// Binding happens only on the first request; on postbacks the lists and grid come from
		/// view state, and the event handlers rebind what they change.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) 
			{ 
				BindDrop();
				BindData(); 
			}
		}

		/// <summary>
		/// Order matters: BindYx and BindZy read YearDropDown.SelectedValue, and BindZy also reads
		/// CollegeDropDown.SelectedValue.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}

		private void BindNd()
		{
			// UNION merges the years from both tables without duplicates, and the descending order
			// makes the newest year the first item and so the default selection.
			YearDropDown.DataSource = (new Comm()).GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
		}

		private void BindYx()
		{
			// Session must hold Zsgl_LoginUserYx, otherwise ToString on null throws. A non-empty
			// value is used as a LIKE pattern to limit the colleges, and no blank item is added,
			// so the first matching college stays selected. An empty value lists every college for
			// the year, with a blank "please select" item first.
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				CollegeDropDown.DataSource = (new Comm()).GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = (new Comm()).GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}


			if (Session["Zsgl_LoginUserYx"].ToString() == "") CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// The target college list always covers every college of the year, whatever the login
			// restriction.
			TransferCollegeDropDown.DataSource = (new Comm()).GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
			TransferCollegeDropDown.DataTextField = "yxmc";
			TransferCollegeDropDown.DataValueField = "yxsh";
			TransferCollegeDropDown.DataBind();
			TransferCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// Right after the blank item is inserted it is the selected one, so this first query
			// uses an empty college code; the real list is filled when the user picks a college
			// (drptjyx_SelectedIndexChanged).
			TransferMajorDropDown.DataSource = (new Comm()).GetList("select zydm,zydm+' '+zymc zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(TransferCollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			TransferMajorDropDown.DataTextField = "zymc";
			TransferMajorDropDown.DataValueField = "zydm";
			TransferMajorDropDown.DataBind();
			TransferMajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// The text is "code name" for each major. For an unrestricted login the selected
			// college at first load is the blank item, so majors are queried for an empty yxsh.
			MajorDropDown.DataSource = (new Comm()).GetList("select zydm,zydm+' '+zymc zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField = "zymc";
			MajorDropDown.DataValueField = "zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Loads the whole result; the grid pages over the full view and the pager only shows the
		/// counts. Session PageKstjbxdccl_ss holds a 1-based page number, default 1.
		/// </summary>
		private void BindData()
		{
			DataSet ds = (new Comm()).GetList(BuildSql());
			lblNum.Text = "共:" + ds.Tables[0].Rows.Count + "人";

			dgData.PageSize = 10;
			pager.PageSize = 10;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageKstjbxdccl_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>"; 
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录"; 		

			// The sort expression comes from dgData_SortCommand and may end in " desc"; an empty
			// value leaves the rows in query order.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortKstjbxdccl_ss"],"").ToString();
			// The grid index is 0-based: a stored page 3 becomes index 2.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageKstjbxdccl_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page no longer exists, for example 35 rows filtered down to 12
				// with page 4 stored, binding throws and the grid falls back to its last page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		
		/// <summary>
		/// Builds a UNION of two SELECTs with the same columns and filters: the first takes rows
		/// with fsbj='1' and ksfsm other than '22', the second takes every row with ksfsm='22'. A
		/// change to a column or filter must be made in both halves, or the UNION breaks or the
		/// halves disagree.
		/// </summary>
		private string BuildSql()
		{
			// Single quotes are doubled. The text is used as a LIKE pattern, so % and _ act as
			// wildcards; without them the match is exact. ksbh is compared with the trimmed text,
			// xm with the untrimmed text.
			string search = ExamineeSearchBox.Text.Replace("'", "''");
			string sqlstr="";
			sqlstr += "select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			// Escapes & first, so the &lt; and &gt; added afterwards are not escaped again; the
			// name becomes the text of a link that opens ksbmxx_ss.aspx with bmh.
			sqlstr += "+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
			sqlstr += "xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),a.yxsm,";
			sqlstr += "zymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,";
			// These two lookups have no top 1, so each code must map to at most one row for the
			// query to run.
			sqlstr += "bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			sqlstr += "ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			// dczt shows a red marker when the examinee has a row in zs_ss_tjxxbxx, and a space
			// otherwise.
			sqlstr += "case when a.ksbh in (select ksbh from zs_ss_tjxxbxx) then '<font color=red>已校内调剂' else ' ' end dczt ";
			sqlstr += "  from zs_sbm a where fsbj='1'  and ksfsm<>'22'  ";
			if (YearDropDown.SelectedValue != "") sqlstr += " and a.nd='" + SqlText(YearDropDown.SelectedValue) + "'";
			if (CollegeDropDown.SelectedValue != "") sqlstr += " and a.yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "'";
			if (MajorDropDown.SelectedValue != "") sqlstr += " and a.bkzydm='" + SqlText(MajorDropDown.SelectedValue) + "'";
			// Keeps only examinees that have a transfer record.
			if (TransferredOnlyCheckBox.Checked) sqlstr += " and a.ksbh in (select ksbh from zs_ss_tjxxbxx )";
			if (ExamineeSearchBox.Text != "") sqlstr += " and (a.ksbh like '" + search.Trim() + "' or a.xm like '" + search + "')";
			sqlstr += " union ";
			sqlstr += "select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			sqlstr += "+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
			sqlstr += "xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),a.yxsm,";
			sqlstr += "zymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,";
			sqlstr += "bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			sqlstr += "ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			sqlstr += "case when a.ksbh in (select ksbh from zs_ss_tjxxbxx)  then '<font color=red>已校内调剂' else ' ' end dczt ";
			sqlstr += "  from zs_sbm a where  a.ksfsm='22' ";
			if (YearDropDown.SelectedValue != "") sqlstr += " and a.nd='" + SqlText(YearDropDown.SelectedValue) + "'";
			if (CollegeDropDown.SelectedValue != "") sqlstr += " and a.yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "'";
			if (MajorDropDown.SelectedValue != "") sqlstr += " and a.bkzydm='" + SqlText(MajorDropDown.SelectedValue) + "'";
			if (TransferredOnlyCheckBox.Checked) sqlstr += " and a.ksbh in (select ksbh from zs_ss_tjxxbxx )";
			if (ExamineeSearchBox.Text != "") sqlstr += " and (a.ksbh like  '" + search.Trim() + "' or a.xm like'" + search + "')";
			return sqlstr;
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; null is returned unchanged
		/// and concatenates as empty text.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null) return null;
			return value.Replace("'", "''");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have index -1, so only data rows get the hover
			// colours.
			if( e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.TransferCollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drptjyx_SelectedIndexChanged);
			this.TransferMajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drptjzy_SelectedIndexChanged);
			this.ConfirmTransferButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdtj_Click);
			this.CancelTransferButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxdc_Click);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is 0-based; adding 1 keeps the 1-based Session convention.
			Session["PageKstjbxdccl_ss"]=e.NewPageIndex+1;
			BindData();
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

		/// <summary>
		/// Rebinds only the college and major lists; the grid keeps its rows until another action
		/// calls BindData.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged, matching the 1-based value BindData assigns back to
			// pager.CurrentPageIndex.
			Session["PageKstjbxdccl_ss"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Clears the arrow images from every header. A second click on the same column appends "
		/// desc" and a down arrow. Trace: click ksbh gives "ksbh" with an up arrow; click again
		/// gives "ksbh desc" with a down arrow; a third click compares "ksbh desc" with "ksbh",
		/// finds them different, and returns to ascending. The page index is left unchanged.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i = 0; i < dgData.Columns.Count; i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			if( Tools.IsNull(Session["SortKstjbxdccl_ss"],"").ToString() == e.SortExpression)
			{
				Session["SortKstjbxdccl_ss"] += " desc";
				for(int i = 0; i < dgData.Columns.Count; i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["SortKstjbxdccl_ss"] = e.SortExpression;
				for(int i = 0; i < dgData.Columns.Count; i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		/// <summary>
		/// Joins the cell 1 text of each row whose chkSel box is checked, with commas, and drops
		/// the trailing comma: rows A and C checked give "A,C", and none checked gives "".
		/// </summary>
		private string GetChkID()
		{
			int i = 0;
			string ChkID = "";   
			for(i=0; i<dgData.Items.Count; i++)
			{
				DataGridItem dgi = dgData.Items[i];
				CheckBox cb =(CheckBox)dgi.FindControl("chkSel");
				if( cb.Checked )
					ChkID = ChkID + dgi.Cells[1].Text + ",";
			}
			if (ChkID != "")
				ChkID = ChkID.Substring(0,ChkID.Length-1);
			return ChkID;
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		//得到选择的ID
		public string GetChkID(DataGrid dgData)
		{
			int i = 0;
			string ChkID = "";   
			for(i=0; i<dgData.Items.Count; i++)
			{
				DataGridItem dgi = dgData.Items[i];
				CheckBox cb =(CheckBox)dgi.FindControl("chkSel");
				if( cb.Checked )
					ChkID = ChkID + dgi.Cells[1].Text + ",";
			}
			if (ChkID != "")
				ChkID = ChkID.Substring(0,ChkID.Length-1);
			return ChkID;
		}

		/// <summary>
		/// Refills the target majors for the chosen college and year, with the blank item first.
		/// </summary>
		private void drptjyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TransferMajorDropDown.DataSource = (new Comm()).GetList("select zydm,zydm+' '+zymc zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(TransferCollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			TransferMajorDropDown.DataTextField = "zymc";
			TransferMajorDropDown.DataValueField = "zydm";
			TransferMajorDropDown.DataBind();
			TransferMajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void drptjzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// The empty check must come before the loop, because splitting "" yields one empty
		/// element. The college and major checks run before the first examinee is changed, so a
		/// missing choice leaves every examinee untouched.
		/// </summary>
		private void btnqdtj_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string ksbh = "";
			string strSql;
			ksbh = GetChkID(dgData);
			string[] strArr = ksbh.ToString().Split(',');

			if (ksbh == "")
			{				
				PageCtrl.ShowMessage( this, "请选择要调剂的学生!");
				return;				
			}
			for (int i = 0; i < strArr.Length; i++)
            {
				if (TransferCollegeDropDown.SelectedValue == "") 
				{
					PageCtrl.ShowMessage( this, "请选择接收院系!");
					return;
				}
				if(TransferMajorDropDown.SelectedValue == "")
				{
					PageCtrl.ShowMessage( this, "请选择调剂专业!");
					return;
				}

				//记录原院系原专业
				string yxsm=(new Comm()).ExecuteScalar("select isnull((select top 1 yxsm from zs_ss_tjxxbxx where ksbh='" + SqlText(strArr[i]) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'),yxsm) from zs_sbm where ksbh='"+SqlText(strArr[i])+"' ");
				string bkzydm=(new Comm()).ExecuteScalar("select isnull((select top 1 bkzydm from zs_ss_tjxxbxx where ksbh='" + SqlText(strArr[i]) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'),bkzydm) from zs_sbm where ksbh='" + SqlText(strArr[i]) + "' ");

				//插入调剂信息
				strSql = " delete from zs_ss_tjxxbxx where ksbh='" + SqlText(strArr[i]) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'  insert into zs_ss_tjxxbxx select '" + SqlText(YearDropDown.SelectedValue) + "', '" + SqlText(strArr[i]) + "','" + SqlText(yxsm) + "','" + SqlText(bkzydm) +"' ";

				(new Comm()).ExecuteSql(strSql);

				//接收调剂院系专业
				strSql = " Update zs_sbm set  yxsm='" + SqlText(TransferCollegeDropDown.SelectedValue) + "' , bkzydm='" + SqlText(TransferMajorDropDown.SelectedValue) + "' where ksbh='" + SqlText(strArr[i]) + "'  ";
        
				(new Comm()).ExecuteSql(strSql);
			}

			BindData();
			PageCtrl.ShowMessage( this, "调剂成功!");
		}

		/// <summary>
		/// For each checked examinee, copies the saved college and major back into zs_sbm, matching
		/// on ksbh alone, then deletes every record for that ksbh. An examinee with no record is
		/// left unchanged.
		/// </summary>
		private void btnqxdc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string ksbh = "";
			string strSql;
			ksbh = GetChkID(dgData);
			string[] strArr = ksbh.ToString().Split(',');

			if (ksbh == "")
			{				
				PageCtrl.ShowMessage( this, "请选择要取消的学生!");
				return;				
			}
			for (int i = 0; i < strArr.Length; i++)
            {
				//返回原院系专业
				strSql=" update zs_sbm set yxsm=b.yxsm,bkzydm=b.bkzydm from zs_sbm a,zs_ss_tjxxbxx b where a.ksbh=b.ksbh and a.ksbh='"+SqlText(strArr[i])+"'  delete from zs_ss_tjxxbxx  where ksbh='" + SqlText(strArr[i]) + "' ";
				(new Comm()).ExecuteSql(strSql);
			}

			BindData();
			PageCtrl.ShowMessage( this, "取消成功!");
		}

		/// <summary>
		/// Passes the year and the comma-separated ksbh list through Session to
		/// KstjbxdcPrint_ss.aspx, which a startup script opens in a new window.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			string ksbh = "";
			ksbh = GetChkID(dgData);
			string[] strArr = ksbh.ToString().Split(',');

			if (ksbh == "")
			{				
				PageCtrl.ShowMessage( this, "请选择要打印的学生!");
				return;				
			}

			Session["zsnd"]=YearDropDown.SelectedValue;
			Session["Dytjsxx"]=ksbh;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('KstjbxdcPrint_ss.aspx')</script>");
		}
	}
}
