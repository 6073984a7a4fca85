/*
 * Lets staff enter, save and finally submit retest scores for admission candidates, with the
 * candidates filtered by department (drpyx), major (drpzy) and exam mode (drpksfs). On the first
 * request the page fills the drop-downs and shows an empty grid. Filter changes, Image3 and paging
 * all rebuild the grid through BindData. cmdAdd checks the typed scores, then deletes and
 * reinserts the unsubmitted rows in zs_bs_fscj. btntj sets tjbj to '1' once every score is
 * present, and cmdPint passes a query through session to a print page. The handlers share the
 * session keys Zsgl_LoginUserYx and Fscjlr_bspage and fixed grid cell positions (1, 4, 6), which
 * must match the page markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Retest
{
	/// <summary>
	/// Fscjlr_bs 的摘要说明。
	/// </summary>
	public class Fscjlr_bs : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.LinkButton btntj;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.TextBox Textbox2;
	

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string. Every value concatenated into the
		/// queries below passes through here.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Runs setup only on the first GET; postbacks rely on view state for the drop-downs and
		/// the grid.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{			
				BindDrop();
				cmdAdd.Attributes.Add("onclick", "return confirm('确定保存吗?')");
				this.btntj.Attributes.Add("onclick", "return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
				// The condition 1=2 returns no rows but keeps the column schema, so the grid
				// renders empty until a filter or Image3 triggers BindData.
				dgData.DataSource = new Comm().GetList("select ksbh,' ' xm,cscj,fscj,zhcj,bz from zs_bs_fscj  where 1=2").Tables[0].DefaultView;
				dgData.DataBind();
				this.Gnkfsz();

			}
		}
		/// <summary>
		/// Feature switch for department users. When Zsgl_LoginUserYx is non-empty, it reads the
		/// row whose lb+gndm concatenation equals 'B1ksfscjlr' for that department; syzt "0" shows
		/// a message and sends the browser back. If there is no row, or the session value is empty,
		/// the page stays usable. The session key must exist, because ToString is called on it.
		/// </summary>
		private void Gnkfsz()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1ksfscjlr' and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0];
				if(dt.Rows.Count>0)
				{
					if(dt.Rows[0]["syzt"].ToString()=="0")
					{
						PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
						Response.Write("<script language=javascript>history.back();</script>");
						return;
					}
				}
			}
		}
		/// <summary>
		/// Order matters: BindZy reads drpyx.SelectedValue, so the departments must be bound first.
		/// </summary>
		private void BindDrop()
		{
			this.BindYx();
			this.BindZy();
			this.BindKsfs();
		}
		private void BindKsfs()
		{
			drpksfs.DataSource = new Comm().GetList("select * from dm_ksfs_bs").Tables[0].DefaultView;
			drpksfs.DataTextField = "dmmc";
			drpksfs.DataValueField = "dm";
			drpksfs.DataBind();
			// The empty value of the placeholder means "no filter" in BindData and cmdPint.
			drpksfs.Items.Insert(0,new ListItem("--请选择--", ""));
		}
		private void BindYx()
		{
			// A department user sees only departments matching their own code through LIKE.
			// Everyone else sees all departments.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			// Only users without a department get the placeholder. For the others the first
			// department stays selected, so the "choose a department" checks in cmdAdd and btntj
			// always pass.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			drpyx.Items.Insert(0,new ListItem("--请选择--", ""));
		}
		private void BindZy()
		{
			// Lists majors of the selected department; when the department placeholder ("") is
			// selected, no rows match and only the placeholder remains.
			drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='" + SqlText(drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField = "zymc";
			drpzy.DataValueField = "zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--", ""));
		}
		private void BindData()
		{
		    
			// Uses correlated subqueries for names, the stored retest score and the submit flag.
			// In the tjbj subquery, ISNULL turns a null flag into '0' only when a score row
			// exists; a candidate with no row yields NULL.
			string sql = "select yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.bkyxsm),";
			sql += "ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),a.ksbh,a.xm,b.zf cscj,";
			sql += "fscj=(select fscj from zs_bs_fscj where ksbh=a.ksbh),";
			sql += "tjbj=(select isnull(tjbj,'0') from zs_bs_fscj where ksbh=a.ksbh)";
			// The *= legacy outer join keeps candidates who have no initial score in v_zs_bs_cjk.
			// Rows are limited to fsbj='1' and to the rxjj and application date window of the
			// zs_bszsbmsz row where currentxq='1'.
			sql += " from zs_bbk a,v_zs_bs_cjk b where a.ksbh*=b.ksbh and fsbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			//院系
			if(drpyx.SelectedValue!="")
			{
				sql = sql + " and bkyxsm='" + SqlText(drpyx.SelectedValue) + "'";
			}
			//专业
			if(drpzy.SelectedValue!="")
			{
				sql = sql + " and bkzydm='" + SqlText(drpzy.SelectedValue) + "'";
			}
			if(drpksfs.SelectedValue!="")
			{
				sql = sql + " and a.ksfsm='" + SqlText(drpksfs.SelectedValue) + "'";
			}
			//加入排序
			sql = sql + " order by  bkyxsm,ksfsm,bkzydm,right(a.ksbh,5)";
			DataView dvNews = new Comm().GetList(sql).Tables[0].DefaultView;
			lblNum.Text = "信息共有：("+dvNews.Table.Rows.Count+")条";
			// Restores the page chosen in dgData_PageIndexChanged, with "0" given to Tools.IsNull
			// for the empty case; the index survives filter changes.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Fscjlr_bspage"],"0").ToString());
			dgData.DataSource = dvNews;
			// If a narrower filter leaves fewer pages than the saved index (say page 5 saved, 2
			// pages now), DataBind throws, and the grid is rebound on the last page reported by
			// PageCount.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex!=-1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and control handlers are
			// attached before the page lifecycle raises them.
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
			this.drpksfs.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.btntj.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			
			
			this.Image3.ServerClick+=new ImageClickEventHandler(Image3_ServerClick);			
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}

	
		#endregion
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{   
			// BindData reads the page index from session rather than from the event, so it is
			// stored first.
			Session["Fscjlr_bspage"]=e.NewPageIndex;
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page by script on its bare path, dropping view state;
			// CurrentExecutionFilePath carries no query string.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>"); 
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			cmdPint.Visible=true;
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound first, so BindData filters on the new department with the major
			// reset to the placeholder.
			cmdPint.Visible=true;
			this.BindZy();
			this.BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cmdPint.Visible=true;
			this.BindData();
		}

		private bool IsGnClosed()
		{
			// Same lookup as Gnkfsz, but returns a flag so the postback handlers can refuse to
			// act. It is true only when the row exists and syzt is "0".
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1ksfscjlr' and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0];
				if(dt.Rows.Count>0 && dt.Rows[0]["syzt"].ToString()=="0")
					return true;
			}
			return false;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(IsGnClosed())
			{
				PageCtrl.ShowMessage(this,"该功能已关闭,请与招生办联系！");
				return;
			}
			if(drpyx.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择院系");
			}
			else
			{
				// First pass: every non-empty box that decimal.Parse rejects adds a line to msg. A
				// single bad entry aborts the whole save, and nothing is written.
				string msg="";
				foreach(DataGridItem dgi in dgData.Items)
				{
					TextBox txt = (TextBox)dgi.FindControl("txtfscj");
					string xm = dgi.Cells[1].Text;
					if(txt!=null && txt.Text.Trim()!="")
					{
						try
						{
							decimal De = decimal.Parse(txt.Text);
						}
						catch
						{
							msg = msg + "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
						}
					}
				
				}
				if(msg.Length>0)
				{
					PageCtrl.ShowMessage(this,msg);
				}
				else
				{
					string strSql="";
					// Starts with '' so the IN list is never empty; unsubmitted rows K1 and K2
					// give '','K1','K2'. Rows whose cell 6 is "1" (submitted) are left out, so
					// their stored scores are not deleted.
					string ksbhList="''";
					foreach(DataGridItem dgi in dgData.Items)
					{
						if(dgi.Cells[6].Text!="1")
							ksbhList = ksbhList + ",'" + SqlText(dgi.Cells[1].Text) + "'";
					}
					// strSqErr and strSqErrSh both count the department's retest candidates (fsbj
					// '1') without a submitted score row.
					string strSqErr="select count(ksbh) from zs_bbk";
					strSqErr = strSqErr + " where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'";
					strSqErr = strSqErr + " and fsbj='1'";
					strSqErr = strSqErr + " and ksbh not in(select ksbh from zs_bs_fscj where tjbj='1')";
					string strSqErrSh = "select count(ksbh) from zs_bbk";
					strSqErrSh = strSqErrSh + " where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'";
					strSqErrSh = strSqErrSh + " and fsbj='1'";
					strSqErrSh = strSqErrSh + " and ksbh not in(select ksbh from zs_bs_fscj where tjbj='1')";
					if(int.Parse(new Comm().ExecuteScalar(strSqErr))>0)
					{
						// Removes existing score rows for the grid's unsubmitted candidates,
						// narrowed by department plus major and/or exam mode when selected, so the
						// inserts below do not duplicate them.
						if(drpzy.SelectedValue!="" && drpksfs.SelectedValue!="")
						{
							new Comm().ExecuteSql("delete from zs_bs_fscj where ksbh in(select ksbh from zs_bbk where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'" + "and bkzydm='" + SqlText(drpzy.SelectedValue) + "' and ksfsm='" + SqlText(drpksfs.SelectedValue) + "' and fsbj='1') and ksbh in(" + ksbhList + ")");
						}
						else if(drpzy.SelectedValue!="")
						{
							new Comm().ExecuteSql("delete from zs_bs_fscj where ksbh in(select ksbh from zs_bbk where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'" + "and bkzydm='" + SqlText(drpzy.SelectedValue) + "' and fsbj='1') and ksbh in(" + ksbhList + ")");
						}
						else if(drpksfs.SelectedValue!="")
						{
							new Comm().ExecuteSql("delete from zs_bs_fscj where ksbh in(select ksbh from zs_bbk where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'" + " and ksfsm='" + SqlText(drpksfs.SelectedValue) + "' and fsbj='1') and ksbh in(" + ksbhList + ")");
						}
						else
							new Comm().ExecuteSql("delete from zs_bs_fscj where ksbh in(select ksbh from zs_bbk where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'" + " and fsbj='1') and ksbh in(" + ksbhList + ")");

						foreach(DataGridItem dgi in dgData.Items)
						{
							if(dgi.Cells[6].Text=="1")
								continue;
							// Normalizes the entry through decimal, so "085.50" is stored as
							// "85.50"; a blank box is stored as "0".
							TextBox txt = (TextBox)dgi.FindControl("txtfscj");
							if(txt!=null)
							if(txt.Text.Trim()!="")
								txt.Text = decimal.Parse(txt.Text).ToString();
							else
								txt.Text = "0";

							// The initial score in cell 4 must parse as an int. A blank or
							// fractional value such as "78.5" throws and leaves 0.
							int cscj = 0;
							try
							{
								cscj = int.Parse(dgi.Cells[4].Text);
							}
							catch{}
							// Positional insert (ksbh, initial score, retest score, '0', null,
							// null, '0'), so it depends on the column order of zs_bs_fscj. All
							// rows go to the database in one batch at 341.
							strSql = strSql + " insert into zs_bs_fscj select '" + SqlText(dgi.Cells[1].Text) + "','" + cscj + "','" + SqlText(txt.Text) + "'," ;
							strSql = strSql + "'0',null,null,'0'";
						}
						new Comm().ExecuteSql(strSql);
						this.BindData();
						PageCtrl.ShowMessage(this,"保存成功");
					}
					else if(int.Parse(new Comm().ExecuteScalar(strSqErrSh))==0)
					{
						PageCtrl.ShowMessage(this,"成绩己提交");
					}
					else
					{
						PageCtrl.ShowMessage(this,"保存成功");
					}
				}
			}		
		}

		/// <summary>
		/// Per-row setup: Enter is rewritten to Tab (keyCode 9) so it moves to the next box instead
		/// of submitting the form.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			
			TextBox txt = (TextBox)e.Item.FindControl("txtfscj");
			if(txt!=null)
			{
				txt.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
			}
			// Rows without txtfscj, such as the header, throw on txt.Enabled and hit the empty
			// catch before the buttons change. For data rows the last bound row decides the
			// buttons: [unsubmitted, submitted] leaves them disabled, [submitted, unsubmitted]
			// enables them.
			try
			{
				if(e.Item.Cells[6].Text=="1")
				{
					txt.Enabled = false;
					cmdAdd.Attributes.Clear();
					cmdAdd.Enabled=false;
					btntj.Attributes.Clear();
					btntj.Enabled=false;
				}
				else
				{
					txt.Enabled = true;
					cmdAdd.Attributes.Add("onclick", "return confirm('确定保存吗?')");
					cmdAdd.Enabled=true;
					this.btntj.Attributes.Add("onclick", "return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
					btntj.Enabled=true;
				}
			}
			catch{}
		}

		private void btntj_Click(object sender, System.EventArgs e)
		{
			if(IsGnClosed())
			{
				PageCtrl.ShowMessage(this,"该功能已关闭,请与招生办联系！");
				return;
			}
			if(drpyx.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择院系");
			}
			else
			{
				// Same decimal check as cmdAdd, but no scores are written here; only the stored
				// rows are examined.
				string msg="";
				foreach(DataGridItem dgi in dgData.Items)
				{
					TextBox txt = (TextBox)dgi.FindControl("txtfscj");
					string xm = dgi.Cells[1].Text;
					if(txt!=null && txt.Text.Trim()!="")
					{
						try
						{
							decimal De = decimal.Parse(txt.Text);
						}
						catch
						{
							msg = msg + "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
						}
					}
				
				}
				if(msg.Length>0)
				{
					PageCtrl.ShowMessage(this,msg);
				}
				else
				{
					// Blocks submission if any department candidate with exam mode '11' has no
					// score row, or if any stored score row for the department has a null fscj
					// (strshSql).
					string strSqErr="select count(ksbh) from zs_bbk";
					strSqErr = strSqErr + " where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'";
					strSqErr = strSqErr + " and fsbj='1' and ksfsm='11' ";
					strSqErr = strSqErr + " and ksbh not in(select ksbh from zs_bs_fscj)";
					string strSql="";
					string strSqErrSh = "select count(ksbh) from zs_bbk";
					strSqErrSh = strSqErrSh + " where bkyxsm='" + SqlText(drpyx.SelectedValue) + "'";
					strSqErrSh = strSqErrSh + " and fsbj='1'";
					strSqErrSh = strSqErrSh + " and ksbh not in(select ksbh from zs_bs_fscj where tjbj='1')";
					string strshSql = "select count(ksbh) from zs_bs_fscj where 1=1";
					strshSql = strshSql + " and ksbh in(select ksbh from zs_bbk where bkyxsm='" + SqlText(drpyx.SelectedValue) + "' and fsbj='1') and fscj is null";
					if(int.Parse(new Comm().ExecuteScalar(strSqErr))>0 || int.Parse(new Comm().ExecuteScalar(strshSql))>0)
					{
						PageCtrl.ShowMessage(this,"该院系部分学生成绩未录完，不可以提交");
					}
					else if(int.Parse(new Comm().ExecuteScalar(strSqErrSh))==0)
					{
						PageCtrl.ShowMessage(this,"成绩己提交");
					}
					else
					{
						// Flags the visible rows whose cell 6 is "0", then every score row of the
						// department's retest candidates, including ones on other grid pages or
						// outside the current filters.
						foreach(DataGridItem dgi in dgData.Items)
						{
							if(dgi.Cells[6].Text=="0")
								strSql = strSql + "Update zs_bs_fscj set tjbj='1' where ksbh='" + SqlText(dgi.Cells[1].Text) + "'";
						}
						strSql = strSql + " Update zs_bs_fscj set tjbj='1' where ksbh in(select ksbh from zs_bbk where bkyxsm='" + SqlText(drpyx.SelectedValue) + "' and fsbj='1')";
						new Comm().ExecuteSql(strSql);
						this.BindData();
						PageCtrl.ShowMessage(this,"提交成功！");
						// Writes czzt '0' to the same zs_ss_zykfsz row that Gnkfsz reads through
						// lb+gndm.
						new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + SqlText(drpyx.SelectedValue) + "' and lb='B1' and gndm='ksfscjlr'");
					}
				}
			}		
		}

		/// <summary>
		/// Builds the print query like BindData, adding category, major name and bkbdxm, but
		/// without the current-term and date limits. It hands the query and the department to
		/// dyfshzb_bs_print.aspx through the dyfshzb_* session keys.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			string strSql = "select a.ksbh,a.xm,bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
			strSql += "yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.bkyxsm),";
			strSql += "zymc=(select zymc from zs_bs_zydm where yxsh=a.bkyxsm and zydm=a.bkzydm),";
			strSql += "ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),a.bkbdxm,b.zf cscj,";
			strSql += "fscj=(select fscj from zs_bs_fscj where ksbh=a.ksbh)";
			strSql += " from zs_bbk a,v_zs_bs_cjk b where a.ksbh*=b.ksbh and fsbj='1'";
			//院系
			if(drpyx.SelectedValue!="")
			{
				strSql = strSql + " and bkyxsm='" + SqlText(drpyx.SelectedValue) + "'";
			}
			//专业
			if(drpzy.SelectedValue!="")
			{
				strSql = strSql + " and bkzydm='" + SqlText(drpzy.SelectedValue) + "'";
			}
			if(drpksfs.SelectedValue!="")
			{
				strSql = strSql + " and a.ksfsm='" + SqlText(drpksfs.SelectedValue) + "'";
			}
			//加入排序
			strSql = strSql + " order by  bkyxsm,ksfsm,bkzydm,right(a.ksbh,5)";
			// btntj.Enabled is false only after dgData_ItemDataBound has bound a submitted row
			// last, so it serves as the "submitted" signal. Users without a department may print
			// either way.
			if(!btntj.Enabled)//如果提交
			{
				Session["dyfshzb_bs"] = strSql;
				Session["dyfshzb_yx"] = drpyx.SelectedValue;
				Session["dyfshzb_yxmc"] = drpyx.SelectedItem.Text;
				this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('dyfshzb_bs_print.aspx')</script>");
			}
			else
			{
				if(Session["Zsgl_LoginUserYx"].ToString()!="")
				{
					PageCtrl.ShowMessage(this,"该院系成绩未提交,请提交后打印!");
				}
				else
				{
					Session["dyfshzb_bs"] = strSql;
					Session["dyfshzb_yx"] = drpyx.SelectedValue;
					Session["dyfshzb_yxmc"] = drpyx.SelectedItem.Text;
					this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('dyfshzb_bs_print.aspx')</script>");
				}
			}
		}

		/// <summary>
		/// Unlike the other filters, this only rebinds and leaves cmdPint's visibility as it is.
		/// </summary>
		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
