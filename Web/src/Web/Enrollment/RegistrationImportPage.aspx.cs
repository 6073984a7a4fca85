/*
 * Lists, imports and exports the registration rows held in zs_bbk for the window set by the
 * zs_bszsbmsz row whose currentxq is '1': its rxjj, with sqrq between its wbksrq and wbjzrq.
 * BindData fills the paged, sortable grid and the per-batch counts, and keeps the page number and
 * sort expression in Session so the grid, the pager and the sort handler agree across postbacks.
 * Imagebutton1 copies qualifying rows from zs_bswbxxb that are not yet imported into zs_bbk, all
 * under one new jlcs batch number. Imagebutton3 uploads a DBF, XLS, MDB or XML file and, in one
 * transaction, replaces the window's zs_bbk rows with the file's rows. Imagebutton2 exports the
 * window's rows to a dBase file, and UploadFile must run before DataImp because it sets the path
 * and name fields that DataImp reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Web.UI.HtmlControls ;
using Admissions5.SystemFramework ;
using Admissions5.Component;
using DbFileMapDataSet = SystemFramework.DbFileMapDataSet;

namespace Web.Enrollment
{
	public class RegistrationImportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh ;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2 ;
		protected System.Web.UI.WebControls.TextBox BsFeeText;
		protected System.Web.UI.WebControls.TextBox BsCountText;
		protected System.Web.UI.WebControls.TextBox MsFeeText;
		protected System.Web.UI.WebControls.TextBox MsCountText;
		protected System.Web.UI.WebControls.TextBox TotalFeeText;
		protected System.Web.UI.WebControls.TextBox KyFeeText;
		protected System.Web.UI.WebControls.TextBox KyCountText;
		protected System.Web.UI.WebControls.TextBox KyPayText;
		protected System.Web.UI.WebControls.TextBox KyStudentText;
		protected System.Web.UI.WebControls.TextBox TlCountText;
		protected System.Web.UI.WebControls.TextBox BzTotalText;
		protected System.Web.UI.WebControls.TextBox TlStudentText;
		protected System.Web.UI.WebControls.TextBox BzText;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TlFeeText;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButton FirstOption;
		protected System.Web.UI.WebControls.RadioButton SecondOption;
		protected System.Web.UI.WebControls.CheckBox ConfirmCheckBox;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.RadioButton Radiobutton1;
		protected System.Web.UI.WebControls.RadioButton Radiobutton2;
		protected System.Web.UI.WebControls.RadioButton Radiobutton3;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
		/// <summary>
		/// Set by UploadFile to the page-relative year folder (./uploadfiles/&lt;year&gt;/);
		/// DataImp maps it back with Server.MapPath, so it must be set earlier in the same request.
		/// </summary>
		protected string sUploadPath ;
		protected System.Web.UI.WebControls.Label ImportCountLabel;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Bare name of the uploaded file, assigned by Imagebutton3_Click from UploadFile's return;
		/// DataImp takes its extension and joins it to sUploadPath.
		/// </summary>
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The confirm count and the first grid fill happen only on the initial GET; postbacks
			// rebind from their own handlers.
			if (!this.IsPostBack)
			{
				string	s="";
				string   w="";
			
				// Counts rows with sqshzt '4' or '2' in the current window whose userid is not yet
				// in zs_bbk. Unlike the import query in Imagebutton1_Click, it has no ksfsm='11'
				// condition, so the number shown can be larger than the number of rows inserted.
				w="select count(userid) from zs_bswbxxb where (isnull(sqshzt,'')='4' or isnull(sqshzt,'')='2') and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and userid not in(select userid from zs_bbk)";

				s= new Comm().ExecuteScalar(w);
				// The count is built into a client-side confirm, and a false return cancels the
				// postback, so Imagebutton1_Click runs only when the user accepts. The text is set
				// only on the first load, so it shows the count at that moment.
				Imagebutton1.Attributes.Add("onclick","return confirm('本次导入记录数为:"+s+"条,确认报入报名库吗?')");

				this.BindData();
			}
			
		}
		/// <summary>
		/// Reloads the whole window from zs_bbk on every call and lets the grid page it in memory.
		/// The 1-based page number and the sort expression come from Session, so handlers update
		/// those keys first and then call this method.
		/// </summary>
		private void BindData()
		{
			// The first column is an HTML anchor that opens sqxxView for the userid; the doubled
			// quotes are SQL escapes inside the literal. sqbh1 carries the plain userid beside it.
			string sql="select '<a href=# onclick=javascript:window.open(''../bswb/sqxxView.aspx?sqbh='+userid+'&Action=view'','''','''') >'+userid+'</a>'  sqbh,";
			sql+="userid as sqbh1,xm,case when xbm='1' then '男' else '女' end xb,";
			
			// Each code column is turned into its name by a correlated subquery on its lookup
			// table; a code with no match yields NULL.
			sql+="ksly=(select ksly from dm_ksly_bs where kslym=zs_bbk.kslym),";
			sql+="bkyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bbk.bkyxsm),";
			sql+="bkzy=(select zymc from zs_bs_zydm where zydm=zs_bbk.bkzydm and yxsh=zs_bbk.bkyxsm),";
			sql+="bklb=(select bklb from dm_bklbm_bs where bklbm=zs_bbk.bklbm),";
			sql+="bkbdxm ds,";
			sql+="ksfs=(select dmmc from dm_ksfs_bs where dm=zs_bbk.ksfsm) ";
			sql+="from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  order by userid";
			DataSet ds=new Comm().GetList(sql);
			// Grid and pager share a page size of 15 so that the pager's page numbers line up with
			// the grid's pages.
			this.dgData.PageSize=15;
			this.pager.PageSize=15;
			// RecordCount and PageSize are set before PageCount is read for the info text below.
			this.pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number; when it is absent the page defaults to "1".
			this.pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagbmkdr_bs"],"1").ToString());
			this.pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>"+"条记录";
			// The DataView sorts with the expression kept by dgData_SortCommand, e.g. "xm" or "xm
			// desc". An empty value keeps the query's order by userid.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortbmkdr_bs"],"").ToString();
			// DataGrid counts pages from 0, so the stored number is reduced by one: a stored 3
			// becomes index 2.
			this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagbmkdr_bs"],"1").ToString())-1;
			this.dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page no longer exists, binding throws. For example, page 5 may be
			// saved while the window now holds 40 rows, which is 3 pages of 15. The catch then
			// moves to the last page the grid reports and binds again.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
			// Shows per-batch totals within the window for rows tagged jlcs '1' and jlcs '2' only;
			// later batch numbers are not counted here.
			this.ImportCountLabel.Text="第一次导入人数："+new Comm().ExecuteScalar("select count(jlcs) from zs_bbk where jlcs='1' and  rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')");
			this.ImportCountLabel.Text+=" 第二次导入次数："+new Comm().ExecuteScalar("select count(jlcs) from zs_bbk where jlcs='2' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that all handlers, Page_Load included,
		/// are attached before the Load stage.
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
			this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The grid's page index is 0-based. Adding 1 stores it in the same 1-based form that
		/// pager_PageChanged writes, so both pagers share Session["Pagbmkdr_bs"].
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagbmkdr_bs"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// Emits a script that reloads the page by GET. IsPostBack is then false, so Page_Load
		/// recounts the pending rows and rebuilds the confirm text.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData() ;
		}

		/// <summary>
		/// AspNetPager page numbers start at 1, so NewPageIndex is stored unchanged.
		/// </summary>
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagbmkdr_bs"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Runs for every item, including the header and pager rows.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e) 
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';") ;
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';") ;
			}
			// FindControl returns null for items that have no Linkbutton1, such as the header,
			// hence the check before adding the confirm.
			LinkButton linkbutton1=(LinkButton)e.Item.FindControl("Linkbutton1");
			if (linkbutton1!=null)
				linkbutton1.Attributes.Add("onclick","return confirm('确定要撤消该学生的申请信息吗?')");
		}

		/// <summary>
		/// The first click on xm stores "xm", ascending. A second click finds the stored value
		/// equal to "xm" and stores "xm desc". A third click compares "xm desc" with "xm", finds
		/// them different and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			for(int j=0;j<dgData.Columns.Count;j++)//去掉排序标记
			{
				dgData.Columns[j].HeaderText=dgData.Columns[j].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if (Tools.IsNull(Session["Sortbmkdr_bs"],"").ToString()==e.SortExpression) //如果上次排序与本次相同，则规定为降序
			{
				Session["Sortbmkdr_bs"]=Session["Sortbmkdr_bs"]+" desc";
				for(int j=0;j<dgData.Columns.Count;j++)
				{
					if (dgData.Columns[j].SortExpression==e.SortExpression)
					{
						dgData.Columns[j].HeaderText=dgData.Columns[j].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				
				}
			}
			else
			{
				// The SortExpression has to name a column of the BindData result, such as xm or
				// sqbh1, for DataView.Sort to accept it.
				Session["Sortbmkdr_bs"]=e.SortExpression;
				for(int j=0;j<dgData.Columns.Count;j++)
				{
					if (dgData.Columns[j].SortExpression==e.SortExpression)
					{
						dgData.Columns[j].HeaderText=dgData.Columns[j].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				
				}
			}
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{			
			string strFilename = "bswbxx";
			
			this.BindData();
			string strSql="select isnull(userid,'　')userid,isnull(pass,'　') pass,isnull(xm,'　') xm,isnull(xmpy,'　') xmpy,isnull(zjlx,'　') zjlx,isnull(zjhm,'　') zjhm,isnull(ksbh,'　') ksbh,";
			strSql=strSql+"isnull(convert(varchar(8),csrq,112),'19000101') csrq,isnull(mzm,'1') mzm,isnull(xbm,'　')xbm,isnull(hfm,'　') hfm,isnull(zzmmm,'　')zzmmm,";
			strSql=strSql+"isnull(xyjrm,'　') xyjrm,isnull(csdm,'　') csdm,isnull(jgdm,'　')jgdm,isnull(hkszdm,'　') hkszdm,";
			strSql=strSql+"isnull(daszdm,'　')daszdm,isnull(daszdw,'　')daszdw,isnull(daszdwdz,'　') daszdwdz,isnull(daszdwyzbm,'　')daszdwyzbm,";
			strSql=strSql+"isnull(kslym,'　')kslym,isnull(xxgzdwxz,'　')xxgzdwxz,isnull(xxgzdw,'　')xxgzdw,isnull(xxgzjl,'　') xxgzjl,isnull(jlcf,'　'),";
			strSql=strSql+"isnull(jtcy,'　') jtcy,isnull(fblwzz,'　') jtcy,isnull(xsxwdwm,'　') xsxwdwm,isnull(xsxwdw,'　') xsxwdw,isnull(xsxwzydm,'　') xsxwzydm,";
			strSql=strSql+"isnull(xsxwzymc,'　') xsxwzymc,isnull(xsxwny,'　') xsxwny,isnull(xsxwzsbh,'　') xsxwzsbh,isnull(bkbydwm,'　') bkbydwm,";
			strSql=strSql+"isnull(bkbydwmc,'　') bkbydwmc,isnull(bkbyzydm,'　') bkbyzydm,isnull(bkbyzymc,'　') bkbyzymc,isnull(bkbyny,'　') bkbyny,";
			strSql=strSql+"isnull(bkbyzsbh,'　') bkbyzsbh,isnull(bkxxxs,'　') bkxxxs,isnull(ssxwdwm,'　') ssxwdwm,isnull(ssxwdw,'　') ssxwdw,";
			strSql=strSql+"isnull(ssxwzydm,'　') ssxwzydm,isnull(ssxwzymc,'　') ssxwzymc,isnull(ssxwny,'　') ssxwny,isnull(ssxwzsbh,'　') ssxwzsbh,";
			strSql=strSql+"isnull(ssxwfs,'　') ssxwfs,isnull(ssbydwm,'　') ssbydwm,isnull(ssbydw,'　') ssbydw,isnull(ssbyzydm,'　') ssbyzydm,";
			strSql=strSql+"isnull(ssbyzymc,'　') ssbyzymc,isnull(ssbyny,'　') ssbyny,isnull(ssbyzsbh,'　') ssbyzsbh,isnull(xwm,'　') xwm,";
			strSql=strSql+"isnull(xlm,'　') xlm,isnull(zcxh,'　') zcxh,isnull(dwdm,'　') dwdm,isnull(dwmc,'　') dwmc,isnull(bkyxsm,'　') bkyxsm,";
			strSql=strSql+"isnull(bkyxsmc,'　') bkyxsmc,isnull(bkzydm,'　') bkzydm,isnull(bkzymc,'　') bkzymc,isnull(bkyjfxm,'　') bkyjfxm,";
			strSql=strSql+"isnull(bkyjfxmc,'　') bkyjfxmc,isnull(bkbdxm,'　') bkbdxm,isnull(bkbdbh,'　') bkbdbh,isnull(bkbdsx,'　') bkbdsx,";
			strSql=strSql+"isnull(ksfsm,'　') ksfsm,isnull(bklbm,'　') bklbm,isnull(zxjh,'　') zxjh,isnull(dxwpdwszdm,'　') dxwpdwszdm,";
			strSql=strSql+"isnull(dxwpdw,'　') dxwpdw,isnull(wgym,'　') wgym,isnull(wgymc,'　') wgymc,isnull(ywk1m,'　') ywk1m,isnull(ywk1mc,'　') ywk1mc,";
			strSql=strSql+"isnull(ywk2m,'　') ywk2m,isnull(ywk2mc,'　') ywk2mc,isnull(txdz,'　') txdz,isnull(yzbm,'　') yzbm,isnull(lxdh,'　') lxdh,";
			strSql=strSql+"isnull(yddh,'　') yddh,isnull(dzxx,'　') dzxx,isnull(byxx,'　') byxx,isnull(byxx1,'　') byxx1,isnull(byxx2,'　') byxx2,";
			strSql=strSql+"isnull(byxx3,'　') byxx3,isnull(xxywps,'　') xxywps from zs_bswbxxb where 1=1";
			
			//生成数据表
			DbFileMapDataSet objExlDataSet = new DbFileMapDataSet(Server.MapPath("../dbf/"),strFilename,DbFileMapDataSet.TableType.Dbase5);	
			DataSet ds1=new Comm().GetList(strSql);
			string strFile="";
			if(objExlDataSet.Convert(ds1)==true)
			{
				strFile=@"../dbf/"+strFilename+".dbf";
				Response.Write("<script language=javascript>window.open('"+strFile+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		/// <summary>
		/// Inserts into zs_bbk every zs_bswbxxb row in the current window with sqshzt '4' or '2'
		/// and ksfsm '11' whose userid is not already there. All inserted rows carry one new jlcs
		/// batch number.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string msg="";

			DataSet ds = new DataSet();
			SqlConnection conn=new Comm().GetConnection();
			conn.Open();
			SqlTransaction mytrans=new Comm().GetTran();
			mytrans.Connection.Close();
			conn.Close();

			// NULL text columns become a full-width space placeholder. csrq is formatted as
			// yyyymmdd (style 112), with 19000101 for NULL, and mzm defaults to '1'. byxx to byxx3
			// map an empty string to the placeholder but let NULL through.
			string sql="select isnull(userid,'　')userid,isnull(pass,'　') pass,isnull(xm,'　') xm,isnull(xmpy,'　') xmpy,isnull(zjlx,'　') zjlx,isnull(zjhm,'　') zjhm,isnull(ksbh,'　') ksbh,";
			sql=sql+"isnull(convert(varchar(8),csrq,112),'19000101') csrq,isnull(mzm,'1') mzm,isnull(xbm,'　')xbm,isnull(hfm,'　') hfm,isnull(zzmmm,'　')zzmmm,";
			sql=sql+"isnull(xyjrm,'　') xyjrm,isnull(csdm,'　') csdm,isnull(jgdm,'　')jgdm,isnull(hkszdm,'　') hkszdm,";
			sql=sql+"isnull(daszdm,'　')daszdm,isnull(daszdw,'　')daszdw,isnull(daszdwdz,'　') daszdwdz,isnull(daszdwyzbm,'　')daszdwyzbm,";
			sql=sql+"isnull(kslym,'　')kslym,isnull(xxgzdwxz,'　')xxgzdwxz,isnull(xxgzdw,'　')xxgzdw,isnull(xxgzjl,'　') xxgzjl,isnull(jlcf,'　') jlcf,";
			sql=sql+"isnull(jtcy,'　') jtcy,isnull(fblwzz,'　') fblwzz,isnull(xsxwdwm,'　') xsxwdwm,isnull(xsxwdw,'　') xsxwdw,isnull(xsxwzydm,'　') xsxwzydm,";
			sql=sql+"isnull(xsxwzymc,'　') xsxwzymc,isnull(xsxwny,'　') xsxwny,isnull(xsxwzsbh,'　') xsxwzsbh,isnull(bkbydwm,'　') bkbydwm,";
			sql=sql+"isnull(bkbydwmc,'　') bkbydwmc,isnull(bkbyzydm,'　') bkbyzydm,isnull(bkbyzymc,'　') bkbyzymc,isnull(bkbyny,'　') bkbyny,";
			sql=sql+"isnull(bkbyzsbh,'　') bkbyzsbh,isnull(bkxxxs,'　') bkxxxs,isnull(ssxwdwm,'　') ssxwdwm,isnull(ssxwdw,'　') ssxwdw,";
			sql=sql+"isnull(ssxwzydm,'　') ssxwzydm,isnull(ssxwzymc,'　') ssxwzymc,isnull(ssxwny,'　') ssxwny,isnull(ssxwzsbh,'　') ssxwzsbh,";
			sql=sql+"isnull(ssxwfs,'　') ssxwfs,isnull(ssbydwm,'　') ssbydwm,isnull(ssbydw,'　') ssbydw,isnull(ssbyzydm,'　') ssbyzydm,";
			sql=sql+"isnull(ssbyzymc,'　') ssbyzymc,isnull(ssbyny,'　') ssbyny,isnull(ssbyzsbh,'　') ssbyzsbh,isnull(xwm,'　') xwm,";
			sql=sql+"isnull(xlm,'　') xlm,isnull(zcxh,'　') zcxh,isnull(dwdm,'　') dwdm,isnull(dwmc,'　') dwmc,isnull(bkyxsm,'　') bkyxsm,";
			sql=sql+"isnull(bkyxsmc,'　') bkyxsmc,isnull(bkzydm,'　') bkzydm,isnull(bkzymc,'　') bkzymc,isnull(bkyjfxm,'　') bkyjfxm,";
			sql=sql+"isnull(bkyjfxmc,'　') bkyjfxmc,isnull(bkbdxm,'　') bkbdxm,isnull(bkbdbh,'　') bkbdbh,isnull(bkbdsx,'　') bkbdsx,";
			sql=sql+"isnull(ksfsm,'　') ksfsm,isnull(bklbm,'　') bklbm,isnull(zxjh,'　') zxjh,isnull(dxwpdwszdm,'　') dxwpdwszdm,";
			sql=sql+"isnull(dxwpdw,'　') dxwpdw,isnull(wgym,'　') wgym,isnull(wgymc,'　') wgymc,isnull(ywk1m,'　') ywk1m,isnull(ywk1mc,'　') ywk1mc,";
			sql=sql+"isnull(ywk2m,'　') ywk2m,isnull(ywk2mc,'　') ywk2mc,isnull(txdz,'　') txdz,isnull(yzbm,'　') yzbm,isnull(lxdh,'　') lxdh,";
			sql=sql+"isnull(yddh,'　') yddh,isnull(dzxx,'　') dzxx,case when byxx='' then '　' else byxx end byxx,case when byxx1='' then '　' else byxx1 end byxx1,case when byxx2='' then '　' else byxx2 end byxx2,";
			// The "not in(select userid from zs_bbk)" condition keeps a repeated import from
			// inserting the same userid again. rxjj and sqrq are selected so they can be copied
			// into zs_bbk.
			sql=sql+"case when byxx3='' then '　' else byxx3 end byxx3,isnull(xxywps,'　') xxywps,rxjj,sqrq  from zs_bswbxxb where (isnull(sqshzt,'')='4' or isnull(sqshzt,'')='2')  and ksfsm='11' and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')  and userid not in(select userid from zs_bbk)";
			ds=new Comm().GetList(sql);
			
			int i=0;
			string strksh="";
			Comm comm=new Comm();
			//取得该批导入记录数
			int jlcs=1;
			// count(jlcs) counts only non-null values. With none present the batch is 1, otherwise
			// max+1: batches 1 and 2 already stored give 3.
			if(int.Parse(new Comm().ExecuteScalar("select count(jlcs) from zs_bbk"))!=0)
				jlcs=int.Parse(new Comm().ExecuteScalar("select max(jlcs)+1 from zs_bbk"));

			string strSql="";
			// Doubles single quotes in every string value before it is pasted into the insert
			// text, so O'Neil becomes O''Neil. It has to run exactly once, since a second pass
			// would double the quotes again.
			EscapeQuotes(ds.Tables[0]);
			// Every row's insert is appended to one string, so all rows reach the database in a
			// single call.
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				i++;
				// The first column (userid) is kept as the key reported in the error message.
				strksh = dr[0].ToString();
				strSql=strSql+ "insert into zs_bbk(userid,xm,xmpy,zjlx,zjhm,ksbh,csrq,mzm,xbm,hfm,zzmmm,xyjrm,";
				strSql=strSql+ "csdm,jgdm,hkszdm,daszdm,daszdw,daszdwdz,daszdwyzbm,kslym,xxgzdwxz,xxgzdw,xxgzjl,";
				strSql=strSql+ "jlcf,jtcy,fblwzz,xsxwdwm,xsxwdw,xsxwzydm,xsxwzymc,xsxwny,xsxwzsbh,bkbydwm,bkbydwmc,";
				strSql=strSql+ "bkbyzydm,bkbyzymc,bkbyny,bkbyzsbh,bkxxxs,ssxwdwm,ssxwdw,ssxwzydm,ssxwzymc,ssxwny,";
				strSql=strSql+ "ssxwzsbh,ssxwfs,ssbydwm,ssbydw,ssbyzydm,ssbyzymc,ssbyny,ssbyzsbh,xwm,xlm,zcxh,dwdm,";
				strSql=strSql+ "dwmc,bkyxsm,bkyxsmc,bkzydm,bkzymc,bkyjfxm,bkyjfxmc,bkbdxm,bkbdbh,bkbdsx,ksfsm,bklbm,";
				strSql=strSql+ "zxjh,dxwpdwszdm,dxwpdw,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,txdz,yzbm,lxdh,yddh,dzxx,";
				strSql=strSql+ "byxx,byxx1,byxx2,byxx3,jlcs,rxjj,sqrq)";
				strSql=strSql+"  values('"+dr["userid"].ToString().Trim()+"','"+dr["xm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["xmpy"].ToString().Trim()+"','"+dr["zjlx"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["zjhm"].ToString().Trim()+"','"+dr["ksbh"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["csrq"].ToString().Trim()+"','"+dr["mzm"].ToString().Trim()+"','"+dr["xbm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["hfm"].ToString().Trim()+"','"+dr["zzmmm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["xyjrm"].ToString().Trim()+"','"+dr["csdm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["jgdm"].ToString().Trim()+"','"+dr["hkszdm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["daszdm"].ToString().Trim()+"','"+dr["daszdw"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["daszdwdz"].ToString().Trim()+"','"+dr["daszdwyzbm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["kslym"].ToString().Trim()+"','"+dr["xxgzdwxz"].ToString().Trim()+"',"; 
				// A few values (xxgzdw, bkbyny, byxx to byxx3, rxjj, sqrq) are written without
				// Trim, unlike the rest.
				strSql=strSql+"'"+dr["xxgzdw"].ToString()+"','"+dr["xxgzjl"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["jlcf"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["jtcy"].ToString().Trim()+"','"+dr["fblwzz"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["xsxwdwm"].ToString().Trim()+"','"+dr["xsxwdw"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["xsxwzydm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["xsxwzymc"].ToString().Trim()+"','"+dr["xsxwny"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["xsxwzsbh"].ToString().Trim()+"','"+dr["bkbydwm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["bkbydwmc"].ToString().Trim()+"','"+dr["bkbyzydm"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["bkbyzymc"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["bkbyny"].ToString()+"',";
				strSql=strSql+"'"+dr["bkbyzsbh"].ToString().Trim()+"','"+dr["bkxxxs"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["ssxwdwm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["ssxwdw"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["ssxwzydm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["ssxwzymc"].ToString().Trim()+"','"+dr["ssxwny"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["ssxwzsbh"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["ssxwfs"].ToString().Trim()+"','"+dr["ssbydwm"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["ssbydw"].ToString().Trim()+"','"+dr["ssbyzydm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["ssbyzymc"].ToString().Trim()+"','"+dr["ssbyny"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["ssbyzsbh"].ToString().Trim()+"','"+dr["xwm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["xlm"].ToString().Trim()+"','"+dr["zcxh"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["dwdm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["dwmc"].ToString().Trim()+"','"+dr["bkyxsm"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["bkyxsmc"].ToString().Trim()+"','"+dr["bkzydm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["bkzymc"].ToString().Trim()+"','"+dr["bkyjfxm"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["bkyjfxmc"].ToString().Trim()+"','"+dr["bkbdxm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["bkbdbh"].ToString().Trim()+"','"+dr["bkbdsx"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["ksfsm"].ToString().Trim()+"','"+dr["bklbm"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["zxjh"].ToString().Trim()+"','"+dr["dxwpdwszdm"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["dxwpdw"].ToString().Trim()+"','"+dr["wgym"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["wgymc"].ToString().Trim()+"','"+dr["ywk1m"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["ywk1mc"].ToString().Trim()+"','"+dr["ywk2m"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["ywk2mc"].ToString().Trim()+"','"+dr["txdz"].ToString().Trim()+"',"; 
				strSql=strSql+"'"+dr["yzbm"].ToString().Trim()+"','"+dr["lxdh"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["yddh"].ToString().Trim()+"',";
				strSql=strSql+"'"+dr["dzxx"].ToString().Trim()+"','"+dr["byxx"].ToString()+"',"; 
				strSql=strSql+"'"+dr["byxx1"].ToString()+"',";//20101029修改,以前byxx1取dr["byxx"]
				strSql=strSql+"'"+dr["byxx2"].ToString()+"',";//20101029修改
				strSql=strSql+"'"+dr["byxx3"].ToString()+"',";
				// jlcs is the same number for every row of this batch.
				strSql=strSql+"'"+jlcs+"',";
				strSql=strSql+"'"+dr["rxjj"].ToString()+"',";
				strSql=strSql+"'"+dr["sqrq"].ToString()+"')";
			}
			try
			{
				// When no row qualifies, a query that changes nothing runs instead, so the success
				// path is still taken.
				if(strSql!="")
				{
					comm.ExecuteSql(strSql);
				}
				else
					comm.ExecuteSql("select ''");
			}
			catch (Exception  ex)
			{
				// Because the whole batch runs in one call, i and strksh hold the total row count
				// and the last row's key at this point.
				msg=msg+Tools.StringToAlert(ex.Message )+" 错误在第"+i.ToString()+"行,关键字："+strksh+"'<br>";
			}

			// Success shows an alert through a startup script. Any error is thrown as an exception
			// carrying the collected message, which also skips the rebind below.
			if (msg.Length==0)  
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw(new Exception(msg)) ;//粗错						
			BindData();
		}

		/// <summary>
		/// Exports all zs_bbk rows in the current window through DbFileMapDataSet as a dBase file
		/// named zs_bbk under ../dbf/, then opens it from a script. If Convert returns false, an
		/// error message is shown instead.
		/// </summary>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			var FileNmae="zs_bbk";
			//生成数据表
			DbFileMapDataSet objExlDataSet = new DbFileMapDataSet(Server.MapPath("../dbf/"),FileNmae,DbFileMapDataSet.TableType.Dbase5);	
			DataSet ds1=new Comm().GetList("select * from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')");
		    string strFile="";
			if(objExlDataSet.Convert(ds1)==true)
			{
				strFile=@"../dbf/"+FileNmae+".dbf";
				Response.Write("<script language=javascript>window.open('"+strFile+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		/// <summary>
		/// Checks the upload, saves it with UploadFile and imports it with DataImp. The grid is
		/// rebound only if DataImp returns, since it throws on any error.
		/// </summary>
		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A ContentLength of 0 covers both no file chosen and an empty file.
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return ;
			}
			// The type is taken from the last three characters of the client file name,
			// upper-cased, so "data.dbf" gives "DBF"; DataImp repeats this test to pick a reader.
			string sExt=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper() ;
			if (sExt!="DBF" & sExt!="XLS" & sExt!="MDB" & sExt!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return ;
			}

			// Must run before DataImp: it sets sFileName here and sUploadPath inside, and DataImp
			// reads both.
			sFileName=UploadFile() ;

			if (DataImp()==true)
			{
				BindData() ;
			}

		}

		/// <summary>
		/// Only writable string columns are changed. MaxLength is first set to -1 (no limit),
		/// because doubling quotes can make a value longer than the column's limit, which the
		/// DataTable would reject.
		/// </summary>
		private static void EscapeQuotes(DataTable table)
		{
			foreach (DataColumn column in table.Columns)
			{
				if (column.DataType!=typeof(string) || column.ReadOnly)
					continue;
				column.MaxLength=-1;
				foreach (DataRow row in table.Rows)
				{
					// DBNull values are left as they are; their ToString later gives an empty
					// string.
					if (row[column]!=DBNull.Value)
						row[column]=row[column].ToString().Replace("'","''");
				}
			}
		}

		#region 上传文件部分
		/// <summary>
		/// Returns the bare name the file was saved under, or an empty string when nothing was
		/// posted.
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength>0)
			{
				string strFilePath ;
				string strFileName = upFile.PostedFile.FileName;
				// Some browsers send the full client path, so the part after the last backslash is
				// passed through GetFileName to leave just the name: C:\data\bk.dbf becomes
				// bk.dbf.
				string[] arr=strFileName.Split(new char[]{'\\'}) ;
				strFileName=Path.GetFileName(arr[arr.Length-1]) ;

				string sFileName = strFileName;
				int nFileLen = upFile.PostedFile.ContentLength;
				string sContentType = upFile.PostedFile.ContentType;
				// Files go into a per-year folder under uploadfiles, relative to the page, which
				// is created on first use.
				strFilePath = "./uploadfiles/" + DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=strFilePath ;
				if (!System.IO.Directory.Exists(Server.MapPath(strFilePath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(strFilePath)) ;
				strFilePath = Server.MapPath(strFilePath);
				// The file is saved under the client's own name, so DataImp can find it through
				// sFileName.
				upFile.PostedFile.SaveAs(strFilePath + "/" + sFileName);
				return sFileName ;
			}
			else
				return "" ;
		}
		#endregion

		#region 把数据文件存入数据库中部分
		/// <summary>
		/// Replaces the window's zs_bbk rows with the uploaded file's rows in one transaction, so
		/// the delete and every insert commit together or not at all. Failures for single rows are
		/// collected and the loop goes on. If any occurred, the transaction is never committed,
		/// closing the connection rolls it back, and the collected text is thrown.
		/// </summary>
		private bool DataImp()
		{
						
			string sExt=sFileName.Substring(sFileName.Length-3,3).ToUpper() ;
			string sDrive=Server.MapPath(sUploadPath);

			string strMsg="";
			DataSet ds = new DataSet() ;
			// An MDB file is opened by its full path; DBF, XLS and XML files are given the folder
			// and the file name separately.
			if (sExt=="MDB")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(Server.MapPath(sUploadPath+sFileName),sFileName,DbFileMapDataSet.TableType.AccessTable);
				ds=dbMap.Convert();
			}

			if (sExt=="DBF")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(sDrive,sFileName,DbFileMapDataSet.TableType.Dbase5);
				ds=dbMap.Convert();
			}

			if (sExt=="XLS")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(sDrive,sFileName,DbFileMapDataSet.TableType.Excel);
				ds=dbMap.Convert();
			}

			if (sExt=="XML")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(sDrive,sFileName,DbFileMapDataSet.TableType.XmlData);
				ds=dbMap.Convert();
			}
			
			int i=0;
			string strksh="";
			SqlConnection conn=new Comm().GetConnection();
			conn.Open();
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
			try
			{
				// Only the current window is cleared, so rows outside this rxjj and date range are
				// kept. The delete runs inside the transaction, so it is undone if any insert
				// fails.
				new SqlCommand("delete from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ",conn,trans).ExecuteNonQuery();
			}
			catch (Exception  ex)
			{
				// A failed delete is recorded but the inserts still run; the recorded message
				// alone is enough to block the commit.
				strMsg=strMsg+Tools.StringToAlert(ex.Message );
			}
			// Every file row is tagged batch 1, because the delete above leaves no earlier batch
			// in the window.
			int jlcs=1;
			// The file has to supply every column read below by name, userid through sqrq. A
			// missing column throws from the row indexer and ends the import, and the finally
			// block still closes the connection.
			EscapeQuotes(ds.Tables[0]);
			foreach (DataRow  dr in ds.Tables[0].Rows)
			{
				i++;
				string strSql="";
					strksh=dr[0].ToString();
					strSql=strSql+ "insert into zs_bbk(userid,xm,xmpy,zjlx,zjhm,ksbh,csrq,mzm,xbm,hfm,zzmmm,xyjrm,";
					strSql=strSql+ "csdm,jgdm,hkszdm,daszdm,daszdw,daszdwdz,daszdwyzbm,kslym,xxgzdwxz,xxgzdw,xxgzjl,";
					strSql=strSql+ "jlcf,jtcy,fblwzz,xsxwdwm,xsxwdw,xsxwzydm,xsxwzymc,xsxwny,xsxwzsbh,bkbydwm,bkbydwmc,";
					strSql=strSql+ "bkbyzydm,bkbyzymc,bkbyny,bkbyzsbh,bkxxxs,ssxwdwm,ssxwdw,ssxwzydm,ssxwzymc,ssxwny,";
					strSql=strSql+ "ssxwzsbh,ssxwfs,ssbydwm,ssbydw,ssbyzydm,ssbyzymc,ssbyny,ssbyzsbh,xwm,xlm,zcxh,dwdm,";
					strSql=strSql+ "dwmc,bkyxsm,bkyxsmc,bkzydm,bkzymc,bkyjfxm,bkyjfxmc,bkbdxm,bkbdbh,bkbdsx,ksfsm,bklbm,";
					strSql=strSql+ "zxjh,dxwpdwszdm,dxwpdw,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,txdz,yzbm,lxdh,yddh,dzxx,";
					strSql=strSql+ "byxx,byxx1,byxx2,byxx3,jlcs,rxjj,sqrq)";
					strSql=strSql+"  values('"+dr["userid"].ToString().Trim()+"','"+dr["xm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["xmpy"].ToString().Trim()+"','"+dr["zjlx"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["zjhm"].ToString().Trim()+"','"+dr["ksbh"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["csrq"].ToString().Trim()+"','"+dr["mzm"].ToString().Trim()+"','"+dr["xbm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["hfm"].ToString().Trim()+"','"+dr["zzmmm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["xyjrm"].ToString().Trim()+"','"+dr["csdm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["jgdm"].ToString().Trim()+"','"+dr["hkszdm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["daszdm"].ToString().Trim()+"','"+dr["daszdw"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["daszdwdz"].ToString().Trim()+"','"+dr["daszdwyzbm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["kslym"].ToString().Trim()+"','"+dr["xxgzdwxz"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["xxgzdw"].ToString()+"','"+dr["xxgzjl"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["jlcf"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["jtcy"].ToString().Trim()+"','"+dr["fblwzz"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["xsxwdwm"].ToString().Trim()+"','"+dr["xsxwdw"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["xsxwzydm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["xsxwzymc"].ToString().Trim()+"','"+dr["xsxwny"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["xsxwzsbh"].ToString().Trim()+"','"+dr["bkbydwm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["bkbydwmc"].ToString().Trim()+"','"+dr["bkbyzydm"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["bkbyzymc"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["bkbyny"].ToString()+"',";
					strSql=strSql+"'"+dr["bkbyzsbh"].ToString().Trim()+"','"+dr["bkxxxs"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["ssxwdwm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["ssxwdw"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["ssxwzydm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["ssxwzymc"].ToString().Trim()+"','"+dr["ssxwny"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["ssxwzsbh"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["ssxwfs"].ToString().Trim()+"','"+dr["ssbydwm"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["ssbydw"].ToString().Trim()+"','"+dr["ssbyzydm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["ssbyzymc"].ToString().Trim()+"','"+dr["ssbyny"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["ssbyzsbh"].ToString().Trim()+"','"+dr["xwm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["xlm"].ToString().Trim()+"','"+dr["zcxh"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["dwdm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["dwmc"].ToString().Trim()+"','"+dr["bkyxsm"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["bkyxsmc"].ToString().Trim()+"','"+dr["bkzydm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["bkzymc"].ToString().Trim()+"','"+dr["bkyjfxm"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["bkyjfxmc"].ToString().Trim()+"','"+dr["bkbdxm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["bkbdbh"].ToString().Trim()+"','"+dr["bkbdsx"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["ksfsm"].ToString().Trim()+"','"+dr["bklbm"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["zxjh"].ToString().Trim()+"','"+dr["dxwpdwszdm"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["dxwpdw"].ToString().Trim()+"','"+dr["wgym"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["wgymc"].ToString().Trim()+"','"+dr["ywk1m"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["ywk1mc"].ToString().Trim()+"','"+dr["ywk2m"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["ywk2mc"].ToString().Trim()+"','"+dr["txdz"].ToString().Trim()+"',"; 
					strSql=strSql+"'"+dr["yzbm"].ToString().Trim()+"','"+dr["lxdh"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["yddh"].ToString().Trim()+"',";
					strSql=strSql+"'"+dr["dzxx"].ToString().Trim()+"','"+dr["byxx"].ToString()+"',"; 
					strSql=strSql+"'"+dr["byxx1"].ToString()+"',"; //20101029修改,以前byxx1取dr["byxx"]
					strSql=strSql+"'"+dr["byxx2"].ToString()+"',";//20101029修改
					strSql=strSql+"'"+dr["byxx3"].ToString()+"',";
					strSql=strSql+"'"+jlcs+"',";
					strSql=strSql+"'"+dr["rxjj"].ToString()+"',";
					strSql=strSql+"'"+dr["sqrq"].ToString()+"')";
			
				try
				{
					new SqlCommand(strSql,conn,trans).ExecuteNonQuery();
				}
				catch (Exception  ex)
				{
					// Each failing row adds its 1-based row number and first-column key to the
					// message, then the loop continues with the next row.
					strMsg=strMsg+Tools.StringToAlert(ex.Message )+" 错误在第"+i.ToString()+"行,关键字："+strksh+"'<br>";
				}
				
			}
			// Commits only when neither the delete nor any insert reported an error.
			if (strMsg.Length==0)
				trans.Commit();
			}
			finally
			{
				// Closing without a commit discards the transaction, so a failed import leaves
				// zs_bbk as it was.
				conn.Close();
			}
			
			if (strMsg.Length==0)  
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw(new Exception(strMsg)) ;//粗错
			return true ;
		}
		#endregion

	}

}
