/*
 * Edits up to five exam sessions per year. Each session is one row of zs_ss_kssjsz, keyed by year
 * and period number. BindNd fills the year list from years found in two other tables. LoadSessions
 * fills the date and time fields for the selected year, both on first load and whenever the year
 * changes. btsave_Click replaces only that year's rows with the five field pairs in one SQL batch,
 * escaping entered text with SqlText. The selected year is the one piece of state that reading and
 * saving both key on.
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
	public class ExamTimeSettingsYearPage : System.Web.UI.Page
	{
		/// <summary>
		/// Its selected value is the year that LoadSessions reads and that btsave_Click deletes and
		/// inserts. AutoPostBack is set in InitializeComponent, so a change posts back at once.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.TextBox Period1Time;
		protected System.Web.UI.WebControls.TextBox Period2Time;
		protected System.Web.UI.WebControls.TextBox Period3Time;
		protected System.Web.UI.WebControls.TextBox Period4Time;
		protected System.Web.UI.WebControls.TextBox Period5Time;
		protected System.Web.UI.WebControls.ImageButton btsave;
		protected System.Web.UI.WebControls.ImageButton btnexit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period1Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period2Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period3Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period4Date;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit Period5Date;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
	
			if (!Page.IsPostBack)
			{
				// The year list must be bound first, because the load below reads its selected
				// value, which after binding is the newest year.
				this.BindNd();
				this.LoadSessions();
			}
		}

		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking another year reloads that year's sessions into the fields.
			this.LoadSessions();
		}

		private void LoadSessions()
		{
			// All ten fields are cleared first. A period with no row for the newly chosen year
			// then shows empty, not the previous year's values.
			this.Period1Date.Text ="";
			this.Period1Time.Text ="";
			this.Period2Date.Text ="";
			this.Period2Time.Text ="";
			this.Period3Date.Text ="";
			this.Period3Time.Text ="";
			this.Period4Date.Text ="";
			this.Period4Time.Text ="";
			this.Period5Date.Text ="";
			this.Period5Time.Text ="";
			string strSql="select * from zs_ss_kssjsz where nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";
			Comm comm=new Comm();
			DataTable dt=comm.GetList(strSql).Tables[0];
			if(dt.Rows.Count>0)
			{
				for (int i=0;i<dt.Rows.Count;i++)
				{
					// Rows are matched to fields by dym. Values other than 1 to 5 are ignored, and
					// a later row with the same dym overwrites an earlier one.
					switch(dt.Rows[i]["dym"].ToString())
					{
						case "1":
							this.Period1Date.Text =dt.Rows[i]["ksrq"].ToString();
							this.Period1Time.Text =dt.Rows[i]["kssj"].ToString();
							break;
						case "2":
							this.Period2Date.Text =dt.Rows[i]["ksrq"].ToString();
							this.Period2Time.Text =dt.Rows[i]["kssj"].ToString();
							break;
						case "3":
							this.Period3Date.Text =dt.Rows[i]["ksrq"].ToString();
							this.Period3Time.Text =dt.Rows[i]["kssj"].ToString();
							break;
						case "4":
							this.Period4Date.Text =dt.Rows[i]["ksrq"].ToString();
							this.Period4Time.Text =dt.Rows[i]["kssj"].ToString();
							break;
						case "5":
							this.Period5Date.Text =dt.Rows[i]["ksrq"].ToString();
							this.Period5Time.Text =dt.Rows[i]["kssj"].ToString();
							break;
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
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.YearDropDown.AutoPostBack = true;
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
			this.btsave.Click += new System.Web.UI.ImageClickEventHandler(this.btsave_Click);
			this.btnexit.Click += new System.Web.UI.ImageClickEventHandler(this.btnexit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes so the year and the entered text stay inside their quoted SQL
		/// literals, e.g. it's becomes it''s. A null value stays null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void btsave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			// Only the selected year's rows are replaced, in the same batch and transaction as the
			// inserts.
			strSql="delete from zs_ss_kssjsz where nd='"+SqlText(this.YearDropDown.SelectedValue)+"' ";
			Comm comm=new Comm();
			// With xact_abort on, a run-time error rolls back the delete together with the
			// inserts.
			string batch="set xact_abort on; begin transaction; "+strSql+"; ";
			// The delete and inserts run as one batch in a single transaction; if an insert
			// fails, no row of this year is changed and the catch reports an error.
			try 
			{
                int i;
                // i runs from 1 to 5, one insert per period field pair on this page.
                for (i=1;i<6;i++)
                {
                    switch(i)
                    {
                        case 1:
                            // The insert has no column list, so values go by position: year,
                            // period number, date text, time text, null. For year value Y and i =
                            // 1 it reads insert into zs_ss_kssjsz select
                            // 'Y','1','<date>','<time>',null.
                            strSql="insert into zs_ss_kssjsz select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+i+"','"+SqlText(this.Period1Date.Text)+"','"+SqlText(this.Period1Time.Text)+"',null";
                            break;
                        case 2:
                            strSql="insert into zs_ss_kssjsz select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+i+"','"+SqlText(this.Period2Date.Text)+"','"+SqlText(this.Period2Time.Text)+"',null";
                            break;
                        case 3:
                            strSql="insert into zs_ss_kssjsz select '"+SqlText(this.YearDropDown.SelectedValue) +"','"+i+"','"+SqlText(this.Period3Date.Text)+"','"+SqlText(this.Period3Time.Text)+"',null";
                            break;
                        case 4:
                            strSql="insert into zs_ss_kssjsz select '"+SqlText(this.YearDropDown.SelectedValue)+"','"+i+"','"+SqlText(this.Period4Date.Text)+"','"+SqlText(this.Period4Time.Text)+"',null";
                            break;
                        case 5:
                            strSql="insert into zs_ss_kssjsz select '"+SqlText(this.YearDropDown.SelectedValue) +"','"+i+"','"+SqlText(this.Period5Date.Text)+"','"+SqlText(this.Period5Time.Text)+"',null";
                            break;

                    }
                    batch+=strSql+"; ";
                }
                // Sends the delete, five inserts and the commit as one string. Any exception is
                // caught below, and only a general message is shown.
                comm.ExecuteSql(batch+"commit transaction");
                PageCtrl.ShowMessage(this,"保存成功！");
			}
			catch 
			{
				PageCtrl.ShowMessage(this,"保存出现错误，请于管理员联系！");
			}
		}

		private void BindNd()
		{
			// UNION merges the two year sources and drops duplicates. The result column takes the
			// name nd from the first select, which is why the list binds to nd for both text and
			// value. Ordering by nd descending puts the highest value first, so it is selected
			// after binding.
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm comm=new Comm();
			DataTable dt=comm.GetList(strSql).Tables[0];

			this.YearDropDown.DataSource=dt.DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}

		private void btnexit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the login page without saving.
			Response.Redirect("../loging.aspx");
		}

	}
}
