/*
 * Lists admission candidates together with their matching zs_bs_jscj score rows and lets the user
 * edit and save the rows on the current grid page. The college and major dropdowns narrow both the
 * listing and the save. The major list is rebuilt from the selected college, so it must be bound
 * after the college list. The grid's page index is kept in Session["Jscjlr_sspage"] so it survives
 * rebinding, and an index that no longer exists is pulled back to the last page. Saving deletes
 * the existing zs_bs_jscj rows of the shown candidates and then inserts one new row per grid item,
 * all in one SQL batch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class RecommendedScoreEntryPage : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox RecommendedTotalBox;
		protected System.Web.UI.WebControls.TextBox RecommendedCountBox;
        protected System.Web.UI.WebControls.TextBox InterviewTotalBox;
        protected System.Web.UI.WebControls.TextBox InterviewCountBox;
        protected System.Web.UI.WebControls.TextBox AdmissionScoreBox;
        protected System.Web.UI.WebControls.TextBox PostgradTotalFinalBox;
        protected System.Web.UI.WebControls.TextBox PostgradCutoffCountBox;
        protected System.Web.UI.WebControls.TextBox PostgradTotalBox;
        protected System.Web.UI.WebControls.TextBox PostgradCutoffBox;
		protected System.Web.UI.WebControls.TextBox TotalCutoffCountBox;
		protected System.Web.UI.WebControls.TextBox RemarkExtraBox;
		protected System.Web.UI.WebControls.TextBox TotalCutoffBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.DropDownList PreviewCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList PreviewMajorDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData11;
		protected System.Web.UI.WebControls.DropDownList SecondCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList SecondMajorDropDown;
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The grid is not bound here; it stays empty until a dropdown changes or the
				// search image is clicked.
				BindDrop();	
				// The client-side confirm dialog cancels the postback when the user answers no.
				this.cmdAdd.Attributes.Add("onclick", "return confirm('确定保存吗?')");
			}
		}

		private void BindDrop()
		{			
			this.BindYx();

			this.BindZy();
		}

		private void BindYx()
		{
			// The session value must be present. When it is empty, all colleges are listed behind
			// a placeholder; otherwise only colleges matching it as a LIKE pattern are listed.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlEscape(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// With the college placeholder selected the filter becomes yxsh='', so only majors
			// stored with an empty yxsh appear.
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlEscape(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The placeholder is always inserted, and its empty value turns off the major filter
			// in BindData and cmdAdd_Click.
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}		

		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			string strSql;
			// The *= operator makes this a left outer join, so candidates with no zs_bs_jscj row
			// still appear with empty score columns.
			strSql="select a.ksbh,a.xm,b.jskm1,b.jskm2,b.zzllcj,b.jscj1,b.jscj2,b.bz,b.tjbj from zs_bbk a,zs_bs_jscj b where a.ksbh*=b.ksbh";
			// rxjj and the date window wbksrq to wbjzrq come from the zs_bszsbmsz row with
			// currentxq='1'. Each subquery is used as a single value: more than one such row makes
			// the query fail, and no such row leaves the listing empty.
			strSql += " and a.fsbj='1' and xlm='3' and left(xwm,1)='4' and ksfsm='11' and  a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";

			if (this.CollegeDropDown.SelectedValue != "")
				strSql = strSql + " and a.bkyxsm='"+SqlEscape(this.CollegeDropDown.SelectedValue)+"'";
			if (this.MajorDropDown.SelectedValue != "")
				strSql = strSql + " and a.bkzydm='"+SqlEscape(this.MajorDropDown.SelectedValue)+"'";
			// right(a.ksbh,5) orders candidates within a major by the last five characters of
			// ksbh.
			strSql += " order by a.bkyxsm,a.ksfsm,a.bkzydm,right(a.ksbh,5)";

			// The label counts every matching row, not only the rows on the current page.
			DataView dv=new Comm().GetList(strSql).Tables[0].DefaultView;
			
			//显示结果数量

			this.lblNum.Text="信息共有：("+ dv.Table.Rows.Count +")条";

			//设置页数
			
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(this.Session["Jscjlr_sspage"], "0").ToString());

			// The restored page index defaults to 0 when the session holds none. It may exceed the
			// new page count, which the catch below handles.
			this.dgData.DataSource=dv;

            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // When the stored index is past the end, for example page 6 while only 4 pages
                // remain, the grid falls back to the last page, 3, and binds again.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
		}			

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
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
		private void InitializeComponent()
		{    
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//记录当前页
			Session["Jscjlr_sspage"]=e.NewPageIndex;
			// The new index is stored first because BindData reads it back from the session.
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads by path without the query string, so the next request is not a postback; the
			// stored page index stays in the session.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}	

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list depends on the college, so it is rebuilt before the grid is rebound.
			this.BindZy();
			BindData();		
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sql="";					
			// Counts candidates of the selected college that have no zs_bs_jscj row with tjbj '1';
			// the major filter is not applied here. When none remain, nothing is written and the
			// same success message is still shown.
			string str1="select count(ksbh) from zs_bbk";
			str1 += " where 1=1";

			if (this.CollegeDropDown.SelectedValue != "")
				str1 = str1 + " and bkyxsm='"+SqlEscape(this.CollegeDropDown.SelectedValue)+"'";
			str1 += " and fsbj='1' and xlm='3' and left(xwm,1)='4' and ksfsm='11' ";
			str1 += " and ksbh not in(select ksbh from zs_bs_jscj where tjbj='1')";

			if (int.Parse(new Comm().ExecuteScalar(str1))>0)
			{			
				string str="";
				if (this.CollegeDropDown.SelectedValue !="")
				{
					// The delete is limited to candidates matching the college, major and fixed
					// filters. The key list appended at execution narrows it further to the rows
					// on the current grid page.
					str += "delete from zs_bs_jscj where ";
					str += " ksbh in(select ksbh from zs_bbk where 1=1";
					if (this.CollegeDropDown.SelectedValue != "")
						str = str + " and bkyxsm='"+SqlEscape(this.CollegeDropDown.SelectedValue)+"'";
					if (this.MajorDropDown.SelectedValue != "")
						str = str + " and bkzydm='"+SqlEscape(this.MajorDropDown.SelectedValue)+"'";

					str += " and xlm='3' and left(xwm,1)='4' and fsbj='1' and ksfsm='11' )";
				}
				else
				{
					str += "delete from zs_bs_jscj where ";
					str += " ksbh in(select ksbh from zs_bbk where 1=1";
					str += " and xlm='3' and left(xwm,1)='4' and fsbj='1' and ksfsm='11' )";
				}

				// Starts with an empty literal so the IN list stays valid when no grid item
				// qualifies; in that case the delete matches no rows.
				string ksbhList="''";
				foreach (DataGridItem item in dgData.Items)
				{			
					TextBox txtzzllcj=(TextBox)item.FindControl("txtzzllcj");
					TextBox txtjskm1mc=(TextBox)item.FindControl("txtkm1mc");
					TextBox txtjskm2mc=(TextBox)item.FindControl("txtkm2mc");
					TextBox txtjscj1 =(TextBox)item.FindControl("txtjscj1");
					TextBox txtjscj2 =(TextBox)item.FindControl("txtjscj2");
					TextBox txtbz=(TextBox)item.FindControl("txtbz");
					int zzllcj=0,cj1=0,cj2=0;
					// Items lacking any of the six text boxes are skipped, so they are neither
					// deleted nor reinserted.
					if(txtzzllcj!=null&&txtjscj1!=null&&txtjscj2!=null&&txtbz!=null&&txtjskm1mc!=null&&txtjskm2mc!=null)
					{
						// An empty field stores 0, and whitespace-only text counts as empty only
						// for txtzzllcj. Non-numeric text makes int.Parse throw, and the save
						// stops before any SQL runs.
						if (txtzzllcj.Text.Trim() != "")
							zzllcj=int.Parse(txtzzllcj.Text);
						if (txtjscj1.Text!="")
							cj1=int.Parse(txtjscj1.Text);
						if (txtjscj2.Text!="")
							cj2=int.Parse(txtjscj2.Text);

						// The text of Cells[0] is taken as the ksbh, both for the delete list and
						// for the new row.
						ksbhList+=",'"+SqlEscape(item.Cells[0].Text)+"'";
						// Values are positional, with '1' in fifth place as tjbj, so they must
						// follow the column order of zs_bs_jscj. For example, scores 85, blank and
						// 70 insert '85','0','70'.
						sql+=" insert into zs_bs_jscj select '"+SqlEscape(item.Cells[0].Text)+"','"+zzllcj+"','"+cj1+"','"+cj2+"','1','"+SqlEscape(txtbz.Text)+"','"+SqlEscape(txtjskm1mc.Text)+"','"+SqlEscape(txtjskm2mc.Text)+"'";
					}		
				}                 
				// The delete and the inserts go out as one batch with the delete first, so each
				// saved candidate's old rows are removed before its new row is added.
				new Comm().ExecuteSql(str+" and ksbh in("+ksbhList+")"+sql);
				// Rebinding reloads the grid from the database so it shows the values just saved.
				BindData();
				PageCtrl.ShowMessage(this,"保存成功");
			}
			else
				PageCtrl.ShowMessage(this,"保存成功");
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			TextBox txtzzllcj=(TextBox)e.Item.FindControl("txtzzllcj");
			TextBox txtjscj1=(TextBox)e.Item.FindControl("txtjscj1");
			TextBox txtjscj2=(TextBox)e.Item.FindControl("txtjscj2");
			TextBox txtjskm1=(TextBox)e.Item.FindControl("txtjskm1");
			TextBox txtjskm2=(TextBox)e.Item.FindControl("txtjskm2");
			TextBox txtbz=(TextBox)e.Item.FindControl("txtbz");
			// Header, footer and pager items lack these boxes, so the check skips them.
			if(txtzzllcj!=null&&txtjscj1!=null&&txtjscj2!=null&&txtbz!=null&&txtjskm1!=null&&txtjskm2!=null)
			{
				// Enter (key code 13) is rewritten to Tab (9) in browsers that allow assigning
				// keyCode, so Enter moves to the next field instead of submitting the form.
				txtzzllcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtjscj1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtjscj2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtbz.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");

				txtjskm1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				txtjskm2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
			}
		}

	}
}
