/*
 * Lets a user enter one score per candidate for the subject chosen in drpkskm and saves them to
 * zs_bs_cscjtmp1. The subject list and the candidate list both take only zs_bbk rows whose rxjj
 * and sqrq fall in the window of the zs_bszsbmsz row with currentxq='1'. A candidate is listed
 * when the subject is in any of the wgym, ywk1m or ywk2m slots. Paging and sorting keep their
 * state in Session under "Pagecscjlrtmp1_bs" and "Sortcscjlrtmp1_bs", and every handler ends by
 * calling BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;

namespace Web.Scores
{
	public class cscjlrtmp1_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdsave;
		protected System.Web.UI.WebControls.CheckBox chkgv;
		protected System.Web.UI.WebControls.Label lbljlzs;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpkskm;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Only the subject list is filled on first load; the grid stays empty until a
				// subject is chosen.
				BindYxKskm();
			}
		}

		private static string SqlText(string value)
		{
			return value==null?value:value.Replace("'","''");
		}

		#region 绑定科目
		private void BindYxKskm()
		{
			// The three subject slots are unioned, so a code used in more than one slot shows up
			// once, with the code followed by its name as the display text.
			string strSql = "select * from (select distinct wgym kskmdm,wgym+wgymc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			strSql = strSql + " union ";
			strSql = strSql + "select distinct ywk1m kskmdm,ywk1m+ywk1mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			strSql = strSql + " union ";
			strSql = strSql + "select distinct ywk2m kskmdm, ywk2m+ywk2mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ) a";
			strSql = strSql + " where kskmdm<>''";
			strSql = strSql + " order by kskmdm";
			Comm cm = new Comm();
			this.drpkskm.DataSource = cm.GetList(strSql);
			this.drpkskm.DataTextField ="kskmmc";
			this.drpkskm.DataValueField = "kskmdm";
			this.drpkskm.DataBind();
			// The placeholder has an empty value, which btnSearch_Click checks for.
			this.drpkskm.Items.Insert(0,new ListItem("--请选择--",""));

		}
		#endregion
		#region 数据绑定
		private void BindData()
		{
			// The stored score is matched on the joined text ksbh+kskmdm, so a candidate with no
			// saved score for this subject shows a null cj.
			string strSql=@"select ksbh,ltrim(rtrim(xm)) as xm,cj=(select cj from zs_bs_cscjtmp1 where ksbh+kskmdm=a.ksbh+'"+SqlText(drpkskm.SelectedValue)+"' )";
			strSql+="  from  zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			strSql+=" and (a.wgym='"+SqlText(this.drpkskm.SelectedValue)+"' or a.ywk1m='"+SqlText(this.drpkskm.SelectedValue)+"' or a.ywk2m='"+SqlText(this.drpkskm.SelectedValue)+"')";
			//已成绩录入记录不显示
			strSql+=" and a.ksbh  not in(select ksbh from zs_bs_cscj where (ksbh+kskmdm)=a.ksbh+'"+SqlText(drpkskm.SelectedValue)+"' and (cj='-1' or cj='-2')) ";
			//选拔类不显示
			strSql+=" and a.ksfsm not in('22','23')";

			strSql+=" order by a.ksbh ";
			Comm cm=new Comm();
			DataSet ds=cm.GetList(strSql);
			// The page size is 100 for both the grid and the pager.
			this.dgData.PageSize=100;
			pager.PageSize=100;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjlrtmp1_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";	
		
		
			ds.Tables[0].DefaultView.Sort= Admissions5.SystemFramework.Tools.IsNull(Session["Sortcscjlrtmp1_bs"],"").ToString(); 
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjlrtmp1_bs"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Items.Count counts only the rows on the current page, for example 30 on the third
			// page of 230 rows, not the total.
			this.lbljlzs.Text="列表记录总数："+this.dgData.Items.Count.ToString();
		
		}
		
		#endregion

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
			this.drpkskm.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand+=new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.pager.PageChanged += new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			TextBox txtCJ=(TextBox)(e.Item.FindControl("txtCJ"));
			if(txtCJ!=null)
			{
				// Changes the key code from 13 (Enter) to 9 (Tab), so in browsers that let keyCode
				// be set, Enter moves to the next box instead of submitting the form.
				txtCJ.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
			}
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			Comm cm=new Comm();
			// The count query runs once for each created item, headers included; once any score
			// for this subject is saved, no confirm prompt is added.
			if(int.Parse(cm.ExecuteScalar("select count(*) from zs_bs_cscjtmp1 where kskmdm='"+SqlText(this.drpkskm.SelectedValue)+"'"))>0)
				return;
			//只有没有保存成绩才出现
			LinkButton DeleteMe = cmdsave ;
			if(DeleteMe != null) 
				DeleteMe.Attributes.Add("onclick","return confirm('确定保存吗?')");		
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagecscjlrtmp1_bs"]=e.NewPageIndex+1;
			BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.drpkskm.SelectedValue=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择考试科目");
			else
				BindData();
		}
	

	
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagecscjlrtmp1_bs"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
				for(int i=0;i<dgData.Columns.Count;i++)
					dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
				if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortcscjlrtmp1_bs"],"").ToString()==e.SortExpression)
				{
					Session["Sortcscjlrtmp1_bs"]=Session["Sortcscjlrtmp1_bs"]+" desc";
					for(int i=0;i<dgData.Columns.Count;i++)
						if(dgData.Columns[i].SortExpression==e.SortExpression)
						{
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
							break;
						}
				}
				else
				{
					Session["Sortcscjlrtmp1_bs"]=e.SortExpression;
					for(int i=0;i<dgData.Columns.Count;i++)
						if(dgData.Columns[i].SortExpression==e.SortExpression)
						{
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
							break;
						}
				}
				BindData();
		}

		private void cmdsave_Click(object sender, System.EventArgs e)
		{
			int i ;
			string strSql = "";
			TextBox txtcj = null;
			// A subject with no zs_bs_kskm row gives an empty full mark, which becomes 0, so any
			// score above 0 is then rejected.
			string strmfz= new Comm().ExecuteScalar("select mfz from zs_bs_kskm where  kskmdm='" + SqlText(this.drpkskm.SelectedValue) + "'");
			if(strmfz=="")
				strmfz="0";
			// Only the rows on the current grid page are saved.
			for(i=0; i<dgData.Items.Count; i++)
			{
				txtcj=(TextBox)(dgData.Items[i].FindControl("txtCJ"));
				// A blank box is saved as a score of 0.
				if(txtcj.Text=="")
					txtcj.Text="0";
				try
				{
					decimal.Parse(txtcj.Text);
				}
				catch
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,dgData.Items[i].Cells[0].Text+"录入的成绩格式不正确！");
					// Saving stops at the first invalid row, but rows above it were already
					// written, because each row is saved inside the loop.
					return;
				}
				if(decimal.Parse(txtcj.Text)>decimal.Parse(strmfz.ToString()))
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,dgData.Items[i].Cells[0].Text+"录入的成绩超过该科目的满分值！");
					return;
				}

				// The delete and the insert go out as one batch, so saving again replaces the
				// candidate's earlier score for this subject instead of adding a second row.
				strSql="delete from zs_bs_cscjtmp1 where ksbh='"+SqlText(dgData.Items[i].Cells[0].Text)+"' and kskmdm='"+SqlText(this.drpkskm.SelectedValue)+"'";
				strSql+=" insert into zs_bs_cscjtmp1(ksbh,dydm,kskmdm,cj,bz) select '"+SqlText(dgData.Items[i].Cells[0].Text)+"',dydm=(select dydm from zs_bs_kskm where kskmdm='"+SqlText(this.drpkskm.SelectedValue)+"'),'"+SqlText(this.drpkskm.SelectedValue)+"',"+decimal.Parse(txtcj.Text)+",null";
				new Comm().ExecuteSql(strSql);
			}
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功！");
			BindData();
		}

		private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The stored page number is kept; if it is past the end for the new subject, BindData
			// falls back to the last page.
			BindData();


		}
	}
}
