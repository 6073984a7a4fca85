/*
 * Lists admitted applicants from zs_bbk in a paged, sortable grid, with a delete action on each
 * row. An applicant is shown only when in the selected batch, with an application date inside the
 * window of the current term setting. Extra filters are college, major and a prefix of the name or
 * user id. On the first request the college list is filled, then the majors for that college, then
 * the grid. The page and sort survive postbacks in the session keys Pagelqxx_bs and Sortlqxx_bs.
 * Every handler that changes paging, sorting or data writes that state first and then calls
 * BindData to rebuild the query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class GraduateAdmissionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;

		protected System.Web.UI.WebControls.TextBox BsTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox BsSubScoreBox;
		protected System.Web.UI.WebControls.TextBox MsTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MsSubScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox KyFullScoreBox;
		protected System.Web.UI.WebControls.TextBox KyStudentCountBox;
		protected System.Web.UI.WebControls.TextBox KyScoreBox;
		protected System.Web.UI.WebControls.TextBox KyCountBox;
		protected System.Web.UI.WebControls.TextBox TlStudentCountBox;
		protected System.Web.UI.WebControls.TextBox BzTotalBox;
		protected System.Web.UI.WebControls.TextBox TlCountBox;
		protected System.Web.UI.WebControls.TextBox BzBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TlScoreBox;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox NameOrIdBox;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButton FirstRadio;
		protected System.Web.UI.WebControls.RadioButton SecondRadio;
		protected System.Web.UI.WebControls.CheckBox IsInterviewCheckBox;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.RadioButton Radiobutton1;
		protected System.Web.UI.WebControls.RadioButton Radiobutton2;
		protected System.Web.UI.WebControls.RadioButton Radiobutton3;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList BatchDropDown;	
		protected string sFileName;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Lists are built only on the first request, so selections survive postbacks; BindZy
			// reads the college chosen by BindYx.
			if(!Page.IsPostBack) 
			{
				BindYx();
				BindZy();
				BindData();
			}
		}

		private void BindYx()
		{
            // A college code in the session limits the list to colleges LIKE that value, with no
            // placeholder; an empty code shows every college plus the placeholder.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindZy()
		{
			
			// Majors come from the selected college for the year given by zs_dwxx.zsnd. As a
			// scalar comparison, that subquery must return at most one row.
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where  yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The empty-value placeholder makes BindData skip the major condition.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
				
		}
		private void BindData()
		{
			string strSql;
			strSql="select ";
			strSql+="userid,ksbh,xm,case when xbm='1' then '男' else '女' end xb,";
			strSql+="ksly=(select ksly from dm_ksly_bs where kslym=zs_bbk.kslym),";
			strSql+="bkyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bbk.bkyxsm),";
			strSql+="bkzy=(select zymc from zs_bs_zydm where zydm=zs_bbk.bkzydm and yxsh=zs_bbk.bkyxsm),";
			strSql+="bklb=(select bklb from dm_bklbm_bs where bklbm=zs_bbk.bklbm),bkbdxm ds,";
			// Base conditions: the batch equals BatchDropDown's value, sqrq falls between wbksrq
			// and wbjzrq of the zs_bszsbmsz row with currentxq '1', and lqbj is '1'. If no such
			// settings row exists, BETWEEN compares with NULL and no rows come back.
			strSql+="ksfs=(select dmmc from dm_ksfs_bs where dm=zs_bbk.ksfsm) from zs_bbk where rxjj='"+BatchDropDown.SelectedValue.Replace("'","''")+"' and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and lqbj='1'";
			if(CollegeDropDown.SelectedValue !="")
				strSql+=" and bkyxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue !="")
				strSql+=" and bkzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			
			// Prefix match on either the name or the user id: typing 张 finds names starting with
			// 张. Quotes are doubled, but % and _ typed by the user still act as LIKE wildcards.
			if(NameOrIdBox.Text!="")
				strSql+=" and (xm like '"+NameOrIdBox.Text.Replace("'","''")+"'+'%' or userid like '"+NameOrIdBox.Text.Replace("'","''")+"'+'%')";
            
			strSql+=" order by userid ";
			DataSet ds=new Admissions5.Component.Comm().GetList(strSql);
			//分页设置
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session page is 1-based with a default of 1; the grid below subtracts 1.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagelqxx_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			//排序设置
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortlqxx_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagelqxx_bs"],"1").ToString())-1; 
			dgData.DataSource= ds.Tables[0].DefaultView;
			// If the stored page no longer exists in the new result, DataBind throws, and the grid
			// falls back to its last page.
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
			//鼠标滑过样式设定
			if (e.Item.ItemIndex >=0)   
			{
			    e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该学生的记录吗?')");
		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index is 0-based and is stored 1-based.
			Session["Pagelqxx_bs"] = e.NewPageIndex + 1;
			BindData();		
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page at its own path as a fresh GET, so IsPostBack is false
			// and the lists are rebuilt. The session page and sort remain, so the grid reopens on
			// the same page and order.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager index is already 1-based and is stored unchanged.
			Session["Pagelqxx_bs"]=e.NewPageIndex;
			this.BindData();
		}
		/// <summary>
		/// Works like the sort toggle elsewhere: the same column adds " desc" and a down arrow, a
		/// new column starts ascending with an up arrow, and a third click returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//清空所有字段排序方式
			for (int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			if (Tools.IsNull(Session["Sortlqxx_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortlqxx_bs"] = Session["Sortlqxx_bs"] + " desc";
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression) { dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>"; break; }
			}
			else
			{
				Session["Sortlqxx_bs"] = e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression) { dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>"; break; }
			}
			BindData();
		
		}
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page, so this is the key of
			// the clicked row.
			string uid=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Removes every zs_bbk row with that user id, then rebinds. Deleting the only row on
			// the last page, for example 16 rows down to 15, leaves the stored page 2 out of
			// range, and BindData's fallback shows page 1.
			string strSql="delete zs_bbk where userid='"+uid.Replace("'","''")+"'";
			new Comm().ExecuteSql(strSql);
			BindData();

		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the major list is rebuilt; the grid keeps its rows until the next search.
			BindZy();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	}
}
