/*
 * Lists application rows from zs_tmsxxb in a paged, sortable DataGrid, filtered by department,
 * major, source and state, and lets staff move checked rows between sqshzt states 4 and 5. On the
 * first request Page_Load fills the cascading drop-downs (drpnd, then drpyx, then drpzy) and then
 * calls BindData. Postback handlers change filters, paging, sorting or rows and then call BindData
 * again. The sort expression lives in Session["Sortsqxxzbnlq_ss"] and is reapplied on every bind.
 * Batch actions gather checked ids through GetChkID, run one UPDATE per id and then rebind.
 */
namespace Web.Tmsgl{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using Wuqi.Webdiyer;
	using Admissions5.Component;
	using Admissions5.SystemFramework;

	public class RecommendedAdmissionPage2 : System.Web.UI.Page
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
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image6;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image7;
		protected System.Web.UI.WebControls.Label lblnum;
		protected System.Web.UI.WebControls.DropDownList drpksly;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
	  
		public RecommendedAdmissionPage2()
		{
		}
	 
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the selections restored on postback, so the
			// change handlers see the user's choice and not a reset list.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}


		private void BindDrop()
		{
			// Order matters: BindYx filters by drpnd.SelectedValue and BindZy by
			// drpyx.SelectedValue, and after DataBind each list selects its first item.
			BindNd();
			BindYx();
			BindZy();		
		}
		private void BindNd()
		{
			// The union merges years from zs_sbm with zs_dwxx.zsnd, and descending order makes the
			// newest year the default selection.
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindYx()
		{
			//判断是否是院系上报
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// A user whose session holds a department gets only rows matching it through LIKE,
				// and no blank option, so the grid is always filtered to that department.
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// Only unrestricted users get the blank first item, which BindData reads as no
			// department filter.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));			
		}
		private void BindZy()
		{
			// With the blank department selected, yxsh='' matches only rows whose yxsh is empty.
			drpzy.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			// The blank first item means no major filter in BindData.
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));	
		}
		private void BindData()
		{
			// The sqbh column is rendered as a link that opens djxxView.aspx in a new window;
			// doubled quotes stand for single quotes inside the SQL literal.
			string Strsql = "select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+sqbh+'&Action=view'','''','''') >'";
			Strsql += "+sqbh+'</a>'  sqbh,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),";
			// Department and major names are resolved against the year in zs_dwxx.zsnd, not the
			// year chosen in drpnd.
			Strsql += "nlqyx=(select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.lqyxsh),";
			Strsql += "nlqzy=(select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.lqzydm and yxsh=zs_tmsxxb.lqyxsh),";
			// The CASE treats a null sqshzt as '0' and labels each code from -5 to 5; any other
			// code leaves status null.
			Strsql +="case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'";
			Strsql +=" when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'";
			Strsql +=" when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'";
			Strsql +=" when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办'  when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status";
			// "where 1=1" lets every later filter be appended uniformly as " and ...".
			Strsql +=" from zs_tmsxxb where 1=1";
			if(drpyx.SelectedValue!="")
			{
				// A row belongs to the chosen department either through sqyxsh when tjbj is 0 or
				// null, or through tjyx when tjbj is 1.
				Strsql = Strsql + " and ((sqyxsh='"+SqlText(drpyx.SelectedValue)+"' and isnull(tjbj,'0')='0') or (tjyx='"+SqlText(drpyx.SelectedValue)+"' and isnull(tjbj,'0')='1'))";
			}
			if(drpzy.SelectedValue!="")
				Strsql = Strsql + " and lqzydm='" + SqlText(drpzy.SelectedValue) + "'";
			//sqshzt='4' 是录取前的状态，'5'是录取后的状态
			if(rdoys.Checked)
				Strsql +=" and isnull(sqshzt,'0')='5' and isnull(lqbj,'0')='1'";
			else
				Strsql +=" and isnull(sqshzt,'0')='4'";
			// Value "2" applies no byyx filter, "1" keeps rows whose byyx is a dwdm in zs_dwxx,
			// and any other value keeps the rest.
			if(drpksly.SelectedValue!="2")
			{
				if(drpksly.SelectedValue=="1")
					Strsql +=" and byyx in(select distinct dwdm From zs_dwxx)";
				else
					Strsql +=" and byyx not in (select distinct dwdm From zs_dwxx)";
			}
			if(txtksbh.Text.Trim()!="")
			{
				// The keyword is matched as a substring of sqbh or xm, with single quotes doubled.
				string keyword = txtksbh.Text.Replace("'","''");
				Strsql=Strsql+" and (sqbh like '%"+keyword+"%' or xm like '%"+keyword+"%')";
			}
			Strsql += " order by sqbh";
				
			DataSet ds = new Comm().GetList(Strsql);
			// The count is every matched row, not just the rows on the current page.
			lblnum.Text="记录总数：(<font color=red>"+ds.Tables[0].Rows.Count+"</font>记录)";
			// Sorting is done in memory on the DataView; an empty session value keeps the query's
			// order by sqbh.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortsqxxzbnlq_ss"],"").ToString() ;	
			this.dgData.DataSource =ds.Tables[0].DefaultView;
			// If a narrower filter leaves fewer pages than CurrentPageIndex (for example page
			// index 4 but only 2 pages), DataBind throws, and the catch moves to the last page and
			// binds again.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
			// Image6 (set to 5) shows only while rdows is checked and Image7 (back to 4)
			// otherwise, so the offered action fits the listed state.
			if(rdows.Checked)
			{
				Image6.Visible = true;
				Image7.Visible = false;
			}
			else
			{
				Image6.Visible = false;
				Image7.Visible = true;
			}
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so the hover colours apply to data
			// rows only.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			LinkButton linkbutton;
			// The delete confirmation is attached only when the row's template contains
			// LinkButton1.
			linkbutton =(LinkButton)e.Item.FindControl("LinkButton1");
			if(linkbutton!=null)
				linkbutton.Attributes.Add("onclick","return confirm('确定要删除该学生的申请信息吗?')");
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image6.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image6_ServerClick);
			this.Image7.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image7_ServerClick);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
			this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session ["Pagsqxxzbnlq_ss"] = e.NewPageIndex;
			// CurrentPageIndex must be set before BindData, because the grid pages from it during
			// binding.
			dgData.CurrentPageIndex = e.NewPageIndex;
			BindData();					
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The client-side reload to the same path drops view state, so the page runs as a
			// first request with default filters, while the sort stored in session still applies.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");	
		}
			
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound for the new department before the grid, so drpzy falls back to
			// its blank item and no stale major filter is applied.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// Arrows are first stripped from every header so that only the clicked column ends
				// up showing one.
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// The sort toggles on repeated clicks: "xm" is stored, a second click stores "xm
			// desc", and a third click matches "xm" no longer, so it stores "xm" again.
			if(Tools.IsNull(Session["Sortsqxxzbnlq_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortsqxxzbnlq_ss"] = Session["Sortsqxxzbnlq_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression ==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}				
			}
			else
			{
				Session["Sortsqxxzbnlq_ss"] = e.SortExpression ;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression ==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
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

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// Deletes by the text of the row's first cell, then rebinds.
			new Comm().ExecuteSql("delete from zs_tmsxxb where id='"+SqlText(e.Item.Cells[0].Text)+"'");
			BindData();			
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string spostr="";
			spostr=GetChkID();
			string[] str;
			int i;
			if(spostr=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				// Each id runs its own UPDATE with no transaction, so a failure partway leaves the
				// earlier rows changed.
				str=spostr.Split(",".ToCharArray());
				for(i=0;i<str.Length;i++)
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='5' where id='"+str[i].ToString()+"'");
				
				BindData();
				PageCtrl.ShowMessage(this,"审核成功!");
			}			
		}
		/// <summary>
		/// Returns the escaped second-cell ids of the checked rows on the current page, joined by
		/// commas with the trailing comma trimmed; for example ids 7 and 12 give "7,12". It returns
		/// an empty string when none are checked.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string Gid="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem row = dgData.Items[i];
				// Every data item must contain chkSel, or the cast and the Checked read fail.
				CheckBox cb = (CheckBox)row.FindControl("chkSel");
				if(cb.Checked)
					Gid=Gid+SqlText(row.Cells[1].Text)+",";
			}
			if(Gid!="")
				Gid = Gid.Substring(0,Gid.Length-1);
			return Gid;
		}

		/// <summary>
		/// Doubles single quotes for use inside SQL literals, so O'Neil becomes O''Neil; null
		/// becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
	
		
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			//选中学生修改
			//取申请状态
			string ssqzt=new Comm().ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='"+SqlText(e.Item.Cells[1].Text)+"'").ToString();
			// Codes 2, 3 and 4 only show a message; any other code redirects to sqxxedit.aspx with
			// the row's id.
			if(ssqzt=="2")
				PageCtrl.ShowMessage(this,"院系己审核中不可以撤消！");
			else if(ssqzt=="3")
				PageCtrl.ShowMessage(this,"招办确认面试中不可以撤消！");
			else if(ssqzt=="4")
				PageCtrl.ShowMessage(this,"招办审核拟录取中不可以撤消！");
			else
				Response.Redirect("sqxxedit.aspx?id="+e.Item.Cells[1].Text);
			
		}

		/// <summary>
		/// Sets the checked rows to sqshzt -5, using the same selection flow as the other batch
		/// handlers.
		/// </summary>
		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string spostr="";
			spostr=GetChkID();
			string[] str;
			int i;
			if(spostr=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				str=spostr.Split(",".ToCharArray());
				for(i=0;i<str.Length;i++)
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='-5' where id='"+str[i].ToString()+"'");
				
				BindData();
				PageCtrl.ShowMessage(this,"审核成功!");
			}	
		}

		/// <summary>
		/// Moves the checked rows back to sqshzt 4.
		/// </summary>
		private void Image5_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string spostr="";
			spostr=GetChkID();
			string[] str;
			int i;
			if(spostr=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				str=spostr.Split(",".ToCharArray());
				for(i=0;i<str.Length;i++)
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='4' where id='"+str[i].ToString()+"'");
				
				BindData();
				PageCtrl.ShowMessage(this,"撤消成功!");
			}	
		}

		/// <summary>
		/// Sets the checked rows to sqshzt 5; the button is visible while unadmitted rows are
		/// listed.
		/// </summary>
		private void Image6_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string spostr="";
			spostr=GetChkID();
			string[] str;
			int i;
			if(spostr=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				str=spostr.Split(",".ToCharArray());
				for(i=0;i<str.Length;i++)
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='5' where id='"+str[i].ToString()+"'");
				
				BindData();
				PageCtrl.ShowMessage(this,"审核成功!");
			}			
		}

		/// <summary>
		/// Moves the checked rows back to sqshzt 4; the button is visible while admitted rows are
		/// listed.
		/// </summary>
		private void Image7_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string spostr="";
			spostr=GetChkID();
			string[] str;
			int i;
			if(spostr=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				return;
			}
			else
			{
				str=spostr.Split(",".ToCharArray());
				for(i=0;i<str.Length;i++)
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='4' where id='"+str[i].ToString()+"'");
				
				
				BindData();
				PageCtrl.ShowMessage(this,"撤消成功!");
			}	
		}

	}
}
