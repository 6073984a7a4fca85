/*
 * Code-behind for a grid of per-major conversion settings (four int totals, four decimal
 * coefficients, zsfs and bz), keyed by year (SearchNd2.NdValue), the school picked in drpyx1 and
 * zydm in table zs_ss_fscjxsb. On first load BindDrop fills the filters and BindData queries and
 * pages the rows; every later event changes the database or the page state and then calls BindData
 * again. Picking a school inserts default rows for majors that have none, btnGx overwrites the
 * whole year and school with the top text boxes, and the grid commands edit or delete one row. The
 * session key FscjlrQz holds the 1-based page number shared by the grid and the pager.
 */
using System.Web.UI.WebControls;

namespace Web.Retest
{
	/// <summary>
	/// ScoreConversionPage 的摘要说明。
	/// </summary>
	public class ScoreConversionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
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
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		/// <summary>
		/// External pager that shows the paging info and, through pager1_PageChanged, writes the
		/// page number that BindData reads back.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager1;

		/// <summary>
		/// Year selector; its NdValue is both the filter in BindData and the nd part of every key
		/// this page writes or deletes.
		/// </summary>
		protected Web.WebControl.SearchNd SearchNd2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.btnGx.Attributes.Add("onclick","return confirm('确定保存吗?')");
			// Post-backs rely on view state; each event handler rebinds the grid itself.
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			//学年绑定
			SearchNd2.BindDrop(true);

			//校绑定
			string xh=Admissions5.SystemFramework.Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select xwhbh from py_xs where xsbh='"+Session["Zsgl_LoginUserYx"].ToString()+"'"),"").ToString();
			
			// An empty session value lists every school; otherwise the user's row decides whether
			// one school or a group of schools is listed.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// When the user's xsbh differs from the xwhbh on its own row, only that single
				// school is listed.
				if(Session["Zsgl_LoginUserYx"].ToString()!=xh)
					
				{
					this.drpyx1.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs where xsbh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
					this.drpyx1.DataTextField="xsmc";
					this.drpyx1.DataValueField="xsbh";
					this.drpyx1.DataBind();			 
				}
				else
				{
					// Otherwise the user's value is itself an xwhbh, and every school carrying it
					// is listed.
					this.drpyx1.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Zsgl_LoginUserYx"].ToString()+"')").Tables[0].DefaultView;
					this.drpyx1.DataTextField="xsmc";
					this.drpyx1.DataValueField="xsbh";
					this.drpyx1.DataBind();				 

				}

			}
			else
			{
				this.drpyx1.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.drpyx1.DataTextField="xsmc";
				this.drpyx1.DataValueField="xsbh";
				this.drpyx1.DataBind();			 

			}

		}


		private void BindData()
		{
			
			string strSql="select a.mc,a.zydm,b.axs,b.bxs,b.cxs,b.dxs,b.azf,";
			// "*=" is the legacy SQL Server left outer join, so py_zy is on the preserved side and
			// b's columns can be null.
			strSql=strSql+"b.bzf,b.czf,b.dzf,b.zsfs,b.bz from py_zy a,zs_ss_fscjxsb b where a.zydm*=b.zydm";

			//--学年
			if (SearchNd2.NdValue !="")
				strSql=strSql+" and b.nd='"+SqlText(SearchNd2.NdValue)+"'";

			//--院校
			if (this.drpyx1.SelectedValue!="")
				strSql=strSql+" and a.zydm in (select zydm from py_xs_zy where xsbh='"+SqlText(drpyx1.SelectedValue)+"' and xslb='0')";

			//开始读取数据
			System.Data.DataSet ds=new Admissions5.Component.Comm().GetList(strSql);
			// Grid and pager share a page size of 10 so their page counts agree.
			dgData1.PageSize=10;
			pager1.PageSize=10;

			this.pager1.RecordCount=ds.Tables[0].Rows.Count;
			// The pager takes the stored page as 1-based; with no stored value it starts on page
			// 1.
			this.pager1.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["FscjlrQz"],"1").ToString());
			// Built after RecordCount and PageSize are set so PageCount is current: 23 records at
			// 10 per page shows 3 pages.
			pager1.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager1.RecordCount.ToString()+"</b></font>";
			pager1.CustomInfoText=pager1.CustomInfoText+" 总页数："+"<font color='blue'><b>"+pager1.PageCount.ToString()+"</b></font>";
			pager1.CustomInfoText=pager1.CustomInfoText+" 当前页："+"<font color='red'><b>"+pager1.CurrentPageIndex.ToString()+"</b></font>";
			pager1.CustomInfoText=pager1.CustomInfoText+" 每页："+"<font color='blue'><b>"+pager1.PageSize.ToString()+"</b></font>"+"条记录";

			try
			{
				// An empty stored value leaves the view unsorted.
				ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["SortUserManager"],"").ToString();
			}
			catch(System.IndexOutOfRangeException)
			{
				// UserManager's sort, kept under the same key, names columns this list lacks.
			}
			// The grid index is 0-based, so a stored page 3 gives pager page 3 and grid index 2.
			dgData1.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["FscjlrQz"],"1").ToString())-1;

			dgData1.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData1.DataBind();
			}
			catch
			{
				// If binding throws, the grid is rebound once on the last page it reports.
				dgData1.CurrentPageIndex=dgData1.PageCount-1;
				dgData1.DataBind();
			}
		}

		private void dgData1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Leaving edit mode drops the unsaved edits; the rebind redraws the row from the
			// database.
			dgData1.EditItemIndex=-1;
			BindData();
		}

		private void dgData1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData1.EditItemIndex=e.Item.ItemIndex;
			BindData();	
		}

		private void dgData1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The edit template's controls carry a "1" suffix; the else branch looks for controls
			// with the plain names.
			TextBox txts1,txts2,txts3,txts4,txts5,txts6,txts7,txts8,txts9,txts10;

			Label lblzydm;
			//取到变量
			if(dgData1.EditItemIndex>=0)
			{
				// Ignores a command from a row outside the grid's data items, such as a header or
				// footer.
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData1.Items.Count)
					return;

				txts1=(TextBox)e.Item.FindControl("txtkyzff1");
				txts2=(TextBox)e.Item.FindControl("txtkyxss1");
				txts3=(TextBox)e.Item.FindControl("txttlzff1");
				txts4=(TextBox)e.Item.FindControl("txttlxss1");
				txts5=(TextBox)e.Item.FindControl("txtbszff1");
				txts6=(TextBox)e.Item.FindControl("txtbsxss1");
				txts7=(TextBox)e.Item.FindControl("txtmszff1");
				txts8=(TextBox)e.Item.FindControl("txtmsxss1");
				txts9=(TextBox)e.Item.FindControl("txtzsfss1");
				txts10=(TextBox)e.Item.FindControl("txtbzz1");
				
				lblzydm=(Label)e.Item.FindControl("lblzydm");

			}
			else
			{
				txts1=(TextBox)e.Item.FindControl("txtkyzff");
				txts2=(TextBox)e.Item.FindControl("txtkyxss");
				txts3=(TextBox)e.Item.FindControl("txttlzff");
				txts4=(TextBox)e.Item.FindControl("txttlxss");
				txts5=(TextBox)e.Item.FindControl("txtbszff");
				txts6=(TextBox)e.Item.FindControl("txtbsxss");
				txts7=(TextBox)e.Item.FindControl("txtmszff");
				txts8=(TextBox)e.Item.FindControl("txtmsxss");
				txts9=(TextBox)e.Item.FindControl("txtzsfss");
				txts10=(TextBox)e.Item.FindControl("txtbzz");
				
				lblzydm=(Label)e.Item.FindControl("lblzydm");

			}

			//判断输入数据
			if (!IntValue(txts1.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"口语总分请输入正确数值");
  
			else if (!DecimalValue(txts2.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"口语系数请输入正确数值");

			else if (!IntValue(txts3.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"听力总分请输入正确数值");
  
			else if (!DecimalValue(txts4.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"听力系数请输入正确数值");

			else if (!IntValue(txts5.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"笔试总分请输入正确数值");
			
			else if (!DecimalValue(txts6.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"笔试系数请输入正确数值");
			 
			else if (!IntValue(txts7.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"面试总分请输入正确数值");
			
			else if (!DecimalValue(txts8.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"面试系数请输入正确数值");
			
			else if (!IntValue(txts9.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"折算分数请输入正确数值");

			else
			{
				//写入数据库
				try
				{
					string strsql="";
					//编辑更新
					if(dgData1.EditItemIndex>=0)
					{
						strsql="update zs_ss_fscjxsb set axs='"+txts2.Text;
						strsql=strsql+"',bxs='"+txts4.Text+"',";
						strsql=strsql+"cxs='"+txts6.Text+"',dxs='"+txts8.Text+"',";
						strsql=strsql+"azf='"+txts1.Text+"',bzf='"+txts3.Text+"',";
						strsql=strsql+"czf='"+txts5.Text+"',dzf='"+txts7.Text+"',";
						strsql=strsql+"zsfs='"+txts9.Text+"',bz='"+SqlText(txts10.Text)+"'";
						// The key comes from the current year filter, the selected school and the
						// row's lblzydm, so changing the filters between edit and save targets a
						// different row.
						strsql=strsql+" where nd='"+SqlText(SearchNd2.NdValue)+"' and yxsh='"+SqlText(drpyx1.SelectedValue)+"' and zydm='"+SqlText(lblzydm.Text)+"'";

						new Admissions5.Component.Comm().ExecuteSql(strsql);
					}


				}
				catch(System.Exception Ex)
				{ 
					// On a database error edit mode is kept so the typed values stay on screen.
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,Ex.Message);
					return;
				}

				dgData1.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblzydm=(Label)e.Item.FindControl("lblzydm");

			// Deletes the single row keyed by the current year, the selected school and the row's
			// zydm, then rebinds.
			string strsql="delete zs_ss_fscjxsb where nd='"+SqlText(SearchNd2.NdValue)+"' and yxsh='"+SqlText(drpyx1.SelectedValue)+"' and zydm='"+SqlText(lblzydm.Text)+"'";

			new Admissions5.Component.Comm().ExecuteSql(strsql);
			
			BindData();
		}

		private void dgData1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 确认删除
			if ((e.Item.ItemIndex >= 0))
			{
				// Only data rows get the hover colour; header and footer items have ItemIndex -1.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// Only items whose template contains LinkButton1 get the delete confirmation.
			LinkButton theLinkButton = (LinkButton)e.Item.FindControl("LinkButton1");
			if (theLinkButton != null) 
				theLinkButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit, so the Load handler is in place before the
			// page's Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx1.SelectedIndexChanged += new System.EventHandler(this.drpyx1_SelectedIndexChanged);
			this.btnGx.Click += new System.EventHandler(this.btnGx_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemCreated);
			this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData1_PageIndexChanged);
			this.dgData1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_CancelCommand);
			this.dgData1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_EditCommand);
			this.dgData1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_UpdateCommand);
			this.dgData1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_DeleteCommand);
			this.pager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager1_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
 
		private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's page index is 0-based, so one is added to store the 1-based page that
			// BindData expects.
			Session["FscjlrQz"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads by file path, which drops the query string and the posted form state.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");	
		}


		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpzy1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		//Int值判断
		private bool IntValue(string iValue)	
		{
			bool _iValue=true;
			
			try
			{				
				// Empty or decimal text such as "12.5" fails; "-3" passes.
				int i=int.Parse(iValue);
				}
			catch
			{
				_iValue=false;
			}		
			return _iValue;
		}
  
		//Decimal值判断
		private bool DecimalValue(string dValue)	
		{
			bool _dValue=true;
			
			try
			{				
				// Accepts "12.5" and whole numbers; empty text fails.
				decimal d=decimal.Parse(dValue);
			}
			catch
			{
				_dValue=false;
			}		
			return _dValue;
		}

		//SQL字符串转义
		private string SqlText(string sValue)
		{
			// Doubles single quotes so a value can sit inside a quoted SQL literal: a'b becomes
			// a''b; null becomes "".
			return sValue==null?"":sValue.Replace("'","''");
		}

		
		private void btnGx_Click(object sender, System.EventArgs e)
		{
			//判断输入数据
			if (!IntValue(txtkyzf.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"口语总分请输入正确数值");

			else if (!DecimalValue(txtkyxs.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"口语系数请输入正确数值");
 
			else if (!IntValue(txttlzf.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"听力总分请输入正确数值");

			else if (!DecimalValue(txttlxs.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"听力系数请输入正确数值");
			
			else if (!IntValue(txtbszf.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"笔试总分请输入正确数值");
			
			else if (!DecimalValue(txtbsxs.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"笔试系数请输入正确数值");

			else if (!IntValue(txtmszf.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"面试总分请输入正确数值");
			
			else if (!DecimalValue(txtmsxs.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"面试系数请输入正确数值");
			
			else if (!IntValue(txtzsfs.Text.Trim()))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"折算分数请输入正确数值");

			else
			{
				//写入数据库
				System.Data.DataTable dt=new Admissions5.Component.Comm().GetList("select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='"+SqlText(drpyx1.SelectedValue)+"' and xslb='0') order by zydm").Tables[0];

				//先删除原有数据
				string strSave="SET XACT_ABORT ON;BEGIN TRAN;";
				// The year and school are wiped first, then one row is inserted per major with
				// xslb '0'; with 3 majors the batch is one delete and three inserts.
				strSave=strSave+"Delete from zs_ss_fscjxsb Where nd='"+SqlText(SearchNd2.NdValue)+"' and yxsh='"+SqlText(drpyx1.SelectedValue)+"';";

				if(dt.Rows.Count>0)
				{
					for(int i=0;i<dt.Rows.Count;i++)
					{
						// Positional insert: nd, yxsh, zydm, four coefficients, four totals, zsfs
						// and bz, so the table's column order must match this list.
						strSave=strSave+"Insert Into zs_ss_fscjxsb Select '"+SqlText(SearchNd2.NdValue)+"','"+SqlText(drpyx1.SelectedValue)+"','"+SqlText(dt.Rows[i]["zydm"].ToString())+"','"+txtkyxs.Text+"','"+txttlxs.Text+"','"+txtbsxs.Text+"','"+txtmsxs.Text+"','"+txtkyzf.Text+"','"+txttlzf.Text+"','"+txtbszf.Text+"','"+txtmszf.Text+"','"+txtzsfs.Text+"','"+SqlText(txtbz.Text)+"';"; 
					}
				}
				// XACT_ABORT makes any failing statement roll back the whole batch, so the delete
				// never lands without its inserts.
				strSave=strSave+"COMMIT TRAN;";
				new Admissions5.Component.Comm().ExecuteSql(strSave);
				BindData();
			}

		}

		private void pager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager reports its page 1-based, so it is stored as given.
			Session["FscjlrQz"]=e.NewPageIndex;
			BindData();
		}

		private void drpyx1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//导入专业及默认折算系数
			string strSql="insert into zs_ss_fscjxsb";
			// Fixed default values in the same column order as the insert in btnGx.
			strSql=strSql+" select '"+SqlText(SearchNd2.NdValue)+"','"+SqlText(drpyx1.SelectedValue)+"',zydm,15,15,35,35,100,100,100,100,100,''";
			strSql=strSql+"from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+SqlText(drpyx1.SelectedValue)+"')";
			// Skips majors already stored: with nd "N1", yxsh "X1" and zydm "Z1" the insert is
			// skipped if "N1X1Z1" already appears as nd+yxsh+zydm.
			strSql=strSql+" and '"+SqlText(SearchNd2.NdValue)+"'+'"+SqlText(drpyx1.SelectedValue)+"'+zydm not in(select nd+yxsh+zydm from zs_ss_fscjxsb)";
			
			new Admissions5.Component.Comm().ExecuteSql(strSql);
			
			// Rebinding after the insert lists the new school's majors with their defaults.
			BindData();
		}
	}
}
