/*
 * Lists examinees of the current term from zs_bbk in a paged, sortable grid, with the zs_bs_cscj
 * value for each of three subject codes. It also lets the user write -1 or -2 into zs_bs_cscj for
 * chosen subjects of one examinee, found by the last four characters of ksbh. Page_Load fills the
 * college and major lists first, because BiuldSQL reads their selected values to filter the grid
 * query. Paging and sort state live in the session keys Pageqkwjqklr_bs and Sortqkwjqklr_bs, and
 * BindData reads them back after most changes. The same query text also feeds a dBase IV export.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
	/// <summary>
	/// Its fields are only controls, so paging and sort survive between requests only through
	/// Session.
	/// </summary>
	public class AbsenceViolationEntryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RadioButton RadioAbsence;
		protected System.Web.UI.WebControls.RadioButton RadioViolation;
		protected System.Web.UI.WebControls.CheckBox CheckAllSubjects;
		protected System.Web.UI.WebControls.CheckBox CheckForeignLanguage1;
		protected System.Web.UI.WebControls.CheckBox CheckForeignLanguage2;
		protected System.Web.UI.WebControls.TextBox TxtExamineeNo;
		protected System.Web.UI.WebControls.Button BtnConfirmMark;
		protected System.Web.UI.WebControls.DropDownList DropCollege;
		protected System.Web.UI.WebControls.DropDownList DropMajor;
		protected System.Web.UI.WebControls.ImageButton BtnMark;
		protected System.Web.UI.WebControls.CheckBox CheckPoliticsSubject;
		protected System.Web.UI.WebControls.RadioButton RadioAll;
		protected System.Web.UI.WebControls.RadioButton RadioWithRecords;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		/// <summary>
		/// Binds only on the first request; on postbacks the controls keep their view-state
		/// contents and each event handler decides whether to rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}

		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// Colleges must be bound before majors, since BindZy filters on DropCollege.SelectedValue.
		/// </summary>
		private void BindDrop()
		{
			BindYx();
			BindZy();
		}

		private void BindYx()
		{
			// A non-empty Zsgl_LoginUserYx limits the list to colleges whose yxsh matches it with
			// LIKE. With no placeholder added in this case, the first college ends up selected,
			// and BindZy then loads its majors.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				Comm comm=new Comm();
				DropCollege.DataSource=comm.GetList("select * from zs_bs_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;            
				DropCollege.DataTextField="yxmc";
				DropCollege.DataValueField="yxsh";
				DropCollege.DataBind();
			}
			else
			{
				DropCollege.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;            
				DropCollege.DataTextField="yxmc";
				DropCollege.DataValueField="yxsh";
				DropCollege.DataBind();
			}

			// Only the unrestricted list gets the blank first item, so an empty selection means no
			// college filter in BiuldSQL.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				DropCollege.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Rebuilds the list on every call, so a college change through drpyx_SelectedIndexChanged
		/// drops any earlier major selection.
		/// </summary>
		private void BindZy()
		{
			DropMajor.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlText(DropCollege.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			DropMajor.DataTextField="zymc";
			DropMajor.DataValueField="zydm";
			DropMajor.DataBind();

			// The blank first item is selected after binding, which BiuldSQL reads as no major
			// filter.
			DropMajor.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Runs the full query every time and lets the DataGrid page the whole DataView in memory;
		/// the pager only shows counts and raises page changes.
		/// </summary>
		private void BindData()
		{
			DataSet ds=new Comm().GetList(BiuldSQL());

			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a 1-based page number, defaulting to 1; the grid below wants it
			// 0-based, so a stored 3 becomes CurrentPageIndex 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageqkwjqklr_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" +pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" +pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" +pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" +pager.PageSize.ToString()+"</b></font>条记录";
			
			// An empty sort keeps the ORDER BY ksbh from the query; otherwise the view reorders by
			// the stored expression, which may end in " desc".
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortqkwjqklr_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageqkwjqklr_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// DataBind throws when the stored page no longer exists. For example, page 5 stays in
			// session after a filter leaves only 2 pages, and the retry shows the last page, index
			// 1.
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

		/// <summary>
		/// Builds the query text shared by BindData and the export, so any filter added here
		/// applies to both.
		/// </summary>
		private string BiuldSQL()
		{
			string returnValue="select a.ksbh,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,";
			// Each score column reads one zs_bs_cscj row whose dydm is the first character of the
			// examinee's subject code. The marking handlers write dydm the same way, so a new mark
			// shows up here after rebinding.
			returnValue+="wgym+' '+wgymc as wgymc,wgy=(select top 1 cj from zs_bs_cscj where ksbh=a.ksbh and dydm=left(a.wgym,1)),";
			returnValue+="ywk1m+' '+ywk1mc as ywk1mc,ywk1=(select top 1 cj from zs_bs_cscj where ksbh=a.ksbh and dydm=left(a.ywk1m,1)),";
			returnValue+="ywk2m+' '+ywk2mc as ywk2mc,ywk2=(select top 1 cj from zs_bs_cscj where ksbh=a.ksbh and dydm=left(a.ywk2m,1))";
            // The term window comes from the zs_bszsbmsz row with currentxq='1': rxjj must match,
            // and sqrq must lie between wbksrq and wbjzrq, both ends included by BETWEEN.
            returnValue += " from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
       
            if (DropCollege.SelectedValue!="")
                returnValue+=" and a.bkyxsm='"+SqlText(DropCollege.SelectedValue)+"'"; 
            if (DropMajor.SelectedValue!="")
				returnValue+=" and a.bkzydm='"+SqlText(DropMajor.SelectedValue)+"'";
			// Suffix match: typing 0123 keeps every ksbh that ends in 0123.
			if(TxtExamineeNo.Text!="")
				returnValue+=" and a.ksbh like '%'+'"+SqlText(TxtExamineeNo.Text)+"'";
			// Keeps only examinees with at least one zs_bs_cscj row valued -1 or -2; RadioAll adds
			// no condition at all.
			if(RadioWithRecords.Checked)
				returnValue+=" and  a.ksbh in(select distinct ksbh from zs_bs_cscj where cj in('-1','-2')  )";

			returnValue+=" order by a.ksbh";
			return returnValue;
		}

		#region Web 窗体设计器生成的代码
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
			this.DropCollege.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.BtnMark.Click += new System.Web.UI.ImageClickEventHandler(this.btnbj_Click);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.BtnConfirmMark.Click += new System.EventHandler(this.btnqdbj_Click);
			this.CheckAllSubjects.CheckedChanged += new System.EventHandler(this.chktb_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

		}

		/// <summary>
		/// Reads ksbh from cell 0, so the grid's first column must show it. The delete removes
		/// every zs_bs_cscj row for that examinee across all subjects, and the grid is then
		/// re-read.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string ksbh=e.Item.Cells[0].Text;
			
			string strSql="delete  from zs_bs_cscj where ksbh='"+SqlText(ksbh)+"'";
			new Comm().ExecuteSql(strSql);

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

			}
			// Any row holding a LinkButton1 gets a confirm prompt, and declining it cancels the
			// postback.
			LinkButton lkbtnDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if( lkbtnDel != null )
				lkbtnDel.Attributes.Add("onclick", "return confirm('确定删除此记录?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores NewPageIndex plus one, the 1-based form BindData reads back.
			Session["Pageqkwjqklr_bs"] = e.NewPageIndex+1;
            BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Uses the same session key as the grid's own paging, so both controls stay on the
			// same page.
			Session["Pageqkwjqklr_bs"] = e.NewPageIndex+1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
		  // Strips both arrow images from every header before one is added back, so at most one
		  // column shows an arrow.
		  for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
		  
		  // First click on a column stores e.g. "ksbh" with an up arrow, and a second click stores
		  // "ksbh desc" with a down arrow. A third click no longer equals "ksbh desc", so it
		  // resets to "ksbh" ascending. Clicking a different column always starts ascending.
		  if(Tools.IsNull(Session["Sortqkwjqklr_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortqkwjqklr_bs"]=Session["Sortqkwjqklr_bs"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				  if(dgData.Columns[i].SortExpression==e.SortExpression)
				  {
					   dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
					   break;
				  }
			  }
			  else
			  {
				Session["Sortqkwjqklr_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				  if(dgData.Columns[i].SortExpression==e.SortExpression)
				  {
					   dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
					   break;
				  }
			  }

			// The stored page number is left as it is, so sorting stays on the current page.
			BindData();
		}

		/// <summary>
		/// Keeps the three subject boxes in step with CheckAllSubjects: ticked forces them on and
		/// locks them, unticked clears and unlocks them.
		/// </summary>
		private void chktb_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CheckAllSubjects.Checked)
			{
				CheckPoliticsSubject.Checked=true;
				CheckForeignLanguage1.Checked=true;
				CheckForeignLanguage2.Checked=true;

				CheckPoliticsSubject.Enabled=false;
				CheckForeignLanguage1.Enabled=false;
				CheckForeignLanguage2.Enabled=false;
				
			}
			else
			{
				CheckPoliticsSubject.Checked=false;
				CheckForeignLanguage1.Checked=false;
				CheckForeignLanguage2.Checked=false;

				CheckPoliticsSubject.Enabled=true;
				CheckForeignLanguage1.Enabled=true;
				CheckForeignLanguage2.Enabled=true;
			}
		}

		/// <summary>
		/// Writes one value per chosen subject for the examinee named in TxtExamineeNo: -1 under
		/// RadioAbsence, -2 under RadioViolation. btnbj_Click runs the same writes after an extra
		/// ksfsm check.
		/// </summary>
		private void btnqdbj_Click(object sender, System.EventArgs e)
		{
			string strSql="";
			
			if(TxtExamineeNo.Text=="")
			{
				PageCtrl.ShowMessage(this,"考生编号不能未空！");
				return;
			}

			string examineeNo=SqlText(TxtExamineeNo.Text);
			// The examinee's row of the current term: his marks alone are deleted and written.
			string termFilter=" where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') and (select wbjzrq from zs_bszsbmsz where currentxq='1') and right(ksbh,4)='"+examineeNo+"'";

            // Stops when no current-term zs_bbk row has that suffix, so input that is not exactly
            // four characters can never match right(ksbh,4). When several rows share the suffix,
            // every statement below touches all of them.
            if (int.Parse(new Comm().ExecuteScalar("select count(ksbh) from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and right(ksbh,4)='" + examineeNo+"' "))==0)
			{
				PageCtrl.ShowMessage(this,"此考生编号不存在！");
				return;
			}

			// The two radio blocks are separate ifs. If neither is checked nothing is written, yet
			// the text box is still cleared and the grid rebound.
			if(RadioAbsence.Checked)
			{
				if(!CheckPoliticsSubject.Checked&&!CheckForeignLanguage1.Checked&&!CheckForeignLanguage2.Checked)
				{
					PageCtrl.ShowMessage(this,"请选要标记的科目！");
					return;
				}

				// CheckAllSubjects takes precedence over the individual boxes and writes all three
				// subjects, whatever their state.
				if(CheckAllSubjects.Checked)
				{
					// All existing marks for the examinee are removed, then one row per subject is
					// inserted. The batch runs as a single command. Each insert takes its columns
					// from the current term's zs_bbk row keyed by the same four characters.
					strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+")  ";
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-1' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-1' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-1' from zs_bbk"+termFilter;

					new Comm().ExecuteSql(strSql);
				}
				else
				{

					// Each checked box runs its own batch. That batch deletes only the examinee's
					// row whose kskmdm equals the subject code, so rows for other subjects
					// survive; e.g. with just CheckForeignLanguage1 ticked, only the ywk1m row is
					// replaced.
					if(CheckPoliticsSubject.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select wgym from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-1' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				
					if(CheckForeignLanguage1.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk1m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-1' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}

					if(CheckForeignLanguage2.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk2m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-1' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				}
			}

			// Mirrors the block above, with -2 written in place of -1.
			if(RadioViolation.Checked)
			{
				if(!CheckPoliticsSubject.Checked&&!CheckForeignLanguage1.Checked&&!CheckForeignLanguage2.Checked)
				{
					PageCtrl.ShowMessage(this,"请选要标记的科目！");
					return;
				}

				if(CheckAllSubjects.Checked)
				{
					strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+")";
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-2' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-2' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-2' from zs_bbk"+termFilter;

					new Comm().ExecuteSql(strSql);
				}
				else
				{

					if(CheckPoliticsSubject.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select wgym from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-2' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				
					if(CheckForeignLanguage1.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk1m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-2' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}

					if(CheckForeignLanguage2.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk2m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-2' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				}
			}
			// Cleared only after the writes; the early returns leave the typed number in place for
			// correction.
			TxtExamineeNo.Text="";
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		/// <summary>
		/// Same validation and writes as btnqdbj_Click, with an added refusal based on ksfsm before
		/// anything is written.
		/// </summary>
		private void btnbj_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			
			if(TxtExamineeNo.Text=="")
			{
				PageCtrl.ShowMessage(this,"考生编号不能未空！");
				return;
			}

			string examineeNo=SqlText(TxtExamineeNo.Text);
			// The examinee's row of the current term: his marks alone are deleted and written.
			string termFilter=" where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') and (select wbjzrq from zs_bszsbmsz where currentxq='1') and right(ksbh,4)='"+examineeNo+"'";

			if(int.Parse(new Comm().ExecuteScalar("select count(ksbh) from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and right(ksbh,4)='"+examineeNo+"' "))==0)
			{
				PageCtrl.ShowMessage(this,"此考生编号不存在！");
				return;
			}

			// Reads ksfsm for the typed suffix. When it is "22" or "23" a message is shown and
			// nothing is written; any other value goes on to the writes.
			string fs=new Comm().ExecuteScalar("select ksfsm from zs_bbk where right(ksbh,4)='"+SqlText(TxtExamineeNo.Text.Trim())+"'").ToString();
			if(fs=="22")
			{
				PageCtrl.ShowMessage(this,"该学生为提前攻博学生,不可录入缺考违纪信息！");
				return;
			}
			else if(fs=="23")
			{
				PageCtrl.ShowMessage(this,"该学生为硕博连读学生,不可录入缺考违纪信息！");
				return;
			}


			// From here the absence and violation blocks match btnqdbj_Click, so a change to one
			// handler's statements needs the same change in the other.
			if(RadioAbsence.Checked)
			{
				if(!CheckPoliticsSubject.Checked&&!CheckForeignLanguage1.Checked&&!CheckForeignLanguage2.Checked)
				{
					PageCtrl.ShowMessage(this,"请选要标记的科目！");
					return;
				}

				if(CheckAllSubjects.Checked)
				{
					strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+")  ";
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-1' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-1' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-1' from zs_bbk"+termFilter;

					new Comm().ExecuteSql(strSql);
				}
				else
				{

					if(CheckPoliticsSubject.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select wgym from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-1' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				
					if(CheckForeignLanguage1.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk1m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-1' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}

					if(CheckForeignLanguage2.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk2m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-1' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				}
			}

			if(RadioViolation.Checked)
			{
				if(!CheckPoliticsSubject.Checked&&!CheckForeignLanguage1.Checked&&!CheckForeignLanguage2.Checked)
				{
					PageCtrl.ShowMessage(this,"请选要标记的科目！");
					return;
				}

				if(CheckAllSubjects.Checked)
				{
					strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+")";
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-2' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-2' from zs_bbk"+termFilter;
					strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-2' from zs_bbk"+termFilter;

					new Comm().ExecuteSql(strSql);
				}
				else
				{

					if(CheckPoliticsSubject.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select wgym from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(wgym,1),wgym,'-2' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				
					if(CheckForeignLanguage1.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk1m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk1m,1),ywk1m,'-2' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}

					if(CheckForeignLanguage2.Checked)
					{
						strSql="delete from zs_bs_cscj where ksbh in (select ksbh from zs_bbk"+termFilter+") and kskmdm in (select ywk2m from zs_bbk"+termFilter+")";
						strSql+=" insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj) select ksbh,left(ywk2m,1),ywk2m,'-2' from zs_bbk"+termFilter;
						new Comm().ExecuteSql(strSql);
					}
				}
			}
			TxtExamineeNo.Text="";
			BindData();
		}

		/// <summary>
		/// Writes the whole query result, not just the visible page, to a dBase IV file. The grid
		/// sort is not applied, so rows follow ORDER BY ksbh.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string strFileMapName="qkwj";
			// Rebinding first keeps the grid showing the same filters that the export uses.
			BindData();
			SystemFramework.DbFileMapDataSet map=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strFileMapName,SystemFramework.DbFileMapDataSet.TableType.dBaseIV);
 
			string strSql=BiuldSQL();
			
			DataSet ds=new Comm().GetList(strSql);
			string url="";
			// On success a script opens ../dbf/qkwj.dbf in a new window. The name is fixed, so
			// every export points at the same path; on failure only a message is shown.
			if(map.Convert(ds))
			{
				url="../dbf/"+strFileMapName+".dbf";
				
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");


		}

	}
}
