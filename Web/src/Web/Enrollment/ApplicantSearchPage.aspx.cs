/*
 * Lists rows of zs_bbk for the intake period marked by the zs_bszsbmsz row with currentxq='1' in a
 * paged, sortable DataGrid, and exports a wider column set of the same rows to a file. Filters
 * come from the drpyx, drpzy and drpksfs dropdowns and an optional ksbh range typed into txtksdm
 * and txtjsdm. On the first request Binddrop fills the dropdowns, then BindData builds the SQL
 * from their selected values. Page number and sort expression are kept in the Session keys
 * "Pagyxxzkssjr_bs" and "Sortyxxzkssj_bs". The paging, sorting and filter handlers each update
 * that state and call BindData, which rebuilds the whole query.
 */
namespace Web.Enrollment
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;

	public class ApplicantSearchPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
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
		protected System.Web.UI.WebControls.RadioButton FirstRadio;
		protected System.Web.UI.WebControls.RadioButton SecondRadio;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.RadioButton Radiobutton1;
		protected System.Web.UI.WebControls.RadioButton Radiobutton2;
		protected System.Web.UI.WebControls.RadioButton Radiobutton3;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected string sUploadPath = "";
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected string sFileName = "";	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; on postbacks the dropdowns keep their
			// view state, and rebinding them would reset the user's selections.
			if (!this.Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}																 
		}
		private void Binddrop()
		{
			// BindYx must run before BindZy, because BindZy filters majors by drpyx.SelectedValue.
			BindYx();
			BindZy();
			//考试方式列表框
			drpksfs.DataSource = new Comm().GetList("select dmmc,dm from dm_ksfs_bs");			
			drpksfs.DataTextField="dmmc";
			drpksfs.DataValueField="dm";
			drpksfs.DataBind();
			// The placeholder has an empty value, which BindData treats as "no ksfsm filter".
			drpksfs.Items.Insert(0,new ListItem("--请选择--",""));        
		}
		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be set, because ToString is called on it directly.
			// A non-empty value restricts the list to the yxsh values matched by LIKE. Single
			// quotes are doubled so the value stays inside the SQL literal.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// Only unrestricted users get the empty placeholder. A restricted user's first
			// matching entry is therefore selected, so BindData always filters by it.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// When drpyx has the placeholder selected, yxsh='' is queried, so only rows with an
			// empty yxsh (if any) appear after the placeholder.
			drpzy.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+drpyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
        {            
					// The first column is built in SQL as an HTML anchor that opens
					// bmxxView_bs.aspx for the row's ksbh. Every quote meant for the HTML is
					// doubled inside the SQL literal.
					string strSql = "select '<a href=# onclick=javascript:window.open(''bmxxView_bs.aspx?ksbh='+ksbh+'&Action=view'','''','''') >'";
					// Any xbm other than '1', including NULL, is shown as 女.
					strSql+="+ksbh+'</a>'  ksbh,xm,case when xbm='1' then '男' else '女' end xb,";
					strSql+="ksly=(select ksly from dm_ksly_bs where kslym=a.kslym),";
					strSql+="bkyx=(select yxmc from zs_bs_yxsh where yxsh=a.bkyxsm),";
					strSql+="bkzy=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
					strSql+="bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),bkbdxm ds,";
					// Each scalar subquery reads the currentxq='1' settings row. Rows are kept
					// only when their rxjj matches it and their sqrq falls between wbksrq and
					// wbjzrq inclusive.
					strSql+="ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm) from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
					if(drpyx.SelectedValue!="")strSql+= " and a.bkyxsm='"+drpyx.SelectedValue.Replace("'","''") +"'";
					if(drpzy.SelectedValue!="")strSql+= " and a.bkzydm='"+drpzy.SelectedValue.Replace("'","''") +"'";
					if(drpksfs.SelectedValue!="")strSql+=" and a.ksfsm='"+drpksfs.SelectedValue.Replace("'","''") +"'";	
					#region 按考生编号查询
					// The range is checked only when both ends are filled in, by parsing them as
					// long. For example, start 200 and end 100 shows a message and returns without
					// rebinding, and non-numeric input does the same through the catch.
					if(txtksdm.Text!="" && txtjsdm.Text!="")
					{
						try
						{
							if(long.Parse(txtksdm.Text)>long.Parse(txtjsdm.Text))
							{
								PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
								return;
							}
						}
						catch
						{
							PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
							return;
						}
					}
					// A single bound is applied without numeric validation; each bound is compared
					// to ksbh as a quoted literal.
					if(txtksdm.Text!="")strSql+=" and a.ksbh>='"+txtksdm.Text.Replace("'","''")+"'";
					if (txtjsdm.Text!="")strSql+=" and a.ksbh<='"+txtjsdm.Text.Replace("'","''")+"'";
					#endregion
					strSql+="   order by a.ksbh ";
					DataSet ds=new Comm().GetList(strSql);
					// The grid and the pager must use the same page size, or the pager's page
					// count would not match the grid's pages.
					this.dgData.PageSize=15;
					this.pager.PageSize=15;
					this.pager.RecordCount= ds.Tables[0].Rows.Count;
					// The session page number is 1-based and defaults to 1 when absent; the pager
					// uses it as is.
					this.pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagyxxzkssjr_bs"],"1").ToString());
					this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
					this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
					this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
					this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";

					// The stored sort is an expression such as "xm" or "xm desc". An empty string
					// leaves the view in query order, which is by ksbh.
					ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortyxxzkssj_bs"],"").ToString();
					// The DataGrid index is 0-based, so one is subtracted from the 1-based session
					// value.
					this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagyxxzkssjr_bs"],"1").ToString())-1;
					dgData.DataSource = ds.Tables[0].DefaultView;
					// DataBind throws when the stored page lies beyond the current result, for
					// example page 5 of a filter that now yields 2 pages. The catch then binds the
					// last page instead.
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

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton lbtn=(LinkButton)e.Item.FindControl("Linkbutton1");
			// If the user cancels the confirm, the handler returns false, which stops the link's
			// postback.
			if(lbtn!=null)lbtn.Attributes.Add("onclick","return confirm('确定要撤消该学生的申请信息吗?')");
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based index, so one is added to match the 1-based value
			// BindData expects.
			Session["Pagyxxzkssjr_bs"]=e.NewPageIndex+1;
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Navigating to the page's own path makes a fresh GET, so IsPostBack is false and the
			// dropdowns are rebuilt. The Session page and sort keys survive.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based, so it is stored unchanged.
			Session["Pagyxxzkssjr_bs"]=e.NewPageIndex;	
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrows are removed from every header first, so at most one column shows an arrow
			// afterwards.
			for(int i=0;i<this.dgData.Columns.Count;i++)
				this.dgData.Columns[i].HeaderText=
					this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the stored column again appends " desc". For example, the first click on xm
			// stores "xm", and the second click stores "xm desc". A third click compares "xm desc"
			// with "xm", finds no match, and goes back to ascending.
			if(Tools.IsNull(Session["Sortyxxzkssj_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortyxxzkssj_bs"]=Session["Sortyxxzkssj_bs"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortyxxzkssj_bs"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}			
			BindData();
		}


		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string fileName="bbk";
			// BindData refreshes the grid first, but the export below builds its own query and
			// runs whether or not BindData's range check passed.
			BindData();
			// NULLs are replaced with a full-width space, csrq is formatted as yyyymmdd (style
			// 112) with 19000101 as default, and mzm defaults to '1'. In the byxx columns further
			// on, only empty strings are replaced; NULL passes through.
			string strSql="select isnull(userid,'　')userid,isnull(xm,'　') xm,isnull(xmpy,'　') xmpy,isnull(zjlx,'　') zjlx,isnull(zjhm,'　') zjhm,isnull(ksbh,'　') ksbh,";
			strSql+="isnull(convert(varchar(8),csrq,112),'19000101') csrq,isnull(mzm,'1') mzm,isnull(xbm,'　')xbm,isnull(hfm,'　') hfm,isnull(zzmmm,'　')zzmmm,";
			strSql+="isnull(xyjrm,'　') xyjrm,isnull(csdm,'　') csdm,isnull(jgdm,'　')jgdm,isnull(hkszdm,'　') hkszdm,";
			strSql+="isnull(daszdm,'　')daszdm,isnull(daszdw,'　')daszdw,isnull(daszdwdz,'　') daszdwdz,isnull(daszdwyzbm,'　')daszdwyzbm,";
			strSql+="isnull(kslym,'　')kslym,isnull(xxgzdwxz,'　')xxgzdwxz,isnull(xxgzdw,'　')xxgzdw,isnull(xxgzjl,'　') xxgzjl,isnull(jlcf,'　') jlcf,";
			strSql+="isnull(jtcy,'　') jtcy,isnull(fblwzz,'　') fblwzz,isnull(xsxwdwm,'　') xsxwdwm,isnull(xsxwdw,'　') xsxwdw,isnull(xsxwzydm,'　') xsxwzydm,";
			strSql+="isnull(xsxwzymc,'　') xsxwzymc,isnull(xsxwny,'　') xsxwny,isnull(xsxwzsbh,'　') xsxwzsbh,isnull(bkbydwm,'　') bkbydwm,";
			strSql+="isnull(bkbydwmc,'　') bkbydwmc,isnull(bkbyzydm,'　') bkbyzydm,isnull(bkbyzymc,'　') bkbyzymc,isnull(bkbyny,'　') bkbyny,";
			strSql+="isnull(bkbyzsbh,'　') bkbyzsbh,isnull(bkxxxs,'　') bkxxxs,isnull(ssxwdwm,'　') ssxwdwm,isnull(ssxwdw,'　') ssxwdw,";
			strSql+="isnull(ssxwzydm,'　') ssxwzydm,isnull(ssxwzymc,'　') ssxwzymc,isnull(ssxwny,'　') ssxwny,isnull(ssxwzsbh,'　') ssxwzsbh,";
			strSql+="isnull(ssxwfs,'　') ssxwfs,isnull(ssbydwm,'　') ssbydwm,isnull(ssbydw,'　') ssbydw,isnull(ssbyzydm,'　') ssbyzydm,";
			strSql+="isnull(ssbyzymc,'　') ssbyzymc,isnull(ssbyny,'　') ssbyny,isnull(ssbyzsbh,'　') ssbyzsbh,isnull(xwm,'　') xwm,";
			strSql+="isnull(xlm,'　') xlm,isnull(zcxh,'　') zcxh,isnull(dwdm,'　') dwdm,isnull(dwmc,'　') dwmc,isnull(bkyxsm,'　') bkyxsm,";
			strSql+="isnull(bkyxsmc,'　') bkyxsmc,isnull(bkzydm,'　') bkzydm,isnull(bkzymc,'　') bkzymc,isnull(bkyjfxm,'　') bkyjfxm,";
			strSql+="isnull(bkyjfxmc,'　') bkyjfxmc,isnull(bkbdxm,'　') bkbdxm,isnull(bkbdbh,'　') bkbdbh,isnull(bkbdsx,'　') bkbdsx,";
			strSql+="isnull(ksfsm,'　') ksfsm,isnull(bklbm,'　') bklbm,isnull(zxjh,'　') zxjh,isnull(dxwpdwszdm,'　') dxwpdwszdm,";
			strSql+="isnull(dxwpdw,'　') dxwpdw,isnull(wgym,'　') wgym,isnull(wgymc,'　') wgymc,isnull(ywk1m,'　') ywk1m,isnull(ywk1mc,'　') ywk1mc,";
			strSql+="isnull(ywk2m,'　') ywk2m,isnull(ywk2mc,'　') ywk2mc,isnull(txdz,'　') txdz,isnull(yzbm,'　') yzbm,isnull(lxdh,'　') lxdh,";
			strSql+="isnull(yddh,'　') yddh,isnull(dzxx,'　') dzxx, case when byxx='' then '　' else byxx end byxx,case when byxx1='' then '　' else byxx1 end byxx1,case when byxx2='' then '　' else byxx2 end byxx2,";
			strSql+="case when byxx3='' then '　' else byxx3 end byxx3 from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			// These are the same filters as BindData, so the export covers every page of the
			// listed rows, not just the one shown.
			if(drpyx.SelectedValue!="")strSql+= " and a.bkyxsm='"+drpyx.SelectedValue.Replace("'","''") +"'";
			if(drpzy.SelectedValue!="")strSql+= " and a.bkzydm='"+drpzy.SelectedValue.Replace("'","''") +"'";
			if(drpksfs.SelectedValue!="")strSql+=" and a.ksfsm='"+drpksfs.SelectedValue.Replace("'","''") +"'";	
			if(txtksdm.Text!="")strSql+=" and a.ksbh>='"+txtksdm.Text.Replace("'","''")+"'";
			if (txtjsdm.Text!="")strSql+=" and a.ksbh<='"+txtjsdm.Text.Replace("'","''")+"'";
			strSql+="   order by a.ksbh ";
			// The file is written under ../dbf/ with the fixed name bbk.
			SystemFramework.DbFileMapDataSet dbFile=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),fileName,SystemFramework.DbFileMapDataSet.TableType.Excel );
			DataSet ds=new Comm().GetList(strSql);
			string fileDir="";
			// When Convert succeeds, a script opens the resulting file in a new window; otherwise
			// an error message is shown.
			if(dbFile.Convert(ds))
			{
				fileDir=("../dbf/"+fileName+".dbf");
				Response.Write("<script language=javascript>window.open('"+fileDir+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// BindZy rebinds the major list for the new yxsh, resetting its selection to the
			// placeholder, before BindData reruns the query.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
