/*
 * Shows the houses named in the query string in a paged grid, displays the selected house's
 * details, and lets the user apply one price adjustment to all of them or open the selected
 * house's change record. Page_Load rewrites the ID list into the hidden txtsHouse box and calls
 * GetHouse on every request, postbacks included. GetHouse checks that list, queries the houses,
 * clamps the grid's page and selection, binds, and fills the detail labels through HouseList and
 * SetLabel. The confirm handler reads txtsHouse, calls the price-adjustment rule, and on success
 * binds again through GetHouse.
 */
using System;
using System.Data;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// FrameViewHouse 的摘要说明。
	/// </summary>
	public class FrameViewHouse : PageBase
	{
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.CheckBox chknAdjustFlag;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.CheckBox chkss1;
		protected System.Web.UI.WebControls.CheckBox chkss2;
		protected System.Web.UI.WebControls.CheckBox chkss3;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgdRoom;
		protected System.Web.UI.WebControls.TextBox txtsHouse;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblsHouseName;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblBuildArea;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblsSaleStatusName;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblTotalPrices;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblsHouseTypeName;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.ImageButton ibtReccord;
		protected System.Web.UI.WebControls.RegularExpressionValidator vnumDiscount;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a usable HouseID the box holds "0", which GetHouse turns into "in (0)" and
			// ibtConfirm_Click takes as no houses to adjust.
			if (Request.Params["HouseID"] != null && Request.Params["HouseID"].Trim() != "")
			{
				string myHouseID = Request.Params["HouseID"].ToString();
				//去掉最后一个“;”
				if (myHouseID.Substring(myHouseID.Length-1,1) == ";") myHouseID = myHouseID.Substring(0, myHouseID.Length-1);
				// "12;15;" loses its last semicolon above and becomes "12,15" here, the comma form
				// that GetHouse places inside its in (...) condition.
				myHouseID = myHouseID.Replace(";", ",");
				txtsHouse.Text = myHouseID;
			}
			else txtsHouse.Text = "0";
			//数据绑定
			GetHouse();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdRoom.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRoom_PageIndexChanged);
			this.dgdRoom.SelectedIndexChanged += new System.EventHandler(this.dgdRoom_SelectedIndexChanged);
			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.ibtReccord.Click += new System.Web.UI.ImageClickEventHandler(this.ibtReccord_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//房间ID列表只允许由逗号分隔的整数组成
		private static bool IsIdList(string ids)
		{
			// Null or empty means there is nothing to query; each comma-separated piece must parse
			// as an int after trimming, so "3, 7" passes but "3,,7" or "3;7" fails.
			if (ids == null || ids == "") return false;
			foreach (string id in ids.Split(','))
			{
				int n;
				if (!int.TryParse(id.Trim(), out n)) return false;
			}
			return true;
		}

		private void GetHouse()
		{
			string myHouseIDs = txtsHouse.Text;
			// A list that fails the check falls back to "0", so the text spliced into the
			// condition is either a list that passed IsIdList or the literal 0.
			if (!IsIdList(myHouseIDs)) myHouseIDs = "0";
			string rFields = "*";
			string rFiledName = "nHouseID";
			// For example, txtsHouse "12,15" gives the field nHouseID with the condition " in
			// (12,15)".
			string rCondition = " in (" + myHouseIDs + ")";
		
			//调用应用程序业务接口
			HousesDB rHouse = new HousesDB();
			HousesDetail[] rHousesDetail = rHouse.GetHousesInfo(rFields, rFiledName, rCondition);

			//数组型转换为DataTable
			DataTable rDataTable = ArraryToDataTable.rConvertArraryToDataTable(rHousesDetail, typeof(HousesDetail));

			//计算DataGrid当前页
			int myRecordCount = rDataTable.Rows.Count;
			int myPageSize = dgdRoom.PageSize;
			int myPageCount;
			// Ceiling division: 23 rows at page size 10 give 23 % 10 = 3, so 23/10 + 1 = 3 pages,
			// while 20 rows give exactly 2.
			if (myRecordCount % myPageSize == 0) myPageCount = myRecordCount/myPageSize;
			else myPageCount = myRecordCount/myPageSize +1;

			// Resets a page index left past the end, e.g. page index 3 after the list shrank to 2
			// pages, so binding is not given a page that the data cannot fill.
			if (myPageCount <= dgdRoom.CurrentPageIndex || dgdRoom.CurrentPageIndex < 0) dgdRoom.CurrentPageIndex = 0;
			// Rows on the current page are the total minus those on earlier pages: 23 rows on page
			// index 2 leave 23 - 20 = 3, so a SelectedIndex of 5 drops back to 0.
			if (dgdRoom.SelectedIndex < 0 || dgdRoom.SelectedIndex >= myRecordCount - dgdRoom.CurrentPageIndex * dgdRoom.PageSize ) dgdRoom.SelectedIndex = 0;

			//数据绑定
			dgdRoom.DataSource = rDataTable;
			dgdRoom.DataBind();
		
			//数据绑定
			if (rHousesDetail != null && rHousesDetail.Length >0) HouseList(int.Parse( dgdRoom.SelectedItem.Cells[0].Text ));
		}

		private void HouseList(int nHouseID)
		{
			//调用应用程序界面
			HousesDB rHousesDB = new HousesDB();
			HousesDetail rHousesDetail = rHousesDB.GetHousesInfo(nHouseID);

			//数据绑定
			if (rHousesDetail != null) SetLabel(rHousesDetail);
		}

		private void SetLabel( HousesDetail rHousesDetail )
		{
			//数据绑定
			lblsHouseName.Text = rHousesDetail.sHouseName;
			// "0.##" keeps up to two decimals and drops trailing zeros, so 89.50 shows as 89.5.
			lblBuildArea.Text = rHousesDetail.dlBuildArea.ToString("0.##")+"平方米";
			lblsSaleStatusName.Text = rHousesDetail.sSaleStatusDesc;
			lblsHouseTypeName.Text = rHousesDetail.sHouseTypeName;
			lblTotalPrices.Text = rHousesDetail.dlTotalPrices.ToString("0.##") + "元";
		}

		private void dgdRoom_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//数据重载
			dgdRoom.CurrentPageIndex = e.NewPageIndex;
			// Page_Load has already bound the grid with the old page index before this handler
			// runs, so binding again is what shows the new page.
			GetHouse();
		}

		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Page.IsValid)
			{
					string HouseIDs = txtsHouse.Text;
					// "0" is the fallback Page_Load writes when no HouseID arrived, so nothing is
					// adjusted.
					if (HouseIDs == "0") return;

					decimal myPrice = 0;
					CheckData myCheckData = new CheckData();
					// Text that CheckData does not accept as a decimal leaves the price at 0.
					if (myCheckData.IfStrToDecimal(txtPrice.Text)) myPrice = decimal.Parse(txtPrice.Text);

					int myAdjustPriceType = 1;
					// The checked flag selects type 2 and unchecked stays 1; the value goes
					// unchanged to nAdjustProductPrice.
					if (chknAdjustFlag.Checked) myAdjustPriceType = 2;

					string myAdjustCauses = "";
					// Codes are joined with commas in checkbox order, with no leading comma, e.g.
					// chkss1 and chkss3 give "1,6".
					if (chkss1.Checked) if (myAdjustCauses=="") myAdjustCauses += "1"; else myAdjustCauses += ",1";
					if (chkss2.Checked) if (myAdjustCauses=="") myAdjustCauses += "5"; else myAdjustCauses += ",5";
					if (chkss3.Checked) if (myAdjustCauses=="") myAdjustCauses += "6"; else myAdjustCauses += ",6";

					TraceDebug.nWriteLog( 0, "营销:价格调整:界面层", "ibtConfirm_Click", HouseIDs);
					TraceDebug.nWriteLog( 0, "营销:价格调整:界面层", "ibtConfirm_Click", myPrice.ToString());
					TraceDebug.nWriteLog( 0, "营销:价格调整:界面层", "ibtConfirm_Click", myAdjustCauses);
					TraceDebug.nWriteLog( 0, "营销:价格调整:界面层", "ibtConfirm_Click", myAdjustPriceType.ToString());
					OperatorDetail operatorDetail = GetOperatorDetail();
					ProductFixPriceMng myProductFixPriceMng = new ProductFixPriceMng();
					// The whole comma-separated ID list goes in one call; 0 is taken as success
					// and any other value as an error number.
					int result = myProductFixPriceMng.nAdjustProductPrice(HouseIDs, myPrice, myAdjustCauses, myAdjustPriceType, 1, operatorDetail);
					TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ibtConfirm_Click", "Return: " + result.ToString());
					if (result == 0)
					{
						GetHouse();
					}
					else
					{
						// A nonzero result becomes a browser alert whose text comes from
						// CheckData.nErrorNoToErrorString, and the grid is not bound again.
						string str = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString(result)+"');</script>";
						Page.Response.Write(str);
					}
			}
		}


		private void dgdRoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckData rCheckData = new CheckData();
			// Only a selected row whose first cell parses as an int updates the detail labels.
			if (dgdRoom.SelectedItem != null && rCheckData.IfStrToInt(dgdRoom.SelectedItem.Cells[0].Text))
				//数据绑定
				HouseList(int.Parse(dgdRoom.SelectedItem.Cells[0].Text));
		}

		private void ibtReccord_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData rCheckData = new CheckData();
			if (dgdRoom.SelectedItem != null && rCheckData.IfStrToInt(dgdRoom.SelectedItem.Cells[0].Text))
			{
				string WebPath = "PriceChangeRecord.aspx";
				// The selected house's ID goes to PriceChangeRecord.aspx, which the written script
				// opens in a window named PrintView.
				WebPath =WebPath + "?nHouseID=" + dgdRoom.SelectedItem.Cells[0].Text;
				string str = "<script language='JavaScript'>";
				str += "\t\twindow.open ('" + WebPath + "', 'PrintView') ";
				str += "</script>";
				Page.Response.Write(str);
			}
		}
	}
}
