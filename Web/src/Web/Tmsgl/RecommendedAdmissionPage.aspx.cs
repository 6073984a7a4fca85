/*
 * Lists interview applicants from zs_tmsxxb for the chosen college, major, status and source, and
 * lets users move checked rows between sqshzt '2' and '3'. On the first request, BindDrop fills
 * the year, college and major lists in that order, because each list's query reads the one before
 * it. BindData then builds the filtered SQL, HTML-encodes the rows and binds the grid. Filter
 * changes, paging and sorting post back and call BindData again, and the sort expression is kept
 * in session so it carries across requests. Image1 and Image4 update the checked rows and rebind,
 * and lnkToExcel runs the same query into a file export.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Wuqi.Webdiyer;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
	/// <summary>
	/// The protected fields are bound to the markup controls with the same ID, while the grid's
	/// per-row checkbox (chkSel) is reached through FindControl instead of a field.
	/// </summary>
	public class RecommendedAdmissionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BachelorFeeBox;
		protected System.Web.UI.WebControls.TextBox BachelorStudentCountBox;
		protected System.Web.UI.WebControls.TextBox MasterFeeBox;
		protected System.Web.UI.WebControls.TextBox MasterStudentCountBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchFeeBox;
		protected System.Web.UI.WebControls.TextBox ResearchStudentCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchStudentBox;
		protected System.Web.UI.WebControls.TextBox TotalStudentCountBox;
		protected System.Web.UI.WebControls.TextBox StandardScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalStudentBox;
		protected System.Web.UI.WebControls.TextBox StandardBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalFeeBox;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButton FirstOptionRadio;
		protected System.Web.UI.WebControls.RadioButton SecondOptionRadio;
		protected System.Web.UI.WebControls.CheckBox InterviewCheckBox;
		protected System.Web.UI.WebControls.DropDownList ExamTypeList;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList SourceList;
		protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
		/// <summary>
		/// rdowqr decides which action button BindData shows: Image1 when checked, Image4
		/// otherwise.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton rdowqr;
		/// <summary>
		/// When checked, BindData lists rows already at sqshzt '3' with msbj '1'; when not, it
		/// lists rows at sqshzt '2' that have a zs_tmsmstz entry.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton ConfirmedRadio;
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateBox;
  protected System.Web.UI.WebControls.HyperLink lnkExit;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request fills the lists and grid; on postbacks the controls keep
			// their state and each handler rebinds, so binding here again would reset the user's
			// choices.
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}
		/// <summary>
		/// Order matters: BindYx filters by YearList.SelectedValue and BindZy by
		/// CollegeList.SelectedValue, so each list must be bound before the next one reads it.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}
		private void BindNd()
		{
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			// Years from both tables are merged and deduplicated by the union and sorted
			// descending, so the newest year comes first and is selected by default.
			YearList.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();
		}

		private void BindYx()
		{
			// A non-empty college in session limits the list to colleges matching it through LIKE;
			// an empty one shows every college of the selected year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlEscape(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlEscape(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxsh";
				CollegeList.DataBind();
			}
			else
			{
				CollegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlEscape(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxsh";
				CollegeList.DataBind();
			}
			// Only the unrestricted case gets a leading item with an empty value, which BindData
			// reads as no college filter.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		private void BindZy()
		{
			// Majors depend on both the selected year and college; with the blank college item
			// selected, the query looks for yxsh equal to an empty string.
			MajorList.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlEscape(YearList.SelectedValue) + "' and yxsh='" + SqlEscape(CollegeList.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			// The leading empty item means BindData applies no major filter.
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
		private void BindData()
		{
			// College and major names are looked up for the year in zs_dwxx.zsnd, not the year
			// picked in YearList. When tjbj is null or '0' they come from sqyxsh and sqzydm,
			// otherwise from tjyx and tjzy, and the CASE turns each sqshzt code into display text.
			// lnkToExcel_Click repeats this text, so change both together.
			string strSql="select id,sqbh,sqbh as sqbh1,xm,"
					+"byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),"
					+"cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),"
					+"byzy,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else"
					+" (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx,"
					+"mszy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.mszy),"
					+" case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)"
					+" else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy  and yxsh=zs_tmsxxb.tjyx) end sqzy,"
					+"mssj=(select mssj from zs_tmsmstz where sqbh=zs_tmsxxb.sqbh),"
					+"msdz=(select msdz from zs_tmsmstz where sqbh=zs_tmsxxb.sqbh),"
					+"sm=(select convert(varchar,sm) from zs_tmsmstz where sqbh=zs_tmsxxb.sqbh),"
					+"case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料'"
					+" when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核'"
					+" when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'"
					+" when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认'"
					+" when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'"
					+" when isnull(sqshzt,'0')='3' then '招办己确认面试资格'"
					+" when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'"
					+" when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认'"
					+" when isnull(sqshzt,'0')='-4' then '面试不合格退回招办' " 
					+" when isnull(sqshzt,'0')='5' then '招办确认拟录取'"
					+" when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请'"
					+" end status"
					+" from zs_tmsxxb where 1=1 ";
			// Uses the same tjbj switch as the name columns: a row matches on sqyxsh when tjbj is
			// null or '0' and on tjyx when it is '1'; other tjbj values never match a chosen
			// college.
			if(CollegeList.SelectedValue!="")
				strSql+=" and ((sqyxsh='"+SqlEscape(CollegeList.SelectedValue)+"' and isnull(tjbj,'0')='0') or (tjyx='"+SqlEscape(CollegeList.SelectedValue)+"' and isnull(tjbj,'0')='1'))";
			if(MajorList.SelectedValue!="")
                strSql+=" and mszy='"+SqlEscape(MajorList.SelectedValue)+"'";
            // The branches give disjoint sets: confirmed rows (msbj '1', sqshzt '3'), or pending
            // rows (msbj null or '0', sqshzt '2') that also have a zs_tmsmstz row, which supplies
            // mssj, msdz and sm.
            if(ConfirmedRadio.Checked)
				strSql+=" and isnull(msbj,'0')='1' and isnull(sqshzt,'0')='3'";
			else
				strSql+=" and isnull(msbj,'0')='0' and isnull(sqshzt,'0')='2' and sqbh in(select sqbh from zs_tmsmstz)";
			// Value "2" applies no source filter, "1" keeps rows whose byyx is found in
			// zs_dwxx.dwdm, and any other value keeps those not found.
			if(SourceList.SelectedValue!="2")
				if(SourceList.SelectedValue=="1")
					strSql+=" and byyx in(select distinct dwdm From zs_dwxx)";
				else
					strSql+=" and byyx not in (select distinct dwdm From zs_dwxx)";
			// Trim is only used for the emptiness test; the untrimmed text is matched as a
			// substring of sqbh or xm, so a trailing space narrows the match.
			if(ExamineeNumberBox.Text.Trim()!="")
				strSql+=" and (sqbh like '%"+SqlEscape(ExamineeNumberBox.Text)+"%' or xm like '%"+SqlEscape(ExamineeNumberBox.Text)+"%')";
			strSql+=" order by sqyx,mssj,mszy,sqbh";
			DataSet ds = new Admissions5.Component.Comm().GetList(strSql);
			// Encoding is done before binding; the count below is the full result size, not the
			// size of one page.
			PrepareDisplayRows(ds.Tables[0]);
			RecordCountLabel.Text="记录总数:(<font color=red>"+ds.Tables[0].Rows.Count+"</font>记录)";
			// The sort comes from the session value set by dgData_SortCommand, e.g. "sqbh" or
			// "sqbh desc"; an empty value leaves the SQL order. Since it is applied after
			// PrepareDisplayRows, string columns sort on their encoded text.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortsqxxqdms_ss"],"").ToString();
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when CurrentPageIndex is past the last page, e.g. index 4 kept
				// from before a filter that now leaves 2 pages; this moves to the last page (index
				// 1) and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Image1 sets sqshzt to '3' and Image4 sets it back to '2', so only the button for the
			// current list is shown.
			if(rdowqr.Checked)
			{
				Image1.Visible=true;
				Image4.Visible=false;
			}
			else
			{
				Image1.Visible=false;
				Image4.Visible=true;
			}
				
		}
		/// <summary>
		/// Rewrites every non-null string cell in place as HTML-encoded text. sqbh becomes a link,
		/// while sqbh1, its copy from the SQL, stays plain encoded text.
		/// </summary>
		private void PrepareDisplayRows(DataTable table)
		{
			foreach(DataRow row in table.Rows)
			{
				foreach(DataColumn col in table.Columns)
				{
					if(col.DataType!=typeof(string) || row.IsNull(col))
						continue;
					string value=row[col].ToString();
					if(col.ColumnName=="sqbh")
					{
						// Any ' left by UrlEncode becomes %27 so the value cannot end the
						// single-quoted JavaScript string in onclick; HtmlAttributeEncode then
						// fits it into the double-quoted attribute.
						string query=HttpUtility.UrlEncode(value,Response.ContentEncoding).Replace("'","%27");
						row[col]="<a href=\"#\" onclick=\"javascript:window.open('djxxView.aspx?sqbh="
							+HttpUtility.HtmlAttributeEncode(query)+"&amp;Action=view','','');\">"
							+HttpUtility.HtmlEncode(value)+"</a>";
					}
					else
						row[col]=HttpUtility.HtmlEncode(value);
				}
			}
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, Page_Load included, before base.OnInit, so
		/// they are in place for the rest of the page life cycle.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Image4.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image4_ServerClick);
			this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.CollegeList_SelectedIndexChanged);
			this.MajorList.SelectedIndexChanged += new System.EventHandler(this.MajorList_SelectedIndexChanged);
			this.rdowqr.CheckedChanged += new System.EventHandler(this.rdowqr_CheckedChanged);
			this.ConfirmedRadio.CheckedChanged += new System.EventHandler(this.ConfirmedRadio_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's DataSource is not kept across postbacks, so changing the page index needs
			// a full rebind with the current filters.
			Session["Pagsqxxqdms_ss"] = e.NewPageIndex;
			dgData.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a script that reloads the page path as a plain GET, so Page_Load rebinds from
			// scratch and the filters return to their defaults.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");			
		}

		

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void CollegeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors depend on the college, so the major list is rebuilt before the grid is
			// filtered by it.
			BindZy();
			BindData();
		}

		private void MajorList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips both arrow images from every header first, so at most one column shows an
			// arrow after this handler.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the current sort column again appends " desc"; any other value, "x desc"
			// included, restarts ascending. E.g. sqbh gives "sqbh" with the up arrow, a second
			// click gives "sqbh desc" with the down arrow, and a third gives "sqbh" again.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortsqxxqdms_ss"],"").ToString()==e.SortExpression)	
			{
				Session["Sortsqxxqdms_ss"]=Session["Sortsqxxqdms_ss"]+" desc";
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
				Session["Sortsqxxqdms_ss"]=e.SortExpression;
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

		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Confirms the checked rows by setting msbj '1' and sqshzt '3' one id at a time.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strID=""; int i; 
			strID=GetChkID();
			string[] id=strID.Split(',');
			// An empty selection still splits into one empty element, so this test has to come
			// before the loop.
			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				int sqshzt=0;
				for (i = 0; i <= id.Length-1 ; i ++)
				{
					// Status is read per row. At the first row in state 4 or 5 the handler shows a
					// message and returns, so rows earlier in the list are already updated and the
					// grid is not rebound.
					sqshzt=int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(sqshzt,'0') from zs_tmsxxb where id='"+SqlEscape(id[i].ToString())+"'").ToString());
					if(sqshzt==4)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"己被院系拟录取等待招办确认不可以确认！");
						return;
					}
					if(sqshzt==5)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"己被招办确认拟录取不可以确认！");
						return;
					}
					new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set msbj='1',sqshzt='3' where id='"+SqlEscape(id[i].ToString())+"'");
				}
				BindData();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功!");
			}
		}
		/// <summary>
		/// Joins the second cell's text of each checked data row with commas, e.g. checked rows 12
		/// and 15 give "12,15"; no checks give an empty string. Only rows on the current grid page
		/// are seen.
		/// </summary>
		private string GetChkID()
		{
			int i = 0;
			string strSel = "";

			//loop through all datagrid items
			for (i =0; i < dgData.Items.Count; i ++ )
			{
				DataGridItem item = dgData.Items[i];
				CheckBox chkSel = (CheckBox)item.FindControl("chkSel");
				if (chkSel.Checked)
				{
					// Each value gets a trailing comma, which is trimmed once after the loop.
					strSel += item.Cells[1].Text+",";
				}
			}

			//remove last ','
			if (strSel != "")
			{
				strSel = strSel.Substring(0,strSel.Length - 1);
			}
			return strSel;
		}

		private void rdowqr_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();		
		}

		private void ConfirmedRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();		
		}

		/// <summary>
		/// Mirrors Image1_ServerClick: it clears msbj and returns each checked row to sqshzt '2',
		/// with the same per-row stop on states 4 and 5.
		/// </summary>
		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strID=""; int i; 
			strID=GetChkID();
			string[] id=strID.Split(',');
			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				int sqshzt=0;
				for (i = 0; i <= id.Length-1 ; i ++)
				{
					sqshzt=int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(sqshzt,'0') from zs_tmsxxb where id='"+SqlEscape(id[i].ToString())+"'").ToString());
					if(sqshzt==4)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"己被院系拟录取等待招办确认不可以审核！");
						return;
					}
					if(sqshzt==5)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"招办确认拟录取审核中不可以审核！");
						return;
					}
					// Setting msbj to null still satisfies the pending filter in BindData, which
					// treats null as '0'.
					new Admissions5.Component.Comm().ExecuteSql("UpDate zs_tmsxxb set msbj=null,sqshzt='2' where id='"+SqlEscape(id[i].ToString())+"'");
				}
				BindData();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"撤消成功!");
			}		
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Repeats BindData's query but skips PrepareDisplayRows and the session sort, so the
			// export holds raw values in SQL order.
			string TableName="tmsxxb";
			// Output goes under ../dbf/ using TableName, and the link opened on success is built
			// from the same name.
			SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),TableName,SystemFramework.DbFileMapDataSet.TableType.ExcelWorkSheet);
			string strSql="select id,sqbh,"
				+"sqbh as sqbh1,xm,"
				+"byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),"
				+"cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),"
				+"byzy,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else"
				+" (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx,"
				+"mszy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.mszy),"
				+" case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)"
				+" else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy  and yxsh=zs_tmsxxb.tjyx) end sqzy,"
				+"mssj=(select mssj from zs_tmsmstz where sqbh=zs_tmsxxb.sqbh),"
				+"msdz=(select msdz from zs_tmsmstz where sqbh=zs_tmsxxb.sqbh),"
				+"sm=(select convert(varchar,sm) from zs_tmsmstz where sqbh=zs_tmsxxb.sqbh),"
				+"case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料'"
				+" when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核'"
				+" when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'"
				+" when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认'"
				+" when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'"
				+" when isnull(sqshzt,'0')='3' then '招办己确认面试资格'"
				+" when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'"
				+" when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认'"
				+" when isnull(sqshzt,'0')='-4' then '面试不合格退回招办' " 
				+" when isnull(sqshzt,'0')='5' then '招办确认拟录取'"
				+" when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请'"
				+" end status"
				+" from zs_tmsxxb where 1=1 ";
			if(CollegeList.SelectedValue!="")
				strSql+=" and ((sqyxsh='"+SqlEscape(CollegeList.SelectedValue)+"' and isnull(tjbj,'0')='0') or (tjyx='"+SqlEscape(CollegeList.SelectedValue)+"' and isnull(tjbj,'0')='1'))";
			if(MajorList.SelectedValue!="")
				strSql+=" and mszy='"+SqlEscape(MajorList.SelectedValue)+"'";
            if(ConfirmedRadio.Checked)
				strSql+=" and isnull(msbj,'0')='1' and isnull(sqshzt,'0')='3'";
			else
				strSql+=" and isnull(msbj,'0')='0' and isnull(sqshzt,'0')='2' and sqbh in(select sqbh from zs_tmsmstz)";
			if(SourceList.SelectedValue!="2")
				if(SourceList.SelectedValue=="1")
					strSql+=" and byyx in(select distinct dwdm from zs_dwxx)";
				else
					strSql+=" and byyx not in (select distinct dwdm from zs_dwxx)";
			if(ExamineeNumberBox.Text.Trim()!="")
				strSql+=" and (sqbh like '%"+SqlEscape(ExamineeNumberBox.Text)+"%' or xm like '%"+SqlEscape(ExamineeNumberBox.Text)+"%')";
			strSql+=" order by sqyx,mssj,mszy,sqbh";
			DataSet ds = new Admissions5.Component.Comm().GetList(strSql);
			string retstr="";
			// Convert reports success as a bool; only then is the file opened in a new window,
			// otherwise an error message is shown.
			if(dbMap.Convert(ds))
			{
				retstr="../dbf/"+TableName+".dbf";
				Response.Write("<script language=javascript>window.open('"+retstr+"')</script>");
			}		
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void YearList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void SourceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
