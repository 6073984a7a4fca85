/*
 * Lists zs_tmsxxb applications whose tjbj is '1' in a paged, sortable DataGrid, filtered by the
 * drpyx, drpzy, drpsqzt and drpksly dropdowns and the txtksbh keyword. On first load the dropdowns
 * are filled in dependency order, and then BindData runs. Every later filter change, page change
 * or sort click ends by calling BindData again. BindData rebuilds the whole SQL and dataset on
 * every call, so nothing is cached between requests. The current page and the sort expression are
 * kept in Session under Pagsqxxyxnlq_ss and Sortsqxxyxnlq_ss, so they survive postbacks and the
 * refresh redirect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Tmsgl
{
	public class ApplicationReviewPage3 : System.Web.UI.Page
	{
		#region "变量区"
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Paging control whose PageChanged handler stores a 1-based page number in session;
		/// BindData then keeps this control and dgData on the same page.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image5;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
		protected System.Web.UI.WebControls.DropDownList drpsqzt;
		protected System.Web.UI.WebControls.DropDownList drpksly;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		#endregion
		#region "页面事件处理"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{		
				// BindDrop must run before BindData, because BindData filters on the dropdowns'
				// SelectedValue.
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// Order matters: BindYx filters on drpnd.SelectedValue and BindZy filters on
			// drpyx.SelectedValue, so each list must be bound before the list that depends on it.
			BindNd();
			BindYx();
			BindZy();
		}
		private void BindNd()
		{
			// The union merges the years in zs_sbm with zsnd from zs_dwxx and removes duplicates;
			// descending order makes the latest year the default selection.
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindYx()
		{
			// A non-empty Zsgl_LoginUserYx limits the list to yxsh values LIKE that session value,
			// and no blank item is added for such users.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' and nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();	
			}

			// The blank entry means no yx filter in BindData, and only users with an empty
			// Zsgl_LoginUserYx get it.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
            // While drpyx has its blank entry selected, this query runs with yxsh=''.
            drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' and yxsh='" + drpyx.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			// An empty value here means BindData applies no zy filter.
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
            // The sqbh column is returned as an HTML link that opens djxxView.aspx for that sqbh;
            // the quotes are doubled because the link is itself a SQL string literal.
            string _strSql = "select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+sqbh+'&Action=view'','''','''') >'";
            _strSql += "+sqbh+'</a>'  sqbh,xm,";
            // The yx and zy names are looked up for the zsnd year from zs_dwxx, not for the year
            // chosen in drpnd.
            _strSql += "sqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh),";
            _strSql += "tjyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx),";
            _strSql += "sqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh),";
            _strSql += "tjzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx),";
            // The CASE turns each sqshzt code from -5 to 5 into a status label, treating NULL as
            // '0'; any other code gives NULL.
            _strSql += "case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'";
            _strSql += " when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'";
            _strSql += " when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'";
            _strSql += " when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办'  when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status";
            // The 1=1 lets every optional filter below be appended with a leading and.
            _strSql += " from zs_tmsxxb where 1=1";
            if (drpyx.SelectedValue != "")
            {
				_strSql+=" and sqyxsh='"+drpyx.SelectedValue.ToString().Replace("'","''")+"'";
			}
			if(drpzy.SelectedValue!="")
			{
				// A zy selection matches rows whose sqzydm or tjzy equals that code.
				_strSql+=" and (sqzydm='"+drpzy.SelectedValue.ToString().Replace("'","''")+"' or tjzy='"+drpzy.SelectedValue.ToString().Replace("'","''")+"')";
			}
			if(drpsqzt.SelectedValue!="")
			{
				// The value is parsed as an int so it goes in as a number; a non-empty drpsqzt
				// value must be an integer or int.Parse throws.
				_strSql+=" and sqshzt="+int.Parse(drpsqzt.SelectedValue).ToString()+"";
			}
			// A drpksly value of '2' means no byyx filter; '1' keeps rows whose byyx is a dwdm in
			// zs_dwxx, and any other value keeps only the remaining rows.
			if(drpksly.SelectedValue!="2")
			{
				if(drpksly.SelectedValue=="1")
				_strSql+=" and byyx in(select distinct dwdm From zs_dwxx)";
				else
				_strSql+=" and byyx not in (select distinct dwdm From zs_dwxx)";
			}
            _strSql += " and isnull(tjbj,'0')='1'";
            string _strKey = txtksbh.Text.Replace("'", "''");
            // With an empty txtksbh the pattern is '%%', which matches any non-null sqbh or xm, so
            // only rows where both are NULL are dropped.
            _strSql += " and (sqbh like '%" + _strKey + "%' or xm like '%" + _strKey + "%')";
			
			_strSql+=" order by sqbh";

			DataSet My_Data=new Comm().GetList(_strSql);
			
			
			// Grid and pager both use 15 rows per page; changing one without the other puts their
			// page counts out of step.
			this.dgData.PageSize=15;
			pager.PageSize=15;       
			pager.RecordCount=My_Data.Tables[0].Rows.Count;
			// The session holds a 1-based page number and defaults to 1; for example, 3 sets the
			// pager to page 3 and dgData below to index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagsqxxyxnlq_ss"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Sorting the DefaultView before binding makes the grid page through rows that are
			// already sorted; an empty expression keeps the SQL order by sqbh.
			My_Data.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortsqxxyxnlq_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagsqxxyxnlq_ss"],"1").ToString())-1;
			dgData.DataSource=My_Data.Tables[0].DefaultView;
			// If the stored page is past the end, as after a narrower filter, DataBind throws and
			// the grid falls back to its last page. With 20 rows at 15 per page, PageCount is 2,
			// so a stored page 5 becomes index 1.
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
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0)
			{
					e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
					e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion
		#region "页面代码"
		protected override void OnInit(EventArgs e)
		{

			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the Load handler and the control
			// events are attached before they can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are zero-based while the session stores 1-based numbers, which
			// is why 1 is added.
			Session["Pagsqxxyxnlq_ss"]=e.NewPageIndex+1;
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			  // A script redirect makes the next request a plain GET, so Page_Load rebinds the
			  // dropdowns to their defaults; the session page and sort values are kept.
			  Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}
		
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// drpzy depends on the selected yx, so it is rebound before the grid; this also resets
			// the zy filter to blank.
			BindZy();
			this.BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// AspNetPager reports 1-based page numbers, so the value is stored unchanged.
			Session["Pagsqxxyxnlq_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//清除所有的表头图标
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// Arrows are first stripped from every header so that only the current sort column
				// shows one.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//判断选中的列
			if(Tools.IsNull(Session["Sortsqxxyxnlq_ss"],"").ToString()==e.SortExpression)
			{
				// Clicking the column whose expression is stored appends ' desc'; the next click
				// no longer matches the stored text and returns to ascending, so the sequence runs
				// xm, then 'xm desc', then xm.
				Session["Sortsqxxyxnlq_ss"]=Session["Sortsqxxyxnlq_ss"]+" desc";
				//处理表头图标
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
				Session["Sortsqxxyxnlq_ss"]=e.SortExpression;
				//处理表头图标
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
		private string GetChkID()
		{
			int i=0;
			string _strID="";
			DataGridItem Dgi; 
			CheckBox Chk1; 
			for  (i=0;i<this.dgData.Items.Count;i++) 
			{  
				Dgi=this.dgData.Items[i]; 
				Chk1=(CheckBox)Dgi.FindControl("chkSel"); 
				if(Chk1.Checked==true) 
				{   
                    _strID += Dgi.Cells[1].Text + ",";
				} 
			} 
			if (_strID!="")
			{
                _strID = _strID.Substring(0, _strID.Length - 1);
			}
			return _strID;
		}

	}
}
