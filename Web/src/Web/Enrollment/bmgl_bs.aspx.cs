/*
 * Lists registrations for the current admission term in a paged, sortable grid, filtered by
 * college, major and a name or ID prefix, and lets the user delete a registration. On first load
 * the college list is bound first, then the majors of the selected college, then the grid, because
 * each step reads the selection made by the one before. BindData rebuilds the whole query on every
 * call and is rerun after each search, page change, sort and delete. The page number and the sort
 * expression are kept in session, so the grid and the pager share them across postbacks.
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

namespace Web.Enrollment
{
	public class RegistrationManagePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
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
		protected AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.CheckBox chksftms; 
		protected System.Web.UI.WebControls.DropDownList drpksfs; 
		protected System.Web.UI.WebControls.RadioButton Radiobutton1;
		protected System.Web.UI.WebControls.RadioButton Radiobutton2;
		protected System.Web.UI.WebControls.RadioButton Radiobutton3; 
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq; 
		protected System.String sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtbmhxm;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;  
		protected System.String sFileName;
        
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindYx();
				BindZy();
				BindData();
			}
		}
		
		
		private void BindYx()
		{
			// A non-empty college code in session limits the list to colleges matching it through
			// LIKE, with no blank entry. Otherwise every college is listed under a blank
			// placeholder, whose empty value means no college filter in BindData.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// Majors of the selected college for the year stored in zs_dwxx, under a blank entry
			// that means any major.
			drpzy.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where  yxsh='"+drpyx.SelectedValue.Replace("'","''")+"' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
			//设置显示的信息
			drpzy.DataTextField = "zymc";
			drpzy.DataValueField = "zydm";; 
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// userid is selected twice: sqbh is later rewritten into a link, and sqbh1 keeps the
			// plain value used to build it. Gender code '1' shows as 男 and any other code as 女.
			// Rows are limited to the term flagged currentxq='1', with application dates between
			// that term's open and close dates.
			string strSql="select userid as sqbh,";
			strSql=strSql +"userid as sqbh1,xm,case when xbm='1' then '男' else '女' end xb,";
			strSql=strSql +"ksly=(select ksly from dm_ksly_bs where kslym=zs_bbk.kslym),";
			strSql=strSql +"bkyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bbk.bkyxsm),";
			strSql=strSql +"bkzy=(select zymc from zs_bs_zydm where zydm=zs_bbk.bkzydm and yxsh=zs_bbk.bkyxsm),";
			strSql=strSql +"bklb=(select bklb from dm_bklbm_bs where bklbm=zs_bbk.bklbm),bkbdxm ds,";
			strSql=strSql +"ksfs=(select dmmc from dm_ksfs_bs where dm=zs_bbk.ksfsm) from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') ";
			strSql=strSql +" and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			// Each filter is added only when its control is non-empty, with quotes doubled. The
			// text box matches names or IDs that start with the typed text.
			if(drpyx.SelectedValue!="")
				strSql=strSql + " and bkyxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
			if(drpzy.SelectedValue!="")
				strSql=strSql + " and bkzydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
			if(txtbmhxm.Text!="")
				strSql=strSql + " and (xm like '"+txtbmhxm.Text.Replace("'","''")+"'+'%' or userid like '"+txtbmhxm.Text.Replace("'","''")+"'+'%')";

			strSql=strSql+" order by userid ";
            
			//执行SQL命令 
			DataSet ds=new Comm().GetList(strSql);
			DataColumn colSqbh=ds.Tables[0].Columns["sqbh"];
			// The link markup is written back into sqbh, so the column is made writable and its
			// length limit is removed first.
			colSqbh.ReadOnly=false;
			colSqbh.MaxLength=-1;
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				string userid=row["sqbh1"].ToString();
				string url="../bswb/sqxxView.aspx?sqbh="+HttpUtility.UrlEncode(userid,Request.ContentEncoding)+"&Action=view";
				// The ID is URL-encoded for the target, the onclick script is attribute-encoded,
				// and the visible text is HTML-encoded.
				row["sqbh"]="<a href=# onclick=\""+HttpUtility.HtmlAttributeEncode("javascript:window.open('"+url+"','','')")+"\" >"+HttpUtility.HtmlEncode(userid)+"</a>";
			}
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number that defaults to 1; the pager takes it as it is,
			// and the 0-based grid takes it minus 1.
			pager.CurrentPageIndex =int.Parse((Tools.IsNull(Session["Pagbmkdr_bs"],"1")).ToString());
			pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录"; 
			// The sort stored by the header-click handler is applied to the view before binding,
			// so paging runs over the sorted rows.
			ds.Tables[0].DefaultView.Sort=(Tools.IsNull(Session["Sortbmkdr_bs"],"")).ToString();
			dgData.CurrentPageIndex =int.Parse((Tools.IsNull(Session["Pagbmkdr_bs"],"1")).ToString())-1; 
			dgData.DataSource=ds.Tables[0].DefaultView;    //设置数据源
			// A stored page past the end makes binding fail, for example page 3 after a delete
			// leaves 30 rows, which is two pages. The grid then falls back to its last page and
			// binds again.
			try
			{ 
				dgData.DataBind();      					   //绑定数据
			} 
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;      //如果出错，定位到最后一页
				dgData.DataBind(); 
			}
		}
          

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have index -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				//增加高亮显示数据
				e.Item.Attributes.Add("onMouseOver" , "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");}
			// Any item holding LinkButton1 asks for confirmation first; cancelling returns false
			// and stops the delete postback.
			LinkButton lbtnDel=(LinkButton)e.Item.FindControl("LinkButton1");    //删除事件
			if(lbtnDel!=null)
				lbtnDel.Attributes.Add("onclick","return confirm('确定要删除该学生的记录吗?')");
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged +=new PageChangedEventHandler(pager_PageChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	 

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index is 0-based, so 1 is added to keep the stored page number 1-based.
			Session["Pagbmkdr_bs"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{    
			// Reloads the page with a plain GET, so IsPostBack is false and all three lists are
			// bound again from scratch, while the page and sort stay in session.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData(); 
		}

		private void pager_PageChanged(Object src,PageChangedEventArgs e)
		{ 
			// Stored without adding 1, because it is the same 1-based number that BindData loads
			// into the pager.
			Session["Pagbmkdr_bs"]=e.NewPageIndex;
			BindData();
		}
        
		/// <summary>
		/// Clicking the column that is already sorted adds ' desc' and a down arrow; any other
		/// column sorts ascending with an up arrow. For example, clicking xm twice stores 'xm
		/// desc', and a third click compares 'xm desc' with 'xm', so the sort returns to ascending.
		/// Arrows are first stripped from every header so that only one shows.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//清空dg中的排序符号
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//按排列方式排序
			if((Tools.IsNull(Session["Sortbmkdr_bs"],"")).ToString ()==e.SortExpression)
			{
				Session["Sortbmkdr_bs"]=Session["Sortbmkdr_bs"]+" desc";
				//显示排序符号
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
				Session["Sortbmkdr_bs"]=e.SortExpression;
				//显示排序符号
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

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{    
			//删除记录
			string strId=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The row's data key is used as the userid. The rebind afterwards falls back to the
			// last page if the delete emptied the current one.
			string strSql="delete zs_bbk where userid='"+strId.Replace("'","''")+"'";
			Comm comm=new Comm();
			comm.ExecuteSql(strSql);
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the majors are refreshed; the grid keeps its rows until a search rebinds it.
			BindZy();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	}
}
