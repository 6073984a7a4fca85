/*
 * Shows a customer-attribute breakdown for one project that the user can drill into level by
 * level. Two query-string lists carry the drill path: sParameterValue holds the attribute values
 * chosen so far, and sActionTypeIDs holds the matching value ids, one entry per level. Page_Load
 * validates both, offers only the attributes not yet used, and on first load calls SetData.
 * SetData builds one count table per checked attribute, whose rows link back to this page with
 * both lists extended, while lbtreturn_Click strips the last entry from each list. A phase colour
 * legend and three toggled panels are also set up on each load.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;

namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// CustomerEvaluate 的摘要说明。
	/// </summary>
	public class CustomerEvaluate : PageBase
	{
		protected System.Web.UI.WebControls.Image Image8;
		protected System.Web.UI.WebControls.Panel Panel11;
		protected System.Web.UI.WebControls.Panel PanPage1;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Panel PanPage11;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.CheckBoxList ChlPara; //参量
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.DataGrid DtgPhase;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.Image Image5;
		private RunTimeParameterDB ParameterDB;
		/// <summary>
		/// Re-queried on every request in Page_Load; IsParameterList and SetData read it, so both
		/// depend on Page_Load having run first.
		/// </summary>
		private RunTimeParameterDetail[] ParameterDetail;
		private int nProjectID;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		protected System.Web.UI.WebControls.LinkButton lbtreturn;
		/// <summary>
		/// Comma-separated value ids, one per drill level, kept in step with sParameterValue.
		/// </summary>
		private string sActionTypeIDs;//活动类型组合值

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.ChlPara.SelectedIndexChanged += new System.EventHandler(this.ChlPara_SelectedIndexChanged);
			this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
			this.lbtreturn.Click += new System.EventHandler(this.lbtreturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Comma-separated attribute values already drilled into; empty at the top level.
		/// </summary>
		private string sParameterValue;//客户属性组合串
		private void Page_Load(object sender, System.EventArgs e)
		{
			sParameterValue="";//客户属性组合串
			sActionTypeIDs="";
			if(Request.Params["sActionTypeIDs"] != null)
				sActionTypeIDs = Request.Params["sActionTypeIDs"].ToString();
			if(Request.Params["sParameterValue"] != null )
				sParameterValue = Request.Params["sParameterValue"].ToString();

			// The return link appears whenever a drill path was passed in.
			if(sParameterValue!="")
				lbtreturn.Visible = true;

			//从页面中读取项目ID
			if(Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else if(Session["nProjectID"] != null)
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			else
				nProjectID=8;
			// Attribute definitions are looked up by the name 'customercommon' alone, unlike the
			// user control, which also filters them by project.
			ParameterDB = new RunTimeParameterDB();
			ParameterDetail = ParameterDB.GetRunTimeParameterInfo(new string[]{ "*"},new string[]{ "sParameterName"},new string[]{ "='customercommon'"});
			// If any entry fails its check, the whole list is dropped and the page falls back to
			// the top level; sParameterValue may hold only loaded attribute values, and
			// sActionTypeIDs only integers.
			if(sParameterValue!="" && !IsParameterList(sParameterValue))
				sParameterValue="";
			if(sActionTypeIDs!="" && !IsIdList(sActionTypeIDs))
				sActionTypeIDs="";

			//绑定客户属性到列表上
			if(ParameterDetail!=null && ParameterDetail.Length>0	&&!IsPostBack && ChlPara.Items.Count<=0)
			{
				// Only attributes not yet on the path are offered; wrapping both sides in commas
				// matches whole entries, so path "a,b" becomes ",a,b,", which skips ",b," but
				// still offers ",ab,".
				for(int i=0;i<ParameterDetail.Length;i++)
					if((","+sParameterValue+",").IndexOf(","+ParameterDetail[i].sParameterValue+",")<0)
						ChlPara.Items.Add(new ListItem(ParameterDetail[i].sParameterCaption,ParameterDetail[i].sParameterValue));
				// The first remaining attribute is checked by default, so the first load shows one
				// table.
				ChlPara.SelectedIndex=0;
				if(!IsPostBack)
					SetData();
			}

			//查询出该项目对应的阶段
			CustomerOpportunityPhaseDB CustomerDB=new CustomerOpportunityPhaseDB();
			// Legend rows pair each phase name with a palette colour; they are rebuilt and rebound
			// on every request, postbacks included.
			CustomerDistributing[] Distributings=CustomerDB.rStatCustomerDistributing(nProjectID,2);
			Color[] Colors={Color.FromArgb(255,0,255),Color.FromArgb(204,51,255),Color.FromArgb(153,102,255),Color.FromArgb(102,153,255),Color.FromArgb(51,204,255),Color.FromArgb(0,255,255),Color.FromArgb(0,255,51),Color.FromArgb(51,204,51),Color.FromArgb(102,204,51),Color.FromArgb(204,102,51),Color.FromArgb(204,51,51),Color.FromArgb(255,0,51)};
			DataTable dtt=new DataTable();
			dtt.Columns.Add(new DataColumn("Color",typeof(Color)));
			dtt.Columns.Add(new DataColumn("sPhaseName",typeof(string)));
			//生成序列图的数据
			if(Distributings!=null)
				for(int i=0;i<Distributings.Length;i++)
				{
					DataRow row =	dtt.NewRow();
					// Colours start at index 1 and repeat from there once the 12-entry palette runs out.
					row[0]=Colors[(i%(Colors.Length-1))+1];
					row[1]=Distributings[i].sOpportunityPhaseName.ToString();
					dtt.Rows.Add(row);
				}
			DataView Dataview=new DataView(dtt);
			DtgPhase.DataSource=Dataview;
			DtgPhase.DataBind();


			//初始化默认显示状态
			if(IsPostBack==false)
			{
				// Initial state on first load: only the first panel is shown.
				PanPage1.Height=400;
				PanPage1.Visible=true;
				PanPage11.Visible=false;
				PanPage2.Visible=false;
			}

		}

		/// <summary>
		/// Toggles the first panel: showing it hides the other two, and hiding it shows PanPage11
		/// instead; tan-08 marks the open tab's button and tan-07 a closed one.
		/// </summary>
		private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(PanPage1.Visible==false)
			{
				PanPage1.Height=400;
				btnPage1.ImageUrl="../Images/tan-08.gif";
				btnPage2.ImageUrl="../Images/tan-07.gif";
				PanPage1.Visible=true;
				PanPage11.Visible=false;
				PanPage2.Visible=false;
			}
			else if(PanPage1.Visible==true)
			{
				btnPage1.ImageUrl="../Images/tan-07.gif";
				PanPage1.Visible=false;
				PanPage11.Visible=true;
			}
		}

		/// <summary>
		/// Showing the second panel also shows PanPage11 and hides the first panel; hiding it
		/// leaves PanPage11 as it was.
		/// </summary>
		private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(PanPage2.Visible==false)
			{
				PanPage2.Height=400;
				btnPage1.ImageUrl="../Images/tan-07.gif";
				btnPage2.ImageUrl="../Images/tan-08.gif";
				PanPage2.Visible=true;
				PanPage11.Visible=true;
				PanPage1.Visible=false;
			}
			else if(PanPage2.Visible==true)
			{
				btnPage2.ImageUrl="../Images/tan-07.gif";
				PanPage2.Visible=false;
			}
		}



		/// <summary>
		/// Builds an outer table whose rows each hold one inner DataView plus the attribute caption
		/// with a trailing colon; each inner table lists value caption, customer count and an
		/// optional drill link for one checked attribute.
		/// </summary>
		private void SetData()
		{
			DataTable SumTable=new DataTable();
			SumTable.Columns.Add(new DataColumn("Data",typeof(DataView)));
			SumTable.Columns.Add(new DataColumn("DataName",typeof(string)));
			CustomersDB CustomersDB = new CustomersDB();
			if(ParameterDetail!=null && ChlPara.Items.Count>0)
			{
				for(int i=0;i<ChlPara.Items.Count;i++)
					if(ChlPara.Items[i].Selected)
					{
						//查询属性表
						CustomrerNumberDistributingDetail[] Attributes;
						// The query gets the path so far with this attribute's value appended,
						// together with the id list.
						if(sParameterValue!="")
							Attributes=CustomersDB.rStatAllCustomerByAttribute(nProjectID,sParameterValue+","+ChlPara.Items[i].Value,sActionTypeIDs);
						else
							Attributes=CustomersDB.rStatAllCustomerByAttribute(nProjectID,ChlPara.Items[i].Value,sActionTypeIDs);
						DataTable dtt=new DataTable();
						dtt.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
						dtt.Columns.Add(new DataColumn("人数",typeof(int)));
						dtt.Columns.Add(new DataColumn("sURL",typeof(string)));
						//生成序列图的数据
						if(Attributes!=null)
							for(int j=0;j<Attributes.Length;j++)
							{
								DataRow row =	dtt.NewRow();
								row[0]=Attributes[j].sParamValue;
								row[1]=Attributes[j].nCustomerNumber;

								// Drill links are left empty when only one attribute is offered;
								// otherwise, for example, path "x", item "y", ids "3" and row id 7
								// give
								// CustomerEvaluate.aspx?sParameterValue=x,y&sActionTypeIDs=3,7.
								if(ChlPara.Items.Count>1)
								{
									if(sParameterValue!="")
										row[2]="CustomerEvaluate.aspx?sParameterValue="+sParameterValue+","+ChlPara.Items[i].Value+"&sActionTypeIDs=";
									else
										row[2]="CustomerEvaluate.aspx?sParameterValue="+ChlPara.Items[i].Value+"&sActionTypeIDs=";

									if(sActionTypeIDs!="")
										row[2]=row[2]+sActionTypeIDs+","+Attributes[j].nParamValueID.ToString();
									else
										row[2]=row[2]+Attributes[j].nParamValueID.ToString();
								}

								dtt.Rows.Add(row);
							}
						DataView Dataview=new DataView(dtt);

						DataRow sumrow =	SumTable.NewRow();
						sumrow[0]=Dataview;
						sumrow[1]=ChlPara.Items[i].Text+":";

						SumTable.Rows.Add(sumrow);
					}
			}
			DataView SumView=new DataView(SumTable);
			DataList1.DataSource=SumView;
			DataList1.DataBind();
		}


		/// <summary>
		/// Rebuilds the tables when the checked attributes change; Page_Load has already restored
		/// and validated the path by then.
		/// </summary>
		private void ChlPara_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetData();
		}

		/// <summary>
		/// Accepts the list only if every comma-separated part equals some loaded sParameterValue;
		/// with no definitions loaded it rejects everything.
		/// </summary>
		private bool IsParameterList(string sList)
		{
			if(ParameterDetail==null)
				return false;
			foreach(string sPart in sList.Split(','))
			{
				bool bFound=false;
				for(int k=0;k<ParameterDetail.Length;k++)
					if(ParameterDetail[k].sParameterValue==sPart)
						bFound=true;
				if(!bFound)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Each part must be an optional leading minus followed by one or more ASCII digits, so
		/// "3,-4" passes while "", "-" and "1,,2" fail.
		/// </summary>
		private static bool IsIdList(string sList)
		{
			foreach(string sPart in sList.Split(','))
			{
				int nStart=(sPart.Length>1 && sPart[0]=='-') ? 1 : 0;
				if(sPart.Length<=nStart)
					return false;
				for(int k=nStart;k<sPart.Length;k++)
					if(sPart[k]<'0' || sPart[k]>'9')
						return false;
			}
			return true;
		}

		/// <summary>
		/// Goes up one level by cutting the last comma entry from both lists, e.g. "a,b,c" to
		/// "a,b", while a single entry becomes empty. The redirect carries no nProjectID, so the
		/// next load takes it from the session or falls back to 8.
		/// </summary>
		private void lbtreturn_Click(object sender, System.EventArgs e)
		{
			//返回上级客户属性
			int nIndex=-1;
			string sTemp;
			sTemp=sParameterValue;
			if(sTemp!="")
			{
				if(sTemp.IndexOf(",")>0)//如果不为上级
				{
					nIndex=sTemp.LastIndexOf(",");//起始字符为","的位置
					sTemp=sTemp.Remove(nIndex,sTemp.Length-nIndex);
				}
				else
					sTemp="";
			}
			sParameterValue=sTemp;
			//返回上级活动类型
			sTemp=sActionTypeIDs;
			if(sTemp!="")
			{
				if(sTemp.IndexOf(",")>0)//如果不为上级
				{
					nIndex=sTemp.LastIndexOf(",");//起始字符为","的位置
					sTemp=sTemp.Remove(nIndex,sTemp.Length-nIndex);
				}
				else
					sTemp="";
			}
			sActionTypeIDs=sTemp;
			Response.Redirect("CustomerEvaluate.aspx?sParameterValue="+sParameterValue+"&sActionTypeIDs="+sActionTypeIDs);
		}
	}
}
