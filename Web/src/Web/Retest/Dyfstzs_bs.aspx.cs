/*
 * Lets staff edit the single stored retest-notice settings row, filter and page through retest
 * candidates, and send a selection to print or export pages. On first load the filter drop-downs
 * and the settings boxes are filled; the grid stays empty until search or paging calls
 * BindGridData. BuildSQL turns the current filters into either the grid query or the export query.
 * Both print buttons pass either the current filters (select-all) or the checked ids to a page
 * opened in a new window, through Session keys starting with Dyfstzs_. Both pagers share the page
 * number kept in Session["PageDyfstzs_bs"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using SystemFramework;
using Wuqi.Webdiyer;
using System.Data.SqlClient;
using System.Text;

namespace Web.Retest
{
	/// <summary>
	/// 复试通知书管理页面。
	/// </summary>
	public class RetestAdmissionPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Instructions;
		protected System.Web.UI.WebControls.TextBox Venue;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnprint;
		protected System.Web.UI.WebControls.ImageButton btnclose;
		protected System.Web.UI.WebControls.TextBox Remarks;
		protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
		protected System.Web.UI.WebControls.LinkButton ExportAddressLink;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.CheckBox SelectAllCheckBox;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton btnprint1;
		protected System.Web.UI.WebControls.TextBox RetestTime;

		#region 页面加载
		/// <summary>
		/// Binding happens only on the first request, because postbacks restore the controls from
		/// view state. Rebinding on a postback would reset the user's filter choices and checked
		/// rows.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#endregion
		
		/// <summary>
		/// 加载复试通知设置
		/// </summary>
		private void BindData()
		{		
			// Only the first row is read, because btnSave_Click keeps the table at one row. If the
			// table is empty, the four boxes keep their markup defaults.
			DataTable dt=new Comm().GetList("select * from zs_bs_fstzsbz").Tables[0];
			if(dt.Rows.Count>0)
			{
				Venue.Text=Tools.IsNull(dt.Rows[0]["fsdd"],"").ToString();
				RetestTime.Text=Tools.IsNull(dt.Rows[0]["fssj"],"").ToString();
				Remarks.Text=Tools.IsNull(dt.Rows[0]["bz"],"").ToString();
				Instructions.Text=Tools.IsNull(dt.Rows[0]["zysx"],"").ToString();
			}
		}
		
		#region 页面查询功能
		/// <summary>
		/// 绑定
		/// </summary>
		private void BindGridData()
		{
			// All matching rows are loaded, and the DataGrid's own paging shows 15 of them at a
			// time. The Session page number is 1-based and defaults to 1 when missing.
			DataSet ds = new Comm().GetList(BuildSQL(false));
			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageDyfstzs_bs"], "1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

			// The grid index is zero-based, so 1 is subtracted. For example, a Session value of 3
			// shows the pager on page 3 and the grid on index 2, which holds rows 30 to 44.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageDyfstzs_bs"], "1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page is past the end of the data, for example after a narrower
				// search, DataBind throws. The grid then falls back to its last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		/// <summary>
		/// 构造检索语句
		/// </summary>
		/// <returns></returns>
		private string BuildSQL(bool isPrint)
		{
			// Both branches keep only rows with fsbj='1' whose rxjj and sqrq match the zs_bszsbmsz
			// row marked currentxq='1'. Each filter is added only when it is non-empty, with
			// single quotes doubled. The text box matches ksbh exactly or any part of xm. The
			// print branch returns the mailing columns from zs_bbk alone, and the grid branch adds
			// scores.
			string sql = "";
			if (isPrint)
			{
				sql+="select a.ksbh,a.xm,yxmc=(select xsmc from py_xs where xsbh=a.bkyxsm),zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
				sql+="a.txdz,a.yzbm,'1' px,right(a.ksbh,5) px1,a.ksfsm,a.bkyxsm,a.bkzydm,a.txdz,a.yzbm,a.lxdh,a.yddh,a.dzxx,a.zxjh";
				sql+=" from zs_bbk a ";
				sql+="where fsbj='1' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
				if(CollegeDropDown.SelectedValue != "")
					sql += " and a.bkyxsm='" + CollegeDropDown.SelectedValue.Replace("'","''") + "'";
				if(MajorDropDown.SelectedValue != "")
					sql += " and a.bkzydm='" + MajorDropDown.SelectedValue.Replace("'","''") + "'";
				if(ExamTypeDropDown.SelectedValue!="")
					sql += " and a.ksfsm='" + ExamTypeDropDown.SelectedValue.Replace("'","''") + "'";
				if(ExamineeNumberBox.Text.Trim() != "")
					sql+=" and (a.ksbh='"+ExamineeNumberBox.Text.Replace("'","''")+"' or a.xm like'%"+ExamineeNumberBox.Text.Replace("'","''")+"%')";
				sql+="  order by a.bkyxsm,px,a.ksfsm,a.bkzydm,px1";

			}
			else
			{
				// xm becomes a link that opens ../fsgl/ksbmxx_bs.aspx for that ksbh. Doubled
				// quotes inside the T-SQL literal come out as single quotes. The name is
				// HTML-escaped with & first, so the &lt; and &gt; added afterwards are not escaped
				// again. xm1 keeps the raw name.
				sql+="select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_bs.aspx?id='+a.ksbh+'&Action=view'','''','''') >'";
				sql+="+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,bkyxsm,bkzydm,xsmc=(select xsmc from py_xs where xsbh=a.bkyxsm),bkzy=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
				sql+="b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
				sql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.xm as xm1,";
				sql+="ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),a.zxjh";
				sql+=" from zs_bbk a,v_zs_bs_cjk b ";
				// *= is the legacy T-SQL left outer join. Candidates who have no row in
				// v_zs_bs_cjk are still listed, with null scores.
				sql+="where a.ksbh*=b.ksbh and fsbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
				if(CollegeDropDown.SelectedValue != "")
					sql += " and a.bkyxsm='" + CollegeDropDown.SelectedValue.Replace("'","''") + "'";
				if(MajorDropDown.SelectedValue != "")
					sql += " and a.bkzydm='" + MajorDropDown.SelectedValue.Replace("'","''") + "'";
				if(ExamTypeDropDown.SelectedValue != "")
					sql += " and a.ksfsm='" + ExamTypeDropDown.SelectedValue.Replace("'","''") + "'";
				if(ExamineeNumberBox.Text.Trim() != "")
					sql+=" and (a.ksbh='"+ExamineeNumberBox.Text.Replace("'","''")+"' or a.xm like'%"+ExamineeNumberBox.Text.Replace("'","''")+"%')";
				sql+="  order by a.bkyxsm,px,a.ksfsm,a.bkzydm,px1";
			}
			return sql;	
		}
		#endregion
		#region 页面绑定操作
		/// <summary>
		/// 页面下拉菜单绑定
		/// </summary>
		private void BindDrop()
		{
			//绑定院系
			
			BindYx();
			// BindZy must run after BindYx because it reads the college selection. A
			// college-restricted user gets no blank college item, so majors for the first listed
			// college load at once.
			BindZy();
			//绑定考生方式
			ExamTypeDropDown.DataSource=new Comm().GetList("select * from dm_ksfs_bs");
			ExamTypeDropDown.DataTextField="dmmc";
			ExamTypeDropDown.DataValueField="dm";
			ExamTypeDropDown.DataBind();
			// The blank "全部" item means no exam-type filter, because BuildSQL skips empty values.
			ExamTypeDropDown.Items.Insert(0, new ListItem("全部" , ""));
		}
		/// <summary>
		/// 绑定院系
		/// </summary>
		private void BindYx()
		{
			Comm comm=new Comm();
			// A non-empty Session["Zsgl_LoginUserYx"] limits the colleges to those matching it
			// with LIKE. The blank "--请选择--" item is added only for unrestricted users, so
			// restricted users cannot clear the college filter.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{ 
				CollegeDropDown.DataSource=comm.GetList("select * from zs_bs_yxsh where yxsh like '"+ Session["Zsgl_LoginUserYx"].ToString() +"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=comm.GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}

			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			CollegeDropDown.Items.Insert(0, new ListItem("--请选择--" , ""));
		}
		
		/// <summary>
		/// 绑定专业
		/// </summary>
		private void BindZy()
		{
			Comm comm=new Comm();
			MajorDropDown.DataSource=comm.GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The blank item is selected after binding, so the major filter starts off.
			MajorDropDown.Items.Insert(0, new ListItem("--请选择--" , ""));
		}

		#endregion
		#region 按钮公共功能
		/// <summary>
		/// 关闭按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnclose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../Loging.aspx");
		}
		#endregion

		#region 打印按钮逻辑功能
		/// <summary>
		/// 打印按钮逻辑功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnprint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{   			
      		// With select-all, the print page receives the filters and Dyfstzs_Check "1".
      		// Otherwise it receives Dyfstzs_Check "0" and an array of the checked ids.
      		if(SelectAllCheckBox.Checked)
			{
				Session["Dyfstzs_yx"]=CollegeDropDown.SelectedValue;
				Session["Dyfstzs_zy"]=MajorDropDown.SelectedValue;
				Session["Dyfstzs_ksbh"]=ExamineeNumberBox.Text.Trim();
				Session["Dyfstzs_ksfs"]=ExamTypeDropDown.SelectedValue;
				Session["Dyfstzs_Check"]="1";
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dyfstzs_print_bs.aspx')</script>");
			}
			else
			{
				string sID = "";
				sID=GetChkID();
				// Splitting an empty string gives a one-element array, but that case is caught by
				// the empty test and never stored.
				string[] key = sID.Split(',');		
				if(sID=="")
                    this.Response.Write("<SCRIPT>alert('请选择需要打印的学生!')</" + "SCRIPT>");
				else
				{
					Session["Dyfstzs_Check"]="0";
					Session["Dyfstzs_sID"]=key;
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dyfstzs_print_bs.aspx')</script>");
				}
			}		
		}
		#endregion

		#region  获取选中记录ID
		/// <summary>
		/// Only rows on the grid page currently shown are examined. For each row whose chkSel is
		/// checked, the text of its second cell is collected. The trailing comma is then dropped,
		/// so checking rows whose second cells read A and B gives "A,B", and checking nothing gives
		/// "".
		/// </summary>
		private string GetChkID()
		{
			int i = 0;
			string Id="";
			for(i = 0; i < dgData.Items.Count; i++)
			{
				DataGridItem aItem = dgData.Items[i] ;
				CheckBox oChk = (CheckBox)aItem.FindControl("chkSel");			
				if(oChk.Checked)	
					//将选中的学号
					Id += aItem.Cells[1].Text + ",";		
			}
			if (Id!="")
			    Id=Id.Substring(0,Id.Length-1);
			
			return Id;
		}
		#endregion

		#region 院系选择逻辑功能
		/// <summary>
		/// 院系选择逻辑功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}
		#endregion

		#region 组件初始化，用户添加事件处理函数
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.btnprint.Click += new System.Web.UI.ImageClickEventHandler(this.btnprint_Click);
			this.btnclose.Click += new System.Web.UI.ImageClickEventHandler(this.btnclose_Click);
			this.ExportAddressLink.Click += new System.EventHandler(this.dctxdz_Click);
			this.btnprint1.Click += new System.EventHandler(this.btnprint1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 保存
		/// <summary>
		/// The delete and the insert go in one batch, which keeps exactly one settings row. Only
		/// the retest time is required; the other three boxes may be empty strings.
		/// </summary>
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			if(RetestTime.Text=="")
				PageCtrl.ShowMessage(this,"请确定复试时间！");
			else
			{
				sql="delete from zs_bs_fstzsbz "+
				" insert into zs_bs_fstzsbz select '"
				+Venue.Text.Replace("'","''")+"','"
				+RetestTime.Text.Replace("'","''")+"','"
				+Remarks.Text.Replace("'","''")+"','"
				+Instructions.Text.Replace("'","''")+"'";
				new Comm().ExecuteSql(sql);
				PageCtrl.ShowMessage(this,"保存成功！");
			}
		}
		#endregion
		#region 导出通讯地址
		private void dctxdz_Click(object sender, System.EventArgs e)
		{
			string fileName="txdz";
						
			//生成单文件备份库
			string sSubDir=Guid.NewGuid().ToString("N");
			// Each export gets a new GUID-named folder under ../dbf. This stops concurrent exports
			// from overwriting each other's txdz.dbf.
			DbFileMapDataSet fileMapDs=new DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),fileName,DbFileMapDataSet.TableType.temp);
			///生成查询数据库
			DataSet ds = new Comm().GetList(BuildSQL(true));
			string fname="";
			// The export uses the print form of the query, with the same filters as the grid. On
			// success the browser opens the .dbf by its relative URL.
			if (fileMapDs.Convert(ds))			
			{
				fname="../dbf/"+sSubDir+"/"+fileName+".dbf";
				//加载
				Response.Write("<script language=javascript>window.open('"+fname+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
		#endregion
		#region 过滤条件查询按钮功能
		/// <summary>
		/// 过滤条件查询按钮功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGridData();		
		}
		#endregion
		#region 分页查询操作
		/// <summary>
		/// 页面分页功能
		/// </summary>
		/// <param name="src"></param>
		/// <param name="e"></param>
		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// The external pager's NewPageIndex is already 1-based, so it is stored unchanged.
			Session["PageDyfstzs_bs"] = e.NewPageIndex;
			BindGridData();		
		}
		#endregion
		#region 页表格点击查询功能
		/// <summary>
		/// 页表格点击查询功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion
		#region 分页显示控制
		/// <summary>
		/// 分页显示控制功能
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are zero-based, so 1 is added to match the 1-based number
			// shared with the other pager.
			Session["PageDyfstzs_bs"] = e.NewPageIndex + 1;
			BindGridData();		
		}
		#endregion

		#region 打印退信地址标签
		/// <summary>
		/// Works like btnprint_Click but opens Dytxdzbq_bs_print.aspx. This button also passes the
		/// filters when specific rows are checked.
		/// </summary>
		private void btnprint1_Click(object sender, System.EventArgs e)
		{
		if(SelectAllCheckBox.Checked)
			{
				Session["Dyfstzs_yx"]=CollegeDropDown.SelectedValue;
				Session["Dyfstzs_zy"]=MajorDropDown.SelectedValue;
				Session["Dyfstzs_ksbh"]=ExamineeNumberBox.Text.Trim();
				Session["Dyfstzs_ksfs"]=ExamTypeDropDown.SelectedValue;
				Session["Dyfstzs_Check"]="1";
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dytxdzbq_bs_print.aspx')</script>");
			}
			else
			{
				string sID = "";
				sID=GetChkID();
				string[] key = sID.Split(',');		
				if(sID=="")
                    this.Response.Write("<SCRIPT>alert('请选择需要打印的学生!')</" + "SCRIPT>");
				else
				{
					Session["Dyfstzs_yx"]=CollegeDropDown.SelectedValue;
					Session["Dyfstzs_zy"]=MajorDropDown.SelectedValue;
					Session["Dyfstzs_ksbh"]=ExamineeNumberBox.Text.Trim();
					Session["Dyfstzs_ksfs"]=ExamTypeDropDown.SelectedValue;
					Session["Dyfstzs_Check"]="0";
					Session["Dyfstzs_sID"]=key;
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('Dytxdzbq_bs_print.aspx')</script>");
				}
			}
		}
		#endregion
	}	
}
