/*
 * Lists applicants from zs_tmsxxb for a chosen year, department and specialty, lets staff set each
 * row's admission outcome, and opens print and export views of the same data. Every filter change,
 * page change, sort or save ends in BindData, which rebuilds one SQL string from the controls,
 * reruns it and rebinds the grid. Paging and sort state live in the session keys Pagsqxxyxnlq_ss
 * and Sortsqxxyxnlq_ss, so they survive each rebuild. Row editing goes through
 * dgData_ItemDataBound, which fills each row's dropdowns, and dgData_UpdateCommand, which writes
 * sqshzt, lqbj and related columns back. The radio buttons rdowcl, rdonlq and rdoblq choose which
 * status subset the grid shows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using Admissions5.SystemFramework;
using Admissions5.Component;
using SystemFramework;
using Wuqi.Webdiyer;
using Infragistics.WebUI.WebDataInput;

namespace Web.Tmsgl
{
	public class AdmittedCandidatesPage : System.Web.UI.Page
	{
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
		/// BindData sizes and labels pager, not pager1, and pager is the only one with a
		/// PageChanged handler attached.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.CheckBox chksftms;

		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.RadioButton rdowcl;
		protected System.Web.UI.WebControls.RadioButton rdoblq;
		protected System.Web.UI.WebControls.RadioButton rdonlq;
		protected System.Web.UI.WebControls.LinkButton cmdPint1;
        protected System.Web.UI.WebControls.DataGrid dgExcel;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        /// <summary>
        /// BindData, BuildSQLExcel and lnkToExcel_Click test for the values "0", "1" and "2". These
        /// pick which of grid columns 7 to 10 show and whether byyx must or must not be among
        /// zs_dwxx.dwdm; "2" applies no byyx filter.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpksly;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;

		/// <summary>
		/// Setup runs only on the first request; on postbacks each event handler calls BindData
		/// itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				//判断复试结果是否已经生成
				if(this.Session["Zsgl_LoginUserYx"].ToString() != "")
				{
					// The check runs only when the session carries a non-empty Zsgl_LoginUserYx.
					// It counts rows with abs(sqshzt) of at least 2 and msbj '1' whose sqbh has no
					// zs_ss_tmscj row with tjbj 1; any count other than "0" triggers the alert.
					if(Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_tmsxxb where abs(isnull(sqshzt,0))>=2 "
						+" and isnull(msbj,'0')='1' and sqbh "
						+" not  in (select sqbh from  zs_ss_tmscj where isnull(tjbj,0)=1 ) "),"0").ToString() != "0")
					{
						// These scripts run only once the response reaches the browser; the server
						// still binds the lists and grid below.
						Response.Write("<script>alert('复试成绩没有提交，无法确定拟录取！')</script>");
						Response.Write("<script language=javascript>history.back();</script>");
					}
				}
				
				// BindDrop must come before BindData, because BindData reads the drpyx and drpzy
				// selections.
				BindDrop();
				BindData();
			}
		}


		#region 绑定下拉列表
		private void BindDrop()
		{
			// Order matters: BindYx filters by drpnd's selected year, and BindZy filters by both
			// drpnd and drpyx, so each list must be bound before the next one reads it.
			BindNd();
			BindYx();
			BindZy();
		}

		private void BindNd()
		{
			// Years come from both zs_sbm.nd and zs_dwxx.zsnd. UNION drops duplicates, and the
			// descending sort makes the first, highest-sorting year the default selection.
			drpnd.DataSource =new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField = "nd";
			drpnd.DataValueField = "nd";
			drpnd.DataBind();
		}
		
		private void BindYx()
		{
			// With a session department value, the list is filtered by LIKE on that value and gets
			// no blank entry, so its first match is selected automatically. Without one, every
			// department for the year is listed behind a blank "--请选择--" item, which BindData
			// treats as no department filter.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.drpyx.DataSource =new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"
					+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"
					+this.drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.drpyx.DataTextField = "yxmc";
				this.drpyx.DataValueField = "yxsh";
				this.drpyx.DataBind();
			}
			else
			{
				this.drpyx.DataSource =new Comm().GetList("select * from zs_ss_yxsh where nd='"
					+this.drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.drpyx.DataTextField = "yxmc";
				this.drpyx.DataValueField = "yxsh";
				this.drpyx.DataBind();
			}

			if(Session["Zsgl_LoginUserYx"].ToString() == "")
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// Specialties are limited to the selected year and department. While drpyx holds its
			// blank item, the yxsh='' condition matches only rows with an empty yxsh.
			this.drpzy.DataSource =new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+this.drpnd.SelectedValue.Replace("'","''")
				+"' and yxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			this.drpzy.DataTextField = "zymc";
			this.drpzy.DataValueField = "zydm";
			this.drpzy.DataBind();
			// BindData, BuildSQLExcel and lnkToExcel_Click all read this blank first item as "no
			// specialty filter".
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定列表信息
		private void BindData()
		{
            //判定应届生和历届生表头的显示
            if (this.drpksly.SelectedValue == "1")
            {
                // For drpksly "1", only column 10 of columns 7 to 10 shows; for "0", columns 7 and
                // 9 show. For "2" neither branch runs, so the columns keep their visibility from
                // the previous bind.
                this.dgData.Columns[7].Visible = false;
                this.dgData.Columns[8].Visible = false;
                this.dgData.Columns[9].Visible = false;
                this.dgData.Columns[10].Visible = true;
            }
            if (this.drpksly.SelectedValue == "0")
            {
                this.dgData.Columns[7].Visible = true;
                this.dgData.Columns[8].Visible = false;
                this.dgData.Columns[9].Visible = true;
                this.dgData.Columns[10].Visible = false;
            }
			// The sqbh column is an HTML link to djxxView.aspx built inside SQL with doubled
			// quotes, and sqbh1 repeats the raw value. When tjbj is 1, sqyx and sqzy come from
			// tjyx and tjzy instead of sqyxsh and sqzydm. Every name lookup uses zs_dwxx.zsnd as
			// the year. The status CASE maps sqshzt values -5 to 5 to text and gives NULL for any
			// other value.
			string strSql = "select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+zs_tmsxxb.sqbh+'&Action=view'','''','''') >'";
            strSql += "+zs_tmsxxb.sqbh+'</a>'  sqbh,zs_tmsxxb.sqbh as sqbh1,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),"
			+"byzy,case when isnull(zs_tmsxxb.tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else"
			+" (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx,"
			+" case when isnull(zs_tmsxxb.tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)"
			+" else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx) end sqzy,"
			+"lqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm and yxsh=zs_tmsxxb.lqyxsh),"
			+"dsxm=(select dsxm from zs_dsxx where dsbh=zs_tmsxxb.dsbh and yxsh=zs_tmsxxb.lqyxsh and zydm=zs_tmsxxb.lqzydm),"
			+"nlqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),"
			+"mszy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.mszy),Convert(int,isnull(sqshzt,'0')) as sqshzt,"
			+"case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料'  when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then  '申请信息招办审核不合格谢谢申请'"
			+" when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'"
			+" when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'"
			+" when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办' "
			+" when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status"
			+",lqzydm,dsbh,lqbj,b.jccscj,b.bkzhcj,b.fscj,b.zcj "
			+" from zs_tmsxxb "
			+" left join zs_ss_tmscj b on zs_tmsxxb.sqbh=b.sqbh where 1=1 ";

			if(this.drpyx.SelectedValue != "")
			{
				// A department matches on sqyxsh when tjbj is 0 or null, or on tjyx when tjbj is
				// 1. So a row with tjbj 1 is listed under tjyx, not its original sqyxsh.
				strSql = strSql + " and ((sqyxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"' and isnull(zs_tmsxxb.tjbj,'0')='0') or (tjyx='"+this.drpyx.SelectedValue.Replace("'","''")+"' and isnull(zs_tmsxxb.tjbj,'0')='1'))";
			}

			if(this.rdowcl.Checked)
			{
				// rdowcl keeps rows with sqshzt 3, msbj 1 and lqbj 0 or null; here the specialty
				// filter applies to mszy.
				strSql = strSql + " and isnull(sqshzt,'0')='3' and isnull(msbj,'0')='1' and isnull(lqbj,'0')='0'";
				if(this.drpzy.SelectedValue != "")
				{
					strSql = strSql + " and mszy='"+this.drpzy.SelectedValue.Replace("'","''")+"'";
				}
			}

			if(this.rdonlq.Checked)
			{
				// rdonlq keeps rows with lqbj 1 and abs(sqshzt) 4, so sqshzt 4 or -4. Here the
				// specialty filter applies to lqzydm, the column dgData_UpdateCommand writes.
				strSql = strSql + " and isnull(lqbj,'0')='1' and isnull(abs(sqshzt),'0')='4'";
				if(this.drpzy.SelectedValue != "")
				{
					strSql = strSql + " and lqzydm='"+this.drpzy.SelectedValue.Replace("'","''")+"'";
				}
			}

			if(this.rdoblq.Checked)
			{
				// rdoblq keeps rows with sqshzt exactly -4 and lqbj 0 or null, which is what the
				// non-admit branch of dgData_UpdateCommand writes.
				strSql = strSql + " and isnull(lqbj,'0')='0' and Convert(int,isnull(sqshzt,'0'))=-4";
				if(this.drpzy.SelectedValue != "")
				{
					strSql = strSql + " and mszy='"+this.drpzy.SelectedValue.Replace("'","''")+"'";
				}
			}

            // "1" keeps rows whose byyx is one of zs_dwxx.dwdm. "0", or any value other than "1"
            // and "2", keeps the rest, and "2" keeps both.
            if (this.drpksly.SelectedValue != "2")
            {
                if (this.drpksly.SelectedValue == "1")
                {
                    strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
                }
                else
                {
                    strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";
                }
            }

			if(this.txtksbh.Text.Trim() != "")
			{
				// The search text matches as a substring of either sqbh or xm; for example, "15"
				// matches any sqbh or name containing "15".
				strSql = strSql + " and (sqbh like '%"+this.txtksbh.Text.Replace("'","''")+"%' or xm like '%"+this.txtksbh.Text.Replace("'","''")+"%')";
			}

			// ORDER BY is appended only after every WHERE condition; with none of the three radios
			// checked, rows come back in no set order.
			if(this.rdowcl.Checked)
			{
				strSql = strSql + " order by sqyxsh,b.zcj";
			}

			if(this.rdonlq.Checked)
			{
				strSql = strSql + " order by lqyxsh,b.zcj";
			}
			if(this.rdoblq.Checked)
			{
				strSql = strSql + " order by sqyxsh,b.zcj";
			}

			DataSet ds = new Comm().GetList(strSql);
			// The unpaged result and a title string are kept in session under these keys; nothing
			// in this class reads them back.
			Session["tmsnlqgl_DataSet"] = ds;
			if(this.drpyx.SelectedValue != "")
			{
				Session["tmsnlqgl_yx"] = this.drpyx.SelectedItem.Text+"拟录取考生一览表";
			}
			else
			{
				Session["tmsnlqgl_yx"] = "示例学院拟录取考生一览表";
			}
			dgData.PageSize = 15;
			pager.PageSize = 15;
			// RecordCount is the full row count, since the grid pages over the whole DataSet
			// rather than the query paging.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Pagsqxxyxnlq_ss holds a 1-based page number, and "1" is passed to Tools.IsNull as
			// the fallback when the key is unset.
			pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Pagsqxxyxnlq_ss"],"1").ToString());

			//设置导航条的文字
			pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// PageCount is read after RecordCount and PageSize are set; for example, 40 rows at 15
			// per page give 3 pages.
			pager.CustomInfoText =pager.CustomInfoText +" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText =pager.CustomInfoText +" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText =pager.CustomInfoText +" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// The saved sort expression, such as "xm" or "xm desc", is applied to the whole view
			// before the grid pages it, so sorting spans all pages.
			ds.Tables[0].DefaultView.Sort = (Tools.IsNull(Session["Sortsqxxyxnlq_ss"],"")).ToString();
			// The DataGrid index is 0-based, so session page 3 becomes grid index 2.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagsqxxyxnlq_ss"],"1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, DataBind throws and the grid drops to its
				// last page. For example, page 5 after a filter leaves 20 rows (2 pages) becomes
				// index 1. The session value itself is not changed.
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
			if(this.rdonlq.Checked)
			{		
				// cmdPint is hidden in every mode; cmdPint1, which prints the checked rows, shows
				// only in the rdonlq list.
				this.cmdPint.Visible = false;
				this.cmdPint1.Visible = true;
			}
			else
			{
				this.cmdPint.Visible = false;
				this.cmdPint1.Visible = false;
			}
			
			//控制拟录取不显示学校
			if(this.rdonlq.Checked)
			{
				// Column 6 is hidden only in the rdonlq list.
				this.dgData.Columns[6].Visible = false;
			}
			else
			{
				this.dgData.Columns[6].Visible = true;
			}
			if(this.rdowcl.Checked)
			{
				// The export link shows only in the rdowcl list, though lnkToExcel_Click itself
				// handles all three modes.
				this.lnkToExcel.Visible = true;
			}
			else
			{
				this.lnkToExcel.Visible = false;
			}

            //生成导出EXCEL的数据集
            this.dgExcel.DataSource = new Comm().GetList(BuildSQLExcel());
            // dgExcel is rebound on every BindData, so it follows the current filters but not the
            // grid's page or sort.
            this.dgExcel.DataBind();
		}

        /// <summary>
        /// Builds a reduced query for dgExcel: sqbh, xm, byyx, byzy, department name and interview
        /// specialty name. Only the rdowcl status filter is applied, so in rdonlq or rdoblq mode
        /// just the department, drpksly and search filters apply and there is no ORDER BY. In
        /// rdowcl mode, rows sort by sqyxsh, then mszy, then sqbh.
        /// </summary>
        public string BuildSQLExcel()
        {
            string strSql = "select sqbh,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx)," + "byzy,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else" + " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx," + "mszy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.mszy)";
            strSql = strSql + " from zs_tmsxxb where 1=1";

            if (this.drpyx.SelectedValue != "")
            {
                // Uses the same department rule as BindData: sqyxsh when tjbj is 0 or null, tjyx
                // when tjbj is 1.
                strSql = strSql + " and ((sqyxsh='" + this.drpyx.SelectedValue.Replace("'", "''") + "' and isnull(tjbj,'0')='0') or (tjyx='" + this.drpyx.SelectedValue.Replace("'", "''") + "' and isnull(tjbj,'0')='1'))";
            }

            if (this.rdowcl.Checked)
            {
                strSql = strSql + " and isnull(sqshzt,'0')='3' and isnull(msbj,'0')='1' and isnull(lqbj,'0')='0'";
                if (this.drpzy.SelectedValue != "")
                {
                    strSql = strSql + " and mszy='" + this.drpzy.SelectedValue.Replace("'", "''") + "'";
                }
            }
            
            if (this.drpksly.SelectedValue != "2")
            {
                if (this.drpksly.SelectedValue == "1")
                {
                    strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
                }
                else
                {
                    strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";
                }
            }

            if (this.txtksbh.Text.Trim() != "")
            {
                strSql = strSql + " and (sqbh like '%" + this.txtksbh.Text.Replace("'", "''") + "%' or xm like '%" + this.txtksbh.Text.Replace("'", "''") + "%')";
            }

            if (this.rdowcl.Checked)
            {
                strSql = strSql + " order by sqyxsh,mszy,sqbh";
            }

            return strSql;
        }
		#endregion

		/// <summary>
		/// AspNetPager page indexes are 1-based, so e.NewPageIndex is stored as is.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			Session["Pagsqxxyxnlq_ss"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are 0-based, so one is added to keep the session value 1-based
			// like the pager's.
			Session["Pagsqxxyxnlq_ss"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images from any earlier sort are first stripped from every header, so at most
			// one column shows an arrow.
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
				this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}

			// Clicking the same column toggles the direction. With "xm" stored, a click on xm
			// stores "xm desc" and shows the down arrow. The next click finds "xm desc", which
			// differs from "xm", so it goes back to "xm" with the up arrow.
			if(Tools.IsNull(Session["Sortsqxxyxnlq_ss"],"").ToString() == e.SortExpression)
			{
				Session["Sortsqxxyxnlq_ss"]=Session["Sortsqxxyxnlq_ss"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression == e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortsqxxyxnlq_ss"] = e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression == e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}

			}
			// The session page number is kept, so the re-sorted list opens on the same page.
			BindData();			
		}


		#region 职业、学校、是否参加面试、类型改变
		/// <summary>
		/// Specialties are reloaded for the new department before BindData reads drpzy.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Attached to rdowcl in InitializeComponent; like the rdonlq and rdoblq handlers, it only
		/// rebinds the list for the new mode.
		/// </summary>
		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		/// <summary>
		/// Runs for every grid item, including header and footer. There the row controls are
		/// absent, FindControl returns null, and the dropdown loads are skipped.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList drplqzy=null;
			DropDownList drpds=null;
			DropDownList drplqfs=null;

			drplqzy=(DropDownList)(e.Item.FindControl("drplqzy"));
			drpds=(DropDownList)(e.Item.FindControl("drpds"));
			drplqfs=(DropDownList)(e.Item.FindControl("drplqfs"));

			Label lblsqshzt = (Label)(e.Item.FindControl("lblsqshzt"));
			LinkButton btnSave=(LinkButton)e.Item.FindControl("btnSave");
			
			string strSql="";
			if(drplqzy!=null)
			{
				// Each option reads "zydm zymc" for the zs_dwxx.zsnd year, limited to the selected
				// department when one is chosen, with a blank "请选择" entry first.
				strSql="select zydm+' '+zymc zymc,zydm from zs_ss_zydm where 1=1";
				if(this.drpyx.SelectedValue!="")
				{
					strSql=strSql+" and yxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"'";
				}
				strSql=strSql+" and nd=(select zsnd from zs_dwxx) order by zydm";
				drplqzy.DataSource=new Comm().GetList(strSql).Tables[0].DefaultView;
				drplqzy.DataTextField = "zymc";
				drplqzy.DataValueField = "zydm";
				drplqzy.DataBind();
				drplqzy.Items.Insert(0,new ListItem("请选择",""));
			}
			
			if(drpds!=null)
			{
				// Option text is yxsh followed by dsxm and the value is dsbh, for the selected
				// department only.
				string sql="select distinct yxsh+dsxm dsxm,dsbh from zs_dsxx where yxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"' order by dsxm";
				drpds.DataSource=new Comm().GetList(sql);
				drpds.DataTextField="dsxm";
				drpds.DataValueField="dsbh";
				drpds.DataBind();
				drpds.Items.Insert(0,new ListItem("请选择",""));
			}

			Label lab=(Label)e.Item.FindControl("lbllqzy");
			Label lblds=(Label)e.Item.FindControl("lblds");
			Label lbllqbj=(Label)e.Item.FindControl("lbllqbj");
			// Any exception in this block is swallowed, including those from the null controls on
			// header and footer items, and the row keeps whatever state it had reached.
			try
			{
				// Preselects the stored specialty and teacher from the row's labels through
				// PageCtrl.SetDrpValue.
				PageCtrl.SetDrpValue(drplqzy,lab.Text.Trim());
				PageCtrl.SetDrpValue(drpds,lblds.Text.Trim());

				//判断是否录取状态
				if(lbllqbj.Text.Trim() == "1")
				{
					// If lbllqbj is "1", the option at index 1 is selected. Otherwise, sqshzt -4
					// selects index 2, and any other row keeps the default selection.
					drplqfs.Items[1].Selected=true;
				}
				else
				{
					if(lblsqshzt.Text.Trim()=="-4")
						drplqfs.Items[2].Selected=true;
				}
				
				// Only drplqfs value "1" unlocks the specialty and teacher lists, matching
				// drplqfs_SelectedIndexChanged and the save rule in dgData_UpdateCommand.
				if(drplqfs.SelectedValue=="1")
				{
					drplqzy.Enabled=true;
					drpds.Enabled=true;
				}
				else
				{
					drplqzy.Enabled=false;
					drpds.Enabled=false;
				}

				//若为拟录取状态不可操作
				string str = new Comm().ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='"+e.Item.Cells[1].Text.Replace("'","''")+"'").ToString();
				// Cells[1] text is used as the zs_tmsxxb id, and the status is read fresh from the
				// database rather than from the bound row. An abs(sqshzt) of 5 locks all three
				// lists and hides the save button.
				if(str=="5")
				{
					drplqfs.Enabled=false;
					drplqzy.Enabled=false;
					drpds.Enabled=false;
					btnSave.Visible = false;
				}
			}
			catch
			{}
		}

		#region 学校DataGrid录取方式改变事件
		/// <summary>
		/// Walks from the dropdown to its cell, then to its DataGridItem, to find the sibling
		/// lists. Every change clears both lists' selection, so an earlier specialty or teacher
		/// choice is never kept; only value "1" leaves them enabled.
		/// </summary>
		protected void drplqfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DropDownList drplqfs=(DropDownList)sender;
			TableCell cell=(TableCell)drplqfs.Parent;
			DataGridItem row=(DataGridItem) cell.Parent;
			DropDownList drplqzy=(DropDownList)row.FindControl("drplqzy");
			DropDownList drpds=(DropDownList)row.FindControl("drpds");

			if(drplqfs.SelectedValue != "")
			{
				if(drplqfs.SelectedValue=="1")
				{
					drplqzy.SelectedIndex=-1;
					drpds.SelectedIndex=-1;
					drplqzy.Enabled=true;
					drpds.Enabled=true;
				}
				else
				{
					drplqzy.SelectedIndex=-1;
					drpds.SelectedIndex=-1;
					drplqzy.Enabled=false;
					drpds.Enabled=false;
				}
			}
			else
			{
				drplqzy.SelectedIndex=-1;
				drpds.SelectedIndex=-1;
				drplqzy.Enabled=false;
				drpds.Enabled=false;
			}
		}
		#endregion

		#region DataGrid列表更新数据
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DropDownList drplqfs=(DropDownList)e.Item.FindControl("drplqfs");
			DropDownList drplqzy=(DropDownList)e.Item.FindControl("drplqzy");
			DropDownList drpds=(DropDownList)e.Item.FindControl("drpds");

			if(drplqfs!=null)
			{
				string strsqzydm="";
				// abs(sqshzt) is rechecked at save time, so a row that reached 5 after the page
				// was rendered still cannot be changed.
				strsqzydm = new Comm().ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='"+e.Item.Cells[1].Text.Replace("'","''")+"'").ToString();
				if(strsqzydm=="5")//已录取
					PageCtrl.ShowMessage(this,"招办审核拟录取中不可以操作！");
				else
				{
					// Validation order: an outcome must be chosen. Outcome "1" also needs a
					// department in drpyx and a specialty in drplqzy; the teacher may stay blank
					// and is then saved as an empty dsbh.
					if(drplqfs.SelectedValue=="")
					{
						PageCtrl.ShowMessage(this,"请选择录取状态!");
						return;
					}
					if(drplqfs.SelectedValue=="1" && this.drpyx.SelectedValue=="")
					{
						PageCtrl.ShowMessage(this,"请选择院系!");
						return;
					}
					if(drplqfs.SelectedValue=="1")
						if(drplqzy.SelectedValue=="")
						{
							PageCtrl.ShowMessage(this,"请选择录取专业!");
							return;
						}

					if(drplqfs.SelectedValue=="1")
					{
						// Admitting sets lqbj '1' and sqshzt '4', so the row leaves the rdowcl
						// list, which needs sqshzt 3, and appears under rdonlq. lqyxsh comes from
						// the page-level drpyx, not from the row.
						new Comm().ExecuteSql("update zs_tmsxxb set lqbj='1',sqshzt='4',lqyxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"',"
							+"lqzydm='"+drplqzy.SelectedValue.Replace("'","''")+"',dsbh='"+drpds.SelectedValue.Replace("'","''")+"' where id='"+e.Item.Cells[1].Text.Replace("'","''")+"'");
					}
					else
					{
						// Any other outcome first deletes the applicant's zs_tmsmstz rows by sqbh.
						// It then sets sqshzt '-4' and clears lqbj, msbj and the admission
						// columns. The row then matches rdoblq, and with msbj null it drops out of
						// the Page_Load count.
						new Comm().ExecuteSql("Delete zs_tmsmstz where sqbh=(select sqbh from zs_tmsxxb where id='"+e.Item.Cells[1].Text.Replace("'","''")+"')");
						new Comm().ExecuteSql("update zs_tmsxxb set lqbj=null,sqshzt='-4',msbj=null,lqyxsh=null,"
							+"lqzydm=null,dsbh=null where id='"+e.Item.Cells[1].Text.Replace("'","''")+"'");
					}

					// The grid is rebound before the message so it shows the saved state and any
					// row that moved out of the current mode.
					BindData();					
					PageCtrl.ShowMessage(this,"保存成功！");
				}
			}
		}
		#endregion

		private void Image3_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}
		
		#region 转至打印录取表页面
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// BindData runs before the window script is registered, so tmsnlqgl_DataSet and
			// tmsnlqgl_yx in session hold the current filters' result at that point.
			BindData();
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('tmsnlqPint.aspx')</script>");
		}
		#endregion
		
		#region 获取选中的
		/// <summary>
		/// Collects the Cells[1] ids of checked rows on the current grid page only, joined by
		/// commas with the trailing comma cut. For example, checking ids 12 and 40 gives "12,40",
		/// and none checked gives "".
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string listch="";
			DataGridItem dgRow;
			CheckBox cbCheck;
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				dgRow=this.dgData.Items[i];
				cbCheck=(CheckBox)dgRow.FindControl("chkSel");
				if(cbCheck.Checked==true)
				{
					listch=listch +dgRow.Cells[1].Text+",";
				}
			}
			if(listch!="")
			{
				listch=listch.Substring(0,listch.Length-1);
			}
			return listch;
		}
		#endregion

		#region 拟录取操作
		private void rdowlq_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdPint1_Click(object sender, System.EventArgs e)
		{
			string sID;
			sID=GetChkID();
			string[] sArrID; 
			// Splitting "" gives one empty element, which is why sID itself is tested before the
			// array is stored.
			sArrID=sID.Split(new Char[]{','});
			if (sID=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			}
			else
			{
				// The id array goes into session under yxnlqgl_sID before lqshb_print.aspx is
				// opened.
				Session["yxnlqgl_sID"]=sArrID;
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('lqshb_print.aspx')</script>");
			}
		}
		#endregion

        #region 导出EXCEL
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            SystemFramework.DbFileMapDataSet dbFile;
            string strDbName = "tmsxxb";

            // A new 32-character hex folder name for each export keeps separate exports from
            // sharing a file.
            string sSubDir = Guid.NewGuid().ToString("N");
            dbFile = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/" + sSubDir + "/"), strDbName, SystemFramework.DbFileMapDataSet.TableType.view);

            System.Data.DataSet PrintSet;
            // Uses the same query and filters as BindData, except that sqbh is plain rather than a
            // link. The whole result is converted, with no grid paging or session sort applied.
            string strSql = "select id,zs_tmsxxb.sqbh,"
                + " zs_tmsxxb.sqbh as sqbh1,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),"
                + "byzy,case when isnull(zs_tmsxxb.tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else"
                + " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx,"
                + " case when isnull(zs_tmsxxb.tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)"
                + " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx) end sqzy,"
                + "lqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm and yxsh=zs_tmsxxb.lqyxsh),"
                + "dsxm=(select dsxm from zs_dsxx where dsbh=zs_tmsxxb.dsbh and yxsh=zs_tmsxxb.lqyxsh and zydm=zs_tmsxxb.lqzydm),"
                + "nlqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),"
                + "mszy=(select top 1 zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.mszy),Convert(int,isnull(sqshzt,'0')) as sqshzt,"
                + "case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料'  when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then  '申请信息招办审核不合格谢谢申请'"
                + " when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'"
                + " when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'"
                + " when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办' "
                + " when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status"
                + ",lqzydm,dsbh,lqbj,b.jccscj,b.bkzhcj,b.fscj,b.zcj "
                + " from zs_tmsxxb "
                + " left join zs_ss_tmscj b on zs_tmsxxb.sqbh=b.sqbh where 1=1 ";

            if (this.drpyx.SelectedValue != "")
            {
                strSql = strSql + " and ((sqyxsh='" + this.drpyx.SelectedValue.Replace("'", "''") + "' and isnull(zs_tmsxxb.tjbj,'0')='0') or (tjyx='" + this.drpyx.SelectedValue.Replace("'", "''") + "' and isnull(zs_tmsxxb.tjbj,'0')='1'))";
            }

            if (this.rdowcl.Checked)
            {
                strSql = strSql + " and isnull(sqshzt,'0')='3' and isnull(msbj,'0')='1' and isnull(lqbj,'0')='0'";
                if (this.drpzy.SelectedValue != "")
                {
                    strSql = strSql + " and mszy='" + this.drpzy.SelectedValue.Replace("'", "''") + "'";
                }
            }

            if (this.rdonlq.Checked)
            {
                strSql = strSql + " and isnull(lqbj,'0')='1' and isnull(abs(sqshzt),'0')='4'";
                if (this.drpzy.SelectedValue != "")
                {
                    strSql = strSql + " and lqzydm='" + this.drpzy.SelectedValue.Replace("'", "''") + "'";
                }
            }

            if (this.rdoblq.Checked)
            {
                strSql = strSql + " and isnull(lqbj,'0')='0' and Convert(int,isnull(sqshzt,'0'))=-4";
                if (this.drpzy.SelectedValue != "")
                {
                    strSql = strSql + " and mszy='" + this.drpzy.SelectedValue.Replace("'", "''") + "'";
                }
            }

            if (this.drpksly.SelectedValue != "2")
            {
                if (this.drpksly.SelectedValue == "1")
                {
                    strSql += " and byyx in(select distinct dwdm From zs_dwxx)";
                }
                else
                {
                    strSql += " and byyx not in (select distinct dwdm From zs_dwxx)";
                }
            }

            if (this.txtksbh.Text.Trim() != "")
            {
                strSql = strSql + " and (sqbh like '%" + this.txtksbh.Text.Replace("'", "''") + "%' or xm like '%" + this.txtksbh.Text.Replace("'", "''") + "%')";
            }

            if (this.rdowcl.Checked)
            {
                strSql = strSql + " order by sqyxsh,b.zcj";
            }

            if (this.rdonlq.Checked)
            {
                strSql = strSql + " order by lqyxsh,b.zcj";
            }
            if (this.rdoblq.Checked)
            {
                strSql = strSql + " order by sqyxsh,b.zcj";
            }

            PrintSet = new Comm().GetList(strSql);
            string strPrintFile = "";
            // Only when Convert reports success is the tmsxxb.dbf under the new folder opened in a
            // new window.
            if (dbFile.Convert(PrintSet))
            {
                strPrintFile = "../dbf/" + sSubDir + "/" + strDbName + ".dbf";
                Response.Write("<script language=javascript>window.open('" + strPrintFile + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
        }
        #endregion

		/// <summary>
		/// Handlers, including Page_Load on Load, are attached before base.OnInit runs, so they are
		/// in place for every later page event.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.rdowcl.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
			this.rdonlq.CheckedChanged += new System.EventHandler(this.rdowlq_CheckedChanged);
			this.rdoblq.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.cmdPint1.Click += new System.EventHandler(this.cmdPint1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
	}
}
