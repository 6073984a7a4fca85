/*
 * Lists admitted candidates for a chosen year in a paged grid where staff record two
 * returned-document flags and a review result for each row, then save or submit them. The filter
 * controls feed BindSql, and BindData runs that query, restores the page and sort kept in Session
 * keys "zsdash" and "zsdashsort", and preselects each row's controls from hidden labels. On the
 * first request, Page_Load fills the filters, binds the grid and then applies Gnkfsz, the
 * per-college open/operate switches read from zs_ss_zykfsz. Save and submit both validate every
 * row before writing to zs_sbm for the selected year. Submit also clears the operate switch for
 * the selected college, so later loads lock editing.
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
	public class EnrollmentDashboard : System.Web.UI.Page
	{
		#region 定义控件
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox SupplementFeeText;
		protected System.Web.UI.WebControls.TextBox SupplementCountText;
		protected System.Web.UI.WebControls.TextBox InterviewFeeText;
		protected System.Web.UI.WebControls.TextBox InterviewCountText;
		protected System.Web.UI.WebControls.TextBox EnrollmentMethodText;
		protected System.Web.UI.WebControls.TextBox ReserveFeeText;
		protected System.Web.UI.WebControls.TextBox ReserveCountText;
		protected System.Web.UI.WebControls.TextBox ReserveFeeTotalText;
		protected System.Web.UI.WebControls.TextBox ReserveCountTotalText;
		protected System.Web.UI.WebControls.TextBox TotalCountText;
		protected System.Web.UI.WebControls.TextBox SupplementRemarkText;
		protected System.Web.UI.WebControls.TextBox TotalQuantityText;
		protected System.Web.UI.WebControls.TextBox RemarkText;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalFeeText;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.CheckBox IsInterviewCheckBox;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.LinkButton SubmitReviewButton;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList AdmissionTypeDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.RadioButton QualifiedRadio;
		protected System.Web.UI.WebControls.RadioButton UnqualifiedRadio;
		protected System.Web.UI.WebControls.TextBox ExamNumberText;
	
		#endregion

		#region Page_Load
		/// <summary>
		/// Only the first request binds here; every postback handler calls BindData itself.
		/// BindDrop must run before BindData because BindSql reads the drop-down selections. Gnkfsz
		/// must run last because it disables drop-downs inside grid rows, which exist only after
		/// binding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				//启用判断
				this.SubmitReviewButton.Attributes.Add("onclick", "return confirm('提交审核后，所有审核结果不可以修改确定提交吗?')");
				BindDrop();
				BindData();
				Gnkfsz();
			}
		}

		/// <summary>
		/// Runs only when the session value Zsgl_LoginUserYx is non-empty, and that session key
		/// must be present. The lookup matches lb and gndm concatenated, so lb 'S1' with gndm
		/// 'zsbdash' gives 'S1zsbdash'. If no row matches, nothing is changed.
		/// </summary>
		private void Gnkfsz()//功能开放设置
		{
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DataTable dt=new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S1zsbdash' and yxsh='"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0];
				if (dt.Rows.Count>0)
				{
					// syzt "0" shows a message and writes a history.back() script. Execution still
					// continues, so the czzt check below also runs.
					if (dt.Rows[0]["syzt"].ToString()=="0")
					{
						PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
						Response.Write("<script language=javascript>history.back();</script>");
					}
					// czzt "0" locks the page: save, submit and every row's result drop-down are
					// disabled. It only affects rows already bound, hence the call after BindData.
					if (dt.Rows[0]["czzt"].ToString()=="0")
					{
						cmdAdd.Enabled=false;
						SubmitReviewButton.Enabled=false;
						foreach (DataGridItem DataGridItem1 in dgData.Items)
						{
							System.Web.UI.WebControls.DropDownList drpzsjg= (System.Web.UI.WebControls.DropDownList) DataGridItem1.FindControl("drpzsjg");
							if (drpzsjg!=null)
							{
								drpzsjg.Enabled=false;
							}
						}
					}
				}  
			}
		}

		#endregion
        #region  绑定数据

		#region 绑定ddl
		/// <summary>
		/// Order matters: the year must be bound first, because the college query reads the
		/// selected year and the major query reads both year and college.
		/// </summary>
		private void BindDrop()
		{
            //招生年度
			BindNd();

			//学院
			this.BindYx();

			//专业
			this.BindZy();
            
			//考生方式
			ExamMethodDropDown.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamMethodDropDown.DataTextField="ksfs";
			ExamMethodDropDown.DataValueField="ksfsm";
			ExamMethodDropDown.DataBind();
			// The blank-valued "全部" entry makes BindSql skip the exam-method filter.
			this.ExamMethodDropDown.Items.Insert(0,new ListItem("全部",""));
		}

		/// <summary>
		/// UNION both merges and de-duplicates the years from the two tables. Descending order
		/// makes the newest year the default selection. There is no blank entry, so a year is
		/// always selected whenever any exist.
		/// </summary>
		private void BindNd()//招生年度下拉列表
		{
			this.YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}

		/// <summary>
		/// With a session college value, the list holds only colleges matching it through LIKE and
		/// has no blank entry. The first match is therefore selected and the grid is always limited
		/// to it. Without a session value, every college for the year is listed behind a blank
		/// "--请选择--" entry, which means no college filter.
		/// </summary>
		private void BindYx()//院系
		{			
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(this.YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();				
			}
			else
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();	
			}
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
	
		/// <summary>
		/// Lists majors for the selected year and college. The blank first entry means no major
		/// filter, and it is what stays selected after a rebind.
		/// </summary>
		private void BindZy()//专业
		{
			this.MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(this.CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;			
			this.MajorDropDown.DataTextField="zymc";
			this.MajorDropDown.DataValueField="zydm";
			this.MajorDropDown.DataBind();	
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#endregion //绑定ddl

		#region BindData()
		/// <summary>
		/// Rebinds the grid from the current filters. The page number kept in Session is one-based
		/// and defaults to 1. For example, "zsdash" = 3 sets the pager to 3 and the grid to index
		/// 2, showing rows 31–45 at 15 per page.
		/// </summary>
		private void BindData()
		{
			// When admission type "3" is selected, the grid's column 15 is hidden.
			if (AdmissionTypeDropDown.SelectedValue=="3")//艺术体育没有档案
				dgData.Columns[15].Visible=false;
			else
				dgData.Columns[15].Visible=true;

 
			DataSet ds= new Comm().GetList(BindSql(true));//招生变审核
			this.dgData.PageSize=15;
			this.pager.PageSize=15;
			// The record count comes from every row the query returns, not only the 15 shown.
			this.pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["zsdash"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+ pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+ pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+ pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+ pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves the query's own order (order by xh).
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["zsdashsort"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["zsdash"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page beyond the current result count makes DataBind throw. This retries
				// on the grid's last page, for example after a narrower filter shrinks the list.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

			for(int i=0;i<this.dgData.Items.Count;i++)
			{
				// err acts as a found flag. It is reset before the second list so one match cannot
				// mark the other list as found.
				string err="";
				//绑定政审表
				RadioButtonList rdozsb=(RadioButtonList) dgData.Items[i].FindControl("rdozsb");
				//绑定档案
				RadioButtonList rdoda=(RadioButtonList) dgData.Items[i].FindControl("rdoda");
				Label life=(Label) dgData.Items[i].FindControl("lblzsb");
				Label debit=(Label) dgData.Items[i].FindControl("lblda");

				if (rdozsb!=null&&life!=null)
				{
					for(int j=0;j<rdozsb.Items.Count;j++)//政审表绑定
					{
						if (rdozsb.Items[j].Value==life.Text)
						{ 
							rdozsb.Items[j].Selected=true;
							err="1";
						}
					}
				
					// If no item's value equals the label text, including an empty label, item
					// index 1 is selected. The list must therefore have at least two items.
					if (err!="1") 
						rdozsb.Items[1].Selected=true;//没档案默认都为不合格
				}
				err="";
				if (rdoda!=null&&debit!=null)
				{
					for(int j=0;j<rdoda.Items.Count;j++)//档案绑定
					{
						if (rdoda.Items[j].Value==debit.Text)
						{ 
							rdoda.Items[j].Selected=true;
							err="1";
						}
					}
				
					if (err!="1") 
						rdoda.Items[1].Selected=true;//没档案默认都为不合格
				}
			}		

			foreach(DataGridItem DataGridItem1 in dgData.Items)//绑定政审结果
			{
				System.Web.UI.WebControls.DropDownList drpzsjg= (System.Web.UI.WebControls.DropDownList) DataGridItem1.FindControl("drpzsjg");
				Label lblzsjg=(Label) DataGridItem1.FindControl("lblzsjg");
				if (drpzsjg!=null)
				{
					// lblzsjg is read without a null check, so any row holding drpzsjg must also
					// hold lblzsjg. If no value matches, the drop-down keeps its default item.
					for(int j=0;j<drpzsjg.Items.Count;j++)
					{
						if (drpzsjg.Items[j].Value==lblzsjg.Text)
							drpzsjg.Items[j].Selected=true;
					}
				}
			}
		}
		#endregion

		#region BindSql(是否绑定数据至datagrid)
		/// <summary>
		/// Both branches apply the same filters. bind=true returns raw codes, such as zsjg and
		/// dxwpdw as xxgzdw, for the grid's controls, and sorts by xh. bind=false returns display
		/// text for printing: zsjg as '合格'/'不合格'/'', and a blank xxgzdw when kslym is 5 or 6. This
		/// branch has no ORDER BY.
		/// </summary>
		private string BindSql(bool bind)
		{
			string strSql="";
			if (bind)
			{
				strSql="select xh=(select xh from zs_ss_xjybk where ksbh=b.ksbh and nd=b.nd),b.ksbh,";
				strSql+=" b.xm,a.kslym,a.dabj,a.zsbbj,xsmc=(select top 1 xsmc from py_xs where xsbh=b.yxsm),bkzy=(select  top 1  mc from py_zy where zydm=b.zydm),";
				strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),lqlb=(select lqlbmc from dm_lqlb where lqlbm=b.lqlbm),  a.dxwpdw  xxgzdw ,";
				strSql+=" case when (a.kslym='5'or a.kslym='6') then '是'else '否'end sfyjs,case when a.ddbj='1' then '是' else '否'end xddf,";
				strSql+="  case when a.dabj='1' then '是'else '否' end dadf,case when a.zsbbj='1' then '是'else'否' end zsbfhf,a.zsjg,b.yxsm,b.zydm,b.lqlbm  ";
				// Only candidates with lqbj '1' and blbj not '1' (null counts as 0) in zs_ss_lqb
				// for the selected year are included.
				strSql+=" from zs_ss_lqb b left join zs_sbm  a on  b.nd=a.nd and b.ksbh=a.ksbh   where  b.ksbh  in (select ksbh from zs_ss_lqb where lqbj='1'and isnull(blbj,0)!='1'and  nd='"+SqlText(YearDropDown.SelectedValue)+"')  ";
				strSql+=" and b.nd='"+SqlText(YearDropDown.SelectedValue)+"'  ";
				
				if(this.CollegeDropDown.SelectedValue!="")
					strSql+=" and b.yxsm='"+SqlText(this.CollegeDropDown.SelectedValue) +"'";

				if(this.MajorDropDown.SelectedValue!="")
					strSql+=" and b.zydm='"+SqlText(this.MajorDropDown.SelectedValue) +"'";
				
				if(this.ExamMethodDropDown.SelectedValue!="")
					strSql+=" and a.ksfsm='"+SqlText(this.ExamMethodDropDown.SelectedValue) +"'";

				// Type "0" adds no type filter. Types 1 and 2 both restrict lqlbm to 11/24 and
				// differ only on whether kslym is 5 or 6. Type 3 restricts lqlbm to 12/23.
				if(this.AdmissionTypeDropDown.SelectedValue!="0")
				{
					if (this.AdmissionTypeDropDown.SelectedValue=="1")//艺术体育免试
						strSql+=" and a.kslym in ('5','6') and b.lqlbm in ('11','24')";										   						  
					if (this.AdmissionTypeDropDown.SelectedValue=="2")//艺术体育统考
						strSql+=" and a.kslym not in ('5','6') and b.lqlbm in ('11','24')";
					if (this.AdmissionTypeDropDown.SelectedValue=="3")//艺术体育有统考无免试
						strSql+=" and  b.lqlbm in ('12','23')";
					
				}

				
				if (this.QualifiedRadio.Checked)
					strSql+=" and a.zsjg='1'";
				// isnull makes a result never recorded count as '2', so unreviewed candidates
				// appear under the second radio button.
				if (this.UnqualifiedRadio.Checked)
					strSql+=" and isnull(a.zsjg,2)='2' ";
				// The typed text matches either an exact candidate number or any part of the name.
				if (ExamNumberText.Text.Trim()!="")
				{
					strSql+=" and (a.ksbh='"+ExamNumberText.Text.Replace("'","''")+"' or a.xm like'%"+ExamNumberText.Text.Replace("'","''")+"%')";
				}
				strSql+=" order by xh";
			}
			else
			{
				strSql="select xh=(select xh from zs_ss_xjybk where ksbh=b.ksbh and nd=b.nd),b.ksbh,";
				strSql+=" b.xm,a.kslym,a.dabj,a.zsbbj,xsmc=(select  top 1  xsmc from py_xs where xsbh=b.yxsm),bkzy=(select  top 1  mc from py_zy where zydm=b.zydm),";
				strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),lqlb=(select lqlbmc from dm_lqlb where lqlbm=b.lqlbm), case when (a.kslym='5'or a.kslym='6') then ''else a.xxgzdw end xxgzdw ,";
				strSql+=" case when (a.kslym='5'or a.kslym='6') then '是'else '否'end sfyjs,case when a.ddbj='1' then '是' else '否'end xddf,";
				strSql+="  case when a.dabj='1' then '是'else '否' end dadf,case when a.zsbbj='1' then '是'else'否' end zsbfhf,case a.zsjg  when '1' then '合格'when '2' then '不合格' else ''end zsjg ,b.yxsm,b.zydm,b.lqlbm ";
				strSql+=" from zs_ss_lqb b left join zs_sbm  a on  b.nd=a.nd and b.ksbh=a.ksbh   where  b.ksbh  in (select ksbh from zs_ss_lqb where lqbj='1' and isnull(blbj,0)!='1'and  nd='"+SqlText(YearDropDown.SelectedValue)+"')  ";
				strSql+=" and  b.nd='"+SqlText(YearDropDown.SelectedValue)+"' ";
				
				if(this.CollegeDropDown.SelectedValue!="")
					strSql+=" and b.yxsm='"+SqlText(this.CollegeDropDown.SelectedValue) +"'";

				if(this.MajorDropDown.SelectedValue!="")
					strSql+=" and b.zydm='"+SqlText(this.MajorDropDown.SelectedValue) +"'";
								
				if(this.ExamMethodDropDown.SelectedValue!="")
					strSql+=" and a.ksfsm='"+SqlText(this.ExamMethodDropDown.SelectedValue) +"'";

				if(this.AdmissionTypeDropDown.SelectedValue!="0")
				{
					if (this.AdmissionTypeDropDown.SelectedValue=="1")//艺术体育免试
						strSql+=" and a.kslym in ('5','6') and b.lqlbm in ('11','24')";
					if (this.AdmissionTypeDropDown.SelectedValue=="2")//艺术体育统考
						strSql+=" and a.kslym not in ('5','6') and b.lqlbm in ('11','24')";
					if (this.AdmissionTypeDropDown.SelectedValue=="3")//艺术体育有统考无免试
					strSql+=" and  b.lqlbm in ('12','23')";
				}

				
				if (this.QualifiedRadio.Checked)
					strSql+=" and a.zsjg='1'";
				if (this.UnqualifiedRadio.Checked)
					strSql+=" and isnull(a.zsjg,2)='2' ";
				if (ExamNumberText.Text.Trim()!="")
				{
					strSql+=" and (a.ksbh='"+ExamNumberText.Text.Replace("'","''")+"' or a.xm like'%"+ExamNumberText.Text.Replace("'","''")+"%')";
				}
			}
			return strSql;
		}

		/// <summary>
		/// Doubles every single quote so the value stays inside a quoted SQL literal. For example,
		/// O'Neil becomes O''Neil, and null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		#endregion

		#endregion

		#region 添加/删除鼠标滑过 dgData_ItemCreated

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		#endregion

		#region 列表排序

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is zero-based, so 1 is added to keep the one-based form
			// BindData reads.
			Session["zsdash"]=e.NewPageIndex+1;
			BindData();
		}

		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page path by script, dropping the query string and form state. The page
			// and sort in Session survive the reload.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		/// <summary>
		/// Search button: rebinds with the current filters, keeping the stored page unless it is
		/// now out of range.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors must be rebound before the grid, because BindSql reads MajorDropDown and the
			// old major would not belong to the new college.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		

		#region  分页

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as is, because BindData assigns the Session value
			// straight back to pager.CurrentPageIndex.
			Session["zsdash"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		/// <summary>
		/// Clicking the same column toggles direction. For example, xm stores "xm" with an up
		/// arrow, a second click stores "xm desc" with a down arrow, and a third click no longer
		/// equals "xm desc" and returns to "xm". All arrows are stripped first so only one header
		/// shows an arrow.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			if (Tools.IsNull(Session["zsdashsort"],"").ToString()==e.SortExpression)
			{
				Session["zsdashsort"]=Session["zsdashsort"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["zsdashsort"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		/// <summary>
		/// Changing the year refreshes the college and major lists and then the grid, so a save
		/// writes the year of the rows shown.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindYx();//重新绑定学院下拉框
			this.BindZy();//重新绑定专业下拉框
			this.BindData();
		}

		/// <summary>
		/// Hands the display-form query, admission type and year to zsdashprint.aspx through
		/// Session, then opens that page in a new window with a startup script.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			Session["sql"]=BindSql(false);
			Session["lx"]=AdmissionTypeDropDown.SelectedValue;//类型
			Session["nd"]=YearDropDown.SelectedValue;//年度
			if (Session["sql"]!=null)
				this.RegisterStartupScript("1","<script language=javascript>window.open('zsdashprint.aspx')</script>");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, including Load, before base.OnInit so they
		/// are in place for this request's events.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged+=new EventHandler (this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged+=new EventHandler (this.drpzy_SelectedIndexChanged);
			this.AdmissionTypeDropDown.SelectedIndexChanged+=new EventHandler (this.drpsf_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.SubmitReviewButton.Click+=new EventHandler (this.btntj_Click);
			this.cmdPint.Click+=new EventHandler (this.cmdPint_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler (this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler (this.dgData_PageIndexChanged);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler (this.dgData_SortCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler (this.dgData_ItemDataBound);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler (this.pager_PageChanged);
			this.Image3.ServerClick+=new System.Web.UI.ImageClickEventHandler (this.Image3_ServerClick);
		
			this.QualifiedRadio.CheckedChanged+=new EventHandler (this.rdohg_CheckedChanged);
			this.UnqualifiedRadio.CheckedChanged+=new EventHandler (this.rdobhg_CheckedChanged);
		}
		#endregion
		 
		#region 保存审核
		/// <summary>
		/// A row with result "1" passes only if its first radio list is "1". Its second list must
		/// also be "1", unless the admission type is "3" or cell 4 holds "5". Any failure blocks
		/// every write and lists each failing candidate number from cell 1.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string message="";
			foreach (DataGridItem dr in dgData.Items)
			{
				System.Web.UI.WebControls.DropDownList drpzsjg= (System.Web.UI.WebControls.DropDownList) dr.FindControl("drpzsjg");
				//政审表
				System.Web.UI.WebControls.RadioButtonList rdozsb= (System.Web.UI.WebControls.RadioButtonList) dr.FindControl("rdozsb");
				//档案
				System.Web.UI.WebControls.RadioButtonList rdoda= (System.Web.UI.WebControls.RadioButtonList) dr.FindControl("rdoda");
				if (drpzsjg!=null&&rdozsb!=null&&rdoda!=null)
				{
					if (rdozsb.SelectedValue!="1"&&drpzsjg.SelectedValue=="1")//政审表未返回
						message+=dr.Cells[1].Text+";政审表未返回,审核不成功!\\r";
					// This is the same rule btntj_Click applies, so save and submit reject the
					// same rows.
					if (AdmissionTypeDropDown.SelectedValue!="3"&&dr.Cells[4].Text!="5"&&rdoda.SelectedValue!="1"&&drpzsjg.SelectedValue=="1")//档案未返回
						message+=dr.Cells[1].Text+"档案未返回,审核不成功!\\r";

				}
			}

			if (message.ToString()!="")
			{
				//提示审核不成功
				PageCtrl.ShowMessage(this ,message);
				BindData();
			}		
			else
			{

				//政审表
			
				for(int i=0;i<this.dgData.Items.Count;i++)
				{
					//政审表
					RadioButtonList rdozsb=(RadioButtonList) dgData.Items[i].FindControl("rdozsb");
					//档案
					RadioButtonList rdoda=(RadioButtonList) dgData.Items[i].FindControl("rdoda");
					if (rdozsb!=null&&rdoda!=null)
					{
						// The year here is the selected year, as in the result update below.
						string strSql=" update  zs_sbm set zsbbj='"+SqlText(rdozsb.SelectedValue)+"', dabj='"+SqlText(rdoda.SelectedValue)+"' where ksbh='"+SqlText(this.dgData.Items[i].Cells[1].Text)+"'  and nd='"+SqlText(YearDropDown.SelectedValue)+"' ";
						new Comm().ExecuteSql(strSql);
					}
				}
				// Result values are written in a second pass, after the two flags of every row.
				foreach (DataGridItem DataGridItem1 in dgData.Items)
				{
					System.Web.UI.WebControls.DropDownList drpzsjg= (System.Web.UI.WebControls.DropDownList) DataGridItem1.FindControl("drpzsjg");
					if (drpzsjg!=null)
						new Comm().ExecuteSql(" update zs_sbm set zsjg='"+SqlText(drpzsjg.SelectedValue)+"' where nd='"+SqlText(YearDropDown.SelectedValue)+"' and ksbh='"+SqlText(DataGridItem1.Cells[1].Text)+"' ");
				}
				//提示保存成功
				PageCtrl.ShowMessage(this ,"保存成功!");
				BindData();
			}
		}
		#endregion

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		#region 提交
		/// <summary>
		/// Uses the same validation as save. Then it writes only the result drop-downs, not the two
		/// flags, so unsaved flag changes are not stored.
		/// </summary>
		private void btntj_Click(object sender, System.EventArgs e)
		{
			string message="";
			foreach (DataGridItem dr in dgData.Items)
			{
				System.Web.UI.WebControls.DropDownList drpzsjg= (System.Web.UI.WebControls.DropDownList) dr.FindControl("drpzsjg");
				System.Web.UI.WebControls.RadioButtonList rdozsb= (System.Web.UI.WebControls.RadioButtonList) dr.FindControl("rdozsb");
				System.Web.UI.WebControls.RadioButtonList rdoda= (System.Web.UI.WebControls.RadioButtonList) dr.FindControl("rdoda");
				if (drpzsjg!=null&&rdozsb!=null&&rdoda!=null)
				{
					if (rdozsb.SelectedValue!="1"&&drpzsjg.SelectedValue=="1")//政审表未返回
						message+=dr.Cells[1].Text+";政审表未返回,审核不成功!\\r";
					if (AdmissionTypeDropDown.SelectedValue!="3"&&dr.Cells[4].Text!="5"&&rdoda.SelectedValue!="1"&&drpzsjg.SelectedValue=="1")//档案未返回
						message+=dr.Cells[1].Text+"档案未返回,审核不成功!\\r";
				}
			}
			if (message!="")
			{
				PageCtrl.ShowMessage(this ,message);
				BindData();
				return;
			}
			foreach (DataGridItem DataGridItem1 in dgData.Items)
			{
				System.Web.UI.WebControls.DropDownList drpzsjg= (System.Web.UI.WebControls.DropDownList) DataGridItem1.FindControl("drpzsjg");
				if (drpzsjg!=null)
					new Comm().ExecuteSql(" update zs_sbm set zsjg='"+SqlText(drpzsjg.SelectedValue)+"' where nd='"+SqlText(YearDropDown.SelectedValue)+"' and ksbh='"+SqlText(DataGridItem1.Cells[1].Text)+"' ");
			}
			// Clears czzt for the college chosen in the drop-down, not the session value that
			// Gnkfsz reads.
			string strSql="update zs_ss_zykfsz set czzt='0' where yxsh='"+SqlText(this.CollegeDropDown.SelectedValue)+"' and lb='S1' and gndm='zsbdash'";
			new Comm().ExecuteSql(strSql);//修改为不可操作

			PageCtrl.ShowMessage(this,"提交成功！");
			// BindData runs before Gnkfsz so the freshly bound rows exist when their drop-downs
			// are disabled.
			BindData();//刷新
			Gnkfsz();//设置不可操作
		}
		#endregion

		private void chkfdx_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		private void chkdx_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// A new admission type changes both the query and the visibility of column 15, so the grid
		/// is rebound.
		/// </summary>
		private void drpsf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Checking either result radio button reruns the query with its result filter.
		/// </summary>
		private void rdohg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdobhg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
