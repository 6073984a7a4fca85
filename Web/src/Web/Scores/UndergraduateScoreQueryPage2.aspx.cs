/*
 * Builds a filtered, paged and sortable score list from the zs_bbk rows and exports the grid to
 * CSV. Page_Load fills the college list and then the major list once, and changing the college
 * rebinds the majors. Search, paging, sorting and export all go through BindData, which builds and
 * runs the query and binds the grid. The 1-based page number and the sort expression are kept in
 * Session under Pageakscjcx_bs and Sortakscjcx_bs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
	public class UndergraduateScoreQueryPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox CandidateNoBox;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindDrop();
			}
			
		}
		#region 绑定
		private void BindDrop()
		{
			BindYx();
			BindZy();			
		}
		//绑定学院
		private void BindYx()
		{
			// With a non-empty session value, only yxsh codes that match it by LIKE are listed and
			// no placeholder is added. Otherwise all rows of zs_bs_yxsh are listed, with no year
			// filter, after an empty-valued placeholder.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
				
			}
			else
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();	
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")	
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//绑定专业
		private void BindZy()
		{
			// Reads CollegeDropDown, so it must run after BindYx. An empty college value leaves
			// only the placeholder, unless zs_bs_zydm has rows whose yxsh is empty.
			this.MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			this.MajorDropDown.DataTextField="zymc";
			this.MajorDropDown.DataValueField="zydm";
			this.MajorDropDown.DataBind();
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));	
		}
		private void BindData()
		{
			
			string strSql="select a.ksbh,a.xm,ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
				strSql+="yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.bkyxsm),bkbdxm,";
				strSql+="zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
				// Each subject score is looked up by matching ksbh followed by the subject code
				// against the concatenated key. "top 1" keeps a single value when several rows
				// match.
				strSql+="wgy=(select top 1 cj from zs_bs_cscj where (ksbh+kskmdm)=(a.ksbh+a.wgym)),";
				strSql+="ywk1=(select top 1 cj from zs_bs_cscj where (ksbh+kskmdm)=(a.ksbh+a.ywk1m)),";
				strSql+="ywk2=(select top 1 cj from zs_bs_cscj where (ksbh+kskmdm)=(a.ksbh+a.ywk2m)),";
				strSql+="ywk3=(select top 1 cj from zs_bs_cscj where (ksbh+kskmdm)=(a.ksbh+a.ywk3m)),";
				// zf sums all of the candidate's cj rows, skipping cj values '-1' and '-2' and
				// subject code '4401'. It is not built from the wgy to ywk3 columns above.
				strSql+="zf=(select sum(cj) from zs_bs_cscj where ksbh=a.ksbh and cj not in('-1','-2') and kskmdm!='4401' ),";
				// Only rows whose rxjj and sqrq fall within the values of the zs_bszsbmsz row with
				// currentxq '1' are listed.
				strSql+="lxdh,txdz from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			//查询条件
			//学院
			if(this.CollegeDropDown.SelectedValue!="")
				strSql+=" and bkyxsm='"+this.CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			//专业
			if(this.MajorDropDown.SelectedValue!="")
				strSql+=" and bkzydm='"+this.MajorDropDown.SelectedValue.Replace("'","''")+"'";
			// The trim only decides whether to filter. The untrimmed text, with quotes doubled, is
			// matched by LIKE against either ksbh or xm, so without % or _ it acts as an exact
			// match.
			if(CandidateNoBox.Text.Trim()!="")
				strSql+=" and (a.ksbh like '"+CandidateNoBox.Text.Replace("'","''")+"' or a.xm like '"+CandidateNoBox.Text.Replace("'","''")+"')";
			
			strSql+=" order by a.ksbh ";
			DataSet ds=new Comm().GetList(strSql);
			
			this.dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The pager takes the stored 1-based page (default 1), and the grid is given the same
			// value minus one.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageakscjcx_bs"],"1").ToString());

			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty value keeps the order by ksbh; otherwise it is a column name, optionally
			// followed by " desc".
			ds.Tables[0].DefaultView.Sort=(Tools.IsNull(Session["Sortakscjcx_bs"],"")).ToString();

			this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageakscjcx_bs"],"1").ToString())-1;
			this.dgData.DataSource= ds.Tables[0].DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If binding throws, for example when the stored page is beyond the new PageCount,
				// the grid moves to its last page and binds again.
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		#endregion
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList ddl=null;
			//招生院校
			ddl=(DropDownList)e.Item.FindControl("droSSYX1");
			if(ddl!=null)
			{
				ddl.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl.DataTextField="xsmc";
				ddl.DataValueField="xsbh";
				ddl.DataBind();
			}
			ddl=(DropDownList)e.Item.FindControl("droSSYX");
			if(ddl!=null)
			{
				ddl.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl.DataTextField="xsmc";
				ddl.DataValueField="xsbh";
				ddl.DataBind();
			}
		}

		#region grid事件
		
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data rows have an ItemIndex of 0 or more, so header and pager rows get no hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton lbl=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lbl!=null)
				lbl.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is saved as a 1-based page number.
			Session["Pageakscjcx_bs"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#region pager
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//重新设置pager
			Session["Pageakscjcx_bs"]=e.NewPageIndex;

			BindData();
		}
		#endregion

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{		
			//先清空所有列表头
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
                this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//判断上次排序字段是不是本次的字段，如果是则在排序字段后加"desc"
			if(Tools.IsNull(Session["Sortakscjcx_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortakscjcx_bs"]=Session["Sortakscjcx_bs"] +" desc";
                for(int i=0;i<this.dgData.Columns.Count;i++)
                    if(this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
                    }
				
			}
			else
			{
				Session["Sortakscjcx_bs"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			
			}
			BindData();
		}
		
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			// The grid is rebound first, so the CSV reflects the current filters, sort and page
			// state. Columns 0 through Count-1 are passed, and the returned text is written into
			// the response.
			BindData();
			string sFileName = "ksjc";
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,sFileName));
		}

	}
}
