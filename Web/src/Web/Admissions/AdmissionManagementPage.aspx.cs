/*
 * Lists admission candidates for the chosen college, major, exam type, query mode and examinee
 * number in a paged, sortable grid, and saves each row's admission choices through a stored
 * procedure. On first load, Page_Load fills the filter lists, restores earlier filter values from
 * Session, checks that the logged-in department has submitted its scores, then calls binddata and
 * Gnkfsz. binddata is the one refresh path: every filter change, paging, sorting, edit or save
 * ends by calling it. Session["Zsgl_LoginUserYx"] drives most branching: an empty value loads
 * every college and hides the submit button. dgData_ItemDataBound fills and enables each row's
 * drop-downs, and the Update and Delete commands validate them before calling proc_zs_ss_nlqqd.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions
{
	/// <summary>
	/// Code-behind page; its controls are bound in OnInit and its state between requests lives in
	/// Session keys prefixed nlqgl_ plus Page_nlqgl_ss and Sort_nlqgl_ss.
	/// </summary>
	public class AdmissionManagementPage : System.Web.UI.Page
	{
		/// <summary>
		/// Set from dgData.Items.Count, so it counts only the rows on the current grid page, not
		/// the whole result.
		/// </summary>
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		/// <summary>
		/// Query button; its click only reruns binddata with the current filters.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton Ibselect;
		protected System.Web.UI.WebControls.Label ExamineeNoLabel;
		protected System.Web.UI.WebControls.TextBox ExamineeNoTextBox;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList QueryTypeDropDown;
		protected System.Web.UI.WebControls.LinkButton SubmitLinkButton;
		protected System.Web.UI.WebControls.DropDownList ScholarshipDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		/// <summary>
		/// Page index for this pager is kept 1-based in Session["Page_nlqgl_ss"]; binddata reads it
		/// back on every refresh.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Runs the setup only on the first request; postbacks rely on view state and the event
		/// handlers, each of which calls binddata itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{
				// List items must exist before the Session values below can be selected, so the
				// drop-downs are filled first.
				this.BindDrop();

				this.yxzydata();
				// Each saved filter is restored only when it is non-empty, so a first visit keeps
				// the defaults.
				if (Tools.IsNull(Session["nlqgl_yxsm"], "").ToString() != "")
					PageCtrl.SetDrpValue(this.CollegeDropDown,Session["nlqgl_yxsm"].ToString());
				if (Tools.IsNull(Session["nlqgl_zydm"], "").ToString() != "")
					PageCtrl.SetDrpValue(this.MajorDropDown,Session["nlqgl_zydm"].ToString());
				if (Tools.IsNull(Session["nlqgl_ksfs"], "").ToString() != "")
					PageCtrl.SetDrpValue(this.ExamTypeDropDown,Session["nlqgl_ksfs"].ToString());
				if (Tools.IsNull(Session["nlqgl_ksbh"], "").ToString() != "")
					ExamineeNoTextBox.Text =Session["nlqgl_ksbh"].ToString();
				if (Tools.IsNull(Session["nlqgl_cxfs"], "").ToString() != "")
					PageCtrl.SetDrpValue(this.QueryTypeDropDown,Session["nlqgl_cxfs"].ToString());

				// The score checks run only for a logged-in department; an empty department skips
				// straight to binding.
				if (Session["Zsgl_LoginUserYx"].ToString()!="")
				{
					// sqlstr counts this department's rows in zs_ss_fscj whose tjbj is '1'.
					string sqlstr="select count(ksbh) from zs_ss_fscj where tjbj='1' and ";
					sqlstr=sqlstr+"ksbh in(select ksbh from zs_sbm where yxsm='"+Session["Zsgl_LoginUserYx"].ToString()+"')";

					// sqlstr1 counts this department's zs_sbm rows with xlm 3 or 4 or kslym 6,
					// excluding ksfsm 25, that have fsbj '1'.
					string sqlstr1="select count(ksbh) from zs_sbm where yxsm='"+Session["Zsgl_LoginUserYx"].ToString()+"'";
					sqlstr1+=" and ( xlm='3' or xlm='4' or kslym='6') and ksfsm<>'25' and isnull(fsbj,'0')='1'";
				
					// sqlstr2 counts all of the department's zs_sbm rows with fsbj '1'; a null
					// fsbj counts as '0'.
					string sqlstr2="select count(ksbh) from zs_sbm where yxsm='"+Session["Zsgl_LoginUserYx"].ToString()+"' and isnull(fsbj,'0')='1'";
					
					// Scalar results are compared as strings, so only an exact "0" count means
					// none; the checks apply only when sqlstr2 finds at least one row.
					if(new Comm().ExecuteScalar(sqlstr2).ToString()!="0")
					{
						// The zs_ss_jscj check is needed only when sqlstr1 finds matching
						// candidates.
						if(new Comm().ExecuteScalar(sqlstr1).ToString()!="0")
						{
							string sqlstr3="select count(ksbh) from zs_ss_jscj where tjbj='1' and ";
							sqlstr3=sqlstr3 + " ksbh in(select ksbh from zs_sbm where yxsm='"+Session["Zsgl_LoginUserYx"].ToString()+"')";

							if(new Comm().ExecuteScalar(sqlstr3).ToString()=="0")
							{
								// The alert and history.back run in the browser only; the server
								// still goes on to binddata and Gnkfsz below.
								Response.Write("<script>alert('该院系没有提交加试成绩!')</script>"); 
								Response.Write("<script language=javascript>history.back();</script>");
							}
						}

						if(new Comm().ExecuteScalar(sqlstr).ToString()=="0")
						{
							Response.Write("<script>alert('该院系没有提交复试成绩!')</script>"); 
							Response.Write("<script language=javascript>history.back();</script>");
						}

					}

				}

				// binddata must come before Gnkfsz, because Gnkfsz walks dgData.Items, which exist
				// only after binding.
				this.binddata();
				this.Gnkfsz();
			}
		}

		/// <summary>
		/// Fills the exam-type filter from dm_ksfs; the leading item has value "", which binddata
		/// passes unchanged to zs_ss_nlqgl.
		/// </summary>
		private void BindDrop()
		{
			//生成考试方式
			ExamTypeDropDown.DataSource = new Comm().GetList("select * from dm_ksfs");
			ExamTypeDropDown.DataTextField = "ksfs";
			ExamTypeDropDown.DataValueField = "ksfsm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0, new ListItem("--请选择","")); 
		}

		/// <summary>
		/// Reads the first zs_ss_zykfsz row for this department and function key: syzt "0" shows a
		/// closed-function message and sends the browser back, and czzt "0" disables submitting and
		/// every row's drop-downs. With no row, or no logged-in department, nothing changes.
		/// </summary>
		private void Gnkfsz()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DataTable dt=new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S6ssnlqgl' and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'").Tables[0];
				
				if ( dt.Rows.Count > 0)
				{						
					if (dt.Rows[0]["syzt"].ToString() == "0" )
					{	
						PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");							
						Response.Write("<script language=javascript>history.back();</script>");
					}
					else if (dt.Rows[0]["czzt"].ToString() == "0")
					{
						this.SubmitLinkButton.Enabled = false;					
						// Columns 15 and 16 are hidden from inside the loop, so with an empty grid
						// they stay visible.
						foreach(DataGridItem ItemX in this.dgData.Items)
						{
							DropDownList mdplqfs = (DropDownList)ItemX.FindControl("drplqfs");
                            DropDownList mdplqlb = (DropDownList)ItemX.FindControl("drplqlb");
							DropDownList mdplqzy = (DropDownList)ItemX.FindControl("drplqzy");
							DropDownList mdpds = (DropDownList)ItemX.FindControl("drpds");
							DropDownList mjxj = (DropDownList)ItemX.FindControl("drpjxj");														
				
							mdplqfs.Enabled = false;
							mdplqlb.Enabled = false;
							mdplqzy.Enabled = false;
							mdpds.Enabled = false;
							mjxj.Enabled = false;

							dgData.Columns[15].Visible=false;
							dgData.Columns[16].Visible=false;
						
						}

					}


				}
			}								
		
		}

		/// <summary>
		/// Builds the college list from the login department and then the major list for whichever
		/// college ends up selected.
		/// </summary>
		private void yxzydata()
		{
			// ExecuteScalar returns the first column of the first matching row for the current
			// enrolment year; a missing row gives "" through Tools.IsNull.
			string xxsh=Tools.IsNull(new Comm().ExecuteScalar("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'"),"").ToString();
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				if(Session["Zsgl_LoginUserYx"].ToString()!=xxsh)
				{
					// Both department branches run the same LIKE lookup limited to the year from
					// zs_dwxx; only this one orders by yxsh.
					CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
					CollegeDropDown.DataTextField="yxmc";
					CollegeDropDown.DataValueField="yxsh";
					CollegeDropDown.DataBind();
				}
				else
				{
					CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where   nd=(select zsnd from zs_dwxx) and yxsh  like '" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0].DefaultView;
					CollegeDropDown.DataTextField="yxmc";
					CollegeDropDown.DataValueField="yxsh";
					CollegeDropDown.DataBind();
				}
			else
			{
				// With no department, every college row is loaded without a year filter, and a
				// placeholder is added just below.
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString() =="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
            // Doubling single quotes keeps the selected value inside the SQL string literal.
            MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='" + CollegeDropDown.SelectedValue.Replace("'","''") + "' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));

		}

		/// <summary>
		/// Rebuilds only the major list for the current college, so any earlier major choice falls
		/// back to the placeholder.
		/// </summary>
		private void zydata()
		{
            MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='" + CollegeDropDown.SelectedValue.Replace("'","''") + "' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Queries zs_ss_nlqgl with the five filters, applies the Session page and sort, binds
		/// dgData, updates the pager text and submit button, then saves the filters to Session for
		/// the next visit.
		/// </summary>
		private void binddata()
		{
			string sqlstr;
			DataSet ds;
			sqlstr="exec zs_ss_nlqgl '"+CollegeDropDown.SelectedValue.Replace("'","''")+"','"+MajorDropDown.SelectedValue.Replace("'","''")+"','"+ExamTypeDropDown.SelectedValue.Replace("'","''")+"','"+QueryTypeDropDown.SelectedValue.Replace("'","''")+"','"+ExamineeNoTextBox.Text.Replace("'","''")+"'";
			ds=new Comm().GetList(sqlstr);
			// Grid and pager both use 8 rows per page, so pager page N matches grid index N-1.
			dgData.PageSize=8;
			pager.PageSize=8;
			try
			{
				// RecordCount is left unassigned when the result is empty.
				if(ds.Tables[0].Rows.Count>0)
					pager.RecordCount=ds.Tables[0].Rows.Count;
				// Session keeps a 1-based page; for example, a stored 3 makes the pager show page
				// 3 and sets the grid to index 2, which is rows 17 to 24.
				pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_nlqgl_ss"],"1").ToString());
				pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
				pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
				pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
				pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
				// The stored sort is a DataView sort string such as "ksbh" or "ksbh desc"; an
				// empty string leaves the procedure's order.
				ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_nlqgl_ss"],"").ToString();
				dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_nlqgl_ss"],"1").ToString())-1;
				dgData.DataSource=ds.Tables[0].DefaultView;
			}
			catch{}
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding throws, it is retried on the last page; for example, with 10 rows and
				// a stored page 5 the grid has 2 pages and is rebound at index 1.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			RecordCountLabel.Text="列表记录总数："+dgData.Items.Count.ToString();
			// Submit is shown only for a logged-in department when the query mode is not "wlq".
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				SubmitLinkButton.Visible=false;
			else
				if(QueryTypeDropDown.SelectedValue=="wlq")
				SubmitLinkButton.Visible=false;
			else
				SubmitLinkButton.Visible=true;

			// These keys are what Page_Load reads back on a later first visit.
			Session["nlqgl_yxsm"]=CollegeDropDown.SelectedValue;
			Session["nlqgl_zydm"]=MajorDropDown.SelectedValue;
			Session["nlqgl_ksfs"]=ExamTypeDropDown.SelectedValue;
			Session["nlqgl_ksbh"]=ExamineeNoTextBox.Text;
			Session["nlqgl_cxfs"]=QueryTypeDropDown.SelectedValue;

		}
		/// <summary>
		/// Adds a hover highlight to data rows; header, footer and pager items have a negative
		/// ItemIndex and are skipped.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers before base.OnInit, so they are in place
		/// before Load and the postback events fire.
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.ExamTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.QueryTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpcxfs_SelectedIndexChanged);
			this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.SubmitLinkButton.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The major list is rebuilt for the new college before the query, so the stale major
		/// filter is not sent.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.zydata();
			this.binddata();

		}

		/// <summary>
		/// The grid reports a 0-based index; adding 1 keeps Session 1-based, so grid index 0 is
		/// stored as 1.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Page_nlqgl_ss"]=e.NewPageIndex+1;
			this.binddata();
		}

		/// <summary>
		/// The pager already reports 1-based indexes, so its value is stored as is.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Page_nlqgl_ss"]=e.NewPageIndex;
			this.binddata();
		}

		/// <summary>
		/// Toggles the sort held in Session and marks the sorted column header with an arrow image
		/// before rebinding.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for ( int i = 0; i < dgData.Columns.Count; i++)
			{
				// Arrow markup is stripped from every header first, so at most one column carries
				// an arrow.
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the column that is already sorted appends " desc": "ksbh" becomes "ksbh
			// desc". A third click no longer matches "ksbh", so it goes back to "ksbh" ascending.
			if(Tools.IsNull(Session["Sort_nlqgl_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sort_nlqgl_ss"]=Session["Sort_nlqgl_ss"]+" desc";
				for ( int i = 0 ; i < dgData.Columns.Count ; i ++)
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
				Session["Sort_nlqgl_ss"]=e.SortExpression;
				for ( int i = 0 ; i < dgData.Columns.Count ; i ++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}			
			this.binddata();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.binddata();
		}

		/// <summary>
		/// Reruns the query with the current filters.
		/// </summary>
		private void RBwlq_CheckedChanged(object sender, System.EventArgs e)
		{
			this.binddata();
		}

		//查询
		private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.binddata();
		}

		//定义DATAGRID关联事件
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList mdplqfs;
			DropDownList mdplqlb;
			DropDownList mdplqzy;
			DropDownList mdpds;
			DropDownList mjxj;

			mdplqfs=(DropDownList)e.Item.FindControl("drplqfs");
            mdplqlb = (DropDownList)e.Item.FindControl("drplqlb");
			mdplqzy=(DropDownList)e.Item.FindControl("drplqzy");
			mdpds=(DropDownList)e.Item.FindControl("drpds");
			mjxj=(DropDownList)e.Item.FindControl("drpjxj");

			// The controls ending in 1 are the ones UpdateCommand reads while a row is in edit
			// mode.
			DropDownList drplqfs1=(DropDownList)e.Item.FindControl("drplqfs1");
                    
            DropDownList drplqlb1 = (DropDownList)e.Item.FindControl("drplqlb1");
			DropDownList drplqzy1=(DropDownList)e.Item.FindControl("drplqzy1");
			DropDownList drpds1=(DropDownList)e.Item.FindControl("drpds1");
			DropDownList drpjxj1=(DropDownList)e.Item.FindControl("drpjxj1");

			
			//绑定录取类别			
            if (mdplqlb != null)
			{			
				mdplqlb.DataSource=new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb").Tables[0].DefaultView;
				mdplqlb.DataValueField="lqlbm";
				mdplqlb.DataTextField="lqlbmc";
				mdplqlb.DataBind();
				mdplqlb.Items.Insert(0,new ListItem("请选择",""));
			}

			//绑定专业
			if(mdplqzy!=null)
			{
				string zyData;                
				// "where 1=1" lets the optional college clause be appended with " and"; with no
				// college chosen, every major of the enrolment year is listed.
				zyData="select zydm+' '+zymc zymc,zydm from zs_ss_zydm where 1=1";
				if(CollegeDropDown.SelectedValue!="")
					zyData=zyData + " and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
				zyData=zyData + " and nd=(select zsnd from zs_dwxx) order by zydm";
				mdplqzy.DataSource=new Comm().GetList(zyData).Tables[0].DefaultView;
				mdplqzy.DataTextField="zymc";
				mdplqzy.DataValueField="zydm";
				mdplqzy.DataBind();
				mdplqzy.Items.Insert(0,new ListItem("请选择",""));
			}


			//绑定导师
			string dsData;
			if(mdpds!=null)
			{
                // Display text is yxsh joined to dsxm, and the value is dsbh, which is what gets
                // saved as @dsdm.
                dsData = "select distinct yxsh+dsxm dsxm,dsbh from zs_dsxx order by dsxm";
				mdpds.DataSource=new Comm().GetList(dsData);
				mdpds.DataTextField="dsxm";
				mdpds.DataValueField="dsbh";
				mdpds.DataBind();
				mdpds.Items.Insert(0,new ListItem("请选择",""));
                
            }

			//绑定奖学金
			if(mjxj!=null)
			{
				mjxj.DataSource=new Comm().GetList("select lbdm,lbmc from zs_dm_jxjlb").Tables[0].DefaultView;
				mjxj.DataValueField="lbdm";
				mjxj.DataTextField="lbmc";
				mjxj.DataBind();
				mjxj.Items.Insert(0,new ListItem("请选择",""));
			}

			/////////////////**///绑定加考/////////////////**//////


			//绑定录取类别			
			if(drplqlb1!=null)
			{			
				drplqlb1.DataSource=new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb").Tables[0].DefaultView;
				drplqlb1.DataValueField="lqlbm";
				drplqlb1.DataTextField="lqlbmc";
				drplqlb1.DataBind();
				drplqlb1.Items.Insert(0,new ListItem("请选择",""));
			}

			//绑定专业
			if(drplqzy1!=null)
			{	     
				// Unlike drplqzy, this list is always filtered by the selected college, so an
				// empty selection matches only yxsh ''.
				drplqzy1.DataSource=new Comm().GetList("select zydm+' '+zymc zymc,zydm from zs_ss_zydm where yxsh='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"' and nd=(select zsnd from zs_dwxx) order by zydm").Tables[0].DefaultView;
				drplqzy1.DataTextField="zymc";
				drplqzy1.DataValueField="zydm";
				drplqzy1.DataBind();
				drplqzy1.Items.Insert(0,new ListItem("请选择",""));
			}


			//绑定导师
			if(drpds1!=null)
			{
                dsData = "select distinct yxsh+dsxm dsxm,dsbh from zs_dsxx order by dsxm";
				drpds1.DataSource=new Comm().GetList(dsData).Tables[0].DefaultView;
				drpds1.DataTextField="dsxm";
				drpds1.DataValueField="dsbh";
				drpds1.DataBind();
				drpds1.Items.Insert(0,new ListItem("请选择",""));
			}
            
			//绑定奖学金
			if(drpjxj1!=null)
			{
				drpjxj1.DataSource=new Comm().GetList("select lbdm,lbmc from zs_dm_jxjlb").Tables[0].DefaultView;
				drpjxj1.DataValueField="lbdm";
				drpjxj1.DataTextField="lbmc";
				drpjxj1.DataBind();
				drpjxj1.Items.Insert(0,new ListItem("请选择",""));
			}



			// drplqfs is not bound here, so its value at this point comes from its own item list.
			// "" and "2" disable the dependent lists and "1" enables them.
			if(mdplqfs!=null)
			{
				if(mdplqfs.SelectedValue=="")
				{
					mdplqlb.Enabled=false;
					mdplqzy.Enabled=false;
					mdpds.Enabled=false;
					mjxj.Enabled=false;
				}
				else
				{
					if(mdplqfs.SelectedValue=="1")
					{
						mdplqzy.Enabled=true;
						mdpds.Enabled=true;
						mjxj.Enabled=true;
						mdplqfs.Enabled=true;
					}
					if(mdplqfs.SelectedValue=="2")
					{
						mdplqlb.Enabled=false;
						mdplqzy.Enabled=false;
						mdpds.Enabled=false;
						mjxj.Enabled=false;
					}
				}
			}


			#region 学生待审核和待查询状态

			// In "wlq" mode, cell 15 is shown and cell 16 hidden unless czzt is "0", which
			// disables input and hides both columns for the whole grid. The try swallows the null
			// references raised on items without these drop-downs.
			if (QueryTypeDropDown.SelectedValue=="wlq")
			{
				if(Session["Zsgl_LoginUserYx"].ToString()!="")
				{
					DataTable dt=new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S6ssnlqgl' and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'").Tables[0];

					if ( dt.Rows.Count > 0)
					{
						try
						{
							if (dt.Rows[0]["czzt"].ToString() == "0")
							{
								SubmitLinkButton.Enabled = false;
								mdplqfs.Enabled = false;
								mdplqlb.Enabled = false;
								mdplqzy.Enabled = false;
								mdpds.Enabled = false;
								mjxj.Enabled = false;

								dgData.Columns[15].Visible=false;
								dgData.Columns[16].Visible=false;
								
							}
							else
								{
								e.Item.Cells[15].Visible=true;
								e.Item.Cells[16].Visible=false;
								
							}
						}
						catch{}
				
					}
				}
				else
				{	
					e.Item.Cells[15].Visible=true;
					e.Item.Cells[16].Visible=false;	
					

				}

			}
			else if (QueryTypeDropDown.SelectedValue=="nlq")
			{
				if(Session["Zsgl_LoginUserYx"].ToString()!="")
				{
					DataTable dt=new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S6ssnlqgl' and yxsh='"+Session["Zsgl_LoginUserYx"].ToString()+"'").Tables[0];

					if ( dt.Rows.Count > 0)
					{
						try
						{
							if (dt.Rows[0]["czzt"].ToString() == "0")
							{
								SubmitLinkButton.Enabled = false;
								mdplqfs.Enabled = false;
								mdplqlb.Enabled = false;
								mdplqzy.Enabled = false;
								mdpds.Enabled = false;
								mjxj.Enabled = false;

								dgData.Columns[15].Visible=false;
								dgData.Columns[16].Visible=false;
								
							}
							else
							{
								e.Item.Cells[15].Visible=false;
								e.Item.Cells[16].Visible=true;
							}
						}
						catch{}
				
					}
				}
				else
				{	
					e.Item.Cells[15].Visible=false;
					e.Item.Cells[16].Visible=true;	
					

				}

				// Maps the stored value in lbllqfs to a drop-down value: "1", "2" or "3" become
				// "1" and "0" becomes "2"; any other value is passed through unchanged. For
				// example, a stored "3" selects "1".
				string lqjgm="";
				try
				{
					Label mlbllqfs=(Label)e.Item.FindControl("lbllqfs");
					Label mlbllqlb=(Label)e.Item.FindControl("lbllqlb");
					Label mlbllqzy=(Label)e.Item.FindControl("lbllqzy");
					Label mlblds=(Label)e.Item.FindControl("lblds");
					Label mlbjxj=(Label)e.Item.FindControl("lbljxj");

					lqjgm=mlbllqfs.Text;
					if(lqjgm=="2" || lqjgm=="3" || lqjgm=="1")
					{
						lqjgm="1";
						// Within this branch the query mode is always "nlq", so a mapped "1"
						// disables all five lists.
						if(QueryTypeDropDown.SelectedValue=="nlq")
						{
							mdplqfs.Enabled=false;
							mdplqlb.Enabled = false;
							mdplqzy.Enabled=false;
							mdpds.Enabled=false;
							mjxj.Enabled=false;
						}
						else
						{
							mdplqfs.Enabled=true;
							mdplqlb.Enabled = true;
							mdplqzy.Enabled=true;
							mdpds.Enabled=true;
							mjxj.Enabled=true;
						}
					}
					if(lqjgm=="0")
					{
						lqjgm="2";

						mdplqlb.Enabled=false;
						mdplqzy.Enabled=false;
						mdpds.Enabled=false;
						mjxj.Enabled=false;
					}


					// The stored category, major, tutor and scholarship come from hidden labels in
					// the row; a missing label throws, and the catch leaves the row as set above.
					PageCtrl.SetDrpValue(mdplqfs,lqjgm );
					PageCtrl.SetDrpValue(mdplqlb,mlbllqlb.Text.Trim());
					PageCtrl.SetDrpValue(mdplqzy,mlbllqzy.Text.Trim());
					PageCtrl.SetDrpValue(mdpds,mlblds.Text.Trim());
					PageCtrl.SetDrpValue(mjxj,mlbjxj.Text);	

				}
				catch{}

				// Applies the same mapping to the edit-mode controls and writes the mapped value
				// back into the label text before selecting it.
				try
				{
					Label lbldrplqfs=(Label)e.Item.FindControl("lbllqfs1");
					Label lbldrpkslb=(Label)e.Item.FindControl("lbllqlb1");
					Label lbldrplqzy=(Label)e.Item.FindControl("lbllqzy1");
					Label lbldrpds=(Label)e.Item.FindControl("lblds1");
					Label lbldrpjxj=(Label)e.Item.FindControl("lbljxj1");

					if (lbldrplqfs.Text=="2" || lbldrplqfs.Text=="3")
						lbldrplqfs.Text="1";

					if (lbldrplqfs.Text == "0")
						lbldrplqfs.Text = "2";

					PageCtrl.SetDrpValue(drplqfs1, lbldrplqfs.Text);
					PageCtrl.SetDrpValue(drplqlb1, lbldrpkslb.Text.Trim());
					PageCtrl.SetDrpValue(drplqzy1,lbldrplqzy.Text.Trim());
					PageCtrl.SetDrpValue(drpds1,lbldrpds.Text.Trim());
					PageCtrl.SetDrpValue(drpjxj1,lbldrpjxj.Text.Trim());

				}
				catch
				{}
			}
			#endregion

		}

	

		/// <summary>
		/// Reached from a row's drp lqfs list. It climbs from the drop-down to its TableCell and
		/// then to its DataGridItem, so the list must sit directly in a grid cell.
		/// </summary>
		protected void drplqfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            DropDownList drpsender = (DropDownList)sender;
			TableCell tabCell=(TableCell)drpsender.Parent;
			DataGridItem dgItem=(DataGridItem)tabCell.Parent;

            DropDownList mdplqlb = (DropDownList)dgItem.FindControl("drplqlb");
			DropDownList mdplqzy=(DropDownList)dgItem.FindControl("drplqzy");
			DropDownList mdpds=(DropDownList)dgItem.FindControl("drpds");			
			DropDownList mjxj=(DropDownList)dgItem.FindControl("drpjxj");
			// Only "1" enables the dependent lists; any other value resets each to its placeholder
			// at index 0 and disables it, so no earlier choice is posted.
			if(((drpsender.SelectedValue=="1")))
			{
				mdplqlb.Enabled=true;;
				mdplqzy.Enabled=true;
				mdpds.Enabled=true;
				mjxj.Enabled=true;
			}
			else
			{
                mdplqlb.SelectedIndex = 0;
                mdplqlb.Enabled = false;
				mdplqzy.SelectedIndex=0;
				mdplqzy.Enabled=false;
				mdpds.SelectedIndex=0;
				mdpds.Enabled=false;
				mjxj.SelectedIndex=0;
				mjxj.Enabled=false;

			}
            

		}

		/// <summary>
		/// Checks the new category against the row's lblbklbm value: certain pairs show a
		/// confirmation warning, and categories "12" and "23" clear and lock the scholarship list.
		/// </summary>
		protected void drplqlb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            DropDownList drpsender = (DropDownList)sender;
			TableCell tabCell=(TableCell)drpsender.Parent;			
			DataGridItem dgItem=(DataGridItem)tabCell.Parent;
			DropDownList mdrpjxj=(DropDownList)dgItem.FindControl("drpjxj");

			Label lblbklbm=((Label)dgItem.FindControl("lblbklbm"));

			if(lblbklbm.Text=="12" || lblbklbm.Text=="23")
				if(drpsender.SelectedValue=="24")				
					PageCtrl.ShowMessage(this,"该考生报考类别为定向或委培，现录取类别不是委培，请确认");
            
			// A value of "23" first takes the else branch and enables the scholarship list, then
			// the next test disables it again.
			if(drpsender.SelectedValue=="12")
			{
				mdrpjxj.SelectedIndex=0;
				mdrpjxj.Enabled=false;			
			}
			else
				mdrpjxj.Enabled=true;
			if(drpsender.SelectedValue=="23")
			{
				mdrpjxj.SelectedIndex=0;
				mdrpjxj.Enabled=false;
			}
			if(lblbklbm.Text=="11"  || lblbklbm.Text=="24" )
				if(drpsender.SelectedValue=="23")
				{
					mdrpjxj.SelectedIndex=0;
					mdrpjxj.Enabled=false;
					PageCtrl.ShowMessage(this,"该考生报考类别为非定向或自筹，现录取类别不是普通，请确认");
				}		
		}

		//加考
		protected void drplqfs1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            DropDownList drpsender = (DropDownList)sender;
			TableCell tabCell=(TableCell)drpsender.Parent;
			DataGridItem dgItem=(DataGridItem)tabCell.Parent;

			DropDownList mdplqlb=(DropDownList)dgItem.FindControl("drplqlb1");
			DropDownList mdplqzy=(DropDownList)dgItem.FindControl("drplqzy1");
			DropDownList mdpds=(DropDownList)dgItem.FindControl("drpds1");			
			DropDownList mjxj=(DropDownList)dgItem.FindControl("drpjxj1");
			if(drpsender.SelectedValue=="1")
			{
				mdplqlb.Enabled=true;;
				mdplqzy.Enabled=true;
				mdpds.Enabled=true;
				mjxj.Enabled=true;
			}
			else
			{
				mdplqlb.SelectedIndex=0;
				mdplqlb.Enabled=false;
				mdplqzy.Enabled=false;
				mdplqzy.SelectedIndex=0;
				mdpds.SelectedIndex=0;
				mdpds.Enabled=false;
				mjxj.SelectedIndex=0;
				mjxj.Enabled=false;

			}


		}
		

		/// <summary>
		/// Edit-mode version of drplqlb_SelectedIndexChanged, working on drpjxj1 and reading the
		/// same lblbklbm label.
		/// </summary>
		protected void drplqlb1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            DropDownList drpsender = (DropDownList)sender;
			TableCell tabCell=(TableCell)drpsender.Parent;
			DataGridItem dgItem=(DataGridItem)tabCell.Parent;
						
			DropDownList mdrpjxj=(DropDownList)dgItem.FindControl("drpjxj1");
			Label lblbklbm=(Label)dgItem.FindControl("lblbklbm");
			
			if(lblbklbm.Text=="12"  || lblbklbm.Text=="23")
				if(drpsender.SelectedValue=="24")				
					PageCtrl.ShowMessage(this,"该考生报考类别为定向或委培，现录取类别不是委培，请确认");

			if(drpsender.SelectedValue=="12")
			{
				mdrpjxj.SelectedIndex=0;
				mdrpjxj.Enabled=false;			
			}
			else
				mdrpjxj.Enabled=true;
			if(drpsender.SelectedValue=="23")
			{
				mdrpjxj.SelectedIndex=0;
				mdrpjxj.Enabled=false;
			}
			if(lblbklbm.Text=="11"  || lblbklbm.Text=="24" )
				if(drpsender.SelectedValue=="23")
				{
					mdrpjxj.SelectedIndex=0;
					mdrpjxj.Enabled=false;
					PageCtrl.ShowMessage(this,"该考生报考类别为非定向或自筹，现录取类别不是普通，请确认");
				}		
		}


		//更新数据
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DropDownList mdplqfs;
            DropDownList mdplqlb;
			DropDownList mdplqzy;
			DropDownList mdpds;
			DropDownList mdpjxj;

			string mksbh;
			string mdrplqlb;
			string mdrplqfs;
			string mdrpds;
			string mdrpjxj;
			string mdrplqzy;



			// The index check rejects a command item outside the grid's current rows.
			if(dgData.EditItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;

				mdplqfs=(DropDownList)e.Item.FindControl("drplqfs1");
                mdplqlb = (DropDownList)e.Item.FindControl("drplqlb1");
				mdplqzy=(DropDownList)e.Item.FindControl("drplqzy1");
				mdpds=(DropDownList)e.Item.FindControl("drpds1");
				mdpjxj=(DropDownList)e.Item.FindControl("drpjxj1");
						
			}
			else
			{
				mdplqfs=(DropDownList)e.Item.FindControl("drplqfs");
                mdplqlb = (DropDownList)e.Item.FindControl("drplqlb");
				mdplqzy=(DropDownList)e.Item.FindControl("drplqzy");
				mdpds=(DropDownList)e.Item.FindControl("drpds");
				mdpjxj=(DropDownList)e.Item.FindControl("drpjxj");
			}

			try
			{
				if(dgData.EditItemIndex>=0)
				{
					Label mlblksbh=(Label)e.Item.FindControl("lblksbh");
					mksbh=mlblksbh.Text;
					mdrplqlb=mdplqlb.SelectedValue;
					mdrplqfs=mdplqfs.SelectedValue;
					mdrpds=mdpds.SelectedValue;
					mdrplqzy=mdplqzy.SelectedValue;
					mdrpjxj=mdpjxj.SelectedValue;

					// Validation order: a status is required. Status "1" also needs a category, a
					// major and a tutor (index 0 is the placeholder). Category "24" requires a
					// scholarship, and any other category must have none.
					if(mdplqfs.SelectedValue=="")
					{
						PageCtrl.ShowMessage(this,"请选择录取状态");
						return;
					}
					if(mdplqfs.SelectedValue=="1")
					{
						if(mdplqlb.SelectedValue=="")
						{
							PageCtrl.ShowMessage(this,"请选择录取类别");
							return;
						}
						if (mdplqzy.SelectedValue=="")
						{
							PageCtrl.ShowMessage(this,"请选择录取专业!");
							return;
						}
						if(mdpds.SelectedIndex==0)
						{
							PageCtrl.ShowMessage(this,"未指定导师!");
							return;
						}
						if(mdplqlb.SelectedValue!="")
							if(mdplqlb.SelectedValue=="24")
							{
								if(mdpjxj.SelectedValue=="")
								{
									PageCtrl.ShowMessage(this,"请选择奖学金!");
									return;
								}
						
							}
							else
								if(mdpjxj.SelectedValue!="")
							{
								mdpjxj.SelectedIndex=0;
								PageCtrl.ShowMessage(this,"录取类别为定向、委培考生不可选择奖学金!");
								return;
							}
					}

					// Parameter sizes follow the procedure's nvarchar declarations: 15 for ksbh, 2
					// for the codes, 6 for tutor, lx and major.
					SqlParameter[] param = {
											   new SqlParameter("@ksbh",SqlDbType.NVarChar,15),
											   new SqlParameter("@lqlbm",SqlDbType.NVarChar,2),
											   new SqlParameter("@lqfs",SqlDbType.NVarChar,2),
											   new SqlParameter("@dsdm",SqlDbType.NVarChar,6),
											   new SqlParameter("@jxjdm",SqlDbType.NVarChar,2),
											   new SqlParameter("@lx",SqlDbType.NVarChar,6),
											   new SqlParameter("@zydm",SqlDbType.NVarChar,6),
					};
					param[0].Value = mksbh;
					// SelectedIndex -1 means the category list has no items, so an empty code is
					// sent.
					if (mdplqlb.SelectedIndex==-1)
						param[1].Value = "";
					else
						param[1].Value = mdplqlb.SelectedValue ;
					param[2].Value = mdplqfs.SelectedValue ;
					param[3].Value = mdpds.SelectedValue;
					param[4].Value = mdrpjxj ;
					// @lx combines login and query mode: department and "wlq" give "0", department
					// otherwise "1", no department and "wlq" "3", otherwise "2".
					if(Session["Zsgl_LoginUserYx"].ToString()!="")
						if(QueryTypeDropDown.SelectedValue=="wlq")
						param[5].Value = "0";
					else
						param[5].Value = "1";
					else
						if(QueryTypeDropDown.SelectedValue=="wlq")
						param[5].Value = "3";
					else
						param[5].Value = "2";
					param[6].Value = mdrplqzy;

					// The procedure's first result row carries the message in Rvalue, which is
					// shown to the user after rebinding.
					DataSet ds = new Comm().ExecuteStored("proc_zs_ss_nlqqd", param);
					DataRow dr=ds.Tables[0].Rows[0];
					string msg=dr["Rvalue"].ToString();

					this.binddata();
					PageCtrl.ShowMessage(this,msg);
				}



			}
			catch
			{
				// Any exception, such as a missing control or an empty result table, shows this
				// fixed message and leaves edit mode unchanged.
				PageCtrl.ShowMessage(this,"未将对像引入实例！");
				return;
			}
			// Reached only after a save or when no row was in edit mode; clears the edit row and
			// rebinds a second time.
			this.dgData.EditItemIndex = -1;
			this.binddata();
		
		
		}

		//删除记录
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string mksbh;
			string mdrplqlb;
			string mdrplqfs;

			string mdrpds;
			string mdrpjxj;
			string mdrplqzy;
			string lx;


			DropDownList mdplqfs=(DropDownList)e.Item.FindControl("drplqfs");
            DropDownList mdplqlb = (DropDownList)e.Item.FindControl("drplqlb");
			DropDownList mdplqzy=(DropDownList)e.Item.FindControl("drplqzy");
			DropDownList mdpds=(DropDownList)e.Item.FindControl("drpds");
			DropDownList mdpjxj=(DropDownList)e.Item.FindControl("drpjxj");
			Label mlblksbh=(Label)e.Item.FindControl("lblksbh");
			mksbh=mlblksbh.Text;
			mdrplqlb=mdplqlb.SelectedValue;
			mdrplqfs=mdplqfs.SelectedValue;
			mdrpds=mdpds.SelectedValue;
			// lx holds the selected major and is sent as @zydm, while @lx gets the computed code
			// below.
			lx=mdplqzy.SelectedValue;
			mdrplqzy = mdplqzy.SelectedValue;
			mdrpjxj = mdpjxj.SelectedValue;
			if(mdplqfs.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择录取状态");
				return;
			}
			if(mdplqfs.SelectedValue=="1")
			{
				if(mdplqlb.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"请选择录取类别");
					return;
				}
				if (mdplqzy.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"请选择录取专业!");
					return;
				}
				if(mdpds.SelectedIndex==0)
				{
					PageCtrl.ShowMessage(this,"未指定导师!");
					return;
				}
					
				if(mdplqlb.SelectedValue!="")
					if(mdplqlb.SelectedValue=="24")
					{
						if(mdpjxj.SelectedValue=="")
						{
							PageCtrl.ShowMessage(this,"请选择奖学金!");
							return;
						}			
					}
					else
						if(mdpjxj.SelectedValue!="")
					{
						mdpjxj.SelectedIndex=0;
						PageCtrl.ShowMessage(this,"录取类别为定向、委培考生不可选择奖学金!");
						return;
					}
			}
			SqlParameter[] param = {
									   new SqlParameter("@ksbh",SqlDbType.NVarChar,15),
									   new SqlParameter("@lqlbm",SqlDbType.NVarChar,2),
									   new SqlParameter("@lqfs",SqlDbType.NVarChar,2),
									   new SqlParameter("@dsdm",SqlDbType.NVarChar,6),
									   new SqlParameter("@jxjdm",SqlDbType.NVarChar,2),
									   new SqlParameter("@lx",SqlDbType.NVarChar,6),
									   new SqlParameter("@zydm",SqlDbType.NVarChar,6),
								   };
			param[0].Value = mksbh;
			if (mdplqlb.SelectedIndex==-1)
				param[1].Value = "";
			else
				param[1].Value = mdplqlb.SelectedValue;
			param[2].Value = mdplqfs.SelectedValue ;
			param[3].Value = mdpds.SelectedValue;
			param[4].Value = mdrpjxj ;
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				if(QueryTypeDropDown.SelectedValue=="wlq")
				param[5].Value = "0";
			else
				param[5].Value = "1";
			else
				if(QueryTypeDropDown.SelectedValue=="wlq")
				param[5].Value = "3";
			else
				param[5].Value = "2";
			param[6].Value = lx;

			DataSet ds = new Comm().ExecuteStored("proc_zs_ss_nlqqd", param);
			DataRow dr=ds.Tables[0].Rows[0];
			string msg=dr["Rvalue"].ToString();

			this.binddata();
			PageCtrl.ShowMessage(this,msg);
		}

		/// <summary>
		/// binddata runs first so the current filters are stored in Session before moving on to
		/// AdmissionSubmitPage.aspx.
		/// </summary>
		private void btntj_Click(object sender, System.EventArgs e)
		{
			this.binddata() ;		
			Response.Redirect("AdmissionSubmitPage.aspx");
		}

		private void drpcxfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.binddata() ;
		}

		/// <summary>
		/// Rebinding after setting EditItemIndex makes ItemDataBound fill the edit-template
		/// controls ending in 1 for that row.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex = e.Item.ItemIndex ;
			this.binddata();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex = -1 ;
			this.binddata();
		}

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.binddata() ;

		}

		
		//高级打印接口
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			Session["yxsh"]=CollegeDropDown.SelectedValue;
			Session["yxmc"]=this.CollegeDropDown.SelectedItem.Text;
			Session["ksbhxm"]="%";		
			Session["zydm"]=MajorDropDown.SelectedValue;
			Session["ksfs"]=ExamTypeDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dynlqmd_print_ss.aspx')</script>");				

		}


		


	}
}
