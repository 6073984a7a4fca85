/*
 * Maintains, for each admission year (nd), the score weighting settings stored in table
 * zcjqzwh_tms: one row with lbid 1 for in-school scores and one with lbid 0 for off-site scores.
 * On the first request BindDrop fills the year list, and BindData copies the selected year's two
 * rows into the text boxes. Changing the year runs BindData again. Saving first runs ssjy, which
 * rejects empty or non-numeric boxes and weights that do not add up to 100, then replaces both
 * rows for that year in one SQL batch. The save button is shown only when the session value
 * Zsgl_LoginUserYx is empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

//引用命名空间
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Infragistics.WebUI.WebDataInput;
using System.Data.OleDb;


namespace Web.Tmsgl
{
	/// <summary>
	/// TitleScoreSettingsPage 的摘要说明。
	/// </summary>
	public class TitleScoreSettingsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnClose;
		protected System.Web.UI.WebControls.TextBox RegularScoreWeight;
		protected System.Web.UI.WebControls.TextBox BasicTestWeight;
		protected System.Web.UI.WebControls.TextBox BasicTestMaxMark;
		protected System.Web.UI.WebControls.TextBox RetestMaxMark;
		protected System.Web.UI.WebControls.TextBox OffsiteBasicTestWeight;
		protected System.Web.UI.WebControls.TextBox OffsiteRetestWeight;
		protected System.Web.UI.WebControls.TextBox OffsiteBasicTestMaxMark;
		protected System.Web.UI.WebControls.TextBox SchoolTotalScore;
		protected System.Web.UI.WebControls.TextBox OffsiteTotalScore;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.TextBox RegularScoreMaxMark;
		protected System.Web.UI.WebControls.TextBox OffsiteRetestMaxMark;
		protected System.Web.UI.WebControls.TextBox RetestWeight;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Save is visible only when Zsgl_LoginUserYx is an empty string; any other value
				// hides the button and leaves the page read-only.
				if(Session["Zsgl_LoginUserYx"].ToString()!="")
				{
					btnSave.Visible=false;
				}
				else
					btnSave.Visible=true;

				// BindDrop must run before BindData, because BindData reads
				// YearList.SelectedValue; after binding, the first item (the newest year) is the
				// selected one.
				BindDrop();
				// The client-side confirm cancels the postback when the user answers no, so
				// btnSave_Click is not reached.
				btnSave.Attributes.Add("onclick","return confirm('确定保存吗?')");
				BindData();
			}

		}

		/// <summary>
		/// Loads the settings of the year selected in YearList into the text boxes.
		/// </summary>
		private void BindData()
		{
			// Every box is cleared first, so a year with fewer than two rows shows blanks instead
			// of values left over from the previously shown year.
			this.RegularScoreMaxMark.Text="";
			this.RegularScoreWeight.Text="";
			this.BasicTestMaxMark.Text="";
			this.BasicTestWeight.Text="";
			this.RetestMaxMark.Text="";
			this.RetestWeight.Text="";
			this.OffsiteBasicTestMaxMark.Text="";
			this.OffsiteBasicTestWeight.Text="";
			this.OffsiteRetestMaxMark.Text="";
			this.OffsiteRetestWeight.Text="";
			this.SchoolTotalScore.Text="";
			this.OffsiteTotalScore.Text="";
			Comm comm = new Comm();
			// Sorting by lbid descending puts the lbid 1 in-school row written by btnSave_Click
			// first and the lbid 0 off-site row second. Quotes in the year are doubled so the
			// value stays inside the SQL literal.
			DataTable dt = comm.GetList("select * from zcjqzwh_tms where nd='"+YearList.SelectedValue.Replace("'","''")+"'  order by nd,lbid desc ").Tables[0];
			if(dt.Rows.Count>0)
			{
				// The first row fills the in-school regular, basic test, retest and total boxes,
				// with an empty-string fallback passed to Tools.IsNull for each column.
				this.RegularScoreWeight.Text=Tools.IsNull(dt.Rows[0]["pscjxs"],"").ToString();
				this.RegularScoreMaxMark.Text=Tools.IsNull(dt.Rows[0]["pscjmf"],"").ToString();
				this.BasicTestWeight.Text=Tools.IsNull(dt.Rows[0]["jccjxs"],"").ToString();
				this.BasicTestMaxMark.Text=Tools.IsNull(dt.Rows[0]["jccjmf"],"").ToString();
				this.RetestWeight.Text=Tools.IsNull(dt.Rows[0]["fscjxs"],"").ToString();
				this.RetestMaxMark.Text=Tools.IsNull(dt.Rows[0]["fscjmf"],"").ToString();
				this.SchoolTotalScore.Text=Tools.IsNull(dt.Rows[0]["zcjmf"],"").ToString();
			}
			// The off-site row is saved with null regular-score columns, so only its basic test,
			// retest and total values are read.
			if(dt.Rows.Count>1)
			{
				this.OffsiteBasicTestWeight.Text=Tools.IsNull(dt.Rows[1]["jccjxs"],"").ToString();
				this.OffsiteBasicTestMaxMark.Text=Tools.IsNull(dt.Rows[1]["jccjmf"],"").ToString();
				this.OffsiteRetestWeight.Text=Tools.IsNull(dt.Rows[1]["fscjxs"],"").ToString();
				this.OffsiteRetestMaxMark.Text=Tools.IsNull(dt.Rows[1]["fscjmf"],"").ToString();
				this.OffsiteTotalScore.Text=Tools.IsNull(dt.Rows[1]["zcjmf"],"").ToString();
			}
		}

		/// <summary>
		/// The year list is the union of zs_sbm.nd and zs_dwxx.zsnd, with duplicates removed and
		/// the newest year first. The result column takes the name nd from the first SELECT, which
		/// is why nd serves as both the text field and the value field.
		/// </summary>
		private void BindDrop()
		{
			Comm comm = new Comm();
			YearList.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx  order by nd desc ").Tables[0].DefaultView;
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();

		}

		private void btnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closes the browser window by writing a script into the response.
			Response.Write("<script languaue=javascript>window.close();</script>");
		}

		/// <summary>
		/// Checks every box in a fixed order and stops at the first problem, showing one message
		/// and returning false. Weights are parsed as decimal, and maximum marks and totals as int.
		/// Each box is overwritten with its parsed value, so btnSave_Click saves normalized
		/// numbers: " 0100 " becomes "100", while "30.50" stays "30.50" because decimal keeps its
		/// scale.
		/// </summary>
		private bool ssjy()
		{
			if(this.RegularScoreWeight.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内平时综合成绩系数必须维护");
				return false;
			}
			try
			{
				RegularScoreWeight.Text=decimal.Parse(RegularScoreWeight.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内平时综合成绩系数数据不合法");
				return false;
			}
			if(this.RegularScoreMaxMark.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内平时综合成绩满分须维护");
				return false;
			}
			try
			{
				// int.Parse rejects fractions such as 99.5, so maximum marks and totals must be
				// whole numbers.
				RegularScoreMaxMark.Text=int.Parse(RegularScoreMaxMark.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内平时综合成绩满分数据不合法");
				return false;
			}
			if(this.BasicTestWeight.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内基础测试成绩系数必须维护");
				return false;
			}
			try
			{
				BasicTestWeight.Text=decimal.Parse(BasicTestWeight.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内基础测试成绩系数数据不合法");
				return false;
			}
			if(this.BasicTestMaxMark.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内基础测试成绩满分须维护");
				return false;
			}
			try
			{
				BasicTestMaxMark.Text=int.Parse(BasicTestMaxMark.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内基础测试成绩满分数据不合法");
				return false;
			}
			if(this.RetestWeight.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内复试成绩系数必须维护");
				return false;
			}
			try
			{
				RetestWeight.Text=decimal.Parse(RetestWeight.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内复试成绩系数数据不合法");
				return false;
			}
			if(this.RetestMaxMark.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内复试成绩满分须维护");
				return false;
			}
			try
			{
				RetestMaxMark.Text=int.Parse(RetestMaxMark.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内复试成绩满分数据不合法");
				return false;
			}
			if(this.OffsiteBasicTestWeight.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校外基础测试成绩系数必须维护");
				return false;
			}
			try
			{
				OffsiteBasicTestWeight.Text=decimal.Parse(OffsiteBasicTestWeight.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校外基础测试成绩系数数据不合法");
				return false;
			}
			if(this.OffsiteBasicTestMaxMark.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校外基础测试成绩满分须维护");
				return false;
			}
			try
			{
				OffsiteBasicTestMaxMark.Text=int.Parse(OffsiteBasicTestMaxMark.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校外基础测试成绩满分数据不合法");
				return false;
			}  
			if(this.OffsiteRetestWeight.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校外复试成绩系数必须维护");
				return false;
			}
			try
			{
				OffsiteRetestWeight.Text=decimal.Parse(OffsiteRetestWeight.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校外复试成绩系数数据不合法");
				return false;
			}
			if(this.OffsiteRetestMaxMark.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校外复试成绩满分须维护");
				return false;
			}
			try
			{
				OffsiteRetestMaxMark.Text=int.Parse(OffsiteRetestMaxMark.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校外复试成绩满分数据不合法");
				return false;
			}   
			if(this.SchoolTotalScore.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校内总成绩折算分数必须维护");
				return false;
			}
			try
			{
				SchoolTotalScore.Text=int.Parse(SchoolTotalScore.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校内总成绩折算分数数据不合法");
				return false;
			}
			if(this.OffsiteTotalScore.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"校外总成绩折算分数必须维护");
				return false;
			}
			try
			{
				OffsiteTotalScore.Text=int.Parse(OffsiteTotalScore.Text.Trim().ToString()).ToString();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"校外总成绩折算分数数据不合法");
				return false;
			}
			// The three in-school weights must add up to exactly 100 (for example 20 + 30 + 50),
			// and the two off-site weights must too (for example 40 + 60); 20 + 30 + 49.5 fails.
			// The boxes already hold parsed values at this point, so parsing them again succeeds.
			if((decimal.Parse((RegularScoreWeight.Text.Trim().ToString()))
				+ decimal.Parse((BasicTestWeight.Text.Trim().ToString()))
				+decimal.Parse((RetestWeight.Text.Trim().ToString())))!=100 
				|| decimal.Parse(OffsiteBasicTestWeight.Text.Trim().ToString())+decimal.Parse(OffsiteRetestWeight.Text.Trim().ToString())  !=100)
			{
				PageCtrl.ShowMessage(this,"成绩所站总比例不合法");
				return false;
			}
			return true;
			
		}
		/// <summary>
		/// Saves the selected year's settings only after ssjy has passed.
		/// </summary>
		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!ssjy())
				return;

			string year=YearList.SelectedValue.Replace("'","''");
			// The delete and both inserts are sent as one batch in a single ExecuteSql call, so
			// the year's old rows are replaced by the two new ones.
			string sql="delete from zcjqzwh_tms where nd='"+year+"'";
			sql = sql+" insert into zcjqzwh_tms(nd,lbid,pscjxs,pscjmf,jccjxs,jccjmf,fscjxs,fscjmf,zcjmf) ";
			// The in-school row gets lbid '1' and every column; BindData relies on this lbid to
			// read it as the first row.
			sql = sql+" select '"+year+"','1','"+this.RegularScoreWeight.Text.Trim()+"','"+this.RegularScoreMaxMark.Text.Trim()+"',";
			sql = sql+" '"+this.BasicTestWeight.Text.Trim()+"','"+this.BasicTestMaxMark.Text.Trim()+"',";
			sql = sql+" '"+this.RetestWeight.Text.Trim()+"','"+this.RetestMaxMark.Text.Trim()+"',";
			sql = sql+" '"+this.SchoolTotalScore.Text.Trim()+"'";
			sql = sql+" insert into zcjqzwh_tms(nd,lbid,pscjxs,pscjmf,jccjxs,jccjmf,fscjxs,fscjmf,zcjmf) ";
			// The off-site row gets lbid '0' and null regular-score weight and maximum, because
			// the page has no off-site boxes for them.
			sql = sql+" select '"+year+"','0',null,null,";
			sql = sql+" '"+this.OffsiteBasicTestWeight.Text.Trim()+"','"+this.OffsiteBasicTestMaxMark.Text.Trim()+"',";
			sql = sql+" '"+this.OffsiteRetestWeight.Text.Trim()+"','"+this.OffsiteRetestMaxMark.Text.Trim()+"',";
			sql = sql+" '"+this.OffsiteTotalScore.Text.Trim()+"'";
			Comm comm = new Comm();
			comm.ExecuteSql(sql);
			PageCtrl.ShowMessage(this,"保存成功！");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the button, dropdown and Load handlers
		/// are attached before the page raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.btnClose.Click += new System.Web.UI.ImageClickEventHandler(this.btnClose_Click);
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged_1);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Changing the year reloads the boxes for the new year and discards any unsaved edits.
		/// </summary>
		private void drpnd_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
