/*
 * Builds the settings and query text for an exam roster printout, keeps them in session state, and
 * opens the print page in a new window. On the first request BindDrop fills the subject list, then
 * the college list filtered by the chosen subject. Changing the subject rebinds the colleges, and
 * the two college radios show or hide the college list. On print, linkPrint_Click checks the
 * inputs, writes the subject query, the student query and several "1"/"0" flags to session, and
 * registers a script that opens dyksdfc_bs_print.aspx.
 */
namespace Web.Scores
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.SystemFramework;
	using Admissions5.Component;

	public class ExamRosterPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RadioButton rdodk;
		protected System.Web.UI.WebControls.RadioButton SubjectRangeRadio;
		protected System.Web.UI.WebControls.DropDownList SubjectDropDown;
		protected System.Web.UI.WebControls.TextBox StartCandidateBox;
		protected System.Web.UI.WebControls.CheckBox PrintNameCheck;
		protected System.Web.UI.WebControls.TextBox EndCandidateBox;
        protected System.Web.UI.WebControls.RadioButton NoAbsenceListRadio;
		protected System.Web.UI.WebControls.RadioButton PrintAbsenceListRadio;
        protected System.Web.UI.WebControls.RadioButton PrintAllRadio;
		protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.RadioButton CustomCollegeRadio;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RadioButton CollegeOptionRadio;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Binding only on the first request keeps the user's selections across postbacks,
				// since rebinding would reset them.
				this.BindDrop();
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
						this.SubjectDropDown.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
            this.CollegeOptionRadio.CheckedChanged += new System.EventHandler(this.rdoabmddy_CheckedChanged);
            this.CustomCollegeRadio.CheckedChanged += new System.EventHandler(this.rdoayxfzdy_CheckedChanged);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		#region 自定义函数
		//绑定控件
		private void BindDrop()
		{
			// The order matters: BindYx reads SubjectDropDown.SelectedValue, so subjects must be
			// bound first. On first load the placeholder at index 0 is selected, so BindYx filters
			// on an empty code.
			this.BindKskm();
			this.BindYx();
		}
		//绑定院系
		private void BindYx()
		{
			// Lists colleges whose code appears in bkyxsm for zs_bbk rows where the selected
			// subject matches wgym, ywk1m or ywk2m. Each item's text is the code, a space and
			// yxmc.
			this.CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select yxsh,yxsh+' '+yxmc as yxmc "
                + " from zs_bs_yxsh where yxsh " 
                +" in(select distinct bkyxsm from zs_bbk "
                + "where  (wgym='"+ SqlText(this.SubjectDropDown.SelectedValue) + "' or  " 
                +" ywk1m='"+SqlText(SubjectDropDown.SelectedValue)+"' "
                + "or ywk2m='" + SqlText(SubjectDropDown.SelectedValue) + "') " 
                +" ) order by yxsh");
			this.CollegeDropDown.DataTextField="yxmc";
			this.CollegeDropDown.DataValueField="yxsh";
			this.CollegeDropDown.DataBind();
			// The placeholder's value is empty, so printing with CustomCollegeRadio and no college
			// chosen stores "" in yxsm_bs.
			this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//绑定科目
		private void BindKskm()
		{
			// Each of the three selects is limited to rows whose rxjj and sqrq window come from
			// the zs_bszsbmsz row with currentxq='1'. UNION drops repeats, so a code found as wgym
			// for one row and as ywk1m for another appears only once.
			string sql="select distinct wgym kskmdm,wgym+wgymc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between"
				+" (select wbksrq from zs_bszsbmsz where currentxq='1') "
				+" and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			sql=sql+" union ";
			sql=sql+"select distinct ywk1m kskmdm,ywk1m+ywk1mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between"
				+" (select wbksrq from zs_bszsbmsz where currentxq='1') "
				+" and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			sql=sql+" union ";
			sql=sql+"select distinct ywk2m kskmdm, ywk2m+ywk2mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between"
				+" (select wbksrq from zs_bszsbmsz where currentxq='1') "
				+" and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			sql=sql+" order by kskmdm";
            this.SubjectDropDown.DataSource = new Admissions5.Component.Comm().GetList(sql);
			this.SubjectDropDown.DataTextField="kskmmc";
			this.SubjectDropDown.DataValueField="kskmdm";
			this.SubjectDropDown.DataBind();
			this.SubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles each single quote, so O'Neil becomes O''Neil; null becomes "".
			return value == null ? "" : value.Replace("'", "''");
		}
		#endregion

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// "1=1" lets every filter below start with " and".
			string sql="select kskmdm,kskmmc from zs_bs_kskm where 1=1";
            if (rdodk.Checked)
			{
				// An empty selection adds no filter, so all subjects are kept.
				if(SubjectDropDown.SelectedValue!="")
					sql = sql + " and kskmdm='" + SqlText(SubjectDropDown.SelectedValue) + "'";
			}
            if (SubjectRangeRadio.Checked)
			{
				// When both boxes are filled they must hold numbers; this is checked before any SQL
				// is built.
				int startNo, endNo;
				// The numeric and order checks run only when both boxes are filled. A single
				// filled box is used as a bound without being parsed.
				if(StartCandidateBox.Text!=""&&EndCandidateBox.Text!=""&&(!int.TryParse(StartCandidateBox.Text,out startNo)||!int.TryParse(EndCandidateBox.Text,out endNo)))
				{
					PageCtrl.ShowMessage(this,"开始号和结束号必须为数字！");
					return;
				}
				// int.Parse cannot throw here, because the previous check returned unless both
				// values parsed.
				if(StartCandidateBox.Text!=""&&EndCandidateBox.Text!=""&&int.Parse(StartCandidateBox.Text)>int.Parse(EndCandidateBox.Text))
				{
					PageCtrl.ShowMessage(this,"开始号不能大于结束号！");
					return;
				}
				if(StartCandidateBox.Text!="")
					sql=sql+" and kskmdm>='"+SqlText(this.StartCandidateBox.Text)+"'";
				if(EndCandidateBox.Text!="")
					sql=sql+" and kskmdm<='"+SqlText(EndCandidateBox.Text)+"'";
			}
            // Keeps only codes used in any of the three subject columns of zs_bbk. Unlike
            // BindKskm, this has no term or date filter.
            sql=sql+" and  kskmdm in(select distinct wgym  kskmdm from zs_bbk";            
			sql=sql+" union ";
			sql=sql+"select distinct ywk1m kskmdm from zs_bbk";            
			sql=sql+" union ";
			sql=sql+"select distinct ywk2m  kskmdm from zs_bbk) order by kskmdm";

            // Students from the current term's date window, excluding ksfsm '22' and '23'.
            string sqlxs = " select ksbh,xm from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz "
                +"where currentxq='1') " 
                +" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " 
                +" and (select wbjzrq from zs_bszsbmsz where currentxq='1') " 
                + " and ksfsm not in('22','23')";	
            if (this.NoAbsenceListRadio.Checked)
                Session["bdyqkwj_bs"] = "1";
            else
                Session["bdyqkwj_bs"] = "0";

			// The absence check looks for any ksbh with cj '-1' or '-2'. If none are found it
			// returns before kskm_bs and xs_bs are written and no window opens, but bdyqkwj_bs has
			// already been set.
			if(this.PrintAbsenceListRadio.Checked)
			{
				// The subject filter follows rdodk; whenever rdodk is unchecked, the range boxes
				// are used instead.
				Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
				DataTable dt=null;
                // With the range option, an empty box adds no bound, as in the roster query.
                if (rdodk.Checked)
					dt=comm.GetList("select distinct ksbh from zs_bs_cscj where cj in('-1','-2' )"+(this.SubjectDropDown.SelectedValue!=""?" and kskmdm='"+SqlText(this.SubjectDropDown.SelectedValue)+"'":"")).Tables[0];
				else
					dt=comm.GetList("select distinct ksbh from zs_bs_cscj where cj in('-1','-2' )"+(this.StartCandidateBox.Text!=""?" and kskmdm>='"+SqlText(this.StartCandidateBox.Text.Trim())+"'":"") +
						(this.EndCandidateBox.Text!=""?" and kskmdm<='"+SqlText(this.EndCandidateBox.Text.Trim())+"'":"")).Tables[0];
				if(dt.Rows.Count>0)
					Session["dyqkwj_bs"]="1";
				else
				{
					PageCtrl.ShowMessage(this,"没有缺考违纪的学生！");
					return;
				}
			}
			else
				Session["dyqkwj_bs"]="0";
            // Stores "-1" whenever CustomCollegeRadio is unchecked; otherwise it stores the chosen
            // college code.
            if (CustomCollegeRadio.Checked)
                Session["yxsm_bs"] = this.CollegeDropDown.SelectedValue;
			else
				Session["yxsm_bs"]="-1";
			if(this.PrintNameCheck.Checked)
                Session["xm_bs"] = "1";
			else
                Session["xm_bs"] = "0";

			// Only the query text is stored; the print page reads these session keys on its own
			// request.
			Session["kskm_bs"]=sql;
			Session["xs_bs"]=sqlxs;
			// The script is registered under key "1" and runs when the response loads, opening the
			// print page in a new window.
			string strWebPrint="<script language=javascript>window.open('dyksdfc_bs_print.aspx')</script>";
			Page.RegisterStartupScript("1",strWebPrint);
		}

		private void rdoabmddy_CheckedChanged(object sender, System.EventArgs e)
		{
            // The list is visible only while CustomCollegeRadio is checked.
            if (CustomCollegeRadio.Checked)
                CollegeDropDown.Visible = true;
			else
                CollegeDropDown.Visible=false;

		}

		private void rdoayxfzdy_CheckedChanged(object sender, System.EventArgs e)
		{
            // Same rule as rdoabmddy_CheckedChanged, so either radio leaves the list in the same
            // state.
            if (CustomCollegeRadio.Checked)
                CollegeDropDown.Visible = true;
			else
                CollegeDropDown.Visible = false;

		}

		private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding replaces the college items, so any earlier college choice is lost.
			this.BindYx();
		}
	}
}
