/*
 * Shows a paged, sortable grid of enrollment rows for the current term, filtered by the yx, zy and
 * ksfs dropdowns and a ksbh range. It also prepares the data for a print window. BindData rebuilds
 * the full SQL on every search, page change, sort or yx change. The current page (1-based) and the
 * sort expression are kept in Session, so they survive postbacks. BindData also stores the SQL in
 * Session["ksxxqkb_bs"], and linkPrint_Click stores the yx text in Session["ksxxqkb_bs_yx"];
 * dyksxxqkb_bs_print.aspx reads both, so the query must be bound before that window opens.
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

namespace Web.Enrollment {
	/// <summary>
	/// ExamineeQueryPage 的摘要说明。
	/// </summary>
	public class ExamineeQueryPage : System.Web.UI.Page {
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;

		protected string sFileName;

		/// <summary>
		/// Dropdowns and grid are bound only on the first request; later postbacks keep their view
		/// state and rebind through the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {
			if(!Page.IsPostBack) {
				Binddrop();
				BindData();
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.drpyx.SelectedIndexChanged+=new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click+= new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click+= new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated+= new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+= new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand+= new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			pager.PageChanged+= new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load+= new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// BindYx must run before BindZy, because the zy list is filtered by the yx value selected
		/// at that moment.
		/// </summary>
		private void Binddrop() {
			BindYx();
			BindZy();
			drpksfs.DataSource=new Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			drpksfs.DataTextField="dmmc";
			drpksfs.DataValueField="dm";
			drpksfs.DataBind();
			drpksfs.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		/// <summary>
		/// Session["Zsgl_LoginUserYx"] must be present, because ToString is called on it. A
		/// non-empty value limits the list to yx rows matching it through LIKE. An empty value
		/// lists every yx row.
		/// </summary>
		private void BindYx() {
			if(Session["Zsgl_LoginUserYx"].ToString()!="") {
				drpyx.DataSource=new Comm ().GetList ("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else {
				drpyx.DataSource=new Comm ().GetList ("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// The empty-value item is added only for unrestricted users, so a restricted user
			// always has a real yx selected.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));

		}
		/// <summary>
		/// When the yx selection is the empty item, the query matches yxsh='' and the list usually
		/// holds only the empty-value item.
		/// </summary>
		private void BindZy() {
			drpzy.DataSource=new Comm ().GetList ("select zydm,zymc from zs_bs_zydm where  yxsh='"+drpyx.SelectedValue +"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		/// <summary>
		/// The base query keeps only rows whose rxjj matches the row with currentxq='1' in
		/// zs_bszsbmsz, and whose sqrq falls between that row's wbksrq and wbjzrq. Each filter
		/// below is appended only when its control is non-empty, with single quotes doubled.
		/// </summary>
		private void BindData() {
			string fldSQL;
			fldSQL="select a.ksbh,a.xm,convert(varchar(10),csrq,120) csrq,";
			fldSQL=fldSQL+"case when hfm='1' then '已婚' else '未婚' end hfm,";
			fldSQL=fldSQL+"ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
			fldSQL=fldSQL+"case when xbm='1' then '男' else '女' end xb,";
			fldSQL=fldSQL+"xl=(select xl from dm_zhxl_bs where xlm=a.xlm),";
			fldSQL=fldSQL+"a.bkyxsmc,a.bkzymc,lxdh,case when (select count(yxdm) from dm_xsxwdw_bs where yxdm=left(a.bkbydwmc,5))>0";
			fldSQL=fldSQL+" then substring(bkbydwmc,6,len(bkbydwmc))else a.bkbydwmc ";
			fldSQL=fldSQL+" end bkbydwmc,bkbyny,xxgzdw,case when (select count(zydm) from zs_xs_zydm where zydm=left(a.ssbyzymc,6))>0";
						fldSQL=fldSQL+" then substring(ssbyzymc,7,len(ssbyzymc))else a.ssbyzymc";
						fldSQL=fldSQL+" end ssbyzymc,bkzymc,case when xlm='3' and left(xwm,1)='4' then '是' else '否' end tdxl,";
			fldSQL=fldSQL+"bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),bkbdxm,yddh,txdz from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			if(drpyx.SelectedValue!="")
				fldSQL=fldSQL+" and a.bkyxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
			if(drpzy.SelectedValue!="")
				fldSQL=fldSQL+" and a.bkzydm='"+drpzy.SelectedValue.Replace("'","''")+"'";
			if(drpksfs.SelectedValue!="")
				fldSQL=fldSQL+" and a.ksfsm='"+drpksfs.SelectedValue.Replace("'","''")+"'";
			// The range is checked only when both ends are given. Non-numeric input, or a start
			// greater than the end, shows a message and returns without rebinding or updating the
			// stored SQL.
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
			if(txtksdm.Text!="")
				fldSQL=fldSQL+" and a.ksbh>='"+txtksdm.Text.Replace("'","''")+"'";
			if(txtjsdm.Text!="")
				fldSQL=fldSQL+" and a.ksbh<='"+txtjsdm.Text.Replace("'","''")+"'";
			fldSQL=fldSQL+"   order by a.ksbh ";
			// This stored SQL is what the print page re-runs, so printing reflects the last
			// successful search.
			Session.Add("ksxxqkb_bs",fldSQL);
			DataSet ds=new Comm().GetList(fldSQL);
			dgData.PageSize=15;
			pager.PageSize=15;
			// PageCount is derived from RecordCount and PageSize; for example, 40 rows at 15 per
			// page gives 3 pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyksxxqkb_bs"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort expression leaves the SQL order by ksbh in effect.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyksxxqkb_bs"],"").ToString();
			// The Session page number is 1-based and the grid index is 0-based; a stored 3 becomes
			// index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyksxxqkb_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try {
				dgData.DataBind();
			} catch {
				// If the stored page is beyond the new result (for example page 5 after a filter
				// leaves 40 rows), DataBind throws and the grid is moved to its last page instead.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0) {
				// 光棒效果
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// 删除记录确认
			LinkButton linkButton=(LinkButton)e.Item.FindControl("LinkButton1");
			// Only templates that contain LinkButton1 get the delete confirmation.
			if(linkButton!=null) {
				linkButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// The DataGrid's NewPageIndex is 0-based, so 1 is added to keep the 1-based convention
			// that BindData expects.
			Session["Pagedyksxxqkb_bs"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
			// This pager's NewPageIndex is stored as is, matching the 1-based value that BindData
			// assigns back to CurrentPageIndex.
			Session["Pagedyksxxqkb_bs"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Clicking the same column again stores "expr desc" and shows the down arrow. A third
		/// click compares "expr desc" with "expr", finds no match, and returns to ascending with
		/// the up arrow.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
			// 清除排序图标
			for(int i=0;i<dgData.Columns.Count-0;i++) {
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if(Tools.IsNull(Session["Sortdyksxxqkb_bs"],"").ToString()==e.SortExpression) {
				Session["Sortdyksxxqkb_bs"]+=" desc";
				for(int i=0;i<dgData.Columns.Count;i++) {
					if(dgData.Columns[i].SortExpression==e.SortExpression) {
						dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else {
				Session["Sortdyksxxqkb_bs"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++) {
					if(dgData.Columns[i].SortExpression==e.SortExpression) {
						dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		private void linkPrint_Click(object sender, System.EventArgs e) {
			// Rebinding first refreshes the SQL in Session before the print window opens.
			BindData();
			if(drpyx.SelectedValue!="")
				Session.Add("ksxxqkb_bs_yx",drpyx.SelectedItem.Text);
			else
				Session.Add("ksxxqkb_bs_yx","");
			// The print page runs in a new window, reads the Session keys set above, and removes
			// them.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dyksxxqkb_bs_print.aspx')</script>");
		}
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e) {
			BindYx();
			BindZy();
		}
		/// <summary>
		/// Rebinding drpzy resets its selection to the empty item, so the data query no longer
		/// filters by a zy from the previous yx.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e) {
			BindZy();
			BindData();
		}

	}
}
