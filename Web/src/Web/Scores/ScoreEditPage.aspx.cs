/*
 * Shows one candidate's scores, found by candidate number or name, and lets a user edit or delete
 * single score rows while showing the candidate's name and score total. btnSearch_Click refuses a
 * name shared by several candidates and then calls BindData, which builds the query, binds the
 * grid and computes the total. Each grid command (edit, cancel, update, delete, sort, page)
 * changes grid state or the database and then calls BindData again. Sort order and page number
 * live in the Session keys "Sortcscjxg_bs" and "Pagecscjxg_bs" so they last across postbacks.
 * Update checks the entry against the subject's maximum and writes a log row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebDataInput;
using FreeTextBoxControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Data.SqlClient;//需要添加的命名空间
using Wuqi.Webdiyer;


namespace Web.Scores
{
	/// <summary>成绩修改</summary>
	public class ScoreEditPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.TextBox ExamineeIdTextBox;
		protected System.Web.UI.WebControls.Label ExamineeNameLabel;
		protected System.Web.UI.WebControls.Label TotalScoreLabel;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal; for
			// example O'Neil becomes O''Neil, and null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		#region 查询数据
		/// <summary>
		/// Reads the search box and the Session sort and page values, so every handler only has to
		/// change those or EditItemIndex and then call this to redraw.
		/// </summary>
		private void BindData()
		{

			int i;
			decimal sum;
			
			string strsql="select a.id,a.dydm,a.kskmdm,kskmmc=(select kskmmc from zs_bs_kskm where kskmdm=a.kskmdm),";
			// Only candidates whose term and application date fall within the settings row marked
			// as current are searched.
			strsql+="xm=(select xm from zs_bbk where ksbh=a.ksbh),a.cj from zs_bs_cscj a where  ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1'))";
			// The box takes either a candidate number or a name; a name shared by several people
			// is refused earlier in btnSearch_Click.
			strsql+=" and (a.ksbh='"+SqlText(this.ExamineeIdTextBox.Text)+"' or a.ksbh=(select ksbh from zs_bbk where xm='"+SqlText(this.ExamineeIdTextBox.Text)+"'))";

			strsql+=" order by a.kskmdm";

			DataSet ds = new Comm().GetList(strsql);
			// An empty stored sort keeps the order by kskmdm from the query.
			ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortcscjxg_bs"],"").ToString();
            // The session holds a 1-based page, so 1 gives index 0.
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjxg_bs"], "1").ToString()) - 1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				this.dgData.DataBind();
				// With no rows the name is cleared and the total shows 0.
				ExamineeNameLabel.Text=ds.Tables[0].Rows.Count>0?ds.Tables[0].Rows[0]["xm"].ToString():"";
				sum=0;
				// The total covers every returned row, not just the visible page: scores 80,
				// empty, 85.5 and -1 give 165.5.
				for(i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					if(ds.Tables[0].Rows[i]["cj"].ToString()=="")
					{
						sum=sum;
					}
					else
					{
						// A -2 on any subject makes the total 0 and stops the sum; -1 and empty
						// scores add nothing.
						if(ds.Tables[0].Rows[i]["cj"].ToString()=="-2")
						{
							sum=0;
							break;
						}
						if(ds.Tables[0].Rows[i]["cj"].ToString()=="-1")
						{
							sum=sum;
						}
						else
						{
							// Decimal scores such as 85.5 are added as they are.
							sum+=decimal.Parse(ds.Tables[0].Rows[i]["cj"].ToString());
						}

					}


				}
				TotalScoreLabel.Text=sum.ToString();
			}
			catch
			{
				// Reached when the stored page is past the end for the new result; with one page
				// of rows and a stored page 3, index 0 is shown.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				this.dgData.DataBind();

			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are attached before base.OnInit so they are in place when Load and the
			// control events fire.
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
        this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
        this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
        this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
        this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
        this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
        this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
        this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
        this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // On any row holding a txtCJ box, the script sets keyCode 13 (Enter) to 9 (Tab).
            TextBox txtcj = (TextBox)e.Item.FindControl("txtCJ");
            if (txtcj != null)
                txtcj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
        }

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1 and get no hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Returning the confirm result cancels the delete postback when the user declines.
			LinkButton ColorChange=(LinkButton)e.Item.FindControl("LinkButton1");
			if(ColorChange!=null)
				ColorChange.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		//当点击下面翻页按钮时
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes start at 0, so one is added to match the 1-based value
			// BindData expects.
			Session["Pagecscjxg_bs"]=e.NewPageIndex + 1;

			BindData();
		}


		//当点击页号时
		private void pager_PageChanged(Object src, PageChangedEventArgs e)
		{
			// The pager's page number is stored as given, with no adjustment.
			Session["Pagecscjxg_bs"]=e.NewPageIndex;

			BindData();
		}

		//当点击表头时
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
				this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// First click on a column stores it ascending with an up arrow; a second click stores
			// "col desc" with a down arrow; a third no longer matches, so it returns to ascending.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortcscjxg_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortcscjxg_bs"]+=" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortcscjxg_bs"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
				{
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						this.dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		//成绩修改
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Rebinding with this index renders the clicked row with its edit template.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string strSql;
			Label lbldydm=null;
			Label lblkskmdm=null; 
			Label lblcj=null;
			TextBox txtcj=null;
			// The cell controls are looked up only while a row is in edit mode.
			if (dgData.EditItemIndex>=0)
			{
				if((e.Item.ItemIndex<0)||(e.Item.ItemIndex>=dgData.Items.Count))
					return;
				lblcj=(Label)e.Item.FindControl("lblcj11"); 
				lblkskmdm=(Label)e.Item.FindControl("lblkskmdm1"); 
				txtcj=(TextBox)e.Item.FindControl("txtcj1"); 
				lbldydm=(Label)e.Item.FindControl("lbldydm1");

			}
			// An empty old score is logged as 0.
			if (lblcj.Text=="")
				lblcj.Text="0";
			// The maximum comes from the subject code of the edited row; a missing maximum counts
			// as 0.
			strSql=new Comm().ExecuteScalar("select mfz from zs_bs_kskm where kskmdm='"+SqlText(lblkskmdm.Text)+"'");
			if(strSql=="")
				strSql="0";
			// An empty entry is saved as a score of 0.
			if(txtcj.Text=="")
				txtcj.Text="0";
			// With a maximum of 100, an entry of 105 shows the message, saves nothing and leaves
			// the row in edit mode.
			if(Decimal.Parse(txtcj.Text)>Decimal.Parse(strSql))
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"录入的成绩超过该科目的满分值！");
			}
			else
			{
				try
				{
					// The update matches on the row id, the grid's key field.
					string rowId=SqlText(dgData.DataKeys[e.Item.ItemIndex].ToString());
					// Parsing and reformatting the entry means the SQL gets a decimal literal, so
					// "085" is written as 85.
					strSql="update  zs_bs_cscj set cj='"+decimal.Parse(txtcj.Text)+"' where id='"+rowId+"'";
					new Comm().ExecuteSql(strSql);
					// The log keeps the old and the new score together with the user who made the
					// change.
					strSql="insert into zs_cjxg_log select '"+System.DateTime.Now+"',convert(varchar(4),getdate(),120),(select ksbh from zs_bs_cscj where id='"+rowId+"'),'"+SqlText(Session["Zsgl_LoginUserId"].ToString())+"','"+SqlText(Session["Zsgl_LoginUserName"].ToString())+"'";
					strSql+=",'"+SqlText(lblkskmdm.Text)+"','"+SqlText(lblcj.Text)+"','"+decimal.Parse(txtcj.Text)+"','1',null";
					new Comm().ExecuteSql(strSql);
					
					

				}
				catch(Exception e1)
				{
					// Any database error is shown and the method returns before EditItemIndex is
					// reset, so the row stays open for correction.
					PageCtrl.ShowMessage(this,e1.Message);
					return;
				}
				// Leaving edit mode and rebinding also recomputes the total with the new score.
				dgData.EditItemIndex = -1;
				this.BindData();
				return;
			}
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// An empty box skips the name check and searches with an empty value.
			if(this.ExamineeIdTextBox.Text!="")
			{
				string strsql="select count(*) from zs_bbk where xm='"+SqlText(this.ExamineeIdTextBox.Text)+"'";
				// A count of 0 or 1 lets the search go on; only a shared name is refused.
				if(int.Parse(new Comm().ExecuteScalar(strsql).ToString())>1)
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"有重名的学生，请输入考生编号查询！");
					return;
				}
			}

			this.BindData();

		}

        //删除
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			string strsql;
			// The grid's key field, the record id, picks the one row to delete.
			string str = dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The row is removed at once; the only confirmation is the client-side prompt added in
			// dgData_ItemCreated.
			strsql="delete zs_bs_cscj  where id='"+SqlText(str)+"'";
			new Comm().ExecuteSql(strsql);
			// Rebinding refreshes both the grid and the total after the delete.
			BindData();
		}

    }
}
