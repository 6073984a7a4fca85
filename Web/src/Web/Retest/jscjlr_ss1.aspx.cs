/*
 * The page lists candidates filtered by year, department and major, takes two subject scores and
 * an interview score per row, and computes composite scores from per-major weight rows in
 * zs_ss_zhcjqz. It saves each row into zs_ss_fscj and zs_ss_jscj. Session["Zsgl_LoginUserYx"]
 * decides the mode throughout: a non-empty value marks a department user, who can submit and lock
 * scores, while an empty value marks a user who sees every department and can export. The
 * dropdowns must be bound in the order year, department, major, because each query filters by the
 * selection above it.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Wuqi.Webdiyer;
	using Admissions5.Component;
	using Admissions5.SystemFramework;

	public class jscjlr_ss1 : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.LinkButton btntj;
		protected System.Web.UI.WebControls.RadioButton rdbtjks;
		protected System.Web.UI.WebControls.RadioButton rdbyzy;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		/// <summary>
		/// 页面载入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On first load the dropdowns and buttons are set up. Every request, postback or not,
			// repeats the feature-switch check in Gnkfsz.
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				cmdAdd.Attributes.Add("onclick","return confirm('确定保存吗?')");
				// A missing session key would make ToString throw, so the login step must always
				// set this key, even if only to an empty string.
				if(Session["Zsgl_LoginUserYx"].ToString() != "")
				{
					btntj.Attributes.Add("onclick","return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
					btntj.Visible = true;
					lnkToExcel.Visible = false;
				}
				else
				{
					btntj.Visible = false;
					lnkToExcel.Visible = true;
				}
				Gnkfsz();
			}
			else
				Gnkfsz();
		}

		private void Gnkfsz()
		{			
			// Only department users are checked, against the zs_ss_zykfsz row matched by the
			// concatenated lb+gndm and their department code. If there is no row, access stays
			// open.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				string cxs = "select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5ksfscjlr' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'";
				DataTable dtcxs = (new Comm()).GetList(cxs).Tables[0];
				if(dtcxs.Rows.Count > 0)
				{
					// When syzt is "0" the browser is sent back. On a postback Response.End also
					// stops the request before any click handler runs. On first load the page
					// still renders behind the script.
					if(dtcxs.Rows[0]["syzt"].ToString() == "0")
					{
						PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
						Response.Write("<script language=javascript>history.back();</script>");
						if (Page.IsPostBack) Response.End();
					}
				}
			}
		}

		#region 绑定下拉框
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}

		/// <summary>
		/// 绑定年度
		/// </summary>
		private void BindNd()
		{
			string sql = "";
			// Years come from both registration records and zs_dwxx. The union removes duplicates,
			// and descending order makes the newest year the first item and so the default
			// selection.
			sql = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";			
			Comm Comm=new Comm();
	
			drpnd.DataSource = Comm.GetList(sql).Tables[0].DefaultView;
			drpnd.DataTextField ="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindYx()
		{
			// A department user's list holds only their own code. The blank "--请选择--" entry is
			// added only for users without a department, so a department user always has a
			// department selected.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				string sql = "select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + 
							"' and nd='" + drpnd.SelectedValue.Replace("'","''") + "' order by yxsh";
				drpyx.DataSource = (new Comm()).GetList(sql).Tables[0].DefaultView;
				drpyx.DataTextField= "yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				string sql = "select * from zs_ss_yxsh where nd='" + drpnd.SelectedValue.Replace("'","''") + "' order by yxsh";

				drpyx.DataSource = (new Comm()).GetList(sql).Tables[0].DefaultView;
				drpyx.DataTextField= "yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString() == "")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			string strsql="";
			
			// The blank first entry stands for all majors, because BindData adds no major filter
			// when the selected value is empty.
			strsql="select zydm,zymc from zs_ss_zydm where nd='" + drpnd.SelectedValue.Replace("'","''") + "' and yxsh='" + drpyx.SelectedValue.Replace("'","''") + "' order by zydm";
			Comm Comm=new Comm();
		
			drpzy.DataSource=Comm.GetList(strsql).Tables[0].DefaultView;
			drpzy.DataTextField= "zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		/// <summary>
		/// 绑定学生信息
		/// </summary>
		private void BindData()
		{
			// The query is a union of two halves with the same columns and filters. The first half
			// takes candidates whose ksfsm is not '22', requiring a v_zs_ss_cjk row and fsbj='1'.
			// The second half takes ksfsm '22' candidates through the outer join *=, so they are
			// listed even without a v_zs_ss_cjk row.
			string strsql=" select * from ( select a.nd,a.yxsm,a.bkzydm,a.ksbh,a.xm,b.zf cscj,a.ksfsm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),xsmc=(select yxmc from zs_ss_yxsh where nd=a.nd and yxsh=a.yxsm),zymc=(select zymc from zs_ss_zydm where nd=a.nd and yxsh=a.yxsm and zydm=a.bkzydm),";
				 strsql=strsql+"zhcj=(select zhcj from zs_ss_fscj where ksbh=a.ksbh),fscj=(select fscj from zs_ss_fscj where ksbh=a.ksbh),";
				 strsql=strsql+"mscj=(select mscj from zs_ss_fscj where ksbh=a.ksbh),";
				 strsql=strsql+"tjbj=(select isnull(tjbj,'0') from zs_ss_fscj where ksbh=a.ksbh),";
				 strsql=strsql+"jscj1=(select jscj1  from zs_ss_jscj where ksbh=a.ksbh),";
				 strsql=strsql+"jscj2=(select jscj2 from zs_ss_jscj where ksbh=a.ksbh), ";
				 strsql=strsql+"jskm1=(select jskm1 from zs_ss_jscj where ksbh=a.ksbh), ";
				 // px is '1' when the candidate's bkdwdm equals the unit code in zs_dwxx. It is
				 // used only for ordering.
				 strsql=strsql+"jskm2=(select jskm2 from zs_ss_jscj where ksbh=a.ksbh) ,case when a.bkdwdm=(select dwdm from zs_dwxx) then '1' else '0' end px ";
				 strsql=strsql+" from zs_sbm a,v_zs_ss_cjk b where a.ksbh=b.ksbh and fsbj='1' and ksfsm<>'22' ";
				 // A filter is appended only when its dropdown has a value, so a blank selection
				 // leaves that field unrestricted.
				 if(drpnd.SelectedValue!="")
					 strsql=strsql+" and nd='"+drpnd.SelectedValue.Replace("'","''")+"'";
				 if(drpyx.SelectedValue!="")
					 strsql=strsql+" and yxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
				 if(drpzy.SelectedValue!="")
					 strsql=strsql+" and bkzydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
				 // One radio button keeps only candidates of this unit and the other only those of
				 // other units. With neither checked, both kinds are listed.
				 if(rdbyzy.Checked)
					 strsql=strsql+" and a.bkdwdm=(select dwdm from zs_dwxx)";
				 if(rdbtjks.Checked)
					 strsql=strsql+" and a.bkdwdm!=(select dwdm from zs_dwxx)";
				 strsql=strsql+" union  select a.nd,a.yxsm,a.bkzydm,a.ksbh,a.xm,b.zf cscj,a.ksfsm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),xsmc=(select yxmc from zs_ss_yxsh where nd=a.nd and yxsh=a.yxsm),zymc=(select zymc from zs_ss_zydm where nd=a.nd and yxsh=a.yxsm and zydm=a.bkzydm),";
				strsql=strsql+"zhcj=(select convert(numeric(7,2),zhcj) from zs_ss_fscj where ksbh=a.ksbh),fscj=(select fscj from zs_ss_fscj where ksbh=a.ksbh),";
				strsql=strsql+"mscj=(select mscj from zs_ss_fscj where ksbh=a.ksbh),";
				strsql=strsql+"tjbj=(select isnull(tjbj,'0') from zs_ss_fscj where ksbh=a.ksbh),";
				strsql=strsql+"jscj1=(select jscj1  from zs_ss_jscj where ksbh=a.ksbh),";
				strsql=strsql+"jscj2=(select jscj2 from zs_ss_jscj where ksbh=a.ksbh), ";
				strsql=strsql+"jskm1=(select jskm1 from zs_ss_jscj where ksbh=a.ksbh), ";
				strsql=strsql+"jskm2=(select jskm2 from zs_ss_jscj where ksbh=a.ksbh),case when a.bkdwdm=(select dwdm from zs_dwxx) then '1' else '0' end px  ";
				strsql=strsql+" from zs_sbm a,v_zs_ss_cjk b where a.ksbh*=b.ksbh and ksfsm='22' ";
				if(drpnd.SelectedValue!="")
					strsql=strsql+" and nd='"+drpnd.SelectedValue.Replace("'","''")+"'";
				if(drpyx.SelectedValue!="")
					strsql=strsql+" and yxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
				if(drpzy.SelectedValue!="")
					strsql=strsql+" and bkzydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
				if(rdbyzy.Checked)
					strsql=strsql+" and a.bkdwdm=(select dwdm from zs_dwxx)";
				if(rdbtjks.Checked)
					strsql=strsql+" and a.bkdwdm!=(select dwdm from zs_dwxx)";
				// Rows are ordered by department, then major, then this unit's candidates first
				// through px desc, then initial score descending.
				strsql=strsql+" ) c order by  c.yxsm,c.bkzydm,c.px desc,c.cscj desc "; 
				DataView myDataView=(new Comm()).GetList(strsql).Tables[0].DefaultView;
				lblNum.Text="信息共有：("+myDataView.Table.Rows.Count+")条";	
				// The page index and sort expression come from the session keys Fscjlr_sspage and
				// Fscjlr_ss. When they are unset, the page is 0 and there is no sort.
				dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Fscjlr_sspage"],"0").ToString());
				myDataView.Sort = Tools.IsNull(Session["Fscjlr_ss"],"").ToString();
				dgData.DataSource = myDataView;				
				// A stored page index past the end makes DataBind throw. For example, index 5
				// after a narrower filter leaves 3 pages. The catch moves to the last page, index
				// 2, and binds again.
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

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();			
		}

		/// <summary>
		/// Majors are rebound before the grid, so BindData sees the blank major of the new list
		/// rather than a major from the old department.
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.btntj.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Saving requires a selected department.
			if(drpyx.SelectedValue == "")
				PageCtrl.ShowMessage(this,"请选择院系");
			else
			{
				// Every row is validated before anything is written, so one malformed score stops
				// the whole save with nothing stored.
				foreach(DataGridItem dgItem in dgData.Items)
				{
					if(!IsScore((TextBox)dgItem.FindControl("txtjscj1")) || !IsScore((TextBox)dgItem.FindControl("txtjscj2")) || !IsScore((TextBox)dgItem.FindControl("txtmscj")))
					{
						PageCtrl.ShowMessage(this,"成绩格式不正确");
						return;
					}
				}
				foreach(DataGridItem dgItem in dgData.Items)
				{
					decimal bszf;
					decimal mszf,zhcj,jsbf,msbf,fscj;
					int cscj;
					string fsql;
														
					TextBox txtjscj1,txtjscj2,txtmscj,txtjskm1,txtjskm2;
					bszf = 0;
					mszf = 0;
					msbf=0;
					zhcj = 0;
					fscj = 0;
					jsbf=0;
					cscj=0;
					txtjscj1 = (TextBox)dgItem.FindControl("txtjscj1");
					txtjscj2 = (TextBox)dgItem.FindControl("txtjscj2");
					txtmscj = (TextBox)dgItem.FindControl("txtmscj");
					txtjskm1 = (TextBox)dgItem.FindControl("txtjskm1");
					txtjskm2 = (TextBox)dgItem.FindControl("txtjskm2");
					// Cell 17 holds the ksfsm passed to the weight lookups. For '22' the initial
					// score is taken as 0, because those rows may have no v_zs_ss_cjk score. Other
					// rows need an integer in cell 5, or int.Parse throws.
					if(dgItem.Cells[17].Text=="22")
						cscj=0;
					else
						cscj=int.Parse(dgItem.Cells[5].Text);
					// A row is skipped for department users when cell 13 is "1", the same test
					// that disables its boxes in dgData_ItemDataBound. Users without a department
					// can overwrite such rows.
					if(txtjscj1!=null&&txtjscj2!=null&&txtmscj!=null&&!(Session["Zsgl_LoginUserYx"].ToString() != "" && dgItem.Cells[13].Text == "1"))
					{
						if(txtjscj1.Text=="")
							bszf=0;
						else
							bszf = decimal.Parse(txtjscj1.Text);
						if(txtjscj2.Text=="")
							mszf =0;
						else
							mszf = decimal.Parse(txtjscj2.Text);
						if(txtmscj.Text=="")
							msbf = 0;
						else
							msbf = decimal.Parse(txtmscj.Text);

						// jsbf averages the two subject scores only when the second is filled. For
						// example, 80 and 90 give 85, and 80 with a blank second gives 80. A blank
						// first with 90 gives (0+90)/2 = 45.
						if(txtjscj2.Text=="")
							jsbf=bszf;
						else
							jsbf=(bszf+mszf)/2;

						// For ksfsm '22', zhcj and fscj come from the same call and are equal.
						// Other rows take zhcj from ReturnZhcj, which includes the initial score,
						// and fscj from ReturnFsZhcj, which uses fixed 50/50 weights.
						if(dgItem.Cells[17].Text == "22")
						{
							zhcj = ReturnTmsZhcj(jsbf,msbf,dgItem.Cells[14].Text,dgItem.Cells[15].Text,dgItem.Cells[16].Text,dgItem.Cells[17].Text);
							fscj = ReturnTmsZhcj(jsbf,msbf,dgItem.Cells[14].Text,dgItem.Cells[15].Text,dgItem.Cells[16].Text,dgItem.Cells[17].Text);
						}
                        else
						{
							zhcj = ReturnZhcj(cscj,jsbf,msbf,dgItem.Cells[14].Text,dgItem.Cells[15].Text,dgItem.Cells[16].Text,dgItem.Cells[17].Text);
							fscj = ReturnFsZhcj(jsbf,msbf,dgItem.Cells[14].Text,dgItem.Cells[15].Text,dgItem.Cells[16].Text,dgItem.Cells[17].Text);
						}

						Comm comm=new Comm();
						// The delete and insert go in one batch per row and replace any earlier
						// record for that year and candidate. tjbj is written as '0' again.
						fsql = " delete from zs_ss_fscj where  nd='" + dgItem.Cells[14].Text + "' and ksbh='" + dgItem.Cells[0].Text + "' ";
						fsql = fsql + " insert into zs_ss_fscj(nd,ksbh,cscj,mscj,fscj,zhcj,tjbj)  select '" + dgItem.Cells[14].Text + "','" + dgItem.Cells[0].Text + "',";

						// A value whose text is exactly "0" is stored as NULL, so a zero is saved
						// as empty. A score parsed from "0.0" keeps its scale, prints "0.0", and
						// is stored as that text.
						if(cscj.ToString() == "0")
							fsql = fsql + " null,";
						else
							fsql = fsql + " '" + cscj + "',";

						if(msbf.ToString() == "0")
							fsql =  fsql + " null,";
						else
							fsql = fsql + " '" + msbf + "',";

						if(fscj.ToString() == "0")
							fsql = fsql + " null,";
						else
							fsql = fsql + " '" + fscj + "',";

						if(zhcj.ToString() == "0")
							fsql = fsql + " null,";
						else
							fsql = fsql + " '" + zhcj + "',";

						fsql = fsql + " '0' ";						
						
						// The subject names are trimmed and have quotes doubled. bszf and mszf
						// follow the same zero-to-NULL rule.
						fsql = fsql + " delete from zs_ss_jscj where  nd='" + dgItem.Cells[14].Text + "' and ksbh='" + dgItem.Cells[0].Text + "'";
						fsql = fsql + " insert into zs_ss_jscj(nd,ksbh,jskm1,jskm2,jscj1,jscj2 )  select '" + dgItem.Cells[14].Text + "','" + dgItem.Cells[0].Text + "','";
						fsql = fsql + txtjskm1.Text.Trim().Replace("'","''") + "','" + txtjskm2.Text.Trim().Replace("'","''") + "',";

						if(bszf.ToString() == "0")
							fsql = fsql + " null,";
						else
							fsql = fsql + " '" + bszf + "', ";

						if(mszf.ToString() == "0")
							fsql = fsql + " null";
						else
							fsql = fsql + " '" + mszf + "'";

						// Each row is executed as its own batch, so rows already written stay
						// written if a later row throws.
						comm.ExecuteSql(fsql);
					}
				}		
				PageCtrl.ShowMessage(this,"保存成功");
				// Rebinding shows the newly computed zhcj and fscj values read back from
				// zs_ss_fscj.
				BindData();
			}			
		}

		private bool IsScore(TextBox txt)
		{
			// A missing or empty box counts as valid, because the save treats a blank as zero.
			if(txt == null || txt.Text == "")
				return true;
			try
			{
				decimal.Parse(txt.Text);
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only department users get rows locked. For them, cell 13 equal to "1" disables all
			// five inputs of the row.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				TextBox txtjscj1,txtjscj2,txtmscj,txtjskm1,txtjskm2;
				txtjscj1 = (TextBox)e.Item.FindControl("txtjscj1");

				txtjscj2 = (TextBox)e.Item.FindControl("txtjscj2");
				txtmscj = (TextBox)e.Item.FindControl("txtmscj");
				txtjskm1 = (TextBox)e.Item.FindControl("txtjskm1");
				txtjskm2 = (TextBox)e.Item.FindControl("txtjskm2");
				if(e.Item.Cells[13].Text == "1")
				{
					txtjskm1.Enabled = false;
					txtjskm2.Enabled = false;
					txtjscj1.Enabled = false;
					txtjscj2.Enabled = false;
					txtmscj.Enabled = false;
				}
			}
		}
		/// <summary>
		/// 重新计算院校综合成绩 文理
		/// </summary>
		/// <returns></returns>
		private decimal ReturnZhcj(int cscj,decimal jscj,decimal mscj,string nd,string yxsh,string zydm,string ksfsm)
		{
			decimal a = 0;
			decimal b = 0;
			decimal c = 0;
			decimal zhcj = 0;
			
			string sql = "select * from zs_ss_zhcjqz where nd='" + nd + "' and yxsh='" + yxsh + "' and zydm='" + zydm + "' and ksfsm='" + ksfsm + "' ";
			DataTable dtzhcj = (new Comm()).GetList(sql).Tables[0];
			// Without a weight row for the year, department, major and ksfsm, every part stays 0.
			// The composite is then 0, which the save stores as NULL.
			if(dtzhcj.Rows.Count > 0)
			{
				// The cscjzsxs factors cancel, leaving cscj / cscjmf * zsfs * cscjxs/100. For
				// example, 350 of 500 with zsfs 100 and cscjxs 50 gives 35. With jscj 80 of 100 at
				// weight 30 and mscj 90 of 100 at weight 20, b is 24 and c is 18, so the total is
				// 77.
				a=decimal.Parse(cscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["cscjzsxs"].ToString())/(decimal.Parse(dtzhcj.Rows[0]["cscjmf"].ToString())/decimal.Parse(dtzhcj.Rows[0]["cscjzsxs"].ToString()))* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["cscjxs"].ToString())/100);
				b=decimal.Parse(jscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["zykjscjmf"].ToString())* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["zykjscjxs"].ToString())/100);
				c=decimal.Parse(mscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["mscjmf"].ToString())* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["mscjxs"].ToString())/100);
			}
			zhcj = a+b+c;
			
			// The sum is rounded to two decimal places before it is returned.
			return decimal.Round(zhcj,2);
		}

		#region 重新计算体育院校专业综合
		/// <summary>
		/// 体育
		/// </summary>
		/// <param name="jscj"></param>
		/// <param name="mscj"></param>
		/// <param name="nd"></param>
		/// <param name="yxsh"></param>
		/// <param name="zydm"></param>
		/// <param name="ksfsm"></param>
		/// <returns></returns>
		private decimal ReturnFsZhcj(decimal jscj,decimal mscj,string nd,string yxsh,string zydm,string ksfsm)
		{
			decimal a = 0;
			decimal b = 0;
			decimal zhcj = 0;

			// Only the full marks come from the weight row. The weights and the total are replaced
			// by the constants 50, 50 and 100, so the result is the mean of the two percentages.
			// For example, 80 of 100 and 90 of 100 give 40 + 45 = 85.
			string sql = " select '50'zykjscjxs,'50'mscjxs,zykjscjmf,mscjmf,'100' zsfs  from zs_ss_zhcjqz where nd='" + nd + "' and yxsh='" + yxsh + "' and zydm='" + zydm + "' and ksfsm='" + ksfsm + "' ";
			DataTable dtzhcj = (new Comm()).GetList(sql).Tables[0];
			if(dtzhcj.Rows.Count > 0)
			{
				a=decimal.Parse(jscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["zykjscjmf"].ToString())* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["zykjscjxs"].ToString())/100);
				b=decimal.Parse(mscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["mscjmf"].ToString())* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["mscjxs"].ToString())/100);
			}
			zhcj = a+b;
			return decimal.Round(zhcj,2);
		}
		/// <summary>
		/// 特殊院校
		/// </summary>
		/// <param name="jscj"></param>
		/// <param name="mscj"></param>
		/// <param name="nd"></param>
		/// <param name="yxsh"></param>
		/// <param name="zydm"></param>
		/// <param name="ksfsm"></param>
		/// <returns></returns>
		private decimal ReturnTmsZhcj(decimal jscj,decimal mscj,string nd,string yxsh,string zydm,string ksfsm)
		{
			decimal a = 0;
			decimal b = 0;
			decimal zhcj = 0;

			// The stored weights and total are used here, in the same way as the last two parts of
			// ReturnZhcj, with no initial-score part.
			string sql = " select * from zs_ss_zhcjqz where nd='" + nd + "' and yxsh='" + yxsh + "' and zydm='" + zydm + "' and ksfsm='" + ksfsm + "' ";
			DataTable dtzhcj = (new Comm()).GetList(sql).Tables[0];
			if(dtzhcj.Rows.Count > 0)
			{
				a=decimal.Parse(jscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["zykjscjmf"].ToString())* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["zykjscjxs"].ToString())/100);
				b=decimal.Parse(mscj.ToString())/decimal.Parse(dtzhcj.Rows[0]["mscjmf"].ToString())* decimal.Parse(dtzhcj.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dtzhcj.Rows[0]["mscjxs"].ToString())/100);
			}
			zhcj = a+b;
			return decimal.Round(zhcj,2);
		}
		#endregion

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The grid is not rebound here. It refreshes on the next search or the next department
			// or major change.
			BindYx();
			BindZy();
		}

		private void btntj_Click(object sender, System.EventArgs e)
		{
			string fsql="";
			// dgData.Items holds only the rows of the current grid page, so only those candidates
			// are marked. Candidates never saved have no rows, so the updates change nothing for
			// them.
			foreach(DataGridItem dgItem in dgData.Items)
			{
				// After tjbj becomes '1', dgData_ItemDataBound disables the row for department
				// users, and cmdAdd_Click skips it for them.
				fsql = "  update zs_ss_fscj set tjbj='1' where nd='" + dgItem.Cells[14].Text + "' and ksbh='" + dgItem.Cells[0].Text + "' ";
				fsql = fsql + " update zs_ss_jscj set tjbj='1' where nd='" + dgItem.Cells[14].Text + "' and ksbh='" + dgItem.Cells[0].Text + "'";
				(new Comm()).ExecuteSql(fsql);
			}
			PageCtrl.ShowMessage(this,"保存成功");
			BindData();
			// This updates the zs_ss_zykfsz row for the selected department, matched by separate
			// lb and gndm columns, and sets czzt to '0'. Gnkfsz tests syzt, not czzt.
			string sql ="update zs_ss_zykfsz set czzt='0' where yxsh='" + drpyx.SelectedValue.Replace("'","''") + "' and lb='S5' and gndm='ksfscjlr'";
			(new Comm()).ExecuteSql(sql);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			SystemFramework.DbFileMapDataSet ds;
			string filename = "fscjk";
			// Each export writes into a new GUID-named folder under ../dbf, so two exports never
			// write the same file.
			string sSubDir = Guid.NewGuid().ToString("N");
			// The output is a FoxPro-type table produced by DbFileMapDataSet.
			ds = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/" + sSubDir + "/"),filename, SystemFramework.DbFileMapDataSet.TableType.Foxpro);
			string sql = "  select a.ksbh,a.xm,fsdwdm=(select dwdm from zs_dwxx),a.xxxs,";
			sql=sql+"fscj=(select fscj from zs_ss_fscj where ksbh=a.ksbh),";
			sql=sql+"jskm1=(select jskm1 from zs_ss_jscj where ksbh=a.ksbh), ";
			sql=sql+"jscj1=(select jscj1  from zs_ss_jscj where ksbh=a.ksbh),";
			sql=sql+"jskm2=(select jskm2 from zs_ss_jscj where ksbh=a.ksbh) ,";
			sql=sql+"jscj2=(select jscj2 from zs_ss_jscj where ksbh=a.ksbh)  ";
			// The export ignores the dropdowns and radio buttons. It takes the year from
			// zs_dwxx.zsnd and uses the same ksfsm '22' outer-join split as BindData.
			sql=sql+" from zs_sbm a,v_zs_ss_cjk b where a.ksbh=b.ksbh and fsbj='1' and ksfsm<>'22' and  a.nd=(select zsnd from zs_dwxx)  ";
			sql=sql+" union select a.ksbh,a.xm,fsdwdm=(select dwdm from zs_dwxx),a.xxxs, ";
			sql=sql+"fscj=(select fscj from zs_ss_fscj where ksbh=a.ksbh),";
			sql=sql+"jskm1=(select jskm1 from zs_ss_jscj where ksbh=a.ksbh), ";
			sql=sql+"jscj1=(select jscj1  from zs_ss_jscj where ksbh=a.ksbh),";
			sql=sql+"jskm2=(select jskm2 from zs_ss_jscj where ksbh=a.ksbh) ,";
			sql=sql+"jscj2=(select jscj2 from zs_ss_jscj where ksbh=a.ksbh)  ";
			sql=sql+" from zs_sbm a,v_zs_ss_cjk b where a.ksbh*=b.ksbh and ksfsm='22' and a.nd=(select zsnd from zs_dwxx)  ";
			DataSet ds1 = (new Comm()).GetList(sql);
			string url="";
			// On success a script opens the generated .dbf in a new window. Otherwise only an
			// error message is shown.
			if(ds.Convert(ds1))
			{
				url = "../dbf/" + sSubDir + "/" + filename + ".dbf";
				Response.Write("<script language=javascript>window.open('" + url + "')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}
}
