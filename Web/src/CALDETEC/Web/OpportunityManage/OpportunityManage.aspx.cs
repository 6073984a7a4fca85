/*
 * Lists the current project's action groups for the signed-in user and role in DataGrid1.
 * Selecting a group fills its detail boxes, its trend counts, the grid of its customers and the
 * grid of its linked action templates. Selecting a customer, or one of ten image buttons, writes
 * an iframe into lblListFrame2 that loads a customer page for that customer. Page_Load reloads
 * GroupDetail and rebinds DataGrid1 on every request before any event handler runs, so the
 * handlers can index GroupDetail and customer by grid selection. Four toggle buttons open one
 * panel at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// OpportunityManage 的摘要说明。
	/// </summary>
	public class OpportunityManage : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Index 1 asks rGetActionGroupByRole for mode 1; any other index, including no selection,
		/// asks for mode 2.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RblSearch;
		protected CALDETEC.DataAccess.ActionGroupsDB GroupsDB;
		/// <summary>
		/// Reloaded on every request. SetDataSource adds grid rows in array order, so
		/// DataGrid1.SelectedIndex is also an index into this array.
		/// </summary>
		private CALDETEC.Common.Data.ActionGroupsDetail[] GroupDetail;
		private CALDETEC.DataAccess.CustomerOpportunityPhaseDB ActionProcesses;
		private CALDETEC.Common.Data.CustomerDistributing[] ProcessesDetail;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Panel PanPage11;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Panel Panel6;
		protected System.Web.UI.WebControls.Panel Panel7;
		protected System.Web.UI.WebControls.Panel PanPage1;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.Panel PanPage21;
		protected System.Web.UI.WebControls.ImageButton btnPage3;
		protected System.Web.UI.WebControls.Panel PanPage31;
		protected System.Web.UI.WebControls.ImageButton btnPage4;
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Panel PanPage3;
		protected System.Web.UI.WebControls.Panel PanPage4;
		protected System.Web.UI.WebControls.DataGrid dtgAction;

		/// <summary>
		/// Copy of DataGrid1.SelectedIndex. DataGrid1_SelectedIndexChanged sets it first and then
		/// uses it to index GroupDetail when filling the detail text boxes.
		/// </summary>
		private int CurSel;

		protected System.Web.UI.WebControls.Label LabDownNum;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label LabNoChange;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label LabUpnum;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtsGroupSumUP;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtsCustDescription;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtsGroupDescription;
		protected System.Web.UI.WebControls.Label lblsGroupDescription;
		protected System.Web.UI.WebControls.TextBox txtdtPlanFinishDate;
		protected System.Web.UI.WebControls.Label lbldtPlanFinishDate;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtdtPlanBeginDate;
		protected System.Web.UI.WebControls.Label lbldtPlanBeginDate;
		protected System.Web.UI.WebControls.DropDownList ddlMarketing;
		protected System.Web.UI.WebControls.Label lblMarketAct;
		protected System.Web.UI.WebControls.TextBox txtsGroupName;
		protected System.Web.UI.WebControls.Label lblsGroupName;
		protected System.Web.UI.WebControls.ImageButton ibtElse;
		protected System.Web.UI.WebControls.Label lblListFrame2;
		protected System.Web.UI.WebControls.DataGrid dgdGroupCust;
		/// <summary>
		/// Customers of the selected group, as returned by GetCustomer. dgdGroupCust is bound from
		/// this same array, so its SelectedIndex indexes it. It is empty at the start of each
		/// request until Page_Load or the selection handler fills it.
		/// </summary>
		protected CALDETEC.Common.Data.CustomersDetail[] customer;//获取客户数组

        /// <summary>
        /// Cast to CustomerEvaluateCtrl wherever it is used; it is given the nGroupID of the
        /// selected group.
        /// </summary>
        protected System.Web.UI.UserControl UserCtrl; //客户评估控件
		protected int nCompanyID;
		protected int nProjectID;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire2;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo2;
		/// <summary>
		/// 页面加载
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Request.Params covers both the query string and form fields, so an explicit ID wins
			// over the session value. If neither source holds a number, int.Parse throws; a
			// missing session entry throws when ToString is called on it.
			if(Request.Params["nProjectID"]!=null)
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			if(Request.Params["nCompanyID"]!=null)
				 nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			dgdGroupCust.Visible=true;
			dtgAction.Visible=true;

			// This must run in Load, before the postback event handlers, because those handlers
			// index GroupDetail and would find it null otherwise.
			GroupsDB = new CALDETEC.DataAccess.ActionGroupsDB();
			if(RblSearch.SelectedIndex==1)
				GroupDetail= GroupsDB.rGetActionGroupByRole(nProjectID,int.Parse(Session["nUserID"].ToString()),int.Parse(Session["nRoleID"].ToString()),1);
			else
				GroupDetail= GroupsDB.rGetActionGroupByRole(nProjectID,int.Parse(Session["nUserID"].ToString()),int.Parse(Session["nRoleID"].ToString()),2);//获取所有的活动组
			
			ActionProcesses= new CALDETEC.DataAccess.CustomerOpportunityPhaseDB();
			ProcessesDetail =ActionProcesses.rStatCustomerDistributing(nProjectID,2);//获取当前项目
			// Rebinds DataGrid1 from the fresh GroupDetail on every request.
			SetDataSource();//设置表格数据源

            // Fields are not kept between requests, so the customer array is rebuilt here for the
            // iframe buttons and dgdGroupCust handler that run after Load. The length check skips
            // this when the list has shrunk below the remembered selection.
            if(DataGrid1.SelectedIndex>=0 && GroupDetail != null && GroupDetail.Length>DataGrid1.SelectedIndex)
				customer= GetCustomer();//获取客户数组
			// && binds tighter than ||, so this reads (first load and rows exist) or (selection
			// past the last row and rows exist). For example, selection 5 with 3 rows resets to
			// row 0.
			if(!IsPostBack && DataGrid1.Items.Count>0 ||
				DataGrid1.SelectedIndex>=DataGrid1.Items.Count && DataGrid1.Items.Count>0)
			{//若第一次调入页面或者cursel经过操作无效则将选中项设为0，并填充客户表格，且查询活动组趋势，并将数据填入标签中
                CurSel = DataGrid1.SelectedIndex = 0;
				CustomerOpportunityPhaseDB phaseDB= new CALDETEC.DataAccess.CustomerOpportunityPhaseDB();
				// Trend counts for row 0: customers whose phase descended, ascended or stayed the
				// same.
				CustomerOpportunityChange customerChange =phaseDB.rStatCustomerChange( GroupDetail[DataGrid1.SelectedIndex].nGroupID);
				LabDownNum.Text=customerChange.nDescendCustomer.ToString();
				LabUpnum.Text=customerChange.nAscendCustomer.ToString();
				LabNoChange.Text=customerChange.nFixednessCustomer.ToString();
				
				// Called directly so that row 0's details, customers and templates appear as if
				// the user had clicked it.
				DataGrid1_SelectedIndexChanged(sender,e);	
			}
			else if(DataGrid1.Items.Count==0)
                CurSel = DataGrid1.SelectedIndex = -1;

			// Set on every request, so the evaluation control knows the group even when no
			// selection event fires.
			if(DataGrid1.SelectedIndex>=0)
                ((CustomerEvaluateCtrl)UserCtrl).nGroupID = GroupDetail[DataGrid1.SelectedIndex].nGroupID;
		}
		protected override void OnInit(EventArgs e)
		{
			// Event handlers are wired before base.OnInit, and CALDETEC_PageInit from PageBase
			// runs after both.
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		#region Web Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
			this.dgdGroupCust.SelectedIndexChanged += new EventHandler(dgdGroupCust_SelectedIndexChanged);
			this.ibtCustomerData2.Click += new ImageClickEventHandler(this.ibtCustomerData2_Click);
			this.ibtCustomerConnection2.Click += new ImageClickEventHandler(this.ibtCustomerConnection2_Click);
			this.ibtCustomerEvent2.Click += new ImageClickEventHandler(this.ibtCustomerEvent2_Click);
			this.ibtCustomerAction2.Click += new ImageClickEventHandler(this.ibtCustomerAction2_Click);
			this.ibtCustomerFamily2.Click += new ImageClickEventHandler(this.ibtCustomerFamily2_Click);
			this.ibtCustomerProfession2.Click += new ImageClickEventHandler(this.ibtCustomerProfession2_Click);
			this.ibtCustomerCognition2.Click += new ImageClickEventHandler(this.ibtCustomerCognition2_Click);
			this.ibtCustomerPurchase2.Click += new ImageClickEventHandler(this.ibtCustomerPurchase2_Click);
			this.ibtCustomerQuestionnaire2.Click += new ImageClickEventHandler(this.ibtCustomerQuestionnaire2_Click);
			this.ibtCustomerOpportunityInfo2.Click += new ImageClickEventHandler(this.ibtCustomerOpportunityInfo2_Click);
			this.btnPage3.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage3_Click);
			this.btnPage4.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage4_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		///设置表格数据源
		/// </summary>

		private void SetDataSource()
		{

			// Only this table is bound to DataGrid1. Its three columns hold the group name, a
			// shortened description and the finish deadline.
			DataTable table = new DataTable();

			DataTable dataTable = new DataTable(); 

			dataTable.Columns.Add(new DataColumn("Color", typeof(Color)));
			dataTable.Columns.Add(new DataColumn("sPhaseName", typeof(string)));

			table.Columns.Add(new DataColumn("机会组", typeof(string)));
			table.Columns.Add(new DataColumn("描述", typeof(string)));
			table.Columns.Add(new DataColumn("完成期限", typeof(string)));

			DataRow datarow;//表格的行
			int i,j;
			string sFinishdate;
			if(GroupDetail != null)
			{
				for(i=0;i<GroupDetail.Length;i++)
				{
					datarow=table.NewRow();//给表格中添加行
					datarow[0] = GroupDetail[i].sGroupName.ToString();
					// Descriptions over 14 characters keep their first 14 characters plus "...". A
					// 20-character description becomes 17 characters, while one of exactly 14 is
					// shown whole.
					if(GroupDetail[i].sGroupDescription.Length>14)
						datarow[1] = GroupDetail[i].sGroupDescription.Remove(14,GroupDetail[i].sGroupDescription.Length-14) + "...";
					else
						datarow[1] = GroupDetail[i].sGroupDescription;
					// The date's ToString text holds the date and the time separated by a space.
					// The loop cuts at the first space, leaving only the date part; text with no
					// space is kept whole.
					sFinishdate=GroupDetail[i].dtPlanFinishDate.ToString();
					if(sFinishdate!=null)
						for(j=0;j<sFinishdate.Length;j++)
							if(sFinishdate.ToCharArray()[j]==' ')
							{
								sFinishdate=sFinishdate.Remove(j,sFinishdate.Length-j);
								break;
							}
					datarow[2]=sFinishdate;
				
					table.Rows.Add(datarow);//将行添加到表格中
				}
			}
			DataView myDataView = new DataView(table); //数据源属性需要使用dataview

			DataGrid1.DataSource= myDataView;
			// One row per GroupDetail entry, in the same order, which keeps grid index and array
			// index equal.
			DataGrid1.DataBind();//绑定表格
		}

		//获取客户
		private CALDETEC.Common.Data.CustomersDetail[] GetCustomer()
		{
			// Filters are passed as parallel arrays: column names in one, and in the other
			// condition text made of an operator and a value. This first query returns all columns
			// of the action-process rows whose nGroupID equals the selected group. It requires
			// DataGrid1.SelectedIndex to be a valid GroupDetail index.
			string[] dgitem={"*"};
			string[] dgw={"nGroupID"};
			string[] dgv={"="+ GroupDetail[DataGrid1.SelectedIndex].nGroupID};
			CALDETEC.Common.Data.ActionProcessesDetail[] action=new CALDETEC.DataAccess.ActionProcessesDB().GetActionProcessesInfo(dgitem,dgw,dgv);
			//搜索活动组内客户的客户ID
			string customer="";//拆线语句
			if(action!=null)
			{
				for(int i=0;i<action.Length;i++)
					customer=customer+action[i].nCustomerID.ToString()+",";
			}
			if(customer.Length>0)
			{
				customer=customer.Substring(0,customer.Length-1);
				customer=" and CustomerID in ( "+customer+")";
			}
			else 
				customer=" and CustomerID = -1 ";

			// The second query selects these columns for the current project and for the user and
			// role in session. The customer clause is appended to the nCustomerID condition,
			// giving for example " >0  and CustomerID in ( 7,9)".
			dgitem=new string[]{"nO2CID","nCustomerID","sName","sTelephone","dtContactDate","sOpportunityPhaseName"};
			dgw=new string[]{"nProjectID","nOperatorID","nRoleID","nCustomerID"};
			dgv=new string[]{"="+nProjectID.ToString(),
							 " = "+ Session["nUserID"].ToString(),
							 " = "+Session["nRoleID"].ToString(),
						    " >0 "+customer};
			// May return null; callers check for null before indexing.
			return new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(dgitem,dgw,dgv);//获取该活动组内客户信息
		}
		//改变统计趋势
		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// CurSel is set first because the detail lines below index GroupDetail through it.
			// SelectedIndex must be a valid index here; -1 would throw.
			CurSel = DataGrid1.SelectedIndex;
            ((CustomerEvaluateCtrl)UserCtrl).nGroupID = GroupDetail[DataGrid1.SelectedIndex].nGroupID;
            ((CustomerEvaluateCtrl)UserCtrl).SetData();

			CustomerOpportunityPhaseDB phaseDB= new CALDETEC.DataAccess.CustomerOpportunityPhaseDB();
			CustomerOpportunityChange customerChange =phaseDB.rStatCustomerChange( GroupDetail[DataGrid1.SelectedIndex].nGroupID);
			LabDownNum.Text= customerChange.nDescendCustomer.ToString();
			LabUpnum.Text =customerChange.nAscendCustomer.ToString();
			LabNoChange.Text=customerChange.nFixednessCustomer.ToString();

			// The text boxes show the full description, while the grid shows the shortened one.
			// Both plan dates use the short date format.
			this.txtsGroupName.Text=GroupDetail[this.CurSel].sGroupName.ToString();//活动组说明
			//活动组描述
			this.txtsGroupDescription.Text=GroupDetail[this.CurSel].sGroupDescription.ToString();//活动组描述
			this.txtsCustDescription.Text=GroupDetail[this.CurSel].sCustomerDescription;//客户描述
			//预计开始日期
			this.txtdtPlanBeginDate.Text=GroupDetail[this.CurSel].dtPlanBeginDate.ToShortDateString();
			//完成期限
			this.txtdtPlanFinishDate.Text=GroupDetail[this.CurSel].dtPlanFinishDate.ToShortDateString();
			//机会预测值
			this.txtsGroupSumUP.Text=GroupDetail[this.CurSel].sOpportunitySumUp.ToString();
			//对话框内显示的客户信息
			customer = GetCustomer();//获取活动组内客户信息

			DataTable  table =ArraryToDataTable.rConvertArraryToDataTable(customer,typeof(CALDETEC.Common.Data.CustomersDetail));
			this.dgdGroupCust.DataSource=table;
			this.dgdGroupCust.DataBind();
			// With customers, the first one is selected and its data page is loaded into the
			// iframe. Without any, the label is cleared so the previous customer's frame
			// disappears.
			if(customer!=null)
			{
				dgdGroupCust.SelectedIndex=0;
				dgdGroupCust_SelectedIndexChanged(sender,e);

			}
			else
				lblListFrame2.Text="";

			// Fetches the template links of the group, then looks each template up by ID, one call
			// per link. With no links actiondetail stays null and is converted as such.
			ActionGroup2TemplateDetail[] templet = new CALDETEC.DataAccess.ActionGroup2TemplateDB().GetActionGroup2TemplateInfo("*","nGroupID","="+GroupDetail[CurSel].nGroupID);
			ActionTemplatesDetail[] actiondetail=null;
			if(templet!=null)
			{
				actiondetail = new ActionTemplatesDetail[templet.Length];
				CALDETEC.DataAccess.ActionTemplatesDB ActionDB=new ActionTemplatesDB();
				for(int i=0;i<templet.Length;i++)
					actiondetail[i] = ActionDB.GetActionTemplatesInfo(templet[i].nActionTemplateID);
			}
			table = ArraryToDataTable.rConvertArraryToDataTable(actiondetail,typeof(CALDETEC.Common.Data.ActionTemplatesDetail));
			this.dtgAction.DataSource = table;
			this.dtgAction.DataBind();
		}
		//控制第一个框的显示
		private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Panels work as an accordion. Clicking an open panel closes it and shows its
			// companion panel. Opening one closes the other three and gives their buttons tan-07,
			// while the open panel's button gets tan-08.
			if(PanPage1.Visible)
			{
				PanPage1.Visible = false;
				PanPage11.Visible = true;
				btnPage1.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				PanPage1.Visible = true;
				PanPage11.Visible = false;
				btnPage1.ImageUrl="../Images/tan-08.gif";
				PanPage2.Visible=false;
				PanPage21.Visible=true;
				btnPage2.ImageUrl="../Images/tan-07.gif";
				PanPage3.Visible=false;
				PanPage31.Visible=true;
				btnPage3.ImageUrl="../Images/tan-07.gif";
				PanPage4.Visible=false;
				btnPage4.ImageUrl="../Images/tan-07.gif";
			}

		}
		//控制第二个框的显示
		private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same accordion rule for the second panel: an open panel closes, otherwise it opens
			// and the others close.
			if(PanPage2.Visible)
			{
				PanPage2.Visible = false;
				PanPage21.Visible = true;
				btnPage2.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				PanPage1.Visible = false;
				PanPage11.Visible = true;
				btnPage1.ImageUrl="../Images/tan-07.gif";
				PanPage2.Visible=true;
				PanPage21.Visible=false;
				btnPage2.ImageUrl="../Images/tan-08.gif";
				PanPage3.Visible=false;
				PanPage31.Visible=true;
				btnPage3.ImageUrl="../Images/tan-07.gif";
				PanPage4.Visible=false;
				btnPage4.ImageUrl="../Images/tan-07.gif";
			}
		}
		//控制第三个框的显示
		private void btnPage3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same accordion rule for the third panel.
			if(PanPage3.Visible)
			{
				PanPage3.Visible = false;
				PanPage31.Visible = true;
				btnPage3.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				PanPage1.Visible = false;
				PanPage11.Visible = true;
				btnPage1.ImageUrl="../Images/tan-07.gif";
				PanPage2.Visible=false;
				PanPage21.Visible=true;
				btnPage2.ImageUrl="../Images/tan-07.gif";
				PanPage3.Visible=true;
				PanPage31.Visible=false;
				btnPage3.ImageUrl="../Images/tan-08.gif";
				PanPage4.Visible=false;
				btnPage4.ImageUrl="../Images/tan-07.gif";
			}
		}
		//控制第四个框的显示
		private void btnPage4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same accordion rule for the fourth panel, which has no companion panel to show when
			// closed.
			if(PanPage4.Visible)
			{
				PanPage4.Visible = false;
				btnPage4.ImageUrl="../Images/tan-07.gif";
			}
			else
			{
				PanPage1.Visible = false;
				PanPage11.Visible = true;
				btnPage1.ImageUrl="../Images/tan-07.gif";
				PanPage2.Visible=false;
				PanPage21.Visible=true;
				btnPage2.ImageUrl="../Images/tan-07.gif";
				PanPage3.Visible=false;
				PanPage31.Visible=true;
				btnPage3.ImageUrl="../Images/tan-07.gif";
				PanPage4.Visible=true;
				btnPage4.ImageUrl="../Images/tan-08.gif";
			}
		}
		//对话框按键贴图初始化
		private void ImageUrlinitial()
		{
			// Resets all ten buttons to their plain images, so that after a click only the chosen
			// button shows its B image.
			this.ibtCustomerData2.ImageUrl="../Images/cus-an01.gif";
			this.ibtCustomerEvent2.ImageUrl="../Images/cus-an02.gif";
			this.ibtCustomerAction2.ImageUrl="../Images/cus-an03.gif";
			this.ibtCustomerConnection2.ImageUrl="../Images/cus-an04.gif";
			this.ibtCustomerFamily2.ImageUrl="../Images/cus-an05.gif";
			this.ibtCustomerProfession2.ImageUrl="../Images/cus-an06.gif";
			this.ibtCustomerCognition2.ImageUrl="../Images/cus-an07.gif";
			this.ibtCustomerPurchase2.ImageUrl="../Images/cus-an08.gif";
			this.ibtCustomerQuestionnaire2.ImageUrl="../Images/cus-an09.gif";
			this.ibtCustomerOpportunityInfo2.ImageUrl="../Images/cus-an10.gif";
		}

		#region 对话框选择客户表格改变事件
		/// <summary>
		/// The guard requires a customer array covering the selected row. The query string carries
		/// company, project and customer IDs; company 3, project 5 and customer 42 give
		/// "?nCompanyID=3&amp;nProjectID=5&amp;nCustomerID=42&amp;nbtlVisible=1". The iframe markup
		/// is written into the label's Text and rendered as raw HTML. A new selection always opens
		/// the customer data page with sReturnStatus=0.
		/// </summary>
		private void dgdGroupCust_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerData.aspx"+str+"&sReturnStatus=0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				// Marks the data button as the active one.
				ibtCustomerData2.ImageUrl="../Images/cus-an01B.gif";
			}
		}
		#endregion
		#region 客户数据
		private void ibtCustomerData2_Click(object sender, ImageClickEventArgs e)
		{
			// Same as the selection handler: loads the customer data page for the selected
			// customer with sReturnStatus=0.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerData.aspx"+str+"&sReturnStatus=0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerData2.ImageUrl="../Images/cus-an01B.gif";
			}
		}
		#endregion
		#region 联系
		private void ibtCustomerConnection2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the connection page with sReturnStatus=3 and marks button 04 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerConnection.aspx"+str+"&sReturnStatus=3' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerConnection2.ImageUrl="../Images/cus-an04B.gif";
			}
		}
		#endregion
		#region 事件
		private void ibtCustomerEvent2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the event page with sReturnStatus=1 and marks button 02 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerEvent.aspx"+str+"&sReturnStatus=1' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerEvent2.ImageUrl="../Images/cus-an02B.gif";
			}
		}
		#endregion
		#region 活动
		private void ibtCustomerAction2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the action page with sReturnStatus=2 and marks button 03 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerAction.aspx"+str+"&sReturnStatus=2' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerAction2.ImageUrl="../Images/cus-an03B.gif";
			}
		}
		#endregion
		#region 亲戚朋友
		private void ibtCustomerFamily2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the family page with sReturnStatus=4 and marks button 05 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerFamily.aspx"+str+"&sReturnStatus=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerFamily2.ImageUrl="../Images/cus-an05B.gif";
			}
		}
		#endregion
		#region 职业
		private void ibtCustomerProfession2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the profession page, passing 5 under the parameter name nReturnStatus, and
			// marks button 06 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerProfession.aspx"+str+"&nReturnStatus=5' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerProfession2.ImageUrl="../Images/cus-an06B.gif";
			}

		}
		#endregion
		#region 认同
		private void ibtCustomerCognition2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the cognition page, passing 6 as nReturnStatus, and marks button 07 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerCognition.aspx"+str+"&nReturnStatus=6' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerCognition2.ImageUrl="../Images/cus-an07B.gif";
			}
		}
		#endregion
		#region 购买
		private void ibtCustomerPurchase2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the purchase page, passing 7 as nReturnStatus, and marks button 08 as active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerPurchase.aspx"+str+"&nReturnStatus=7' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerPurchase2.ImageUrl="../Images/cus-an08B.gif";
			}
		}
		#endregion
		#region 问卷
		private void ibtCustomerQuestionnaire2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the questionnaire page, passing 8 as nReturnStatus, and marks button 09 as
			// active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerQuestionnaire.aspx"+str+"&nReturnStatus=8' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerQuestionnaire2.ImageUrl="../Images/cus-an09B.gif";
			}
		}
		#endregion
		#region 机会信息
		private void ibtCustomerOpportunityInfo2_Click(object sender, ImageClickEventArgs e)
		{
			// Loads the opportunity info page, passing 9 as nReturnStatus, and marks button 10 as
			// active.
			if(customer!=null && customer.Length>dgdGroupCust.SelectedIndex)
			{
				this.ImageUrlinitial();
				string str="?nCompanyID="+nCompanyID.ToString()
					+"&nProjectID="+nProjectID.ToString()
					+"&nCustomerID="+customer[dgdGroupCust.SelectedIndex].nCustomerID.ToString()+"&nbtlVisible=1";
				lblListFrame2.Text="<IFRAME language='C#' id='ListFrame' "+
					"style='BACKGROUND-COLOR: transparent' "+
					"name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerOpportunityInfo.aspx"+str+"&nReturnStatus=9' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				ibtCustomerOpportunityInfo2.ImageUrl="../Images/cus-an10B.gif";
			}

		}
		#endregion
    }
}
