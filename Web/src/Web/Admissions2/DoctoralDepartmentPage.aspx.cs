/*
 * Lets a user view and edit one department's doctoral admissions header record and the per-major
 * figures beneath it. BindYx fills the department list, and BindData loads the header fields and
 * the majors grid, keeps the majors DataSet and the paging and sort state in Session, and totals
 * the jzgbrs column. Paging, refresh, delete, department change and print all rebind through
 * BindData. txtjzgbrs_TextChanged recomputes the total from the stored DataSet and the typed
 * values. btsave_ServerClick writes the header row and then each visible grid row back with UPDATE
 * statements.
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

namespace Web.Admissions2
{
	public class DoctoralDepartmentPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.TextBox EnrollmentLeaderBox;
		protected System.Web.UI.WebControls.TextBox AnnualEnrollmentBox;
		protected System.Web.UI.WebControls.TextBox PlanNoteBox;
		protected System.Web.UI.WebControls.TextBox ContactMethodBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage btnexit;
		protected System.Web.UI.HtmlControls.HtmlInputImage btsave;
		protected System.Web.UI.WebControls.TextBox NewPlanCountBox;
		protected System.Web.UI.WebControls.TextBox TutorCountBox;
		protected System.Web.UI.WebControls.TextBox PostalCodeBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox GraduateCountBox;
		protected System.Web.UI.WebControls.TextBox AddressBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.TextBox YearlyApplicantBox;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label lblSum;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if( !Page.IsPostBack )
			{
				BindDrop();
				BindData();
				// A non-empty Session department key means these two counts cannot be edited. The
				// key must be present in Session, since ToString is called on it directly.
				if(Session["Zsgl_LoginUserYx"].ToString()!= "")
				{
					NewPlanCountBox.Enabled = false;
					TutorCountBox.Enabled =false;
				}
				else
				{
					NewPlanCountBox.Enabled =true;
					TutorCountBox.Enabled =true;
				}
			}
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubling quotes keeps text inside the single-quoted SQL literals built below, so
			// O'Neil becomes O''Neil. Null becomes the empty string, so callers can concatenate
			// without checks.
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// 绑定DropDown
		/// </summary>
		private void BindDrop()
		{
			BindYx();
		}
		/// <summary>
		/// 绑定院系
		/// </summary>
		private void BindYx()
		{
			// With the session key set, the LIKE filter lists only matching departments; with an
			// empty key every department is listed. In both cases yxmc is shown and yxsh is the
			// value.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DepartmentList.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'  order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
			else
			{
				DepartmentList.DataSource=new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
		}

		/// <summary>
		/// 绑定资料
		/// </summary>
		private void BindData()
		{
			string strSql;
			DataSet  objDataSet;

			string strSql1;
			DataTable dt;
			strSql1="select zsfzr,yjsms,lxfs,nzsrs,nfsrs,nzjhnrs,bz,jzgbrs,zsjhxds,yjdz,yzbm from zs_bs_yxsh where 1=1";
			if (DepartmentList.SelectedValue!="") //判断是否为全部
				strSql1=strSql1+" and yxsh='"+SqlText(DepartmentList.SelectedValue)+"'";
			dt=new Comm().GetList(strSql1).Tables[0];
			// Only the first row fills the boxes, so with no department selected the first
			// unfiltered department returned is shown. With no rows the boxes keep their previous
			// text.
			if (dt.Rows.Count >0)
			{
				EnrollmentLeaderBox.Text=dt.Rows[0]["zsfzr"].ToString();
				AnnualEnrollmentBox.Text=dt.Rows[0]["nzsrs"].ToString();
				PlanNoteBox.Text=dt.Rows[0]["yjsms"].ToString();
				YearlyApplicantBox.Text=dt.Rows[0]["nfsrs"].ToString();
				ContactMethodBox.Text=dt.Rows[0]["lxfs"].ToString();
				GraduateCountBox.Text=dt.Rows[0]["nzjhnrs"].ToString();
				RemarkBox.Text=dt.Rows[0]["bz"].ToString();
				NewPlanCountBox.Text=dt.Rows[0]["zsjhxds"].ToString();
				TutorCountBox.Text=dt.Rows[0]["jzgbrs"].ToString();
				AddressBox.Text=dt.Rows[0]["yjdz"].ToString();
				PostalCodeBox.Text=dt.Rows[0]["yzbm"].ToString();
			}
			strSql="select a.zydm,a.zymc,a.yxsh,a.jzgbrs,a.wpjf,a.zcjf from zs_bs_zydm a where 1=1";
			if (DepartmentList.SelectedValue!="") //判断是否为全部
				strSql=strSql+" and a.yxsh='"+SqlText(DepartmentList.SelectedValue)+"'";
			strSql=strSql+"order by a.zydm";
			objDataSet=new Comm().GetList(strSql);
			// txtjzgbrs_TextChanged reads this DataSet back on a later postback to total the rows
			// on other pages.
			Session["yxzsxx_bs_Set"]=objDataSet; //DataSet 放入到Session作用域
			Session["yxzsxx_lb"]="2";
		


			// 取总记录数
			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount = objDataSet.Tables[0].Rows.Count;
			// Session holds a 1-based page number, with "1" passed to Tools.IsNull as the
			// fallback. The DataGrid index is 0-based, so a stored 3 becomes grid page index 2
			// below.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagezs_bs_yxzsxx"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";		
			// The sort is set on the same DefaultView that is bound and that txtjzgbrs_TextChanged
			// walks, so its row order matches the grid.
			objDataSet.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortzs_bs_yxzsxx"],"").ToString();//排序
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagezs_bs_yxzsxx"],"1").ToString())-1;
			dgData.DataSource=objDataSet.Tables[0].DefaultView;

			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page lies past the end, binding throws and the grid falls back to
				// its last page. For example, when 31 rows shrink to 30 with page 3 stored, only
				// two pages of 15 remain.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			int intSum=0;
			TextBox txtjzgbrs;
			//加总记录数
			foreach( DataRow row in objDataSet.Tables[0].Rows )
			{			
				// The total covers every row of the DataSet, not just the visible page. Blank
				// values are skipped, and non-numeric text makes int.Parse throw.
				string strjzgbrs=row["jzgbrs"].ToString();
				if (strjzgbrs.Trim()!="")
					intSum=intSum+ int.Parse(strjzgbrs);//加总
			}
			lblSum.Text=intSum.ToString();
			// The computed total replaces the nzsrs value loaded into this box above.
			AnnualEnrollmentBox.Text=intSum.ToString(); //给年计划招生栏赋值
			
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load handler and control events
			// are attached before the page raises them.
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.btsave.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btsave_ServerClick);
			this.btnexit.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btnexit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		
		#endregion

		/// <summary>
		/// 动态添加鼠标移动到项时颜色改变的事件
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get hover colours. The
			// LinkButton lookup below runs for every item and relies on its null check.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			
			LinkButton DelBut = (LinkButton)e.Item.FindControl("LinkButton1");//指定要添加代码的LinkButton控件
			if (DelBut!=null)
			{
				// When confirm returns false, the click is cancelled and no delete postback is
				// sent.
				DelBut.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");//给LinkButton控件添加属性和属性值
			}
		}
		/// <summary>
		/// 导航按钮翻页事件
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Session stores 1-based pages, hence the +1 on the grid's 0-based index.
			Session["Pagezs_bs_yxzsxx"]=e.NewPageIndex+1;
			BindData ();
		}
		/// <summary>
		/// 自定导航翻页事件
		/// </summary>
		/// <param name="src"></param>
		/// <param name="e"></param>
		private void pager_PageChanged(Object src,Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			// The pager index is stored unchanged because BindData assigns the same session value
			// straight to pager.CurrentPageIndex.
			Session["Pagezs_bs_yxzsxx"]=e.NewPageIndex;
			BindData ();
		}
		
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}
		//刷新按钮处理事件
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		//统计总数据
		protected void txtjzgbrs_TextChanged(object sender, System.EventArgs e)
		{
			
			int intSum=0;
			TextBox mytb;
			TextBox txtjzgbrs=(TextBox)sender;
			TableCell parentCell=(TableCell)txtjzgbrs.Parent;
			DataGridItem parentItem=(DataGridItem)parentCell.Parent;
			//加总记录数: the other pages' majors as stored, this page's as typed
			DataView dv=((DataSet)Session["yxzsxx_bs_Set"]).Tables[0].DefaultView;
			// first is the DataView index of the first visible row. Page index 2 with page size 15
			// gives 30, so stored rows from 30 up to 30 plus the visible row count are skipped and
			// replaced by the text box values.
			int first=dgData.CurrentPageIndex*dgData.PageSize;
			for(int r=0;r<dv.Count;r++)
				if((r<first||r>=first+dgData.Items.Count)&&dv[r]["jzgbrs"].ToString().Trim()!="")
					intSum=intSum+int.Parse(dv[r]["jzgbrs"].ToString());
			foreach( System.Web.UI.WebControls.DataGridItem ItemX in dgData.Items )
			{	
				int Sum=0;
				mytb=(TextBox)ItemX.FindControl("txtjzgbrs");
				if(mytb.Text!="")
					try { Sum=int.Parse(mytb.Text); } catch(FormatException) {}
				intSum=intSum+Sum;
				
			}
			AnnualEnrollmentBox.Text=intSum.ToString();
			lblSum.Text=intSum.ToString();
			// TextBox1 receives the grid row index of the box that changed.
			TextBox1.Text=parentItem.ItemIndex.ToString();
		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				Label lblzydm=(Label)e.Item.FindControl("lblzydm");			
				Label lblyxsh=(Label)e.Item.FindControl("lblyxsh");
				// The row is identified by the zydm and yxsh values held in the item's two labels.
				string  strSql="delete zs_bs_zydm where zydm='"+SqlText(lblzydm.Text)+"' and yxsh='"+SqlText(lblyxsh.Text)+"'";
				new Comm().ExecuteSql(strSql);	
				
				BindData();
                
			}
			catch
			{
				// Any exception, not only a reference conflict, produces this alert, and the grid
				// is then not rebound.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		/// <summary>
		/// 保存资料
		/// </summary>
		private void btsave_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				string strSql,strSql1;
				#region 1、先修改主表
				// The header row of the selected department is updated first. The handler has a
				// single catch, so a failure later on leaves the statements already executed in
				// place and reports failure.
				strSql="update zs_bs_yxsh set zsfzr='"+SqlText(EnrollmentLeaderBox.Text)+"',nzsrs='"+SqlText(AnnualEnrollmentBox.Text)+"',yjsms='"+SqlText(PlanNoteBox.Text)+"',"
					+"nfsrs='"+SqlText(YearlyApplicantBox.Text)+"',lxfs='"+SqlText(ContactMethodBox.Text)+"',nzjhnrs='"+SqlText(GraduateCountBox.Text)+"',"
					+"bz='"+SqlText(RemarkBox.Text)+"',jzgbrs='"+SqlText(TutorCountBox.Text)+"',zsjhxds='"+SqlText(NewPlanCountBox.Text)+"',"
					+"yjdz='"+SqlText(AddressBox.Text)+"',yzbm='"+SqlText(PostalCodeBox.Text)+"'";
				strSql=strSql+" where  yxsh='"+SqlText(DepartmentList.SelectedValue)+"'";
				new Comm().ExecuteSql(strSql);
				#endregion
				
				//2、修改子表
				int i;	
				// Only rows on the current grid page are saved. Rows on other pages keep their
				// stored values.
				for(i=0;i<dgData.Items.Count;i++)
				{
					TextBox tb,tb_wpf,tb_zcf;
					tb=null;
					tb_wpf=null;
					tb_zcf=null;
					tb=(TextBox)dgData.Items[i].FindControl("txtjzgbrs");
					tb_wpf=(TextBox)dgData.Items[i].FindControl("txtwpjf");
					tb_zcf=(TextBox)dgData.Items[i].FindControl("txtzcjf");
					Label lblzydm=(Label)dgData.Items[i].FindControl("lblzydm");
					Label lblyxsh=(Label)dgData.Items[i].FindControl("lblyxsh");
					// Blank inputs are saved as 0, and the text boxes themselves are also set to
					// 0.
					if(tb.Text=="")tb.Text="0";
					if(tb_zcf.Text=="")tb_zcf.Text="0";
					if(tb_wpf.Text=="")tb_wpf.Text="0";
					strSql1="";
					strSql1="update zs_bs_zydm set  jzgbrs='"+SqlText(tb.Text.Trim())+"',wpjf='"+SqlText(tb_wpf.Text.Trim())+"',"
							+"zcjf='"+SqlText(tb_zcf.Text.Trim())+"' where  zydm='"+SqlText(lblzydm.Text)+"' and yxsh='"+SqlText(lblyxsh.Text)+"'";			
					new Comm().ExecuteSql(strSql1);	
			
					PageCtrl.ShowMessage(this,"保存成功！");
				}
			}
			catch
			{
				PageCtrl.ShowMessage(this,"保存失败！");
			}
		}
		/// <summary>
		/// 退出
		/// </summary>
		private void btnexit_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect ("../loging.aspx");
		}

		//数据绑定事件，为文本框添加回车转Tab的按键事件

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			TextBox tb;
			// Only data rows contain txtjzgbrs; for header and footer items FindControl finds
			// nothing and the null check skips them.
			tb=(TextBox)e.Item.FindControl("txtjzgbrs");  //绑定 jzgbrs 文本框
			if(tb!=null)
				tb.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// Rebinding first refreshes the session DataSet and page state for the current
			// department before the print window opens.
			BindData();
			// The zsnd value from zs_dwxx prefixes the title stored in zsxx_zsnd, which names
			// either the selected department or all departments.
			string strnow=new Comm().ExecuteScalar("select zsnd from zs_dwxx");
			if(DepartmentList.SelectedValue!="")
				Session["zsxx_zsnd"]=strnow+"年"+DepartmentList.SelectedItem.Text.Trim()+"招博士研究生分专业计划表";
			else
				Session["zsxx_zsnd"]=strnow+"年各院系招博士研究生分专业计划表";
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('zs_ss_yxzsxx_print.aspx')</script>");
		}

	}
}
