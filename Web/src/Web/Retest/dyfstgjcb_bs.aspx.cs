/*
 * Lists the current term's examinees, filtered by college, major, exam type and a name or number
 * search, and prints physical-exam forms for them. Page_Load fills the exam-type, college and
 * major lists in that order, because the major list reads the chosen college, and then binds the
 * grid. The grid's page number and sort expression live in session, so every rebind through
 * BindData restores them. Printing stores a SQL statement, the remark text and the intake year in
 * session, then opens dyfstgjcb_bs_print.aspx in a new window, which reads those values.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
    using Admissions5.SystemFramework;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Infragistics.WebUI.WebDataInput;
    using Wuqi.Webdiyer;
    using Component = Admissions5.Component;

	public class PhysicalExamPrintPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;

		protected System.Web.UI.WebControls.DropDownList ddlMajor;
		protected System.Web.UI.WebControls.DropDownList ddlCollege;
		protected System.Web.UI.WebControls.TextBox txtExamineeNameOrNo;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ddlExamType;
		protected System.Web.UI.WebControls.CheckBox chkSel;
		protected System.Web.UI.WebControls.CheckBox chkse1l;
		protected System.Web.UI.WebControls.TextBox txtRemark;

		protected System.Web.UI.WebControls.DataGrid dgData;



		/// <summary>
		/// Binds only on the first request; after that the lists and grid keep their contents from
		/// view state and change only through the event handlers below.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindKsfs();
				BindYx();
				BindZy();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so that a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		private void BindKsfs()
		{
			this.ddlExamType.DataSource=new Component.Comm().GetList("select * from dm_ksfs_bs");	
			this.ddlExamType.DataTextField="dmmc";
			this.ddlExamType.DataValueField="dm";
			this.ddlExamType.DataBind();
			// The first item has an empty value, and BuildSQL adds no exam-type condition when the
			// selected value is empty.
			this.ddlExamType.Items.Insert(0,new ListItem ("全部",""));
		}	

		private void BindYx()
		{
			// If the session holds a college for the user, the list is limited to colleges
			// matching it with LIKE; otherwise every college is listed.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.ddlCollege.DataSource=new Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+EscapeSql(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				this.ddlCollege.DataTextField="yxmc";
				this.ddlCollege.DataValueField="yxsh";
				this.ddlCollege.DataBind();
			}
			else
			{
				this.ddlCollege.DataSource=new Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				this.ddlCollege.DataTextField="yxmc";
				this.ddlCollege.DataValueField="yxsh";
				this.ddlCollege.DataBind();
			}
			// Only users with no college in session get the blank prompt, so a limited user starts
			// with the first matching college selected and BindZy loads that college's majors.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				this.ddlCollege.Items.Insert(0,new ListItem ("--请选择--",""));

		}	
		private void BindZy()
		{
			
			// Loads the majors of whichever college is selected at call time, so BindYx must run
			// first.
			this.ddlMajor.DataSource=new Component.Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+EscapeSql(this.ddlCollege.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.ddlMajor.DataTextField="zymc";
			this.ddlMajor.DataValueField="zydm";
			this.ddlMajor.DataBind();
			// The blank entry at index 0 means no major filter in BuildSQL.
			this.ddlMajor.Items.Insert(0,new ListItem ("--请选择--",""));

		}	
		private void BindData()
		{
			
			Session["sqldyfstgjcb"]=BuildSQL(true);
			// The whole filtered result is loaded, and the grid pages it in memory 15 rows at a
			// time.
			DataSet ds=new Component.Comm().GetList(BuildSQL(false));
			this.dgData.PageSize=15;
			this.pager.PageSize=15;
			// The pager derives its page count from the full row count, e.g. 32 rows at 15 per
			// page gives 3 pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The stored page number is 1-based and defaults to 1; the grid index below subtracts
			// 1 because DataGrid pages count from 0.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["dyfstgjcb_bs_page"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
            pager.CustomInfoText += " 每页：" + "<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录"; 
            //排序
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyfstgjcb_bs"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["dyfstgjcb_bs_page"],"1").ToString())-1;
			this.dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page can be past the end after a narrower search, e.g. page 5 when only 2
			// pages remain; the bind then throws, and the grid is rebound on its last page.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}


		}

		/// <summary>
		/// Builds one of three queries. Print mode with the header box ticked takes every filtered
		/// row and adds the jg column. Print mode without it takes only the rows ticked in the grid
		/// and applies no filters. List mode uses the filters without jg. Every shape keeps only
		/// rows whose rxjj and sqrq match the zs_bszsbmsz row where currentxq is '1'.
		/// </summary>
		private string BuildSQL(bool isPrint)
		{
			string strsql="";
			if(isPrint==true)
			{
				if(this.chkSel.Checked)//选择了表头
				{
					strsql+="select a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),convert(varchar(10),csrq,120) as csrq,";
					strsql+="case when isnull(a.hfm,'')='0' then '否' else '是' end hf,mz=(select mz from dm_mz where mzm=a.mzm ),";
					strsql+="yddh+'  '+lxdh as lxdh,case when xbm='1' then '男' else '女' end  xb,bkyxsm,yxmc=(select xsmc from py_xs where xsbh=a.bkyxsm ),";
					strsql+="zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
					strsql+="right(a.ksbh,5) px1,a.ksfsm,a.bkzydm,a.zxjh,jg=(select dmmc from dm_jg where dm=a.jgdm)";
					strsql+=" from zs_bbk a where a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')" ;
					// Unless chkse1l is ticked, only rows with fsbj '1' are included.
					if(!this.chkse1l.Checked)//不打印无效考生
						strsql+=" and fsbj='1'";
					if(this.ddlCollege.SelectedValue!="")
						strsql=strsql+" and a.bkyxsm='"+EscapeSql(this.ddlCollege.SelectedValue)+"'";
					if(this.ddlMajor.SelectedValue!="")
						strsql=strsql+" and a.bkzydm='"+EscapeSql(this.ddlMajor.SelectedValue)+"'";
					if(this.ddlExamType.SelectedValue!="")
						strsql=strsql+" and a.ksfsm='"+EscapeSql(this.ddlExamType.SelectedValue)+"'";
					if(this.txtExamineeNameOrNo.Text.Trim()!="")
					{
						// Matches either the exact examinee number or any name containing the
						// text; the trimmed text only decides whether the condition is added.
						strsql=strsql+" and (a.ksbh='"+EscapeSql(this.txtExamineeNameOrNo.Text)+"' or a.xm like'%"+EscapeSql(this.txtExamineeNameOrNo.Text)+"%')";
					}
					// px1 is the last five characters of ksbh, so rows are grouped by college,
					// exam type and major, and then ordered by that number suffix.
					strsql+="  order by a.bkyxsm,a.ksfsm,a.bkzydm,px1";
				}
				else//没有选择表头
				{
					string ksbhlist="";
					ksbhlist=GetChkID();
					// Quotes each selected number for the IN list, e.g. "A1,B2" becomes 'A1','B2'
					// once the trailing comma is cut; an empty selection gives in('').
					string[] chkarr=ksbhlist.Split(',');
					string expstr="";
					for(int i=0;i<chkarr.Length;i++)
						expstr+="'"+EscapeSql(chkarr[i].ToString())+"',";
					expstr=expstr.Substring(0,expstr.Length-1);
					strsql+="select a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),convert(varchar(10),csrq,120) as csrq,case when isnull(a.hfm,'')='0' then '否' else '是' end hf,mz=(select mz from dm_mz where mzm=a.mzm ),";
					strsql+="yddh+'  '+lxdh as lxdh,case when xbm='1' then '男' else '女' end  xb,bkyxsm,yxmc=(select xsmc from py_xs where xsbh=a.bkyxsm ),";
					strsql+="zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
					strsql+="jg=(select dmmc from dm_jg where dm=a.jgdm)";
					strsql+=" from zs_bbk a where a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and a.ksbh in("+expstr.ToString()+")";

				}
			}
			else
			{
				strsql+="select a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),convert(varchar(10),csrq,120) as csrq,case when isnull(a.hfm,'')='0' then '否' else '是' end hf,mz=(select mz from dm_mz where mzm=a.mzm ),";
				strsql+="yddh+'  '+lxdh as lxdh,case when xbm='1' then '男' else '女' end  xb,bkyxsm,yxmc=(select xsmc from py_xs where xsbh=a.bkyxsm ),";
				strsql+="zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
				strsql+="right(a.ksbh,5) px1,a.ksfsm,a.bkzydm,a.zxjh";
				strsql+=" from zs_bbk a where a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') " ;
				if(!this.chkse1l.Checked)//不打印无效考生
					strsql+=" and fsbj='1'";
				if(this.ddlCollege.SelectedValue!="")
					strsql=strsql+" and a.bkyxsm='"+EscapeSql(this.ddlCollege.SelectedValue)+"'";
				if(this.ddlMajor.SelectedValue!="")
					strsql=strsql+" and a.bkzydm='"+EscapeSql(this.ddlMajor.SelectedValue)+"'";
				if(this.ddlExamType.SelectedValue!="")
					strsql=strsql+" and a.ksfsm='"+EscapeSql(this.ddlExamType.SelectedValue)+"'";
				if(this.txtExamineeNameOrNo.Text.Trim()!="")
				{
					strsql=strsql+" and (a.ksbh='"+EscapeSql(this.txtExamineeNameOrNo.Text)+"' or a.xm like'%"+EscapeSql(this.txtExamineeNameOrNo.Text)+"%')";
				}
				strsql+="  order by a.bkyxsm,a.ksfsm,a.bkzydm,px1";
			}
			return strsql;
		}
		/// <summary>
		/// Walks only the rows on the grid's current page, reads each row's chkSel checkbox, and
		/// joins the text of the second cell of every ticked row with commas. BuildSQL compares
		/// these values with a.ksbh.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string chkid="";
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				System.Web.UI.WebControls.DataGridItem dgr=dgData.Items[i];
				System.Web.UI.WebControls.CheckBox cbk0 = (System.Web.UI.WebControls.CheckBox)dgr.FindControl("chkSel");  					
				if(cbk0.Checked==true)
				{
					chkid+=dgr.Cells[1].Text+",";
				}
			}
			if(chkid!="")  chkid=chkid.Substring(0,chkid.Length-1);
			return chkid;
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
			this.ddlCollege.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated +=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.pager.PageChanged +=new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Data rows have ItemIndex 0 or more, while the header, footer and pager rows have -1, so
		/// only data rows get the hover colours. Any row holding LinkButton1 asks for confirmation
		/// before it posts back.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0) 
			{
				//当鼠标停留时更改背景色!
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lkb=(LinkButton)e.Item.FindControl("LinkButton1");	
			if(lkb!=null)
			{
				lkb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");//删除时确认一下!
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid gives a 0-based page index, stored plus one to match the 1-based value the
			// pager uses.
			Session["dyfstgjcb_bs_page"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based and is stored as is.
			Session["dyfstgjcb_bs_page"]=e.NewPageIndex;
			BindData();
		}
		/// <summary>
		/// Removes any arrow from every header. Clicking the column already sorted adds " desc" and
		/// a down arrow; any other value starts an ascending sort with an up arrow. Clicking xm
		/// three times gives "xm", "xm desc", then "xm" again, because "xm desc" no longer equals
		/// "xm".
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			
			for(int i=0;i<this.dgData.Columns.Count;i++)
				this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			if(Tools.IsNull(Session["Sortdyfstgjcb_bs"],"").ToString()==e.SortExpression.ToString())
			{
				Session["Sortdyfstgjcb_bs"]=Session["Sortdyfstgjcb_bs"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression.ToString()==e.SortExpression.ToString())
					{	
						this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdyfstgjcb_bs"]=e.SortExpression.ToString();
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression.ToString()==e.SortExpression.ToString())
					{	
						this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		/// <summary>
		/// Reloading the majors leaves the grid as it was until the next search.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		/// <summary>
		/// Stores the print query and remark under the keys the print page reads, and fetches the
		/// intake year from zs_dwxx. Header mode opens the print window straight away. Otherwise at
		/// least one grid row must be ticked, or an alert is written and nothing opens.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			Session["sqldyfstgjcb_bs"]=BuildSQL(true);
			Session["dyfstgjcb_sm_bs"]=this.txtRemark.Text;
			if (this.chkSel.Checked)
			{
				Session["nd"]=new Component.Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString();
				// The startup script runs when the returned page loads, which opens the print page
				// in a new window.
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyfstgjcb_bs_print.aspx')</script>");
				return;
			}
			else
			{
				string ksbhlist="";
				ksbhlist=GetChkID();
				string[] chkarr=ksbhlist.Split(',');
				if(ksbhlist=="")
				{
					this.Response.Write("<SCRIPT>alert('请选择需要打印的学生!')</SCRIPT>");
					return ;
				}
				Session["nd"]=new Component.Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString();
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyfstgjcb_bs_print.aspx')</script>");
				return ;

			}
		}

	}
}
