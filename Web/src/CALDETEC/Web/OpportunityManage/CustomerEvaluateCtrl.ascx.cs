/*
 * Lays out, for one group, a table per checked customer attribute showing each value's dlJoinOdds
 * as a percentage and its ascend, fixed and descend counts. Page_Load does nothing; the work is in
 * the public SetData, which the checklist's change event also calls, so nGroupID must be set
 * before it runs. SetData loads the attribute definitions for the current project and fills the
 * checklist on first load. It then queries CustomerOpportunityPhaseDB.rStatCustomerAttribute for
 * each checked entry and binds the resulting tables to DataList1.
 */
namespace CALDETEC.Web.OpportunityManage
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls; 
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;

	/// <summary>
	///		CustomerEvaluate 的摘要说明。
	/// </summary>
	/// 
	public abstract class CustomerEvaluateCtrl : System.Web.UI.UserControl
	{
		private CustomerAttributeDistributing[] CustomerAttribute;
		private CustomerOpportunityPhaseDB	CustomerDB;
		private RunTimeParameterDB ParameterDB;
		private RunTimeParameterDetail[] ParameterDetail;

		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.CheckBoxList ChlPara; //参量
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.DataList DataList1;
		/// <summary>
		/// Public so it can be assigned from outside; SetData passes it to every attribute query.
		/// </summary>
		public int nGroupID;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		public void SetData()
		{
			//从页面中读取项目ID
			int nProjectID;
			// There is no default here: without nProjectID in the query string, the session must
			// hold it or the call throws.
			if(Request.Params["nProjectID"] != null)
				nProjectID = int.Parse( Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			ParameterDB = new RunTimeParameterDB();
			// Definitions are filtered both by this project and by the name 'customercommon'.
			ParameterDetail = ParameterDB.GetRunTimeParameterInfo(new string[]{ "*"},new string[]{ "nProjectID","sParameterName"},new string[]{ "="+nProjectID.ToString(),"='customercommon'"});	
			if(ParameterDetail!=null && ParameterDetail.Length>0	&&!IsPostBack)
			{
				// Items carry only the caption, so each item's value equals its text.
				for(int i=0;i<ParameterDetail.Length;i++)
					ChlPara.Items.Add(new ListItem(ParameterDetail[i].sParameterCaption));
				ChlPara.SelectedIndex=0;
			}

			CustomerDB = new CustomerOpportunityPhaseDB();

			DataTable SumTable=new DataTable();
			SumTable.Columns.Add(new DataColumn("Data",typeof(DataView)));

			//判断列表中是否选择了一些参量
			if(ParameterDetail!=null && ParameterDetail.Length>0)
			{
				// Index i addresses both ParameterDetail and ChlPara.Items, so the list must match
				// the definitions one to one; on postbacks the items come back from view state
				// while the definitions are re-queried.
				for(int i=0;i<ParameterDetail.Length;i++)
					if(ChlPara.Items[i].Selected)
					{
						CustomerAttribute = CustomerDB.rStatCustomerAttribute(nGroupID,ParameterDetail[i].sParameterValue, "");
						DataTable dtt=new DataTable();
						dtt.Columns.Add(new DataColumn(ParameterDetail[i].sParameterCaption,typeof(string)));
						dtt.Columns.Add(new DataColumn("参与率",typeof(string)));
						dtt.Columns.Add(new DataColumn("机会上升",typeof(string)));
						dtt.Columns.Add(new DataColumn("机会不变",typeof(string)));
						dtt.Columns.Add(new DataColumn("机会下降",typeof(string)));
						dtt.Columns.Add(new DataColumn("比例",typeof(string)));
						//生成Grid数据
						if(CustomerAttribute!=null)
							for(int j=0;j<CustomerAttribute.Length;j++)
							{
								DataRow row =	dtt.NewRow();
								row[0]=CustomerAttribute[j].sAttributeName;
								row[1]=CustomerAttribute[j].dlJoinOdds.ToString()+"%";
								row[2]=CustomerAttribute[j].nAscendCustomer.ToString();
								row[3]=CustomerAttribute[j].nFixednessCustomer.ToString();
								row[4]=CustomerAttribute[j].nDescendCustomer.ToString();
								// The ratio column joins the three counts in ascend:fixed:descend
								// order, e.g. 3, 5 and 2 give "3:5:2".
								row[5]=CustomerAttribute[j].nAscendCustomer.ToString()+":"+CustomerAttribute[j].nFixednessCustomer.ToString()+":"+CustomerAttribute[j].nDescendCustomer.ToString();
								dtt.Rows.Add(row);
							}
						DataView Dataview=new DataView(dtt);

						DataRow sumrow =	SumTable.NewRow();
						sumrow[0]=Dataview;

						SumTable.Rows.Add(sumrow);
					}
			}
			DataView SumView=new DataView(SumTable);
			DataList1.DataSource=SumView;
			DataList1.DataBind();
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Hooks the checklist's change handler and the empty Page_Load before base initialisation.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ChlPara.SelectedIndexChanged += new System.EventHandler(this.ChlPara_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ChlPara_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetData();
		}
	}
}
