/*
 * Lets a department or the admissions office enter re-examination scores for the applicants of one
 * year, department and optional major, and then lock them by submitting. The year, department and
 * major drop-downs cascade, because each list's query filters on the value selected in the list
 * before it. BindData fills an editable grid by outer-joining applicants to their score rows.
 * Saving deletes the score rows in the selected scope and reinserts one unsubmitted row per grid
 * row in a single SQL batch. Submitting flags those rows as submitted and switches the feature off
 * for the department. Session state carries the user's department, which narrows the lists, and
 * the grid page index.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using Admissions5.SystemFramework;
	using Admissions5.Component;
	using Wuqi.Webdiyer;

	/// <summary>
	/// jscjlr 的摘要说明。
	/// </summary>
	public class jscjlr_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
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
		protected System.Web.UI.WebControls.DropDownList drpyx11;
		protected System.Web.UI.WebControls.DropDownList drpzy11;
		protected System.Web.UI.WebControls.DataGrid dgData11;
		protected System.Web.UI.WebControls.DropDownList drpyx1;
		protected System.Web.UI.WebControls.DropDownList drpzy1;
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
  
		protected AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton btntj;
		protected Web.WebControl.SearchNd SearchNd2;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.btntj.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region  PageLoad 事件

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				Response.Redirect("jscjlr_ss1.aspx",true);
				BindDrop();
				this.cmdAdd.Attributes.Add("onclick","return confirm('确定保存吗?')");
				this.btntj.Attributes.Add("onclick","return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
			
				// The condition 1=2 returns no rows, so the grid is bound to an empty result that
				// has only the column layout.
				dgData.DataSource=new Admissions5.Component.Comm().GetList("select ksbh,' ' xm,kycj,mscj,tlcj,bscj,fscj,bz from zs_ss_fscj  where 1=2").Tables[0].DefaultView;
				dgData.DataBind();
				Gnkfsz();
			}
			

		}

		/// <summary>
		/// Looks up this department's switch for the feature; the key is matched by concatenating
		/// lb and gndm. When syzt is "0", it shows a notice and sends the browser back a page.
		/// Users with an empty session department skip the check.
		/// </summary>
		private void Gnkfsz()
		{	if(Session["Zsgl_LoginUserYx"].ToString()!="")
				{
					DataTable dtgnqx=new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5ksjscjlr' and yxsh='"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0];
					if(dtgnqx.Rows.Count>0)
					{
						if(dtgnqx.Rows[0]["syzt"].ToString()=="0")
						{
							Admissions5.SystemFramework.PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
							Response.Write("<script language=javascript>history.back();</script>");
						}
					}
				}
		}
		/// <summary>
		/// The order matters: BindYx filters on the chosen year and BindZy on the chosen year and
		/// department, so each list must be bound before the next one reads its SelectedValue.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}
		private void BindNd()
		{
			// The union merges the years found in both tables and removes duplicates, and the
			// newest year comes first, so it is selected by default.
			drpnd.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
			
		}
		private void BindYx()
		{
			// A non-empty session department limits the list to that department's own entry. An
			// empty one lists every department for the year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+ SqlText(drpnd.SelectedValue) +"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+ SqlText(drpnd.SelectedValue) +"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// Only users without a fixed department get the blank "please choose" entry, whose
			// empty value selects no department.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
              drpyx.Items.Insert(0,new ListItem("--请选择--",""));

		}
		private void BindZy()
		{
			drpzy.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+ SqlText(drpnd.SelectedValue) +"' and yxsh='"+SqlText(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			// The blank first entry has the value "", which BindData reads as "all majors of the
			// department".
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 数据绑定

		private void BindData()
		{
			// *= is the legacy SQL Server left outer join, so every matching applicant appears
			// even without a score row, with null score columns in that case.
			string strSql="select a.ksbh,a.xm,b.jskm1,b.jskm2,b.tjbj,b.jscj1,b.jscj2,b.bz from zs_sbm a,zs_ss_jscj b where a.ksbh*=b.ksbh";

			// These are the same eligibility filters that cmdAdd_Click and btntj_Click use in
			// their counts and in the delete, so the grid and those checks cover one population.
			strSql=strSql+" and (a.xlm='3' or a.xlm='4' or a.kslym='6') and ksfsm<>'25' and a.fsbj='1'"; 
			strSql=strSql+" and a.yxsm='"+SqlText(drpyx.SelectedValue)+"'";
			if(drpnd.SelectedValue!="")
			{
				strSql=strSql+" and a.nd='"+SqlText(drpnd.SelectedValue)+"'";
			}
			if(drpzy.SelectedValue!="")
			{
				strSql=strSql+" and a.bkzydm='"+SqlText(drpzy.SelectedValue)+"'";
			}
			// Within a major, rows are ordered by the last five characters of ksbh.
			strSql+=" order by a.yxsm,a.ksfsm,a.bkzydm,right(a.ksbh,5)";
			DataView dv=new  Admissions5.Component.Comm().GetList(strSql).Tables[0].DefaultView;	
			lblNum.Text="信息共有：(" + dv.Table.Rows.Count + ")条";
			// The page index saved in the session, defaulting to 0, is restored before binding.
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Jscjlr_sspage"],"0").ToString());
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				// If the saved page no longer exists after the filters shrink the result, the grid
				// moves to the last page. For example, a saved index of 4 against a result that
				// fills 2 pages becomes 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();	
			}
		}
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");//鼠标移动行颜色变化
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");//鼠标移走行颜色恢复
			}
		}

		#endregion

		#region  dgData_PageIndexChanged事件
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["Jscjlr_sspage"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Writes a script that reloads the page by its own path as a fresh request, which
			// drops the current selections and the view state.
			Response.Write ("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}
		#endregion

		#region  bt开始   查询事件
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region 班级下拉菜单管理
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}
		#endregion

		#region 专业下拉菜单管理
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			BindData();
		}

		#endregion

		#region cmdAdd_Click
		/// <summary>
		/// Doubles every single quote so the value fits inside a quoted SQL literal; for example
		/// a'b becomes a''b. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
			{
				return "";
			}
			return value.Replace("'","''");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSqlcj="";
			string strSql;
			string jskm1="";
			string jskm2="";
			int jscj1=0;
			int jscj2=0;

			// Counts the eligible applicants of the year and department who have no score row yet
			// for that year.
			string strSqlbj="select count(ksbh) from zs_sbm"; 
			strSqlbj=strSqlbj + " where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsm='" + SqlText(drpyx.SelectedValue) + "'";
			strSqlbj=strSqlbj + " and fsbj='1' and ( xlm='3' or xlm='4' or kslym='6') and ksfsm<>'25'";
			strSqlbj=strSqlbj + " and ksbh not in(select ksbh from zs_ss_jscj where nd='" + SqlText(drpnd.SelectedValue) + "')";
			// Counts the eligible applicants who have no submitted score row (tjbj='1') for that
			// year.
			strSql="select count(ksbh) from zs_sbm"; 
			strSql=strSql + " where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsm='" + SqlText(drpyx.SelectedValue) + "'";
			strSql=strSql + " and fsbj='1' and ( xlm='3' or xlm='4' or  kslym='6') and ksfsm<>'25'";
			strSql=strSql + " and ksbh not in(select ksbh from zs_ss_jscj where nd='" + SqlText(drpnd.SelectedValue) + "' and tjbj='1')";
			// The save goes ahead while at least one applicant either lacks a row or lacks a
			// submitted row.
			if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar(strSqlbj))>0 || int.Parse(new Admissions5.Component.Comm().ExecuteScalar(strSql))>0)
			{
				// With a major selected, only that major's score rows are deleted. Otherwise the
				// whole department's rows for the year are removed before the reinsert.
				if(this.drpzy.SelectedValue!="")
				{
					strSqlcj="delete from zs_ss_jscj where ksbh in(select ksbh from zs_sbm where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsm='" + SqlText(drpyx.SelectedValue) + "'and bkzydm='" + SqlText(drpzy.SelectedValue) + "' and ( xlm='3' or  xlm='4' or kslym='6') and ksfsm<>'25'  and fsbj='1') ";
				}
				else
				{
					strSqlcj="delete from zs_ss_jscj where ksbh in(select ksbh from zs_sbm where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsm='" + SqlText(drpyx.SelectedValue) + "' and ( xlm='3' or xlm='4' or kslym='6') and ksfsm<>'25'  and fsbj='1') ";
				}

				foreach (DataGridItem Item in dgData.Items)
				{
						

					TextBox txtjskm1=(TextBox)Item.FindControl("txtjskm1");
					TextBox txtjskm2=(TextBox)Item.FindControl("txtjskm2");
					TextBox txtjscj=(TextBox)Item.FindControl("txtjscj");
					TextBox txtjscj2=(TextBox)Item.FindControl("txtjscj2");
					TextBox txtbz=(TextBox)Item.FindControl("txtbz");
					jskm1="";
					jskm2="";
					jscj1=0;
					jscj2=0;
					// Grid items without these controls are skipped. A blank subject stays "" and
					// a blank score becomes 0. Score text that is not an integer makes int.Parse
					// throw.
					if( txtjscj!=null && txtjscj2!=null && txtbz!=null)
					{
						if(txtjskm1.Text.Trim()!="")
						{
							jskm1=txtjskm1.Text;

						}
						if(txtjskm2.Text.Trim()!="")
						{
							jskm2=txtjskm2.Text;

						}
						if(txtjscj.Text!="")
						{
							jscj1=int.Parse(txtjscj.Text);

						}
						if(txtjscj2.Text!="")
						{
							jscj2=int.Parse(txtjscj2.Text);

						}
						// Each row is appended to the same batch with tjbj '0' (saved but not
						// submitted). ksbh is taken from the first cell's text.
						strSqlcj=strSqlcj + " insert into zs_ss_jscj select '" + SqlText(drpnd.SelectedValue) + "','" + SqlText(Item.Cells[0].Text) + "','" + SqlText(jskm1) + "','" + SqlText(jskm2) + "','" + jscj1 + "','" + jscj2 + "','0','" + SqlText(txtbz.Text) + "'";

					}


				}
			

				// The delete and all the inserts go to the database as one SQL string.
				new Admissions5.Component.Comm().ExecuteSql(strSqlcj);
				BindData();
				PageCtrl.ShowMessage(this,"保存成功");
			

			}
			else
			{
				// Both counts were zero here, so every eligible applicant already has a submitted
				// row.
				if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar(strSql))==0)
				{
					PageCtrl.ShowMessage(this,"成绩己提交");
				}
				else
				{
					PageCtrl.ShowMessage(this,"保存成功");
				}
			}
			

		}
		#endregion
		#region 数据绑定分段后
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{	
			TextBox txtjskm1=(TextBox)e.Item.FindControl("txtjskm1");
			TextBox txtjskm2=(TextBox)e.Item.FindControl("txtjskm2");
			TextBox txtjscj=(TextBox)e.Item.FindControl("txtjscj");
			TextBox txtjscj2=(TextBox)e.Item.FindControl("txtjscj2");
			TextBox txtbz=(TextBox)e.Item.FindControl("txtbz");
			if(txtjskm1!=null&&txtjskm2!=null&&txtjscj!=null&&txtjscj2!=null&&txtbz!=null)
			{	
				// On key-down, Enter (13) is rewritten to Tab (9), so pressing Enter moves to the
				// next field instead of submitting the form.
				txtjskm1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}"); 				
				txtjskm2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtjscj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtjscj2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
				txtbz.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
			}
			try
			{

					
					
				// A "1" in the eighth cell marks a submitted row: its inputs are disabled, and the
				// save and submit buttons are disabled and lose their confirm prompts. Any other
				// value re-enables them.
				if(e.Item.Cells[7].Text=="1")
				{
					
					txtjskm1.Enabled=false;
					txtjskm2.Enabled=false;
					txtjscj.Enabled=false;
					txtjscj2.Enabled=false;
					txtbz.Enabled=false;
					this.cmdAdd.Attributes.Clear();
					this.cmdAdd.Enabled=false;
					this.btntj.Attributes.Clear();
					
					this.btntj.Enabled=false;
				
				}
				else
				{
					// On header and footer items the text boxes are null, so this first assignment
					// throws before the buttons are touched. The empty catch absorbs that, leaving
					// the button state as earlier rows set it.
					txtjskm1.Enabled=true;
					txtjskm2.Enabled=true;
					txtjscj.Enabled=true;
					txtjscj2.Enabled=true; 
					this.cmdAdd.Attributes.Add("onclick","return confirm('确定保存吗?')");
					this.cmdAdd.Enabled=true;
					this.btntj.Attributes.Add("onclick","return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
					this.btntj.Enabled=true;
					txtbz.Enabled=true; 
				}
			}
			catch
			{
			}
		}
		#endregion

		/// <summary>
		/// A new year changes which departments and majors exist, so both lists are rebuilt. The
		/// grid is not rebound here.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
			BindYx();
			BindZy();
		}
		#region 提交成绩
		private void btntj_Click(object sender, System.EventArgs e)
		{
			string strSqlbj="select count(ksbh) from zs_sbm"; 
			strSqlbj+=" where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsm='" + SqlText(drpyx.SelectedValue) + "'";
			strSqlbj+=" and fsbj='1' and ( xlm='3' or xlm='4' or kslym='6') and ksfsm<>'25'";
			strSqlbj+=" and ksbh not in(select ksbh from zs_ss_jscj where nd='" + SqlText(drpnd.SelectedValue) + "')";
			string strSql="select count(ksbh) from zs_sbm"; 
			strSql+=" where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsm='" + SqlText(drpyx.SelectedValue) + "'";
			strSql+=" and fsbj='1' and ( xlm='3' or xlm='4' or kslym='6')  and ksfsm<>'25'";
			strSql+=" and ksbh not in(select ksbh from zs_ss_jscj where nd='" + SqlText(drpnd.SelectedValue) + "' and tjbj='1')";
			string strSqlcj="";
			// Submission is refused while any eligible applicant of the department still has no
			// score row.
			if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar(strSqlbj))>0)
			{
				PageCtrl.ShowMessage(this,"该院系部分学生成绩未录完，不可以提交");
			}
			else if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar(strSql))==0)
			{
               PageCtrl.ShowMessage(this,"成绩己提交");
				
			}
			else
			{
				foreach (DataGridItem Item in dgData.Items)
				{  

					// Only rows whose eighth cell reads "0", meaning saved but unsubmitted, are
					// added to the update batch.
					if(Item.Cells[7].Text=="0")
					{					
						strSqlcj=strSqlcj + "Update zs_ss_jscj set tjbj='1' where nd='" + SqlText(drpnd.SelectedValue) + "' and ksbh='" + SqlText(Item.Cells[0].Text) + "' ";
					}
				}
				new Admissions5.Component.Comm().ExecuteSql(strSqlcj);
				BindData();
				PageCtrl.ShowMessage(this,"提交成功！");
             // Sets czzt to '0' for this department in the same switch table that Gnkfsz reads.
             new Admissions5.Component.Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='"+SqlText(this.drpyx.SelectedValue)+"' and lb='S5' and gndm='ksjscjlr'");
			}
		}

		#endregion

	}
}
