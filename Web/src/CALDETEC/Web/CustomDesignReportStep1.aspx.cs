/*
 * First step of a custom report design, where the user picks one data view of a project and then
 * which of its fields go into the report. On first load it clears the report master and detail
 * tables kept in Session and fills the view drop-down; choosing a view loads that view's fields
 * into the source list box, adding one RPTDetail row per field. Buttons move fields between the
 * source and target lists and reorder the target list, and setButtonStatus keeps the move buttons
 * in step with how many items each list holds. On Next, every field still in the source list is
 * removed from RPTDetail, and if any rows remain the page redirects to step 2. Page_Load runs
 * before the event handlers on every request and re-reads the Session tables and project id they
 * rely on.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Data.SqlClient;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;

	/// <summary>
	/// CustomDesignReportStep1 用途：自定义报表管理模块，报表数据视图选择。
	/// </summary>
	public class CustomDesignReportStep1 : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ListBox ltSource;
		protected System.Web.UI.WebControls.ListBox ltTarget;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList ddlDataView;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton btOut;
		protected System.Web.UI.WebControls.ImageButton btAllout;
		protected System.Web.UI.WebControls.ImageButton btIn;
		protected System.Web.UI.WebControls.ImageButton btInAll;
		protected System.Web.UI.WebControls.ImageButton btNext;
		protected System.Web.UI.WebControls.ImageButton btUpItem;
		protected System.Web.UI.WebControls.ImageButton btDownItem;

        public DataTable RPTMaster;
        public	DataTable RPTDetail;
		public DataRow NewRow;
		/// <summary>
		/// The initial value is replaced in Page_Load on every request, because the parse there
		/// always runs.
		/// </summary>
		int nProjectID = 8;		//默认项目为清淤工程

		private void Page_Load(object sender, System.EventArgs e)
		{
            RPTMaster =(DataTable)Session ["RPTMaster"];
            RPTDetail =(DataTable)Session ["RPTDetail"];
			// A missing ProjectID makes ToString throw, and a non-numeric one makes int.Parse
			// throw, so there is no fallback to the initial value.
			nProjectID = int.Parse(Request.Params["ProjectID"].ToString());

			// 在此处放置用户代码以初始化页面
			if(!IsPostBack) 
			{
				// If the Session entries are absent, the casts above yield null and these calls
				// throw, so the tables must be put in Session before this page is reached.
				RPTMaster.Rows.Clear();
				RPTDetail.Rows.Clear();

				//得到项目下的所有数据视图
				GetDataView(nProjectID);
			}
		}

		/// <summary>
		/// The button clicks are routed in InitializeComponent to btOut → ImageButton2_Click,
		/// btAllout → ImageButton3_Click, btIn → ImageButton5_Click, btInAll → ImageButton6_Click,
		/// btUpItem → ImageButton3_Click_1, btDownItem → ImageButton4_Click and btNext →
		/// ImageButton2_Click_1.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

            //页面初始化
            CALDETEC_PageInit(this);  
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlDataView.SelectedIndexChanged += new System.EventHandler(this.ddlDataView_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ltSource.SelectedIndexChanged += new System.EventHandler(this.ltSource_SelectedIndexChanged);
			this.btOut.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.btAllout.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.btIn.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);
			this.btInAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.btUpItem.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click_1);
			this.btDownItem.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.btNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click_1);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		//设置按钮状态
		private void setButtonStatus()
		{
			// The move buttons are enabled only when the list they take items from is non-empty.
			btOut.Enabled = ltSource.Items.Count>0;
			btAllout.Enabled = ltSource.Items.Count>0;
			btIn.Enabled = ltTarget.Items.Count>0;
			btInAll.Enabled = ltTarget.Items.Count>0;
		}

		//反选
		private void btIn_Click(object sender, System.EventArgs e)
		{
			ListItem li=null;
            if (ltTarget.SelectedItem == null)  return;

			li = ltTarget.SelectedItem;

			ltTarget.Items.Remove(li);
			ltSource.Items.Add(li);
			ltSource.SelectedIndex = ltSource.Items.Count - 1;
			setButtonStatus();
		}

		//上一个按钮 未用
		private void btAllout_Click(object sender, System.EventArgs e)	
		{
		}
		//全部反选
		private void btInAll_Click(object sender, System.EventArgs e)
		{
			ListItem li=null;
			for(int i=ltTarget.Items.Count-1;i>=0;i--)
			{
				li = ltTarget.Items[i];
				ltTarget.Items.Remove(li);
				ltSource.Items.Insert(0,li);
			}
			setButtonStatus();
		}
		//选中
		private void btOut_Click(object sender, System.EventArgs e)
		{
			ListItem li=null;
            if (ltSource.SelectedItem == null)	return;		//如果没有选择，则不进行操作

			int Index = ltSource.SelectedIndex;
			// Example: with index 3 selected, the selection lands on index 2 after removal. Index
			// 0 stays 0, which then selects the item that was second.
			if(Index>0) Index--;		//删除一个Item之后，将Index下标值减1

			li = ltSource.SelectedItem;
			ltSource.Items.Remove(li);
			ltTarget.Items.Add(li);
			setButtonStatus();

			//设置下拉框的初始值选择项
			ltSource.SelectedIndex = Index;
		}
		//目标列表下行按钮
		private void btDownItem_Click(object sender, System.EventArgs e)
		{
			
		}
		//目标列表上行按钮
		private void btUpItem_Click(object sender, System.EventArgs e)
		{
			
		}

		//得到项目数据词典的视图
		private void GetDataView(int ProjectID)
		{
			//数据字典对象数据表名
			DataDictionaryMasterDB dao = new DataDictionaryMasterDB();
			DataDictionaryMasterDetail[] objDataDictionaryMasterDetail = dao.GetDataDictionaryMasterInfo("*","nProjectID","=" + ProjectID.ToString());
			ddlDataView.Items.Clear();
			// The placeholder sits at index 0 with value -1; ddlDataView_SelectedIndexChanged
			// treats index 0 as no view chosen.
			ddlDataView.Items.Add(new ListItem("-选择视图-","-1"));
			if(objDataDictionaryMasterDetail==null||objDataDictionaryMasterDetail.Length==0)		
			{return;}
			else
			{
				// Each entry shows the Chinese object name, and its value is nObjectID, which is
				// later parsed back into an int.
				for (int i=0;i<=(objDataDictionaryMasterDetail.Length-1);i++)
					ddlDataView.Items.Add(new ListItem(objDataDictionaryMasterDetail[i].sObjectNameCHN,objDataDictionaryMasterDetail[i].nObjectID.ToString()));
			}
		}
		//得到数据视图下的所有字段
		private void GetDataField(int ObjectID)
		{
			ltSource.Items.Clear();
			ltTarget.Items.Clear();
			// RPTDetail is rebuilt from scratch so it holds exactly the fields of the newly chosen
			// view.
			RPTDetail.Rows.Clear();

			//数据字典细节
			DataDictionaryDetailDB dao= new DataDictionaryDetailDB();
			DataDictionaryDetailDetail[] objDetail = dao.GetDataDictionaryDetailInfo("*","nObjectID","=" + ObjectID.ToString());
			if(objDetail==null||objDetail.Length==0) {return;}
			else
			{
				for (int i=0;i<=(objDetail.Length-1);i++)
				{
					//列表框值为字段英文名称，显示为中文
					ltSource.Items.Add(new ListItem(objDetail[i].sFieldNameCHN,objDetail[i].sFieldName));

					//初始化RPTDetail表
                    NewRow=RPTDetail.NewRow();
					// RPTDetail starts with every field of the view; the fields the user picked
					// are found only at Next, by removing what is left in ltSource.
					NewRow["sFieldName"] = objDetail[i].sFieldName;
					NewRow["sFieldNameCHN"] = objDetail[i].sFieldNameCHN;
					NewRow["sFieldType"] = objDetail[i].sType;
                    RPTDetail.Rows.Add(NewRow);

				}
			}
		}
		//点击下一步进行选择
		private void btNext_Click(object sender, System.EventArgs e)
		{
			
		}

		//下拉框改变时判断选择的数据表发生变化 
		private void ddlDataView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlDataView.SelectedItem==null) {btNext.Enabled=false;}
			else
			{
				if(ddlDataView.SelectedIndex==0){btNext.Enabled=false;}
				else
				{
					// btOut and btAllout are enabled directly here, before GetDataField fills
					// ltSource.
					btNext.Enabled=true;btOut.Enabled = true;btAllout.Enabled = true;

					int nObjectID = int.Parse(ddlDataView.SelectedItem.Value);
					// Choosing a view reloads both lists, so any earlier field selection is
					// discarded.
					GetDataField(nObjectID);						//设置字段列表
				}
			}
		}

		private void ltSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		//打开自定义报表
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			string	globalScript="CustomDesignReportOpenModal.aspx?ProjectID="+nProjectID.ToString();
			Response.Redirect(globalScript);
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string	globalScript="CustomDesignReportOpenModal.aspx?ProjectID="+nProjectID.ToString();
			Response.Redirect(globalScript);	
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ListItem li=null;
			if(ltSource.SelectedItem==null) return;		//如果没有选择，则不进行操作

			int Index = ltSource.SelectedIndex;
			if(Index>0) Index--;		//删除一个Item之后，将Index下标值减1

			li = ltSource.SelectedItem;
			ltSource.Items.Remove(li);
			// The moved item is unselected so it does not arrive in ltTarget already selected.
			li.Selected = false;
			ltTarget.Items.Add(li);
			setButtonStatus();

			//设置下拉框的初始值选择项
			ltSource.SelectedIndex = Index;
		}

		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ListItem li=null;
			// Walking backwards and inserting each item at position 0 keeps the original order.
			// For example, A,B,C are inserted as C, then B, then A, giving A,B,C ahead of the
			// existing target items.
			for(int i=ltSource.Items.Count-1;i>=0;i--)
			{
				li = ltSource.Items[i];
				ltSource.Items.Remove(li);
				li.Selected = false;
				ltTarget.Items.Insert(0,li);
			}
			setButtonStatus();
		}

		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ListItem li=null;
			if(ltTarget.SelectedItem == null)  return;
			li = ltTarget.SelectedItem;
			// The selection moves up one before removal. With index 2 selected, index 1 becomes
			// selected and keeps that position after index 2 is removed; with index 0 selected,
			// the result is -1, meaning no selection.
			ltTarget.SelectedIndex = ltTarget.SelectedIndex - 1;
			ltTarget.Items.Remove(li);
			ltSource.Items.Add(li);
			setButtonStatus();
			ltSource.SelectedIndex = ltSource.Items.Count - 1;
		}

		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ListItem li=null;
			for(int i=ltTarget.Items.Count-1;i>=0;i--)
			{
				li = ltTarget.Items[i];
				ltTarget.Items.Remove(li);
				// As in ImageButton3_Click, walking backwards and inserting at 0 puts the whole
				// target list in front of the source items in its current order.
				li.Selected = false;
				ltSource.Items.Insert(0,li);
			}
			setButtonStatus();
		}

		private void ImageButton2_Click_1(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strObjectName = ddlDataView.SelectedItem.Text;
			string	ObjectID=ddlDataView.SelectedItem.Value;

			//把选中的字段项从RPTDetail中删除
			for(int j=0;j<ltSource.Items.Count;j++)
			{
				//在字段库 RPTDetail中取出数据
				for (int i=0;i<RPTDetail.Rows.Count;i++)
				{
					
					// The match is on the value, which holds the English field name, and break
					// removes only the first matching row for each source item.
					if (ltSource.Items[j].Value == RPTDetail.Rows[i]["sFieldName"].ToString())
					{		//如果与已经选择的字段库相同，则将此记录去掉
						RPTDetail.Rows.RemoveAt(i);
                        break;
					}
				}

			}

			// With nothing picked, the page stays where it is. Otherwise the rows left are the
			// picked fields, still in view order rather than in the order of ltTarget.
			if (RPTDetail.Rows.Count==0)
			{return;}
				
			//进入下一步
			{
				string globalScript;				
				// The object name is URL-encoded because it is display text. ObjectID comes from
				// nObjectID, so it is numeric.
				globalScript="CustomDesignReportStep2.aspx?ObjectName="+Server.UrlEncode(strObjectName)+"&ObjectID="+ObjectID;
				globalScript+="&ProjectID="+nProjectID.ToString().Trim();
				Response.Redirect(globalScript);
			}
		}

		private void ImageButton3_Click_1(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string text;
			string val;
			int i;
			if(ltTarget.SelectedItem==null) return;		//如果没有选择，则不进行操作

			// 获取选中的下标
			i = ltTarget.SelectedIndex;
			// The top item has nothing above it to swap with.
			if(i==0) return;									//如果在最上边，则按钮是无效的
			// 获取兄弟上边的一个值，然后交互
			text = ltTarget.SelectedItem.Text;
			val = ltTarget.SelectedItem.Value;

			ltTarget.SelectedItem.Text = ltTarget.Items[i-1].Text;
			ltTarget.SelectedItem.Value = ltTarget.Items[i-1].Value;
			ltTarget.Items[i-1].Text = text;
			ltTarget.Items[i-1].Value = val;

			ltTarget.SelectedIndex = i-1;
		}

		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string text;
			string val;
			int i;

			if(ltTarget.SelectedItem==null) return;

			i = ltTarget.SelectedIndex;
			// The last item has nothing below it to swap with.
			if(i==ltTarget.Items.Count-1) return;

			text = ltTarget.SelectedItem.Text;
			val = ltTarget.SelectedItem.Value;

			// This mirrors the up swap: [A,B,C] with A selected becomes [B,A,C], and index 1 ends
			// up selected.
			ltTarget.Items[i].Text = ltTarget.Items[i+1].Text;
			ltTarget.Items[i].Value = ltTarget.Items[i+1].Value;
			ltTarget.Items[i+1].Text = text;
			ltTarget.Items[i+1].Value = val;

			ltTarget.SelectedIndex = i+1;
		
		}


	}
}
