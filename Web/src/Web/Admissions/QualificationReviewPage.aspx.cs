/*
 * Lists admission records for a chosen year in a paged, sortable grid, filtered by department,
 * major, exam type, examinee number or name, and one of three state radio buttons. It also lets a
 * single row be updated from the grid, and imports records from an uploaded Access, Excel, dBase
 * or XML file. The dropdowns are bound once, on the first request, in a fixed order: the
 * department list depends on the year, and the major list depends on the department. Every filter
 * change ends in binddata, which rebuilds the query through BuildSQL and restores the page number
 * and sort kept in Session. An import must call UploadFile before DataImp, because DataImp reads
 * the file name and folder that UploadFile leaves in instance fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using System.IO;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;
namespace Web.Admissions
{
	/// <summary>
	/// Code-behind page whose fields are bound to the markup's controls. It keeps no state between
	/// requests except what it stores in Session and what the controls keep in their own state.
	/// </summary>
	public class QualificationReviewPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton Ibselect;
		protected System.Web.UI.WebControls.Label ResultCountLabel;//记录总数 
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;//列表
		protected Wuqi.Webdiyer.AspNetPager pager;//分页控件
		protected System.Web.UI.WebControls.Label ExamineeNumberLabel;//考生编号显示

		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;//考试方式
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;//专业方向代码 
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;//院系代码
		protected System.Web.UI.WebControls.RadioButton NotRecheckedRadio;//未复核
		protected System.Web.UI.WebControls.RadioButton RecheckedRadio;//已复核
		/// <summary>
		/// Third state filter, next to NotRecheckedRadio and RecheckedRadio; binddata and BuildSQL
		/// check all three.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton rdoysh;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList TargetYearDropDown;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Matches either an exact ksbh or part of xm in BuildSQL.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ExamineeNumberTextBox;
		//采用相对路径，相对定位到iis虚拟目录网站根目录下“uploadfiles”目录
		protected string sFileName ;
        protected string sUploadPath;
        protected string Year;

		/// <summary>
		/// The dropdowns and grid are bound only on the first request; on postbacks the controls
		/// keep their own items, and the event handlers rebind them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
				{
					BindDrop();//绑定下拉列表

				binddata();//绑定数据
				}
            // Year is read on every request, not just the first. ASP.NET raises Load before
            // postback events, so dgData_EditCommand always finds it set.
            Year = Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx "), "").ToString();
		}


		#region 绑定各种方法（默认、年度、院系、考试方式、专业）
		
		/// <summary>
		/// The order matters: yxzydata filters by YearDropDown's selected value, and zydata filters
		/// by DepartmentDropDown's selected value, so each list must be bound before the one that
		/// reads it.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindNd1();
			yxzydata();//绑定院系方向信息
			zydata();
			BindKsfs();//绑定考试方式
		}
		
		
		private void BindNd()//绑定年度
		{
			// UNION removes duplicates, so a year present in both zs_ss_lqb and zs_dwxx appears
			// only once. Years are listed newest first, so the first item (the default selection)
			// is the latest year.
			YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		private void BindNd1()//绑定年度
		{
			// Same list as YearDropDown, but this one only chooses the nd written into rows
			// inserted by DataImp.
			TargetYearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			TargetYearDropDown.DataTextField="nd";
			TargetYearDropDown.DataValueField="nd";
			TargetYearDropDown.DataBind();
		}
		#region 绑定院系和专业
		private void yxzydata()
		{
			// ss is the lookup result for the user's own yxsh in the selected year. It only
			// chooses between the two bindings below, which apply the same LIKE filter and differ
			// only in ordering by yxsh.
			string ss=Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'"),"").ToString();
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				if (Session["Zsgl_LoginUserYx"].ToString()!=ss)
				{
					DepartmentDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where  nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
					DepartmentDropDown.DataTextField="yxmc";
					DepartmentDropDown.DataValueField="yxsh";
					DepartmentDropDown.DataBind();
				}
				else
				{
					DepartmentDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where   nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh  like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0].DefaultView;
					DepartmentDropDown.DataTextField="yxmc";
					DepartmentDropDown.DataValueField="yxsh";
					DepartmentDropDown.DataBind();
				}
			}
			else
			{
				// A user whose session value is empty sees every department of the year. Only in
				// that case is a blank item added, so an empty selection later means "no
				// department filter" in BuildSQL.
				DepartmentDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh  where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				DepartmentDropDown.DataTextField="yxmc";
				DepartmentDropDown.DataValueField="yxsh";
				DepartmentDropDown.DataBind();
			}

			if (Session["Zsgl_LoginUserYx"].ToString()=="")
			{DepartmentDropDown.Items.Insert(0,new ListItem("--请选择--",""));}//设置空行
		}
		#endregion

		private void zydata()
		{
			// The list depends on both the department and the year. The blank first item gives an
			// empty value, which BuildSQL treats as no major filter.
			MajorDropDown.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='"+SqlText(DepartmentDropDown.SelectedValue)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
	
		private void BindKsfs()//绑定考试方式
		{
			// The blank item inserted at index 0 makes an empty exam type mean "any" in BuildSQL.
			ExamTypeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs";
			ExamTypeDropDown.DataValueField="ksfsm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));			
		}

		#endregion

		#region 绑定datagrid与分页
		/// <summary>
		/// Rebinds the grid from scratch on each call, using the current filters plus the page and
		/// sort kept in Session. Every event handler on the page ends here.
		/// </summary>
		private void binddata()
		{
     
				// Column 6 is shown only under NotRecheckedRadio; column 7 is hidden under all
				// three radios. If no radio is checked, the visibility from the previous request
				// is kept.
				if(NotRecheckedRadio.Checked)
				{
				this.dgData.Columns[6].Visible=true;
				this.dgData.Columns[7].Visible=false;

				}
				if(RecheckedRadio.Checked)
				{
					this.dgData.Columns[6].Visible=false;
					this.dgData.Columns[7].Visible=false;
				}

				if(rdoysh.Checked)
				{
					this.dgData.Columns[6].Visible=false;
					this.dgData.Columns[7].Visible=false;
				}
				

			DataSet ds=new Comm().GetList(BuildSQL());
			dgData.PageSize=10;
			pager.PageSize=10;
			// The grid pages the full result itself, so RecordCount is the total row count. For
			// example, 25 rows at 10 per page give a PageCount of 3.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session["blzgsh_ss"] holds a 1-based page number and defaults to 1. The pager uses
			// it as is, while the grid subtracts 1 below: a stored 3 means pager page 3 and grid
			// index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["blzgsh_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Session["SortBlzgsh"] holds a column name, optionally followed by " desc", in the
			// form DataView.Sort accepts. An empty string leaves the query order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortBlzgsh"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["blzgsh_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page index is past the end, for example after a filter shrank the
			// result, binding fails. The grid then falls back to its last page index and binds
			// again.
			try{dgData.DataBind();}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

        /// <summary>
        /// Builds one SELECT over zs_ss_lqb, joined to lookup tables for display names. Every value
        /// is pasted in as a quoted literal through SqlText. The first column is ksbh, which the
        /// grid commands read back from Cells[0].
        /// </summary>
        private string BuildSQL()
        {
            string sql = "select a.ksbh,";
            sql += "  a.xm,a.yxsm,e.mc zymc,c.yxmc as xsmc,b.ksly,d.lqlbmc as lqlb,";

            sql += "isnull(a.blzgnx,'') blzgnx from zs_ss_lqb a left join dm_ksly b on a.kslym=b.kslym";
            sql += " left join zs_ss_yxsh c on a.yxsm=c.yxsh and a.nd=c.nd";
            sql += " left join dm_lqlb d on a.lqlbm=d.lqlbm";
            sql += " left join py_zy e on a.zydm=e.zydm";
            // Only rows whose lqbj is '1' or '2' and whose nd equals the selected year are listed.
            sql += " where (a.lqbj='1' or a.lqbj='2')   and a.nd='" + SqlText(this.YearDropDown.SelectedValue) + "' ";
            if (ExamineeNumberTextBox.Text.Trim() != "")
            {
                sql += " and (a.ksbh='" + SqlText(ExamineeNumberTextBox.Text) + "' or a.xm like '%" + SqlText(ExamineeNumberTextBox.Text) + "%')";
            }
            if (this.DepartmentDropDown.SelectedValue != "")
                sql += " and a.yxsm='" + SqlText(this.DepartmentDropDown.SelectedValue) + "'";
            if (this.MajorDropDown.SelectedValue != "")
                sql += " and a.zydm='" + SqlText(this.MajorDropDown.SelectedValue) + "'";
            if (ExamTypeDropDown.SelectedValue != "")//考试方式
                sql += " and  a.ksfsm='" + SqlText(this.ExamTypeDropDown.SelectedValue) + "'";
            // Each radio adds its own fixed pair of blzt and blbj values, with a null blzt counted
            // as 0. Since the radios rule each other out, at most one pair applies.
            if (this.NotRecheckedRadio.Checked) sql += " and isnull(a.blzt,0)='0' and a.blbj='1' ";
            if (RecheckedRadio.Checked != false) sql += " and isnull(a.blzt,0)='1' and a.blbj='0' ";
            if (rdoysh.Checked != false) sql += " and isnull(a.blzt,0)='2'  and a.blbj='0'  ";
            return sql;
        }

        /// <summary>
        /// Doubles each apostrophe so the value stays inside its quoted literal: O'Neil becomes
        /// O''Neil. A null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
		#endregion

		#region 表格加宽并按鼠标移动改变色彩
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}	
		}
		#endregion
		

	
		#region 查询相关事件
		/// <summary>
		/// Reloads the majors for the new department before filtering, because the old major may
		/// not belong to it.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			zydata();
			binddata();

		}

		#region 分页相关事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based and the session value is 1-based, so grid index 0
			// is stored as 1.
			Session["blzgsh_ss"]=e.NewPageIndex+1;
			binddata();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored without adjustment; binddata treats the pager's index as the 1-based page
			// number.
			Session["blzgsh_ss"]=e.NewPageIndex;
			binddata();
		}

		#endregion

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Removes any arrow image from every header first, so at most one column shows an
			// arrow afterwards.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the same column twice toggles the order. The first click on xm stores "xm"
			// and adds an up arrow; the second stores "xm desc" and adds a down arrow. A third
			// click finds "xm desc", which differs from "xm", and goes back to ascending.
			if(Tools.IsNull(Session["SortBlzgsh"],"").ToString()==e.SortExpression)
			{
				Session["SortBlzgsh"]=Session["SortBlzgsh"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
						{
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";break;
						}
			}
			else
			{
				Session["SortBlzgsh"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";break;
					}
			}
			binddata();
		}

		#endregion

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			binddata();
		}

		private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.binddata();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so every handler, including Page_Load,
			// is attached before any of these events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged_1);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged_1);
			this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
			this.NotRecheckedRadio.CheckedChanged += new System.EventHandler(this.rdowfh_CheckedChanged);
			this.RecheckedRadio.CheckedChanged += new System.EventHandler(this.RByblzg_CheckedChanged);
			this.rdoysh.CheckedChanged += new System.EventHandler(this.rdoysh_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// Year change: departments, then majors, then the grid, in the order each depends on the
        /// one before.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            yxzydata();
            zydata();
            binddata();
        }
        private void drpyx_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            zydata();
            binddata();
        }
        private void drpzy_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            binddata();
        }
        private void rdowfh_CheckedChanged(object sender, System.EventArgs e)
        {
            binddata();
        }
        private void RByblzg_CheckedChanged(object sender, System.EventArgs e)
        {
            binddata();
        }
        private void rdoysh_CheckedChanged(object sender, System.EventArgs e)
        {
            binddata();
        }
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string sql;
            // Sets the row's state columns and moves its nd from the selected year to Year, read
            // from zs_dwxx in Page_Load. The row is found by the selected year and the ksbh in the
            // first cell. Because blbj becomes '0', the row no longer matches the
            // NotRecheckedRadio filter and drops out of that list after rebinding.
            sql = " update zs_ss_lqb set blzt='1',blbj='0',blzgnx='0',nd='" + SqlText(Year) + "'  where nd='" + SqlText(this.YearDropDown.SelectedValue) + "'" +
                   "and ksbh='" + SqlText(e.Item.Cells[0].Text) + "'";
            new Admissions5.Component.Comm().ExecuteSql(sql);
            binddata();
        }

        #region 退回

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string sql;
            // Changes only blzt, to '2'; blbj and nd stay as they were.
            sql = " update zs_ss_lqb set blzt='2' where nd='" + SqlText(this.YearDropDown.SelectedValue) + "'" +
                   "and ksbh='" + SqlText(e.Item.Cells[0].Text) + "'";
            new Admissions5.Component.Comm().ExecuteSql(sql);
            binddata();
        }
        #endregion


        #region 导入考生流程


        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            #region 上传文件

            // A missing or empty upload stops here with a message, before anything is written to
            // disk.
            if (upFile.PostedFile.ContentLength <= 0)
            {

                PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
                return;
            
            }
            else
            {

                //检查文件格式
                string FileName = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
                // Only the last three characters are checked, upper-cased, so "data.xls" passes
                // and "data.xlsx" ("LSX") is rejected.
                if (FileName != "DBF" && FileName != "XLS" && FileName !="MDB" && FileName !="XML")
                {

                    PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                    return;
                }
                //上传到服务器
                sFileName = UploadFile();
                //从服务器写入数据到数据库
                if (DataImp()) this.binddata();
            }

            #endregion
        }


        /// <summary>
        /// Reads the saved file into a DataSet and writes its first table into zs_ss_lqb row by
        /// row. It returns true when every row succeeds and throws otherwise, so its caller only
        /// rebinds after a full success.
        /// </summary>
        private bool DataImp()
        {
            string scpycw = sFileName;//数据文件名
            string nd = this.YearDropDown.SelectedValue;//年度

            string scpycwext = scpycw.Substring(scpycw.Length - 3, 3).ToUpper();
            string strFolderPath = Server.MapPath(sUploadPath);

            string strThrowMesgBackMsg = "";

            DataSet sourceDs = new DataSet();//装读到的数据集

           
                if (scpycwext == "MDB")
                {
                    // The Access reader gets the full file path, while the other three formats get
                    // the folder and the file name separately.
                    SystemFramework.DbFileMapDataSet mapAccessToDataSet = new SystemFramework.DbFileMapDataSet(strFolderPath + scpycw, scpycw, SystemFramework.DbFileMapDataSet.TableType.MsAccess);
                    sourceDs = mapAccessToDataSet.Convert();
                }
                if (scpycwext == "DBF")
                {
                    SystemFramework.DbFileMapDataSet mapDbaseToDataSet = new SystemFramework.DbFileMapDataSet(strFolderPath, scpycw, SystemFramework.DbFileMapDataSet.TableType.Dbase);
                    sourceDs = mapDbaseToDataSet.Convert();
                }

                if (scpycwext == "XLS")
                {
                    SystemFramework.DbFileMapDataSet mapxlsToDataSet = new SystemFramework.DbFileMapDataSet(strFolderPath, scpycw, SystemFramework.DbFileMapDataSet.TableType.Xls);
                    sourceDs = mapxlsToDataSet.Convert();
                }
                if (scpycwext == "XML")
                {
                    SystemFramework.DbFileMapDataSet mapxlsToDataSet = new SystemFramework.DbFileMapDataSet(strFolderPath, scpycw, SystemFramework.DbFileMapDataSet.TableType.XmlFile);
                    sourceDs = mapxlsToDataSet.Convert();
                }
      
            int rowid = 0;
                string rowKeyword = "";
                Comm comm = new Comm();
                string sql;
                // Each source row must have every column named below, since each is read by name.
                foreach (DataRow dr in sourceDs.Tables[0].Rows)
                {
                    rowid++;
                    sql = "";
                    rowKeyword = dr[0].ToString();

                    // The delete and the insert are sent as one batch. The delete matches the
                    // selected YearDropDown year, while the insert writes the TargetYearDropDown
                    // year. Every inserted row gets blbj '0', blzt '1' and lqbj '1', the values
                    // the RecheckedRadio filter selects.
                    sql = sql + "   delete from zs_ss_lqb where ksbh='" + SqlText(dr["ksbh"].ToString()) + "' and nd='" + SqlText(this.YearDropDown.SelectedValue) + "'" +
                        "   insert into zs_ss_lqb (nd,ksbh,yxsm,zydm,xm,blbj,blzt,lqbj,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,csdm,xxgzdw,txdz,yzbm,lxdh,byny,xlm,xwm,bydwm,byzymc,kslym,lqlbm,ksfsm,bklbm " +
                           ",daszdw,daszdwssm,daszdwdz,daszdwyzbm ) select '" + SqlText(this.TargetYearDropDown.SelectedValue) + "','" + SqlText(dr["ksbh"].ToString()) + "','" + SqlText(dr["yxsm"].ToString()) + "','" + SqlText(dr["zydm"].ToString()) + "','" + SqlText(dr["xm"].ToString()) + "','0','1','1'," +
                           "   '" + SqlText(dr["zjhm"].ToString()) + "','" + SqlText(dr["csrq"].ToString()) + "','" + SqlText(dr["mzm"].ToString()) + "','" + SqlText(dr["jgszdm"].ToString()) + "','" + SqlText(dr["xbm"].ToString()) + "','" + SqlText(dr["hfm"].ToString()) + "','" + SqlText(dr["zzmmm"].ToString()) + "','" + SqlText(dr["hkszdm"].ToString()) + "','" + SqlText(dr["csdm"].ToString()) + "','" + SqlText(dr["xxgzdw"].ToString()) + "','" + SqlText(dr["txdz"].ToString()) + "'," +
                           "    '" + SqlText(dr["yzbm"].ToString()) + "','" + SqlText(dr["lxdh"].ToString()) + "','" + SqlText(dr["byny"].ToString()) + "','" + SqlText(dr["xlm"].ToString()) + "','" + SqlText(dr["xwm"].ToString()) + "','" + SqlText(dr["bydwm"].ToString()) + "','" + SqlText(dr["byzymc"].ToString()) + "','" + SqlText(dr["kslym"].ToString()) + "','" + SqlText(dr["lqlbm"].ToString()) + "','" + SqlText(dr["ksfsm"].ToString()) + "','" + SqlText(dr["bklbm"].ToString()) +
                            "','" + SqlText(dr["daszdw"].ToString()) + "' ,'" + SqlText(dr["daszdwssm"].ToString()) + "','" + SqlText(dr["daszdwdz"].ToString()) + "','" + SqlText(dr["daszdwyzbm"].ToString()) + "' " ;//插入考生信息
                    try
                    {
                        comm.ExecuteSql(sql);
                    }
                    catch (Exception error)
                    {
                        // A failed row does not stop the loop. Its message is collected with its
                        // 1-based position and its first-column value, and the rows already
                        // written stay in the table.
                        strThrowMesgBackMsg = strThrowMesgBackMsg + Tools.StringToAlert(error.Message) + " 错误在第" + rowid + "行,关键字：" + rowKeyword + "'<br>";
                    }
                }

            // Success shows a browser alert. Any collected failure is raised as one exception, so
            // the return below is reached only on success.
            if (strThrowMesgBackMsg.Length == 0)
                this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            else
                throw new Exception(strThrowMesgBackMsg);
            return true;
        }


        private string UploadFile()
        {

            #region 上传到服务器的固定目录,并以本次操作的年份创建子目录

            //采用相对路径，相对定位到iis虚拟目录网站根目录下“uploadfiles”目录
            if (upFile.PostedFile.ContentLength > 0)
            {
                //通过HttpFileCollection类的实例属性FileName获取客户端文件路径,
                //然后截取字符串，获得其文件名
                string fileName; ;
                string[] StrArr;
                string upfilename = upFile.PostedFile.FileName;
                // Browsers may send a full client path. Splitting on backslashes and then calling
                // Path.GetFileName keeps only the last part: "C:\data\ks.xls" gives "ks.xls".
                StrArr = upfilename.Split('\\');
                fileName = Path.GetFileName(StrArr[StrArr.Length - 1]);

                //获得文件大小
                int filesize = upFile.PostedFile.ContentLength;

                //获得文件类型
                string filetype = upFile.PostedFile.ContentType;

                //获得服务器文件夹路径（传到服务器的绝对路径）,并以针对系统的时间创建子目录
                string svUploadFileFolderPath =
                     @"./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + @"/";
                // Kept in the field because DataImp maps the same relative folder back to a server
                // path.
                sUploadPath = svUploadFileFolderPath;
                if (!System.IO.Directory.Exists(Server.MapPath(svUploadFileFolderPath)))
                    System.IO.Directory.CreateDirectory(Server.MapPath(svUploadFileFolderPath));

                //保存文件并返回文件名
                svUploadFileFolderPath = Server.MapPath(svUploadFileFolderPath);
                // The file is saved under the current year's folder, which is created above if
                // missing, and keeps its client file name.
                upFile.PostedFile.SaveAs(svUploadFileFolderPath + @"/" + fileName);

                return fileName;
            }
            else
            {
                // Returns an empty name when nothing was posted; Imagebutton1_Click already stops
                // before calling this in that case.
                return "";
            }
            #endregion
        }

        #endregion
	}
}
