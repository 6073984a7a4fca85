/*
 * A web form that keeps one stored retest-notice record (venue, time, remark and notice items) and
 * lists candidates so notices or address labels can be printed and addresses exported to a DBF
 * file. On first load it fills the year, faculty, major and exam-mode lists, then the notice
 * fields. The search button fills the grid through BuildSQL(false), and the export link uses
 * BuildSQL(true). Grid paging is held in the session key PageDyfstzs_ss. The print handlers pass
 * either the filters or the selected IDs to the print pages through session keys that start with
 * Dyfstzs_.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Retest
{
	public class RetestNoticePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox NoticeItemsBox;
		protected System.Web.UI.WebControls.TextBox VenueBox;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList FacultyDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnprint;
		protected System.Web.UI.WebControls.ImageButton btnclose;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected System.Web.UI.WebControls.LinkButton ExportAddressLink;
		protected System.Web.UI.WebControls.DropDownList ExamModeDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.CheckBox chkSel;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton btnprint1;
		protected System.Web.UI.WebControls.TextBox RetestTimeBox;
		#region 页面载入
		/// <summary>
		/// Runs only on the first request. On postbacks the dropdowns and text boxes keep their
		/// view state, and the grid stays empty until a search or page change binds it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindData()
		{
			// Only the first row is read. btnSave_Click deletes the table before inserting, so a
			// save from this page leaves a single row.
			DataTable dt=new Comm().GetList("select * from zs_ss_fstzsbz").Tables[0];
			if(dt.Rows.Count>0)
			{
				VenueBox.Text=Tools.IsNull(dt.Rows[0]["fsdd"],"").ToString();
				RetestTimeBox.Text = Tools.IsNull(dt.Rows[0]["fssj"],"").ToString(); 

				RemarkBox.Text=Tools.IsNull(dt.Rows[0]["bz"],"").ToString();
				NoticeItemsBox.Text=Tools.IsNull(dt.Rows[0]["zysx"],"").ToString();
			}
		}

		#region 数据绑定
		/// <summary>
		/// Loads every matching row and lets the DataGrid's own paging cut out one page, so
		/// RecordCount is the full result size.
		/// </summary>
		private void BindGridData()
		{
			DataSet ds=new Comm().GetList(this.BuildSQL(false));
			dgData.PageSize=15;//指定每页显示的记录行数
			pager.PageSize=15;

			this.pager.RecordCount=ds.Tables[0].Rows.Count;

			// The session stores a 1-based page number and falls back to "1" when it is absent.
			// The pager uses it as is.
			this.pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageDyfstzs_ss"],"1").ToString());

			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";


			// The grid index is 0-based. For example, a stored 3 becomes index 2, which shows rows
			// 31 to 45 at 15 per page.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageDyfstzs_ss"],"1").ToString())-1;//必须在Datagrid中设置了相应属性

			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch(Exception)
			{
				//当发生异常,试图加载最后一页
				dgData.CurrentPageIndex=dgData.PageCount-1; 
				// Reached when the stored page is past the end, for example after a narrower
				// search returns fewer rows. The grid is then rebound on its last page.
				dgData.DataBind();
			}
		}
		#endregion 
		/// <summary>
		/// SQL文本中的单引号转义
		/// </summary>
		private static string SafeSql(string value)
		{
			if(value==null)
				return "";
			// Doubles single quotes so the value stays inside a quoted SQL literal. For example,
			// O'Neil becomes O''Neil.
			return value.Replace("'","''");
		}
		/// <summary>
		/// 构造SQL语句
		/// </summary>
		private string BuildSQL(bool isPrint){
			// Both branches union two selects over zs_sbm for the year taken from zs_dwxx. The
			// first half takes rows with fsbj '1' and ksfsm other than '22'. The second half takes
			// ksfsm '22' rows whatever their fsbj. The union is wrapped as c so that the exam-mode
			// and text filters apply to both halves.
			string strSQL = "";

			if(isPrint)
			{
				// The print branch returns the address columns txdz and yzbm, which the export
				// writes to DBF. px '1' and px1, the last five characters of ksbh, drive the final
				// sort.
				strSQL = "select * from((select a.ksbh,a.xm,"
					+"yxmc=(select xsmc from py_xs where xsbh=a.yxsm),zymc=(select mc from py_zy where zydm=a.bkzydm),"
					+"a.txdz,a.yzbm,'1' px,right(a.ksbh,5) px1,a.ksfsm,a.yxsm,a.bkzydm,a.zxjh"
					+" from zs_sbm a "
					+"where a.nd=(select zsnd from zs_dwxx) and fsbj='1'";
				if(this.FacultyDropDown.SelectedValue!="")
					strSQL+=" and a.yxsm='"+SafeSql(this.FacultyDropDown.SelectedValue)+"'";
				if(this.MajorDropDown.SelectedValue!="")
					strSQL+=" and a.bkzydm='"+SafeSql(this.MajorDropDown.SelectedValue)+"'";
				strSQL+=" and a.ksfsm<>'22')";
				strSQL += " union ";
				// Rows in this half get px '0' and px1 as '1' plus the last four characters of
				// ksbh. For example, a ksbh ending in 01234 gives 11234. Ordering by yxsm then px
				// puts these rows ahead of the first half within each faculty.
				strSQL+="(select a.ksbh,a.xm,"
					+"xsmc=(select xsmc from py_xs where xsbh=a.yxsm),zymc=(select mc from py_zy where zydm=a.bkzydm),"
					+"a.txdz,a.yzbm,"
					+"'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.yxsm,a.bkzydm,a.zxjh "
					+" from zs_sbm a where 1=1";
				if(this.FacultyDropDown.SelectedValue!="")
					strSQL+=" and a.yxsm='"+SafeSql(this.FacultyDropDown.SelectedValue)+"'";
				if(this.MajorDropDown.SelectedValue!="")
					strSQL+=" and a.bkzydm='"+SafeSql(this.MajorDropDown.SelectedValue)+"'";
				strSQL+=" and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
				// "my" is the item inserted by BindDrop, and it removes every ksfsm '22' row,
				// which empties the second union half. "30" filters on zxjh equal to '4', with
				// null read as '0'. Any other value must equal ksfsm exactly. The else pairs with
				// the outer if because the inner one is braced.
				if(this.ExamModeDropDown.SelectedValue!="my")
					if(this.ExamModeDropDown.SelectedValue=="30")
					{
						strSQL += " and isnull(c.zxjh,'0')='4'";
					}
					else
					{
						strSQL += " and c.ksfsm='" + SafeSql(this.ExamModeDropDown.SelectedValue) + "'";
					}
				else
					strSQL += " and c.ksfsm<>'22'";
				// Matches either the exact exam number or any name containing the text. Here xm is
				// the plain name column.
				if(this.ExamNumberBox.Text.Trim()!="")
					strSQL+=" and (c.ksbh='"+SafeSql(this.ExamNumberBox.Text)+"' or c.xm like'%"+SafeSql(this.ExamNumberBox.Text)+"%')";
				strSQL+="  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
			}
			else
			{
				// The grid branch turns xm into a link that opens the detail page for bmh. The
				// name is escaped with & replaced first, so "A&B<" becomes "A&amp;B&lt;" without
				// double-escaping. The *= join keeps zs_sbm rows that have no row in v_zs_ss_cjk
				// and leaves their score columns null.
				strSQL = "select * from((select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'"
					+"+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,"
					+"xsmc=(select xsmc from py_xs where xsbh=a.yxsm),bkzy=(select mc from py_zy where zydm=a.bkzydm),"
					+"b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, "
					+"'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,"
					+"ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh"
					+" from zs_sbm a,v_zs_ss_cjk b "
					+"where a.ksbh*=b.ksbh and a.nd=(select zsnd from zs_dwxx) and fsbj='1'";
				if(this.FacultyDropDown.SelectedValue!="")
					strSQL+=" and a.yxsm='"+SafeSql(this.FacultyDropDown.SelectedValue)+"'";
				if(this.MajorDropDown.SelectedValue!="")
					strSQL+=" and a.bkzydm='"+SafeSql(this.MajorDropDown.SelectedValue)+"'";
				strSQL+=" and a.ksfsm<>'22')";
				strSQL += " union ";
				strSQL+="(select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'"
					+"+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,"
					+"xsmc=(select xsmc from py_xs where xsbh=a.yxsm),bkzy=(select mc from py_zy where zydm=a.bkzydm),"
					+"b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,"
					+"'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,"
					+"ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh"
					+" from zs_sbm a,v_zs_ss_cjk b "
					+"where a.ksbh*=b.ksbh";
				if(this.FacultyDropDown.SelectedValue!="")
					strSQL+=" and a.yxsm='"+SafeSql(this.FacultyDropDown.SelectedValue)+"'";
				if(this.MajorDropDown.SelectedValue!="")
					strSQL+=" and a.bkzydm='"+SafeSql(this.MajorDropDown.SelectedValue)+"'";
				strSQL+=" and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
				// Uses the same exam-mode rules as the print branch. The two must stay in step so
				// the export and the grid select the same candidates.
				if(this.ExamModeDropDown.SelectedValue!="my")
					if(this.ExamModeDropDown.SelectedValue=="30")
					{
						strSQL += " and isnull(c.zxjh,'0')='4'";
					}
					else
					{
						strSQL += " and c.ksfsm='" + SafeSql(this.ExamModeDropDown.SelectedValue) + "'";
					}
				else
					strSQL += " and c.ksfsm<>'22'";
				if(this.ExamNumberBox.Text.Trim()!="")
					strSQL+=" and (c.ksbh='"+SafeSql(this.ExamNumberBox.Text)+"' or c.xm1 like'%"+SafeSql(this.ExamNumberBox.Text)+"%')";
				strSQL+="  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
			}
			return strSQL;
		}
		#endregion 
		#region 初始化
		/// <summary>
		/// The year list is bound first because BindYx and BindZy read YearDropDown.SelectedValue.
		/// After binding, the first year is selected.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();

			this.ExamModeDropDown.DataSource=new Comm().GetList("select * from dm_ksfs");
			this.ExamModeDropDown.DataTextField="ksfs";
			this.ExamModeDropDown.DataValueField="ksfsm";
			this.ExamModeDropDown.DataBind();
			// The "my" item at index 0 becomes the default exam mode, and BuildSQL treats it as
			// the case that excludes ksfsm '22'.
			ExamModeDropDown.Items.Insert(0,new ListItem("全部(不含免研)","my"));
		}
		#region 绑定年级
		private void BindNd()
		{
			// The union merges the years found in zs_sbm with the current year from zs_dwxx and
			// drops duplicates. Newest comes first, so the current or latest year is selected by
			// default.
			this.YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}
		#endregion 
		#region 绑定院系
		private void BindYx()
		{
			// The session value is matched with LIKE, so % or _ in it act as wildcards. Users with
			// such a value get no blank option, so the first matching faculty is preselected and
			// restricts the majors.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.FacultyDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SafeSql(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SafeSql(this.YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.FacultyDropDown.DataTextField="yxmc";
				this.FacultyDropDown.DataValueField="yxsh";
				this.FacultyDropDown.DataBind();
			}
			else
			{
				this.FacultyDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SafeSql(this.YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.FacultyDropDown.DataTextField="yxmc";
				this.FacultyDropDown.DataValueField="yxsh";
				this.FacultyDropDown.DataBind();
			}
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
			{
				// The blank option means all faculties. With it selected, BindZy finds no majors
				// and BuildSQL skips the faculty filter.
				this.FacultyDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			}

		}
		#endregion 
		#region 绑定专业
		private void BindZy()
		{
			// Filters majors by the selected year and faculty. The leading blank item means no
			// major filter in BuildSQL.
			this.MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SafeSql(this.YearDropDown.SelectedValue)+"' and yxsh='"+SafeSql(this.FacultyDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.MajorDropDown.DataTextField="zymc";
			this.MajorDropDown.DataValueField="zydm";
			this.MajorDropDown.DataBind();
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion 
		#endregion 
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches Page_Load and the control handlers before base.OnInit,
			// so they are in place before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
			this.FacultyDropDown.SelectedIndexChanged += new System.EventHandler(this.FacultyDropDown_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.btnprint.Click += new System.Web.UI.ImageClickEventHandler(this.btnprint_Click);
			this.btnclose.Click += new System.Web.UI.ImageClickEventHandler(this.btnclose_Click);
			this.ExportAddressLink.Click += new System.EventHandler(this.ExportAddressLink_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.btnprint1.Click += new System.EventHandler(this.btnprint1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 打印
		private void btnclose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../Loging.aspx");
		}
		private void btnprint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// chkSel here is the page-level select-all box. When it is checked, the print page
			// receives the filters and Dyfstzs_Check "1". Otherwise it receives the IDs of the
			// ticked rows with Dyfstzs_Check "0".
			if(this.chkSel.Checked)
			{
				Session["Dyfstzs_nd"]=YearDropDown.SelectedValue;
				Session["Dyfstzs_yx"]=this.FacultyDropDown.SelectedValue;
				Session["Dyfstzs_zy"]=this.MajorDropDown.SelectedValue;
				Session["Dyfstzs_ksbh"]=this.ExamNumberBox.Text.Trim();
				Session["Dyfstzs_ksfs"]=this.ExamModeDropDown.SelectedValue;
				Session["Dyfstzs_Check"] = "1";
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dyfstzs_print_ss.aspx')</script>");

			}
			else
			{
				//取得选中内容
				string sid = "";
				sid = GetChkID();
				// Splitting an empty string yields one empty element. The check below stops that
				// case before anything is stored.
				string[] strArr = sid.Split(',');
				if(sid=="")
				{
					Response.Write("<SCRIPT>alert('请选择需要打印的学生!')</SCRIPT>");
				}
				else
				{
					Session["Dyfstzs_nd"]=YearDropDown.SelectedValue;
					Session["Dyfstzs_Check"] = "0";
					Session["Dyfstzs_sID"] = strArr;
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dyfstzs_print_ss.aspx')</script>");
				}
			}
		}

		#region 取得选中的学生编号
		/// <summary>
		/// Collects the cell 1 text of each ticked row on the current grid page only, so ticks on
		/// other pages are not included. For example, ticked rows 1001 and 1003 give "1001,1003"
		/// once the trailing comma is cut.
		/// </summary>
		private string GetChkID()
		{
			int i = 0;
			string sID="";
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				DataGridItem dg = this.dgData.Items[i];
				// This local variable hides the page-level chkSel field. It finds the row's own
				// checkbox inside the item.
				CheckBox chkSel = (CheckBox)dg.FindControl("chkSel");

				if(chkSel.Checked)
				{
					sID = sID + dg.Cells[1].Text + ",";
				}
			}
			if(sID!="")
			{
				sID = sID.Substring(0,sID.Length-1);
			}
			return sID;
		}
		#endregion 
		#endregion 

		#region 改变
		/// <summary>
		/// The faculty list must be rebuilt before the majors, because BindZy reads the faculty
		/// selection for the new year.
		/// </summary>
		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void FacultyDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}
		#endregion 
		#region 保存
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			// Only the retest time is required. Venue, remark and notice items may be saved empty.
			if(this.RetestTimeBox.Text=="")
			{
				PageCtrl.ShowMessage(this,"请确定复试时间！");
				return;
			}
			else
			{
				// The delete and the insert are sent as one batch. The insert has no column list,
				// so the four values go in by position and must follow the table's column order,
				// while BindData reads them by name.
				strSql="delete from zs_ss_fstzsbz"
					+"  insert into zs_ss_fstzsbz select '"+SafeSql(this.VenueBox.Text)+"','"+SafeSql(this.RetestTimeBox.Text)+"','"+SafeSql(this.RemarkBox.Text)+"','"+SafeSql(this.NoticeItemsBox.Text)+"'";
				new Comm().ExecuteSql(strSql);
				PageCtrl.ShowMessage(this,"保存成功！");
			}
		}
		#endregion 

		#region 导出
		private void ExportAddressLink_Click(object sender, System.EventArgs e)
		{
			string strFileName = "txdz";
			// Format "N" gives 32 hex digits with no hyphens. Each export gets its own folder, so
			// concurrent exports never share txdz.dbf.
			string sSubDir=Guid.NewGuid().ToString("N");
			SystemFramework.DbFileMapDataSet dbf=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),strFileName,SystemFramework.DbFileMapDataSet.TableType.成绩系统准考证信息);
			System.Data.DataSet ds=new Comm().GetList(BuildSQL(true));
			string strFilePath = "";
			// The file is opened in a new window only when Convert reports success. Otherwise a
			// message is shown.
			if(dbf.Convert(ds))
			{
				strFilePath = "../dbf/" + sSubDir + "/" + strFileName + ".dbf";
				Response.Write("<script language=javascript>window.open('"+strFilePath+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}

		}
		#endregion 

		#region 查询
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindGridData();
		}
		#endregion 

		#region 分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's new index is already 1-based, so it is stored unchanged.
			// dgData_PageIndexChanged adds 1 to keep the same convention.
			Session["PageDyfstzs_ss"]=e.NewPageIndex;
			BindGridData();
		}
		#endregion 

		#region 改变样式
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

		}
		#endregion 

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{	
			// Converts the grid's 0-based index to the 1-based value that BindGridData expects.
			// For example, index 0 is stored as 1.
			Session["PageDyfstzs_ss"]=e.NewPageIndex+1;
			BindGridData();

		}

		#region 电子标签打印
		/// <summary>
		/// Follows the same select-all or ticked-rows choice as btnprint_Click but opens the label
		/// print page. On the ticked-rows path it also stores the faculty, major, exam number and
		/// exam-mode filters.
		/// </summary>
		private void btnprint1_Click(object sender, System.EventArgs e)
		{
			if(this.chkSel.Checked)
			{
				Session["Dyfstzs_yx"]=this.FacultyDropDown.SelectedValue;
				Session["Dyfstzs_zy"]=this.MajorDropDown.SelectedValue;
				Session["Dyfstzs_ksbh"]=this.ExamNumberBox.Text.Trim();
				Session["Dyfstzs_ksfs"]=this.ExamModeDropDown.SelectedValue;

				Session["Dyfstzs_Check"] = "1";
				Session["Dyfstzs_nd"]=this.YearDropDown.SelectedValue;
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dytxdzbq_ss_print.aspx')</script>");

			}
			else
			{
				//取得选中内容
				string sid = "";
				sid = GetChkID();
				string[] strArr = sid.Split(',');
				if(sid=="")
				{
					Response.Write("<SCRIPT>alert('请选择需要打印的学生!')</SCRIPT>");
				}
				else
				{
					Session["Dyfstzs_yx"]=this.FacultyDropDown.SelectedValue;
					Session["Dyfstzs_zy"]=this.MajorDropDown.SelectedValue;
					Session["Dyfstzs_ksbh"]=this.ExamNumberBox.Text.Trim();
					Session["Dyfstzs_ksfs"]=this.ExamModeDropDown.SelectedValue;

					Session["Dyfstzs_nd"]=YearDropDown.SelectedValue;
					Session["Dyfstzs_Check"] = "0";
					Session["Dyfstzs_sID"] = strArr;
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dytxdzbq_ss_print.aspx')</script>");
				}
			}
		}
		#endregion 
	}
}
