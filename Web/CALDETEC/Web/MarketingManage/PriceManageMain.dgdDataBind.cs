using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MarketingManage
{
	public partial class PriceManangeMain
	{
		//定价因素组对应的Session变量: 1楼层 2户型 3房间 4景观 5房间 6房间
		private static readonly string[] rSessionNames = new string[]
			{ "", "rFloorFactorDetail", "rHouseTypeFactorDetail", "rHouseFactorDetail3", "rGradenFactorDetail", "rHouseFactorDetail5", "rHouseFactorDetail" };

		/// <summary>
		/// The grids' columns are made in code (dgd1 has one per floor group): they stand again before
		/// the grids come back from view state, so that a row's edit and update buttons reach the page.
		/// </summary>
		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			for (Int32 i = 1; i <= 6; i++)
				dgdColumnsInit(i, rGetFloorGroupNames((FloorFactorDetail[])Session[rSessionNames[1]]));
		}

		/// <summary>
		/// Binds the grid dgd&lt;vnID&gt; of price-factor group vnID from its session list (the list the
		/// grid's updates write back and the trial calculation saves); the first time the list is read
		/// for the building from the database and kept in the session. dgd1 shows a floor per row and a
		/// floor group per column, dgd4 a garden element per row with both garden factor types.
		/// </summary>
		private void dgdDataBind(int vnID)
		{
			Int32 vnProjectID = Int32.Parse(txtnProjectID.Text);
			Int32 vnBuildingID = Int32.Parse(txtBuildingID.Text);
			ProductFixPriceDB vrProductFixPriceDB = new ProductFixPriceDB();
			DataTable dt;
			Int32 vnSetMode = 0;
			List<string> rGroupNames = null;

			switch (vnID)
			{
				case 1:
					FloorFactorDetail[] rFloorFactorDetail = (FloorFactorDetail[])Session[rSessionNames[1]];
					if (rFloorFactorDetail == null)
						Session[rSessionNames[1]] = rFloorFactorDetail = vrProductFixPriceDB.rGetFloorFactor(vnProjectID, vnBuildingID) ?? new FloorFactorDetail[0];
					rGroupNames = rGetFloorGroupNames(rFloorFactorDetail);
					dt = dtFloorFactorTable(rFloorFactorDetail, rGroupNames);
					txtnMaxFloorGroupID.Text = (rGroupNames.Count + 1).ToString();
					if (rFloorFactorDetail.Length > 0) vnSetMode = rFloorFactorDetail[0].nSetMode;
					break;
				case 2:
					HouseTypeFactorDetail[] rHouseTypeFactorDetail = (HouseTypeFactorDetail[])Session[rSessionNames[2]];
					if (rHouseTypeFactorDetail == null)
						Session[rSessionNames[2]] = rHouseTypeFactorDetail = vrProductFixPriceDB.rGetHouseTypeFactor(vnProjectID, vnBuildingID) ?? new HouseTypeFactorDetail[0];
					dt = new DataTable();
					dt.Columns.Add("nHouseTypeID", typeof(int));
					dt.Columns.Add("sHouseTypeName", typeof(string));
					dt.Columns.Add("dlDiffPriceValue", typeof(string));
					foreach (HouseTypeFactorDetail one in rHouseTypeFactorDetail)
						dt.Rows.Add(one.nHouseTypeID, one.sHouseTypeName, sFactorValueText(one.dlDiffPriceValue));
					if (rHouseTypeFactorDetail.Length > 0) vnSetMode = rHouseTypeFactorDetail[0].nSetMode;
					break;
				case 4:
					GradenFactorDetail[] rGradenFactorDetail = (GradenFactorDetail[])Session[rSessionNames[4]];
					if (rGradenFactorDetail == null)
						Session[rSessionNames[4]] = rGradenFactorDetail = vrProductFixPriceDB.rGetGradenFactor(vnProjectID, vnBuildingID) ?? new GradenFactorDetail[0];
					dt = dtGradenFactorTable(rGradenFactorDetail);
					if (rGradenFactorDetail.Length > 0) vnSetMode = rGradenFactorDetail[0].nSetMode;
					break;
				case 3:
				case 5:
				case 6:
					HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session[rSessionNames[vnID]];
					if (rHouseFactorDetail == null)
						Session[rSessionNames[vnID]] = rHouseFactorDetail = vrProductFixPriceDB.rGetHouseFactor(vnProjectID, vnBuildingID, vnID) ?? new HouseFactorDetail[0];
					dt = new DataTable();
					dt.Columns.Add("sFactorName", typeof(string));
					dt.Columns.Add("sElementValueName", typeof(string));
					dt.Columns.Add("dlDiffPriceValue", typeof(string));
					foreach (HouseFactorDetail one in rHouseFactorDetail)
						dt.Rows.Add(one.sFactorName, one.sElementValueName, sFactorValueText(one.dlDiffPriceValue));
					if (rHouseFactorDetail.Length > 0) vnSetMode = rHouseFactorDetail[0].nSetMode;
					break;
				default:
					return;
			}

			//设定方式: 系数(%)=2, 差价(元)=1
			RadioButtonList vrblSetMode = new RadioButtonList[] { null, rblSetMode1, rblSetMode2, rblSetMode3, rblSetMode4, rblSetMode5, rblSetMode6 }[vnID];
			if (vrblSetMode.Items.Count == 0)
			{
				vrblSetMode.Items.Add(new ListItem("系数(%)", "2"));
				vrblSetMode.Items.Add(new ListItem("差价(元)", "1"));
			}
			ListItem vrSetMode = vrblSetMode.Items.FindByValue(vnSetMode.ToString());
			if (vrSetMode != null)
				vrblSetMode.SelectedIndex = vrblSetMode.Items.IndexOf(vrSetMode);
			else if (vrblSetMode.SelectedIndex < 0)
				vrblSetMode.SelectedIndex = 0;

			DataGrid vdgd = dgdColumnsInit(vnID, rGroupNames);
			string vHeadText = vrblSetMode.SelectedIndex == 1 ? "差价(元)" : "系数(%)";
			if (vnID == 4)
			{
				vdgd.Columns[1].HeaderText = vHeadText;
				vdgd.Columns[3].HeaderText = vHeadText;
			}
			else if (vnID != 1)
				vdgd.Columns[2].HeaderText = vHeadText;

			if (vdgd.EditItemIndex >= dt.Rows.Count)
				vdgd.EditItemIndex = -1;
			vdgd.DataSource = dt;
			vdgd.DataBind();
		}

		/// <summary>Makes the columns of grid dgd&lt;vnID&gt;: read-only names, the editable values (the cells the updates read) and the edit buttons.</summary>
		private DataGrid dgdColumnsInit(int vnID, List<string> rGroupNames)
		{
			DataGrid vdgd = new DataGrid[] { null, dgd1, dgd2, dgd3, dgd4, dgd5, dgd6 }[vnID];
			if (vdgd == null)
				return null;
			vdgd.AutoGenerateColumns = false;
			vdgd.Columns.Clear();
			switch (vnID)
			{
				case 1:
					vdgd.Columns.Add(rBoundColumn("楼层", "sFloorNo", true));
					if (rGroupNames != null)
						for (Int32 i = 0; i < rGroupNames.Count; i++)
							vdgd.Columns.Add(rBoundColumn(rGroupNames[i], "F" + (i + 1).ToString(), false));
					break;
				case 2:
					vdgd.Columns.Add(rBoundColumn("户型编号", "nHouseTypeID", true));
					vdgd.Columns.Add(rBoundColumn("户型", "sHouseTypeName", true));
					vdgd.Columns.Add(rBoundColumn("系数(%)", "dlDiffPriceValue", false));
					break;
				case 4:
					vdgd.Columns.Add(rBoundColumn("景观", "sElementValueName1", true));
					vdgd.Columns.Add(rBoundColumn("系数(%)", "dlDiffPriceValue1", false));
					vdgd.Columns.Add(rBoundColumn("景观", "sElementValueName2", true));
					vdgd.Columns.Add(rBoundColumn("系数(%)", "dlDiffPriceValue2", false));
					break;
				default:
					vdgd.Columns.Add(rBoundColumn("定价因素", "sFactorName", true));
					vdgd.Columns.Add(rBoundColumn("因素值", "sElementValueName", true));
					vdgd.Columns.Add(rBoundColumn("系数(%)", "dlDiffPriceValue", false));
					break;
			}
			EditCommandColumn vrEdit = new EditCommandColumn();
			vrEdit.EditText = "编辑";
			vrEdit.UpdateText = "更新";
			vrEdit.CancelText = "取消";
			vdgd.Columns.Add(vrEdit);
			return vdgd;
		}

		private static BoundColumn rBoundColumn(string sHeaderText, string sDataField, bool bReadOnly)
		{
			BoundColumn vrColumn = new BoundColumn();
			vrColumn.HeaderText = sHeaderText;
			vrColumn.DataField = sDataField;
			vrColumn.ReadOnly = bReadOnly;
			return vrColumn;
		}

		/// <summary>The floor groups in the order they first come.</summary>
		private static List<string> rGetFloorGroupNames(FloorFactorDetail[] rFloorFactorDetail)
		{
			List<string> rNames = new List<string>();
			if (rFloorFactorDetail != null)
				foreach (FloorFactorDetail one in rFloorFactorDetail)
					if (!rNames.Contains(one.sFloorGroupName ?? ""))
						rNames.Add(one.sFloorGroupName ?? "");
			return rNames;
		}

		/// <summary>
		/// Row i is floor i+1 (the update finds a floor by its row), from floor 1 to the highest floor;
		/// column F&lt;k&gt; holds the value of floor group k, empty where the group has no such floor.
		/// </summary>
		private static DataTable dtFloorFactorTable(FloorFactorDetail[] rFloorFactorDetail, List<string> rGroupNames)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("sFloorNo", typeof(string));
			for (Int32 i = 0; i < rGroupNames.Count; i++)
				dt.Columns.Add("F" + (i + 1).ToString(), typeof(string));

			Int32 vnMaxFloor = 0, vnFloor;
			foreach (FloorFactorDetail one in rFloorFactorDetail)
				if (Int32.TryParse(one.sFloorNo, out vnFloor) && vnFloor > vnMaxFloor)
					vnMaxFloor = vnFloor;
			for (Int32 i = 1; i <= vnMaxFloor; i++)
				dt.Rows.Add(i.ToString());
			foreach (FloorFactorDetail one in rFloorFactorDetail)
				if (Int32.TryParse(one.sFloorNo, out vnFloor) && vnFloor > 0)
					dt.Rows[vnFloor - 1]["F" + (rGroupNames.IndexOf(one.sFloorGroupName ?? "") + 1).ToString()] = sFactorValueText(one.dlDiffPriceValue);
			return dt;
		}

		/// <summary>
		/// Row i is the garden element of order i+1; columns 1 and 3 hold the values of factor types 1 and 2
		/// (the cells the update reads), columns 0 and 2 their element names.
		/// </summary>
		private static DataTable dtGradenFactorTable(GradenFactorDetail[] rGradenFactorDetail)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("sElementValueName1", typeof(string));
			dt.Columns.Add("dlDiffPriceValue1", typeof(string));
			dt.Columns.Add("sElementValueName2", typeof(string));
			dt.Columns.Add("dlDiffPriceValue2", typeof(string));

			Int32 vnMaxOrder = 0;
			foreach (GradenFactorDetail one in rGradenFactorDetail)
				if (one.nElementValueOrder > vnMaxOrder)
					vnMaxOrder = one.nElementValueOrder;
			for (Int32 i = 0; i < vnMaxOrder; i++)
				dt.Rows.Add(dt.NewRow());
			foreach (GradenFactorDetail one in rGradenFactorDetail)
			{
				if (one.nElementValueOrder < 1 || (one.nFactorTypeID != 1 && one.nFactorTypeID != 2))
					continue;
				DataRow dr = dt.Rows[one.nElementValueOrder - 1];
				dr["sElementValueName" + one.nFactorTypeID.ToString()] = one.sElementValueName;
				dr["dlDiffPriceValue" + one.nFactorTypeID.ToString()] = sFactorValueText(one.dlDiffPriceValue);
			}
			return dt;
		}

		/// <summary>A value the user left as "-" (kept as -1E-09 or -1E-05 by the update) shows as "-" again.</summary>
		private static string sFactorValueText(decimal vdlValue)
		{
			if (vdlValue == -1E-09M || vdlValue == -1E-05M)
				return "-";
			return vdlValue.ToString();
		}
	}
}
