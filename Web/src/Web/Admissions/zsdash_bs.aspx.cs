/*
 * Lists admitted candidates of the current enrolment term for a department and lets staff record,
 * per row, whether the political review form and the dossier came back, plus a review result, then
 * save or submit. Filter controls feed BindSql, whose query BindData loads and pages in memory,
 * with the 1-based page index and the sort expression kept in session keys "zsdash_bs" and
 * "zsdashsort_bs" so they survive postbacks. cmdAdd and btntj check every visible row first and
 * write nothing if any row fails. Submitting also sets czzt to '0', which Gnkfsz reads to lock
 * editing. cmdPint stores a display form of the query in session for the print page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	/// <summary>
	/// zsdash 的摘要说明。
	/// </summary>
	public class zsdash_bs : System.Web.UI.Page
	{
		/// <summary>
		/// Template columns hold drpzsjg, rdozsb, rdoda and the labels lblzsb, lblda, lblzsjg;
		/// Cells[1] carries the ksbh used as the key in every update, and Cells[4] is compared with
		/// "5" when checking dossiers.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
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
		/// AspNetPager works with 1-based page numbers, which is the form stored in
		/// Session["zsdash_bs"].
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.LinkButton btntj;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList drpsf;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		/// <summary>
		/// Search text matched either exactly against ksbh or as a substring of the candidate name.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtksbh;

		

		/// <summary>
		/// Binding runs only on the first request; postbacks keep the control state. BindDrop must
		/// run before BindData because BindSql reads the dropdown selections, and Gnkfsz must run
		/// after it because it disables controls inside the rendered rows.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Returning false from confirm cancels the postback, so the submit handler never
				// runs.
				btntj.Attributes.Add("onclick","return confirm('提交审核后，所有审核结果不可以修改确定提交吗?')");
				BindDrop();				
				BindData();
				Gnkfsz();
			}
		}

		//功能开放设置
		private void Gnkfsz()
		{
			// An empty department in session means the user is not tied to one department, and
			// then no open or lock settings are applied.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// lb and gndm are concatenated and compared with 'B1zsbdash', the same pair btntj
				// updates; only the first matching row is read.
				DataTable dtkfsz = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1zsbdash' and yxsh='"+SqlStr(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0];
				if(dtkfsz.Rows.Count>0)
				{
					//在使用中
					if(dtkfsz.Rows[0]["syzt"].ToString()=="0")
					{
						// The message and the history.back script are written, but the rest of the
						// page still renders.
						PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
						Response.Write("<script language=javascript>history.back();</script>");
					}
					//在操作中
					if(dtkfsz.Rows[0]["czzt"].ToString()=="0")
					{						
						//设置操作按钮不可用
                        cmdAdd.Enabled=false;
                        // The row dropdowns exist only after BindData, so every rebind recreates
                        // them enabled; this is why btntj calls Gnkfsz again after rebinding.
                        btntj.Enabled=false;						
						foreach (DataGridItem dgRow in dgData.Items)
						{
							DropDownList zsjg = (DropDownList)dgRow.FindControl("drpzsjg");						
							if(zsjg!=null)
								zsjg.Enabled=false;
						}						
					}
				}
			}
		}

		private void BindDrop()
		{
			BindYx();
			// BindZy lists majors of drpyx.SelectedValue, so the department list must be bound
			// first.
			BindZy();
			drpksfs.DataSource = new Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			drpksfs.DataTextField = "dmmc";
			drpksfs.DataValueField = "dm";
			drpksfs.DataBind();					
			// The empty value of the "全部" item makes BindSql skip the exam-mode filter.
			drpksfs.Items.Insert(0,new ListItem("全部",""));
		}

		//院系
		private void BindYx()
		{
			Comm comm = new Comm();
			// For a department-bound user the list holds only that department and gets no blank
			// item, so it is selected and the grid is always filtered to it.
			if(Session["Zsgl_LoginUserYx"].ToString()!="" )
			{					
				drpyx.DataSource = comm.GetList("select * from zs_bs_yxsh where yxsh like '"+ SqlStr(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";						
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = comm.GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";						
				drpyx.DataBind();	
			}
			// Only unrestricted users get the blank item, whose empty value skips the department
			// filter in BindSql.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//专业
		private void BindZy()
		{
			// With the blank department selected this query returns nothing and the list holds
			// only the placeholder.
			drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlStr(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField = "zymc";
			drpzy.DataValueField = "zydm";						
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// Category "3" hides column 15; the same value also exempts rows from the dossier
			// check in cmdAdd and btntj.
			if(drpsf.SelectedValue=="3")            
				dgData.Columns[15].Visible = false;
			else
                dgData.Columns[15].Visible = true;            
			DataSet ds = new Comm().GetList(BindSql(true));		
			dgData.PageSize = 15;
			pager.PageSize = 15;
			// The whole result set is loaded and the DataGrid pages it, so the row count of the
			// table is the total record count.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session holds a 1-based page, defaulting to 1. The grid index below subtracts 1,
			// e.g. a stored 3 shows pager page 3 and grid index 2.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["zsdash_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Sorting is done on the DataView before binding, e.g. "xm desc" after two clicks on
			// the same header.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["zsdashsort_bs"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["zsdash_bs"],"1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// When a new filter leaves fewer pages than the stored index, DataBind throws; the
			// retry binds the last page reported by PageCount instead.
			try
			{
				dgData.DataBind();
			}		
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}	

			//初始化
			for (int i=0; i<dgData.Items.Count; i++)   
			{
				RadioButtonList  rdozsb = (RadioButtonList)dgData.Items[i].FindControl("rdozsb");
				RadioButtonList  rdoda = (RadioButtonList)dgData.Items[i].FindControl("rdoda");
				Label  lblzsb = (Label)dgData.Items[i].FindControl("lblzsb");
				Label  lblda= (Label)dgData.Items[i].FindControl("lblda");
				if(rdozsb!=null && lblzsb!=null)
				{
					for(int j=0;j<rdozsb.Items.Count;j++)
						if(rdozsb.Items[j].Value==lblzsb.Text)
							rdozsb.Items[j].Selected=true;
				}
				if(rdoda!=null && lblda != null)
				{
					for(int j=0;j<rdoda.Items.Count;j++)
						if(rdoda.Items[j].Value==lblda.Text)
							rdoda.Items[j].Selected=true;
				}	
			}
			// The review-result dropdown is preselected the same way from lblzsjg.
			foreach (DataGridItem dgRow in dgData.Items)
			{
				DropDownList zsjg = (DropDownList)dgRow.FindControl("drpzsjg");
				Label  lblzsjg = (Label)dgRow.FindControl("lblzsjg");
				if(zsjg!=null)
				{
					for(int i=0;i<zsjg.Items.Count;i++)
						if(zsjg.Items[i].Value==lblzsjg.Text)
							zsjg.Items[i].Selected  = true;
				}
			}
		}

		//绑定SQL
		private string BindSql(bool bind)
		{
			string mysql="";
			if(bind)
			{
				mysql ="select xh=(select xh from zs_bs_xjybk where ksbh=a.ksbh),b.ksbh,";
				mysql +=" b.xm,b.kslym,a.dabj,a.zsbbj,xsmc=(select top 1  yxmc from zs_bs_yxsh where yxsh=a.yxsm),bkzy=(select  top 1  zymc from zs_bs_zydm where zydm=a.zydm),";
				mysql +="ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),b.xxgzdw,";
				// Yes/no display columns derived from kslym, lqlbm, dabj and zsbbj.
				mysql +=" case when (b.kslym='11'or b.kslym='13') then '是'else '否'end sfyjs,case when a.lqlbm='11' or a.lqlbm='24' then '是' else '否'end xddf,";
				mysql +="  case when a.dabj='1' then '是'else '否' end dadf,case when a.zsbbj='1' then '是'else'否' end zsbfhf,a.zsjg,a.yxsm,a.zydm,a.lqlbm  ";
				// The condition on b.rxjj in the WHERE clause drops rows that have no matching
				// zs_bbk record, despite the left join.
				mysql +=" from zs_bs_lqb a left join zs_bbk b on  a.ksbh=b.ksbh   where  a.ksbh  in (select ksbh from zs_bs_lqb where lqbj='1'and isnull(blbj,0)<>'1')";
				mysql +=" and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";

				if(drpyx.SelectedValue!="")
					mysql +=" and a.yxsm='" + SqlStr(drpyx.SelectedValue) +"'";
				if(drpzy.SelectedValue!="")
					mysql +=" and a.zydm='" + SqlStr(drpzy.SelectedValue) +"'";
				if(drpksfs.SelectedValue!="")
					mysql +=" and b.ksfsm='"+SqlStr(drpksfs.SelectedValue)+"'";

				// "0" means every category; "1" and "2" split lqlbm 11/24 by kslym, and "3"
				// selects lqlbm 12/23.
				if(drpsf.SelectedValue!="0")
				{
					if(drpsf.SelectedValue=="1")
						mysql +=" and b.kslym in ('11','13') and a.lqlbm in ('11','24')";
					if(drpsf.SelectedValue=="2")
						mysql +=" and b.kslym not in ('11','13') and a.lqlbm in ('11','24')";
					if(drpsf.SelectedValue=="3")	
                        mysql +=" and  a.lqlbm in ('12','23')";
				}
				if(txtksbh.Text.Trim()!="")
				{
					// Quotes are doubled once and the value feeds both tests, e.g. a single
					// character matches every name containing it.
					string ksbh = txtksbh.Text.Replace("'","''");
					mysql+=" and (a.ksbh='"+ksbh+"' or b.xm like'%"+ksbh+"%')";
				}
				// xh is only the default order; a sort stored in session overrides it on the
				// DataView.
				mysql +=" order by xh";
			}
			else
			{
				mysql="select xh=(select xh from zs_Bs_xjybk where ksbh=a.ksbh),a.ksbh,";
				mysql +=" b.xm,b.kslym,a.dabj,a.zsbbj,xsmc=(select top 1  yxmc from zs_bs_yxsh where yxsh=a.yxsm),";
				mysql +="bkzy=(select top 1 zymc from zs_bs_zydm where zydm=a.zydm),";
				mysql +="ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm), case when (b.kslym='11'or b.kslym='13') then ''else b.xxgzdw end xxgzdw ,";
				mysql +=" case when (b.kslym='11'or b.kslym='13') then '是'else '否'end sfyjs,case when a.lqlbm='11' or a.lqlbm='24' then '是' else '否'end xddf,";
			    mysql +="  case when a.dabj='1' then '是'else '否' end dadf,case when a.zsbbj='1' then '是'else'否' end zsbfhf,case a.zsjg  when '1' then '合格'when '2' then '不合格' else ''end zsjg ,a.yxsm,a.zydm,a.lqlbm ";
				mysql +=" from zs_bs_lqb a left join zs_bbk b on a.ksbh=b.ksbh where a.ksbh  in (select ksbh from zs_bs_lqb where lqbj='1' and isnull(blbj,0)<>'1')  ";
				mysql +=" and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
				
				if(drpyx.SelectedValue!="")
					mysql +=" and a.yxsm='" + SqlStr(drpyx.SelectedValue) +"'";
				if(drpzy.SelectedValue!="")
					mysql +=" and a.zydm='" + SqlStr(drpzy.SelectedValue) +"'";
				if(drpksfs.SelectedValue!="")
					mysql +=" and b.ksfsm='"+SqlStr(drpksfs.SelectedValue)+"'";
				if(drpsf.SelectedValue!="0")
				{
					if(drpsf.SelectedValue=="1")
						mysql +=" and b.kslym in ('11','13') and a.lqlbm in ('11','24')";
					if(drpsf.SelectedValue=="2")
						mysql +=" and b.kslym not in ('11','13') and a.lqlbm in ('11','24')";
					if(drpsf.SelectedValue=="3")	
						mysql +=" and  a.lqlbm in ('12','23')";
				}

				if(txtksbh.Text.Trim()!="")
				{
					string ksbh = txtksbh.Text.Replace("'","''");
					mysql+=" and (a.ksbh='"+ksbh+"' or b.xm like'%"+ksbh+"%')";
				}				
			}
			return(mysql);
		}

		/// <summary>
		/// Doubling single quotes keeps the value inside the quoted SQL literal; null becomes an
		/// empty string.
		/// </summary>
		private static string SqlStr(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

		}



		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based index, stored plus one to keep the session value
			// 1-based like the pager's.
			Session["zsdash_bs"]=e.NewPageIndex+1;
			BindData();
		}
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side reload discards the postback state and rebinds from scratch, while the
			// session page and sort stay in place.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();			
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}


		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// AspNetPager already gives a 1-based index, so it is stored unchanged.
			Session["zsdash_bs"] = e.NewPageIndex;
			BindData();
		}


		/// <summary>
		/// All arrows are stripped first so only the clicked column shows one. Clicking xm stores
		/// "xm" with an up arrow; clicking again stores "xm desc" with a down arrow; a third click
		/// no longer matches "xm desc" and goes back to "xm".
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			//判断是否是自身的排序

			if(Tools.IsNull(Session["zsdashsort_bs"],"").ToString()==e.SortExpression)
			{
				Session["zsdashsort_bs"]=Session["zsdashsort_bs"]+" desc";

				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["zsdashsort_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
				{
					dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
					break;
				}

			}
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.drpsf.SelectedIndexChanged += new System.EventHandler(this.drpsf_SelectedIndexChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.btntj.Click += new System.EventHandler(this.btntj_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Saves return flags and review results for the rows on the current page. A result of "1"
		/// needs the review form returned ("1"), and also the dossier returned unless the category
		/// is "3" or cell 4 is "5".
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            //先判断无误后，才保存审核结果 ,必须政审表和档案返回后，才进行政审
            string sg="";
            foreach (DataGridItem dgRow in dgData.Items)
            {
                DropDownList zsjg = (DropDownList)dgRow.FindControl("drpzsjg"); 
                RadioButtonList  zsb = (RadioButtonList)dgRow.FindControl("rdozsb"); 
                RadioButtonList  da = (RadioButtonList)dgRow.FindControl("rdoda");
                if(zsjg!=null && zsb!=null && da!=null)
                {
                    if (zsb.SelectedValue!="1" && zsjg.SelectedValue=="1")
                        sg+=dgRow.Cells[1].Text+";政审表未返回,审核不成功!\\r";
                    if(drpsf.SelectedValue!="3" && dgRow.Cells[4].Text != "5" &&da.SelectedValue!="1" && zsjg.SelectedValue=="1")
                        sg+=dgRow.Cells[1].Text+"档案未返回,审核不成功!\\r";  
                }
            }
            if(sg.ToString()!="")
            {
                PageCtrl.ShowMessage(this, sg);
                // Rebinding on failure reloads stored values, so the unsaved selections on the
                // page are replaced.
                BindData();	
                return;
            }

            //保存政审表和档案返回情况
            for (int i=0; i<dgData.Items.Count; i++)   
            {
                RadioButtonList  rdozsb = (RadioButtonList)dgData.Items[i].FindControl("rdozsb");
                RadioButtonList  rdoda = (RadioButtonList)dgData.Items[i].FindControl("rdoda");
                if(rdozsb!=null && rdoda!=null)
                {
                    // Both flags are written in a single update keyed by the ksbh text in
                    // Cells[1].
                    string sql=" update  zs_bs_lqb set zsbbj='"+SqlStr(rdozsb.SelectedValue)+"', dabj='"+SqlStr(rdoda.SelectedValue)+"' where ksbh='"+SqlStr(dgData.Items[i].Cells[1].Text)+"'";
                    new Comm().ExecuteSql(sql);
                }
            }
            //保存审核结果
            foreach (DataGridItem dgRow in dgData.Items)
            {
                DropDownList zsjg = (DropDownList)dgRow.FindControl("drpzsjg");
                if(zsjg!=null)
                {					
                    // The review result is written in a second pass, one update per row.
                    string sql=" update  zs_bs_lqb set ";
                    //保存政审结果
                    sql+=" zsjg='"+SqlStr(zsjg.SelectedValue)+"'";


                    sql+=" where ksbh='"+SqlStr(dgRow.Cells[1].Text)+"' ";
                    new Comm().ExecuteSql(sql);
                }
            }

            PageCtrl.ShowMessage(this, "保存成功!");
            BindData();			
        }

		/// <summary>
		/// Runs the same per-row check as cmdAdd, then writes only the review results, not the
		/// return flags, and locks further editing.
		/// </summary>
		private void btntj_Click(object sender, System.EventArgs e)
		{
            string sg="";
            foreach (DataGridItem dgRow in dgData.Items)
            {
                DropDownList zsjg = (DropDownList)dgRow.FindControl("drpzsjg"); 
                RadioButtonList  zsb = (RadioButtonList)dgRow.FindControl("rdozsb"); 
                RadioButtonList  da = (RadioButtonList)dgRow.FindControl("rdoda");
                if(zsjg!=null && zsb!=null && da!=null)
                {
                    if (zsb.SelectedValue!="1" && zsjg.SelectedValue=="1")
                        sg+=dgRow.Cells[1].Text+";政审表未返回,审核不成功!\\r";
                    if(drpsf.SelectedValue!="3" && dgRow.Cells[4].Text != "5" &&da.SelectedValue!="1" && zsjg.SelectedValue=="1")
                        sg+=dgRow.Cells[1].Text+"档案未返回,审核不成功!\\r";  
                }
            }
            if(sg!="")
            {
                PageCtrl.ShowMessage(this, sg);
                BindData();
                return;
            }

            foreach (DataGridItem dgRow in dgData.Items)
            {
				DropDownList zsjg = (DropDownList)dgRow.FindControl("drpzsjg");

				if(zsjg!=null)
				{
					Comm comm = new Comm();
					comm.ExecuteSql(" update zs_bs_lqb set zsjg='"+SqlStr(zsjg.SelectedValue)+"' where ksbh='"+SqlStr(dgRow.Cells[1].Text)+"' ");
				}
            }
			//设置表操作状态为禁写
			string update_sql="update zs_ss_zykfsz set czzt='0' where yxsh='"+SqlStr(drpyx.SelectedValue)+"' and lb='B1' and gndm='zsbdash'";			 
			// The lock is keyed by drpyx's department; for a department-bound user that list holds
			// only the session department, which is the one Gnkfsz reads.
			new Comm().ExecuteSql(update_sql);

			PageCtrl.ShowMessage(this,"提交成功！");
            BindData();
			//设置操作按钮不可用
			Gnkfsz();
		}

		private void drpsf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

        private void cmdPint_Click(object sender, EventArgs e)
        {
            // The print page receives the display form of the query, the category and the zsnd
            // value from zs_dwxx through session rather than through the URL.
            Session["sql"] = BindSql(false);
            Session["lx"] = drpsf.SelectedValue;
            Session["nd"] = new Comm().ExecuteScalar("select zsnd from zs_dwxx");

            string str_script = "<script language=javascript>window.open('zsdashprint_bs.aspx')</script>";
            if (Session["sql"] != null)
                this.Page.RegisterStartupScript("1", str_script);
        }


	}
}
