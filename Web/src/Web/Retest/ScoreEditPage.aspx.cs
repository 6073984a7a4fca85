/*
 * Loads and edits one examinee's retest scores, picked by the ksbh and nd query values. BindData
 * reads the stored scores, the preliminary total and, when xlm is 3 or 4 or kslym is 6, two extra
 * subjects, and fills the controls. It also decides from a settings row whether the total box is
 * disabled. Saving recomputes the retest score from the boxes and that year and college's weight
 * row. It then either recomputes the total or takes the typed one, updates the rows and rebinds
 * the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Admissions5.SystemFramework;
using Admissions5.Component;


namespace Web.Retest
{
	/// <summary>
	/// ScoreEditPage 的摘要说明。
	/// </summary>
	public class ScoreEditPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label ExamineeNoLabel;
		protected System.Web.UI.WebControls.Label ExamineeNameLabel;
		protected System.Web.UI.WebControls.TextBox WrittenScoreBox;
		protected System.Web.UI.WebControls.TextBox InterviewScoreBox;
		protected System.Web.UI.WebControls.Label SecondScoreLabel;

 

		protected System.Web.UI.WebControls.TextBox Subject1ScoreBox;
		protected System.Web.UI.WebControls.TextBox PrelimScoreBox;
		protected System.Web.UI.WebControls.Button btnSave1;
		protected System.Web.UI.WebControls.Button btnclose1;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnclose;
		protected System.Web.UI.WebControls.TextBox Subject1NameBox;
		protected System.Web.UI.WebControls.TextBox Subject2NameBox;
		protected System.Web.UI.HtmlControls.HtmlTableRow SubjectRowSecondary;
		protected System.Web.UI.HtmlControls.HtmlTableRow SubjectRow;
		/// <summary>
		/// Its Enabled state is set by BindData and read back by btnSave_Click to choose between
		/// computing the total and taking the typed text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox OralScoreBox;
		protected System.Web.UI.WebControls.TextBox ListeningScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject2ScoreBox;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Click and Load handlers are attached before
			// the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.btnclose.Click += new System.Web.UI.ImageClickEventHandler(this.btnclose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Binding only on the first request lets a postback keep the posted box values,
				// which btnSave_Click then reads; rebinding here would overwrite the user's edits.
				BindData();
			}
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Null becomes an empty string, and each single quote is doubled to stay inside a
			// quoted SQL literal, so a'b becomes a''b.
			return value==null?"":value.Replace("'","''");
		}


		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			// The name and the preliminary total come from correlated subqueries; isnull turns a
			// null zf into 0, but a missing view row still yields NULL.
			string strSql="select ksbh,xm=(select xm from zs_sbm where ksbh=zs_ss_fscj.ksbh),";
			strSql+="cscj=(select isnull(zf,0) from v_zs_ss_cjk where ksbh=zs_ss_fscj.ksbh ),";

			strSql+="tlcj,kycj,mscj,bscj,fscj,zhcj from zs_ss_fscj where ksbh='"+SqlText((Tools.IsNull(Request.QueryString["ksbh"],"")).ToString())+"'";
			strSql+=" and nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"'";
			DataTable dt=new Comm().GetList(strSql).Tables[0];
			// Only the first matching row is read; with no row, the controls keep their markup
			// values.
			if(dt.Rows.Count>0)
			{
				ExamineeNoLabel.Text=(Tools.IsNull(dt.Rows[0]["ksbh"],"")).ToString();
				ExamineeNameLabel.Text=(Tools.IsNull(dt.Rows[0]["xm"],"")).ToString();
				PrelimScoreBox.Text=(Tools.IsNull(dt.Rows[0]["cscj"],"")).ToString();
				ListeningScoreBox.Text=(Tools.IsNull(dt.Rows[0]["tlcj"],"")).ToString();
				OralScoreBox.Text=(Tools.IsNull(dt.Rows[0]["kycj"],"")).ToString();
				WrittenScoreBox.Text=(Tools.IsNull(dt.Rows[0]["bscj"],"")).ToString();
				InterviewScoreBox.Text=(Tools.IsNull(dt.Rows[0]["mscj"],"")).ToString();
				SecondScoreLabel.Text=(Tools.IsNull(dt.Rows[0]["fscj"],"")).ToString();
				TotalScoreBox.Text=(Tools.IsNull(dt.Rows[0]["zhcj"],"")).ToString();
				
			}
			
			//判断是否是工程硕士
			if((Tools.IsNull(Request.QueryString["xlm"],"")).ToString()=="3" || (Tools.IsNull(Request.QueryString["xlm"],"")).ToString()=="4" || (Tools.IsNull(Request.QueryString["kslym"],"")).ToString()=="6")
			{
				SubjectRow.Visible=true;
				SubjectRowSecondary.Visible=true;
				strSql="select  jskm1,jskm2,jscj1,jscj2 from zs_ss_jscj where ksbh='"+SqlText((Tools.IsNull(Request.QueryString["ksbh"],"")).ToString())+"'";
				strSql+=" and nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"'";
				DataTable dt1=new Comm().GetList(strSql).Tables[0];
				if(dt1.Rows.Count>0)
				{
					Subject1NameBox.Text=(Tools.IsNull(dt1.Rows[0]["jskm1"],"")).ToString();
					Subject2NameBox.Text=(Tools.IsNull(dt1.Rows[0]["jskm2"],"")).ToString();
					Subject1ScoreBox.Text=(Tools.IsNull(dt1.Rows[0]["jscj1"],"")).ToString();
					Subject2ScoreBox.Text=(Tools.IsNull(dt1.Rows[0]["jscj2"],"")).ToString();
				}
			}
			else
			{
				SubjectRow.Visible=false;
				SubjectRowSecondary.Visible=false;
			}

			// A returned "1" disables the total box so that saving computes the total; any other
			// value leaves it editable.
			string sfqy="0";
			sfqy=new Comm().ExecuteScalar("select sfqy from zs_ss_zhcjxsb where nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"' and yxsh='"+SqlText((Tools.IsNull(Request.QueryString["yxsh"],"")).ToString())+"'");
			if(sfqy=="1") this.TotalScoreBox.Enabled=false;
			else this.TotalScoreBox.Enabled=true;

		}

		private void btnclose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The retest list page is shown, and nothing on this page is saved.
			Response.Redirect("Fsjscjxg_ss.aspx");
		}


		
		/// <summary>
		/// 综合成绩计算
		/// </summary>
		/// <param name="cscj"></param>
		/// <param name="fscj"></param>
		/// <returns></returns>
		private decimal ReturnFsZhcj(int cscj,decimal fscj)
		{
			// Returns cscj/azf*zsfs*axs/100 + fscj/bzf*zsfs*bxs/100, rounded to two places. For
			// example, 400/500*100*0.6 = 48 and 120/150*100*0.4 = 32 give 80.00. With no settings
			// row both parts stay 0 and 0 is returned.
			decimal azhcj=0;
			decimal bzhcj=0;
			decimal zhcj=0;

			DataTable dt=new Comm().GetList("select * from zs_ss_zhcjxsb where nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"' and yxsh='"+SqlText((Tools.IsNull(Request.QueryString["yxsh"],"")).ToString())+"' ").Tables[0];
			if(dt.Rows.Count>0)
			{				
				azhcj=decimal.Parse(cscj.ToString())/decimal.Parse(dt.Rows[0]["azf"].ToString())*decimal.Parse(dt.Rows[0]["zsfs"].ToString())*(decimal.Parse(dt.Rows[0]["axs"].ToString())/100);
				bzhcj=decimal.Parse(fscj.ToString())/decimal.Parse(dt.Rows[0]["bzf"].ToString())*decimal.Parse(dt.Rows[0]["zsfs"].ToString())*(decimal.Parse(dt.Rows[0]["bxs"].ToString())/100);
			}
			zhcj=azhcj+bzhcj;
			return decimal.Round(zhcj,2);

		}


		/// <summary>
		/// MBA综合成绩计算
		/// </summary>
		/// <param name="cscj"></param>
		/// <param name="fscj"></param>
		/// <returns></returns>
		private decimal ReturnMBAZhcj(int cscj,decimal fscj)
		{
			decimal azhcj=0;
			decimal bzhcj=0;
			decimal zhcj=0;

			// The same formula as ReturnFsZhcj, but the weight row is chosen by year and a fixed
			// zydm, not by college.
			DataTable dt=new Comm().GetList("select * from zs_ss_zhcjxsb_mba where nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"' and zydm='460100'").Tables[0];
			if(dt.Rows.Count>0)
			{				
				azhcj=decimal.Parse(cscj.ToString())/decimal.Parse(dt.Rows[0]["azf"].ToString())*decimal.Parse(dt.Rows[0]["zsfs"].ToString())*(decimal.Parse(dt.Rows[0]["axs"].ToString())/100);
				bzhcj=decimal.Parse(fscj.ToString())/decimal.Parse(dt.Rows[0]["bzf"].ToString())*decimal.Parse(dt.Rows[0]["zsfs"].ToString())*(decimal.Parse(dt.Rows[0]["bxs"].ToString())/100);
			}
			zhcj=azhcj+bzhcj;
			return decimal.Round(zhcj,2);

		}

		/// <summary>
		/// 复试成绩计算
		/// </summary>
		/// <param name="bscj"></param>
		/// <param name="mscj"></param>
		/// <returns></returns>
		private decimal ReturnFscj(decimal bscj,decimal mscj)
		{
			// The first argument is divided by czf and weighted by cxs, the second by dzf and dxs,
			// and both are scaled by fszsfs. For example, 80/100*100*0.5 = 40 and 150/300*100*0.5
			// = 25 give 65.00.
			decimal bfscj=0;
			decimal mfscj=0;
			decimal fscj=0;

			DataTable dt=new Comm().GetList("select * from zs_ss_zhcjxsb where nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"' and yxsh='"+SqlText((Tools.IsNull(Request.QueryString["yxsh"],"")).ToString())+"' ").Tables[0];
			
			if(dt.Rows.Count>0)
			{
				mfscj=decimal.Parse(bscj.ToString())/decimal.Parse(dt.Rows[0]["czf"].ToString())*decimal.Parse(dt.Rows[0]["fszsfs"].ToString())*(decimal.Parse(dt.Rows[0]["cxs"].ToString())/100);
				bfscj=mscj/decimal.Parse(dt.Rows[0]["dzf"].ToString())*decimal.Parse(dt.Rows[0]["fszsfs"].ToString())*(decimal.Parse(dt.Rows[0]["dxs"].ToString())/100);
			}
			fscj=mfscj+bfscj;
			return decimal.Round(fscj,2);
		}

		/// <summary>
		/// 保存考生复试成绩
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			try
			{
				// The second argument is the sum of the listening, oral and interview boxes; an
				// empty or non-numeric box makes decimal.Parse throw, which lands in the catch.
				decimal fscj=ReturnFscj(decimal.Parse(this.WrittenScoreBox.Text),decimal.Parse(this.ListeningScoreBox.Text)+decimal.Parse(this.OralScoreBox.Text)+decimal.Parse(this.InterviewScoreBox.Text));

				decimal zhcj=0;
				// Enabled is restored on postback from view state, so it reflects the sfqy check
				// made by the last BindData.
				if(!TotalScoreBox.Enabled)
				{
					// int.Parse needs whole-number text in the preliminary box; any other text
					// throws into the catch.
					if((Tools.IsNull(Request.QueryString["yxsh"],"")).ToString()=="007" && (Tools.IsNull(Request.QueryString["zydm"],"")).ToString()=="460100")
						zhcj=ReturnMBAZhcj(int.Parse(this.PrelimScoreBox.Text),fscj);	//管理科学与工程工商管理硕士(MBA)
					else
						zhcj=ReturnFsZhcj(int.Parse(this.PrelimScoreBox.Text),fscj);	//Zhcj=cscj/cszf*A+Fscj/fszf*B
				}
				else if(this.TotalScoreBox.Text.Trim().Length>0)
					zhcj=decimal.Parse(this.TotalScoreBox.Text);

				string strSql="update zs_ss_fscj set mscj='"+SqlText(this.InterviewScoreBox.Text)+"',";
				strSql+="tlcj='"+SqlText(this.ListeningScoreBox.Text)+"',";
				strSql+="kycj='"+SqlText(this.OralScoreBox.Text)+"',";
				strSql+="bscj='"+SqlText(this.WrittenScoreBox.Text)+"',";
				// The computed retest and total values are written rather than any box text, so
				// SecondScoreLabel is display only.
				strSql+="fscj='"+fscj+"'"+",";
				strSql+="zhcj='"+zhcj+"' ";
				strSql+="where ksbh='"+SqlText((Tools.IsNull(Request.QueryString["ksbh"],"")).ToString())+"'";
				strSql+="and nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"'";
				new Comm().ExecuteSql(strSql);

				//判断是否是工程硕士
				if((Tools.IsNull(Request.QueryString["xlm"],"")).ToString()=="3" || (Tools.IsNull(Request.QueryString["xlm"],"")).ToString()=="4" || (Tools.IsNull(Request.QueryString["kslym"],"")).ToString()=="6")
				{
					// The extra subject names and scores are saved under the same condition that
					// made their rows visible in BindData.
					strSql="update zs_ss_jscj set jskm1='"+SqlText(this.Subject1NameBox.Text)+"',jskm2='"+SqlText(this.Subject2NameBox.Text)+"',jscj1='"+SqlText(Subject1ScoreBox.Text)+"',jscj2='"+SqlText(Subject2ScoreBox.Text)+"' where  ksbh='"+SqlText((Tools.IsNull(Request.QueryString["ksbh"],"")).ToString())+"' and nd='"+SqlText((Tools.IsNull(Request.QueryString["nd"],"")).ToString())+"' ";
					new Comm().ExecuteSql(strSql);
				}
			}
			catch
			{
				// Any parse or database exception shows the failure message; the finally block
				// then rebinds, both here and on success, so the page shows what is stored.
				PageCtrl.ShowMessage(this,"修改失败!");//提示信息
				return;
			}
			finally
			{BindData();}

			// Reached only when the try block finishes without an exception, after the finally
			// rebind.
			PageCtrl.ShowMessage(this,"修改成功!");//提示信息

		}



	}
}
