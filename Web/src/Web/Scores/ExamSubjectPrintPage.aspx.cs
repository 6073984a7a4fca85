/*
 * Collects the options for a per-subject score printout, saves them in session, and then opens
 * dyksdfc_ss_print.aspx in a new window. On the first request it fills the year, subject, class
 * and faculty lists. Changing the year rebinds the other three lists, and changing the subject
 * rebinds the class and faculty lists, because each query is filtered by the current selections.
 * The print button builds SQL text for subjects and students and sets flags for absences, grouping
 * and names. The session holds the query strings, not their results.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
namespace Web.Scores
{
	public class ExamSubjectPrintPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RadioButton rdodk;
		protected System.Web.UI.WebControls.RadioButton SubjectRangeRadio;
		protected System.Web.UI.WebControls.DropDownList SubjectList;
		protected System.Web.UI.WebControls.TextBox StartNumberBox;
		protected System.Web.UI.WebControls.CheckBox PrintNamesCheck;
		protected System.Web.UI.WebControls.TextBox EndNumberBox;
		protected System.Web.UI.WebControls.RadioButton ExcludeAbsentRadio;
		protected System.Web.UI.WebControls.RadioButton PrintAbsentRadio;
		protected System.Web.UI.WebControls.RadioButton PrintAllRadio;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButton FacultyFilterRadio;
		protected System.Web.UI.WebControls.DropDownList FacultyList;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RadioButton ClassFilterRadio;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList ClassList;
	
		/// <summary>
		/// Lists are bound only on the first request, so selections kept in view state survive
		/// postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
				BindDrop();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.SubjectList.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
			this.ClassFilterRadio.CheckedChanged += new System.EventHandler(this.rdoabmddy_CheckedChanged);
			this.FacultyFilterRadio.CheckedChanged += new System.EventHandler(this.rdoayxfzdy_CheckedChanged);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Compares the two inputs as integers. "12" and "9" gives 12 &gt; 9, so the range is
		/// rejected. Text that is not a number, or that overflows int, returns false, so such input
		/// passes this check.
		/// </summary>
		private static bool StartGreaterThanEnd(string start, string end)
		{
			try
			{
				return int.Parse(start) > int.Parse(end);
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' literal, for example O'Neil
		/// becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			return value == null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// The year is bound first because every other list reads YearList.SelectedValue. Subjects
		/// come before class and faculty because those two filter on SubjectList.SelectedValue.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindKskm();
			BindBmd();
			BindYx();
		}

		private void BindNd()//绑定年度列表
		{
			// The union merges the years from both tables and removes duplicates. With no
			// selection yet, SelectedValue is the first item, which is the latest year.
			string sqlText="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm comm =new Comm();
			YearList.DataSource = comm.GetList(sqlText).Tables[0].DefaultView;
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();
		}

		private void BindYx()
		{
			string nd=SqlLiteral(YearList.SelectedValue);
			string kskm=SqlLiteral(this.SubjectList.SelectedValue);
			// Lists faculties that appear in zs_sbm for the year where any of the four subject
			// columns equals the chosen subject.
			FacultyList.DataSource=new Comm().GetList("select yxsh,yxsh+' '+yxmc as yxmc  from zs_ss_yxsh where yxsh in(select distinct yxsm from zs_sbm where nd='"+nd
				+"' and (zzllm='"+kskm+"' or wgym='"+kskm+"' or  ywk1m='"+kskm+"' or ywk2m='"+kskm+"') ) order by yxsh");
			FacultyList.DataTextField="yxmc";
			FacultyList.DataValueField="yxsh";
			FacultyList.DataBind();
			// The placeholder has an empty value, so grouping by faculty with it selected stores
			// "" in Session["yxsm"].
			FacultyList.Items.Insert(0,new ListItem("--请选择--",""));			
		}

		private void BindKskm()
		{
			string nd=SqlLiteral(YearList.SelectedValue);
			// Only subjects with kmlb '2' that occur in any of the four subject columns of zs_sbm
			// for the year are listed.
			string sqlText="select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='"+nd+"' and kmlb='2'";
			sqlText=sqlText+" and kskmdm in(select distinct zzllm  kskmdm from zs_sbm where nd='"+nd+"' union select  distinct wgym  kskmdm from zs_sbm where nd='"+nd+"'";
			sqlText=sqlText+"	union select distinct ywk1m  kskmdm from zs_sbm where nd='"+nd+"' union select distinct ywk2m  kskmdm from zs_sbm where nd='"+nd+"' ) order by kskmdm";
			SubjectList.DataSource = new Comm().GetList(sqlText);
			SubjectList.DataTextField="kskmmc";
			SubjectList.DataValueField="kskmdm";
			SubjectList.DataBind();
		}

		private void BindBmd()
		{			
			string nd=SqlLiteral(YearList.SelectedValue);
			string kskm=SqlLiteral(this.SubjectList.SelectedValue);
			ClassList.DataSource=new Comm().GetList("select bmddm,bmddm+' '+bmdmc as bmdmc from zs_dm_bmd where bmddm in(select distinct bmddm from zs_sbm where nd='"+nd
				+"' and (zzllm='"+kskm+"' or wgym='"+kskm+"' or  ywk1m='"+kskm+"' or ywk2m='"+kskm+"') ) order by bmddm");
			ClassList.DataTextField="bmdmc";
			ClassList.DataValueField="bmddm";
			ClassList.DataBind();
			// Same empty-valued placeholder as the faculty list.
			ClassList.Items.Insert(0,new ListItem("--请选择--",""));			
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			//科目名称
			string nd=SqlLiteral(YearList.SelectedValue);
			// The base subject query for the year; the mode filters and the common tail are
			// appended to it.
			string kskmText="select kskmdm,kskmmc from v_ss_kskm where nd='"+nd+"'";
			if(this.rdodk.Checked)//单科必须选择一个科目
			{
				// In single-subject mode an empty selection adds no subject filter.
				if(this.SubjectList.SelectedValue!="")
					kskmText=kskmText+" and kskmdm='"+SqlLiteral(this.SubjectList.SelectedValue)+"'";
			}
			else if(this.SubjectRangeRadio.Checked)//科目范围
			{
				// The order check runs only when both boxes are filled. Either bound may be given
				// alone.
				if(this.StartNumberBox.Text!="" && this.EndNumberBox.Text!="" && StartGreaterThanEnd(this.StartNumberBox.Text,this.EndNumberBox.Text))//输入的开始科目代码大于结束科目代码
				{
					PageCtrl.ShowMessage(this, "开始号不能大于结束号！");
					return ;
				}
				if(this.StartNumberBox.Text!="")
					kskmText=kskmText+" and kskmdm>='"+this.StartNumberBox.Text.Replace("'","''")+"'";
				if(this.EndNumberBox.Text!="")
					kskmText=kskmText+" and kskmdm<='"+this.EndNumberBox.Text.Replace("'","''")+"'";
			}
			// This tail is added in every mode, so the print covers only subjects with kmlb '2'
			// that are used in zs_sbm.
			kskmText=kskmText+" and kmlb='2' and kskmdm in(select distinct zzllm  kskmdm from zs_sbm where nd='"+nd+"' union select  distinct wgym  kskmdm from zs_sbm where nd='"+nd+"'";
			kskmText=kskmText+" union select distinct ywk1m  kskmdm from zs_sbm where nd='"+nd+"' union select distinct ywk2m  kskmdm from zs_sbm where nd='"+nd+"' ) order by kskmdm";


			//学生姓名
			string xmText=" select ksbh,xm from zs_sbm where nd='"+nd+"'";
			
			//是否打印缺考违纪
			if(this.ExcludeAbsentRadio.Checked)
				Session["bdyqkwj"]="1";
			else
				Session["bdyqkwj"]="0";
			// Looks for scores of -1 or -2 for the year, narrowed to the same subject or range. If
			// none are found, a message is shown and the handler returns. In that case
			// Session["bdyqkwj"] has already been updated, but no other key has.
			if(this.PrintAbsentRadio.Checked)//只打印缺考违纪或者是否打印缺考违纪的科目
			{
				// The check covers the subjects the print covers: the chosen subject, or the range.
				string sqkText="select distinct ksbh from zs_ss_cscj where nd='"+nd+"' and cj in('-1','-2' )";
				if(this.rdodk.Checked)
					sqkText=sqkText+" and kskmdm='"+SqlLiteral(SubjectList.SelectedValue)+"'";
				else if(this.SubjectRangeRadio.Checked)
				{
					if(this.StartNumberBox.Text!="")
						sqkText=sqkText+" and kskmdm>='"+SqlLiteral(this.StartNumberBox.Text)+"'";
					if(this.EndNumberBox.Text!="")
						sqkText=sqkText+" and kskmdm<='"+SqlLiteral(this.EndNumberBox.Text)+"'";
				}
				DataTable wjTable= new Comm().GetList(sqkText).Tables[0];
				if(wjTable.Rows.Count>0)
					Session["dyqkwj"]="1";
				else
				{
					PageCtrl.ShowMessage(this, "此科目没有缺考违纪的学生！");
					return ;
				}
			}
			else
				Session["dyqkwj"]="0";

			//院校代码
			if(this.FacultyFilterRadio.Checked)//按院校分组打印1 和 2，否则，全部打印-1
				Session["yxsm"]=this.FacultyList.SelectedValue;
			else
				Session["yxsm"]="-1";
			//报名点
			if(this.ClassFilterRadio.Checked)//按报名点分组打印1 和 2，否则，全部打印-1
				Session["bmd"]=this.ClassList.SelectedValue;
			else
				Session["bmd"]="-1";
				
			
			//姓名
			if(this.PrintNamesCheck.Checked)
				Session["xm"]="1";
			else
				Session["xm"]="0";

			// These are stored as SQL text, not as results.
			Session["kskm"]=kskmText;
			Session["year"]=this.YearList.SelectedValue;
			Session["xs"]=xmText;


			// Registered under the key "1" and run when the page renders, so the print page opens
			// in a new browser window.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyksdfc_ss_print.aspx')</script>");	
		}

		/// <summary>
		/// The year drives every other list, so all three are rebound in dependency order.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKskm();
			BindBmd();
			BindYx();
		}

		/// <summary>
		/// Each list is shown only while its own radio is checked, so the lists' visibility tracks
		/// the grouping choice.
		/// </summary>
		private void rdoabmddy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.FacultyFilterRadio.Checked)
			   FacultyList.Visible=true;
			else
				FacultyList.Visible=false;

			if(this.ClassFilterRadio.Checked)
				ClassList.Visible=true;
			else
				ClassList.Visible=false;				
		}

		/// <summary>
		/// Same as the class handler, so the result does not depend on which radio raised the
		/// event.
		/// </summary>
		private void rdoayxfzdy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.FacultyFilterRadio.Checked)
				FacultyList.Visible=true;
			else
				FacultyList.Visible=false;
			
			if(this.ClassFilterRadio.Checked)
				ClassList.Visible=true;
			else
				ClassList.Visible=false;
		}

		/// <summary>
		/// The subject list keeps its own selection; only the lists filtered by subject are
		/// rebound.
		/// </summary>
		private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindBmd();
			BindYx();
		}
	}
}
