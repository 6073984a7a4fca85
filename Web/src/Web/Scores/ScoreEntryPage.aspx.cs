/*
 * Lets a user pick a year and an exam subject, lists the matching zs_sbm rows with a cj text box
 * for each, and saves the entries into zs_ss_cscjtmp2. Page_Load fills the year list, then the
 * subject list, whose query reads the selected year, then the grid. The dropdown, search, sort and
 * paging handlers end in BindData. Sort expression and page number live in Session under keys that
 * BindData and the grid handlers share, so they persist across postbacks. Saving checks every row
 * first, replaces the stored rows for the year and subject, writes a zs_cjlr_log row, and rebinds.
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
	/// <summary>分数转换成绩录入</summary>
	public class ScoreEntryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdsave;
		protected System.Web.UI.WebControls.CheckBox ScoreCheckBox;
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList SubjectDropDown;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request; later postbacks keep the lists and grid from
			// view state and rebind through the event handlers.
			if (!Page.IsPostBack)
			{
				cmdsave.Attributes.Add("onclick","return confirm('保存后不能修改，确定保存么?')");
				// Years are bound first because the subject query and BindData read
				// YearDropDown.SelectedValue, and BindData also reads
				// SubjectDropDown.SelectedValue.
				this.BindNd();
				this.BindYxKskm();
				this.BindData();
			}
		}
		#endregion

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles each single quote so a value can sit inside a quoted SQL literal, for
			// example a'b becomes a''b; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		//绑定有效考试科目
		private void BindYxKskm()
		{
            // Lists the year's kmlb '2' subjects whose kskmdm appears in any of the zzllm, wgym,
            // ywk1m or ywk2m columns of zs_sbm for that year; UNION drops duplicate codes, and the
            // shown text is the code followed by kskmmc.
            string strSql = "select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='" + SqlText(this.YearDropDown.SelectedValue) + "'and kmlb='2'";
            strSql += " and kskmdm in(";
            strSql += "select distinct zzllm  kskmdm from zs_sbm where nd='" + SqlText(this.YearDropDown.SelectedValue) + "' ";
            strSql += "union select  distinct wgym  kskmdm from zs_sbm where nd='" + SqlText(this.YearDropDown.SelectedValue) + "'";
            strSql += "\tunion select distinct ywk1m  kskmdm from zs_sbm where nd='" + SqlText(this.YearDropDown.SelectedValue) + "' ";
            strSql += "union select distinct ywk2m  kskmdm from zs_sbm where nd='" + SqlText(this.YearDropDown.SelectedValue) + "' )";
			strSql += " order by kskmdm";
			this.SubjectDropDown.DataSource=new Comm().GetList(strSql);
			SubjectDropDown.DataValueField="kskmdm";
			SubjectDropDown.DataTextField="kskmmc";
			SubjectDropDown.DataBind();
			// The placeholder has an empty value, which btnSearch_Click and BindData treat as no
			// subject chosen.
			this.SubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));

		}

		/// <summary>
		/// 绑定年度
		/// </summary>
		#region 绑定年度
		private void BindNd()
		{
			// UNION merges the years of both tables without duplicates, and descending order puts
			// the largest nd first, so that item is selected after DataBind.
			string ndSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			YearDropDown.DataSource=new Comm().GetList(ndSql).Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		#endregion

		private void BindData()
		{
			// cj is looked up in zs_ss_cscjtmp2 by matching nd+ksbh+kskmdm against the selected
			// year, the row's ksbh and the subject, so the box shows a saved value or nothing.
			string strSql="select ksbh,xm,cj=(select cj from zs_ss_cscjtmp2 where nd+ksbh+kskmdm='"+SqlText(this.YearDropDown.SelectedValue)+"'+a.ksbh+'"+SqlText(this.SubjectDropDown.SelectedValue)+"' )";
			strSql+="  from  zs_sbm a where 1=1 and a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";
			// A row of the year qualifies when the subject is in any of its four subject columns,
			// unless zs_ss_cscj holds cj '-1' or '-2' for the same key, or ksfsm is '22'.
			strSql+=" and (a.ywk1m='"+SqlText(SubjectDropDown.SelectedValue)+"' or a.ywk2m='"+SqlText(SubjectDropDown.SelectedValue)+"' or a.zzllm='"+SqlText(SubjectDropDown.SelectedValue)+"' or a.wgym='"+SqlText(SubjectDropDown.SelectedValue)+"')";
			strSql+=" and a.ksbh  not in(select ksbh from zs_ss_cscj where (nd+ksbh+kskmdm)='"+SqlText(this.YearDropDown.SelectedValue)+"'+a.ksbh+'"+SqlText(this.SubjectDropDown.SelectedValue)+"' and (cj='-1' or cj='-2'))";
            strSql += " and a.ksfsm<>'22'  order by a.ksbh ";

            DataSet ds = new Comm().GetList(strSql);
            dgData.PageSize=15;
            dgData.AllowPaging=false;
            // The sort comes from Session as set by dgData_SortCommand, for example "ksbh desc";
            // an empty value leaves the SQL order by ksbh.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortcscjlrtmp2_ss"], "").ToString();
            // Session holds a one-based page number, defaulting to "1", so a stored 3 becomes
            // index 2.
            dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjlrtmp2_ss"],"1").ToString())-1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, such as when the stored page index is past the end after the
                // row count shrinks, the grid falls back to its last page and binds again.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;

                this.dgData.DataBind();
            }
            this.RecordCountLabel.Text = "列表记录总数：" + dgData.Items.Count.ToString();
            // Any stored row for this year and subject locks the page: save button, grid and every
            // cj box are disabled, so saved values can only be viewed.
            if (int.Parse(new Comm().ExecuteScalar("select count(*) from zs_ss_cscjtmp2 where nd='" + SqlText(this.YearDropDown.SelectedValue) + "' and kskmdm='" + SqlText(this.SubjectDropDown.SelectedValue) + "'")) > 0)
            {
                this.cmdsave.Enabled = false;
                this.dgData.Enabled = false;
                for (int i = 0; i < dgData.Items.Count; i++)
                {
                    TextBox txtCJ = (TextBox)dgData.Items[i].FindControl("txtCJ");
                    txtCJ.Enabled = false;
                }
            }
            else
            {
                // With nothing stored, save is allowed only once a real subject is chosen, and the
                // boxes stay editable.
                if (this.SubjectDropDown.SelectedValue != "")
                    this.cmdsave.Enabled = true;
                else
                    this.cmdsave.Enabled = false;

                this.dgData.Enabled = true;
                for (int i = 0; i < dgData.Items.Count; i++)
                {
                    TextBox txtCJ = (TextBox)dgData.Items[i].FindControl("txtCJ");
                    txtCJ.Enabled = true;
                }
            }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent has already attached every handler, Page_Load included, before
			// base.OnInit runs.
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
        this.YearDropDown.SelectedIndexChanged += new System.EventHandler(YearDropDown_SelectedIndexChanged);
        this.SubjectDropDown.SelectedIndexChanged += new System.EventHandler(SubjectDropDown_SelectedIndexChanged);
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
        this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
        this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
        this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
        this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
        this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Client-side, Enter (key code 13) is rewritten to Tab (9), so the cursor moves to the
            // next field instead of submitting the form.
            TextBox txtcj = (TextBox)e.Item.FindControl("txtCJ");
            if (txtcj != null)
                txtcj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
        }

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colors.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		//当点击下面翻页按钮时
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Stored one-based: NewPageIndex 2 is saved as 3 and BindData turns it back into index
            // 2.
            Session["Pagecscjlrtmp2_ss"] = e.NewPageIndex + 1;

			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty value means the placeholder is still selected, so nothing is queried.
			if(this.SubjectDropDown.SelectedValue=="")
			{
                PageCtrl.ShowMessage(this, "请选择考试科目");
			}
			else
			{
				BindData();
			}

		}


		//当点击页号时
		private void pager_PageChanged(Object src, PageChangedEventArgs e)
        {
            Session["Pagecscjlrtmp2_ss"] = e.NewPageIndex;

			BindData();
		}

		//当点击表头时
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Strips any arrow image from every header before one arrow is added to the clicked
			// column.
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
				this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
            // Clicking the same column again flips the direction: with "ksbh" stored, a second
            // click stores "ksbh desc"; a third click no longer matches, so it goes back to
            // "ksbh".
            if (Tools.IsNull(Session["Sortcscjlrtmp2_ss"], "").ToString() == e.SortExpression)
			{
                Session["Sortcscjlrtmp2_ss"] += " desc";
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
                Session["Sortcscjlrtmp2_ss"] = e.SortExpression;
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

		private void cmdsave_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string strSql="",strSql2;
			TextBox txt=null;
			// mfz is the subject's full mark; an empty result becomes "0", so any positive entry
			// then fails the upper bound.
			string mfz=new Comm().ExecuteScalar("select mfz from v_ss_kskm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'");
			if(mfz=="")
				mfz="0";
			// First pass: a box that isn't a number, is negative or exceeds mfz shows a message
			// and returns before anything is deleted; with mfz 100, an entry of 105 names the
			// row's ksbh from Cells[0] and stops.
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				txt=(TextBox)dgData.Items[i].FindControl("txtCJ");
				if(txt.Text=="")
					continue;
				decimal cj;
				try
				{
					cj=Decimal.Parse(txt.Text);
				}
				catch
				{
					PageCtrl.ShowMessage(this, "输入非法值，请重新输入！");
					return;
				}
				if(cj<0)
				{
					PageCtrl.ShowMessage(this, "输入非法值，请重新输入！");
					return;
				}
				if(cj>Decimal.Parse(mfz.ToString()))
				{
					PageCtrl.ShowMessage(this, this.dgData.Items[i].Cells[0].Text + "录入的成绩超过该科目的满分值！");
					return;
				}
			}
			// Existing rows for this year and subject are deleted only after every row has
			// passed the checks above, and then the loop inserts the new rows.
			strSql="delete from zs_ss_cscjtmp2  where  nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'";
			new Comm().ExecuteSql(strSql);
			// Second pass inserts one zs_ss_cscjtmp2 row per grid item, blank boxes included.
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				txt=(TextBox)dgData.Items[i].FindControl("txtCJ");
				if (txt.Text=="")
				{
					// The "-6" marker lives only within this iteration: the marker check below
					// restores the empty text and inserts cj as null.
					txt.Text="-6";
				}
				else if(Decimal.Parse(txt.Text)<0)
				{
                    PageCtrl.ShowMessage(this, "输入非法值，请重新输入！");
					return;
				}
				else
				{
					if(Decimal.Parse(txt.Text)>Decimal.Parse(mfz.ToString()))
					{
                        PageCtrl.ShowMessage(this, this.dgData.Items[i].Cells[0].Text + "录入的成绩超过该科目的满分值！");
						return;
					}

				}
				if(txt.Text=="-6")
				{
					txt.Text="";
					strSql2="insert into zs_ss_cscjtmp2(nd,ksbh,dydm,kskmdm,cj,bz) ";
					strSql2+="select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(this.dgData.Items[i].Cells[0].Text)+"',";
					// dydm comes from v_ss_kskm for the same year and subject, and ksbh from the
					// row's first cell.
					strSql2+="dydm=(select dydm from v_ss_kskm where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"' and nd='"+SqlText(this.YearDropDown.SelectedValue)+"'),";
					strSql2+="'"+SqlText(this.SubjectDropDown.SelectedValue)+"',null,null";
				}
				else
				{
					strSql2="insert into zs_ss_cscjtmp2(nd,ksbh,dydm,kskmdm,cj,bz) ";
					strSql2+="select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(this.dgData.Items[i].Cells[0].Text)+"',";
					strSql2+="dydm=(select dydm from v_ss_kskm where kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"' and nd='"+SqlText(this.YearDropDown.SelectedValue)+"'),";
					strSql2+="'"+SqlText(this.SubjectDropDown.SelectedValue)+"',"+Decimal.Parse(txt.Text)+",";
					strSql2+="null";

				}
				new Comm().ExecuteSql(strSql2);
			}
			// Logs the year, the user id and name from Session, the subject, the current time and
			// '1'; if either Session key is missing, ToString on the null entry throws.
			strSql2="insert into zs_cjlr_log select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(Session["Zsgl_LoginUserId"].ToString())+"','"+SqlText(Session["Zsgl_LoginUserName"].ToString())+"'";
			strSql2+=",'"+SqlText(this.SubjectDropDown.SelectedValue)+"','"+System.DateTime.Now+"','1',null";
			new Comm().ExecuteSql(strSql2);
            PageCtrl.ShowMessage(this, "保存成功！");
			// Rebinding reruns the lock check, so once any row has been inserted, the grid and
			// save button are disabled.
			this.BindData();
		}
		

	
		private void SubjectDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Rebinds on a subject change without the empty-subject check that btnSearch_Click
            // makes.
            BindData();
		}

		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Subjects are rebound first because their list depends on the new year, and BindData
			// then reads the rebound subject list.
			this.BindYxKskm();
			this.BindData();
		}

    }
}
