/*
 * Edits the start date and time of six exam sessions, stored one row per session in zs_bs_kssjsz.
 * On first load, Page_Load copies each row into the date and time field pair chosen by its dym
 * value. On save, btsave_Click rebuilds the whole table from the six field pairs in one SQL batch,
 * with each entered value escaped by SqlText first. btnexit_Click leaves for the login page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Enrollment
{
	public class ExamTimeSettingsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Period1Time;
		protected System.Web.UI.WebControls.TextBox Period2Time;
		protected System.Web.UI.WebControls.TextBox Period3Time;
		protected System.Web.UI.WebControls.TextBox Period4Time;
		protected System.Web.UI.WebControls.TextBox Period5Time;
		protected System.Web.UI.WebControls.ImageButton btsave;
		protected System.Web.UI.WebControls.ImageButton btnexit;
		/// <summary>
		/// Each PeriodNDate editor pairs with the PeriodNTime box of the same number N. Both are
		/// filled from, and saved to, the row whose period number is N.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period1Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period2Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period3Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period4Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period6Date;
		protected System.Web.UI.WebControls.TextBox Period6Time;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period5Date;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				string strSql = "select * from zs_bs_kssjsz";
				Comm comm=new Comm();
				DataTable dt = comm.GetList(strSql).Tables[0];
				// Rows whose dym is not 1 to 6 match no case and are ignored. If two rows share a
				// dym, the later row overwrites the fields. Periods with no row keep whatever the
				// fields already held.
				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						switch (dt.Rows[i]["dym"].ToString())
						{
							case "1":
								this.Period1Date.Text = dt.Rows[i]["ksrq"].ToString();
								this.Period1Time.Text = dt.Rows[i]["kssj"].ToString();
								break;
							case "2":
								this.Period2Date.Text = dt.Rows[i]["ksrq"].ToString();
								this.Period2Time.Text = dt.Rows[i]["kssj"].ToString();
								break;
							case "3":
								this.Period3Date.Text = dt.Rows[i]["ksrq"].ToString();
								this.Period3Time.Text = dt.Rows[i]["kssj"].ToString();
								break;
							case "4":
								this.Period4Date.Text = dt.Rows[i]["ksrq"].ToString();
								this.Period4Time.Text = dt.Rows[i]["kssj"].ToString();
								break;
							case "5":
								this.Period5Date.Text = dt.Rows[i]["ksrq"].ToString();
								this.Period5Time.Text = dt.Rows[i]["kssj"].ToString();
								break;
							case "6":
								this.Period6Date.Text = dt.Rows[i]["ksrq"].ToString();
								this.Period6Time.Text = dt.Rows[i]["kssj"].ToString();
								break;
						}
					}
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
			// InitializeComponent has already attached the Load and click handlers, so they are in
			// place when the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btsave.Click += new System.Web.UI.ImageClickEventHandler(this.btsave_Click);
			this.btnexit.Click += new System.Web.UI.ImageClickEventHandler(this.btnexit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles each single quote so a value stays inside a quoted SQL literal, e.g. it's
		/// becomes it''s. A null value is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void btsave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			// Every row is deleted before any insert, in the same batch and transaction as the
			// inserts.
			strSql="delete from zs_bs_kssjsz";
			Comm comm=new Comm();
			// With xact_abort on, any run-time error rolls back the whole transaction, not only
			// the failing statement.
			string batch="set xact_abort on; begin transaction; "+strSql+"; ";
			// The delete and inserts run as one batch in a single transaction; if an insert
			// fails, no row is changed and the catch reports an error.
			try 
			{
                int i;
                // Builds one insert per period, 1 to 6, and appends each to batch. Nothing reaches
                // the database until the single ExecuteSql call after the loop.
                for (i=1;i<=6;i++)
                {
                    switch(i)
                    {
                        case 1:
                            // The insert has no column list, so values go by position: period
                            // number, date text, time text, then null for a fourth column. For i =
                            // 1 it reads insert into zs_bs_kssjsz select
                            // '1','<date>','<time>',null.
                            strSql="insert into zs_bs_kssjsz select '"+i+"','"+SqlText(this.Period1Date.Text)+"','"+SqlText(this.Period1Time.Text)+"',null";
                            break;
                        case 2:
                            strSql="insert into zs_bs_kssjsz select '"+i+"','"+SqlText(this.Period2Date.Text)+"','"+SqlText(this.Period2Time.Text)+"',null";
                            break;
                        case 3:
                            strSql="insert into zs_bs_kssjsz select '"+i+"','"+SqlText(this.Period3Date.Text)+"','"+SqlText(this.Period3Time.Text)+"',null";
                            break;
                        case 4:
                            strSql="insert into zs_bs_kssjsz select '"+i+"','"+SqlText(this.Period4Date.Text)+"','"+SqlText(this.Period4Time.Text)+"',null";
                            break;
                        case 5:
                            strSql="insert into zs_bs_kssjsz select '"+i+"','"+SqlText(this.Period5Date.Text)+"','"+SqlText(this.Period5Time.Text)+"',null";
                            break;
                        case 6:
                            strSql="insert into zs_bs_kssjsz select '"+i+"','"+SqlText(this.Period6Date.Text)+"','"+SqlText(this.Period6Time.Text)+"',null";
                            break;
                    }
                    batch+=strSql+"; ";
                }
                // The string sent holds the delete, six inserts and the commit, joined by
                // semicolons.
                comm.ExecuteSql(batch+"commit transaction");
                PageCtrl.ShowMessage(this,"保存成功！");
			}
			catch 
			{
				// Any exception from building or running the batch ends here, and the user sees
				// only a general error message.
				PageCtrl.ShowMessage(this,"保存出现错误，请于管理员联系！");
			}
		}

		private void btnexit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			// Leaves the page without saving, so unsaved edits are dropped.
			Response.Redirect("../loging.aspx");
		}

	}
}
