/*
 * Lets a user look up one candidate's per-subject rows in zs_ss_cscj for a chosen year, by ksbh or
 * by exact xm, and then edit, delete and total them in a DataGrid. Every handler ends by calling
 * BindData, which rebuilds the query from ExamNumberBox and YearDropDown, so both controls must
 * still hold the search values when an edit, update or delete posts back. Paging and sorting state
 * live in the session keys Pagecscjxg_ss (1-based) and Sortcscjxg_ss, which BindData and the page
 * and sort handlers share. Each successful update also writes a row to zs_cjxg_log.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
	public class ScoreCorrectionPage : Page
	{
		protected HyperLink lnkExit;
		protected DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected TextBox ExamNumberBox;
		protected Label StudentNameLabel;
		protected Label TotalScoreLabel;
		protected DropDownList YearDropDown;
		protected ImageButton btnSearch;

		void Page_Load(object sender, EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Only the year list is filled on first load; the grid stays empty until a search,
				// because BindData needs ExamNumberBox.
				BindYxKskm();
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
			this.btnSearch.Click += new ImageClickEventHandler(btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand +=new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand+=new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
		/// into an empty string; for example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindYxKskm()
		{
			BindNd();
		}
		private void BindNd()
		{
			// The union merges years from both tables and drops duplicates. Sorting descending
			// puts the latest year first, so it becomes the default selection.
			string sqlstr="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			YearDropDown.DataSource= new Comm().GetList(sqlstr).Tables[0].DefaultView ;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
		}

		private void BindData()
		{
			int i;
			string sql;
			// A row matches when its ksbh equals the typed text, or equals the ksbh found by exact
			// xm for the year; that subquery must return at most one ksbh, which btnSearch_Click
			// checks before binding.
			sql="select a.id,a.dydm,a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where kskmdm=a.kskmdm and nd='"+SqlText(YearDropDown.SelectedValue)+"'),xm=(select xm from zs_sbm where ksbh=a.ksbh and nd='"+SqlText(YearDropDown.SelectedValue)+"'),a.cj from zs_ss_cscj a where  a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			sql=sql+" and (a.ksbh='"+SqlText(ExamNumberBox.Text)+"' or a.ksbh=(select ksbh from zs_sbm where xm='"+SqlText(ExamNumberBox.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"'))";
			sql=sql+" order by a.kskmdm";
			DataSet ds=new Comm().GetList(sql);

			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortcscjxg_ss"],"").ToString() ; 
			// The stored page is 1-based; a missing value gives 1, so the grid shows page index 0.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagecscjxg_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
				// With no rows, Rows[0] throws and the catch below runs, so both labels keep their
				// old text.
				StudentNameLabel.Text=ds.Tables[0].Rows[0]["xm"].ToString();
				// Blank and -1 entries add nothing; a -2 entry sets the total to 0 and stops the
				// loop, whatever was summed before. Example: 80, -1, 70 gives 150, while 80, -2,
				// 70 gives 0.
				decimal j=0;
				for (i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					if (ds.Tables[0].Rows[i]["cj"].ToString()=="")
						j=j;
					else
					{
						if (ds.Tables[0].Rows[i]["cj"].ToString()=="-2") //零分
						{
							j=0;
							break;
						}
						else
							if (ds.Tables[0].Rows[i]["cj"].ToString()=="-1")//缺考
							j=j;
						else
							j=j+decimal.Parse(ds.Tables[0].Rows[i]["cj"].ToString());
					}
				}
				TotalScoreLabel.Text=j.ToString();
			}
			catch
			{
				// Falls back to the last page when binding or reading the first row throws, for
				// example when the stored page is beyond the row count.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}

		}


		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Rewrites an Enter keypress (13) in the txtCJ box as Tab (9), so the browser handles
			// it as Tab.
			TextBox cj=(TextBox)e.Item.FindControl("txtCJ");
			if (cj!=null)
				cj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colors.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Asks for confirmation in the browser before LinkButton1 posts back; a false return
			// cancels the post.
			LinkButton detail=(LinkButton)e.Item.FindControl("LinkButton1");
			if (detail!=null)
				detail.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored 1-based; BindData subtracts 1.
			Session["Pagecscjxg_ss"]= e.NewPageIndex+1 ;
			this.BindData();
		}

		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			Session["Pagecscjxg_ss"]= e.NewPageIndex ;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{ 
			//去除列排序箭头符号
			for (int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//增加列排序箭头符号
			if ( Tools.IsNull(Session["Sortcscjxg_ss"],"").ToString()  == e.SortExpression )
			{
				Session["Sortcscjxg_ss"] = Session["Sortcscjxg_ss"]  + " desc" ;
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortcscjxg_ss"] = e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}






		private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void dgData_EditCommand(object source,DataGridCommandEventArgs e)
		{
			// A rebind is needed so the chosen row renders in edit mode.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_CancelCommand(object source,DataGridCommandEventArgs e)
		{
			//取消编辑状态
			dgData.EditItemIndex = -1;
			BindData();
		}
		private void dgData_UpdateCommand(object source,DataGridCommandEventArgs e)
		{
			string kemzyz="";
			if (dgData.EditItemIndex >= 0)
			{
				//检查更新行号是否匹配
				if (e.Item.ItemIndex <0 || e.Item.ItemIndex >= dgData.Items.Count)
				{
					return;
				}
			}
			Label kgmc2 = (Label)e.Item.FindControl("lblcj11");
			Label kgmc=(Label)e.Item.FindControl("lblkskmdm1");
			TextBox cj1=(TextBox)e.Item.FindControl("txtcj1");
			Label lbldydm=(Label)e.Item.FindControl("lbldydm1");

			// A blank lblcj11 becomes 0, so the log row holds a number.
			if (kgmc2.Text=="")
				kgmc2.Text="0";
			// Looks up mfz for the row's kskmdm and year. A missing value becomes 0, so then any
			// positive entry is refused; blank input counts as 0. Example: with mfz 100, an input
			// of 101 shows the message and changes nothing.
			kemzyz=new Comm().ExecuteScalar("select mfz from v_ss_kskm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(kgmc.Text)+"'");
            		
			if (kemzyz=="")
				kemzyz="0";
			if (cj1.Text=="")
				cj1.Text="0";
			if (decimal.Parse(cj1.Text) > decimal.Parse(kemzyz.ToString()))
			{
				PageCtrl.ShowMessage(this,"录入的成绩超过该科目的满分值！");
				return;
			}

			string sql;
			try
			{
				// Uses the same ksbh rule as BindData, so ExamNumberBox must still hold the
				// searched text.
				sql="update  zs_ss_cscj set cj='"+decimal.Parse(cj1.Text)+"' where (ksbh='"+SqlText(ExamNumberBox.Text)+"' or ksbh=(select ksbh from zs_sbm where xm='"+SqlText(ExamNumberBox.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"')) and nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(kgmc.Text)+"'";
				new Comm().ExecuteSql(sql);
				
				// The insert has no column list, so the values must follow zs_cjxg_log's column
				// order: time, year, search text, user id, user name, kskmdm, lblcj11 text, new
				// value, '1' and null.
				string _sql="insert into zs_cjxg_log select '" +
					DateTime.Now+"','"+
					SqlText(YearDropDown.SelectedValue)+"','"+
					SqlText(ExamNumberBox.Text)+"','"+
					SqlText(Session["Zsgl_LoginUserId"].ToString ())+"','"+
					SqlText(Session["Zsgl_LoginUserName"].ToString ())+"'";

				_sql+=    ",'"+SqlText(kgmc.Text)+"','"+
					SqlText(kgmc2.Text)+"','"+
					decimal.Parse(cj1.Text)+"','"+
					"1'"	+
					",null";
					
				new Comm().ExecuteSql(_sql);
				
			}			
			catch (Exception ex)
			{
				// On any failure the exception text is shown and the row stays in edit mode.
				PageCtrl.ShowMessage(this,ex.Message);
				return;
			}
			dgData.EditItemIndex = -1;
			BindData();		
		}




	
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ExamNumberBox.Text!="")
			{
				// A name shared by several candidates in the year would make the ksbh subquery
				// return more than one row, so the search stops and asks for the ksbh instead.
				string sql="select count(*) from zs_sbm where xm='"+SqlText(ExamNumberBox.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"'";
				if (int.Parse(new Comm().ExecuteScalar(sql).ToString())>1)
				{
					PageCtrl.ShowMessage(this,"有重名的学生，请输入考生编号查询！");
					return;
				}
			}
			BindData();
		}

		private void dgData_DeleteCommand(object source,DataGridCommandEventArgs e)
		{
			// The row's key comes from the grid's DataKeys, and the year is matched as well.
			string ID=dgData.DataKeys[e.Item.ItemIndex].ToString();

			string sql="delete zs_ss_cscj  where id='"+SqlText(ID)+"'"+"and nd='"+SqlText(YearDropDown.SelectedValue)+"'";
            
			new Comm().ExecuteSql(sql);
	  
			BindData();
		}


	}
}
