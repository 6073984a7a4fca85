/*
 * Lists the candidates with fsbj='1' for the current admission round in a paged, sortable grid,
 * and exports the same rows to a dbf file. The grid can be filtered by department, major, exam
 * mode, a number or name search and a degree filter. Page_Load binds the drop-downs and the grid
 * only on the first request. After that, each postback handler calls BindData, which rebuilds the
 * query from the current control state every time. The current page and the sort expression are
 * kept in the session keys PageFsmdcx_bs and SortFsmdcx_bs, so they survive postbacks and are read
 * back by BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Retest
{
	public class Fsmdcx_bs : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.RadioButton rdo3;
		protected System.Web.UI.WebControls.RadioButton rdo4;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox txtksbh;
  

		/// <summary>
		/// Binding happens only on the first request because on postbacks the controls restore
		/// their selections from view state and the event handlers rebind. Binding here every time
		/// would reset the filters before the handlers read them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// The department list must be bound before BindZy, because majors are filtered by
		/// drpyx.SelectedValue. The exam-mode list gets an empty-valued first item, so leaving it
		/// selected adds no exam-mode filter in BindData.
		/// </summary>
		private void BindDrop()
		{
			BindYx();
			BindZy();
			drpksfs.DataSource=new Comm().GetList("select dm,dmmc from dm_ksfs_bs");
			drpksfs.DataTextField="dmmc";
			drpksfs.DataValueField="dm";
			drpksfs.DataBind();
			drpksfs.Items.Insert(0,new ListItem("全部",""));	
		}

		private void BindYx()
		{
			// When the session holds a department code, the list is limited to departments
			// matching it with LIKE and no empty entry is added, so the user stays on that
			// department. When the session value is empty, every department is listed with an
			// empty "please select" entry first. The session value must not be null, because
			// ToString is called on it.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' order by yxsh").Tables[0].DefaultView;		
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
			if(Session["Zsgl_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Majors come from drpyx's current value. With the empty department entry selected, only
		/// majors whose yxsh is empty would match. The leading empty entry means BindData adds no
		/// major filter.
		/// </summary>
		private void BindZy()
		{
			drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+drpyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField = "zymc";
			drpzy.DataValueField = "zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// The name column is returned as a link that opens the candidate's detail page, with
		/// &amp;, &lt; and &gt; escaped in SQL so the name renders as text. The *= operator is SQL
		/// Server's legacy left outer join, which keeps candidates who have no row in v_zs_bs_cjk;
		/// their score columns then come back null. Only rows for the current round's rxjj whose
		/// sqrq falls between the round's wbksrq and wbjzrq are included.
		/// </summary>
		private void BindData()
		{  string sql="select a.ksbh,'<a href=# onclick=javascript:window.open(''../zkzgl/bmxxView_bs.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
			sql=sql+"+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,bkyxsm,bkzydm,xsmc=(select xsmc from py_xs where xsbh=a.bkyxsm),bkzy=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),"; 
            sql=sql+"case when xbm='1' then '男' when xbm='2' then '女' end xb,";
            sql=sql+"a.bkbdxm,bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
 			sql=sql+"a.wgymc,ywk1mc,ywk2mc,ywk3mc,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.ywk3cj ywk3,b.zf, ";
			sql=sql+"'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,bkbdxm,";
			sql=sql+"ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),rxsj=(select rxjj from zs_bs_rxjj where userid=a.userid) ";
			sql=sql+" from zs_bbk a,v_zs_bs_cjk b ";
			sql=sql+"where a.ksbh*=b.ksbh and fsbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			// Each filter is appended only when its control has a non-empty value, and single
			// quotes are doubled before the value is concatenated.
			if(drpyx.SelectedValue!="")sql+=" and a.bkyxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
			if(drpzy.SelectedValue!="")sql+=" and a.bkzydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
            if(rdo4.Checked) sql+=" and a.xlm='3' and left(xwm,1)='4'";
			if(drpksfs.SelectedValue!="")sql+=" and a.ksfsm='"+drpksfs.SelectedValue.Replace("'","''")+"'";
			// The search text matches either an exact ksbh or any part of the name; for example, a
			// single surname character matches every name that contains it.
			if(txtksbh.Text.Trim()!="")sql=sql+" and (a.ksbh='"+txtksbh.Text.Replace("'","''")+"' or a.xm like'%"+txtksbh.Text.Replace("'","''")+"%')";
			// With rdo1 checked, candidates within each department, exam mode and major group are
			// ranked by total score, highest first.
			if(rdo1.Checked) sql+=" order by a.bkyxsm,a.ksfsm,a.bkzydm,b.zf desc";
			else sql=sql+"  order by a.bkyxsm,a.ksfsm,a.bkzydm";
			Session["fsmdcx_sql"]=sql;
			DataSet Data=new Comm().GetList(sql);
			// The grid and the pager both use 15 rows per page, so the pager's page numbers line
			// up with the grid's pages.
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=Data.Tables[0].Rows.Count; 
			// The stored page defaults to 1. The pager uses it as is, while the grid subtracts
			// one: a stored 3 shows page 3 on the pager and grid index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsmdcx_bs"],"1").ToString());
			pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+ pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+	pager.PageSize.ToString()+"</b></font>条记录";	
			// Sorting is applied to the DataView rather than to the SQL, so it reorders the rows
			// already fetched. An empty expression keeps the query's own order.
			Data.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortFsmdcx_bs"],"").ToString();	
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsmdcx_bs"],"1").ToString())-1;
			dgData.DataSource=Data.Tables[0].DefaultView;
			// If the stored page lies beyond the last page, DataBind throws and the grid falls
			// back to its last page. This happens, for example, when a narrower filter cuts 5
			// pages down to 2 while the session still holds page 5.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Only data rows get the hover highlight; header and footer items have an ItemIndex below
		/// zero.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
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
			this.rdo3.CheckedChanged += new System.EventHandler(this.rdo3_CheckedChanged);
			this.rdo4.CheckedChanged += new System.EventHandler(this.rdo4_CheckedChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The new index is saved to the session before rebinding, because BindData reads the page
		/// only from there.
		/// </summary>
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{		
			Session["PageFsmdcx_bs"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// The page is reloaded by client script as a fresh GET, so it rebinds as a first request.
		/// The session page and sort keys are not cleared here, so they carry over into the reload.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");		
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Majors are rebound before the grid, so BindData sees the new department's list, where
		/// the empty entry is selected and no major filter applies.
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

		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["PageFsmdcx_bs"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Arrows are first stripped from every header, so only the clicked column shows one. A
		/// second click on the same column turns the stored expression into "expr desc". A third
		/// click compares "expr desc" with "expr", finds no match, and returns to ascending order.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if(Tools.IsNull(Session["SortFsmdcx_bs"],"").ToString()==e.SortExpression)
			{
				Session["SortFsmdcx_bs"]=Session["SortFsmdcx_bs"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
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
				Session["SortFsmdcx_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();		
		}

		/// <summary>
		/// The grid is rebound first, so the query stored in the session reflects the current
		/// filters before the print window opens. The title is zsnd from zs_dwxx followed by either
		/// the selected department's name or a phrase covering all departments.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			BindData();
			if(drpyx.SelectedValue!="")
				Session["Fsmdcx_bs_zsnd"]=new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString()+drpyx.SelectedItem.Text.Trim()+"复试名单";
			else
				Session["Fsmdcx_bs_zsnd"]=new Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString()+"各院系复试名单";
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyyxfsmd_bs_print.aspx')</script>");
		}

		/// <summary>
		/// The export repeats BindData's filters and ordering with a wider set of columns under
		/// Chinese headings. It ignores the session sort and paging, so every matching row is
		/// exported.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string fileName="bsmdcx";
			string sql=" select a.ksbh as '考生编号',a.xm '考生姓名',";
			sql+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
			sql+="民族=(select mz from dm_mz where mzm=a.mzm ),case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			sql+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			sql+="case when a.xyjrm='1' then '军队在职干部' when a.xyjrm='2' then '军校学员' else '否' end 现役军人,";
			sql+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="出生地=(select dmmc from dm_jg where dm=a.csdm),籍贯地=(select dmmc from dm_jg where dm=a.jgdm),";
			sql+="户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),档案所在地=(select dmmc from dm_jg where dm=a.daszdm),";
			sql+="daszdw as '档案单位',daszdwdz as '档案地址',daszdwyzbm as '档案邮编',";
			sql+="考生来源=(select ksly from dm_ksly_bs where kslym=a.kslym),工作单位性质=(select dwxz from dm_dwxz_bs where dwxzm=a.xxgzdwxz),";
			sql+="xxgzdw as '工作单位',xxgzjl as '工作经历',jlcf as '奖励处分',jtcy as '家庭成员',fblwzz as '论文著作',"; 
			sql+="xsxwdwm as '学士单位码',xsxwdw '学士单位',xsxwzymc as '学士专业',xsxwny as '学士年月',xsxwzsbh as '学士证书号',"; 
			sql+="bkbydwmc as '本科单位',bkbyzymc as '本科专业',bkbyny as '本科年月',bkbyzsbh as '毕业证号',";
			sql+="学习性质=(select dmmc from dm_bkxxxs_bs where dm=a.bkxxxs),ssxwdw as '硕士单位',ssxwzymc as '硕士专业',ssxwny as '硕士年月',"; 
			sql+="ssxwzsbh as '学位证号',学位方式=(select xwfs from dm_xwfs_bs where xwfsm=a.ssxwfs),ssbydw as '毕业单位',ssbyzymc as '毕业专业',"; 
			sql+="ssbyny as '毕业年月',ssbyzsbh as '毕业证号',学位=(select dmmc from dm_xwlx_bs where dm=a.xwm),";
			sql+="学历=(select xl from dm_zhxl_bs where xlm=a.xlm),zcxh as '注册学号',dwmc as '单位名称',bkyxsmc as '报考院系',bkzymc as '报考专业',bkyjfxmc as '研究方向',";
			sql+="bkbdxm as '博导姓名',博导属性=(select dssx from zs_bs_dsxx where dsbh=a.bkbdxm and yxsh=a.bkyxsm and zydm=a.bkzydm),";
			sql+="考试方式=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),报考类别=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
			sql+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),dxwpdw as '定委单位',wgymc as '外国语',wgycj as '外国语成绩',ywk1mc as '业务课一',ywk1cj as '成绩一',ywk2mc as '业务课二',ywk2cj as '成绩二',ywk3mc as '业务课三',ywk3cj as '成绩三',zf as '总分',";
			sql+="txdz as '通讯地址',yzbm as '邮政编码',lxdh as '联系电话',yddh as '移动电话',dzxx as '电子信箱',入学时间=(select rxjj from zs_bs_rxjj where userid=a.userid)";
			sql+=" from zs_bbk a,v_zs_bs_cjk b where a.ksbh*=b.ksbh and fsbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            

			if(drpyx.SelectedValue!="") sql+=" and a.bkyxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
			if(drpzy.SelectedValue!="") sql+=" and a.bkzydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
            if (rdo4.Checked) sql += " and a.xlm='3' and left(xwm,1)='4'";
			if(drpksfs.SelectedValue!="")sql+=" and a.ksfsm='"+drpksfs.SelectedValue.Replace("'","''")+"'";
			if(txtksbh.Text.Trim()!="")sql=sql+" and (a.ksbh='"+txtksbh.Text.Replace("'","''")+"' or a.xm like'%"+txtksbh.Text.Replace("'","''")+"%')";
			if(rdo1.Checked)sql+=" order by a.bkyxsm,a.ksfsm,a.bkzydm,b.zf desc";
			else sql=sql+"  order by a.bkyxsm,a.ksfsm,a.bkzydm";
			 // Each export writes into its own folder, named by a new GUID, under ../dbf. This
			 // keeps concurrent exports from writing the same bsmdcx.dbf path.
			 string sSubDir=Guid.NewGuid().ToString("N");
			 SystemFramework.DbFileMapDataSet dbf=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),fileName,SystemFramework.DbFileMapDataSet.TableType.VFP_Dbf);
			DataSet ds=new Comm().GetList(sql);
			string url="";
			// On success the file is opened in a new window by script; otherwise a failure message
			// is shown on the page.
			if(dbf.Convert(ds)==true)
			{
				url="../dbf/"+sSubDir+"/"+fileName+".dbf";
                Response.Write("<script language=javascript>window.open('" + url + "')</script>");		
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}
	}
}
