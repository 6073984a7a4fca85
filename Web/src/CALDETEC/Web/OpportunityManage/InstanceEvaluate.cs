/*
 * Shows customer-attribute statistics for a project as one grid per checked attribute parameter,
 * with links that drill one level deeper. The drill-down path is carried in two comma lists in the
 * query string. Each level adds a parameter value and the word ActionTypeID to sParameterValue,
 * and an attribute id and an action-type id to sActionTypeIDs. Page_Load offers the parameters not
 * yet on the path. SetData fetches the statistics and binds a DataList whose rows each carry their
 * own DataView. The return link removes one level from both lists.
 */
namespace CALDETEC.Web.OpportunityManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;

	public abstract class InstanceEvaluate : System.Web.UI.UserControl
	{
		private CALDETEC.Common.Data.CustomerAttributeDistributing[] CustomerAttribute;
		private CALDETEC.DataAccess.CustomerOpportunityPhaseDB CustomerDB;
		private CALDETEC.DataAccess.RunTimeParameterDB ParameterDB;
		private CALDETEC.Common.Data.RunTimeParameterDetail[] ParameterDetail;
		public int nGroupID;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.CheckBoxList ChlPara;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// Taken from the nProjectID query value, else from session, else 8.
		/// </summary>
		private int nProjectID;
		private string sParameterValue;
		protected System.Web.UI.WebControls.LinkButton lbtreturn;
		private string sActionTypeIDs;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			sParameterValue="";
			sActionTypeIDs="";
			if (Request.Params["sActionTypeIDs"] !=null)
				this.sActionTypeIDs=Request.Params["sActionTypeIDs"].ToString();
			if (Request.Params["sParameterValue"]!=null)
				sParameterValue=Request.Params["sParameterValue"].ToString();
			// A non-empty path means a drilled-down view, so the return link is shown.
			if (sParameterValue!="")
				lbtreturn.Visible=true;
			if (Request.Params["nProjectID"] != null)
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else if (Session["nProjectID"] != null)
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			else nProjectID = 8;
			ParameterDB=new RunTimeParameterDB();
			// Every run-time parameter row named customercommon becomes one possible choice, with
			// its caption as text and its value as item value.
			this.ParameterDetail=this.ParameterDB.GetRunTimeParameterInfo(new string[] {"*"},new string[] {"sParameterName"},new string[] {"='customercommon'"});

			if ((this.ParameterDetail!=null) && (this.ParameterDetail.Length > 0) && (!this.IsPostBack))
			{
				for (int i = 0 ;i < this.ParameterDetail.Length ;i++)
				{
					// Parameters already on the path are left out. The comma wrapping matches
					// whole entries, so with path "3,ActionTypeID", value 3 is skipped and 13 is
					// kept.
					if (("," + sParameterValue + ",").IndexOf("," + this.ParameterDetail[i].sParameterValue + ",")<0)
						this.ChlPara.Items.Add(new ListItem(this.ParameterDetail[i].sParameterCaption,this.ParameterDetail[i].sParameterValue));
				}
				// The first remaining parameter starts checked, so the first load shows one grid.
				this.ChlPara.SelectedIndex=0;
			}
			// Created on every request, so the postback handler can also call SetData.
			CustomerDB=new CustomerOpportunityPhaseDB();
			if (!this.IsPostBack)
				SetData();
		}
		
		/// <summary>
		/// Builds an outer table with one row per checked parameter: a DataView of that parameter's
		/// statistics and its caption followed by a colon. With nothing checked, the list binds to
		/// an empty table.
		/// </summary>
		private void SetData()
		{
			DataTable dtTitle=new DataTable();
			dtTitle.Columns.Add(new DataColumn("Data", typeof(DataView)));
			dtTitle.Columns.Add(new DataColumn("DataName", typeof(string)));
			
			if ((this.ParameterDetail!=null) && (this.ParameterDetail.Length > 0))
			{
				for (int j=0; j < this.ChlPara.Items.Count;j++)
				{
					if (this.ChlPara.Items[j].Selected)
					{
						// Passes the path plus this parameter; for example, path "3,ActionTypeID"
						// and value 7 give "3,ActionTypeID,7".
						if (sParameterValue!="")
							CustomerAttribute=CustomerDB.rStatAllCustomerAttribute(nProjectID,sParameterValue+","+this.ChlPara.Items[j].Value, this.sActionTypeIDs);
						else
							CustomerAttribute=CustomerDB.rStatAllCustomerAttribute(nProjectID,this.ChlPara.Items[j].Value, this.sActionTypeIDs);
						DataTable dt=new DataTable();
						dt.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
						dt.Columns.Add(new DataColumn("类型",typeof(string)));
						dt.Columns.Add(new DataColumn("参与率",typeof(string)));
						dt.Columns.Add(new DataColumn("机会上升",typeof(string)));
						dt.Columns.Add(new DataColumn("机会不变",typeof(string)));
						dt.Columns.Add(new DataColumn("机会下降",typeof(string)));
						dt.Columns.Add(new DataColumn("比例",typeof(string)));
						dt.Columns.Add(new DataColumn("sURL",typeof(string)));
						if (CustomerAttribute != null)
						{
							for (int i = 0; i < CustomerAttribute.Length; i++)
							{
								DataRow dtrow=dt.NewRow();
								dtrow[0]=CustomerAttribute[i].sAttributeName;
								dtrow[1]=CustomerAttribute[i].sActionTypeName;
								dtrow[2]=CustomerAttribute[i].dlJoinOdds.ToString()+"%";
								dtrow[3]=CustomerAttribute[i].nAscendCustomer.ToString();
								dtrow[4]=CustomerAttribute[i].nFixednessCustomer.ToString();
								dtrow[5]=CustomerAttribute[i].nDescendCustomer.ToString();
								// Up, unchanged and down counts joined by colons; for example, 4,
								// 10 and 2 give "4:10:2".
								dtrow[6]=CustomerAttribute[i].nAscendCustomer.ToString()+":"+CustomerAttribute[i].nFixednessCustomer.ToString()+":"+CustomerAttribute[i].nDescendCustomer.ToString();						
								// A link is written only when more than one parameter is offered.
								// Otherwise the row has no sURL value.
								if (this.ChlPara.Items.Count>1)
								{
									if (sParameterValue!="")
										dtrow[7]="ActionEvaluate.aspx?sParameterValue="+sParameterValue+","+this.ChlPara.Items[j].Value+",ActionTypeID&sActionTypeIDs=";
									else
										dtrow[7]="ActionEvaluate.aspx?sParameterValue="+this.ChlPara.Items[j].Value+",ActionTypeID&sActionTypeIDs=";
									// Example: empty path, parameter 7, attribute 12 and action
									// type 3 give
									// ActionEvaluate.aspx?sParameterValue=7,ActionTypeID&sActionTypeIDs=12,3.
									if (sActionTypeIDs!="")
										dtrow[7]=dtrow[7]+sActionTypeIDs+","+CustomerAttribute[i].nAttributeID.ToString()+","+CustomerAttribute[i].nActionTypeID.ToString();
									else
										dtrow[7]=dtrow[7]+CustomerAttribute[i].nAttributeID.ToString()+","+CustomerAttribute[i].nActionTypeID.ToString();
								}
								dt.Rows.Add(dtrow);
							}
						}
						DataView dv=new DataView(dt);
						DataRow dt1=dtTitle.NewRow();
						dt1[0]=dv;
						dt1[1]=this.ChlPara.Items[j].Text+":";
						dtTitle.Rows.Add(dt1);
					}
				}
			}
			DataView dvTitle=new DataView(dtTitle);
			this.DataList1.DataSource=dvTitle;
			this.DataList1.DataBind();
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
			this.ChlPara.SelectedIndexChanged += new System.EventHandler(this.ChlPara_SelectedIndexChanged);
			this.lbtreturn.Click += new System.EventHandler(this.lbtreturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// A change in the checked parameters rebuilds every grid.
		/// </summary>
		private void ChlPara_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetData();
		}

		/// <summary>
		/// Drops the last two comma entries of each list, undoing one drill-down level. For
		/// example, "7,ActionTypeID,9,ActionTypeID" becomes "7,ActionTypeID", and "12,3" becomes
		/// empty. A list whose only comma is at index 0 fails the IndexOf &gt; 0 test and is
		/// cleared in one step.
		/// </summary>
		private void lbtreturn_Click(object sender, System.EventArgs e)
		{
			string sValue=sParameterValue;
			for (int k=0; k < 2; k++)
			{
				if (sValue!="")
				{
					if (sValue.IndexOf(',')>0)
						sValue=sValue.Remove(sValue.LastIndexOf(','));
					else
						sValue="";
				}
			}
			sParameterValue=sValue;
			sValue=sActionTypeIDs;
			for (int k=0; k < 2; k++)
			{
				if (sValue!="")
				{
					if (sValue.IndexOf(',')>0)
						sValue=sValue.Remove(sValue.LastIndexOf(','));
					else
						sValue="";
				}
			}
			sActionTypeIDs=sValue;
			Response.Redirect("ActionEvaluate.aspx?sParameterValue="+sParameterValue+"&sActionTypeIDs="+sActionTypeIDs);
		}
	}
}
