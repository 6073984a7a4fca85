/*
 * Lists the admission rows of one college for the current intake and lets staff set lqbj to '1' on
 * them. Page_Load fills the college and exam-type lists once. BindData then builds a SQL query
 * from the college, the exam type and the radio choice and binds the result to dgData, and each
 * filter change, page change or sort runs it again. The page number and sort expression are kept
 * in Session under Page_nlqsh_bs and Sort_nlqsh_bs, so they survive postbacks. Image3 updates
 * every submitted row of the college, Image1 updates only the checked rows with the category
 * picked in each row, and lnkToExcel writes the same query out as a .dbf file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using SystemFramework;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class AdmissionReviewPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RadioButton UnadmittedRadio;
		protected System.Web.UI.WebControls.RadioButton AdmittedRadio;
		protected System.Web.UI.WebControls.Label lblcolor;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		/// <summary>
		/// Holds a 1-based page number in Session["Page_nlqsh_bs"]; BindData passes that number to
		/// dgData as a 0-based index.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists and grid are built only on the first request. On postbacks the event
			// handlers rebind when needed, so a new BindDrop never replaces what the user has
			// selected.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal: a'b becomes
		/// a''b, and null becomes the empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindDrop()
		{
			// A user tied to a college gets only the colleges whose yxsh matches the session value
			// as a LIKE pattern, with no blank entry, so the first match is preselected. Other
			// users get every college after a blank first entry (added below).
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.CollegeDropDown.DataSource = (new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh")).Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField = "yxmc";
				this.CollegeDropDown.DataValueField = "yxsh";
				this.CollegeDropDown.DataBind();
			}
			else
			{
				this.CollegeDropDown.DataSource = (new Comm().GetList("select * from zs_bs_yxsh order by yxsh")).Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField = "yxmc";
				this.CollegeDropDown.DataValueField = "yxsh";
				this.CollegeDropDown.DataBind();
			}
			this.ExamTypeDropDown.DataSource = new Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			this.ExamTypeDropDown.DataTextField ="dmmc";
			this.ExamTypeDropDown.DataValueField ="dm";
			this.ExamTypeDropDown.DataBind();
			// The blank entry means no exam-type filter, both in BindData and in the export.
			ExamTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
		private void BindData()
		{
			// lnkToExcel_Click runs this same query, so change both together or the export will no
			// longer match the grid.
			string strSql="select distinct a.ksbh,b.xm,a.yxsm,b.bkyxsm,b.bkzydm,c.zymc bkzymc,";
			strSql=strSql+"b.bklbm,d.bklb,a.lqlbm,e.bklb as lqlb,a.zydm as lqzydm,f.zymc as lqzymc,";
			strSql=strSql+"jxjlb=(select lbmc from zs_bs_jxjlb where lbdm=a.jxjlb),b.bkbdbh,";
			strSql=strSql+"b.bkbdxm as bkds,lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			// cscj adds up the cj values and counts negative ones as 0. For example, 80, -1 and 70
			// give 150, and a candidate with no rows gets NULL.
			strSql=strSql+"a.lqbj,cscj=(select sum(case when cj<0 then 0 else cj end) from zs_bs_cscj where ksbh=a.ksbh),";
			strSql=strSql+"g.fscj from zs_bs_lqb a left join zs_bbk b on a.ksbh=b.ksbh left join zs_bs_zydm c on b.bkzydm=c.zydm";
			strSql=strSql+" left join dm_bklbm_bs d on b.bklbm=d.bklbm left join dm_bklbm_bs e on e.bklbm=a.lqlbm left join zs_bs_zydm f";
			// With no college selected the value is empty, so only rows whose yxsm is empty will
			// match.
			strSql=strSql+" on a.zydm=f.zydm left join zs_bs_fscj g on a.ksbh=g.ksbh where 1=1 and a.yxsm='"+SqlText(this.CollegeDropDown.SelectedValue)+"'";
			// The current intake is the zs_bszsbmsz row with currentxq='1': b.rxjj must equal its
			// rxjj, and b.sqrq must fall between its wbksrq and wbjzrq.
			strSql=strSql+" and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			if(ExamTypeDropDown.SelectedValue!="")
				strSql=strSql+" and b.ksfsm='"+SqlText(this.ExamTypeDropDown.SelectedValue)+"'";
			// Unadmitted lists rows with lqbj='2' and the other radio lists lqbj='1'; both need
			// tjbj='1'.
			if(this.UnadmittedRadio.Checked)
				strSql=strSql+" and a.lqbj='2' and a.tjbj='1'";
			else
				strSql=strSql+" and a.lqbj='1' and a.tjbj='1'";
			strSql=strSql+" order by a.yxsm,b.bkbdbh,a.ksbh";
			DataSet ds=new Comm().GetList(strSql);
			// The grid and the pager both use 10 rows per page, so the grid page and the pager
			// labels stay in step.
			this.dgData.PageSize=10;
			pager.PageSize = 10;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// With no stored page the pager starts at 1. For example, 23 rows at 10 per page give
			// a PageCount of 3.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqsh_bs"], "1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>"
				+ " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>"
				+ " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>"
				+ " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			// An empty sort keeps the rows in the order given by the query's order by.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_nlqsh_bs"], "").ToString();  
			// The grid index is 0-based, so a stored page of 3 becomes index 2 and shows rows 21
			// to 30.
			this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqsh_bs"], "1").ToString()) - 1;
			this.dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If binding throws, for example because the stored page is past the pages left
				// after a filter change, the grid moves to its last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colour.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Page_nlqsh_bs"] = e.NewPageIndex + 1;
			BindData(); 
		}
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager gives a 1-based NewPageIndex, which is the form BindData reads from the
			// session.
			Session["Page_nlqsh_bs"] = e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are stripped from every header first, so only the clicked column ends
			// up with one.
			for (int i = 0; i<dgData.Columns.Count; i++)
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
			// Clicking the stored column appends ' desc'. The next click compares 'xm desc' with
			// 'xm', finds no match and stores 'xm' again, so three clicks on xm give xm, xm desc,
			// xm.
			if (Tools.IsNull(Session["Sort_nlqsh_bs"], "").ToString() == e.SortExpression)
			{
				Session["Sort_nlqsh_bs"] = Session["Sort_nlqsh_bs"] + " desc";
				for (int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sort_nlqsh_bs"] = e.SortExpression;
				for (int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			// BindData reads the sort from the session, so it must run after the session has been
			// updated.
			BindData();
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.ExamTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.UnadmittedRadio.CheckedChanged += new System.EventHandler(this.RdoN_CheckedChanged);
			this.AdmittedRadio.CheckedChanged += new System.EventHandler(this.rdoY_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Rbwsh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Rball_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.CollegeDropDown.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择院系");
				return;
			}
			// Counts the current-intake rows of the college that have tjbj='1'. A count of zero
			// means nothing was submitted, and no update runs.
			int tjrs=int.Parse( new Comm().ExecuteScalar("select count(ksbh) from zs_bs_lqb where yxsm='"+SqlText(this.CollegeDropDown.SelectedValue)+"' and tjbj='1' and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1'))").ToString());
			if(tjrs==0)
			{
				PageCtrl.ShowMessage(this,"该院系没有提交录取信息!");
				return;
			}
			// Two statements run in one batch. The first sets lqbj='1' on every current-intake row
			// of the college with tjbj='1'. The second marks the same candidates in zs_bbk,
			// limited to the current intake.
			new Comm().ExecuteSql("update zs_bs_lqb set lqbj='1' where yxsm='"+SqlText(this.CollegeDropDown.SelectedValue)+"' and tjbj='1' and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')) update zs_bbk set lqbj='1' where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and ksbh in(select ksbh from zs_bs_lqb where yxsm='"+SqlText(this.CollegeDropDown.SelectedValue)+"' and tjbj='1')");
			// The grid is rebound before the message, so it shows the new lqbj values.
			BindData();
			PageCtrl.ShowMessage(this,"审核完毕");
		}

		/// <summary>
		/// Joins the cell 1 text of each checked row with commas and drops the trailing comma:
		/// checking rows A and B gives "A,B", and checking none gives an empty string.
		/// </summary>
		private string GetChkID()
		{
			int k=0;
			string temp="";
			for(k=0;k<this.dgData.Items.Count;k++)
			{
				DataGridItem Item=this.dgData.Items[k];
				CheckBox Chk=(CheckBox)Item.FindControl("chkSel");
				if(Chk.Checked)
					temp=temp+Item.Cells[1].Text+",";
			}
			if(temp!="")
				temp=temp.Substring(0,temp.Length-1);
			return temp;
		}
		/// <summary>
		/// Builds the same comma-joined list as GetChkID, also from cell 1 of the checked rows.
		/// </summary>
		private string GetChkLqzt()
		{
			int k=0;
			string temp="";
			for(k=0;k<this.dgData.Items.Count;k++)
			{
				DataGridItem Item=this.dgData.Items[k];
				CheckBox Chk=(CheckBox)Item.FindControl("chkSel");
				if(Chk.Checked)
					temp=temp+Item.Cells[1].Text+",";
			}
			if(temp!="")
				temp=temp.Substring(0,temp.Length-1);
			return temp;
		}
		protected string GetSflq(string sflq)
		{
			string strTemp="";
			// A value of '2' gives the not-admitted label; any other value, including empty, gives
			// the admitted label.
			if(sflq=="2")
				strTemp="未录取";
			else
				strTemp="己录取";
			return strTemp;
		}
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string ksbh="";
			string lqresult="";
			ksbh=GetChkID();
			lqresult=GetChkLqzt();			
			string[] arrKsbh=ksbh.Split(',');
			string[] arrLqzt=lqresult.Split(',');
			// Splitting an empty string still yields one empty element, so this check is what
			// stops the loop from running with no selection.
			if(ksbh=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			// Each selected id is compared with every grid row. Each match runs one batch that
			// sets lqbj='1' and the lqlbm chosen in that row's drplqlb on zs_bs_lqb, and sets
			// lqbj='1' on zs_bbk.
			for(int m=0;m<arrKsbh.Length;m++)
			{
				foreach(DataGridItem Item in dgData.Items)
				{
					if(Item.Cells[1].Text==arrKsbh[m])
					{
						DropDownList drplqlb=(DropDownList)Item.FindControl("drplqlb");
						// Rows that lack a drplqlb control are skipped without an update.
						if(drplqlb!=null)
						new Comm().ExecuteSql("Update zs_bs_lqb set lqbj='1',lqlbm='"+SqlText(drplqlb.SelectedValue)+"' Where ksbh='"+SqlText(arrKsbh[m].ToString())+"' update zs_bbk set lqbj='1' where ksbh='"+SqlText(arrKsbh[m].ToString())+"'");
					}
				}
			}
			BindData();
			PageCtrl.ShowMessage(this,"审核完毕!");

		}

		private void rdoY_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void RdoN_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			try
			{
				// A row turns red when cell 3 differs from cell 4 or cell 7 differs from cell 8.
				// Items with too few cells, such as a pager row, throw here, and the empty catch
				// leaves them as they are.
				if(e.Item.Cells[3].Text!=e.Item.Cells[4].Text||e.Item.Cells[7].Text!=e.Item.Cells[8].Text)
				{e.Item.ForeColor = System.Drawing.Color.Red;}
			}
			catch{}
			DropDownList drplqlb=(DropDownList)e.Item.FindControl("drplqlb");
			if(drplqlb!=null)
			{
				// The category list is queried once for each bound row, and the value to select is
				// taken from the text of cell 13.
				drplqlb.DataSource=new Comm().GetList("select bklb,bklbm from dm_bklbm_bs");
				drplqlb.DataTextField ="bklb";
				drplqlb.DataValueField ="bklbm";
				drplqlb.DataBind();
				PageCtrl.SetDrpValue(drplqlb,e.Item.Cells[13].Text);
			}
		}

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Runs the same query as BindData, without paging or sorting, and DbFileMapDataSet
			// converts the result to nlqmd.dbf under ../dbf/.
			string dbname="nlqmd";
			string strSql="select distinct a.ksbh,b.xm,a.yxsm,b.bkyxsm,b.bkzydm,c.zymc bkzymc,";
			strSql=strSql+"b.bklbm,d.bklb,a.lqlbm,e.bklb as lqlb,a.zydm as lqzydm,f.zymc as lqzymc,";
			strSql=strSql+"jxjlb=(select lbmc from zs_bs_jxjlb where lbdm=a.jxjlb),b.bkbdbh,";
			strSql=strSql+"b.bkbdxm as bkds,lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			strSql=strSql+"a.lqbj,cscj=(select sum(case when cj<0 then 0 else cj end) from zs_bs_cscj where ksbh=a.ksbh),";
			strSql=strSql+"g.fscj from zs_bs_lqb a left join zs_bbk b on a.ksbh=b.ksbh left join zs_bs_zydm c on b.bkzydm=c.zydm";
			strSql=strSql+" left join dm_bklbm_bs d on b.bklbm=d.bklbm left join dm_bklbm_bs e on e.bklbm=a.lqlbm left join zs_bs_zydm f";
			strSql=strSql+" on a.zydm=f.zydm left join zs_bs_fscj g on a.ksbh=g.ksbh where 1=1 and a.yxsm='"+SqlText(this.CollegeDropDown.SelectedValue)+"'";
			strSql=strSql+" and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			if(ExamTypeDropDown.SelectedValue!="")
				strSql=strSql+" and b.ksfsm='"+SqlText(this.ExamTypeDropDown.SelectedValue)+"'";
			if(this.UnadmittedRadio.Checked)
				strSql=strSql+" and a.lqbj='2' and a.tjbj='1'";
			else
				strSql=strSql+" and a.lqbj='1' and a.tjbj='1'";
			strSql=strSql+" order by a.yxsm,b.bkbdbh,a.ksbh";
			DataSet ds=new Comm().GetList(strSql);
			DbFileMapDataSet dbtobj=new DbFileMapDataSet(Server.MapPath("../dbf/"),dbname,DbFileMapDataSet.TableType.Access);
			
			// On success a written script opens the file's URL in a new browser window; on failure
			// a message is shown.
			if(dbtobj.Convert(ds))
			{
				string url="";
				url="../dbf/"+dbname+".dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}
}
