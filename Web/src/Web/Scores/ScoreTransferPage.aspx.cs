/*
 * Lists, for a chosen year and optional subject, the score rows on which the two temporary score
 * tables zs_ss_cscjtmp1 and zs_ss_cscjtmp2 disagree, lets the user correct both scores of a row,
 * and copies zs_ss_cscjtmp1 into zs_ss_cscj. On the first request Page_Load fills the year list
 * and then the subject list, because the subjects are filtered by the selected year. On every
 * request it runs the mismatch query and disables the transfer button while any mismatch remains.
 * Grid paging and sorting are kept in the Session keys "Pagecscjjd_ss" and "Sortcscjjd_ss", which
 * BindData reads each time it rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;
using Microsoft.Web.UI.WebControls;
namespace Web.Scores
{
	public class ScoreTransferPage : System.Web.UI.Page
	{
		#region web 窗体设计器生成的代码
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		/// <summary>
		/// External pager whose page index is 1-based; it shares its stored page number with the
		/// DataGrid's own 0-based paging through Session.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList SubjectDropDown;
		/// <summary>
		/// Despite its name, this button copies the scores into zs_ss_cscj; Page_Load disables it
		/// while the two temporary tables disagree.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		/// <summary>
		/// Runs the same mismatch query as Page_Load, but only to report pass or fail.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		#endregion

		/// <summary>
		/// Page_Load runs before the postback event handlers, so the enabled state it sets reflects
		/// the tables as they were before any edit made by this request's handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindNd();
				BindYxKskm();
			}

			// The first half takes rows of zs_ss_cscjtmp1 and reads each row's score from both
			// tables through scalar subqueries. Each table therefore needs at most one row per
			// year, student and subject, or a subquery returns several values.
			string strsql = "select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
			strsql  += "a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where (nd+kskmdm)=(a.nd+a.kskmdm)),";
			strsql  += "cj1=(select cj from zs_ss_cscjtmp1 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)),";
			strsql  += "cj2=(select cj from zs_ss_cscjtmp2 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)) from  zs_ss_cscjtmp1 a where 1=1 ";
			if(this.YearDropDown.SelectedValue!="")
				strsql = strsql + " and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if(this.SubjectDropDown.SelectedValue!="")
				strsql = strsql + " and a.kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";

				//查找第一次但第二次有重复或者为空的记录  CJ2
			strsql+=" and (convert(varchar,a.nd)+a.ksbh+a.kskmdm+convert(varchar,isnull(a.cj,'10000')))";
			// A tmp1 row is kept when its year+student+subject+score string has no exact match in
			// tmp2. isnull puts a fixed value in place of a null score, so the concatenated key is
			// not null.
			strsql+="not in(select (convert(varchar,b.nd)+b.ksbh+b.kskmdm+convert(varchar,isnull(b.cj,'10000'))) from zs_ss_cscjtmp2 b)";

			// UNION drops duplicate rows. For example, with score 85 in tmp1 and 87 in tmp2, both
			// halves return the same row (cj1 85, cj2 87), and it is listed once. A row found only
			// in tmp1 shows a null cj2.
			strsql+=" union";
			strsql+=" select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
			strsql  += "a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where (nd+kskmdm)=(a.nd+a.kskmdm)),";
			strsql  += "cj1=(select cj from zs_ss_cscjtmp1 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)),";
			strsql  += "cj2=(select cj from zs_ss_cscjtmp2 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)) from  zs_ss_cscjtmp2 a where 1=1 ";
			if(this.YearDropDown.SelectedValue!="")
				strsql = strsql + " and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if(this.SubjectDropDown.SelectedValue!="")
				strsql = strsql + " and a.kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";
			//查找第一次但第二次有重复或者为空的记录  CJ1
			strsql+=" and (convert(varchar,a.nd)+a.ksbh+a.kskmdm+convert(varchar,isnull(a.cj,'10000')))";
			strsql+=" not in(select (convert(varchar,b.nd)+b.ksbh+b.kskmdm+convert(varchar,isnull(b.cj,'10000'))) from zs_ss_cscjtmp1 b)";

			Comm	objComm=new Comm();
			DataSet ds=objComm.GetList(strsql);

			// Any remaining mismatch blocks the transfer until the rows are edited to agree.
			if(ds.Tables[0].Rows.Count>0)
				this.btnSearch.Enabled=false;
			else
				btnSearch.Enabled=true;
		}


		/// <summary>
		/// Binds the subjects with kmlb '2' for the selected year, shown as code, two spaces, name.
		/// The blank item added at index 0 means "no subject filter" in the queries and "all
		/// subjects" in btnSearch_Click.
		/// </summary>
		private void BindYxKskm()
		{
		  //绑定科目
			string strsql="select kskmdm,kskmdm+'  '+kskmmc as kskmmc from v_ss_kskm where  nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and kmlb='2' order by kskmdm";
			Comm	objComm=new Comm();
			this.SubjectDropDown.DataSource=objComm.GetList(strsql);
			SubjectDropDown.DataValueField="kskmdm";
			SubjectDropDown.DataTextField="kskmmc";
			SubjectDropDown.DataBind();
			SubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Collects the years from zs_sbm and the zsnd values from zs_dwxx. UNION removes
		/// duplicates, and the newest year comes first, so it is the one selected by default (no
		/// blank item is added).
		/// </summary>
		private void BindNd()
		{
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm objComm=new Comm();
			this.YearDropDown.DataSource=objComm.GetList(strSql).Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();

		}

		/// <summary>
		/// Rebinds the grid with the mismatch rows. Nothing is rebound when the selected year has
		/// no subject with kmlb '2', so the grid keeps what it last showed.
		/// </summary>
		private void BindData()
		{
			DataSet ds=new DataSet();
			string strsql="";
			string strsql1="select kskmdm,kskmmc from v_ss_kskm where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' and kmlb='2'";
			DataTable dtkskm=new Comm().GetList(strsql1).Tables[0];
			if(dtkskm.Rows.Count>0)
			{
				strsql="select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
				strsql  += "a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where (nd+kskmdm)=(a.nd+a.kskmdm)),";
				strsql  += "cj1=(select cj from zs_ss_cscjtmp1 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)),";
				strsql  += "cj2=(select cj from zs_ss_cscjtmp2 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)) from  zs_ss_cscjtmp1 a where 1=1 ";
				if(this.YearDropDown.SelectedValue!="")
					strsql = strsql + " and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
				if(this.SubjectDropDown.SelectedValue!="")
					strsql = strsql + " and a.kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";

				//查找第一次但第二次有重复或者为空的记录  CJ2
				strsql+=" and (convert(varchar,a.nd)+a.ksbh+a.kskmdm+convert(varchar,isnull(a.cj,'10000')))";
				strsql+="not in(select (convert(varchar,b.nd)+b.ksbh+b.kskmdm+convert(varchar,isnull(b.cj,'10000'))) from zs_ss_cscjtmp2 b)";

				strsql+=" union";
				strsql+=" select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
				strsql  += "a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where (nd+kskmdm)=(a.nd+a.kskmdm)),";
				strsql  += "cj1=(select cj from zs_ss_cscjtmp1 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)),";
				strsql  += "cj2=(select cj from zs_ss_cscjtmp2 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)) from  zs_ss_cscjtmp2 a where 1=1 ";
				if(this.YearDropDown.SelectedValue!="")
					strsql = strsql + " and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
				if(this.SubjectDropDown.SelectedValue!="")
					strsql = strsql + " and a.kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";
				//查找第一次但第二次有重复或者为空的记录  CJ1
				strsql+=" and (convert(varchar,a.nd)+a.ksbh+a.kskmdm+convert(varchar,isnull(a.cj,'10000')))";
				strsql+="not in(select (convert(varchar,b.nd)+b.ksbh+b.kskmdm+convert(varchar,isnull(b.cj,'10000'))) from zs_ss_cscjtmp1 b)";
				Comm	objComm=new Comm();
				ds=objComm.GetList(strsql);

				// The grid and the pager must use the same page size for their page numbers to
				// line up.
				this.dgData.PageSize=15; 
                this.pager.PageSize=15;
				this.pager.RecordCount=ds.Tables[0].Rows.Count;
				// The Session value is 1-based and defaults to 1. The pager uses it as is, and the
				// grid subtracts one below.
				this.pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagecscjjd_ss"],"1").ToString());
				this.pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
				this.pager.CustomInfoText  +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
				this.pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
				this.pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
				// The stored sort expression (for example "ksbh desc") is applied to the view. An
				// empty string leaves the query order.
				ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortcscjjd_ss"],"").ToString();
				dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagecscjjd_ss"],"1").ToString())-1;
				dgData.DataSource=ds.Tables[0].DefaultView;
				try
				{
					// DataBind throws when the stored page index is past the end, for example page
					// 5 of a list that now has 20 rows (2 pages).
					dgData.DataBind();
				}
				catch
				{
					// The retry binds the grid's last page. The Session value is left unchanged.
					dgData.CurrentPageIndex=dgData.PageCount-1;
					dgData.DataBind();
				}
				// Items.Count counts only the rows on the current page (at most 15), not the total
				// shown in the pager text.
				RecordCountLabel.Text="列表记录总数："+dgData.Items.Count.ToString();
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
			this.SubjectDropDown.SelectedIndexChanged += new System.EventHandler(this.SubjectDropDown_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Gives any row that has a "txtCJ" textbox a keydown script that turns Enter into Tab for
		/// browsers that allow keyCode to be set.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			TextBox txtCJ=(TextBox)e.Item.FindControl("txtCJ");
			if(txtCJ!=null)
				txtCJ.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// The confirm text for the transfer button is set here, so it follows the subject
			// selected when the grid builds its items. Each item rewrites the same attribute with
			// the same text.
			ImageButton btn=this.btnSearch;
			if(btn!=null)
			{
				if(this.SubjectDropDown.SelectedValue!="")
					btn.Attributes.Add("onclick","return confirm('将"+SubjectDropDown.Items[SubjectDropDown.SelectedIndex].Text+"科目转入成绩库，确定转入么?')");
				else
					btn.Attributes.Add("onclick","return confirm('将全部科目转入成绩库，可能会覆盖成绩库修改过的成绩，确定转入么?')");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid's NewPageIndex is 0-based, so one is added to keep the shared Session value
			// 1-based.
			Session["Pagecscjjd_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager's NewPageIndex is already 1-based and is stored as given.
			Session["Pagecscjjd_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Removes the arrow images from every header first, so only the column just clicked
			// shows one.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the stored column again adds " desc". Trace for ksbh: the first click
			// stores "ksbh" with an up arrow; the second stores "ksbh desc" with a down arrow; on
			// the third, "ksbh desc" no longer equals "ksbh", so the sort goes back to ascending.
			if(Tools.IsNull(Session["Sortcscjjd_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortcscjjd_ss"]=Session["Sortcscjjd_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortcscjjd_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		private void SubjectDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting EditItemIndex only takes effect after the rebind, which renders that row's
			// edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{

			dgData.EditItemIndex=-1;
			BindData();
		}
		/// <summary>
		/// Saves both edited scores of one row into zs_ss_cscjtmp1 and zs_ss_cscjtmp2.
		/// </summary>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{

			if(dgData.EditItemIndex>=0)
			{
				//首先处理修改的过程，然后重新绑定表格里面的数据
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;
			
				//准备字段	
				Label lblksbh=(Label)e.Item.FindControl("lblksbh");
				Label lblkskmdm=(Label)e.Item.FindControl("lblkskmdm");
				TextBox txtcj1=(TextBox)e.Item.FindControl("txtcj1");
				TextBox txtcj2=(TextBox)e.Item.FindControl("txtcj2");
				string strmfz="";
				string sql;
			
				// The subject's maximum score is read from v_ss_kskm. If it is missing it becomes
				// 0, so any positive score is then rejected.
				sql="select mfz from v_ss_kskm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(lblkskmdm.Text)+"'";
				strmfz=new Comm().ExecuteScalar(sql)+"";
				if(strmfz=="")
					strmfz="0";
				// A blank score is stored as 0.
				if(txtcj1.Text=="")
					txtcj1.Text="0";
				if(txtcj2.Text=="")
					txtcj2.Text="0";
				// Decimal.Parse throws on non-numeric input. The scores are checked first and the
				// error is shown as a message.
				try
				{
					Decimal.Parse(txtcj1.Text);
					Decimal.Parse(txtcj2.Text);
				}
				catch(Exception ex)
				{
					PageCtrl.ShowMessage(this,ex.Message);
					return;
				}
				// Each score is checked against the maximum. With a maximum of 100, an entry of
				// 105 shows the message and nothing is written.
				if(Decimal.Parse(txtcj1.Text)>Decimal.Parse(strmfz.ToString()))
					PageCtrl.ShowMessage(this,"录入的成绩超过该科目的满分值！");
				else if(Decimal.Parse(txtcj2.Text)>Decimal.Parse(strmfz.ToString()))
					PageCtrl.ShowMessage(this,"录入的成绩超过该科目的满分值！");
				else
				{


					try
					{
						//修改成绩主要针对同分复查的临时改动
						//首先改动成绩一
						string sql1="";
						// Delete and insert are sent as one batch, so the row is replaced, not
						// duplicated. dydm comes from v_ss_kskm, and bz is set to null.
						sql1="delete from zs_ss_cscjtmp1  where ksbh='"+SqlText(lblksbh.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(lblkskmdm.Text)+"'";
						sql1=sql1+" insert into zs_ss_cscjtmp1(nd,ksbh,dydm,kskmdm,cj,bz) select '"+SqlText(YearDropDown.SelectedValue)+"','"+SqlText(lblksbh.Text)+"',";
						sql1=sql1+"dydm=(select dydm from v_ss_kskm where kskmdm='"+SqlText(lblkskmdm.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"'),";
						sql1=sql1+"'"+SqlText(lblkskmdm.Text)+"',";
						sql1=sql1+Decimal.Parse(txtcj1.Text)+",null";
				
						new Comm().ExecuteSql(sql1);
						//更改成绩二
						string sql2="";
						sql2="delete from zs_ss_cscjtmp2  where ksbh='"+SqlText(lblksbh.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(lblkskmdm.Text)+"'";
						sql2=sql2+" insert into zs_ss_cscjtmp2(nd,ksbh,dydm,kskmdm,cj,bz) select '"+SqlText(YearDropDown.SelectedValue)+"','"+SqlText(lblksbh.Text)+"',";
						sql2=sql2+"dydm=(select dydm from v_ss_kskm where kskmdm='"+SqlText(lblkskmdm.Text)+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"'),";
						sql2=sql2+"'"+SqlText(lblkskmdm.Text)+"',";
						sql2=sql2+Decimal.Parse(txtcj2.Text)+",null";
				
						// The two tables are written by separate calls. If the second call fails,
						// the tmp1 change stays, and the row stays in edit mode.
						new Comm().ExecuteSql(sql2);
					}
					catch(Exception ex)
					{
						PageCtrl.ShowMessage(this,ex.Message);
						return;
					}
			

					// Leaving edit mode before rebinding renders the row read-only again. The row
					// drops out of the grid once both scores match.
					dgData.EditItemIndex=-1;
					BindData();
				}
			}
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
			string strsql = "select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
			strsql  += "a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where (nd+kskmdm)=(a.nd+a.kskmdm)),";
			strsql  += "cj1=(select cj from zs_ss_cscjtmp1 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)),";
			strsql  += "cj2=(select cj from zs_ss_cscjtmp2 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)) from  zs_ss_cscjtmp1 a where 1=1 ";
			if(this.YearDropDown.SelectedValue!="")
				strsql = strsql + " and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if(this.SubjectDropDown.SelectedValue!="")
				strsql = strsql + " and a.kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";

			//查找第一次但第二次有重复或者为空的记录  CJ2
			strsql+=" and (convert(varchar,a.nd)+a.ksbh+a.kskmdm+convert(varchar,isnull(a.cj,'10000')))";
			strsql+="not in(select (convert(varchar,b.nd)+b.ksbh+b.kskmdm+convert(varchar,isnull(b.cj,'10000'))) from zs_ss_cscjtmp2 b)";

			strsql+=" union";
			strsql+=" select a.ksbh,xm=(select xm from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
			strsql  += "a.kskmdm,kskmmc=(select kskmmc from v_ss_kskm where (nd+kskmdm)=(a.nd+a.kskmdm)),";
			strsql  += "cj1=(select cj from zs_ss_cscjtmp1 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)),";
			strsql  += "cj2=(select cj from zs_ss_cscjtmp2 where (nd+ksbh+kskmdm)=(a.nd+a.ksbh+a.kskmdm)) from  zs_ss_cscjtmp2 a where 1=1 ";
			if(this.YearDropDown.SelectedValue!="")
				strsql = strsql + " and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if(this.SubjectDropDown.SelectedValue!="")
				strsql = strsql + " and a.kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";
			//查找第一次但第二次有重复或者为空的记录  CJ1
			strsql+=" and (convert(varchar,a.nd)+a.ksbh+a.kskmdm+convert(varchar,isnull(a.cj,'10000')))";
			strsql+=" not in(select (convert(varchar,b.nd)+b.ksbh+b.kskmdm+convert(varchar,isnull(b.cj,'10000'))) from zs_ss_cscjtmp1 b)";

			Comm	objComm=new Comm();
			DataSet ds=objComm.GetList(strsql);
			if(ds.Tables[0].Rows.Count>0)
				PageCtrl.ShowMessage(this,"校验未通过！");
			else
				PageCtrl.ShowMessage(this,"校验通过，可以转入正式成绩库！");
			// The grid is rebound whether the check passed or failed.
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strsql="";
			
			//从主表里面取出所有的科目，加入成绩库里面
			try
			{
				// When a subject is selected, only that subject is transferred.
				if(SubjectDropDown.SelectedValue!="")
				{
					//先删除，复查前的成绩
					strsql="delete from zs_ss_cscj where nd='"+SqlText(YearDropDown.SelectedValue)+"'"+"and kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"' and  isnull(cj,'') not in('-1','-2')";
					//插入最新成绩
					strsql=strsql+"  insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj,bz) select nd,ksbh,dydm,kskmdm,cj,bz";
					// zs_ss_cscj rows for the year and subject are deleted, except those whose cj
					// is '-1' or '-2'; a null cj counts as '' and is deleted. Then every tmp1 row
					// for the same year and subject is inserted. Only tmp1 is copied.
					strsql=strsql+" from zs_ss_cscjtmp1  where nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(SubjectDropDown.SelectedValue)+"'";
					new Comm().ExecuteSql(strsql);
					PageCtrl.ShowMessage(this,"成绩转入成功！");
				}
				else
				{
					// With no subject selected, every kmlb '2' subject of the year is transferred
					// in turn.
					string sql="select kskmdm from v_ss_kskm where nd='"+SqlText(YearDropDown.SelectedValue)+"'"+" and kmlb='2'";
					DataTable dtkskm=new Comm().GetList(sql).Tables[0];
					try
					{
						if(dtkskm.Rows.Count>0)
						{
							for(int i=0;i<dtkskm.Rows.Count;i++)
							{
								//先删除，复查前的成绩
								strsql="delete from zs_ss_cscj where nd='"+SqlText(YearDropDown.SelectedValue)+"'"+" and kskmdm='"+SqlText(dtkskm.Rows[i]["kskmdm"].ToString())+"'"+" and isnull(cj,'') not in('-1','-2')";
								//插入最新成绩
								strsql=strsql+"  insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj,bz) select nd,ksbh,dydm,kskmdm,cj,bz";
								strsql=strsql+" from zs_ss_cscjtmp1  where nd='"+SqlText(YearDropDown.SelectedValue)+"' and kskmdm='"+SqlText(dtkskm.Rows[i]["kskmdm"].ToString())+"'";
								// Each subject is committed by its own call, so an error part-way
								// leaves the earlier subjects already transferred. The success
								// message also appears when the year has no subjects.
								new Comm().ExecuteSql(strsql);
							}
						}
						// An error inside this loop is caught below and its message is shown.
						PageCtrl.ShowMessage(this,"成绩转入成功！");
					}
					catch(Exception ex)
					{
						PageCtrl.ShowMessage(this,ex.Message);
					}
				}
			}
			catch(Exception ex)
			{
				// This outer handler catches errors from the single-subject branch and from the
				// subject-list query.
				PageCtrl.ShowMessage(this,ex.Message);
			}
		

		}

 

		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the subject list is rebound, and it resets to the blank "all subjects" item.
			// The grid refreshes at the next event that calls BindData.
			BindYxKskm();
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil. null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

	}
}
