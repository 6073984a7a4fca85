/*
 * Tests the project setting screens end to end through logged-in Browsers: code sets, projects,
 * regions, buildings, batch-made houses, parkings, periods and fitments. Most tests insert a row
 * and save it, then select it by its grid index and edit it, reading results from grid cells where
 * row 0 is the header and data starts at row 1. Several tests build on the seed's buildings and
 * houses through site helpers, and one first calls site.SaleSetUp so a house can be subscribed
 * before a batch delete is tried on it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class ProjectSettingTests
	{
		readonly CaldetecSite site;
		public ProjectSettingTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void Administrator_sets_up_a_project_a_building_its_houses_and_parkings()
		{
			Browser b = site.Login();
			// a house use added to its code set
			string use = "用途" + site.Run;
			b.Get("CALDETEC/Web/ParameterSetting/HouseResourceParameter.aspx");
			b.Post(new Dictionary<string, string> { { "ddlHouseResource", "HouseUseID" } }, null, "ddlHouseResource");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtsParameterValue", use }, { "txtsParameterCaption", use } }, "myUCButtonList$ibtSave");
			// the use's row gives its ID in column 0 and its set in column 3; code[0] is matched
			// at the end as the house page's option value.
			string[] code = b.Grid("dgdHouseResource").First(r => r.Contains(use));
			Assert.Equal("HouseUseID", code[3]);

			string project = site.Project(b, "项目" + site.Run);
			Assert.NotNull(project);
			// a creation date left empty keeps the project's own: a new project is added, a changed one saved
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			// an insert saved with the create date empty must still add the project to dgdProject.
			b.Post(new Dictionary<string, string> { { "myUCProjectDetail$txtsProjectName", "无日期项目" + site.Run }, { "myUCProjectDetail$txtdtCreateDate", "" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdProject"), r => r.Length > 1 && r[1] == "无日期项目" + site.Run);
			// the project's row is selected through its index in dgdProject as ctlNN$ctl00, e.g.
			// index 2 gives dgdProject$ctl02$ctl00, then updated with the create date again empty.
			b.Post(new Dictionary<string, string>(), null, "dgdProject$ctl" + b.Grid("dgdProject").FindIndex(r => r.Length > 1 && r[0] == project).ToString("00") + "$ctl00");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "myUCProjectDetail$txtdtCreateDate", "" }, { "myUCProjectDetail$txtsDescription", "说明" + site.Run } }, "myUCButtonList$ibtSave");
			// the description field reading back the new text shows the update was saved despite
			// the empty date.
			Assert.Equal("说明" + site.Run, b.Field("myUCProjectDetail$txtsDescription"));

			// the seed's project gets a region and a building, whose houses are made in one go
			string building = "栋" + site.Run;
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/RegionManage.aspx");
			// a grid of fewer than two rows holds only the header, so the region 东区 is added only
			// when there is no region yet.
			if (b.Grid("dgdRegion").Count < 2)
			{
				b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
				b.Post(new Dictionary<string, string> { { "MyUCRegionDetail$txtsRegionName", "东区" }, { "MyUCRegionDetail$txtsRegionCode", "E" },
					{ "MyUCRegionDetail$txtdtStartTime", "2024-01-01" }, { "MyUCRegionDetail$txtdtFinishTime", "2025-01-01" } }, "MyUCButtonList$ibtSave");
				Assert.Contains(b.Grid("dgdRegion"), r => r.Contains("东区"));
			}
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BuildingManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "MyUCBuildingDetail$txtsBuildingName", building }, { "MyUCBuildingDetail$txtsBuildingCode", "B" + site.Run },
				{ "MyUCBuildingDetail$txtnFloorNumber", "2" }, { "MyUCBuildingDetail$txtdtStartTime", "2024-01-01" }, { "MyUCBuildingDetail$txtdtFinishTime", "2025-01-01" },
				{ "MyUCBuildingDetail$txtdtLiveInTime", "2025-06-01" }, { "MyUCBuildingDetail$txtdtBeginSaleDate", "2024-03-01" } }, "MyUCButtonList$ibtSave");
			// column 0 of the building's row holds the ID that the house pages' ddlBuildings
			// takes.
			string buildingID = b.Grid("dgdBuilding").First(r => r.Contains(building))[0];

			b.Get("CALDETEC/Web/HouseAutoCreate.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", buildingID } }, null, "ddlBuildings");
			// one unit, floors 1 to 2 and houses 1 to 2 with "-" give 1 × 2 × 2 = 4 houses.
			b.Post(new Dictionary<string, string> { { "txtUnitNumBegin", "1" }, { "txtUnitNumEnd", "1" }, { "txtFloorNumBegin", "1" }, { "txtFloorNumEnd", "2" },
				{ "txtHouseNumBegin", "1" }, { "txtHouseNumEnd", "2" }, { "ddlIntervalChar", "-" } }, "btnSave");
			Assert.Contains("批量生成房间操作成功", b.Html);

			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", buildingID } }, null, "ddlBuildings");
			List<string[]> houses = b.Grid("dgdHouse").Skip(1).ToList();
			// each name is the unit, the separator, then the floor and a two-digit house number:
			// unit 1, floor 2, house 2 gives "1-202".
			Assert.Equal(new[] { "1-101", "1-102", "1-201", "1-202" }, houses.Select(r => r[1]));
			// every new house starts with status 可售 in column 5.
			Assert.All(houses, r => Assert.Equal("可售", r[5]));
			// the house page offers the new use under its own number
			Assert.Matches("<option[^>]*value=\"" + code[0] + "\">" + use + "</option>", b.Html);

		}

		[Fact]
		public void Administrator_numbers_the_parkings_of_the_project_and_gives_one_its_area()
		{
			Browser b = site.Login();
			string prefix = "P" + site.Run;
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx");
			// codes 1 to 2 after the prefix make two parkings, prefix plus "1" and prefix plus
			// "2".
			b.Post(new Dictionary<string, string> { { "txtsPrefix", prefix }, { "txtnStartCode", "1" }, { "txtnEndCode", "2" } }, "ibtSave");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingManage.aspx");
			b.Post(new Dictionary<string, string>(), "ibtGo");
			int row = b.Grid("dgdParking").FindIndex(r => r.Length > 2 && r[2] == prefix + "1");
			// row 0 is the header and -1 means not found, so only a positive index is a data row.
			Assert.True(row > 0);
			b.Post(new Dictionary<string, string>(), null, "dgdParking$ctl" + row.ToString("00") + "$ctl00");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "myUCParkingDetail$txtdlArea", "12.5" } }, "myUCButtonList$ibtSave");
			// the area posted as 12.5 is listed as "12.5000" in column 4.
			Assert.Contains(b.Grid("dgdParking"), r => r.Length > 4 && r[2] == prefix + "1" && r[4] == "12.5000");
		}

		[Fact]
		public void Administrator_gives_chosen_houses_one_area_and_deletes_them_in_one_go()
		{
			string building;
			// site.Building returns the new houses' IDs and hands the building's ID back through
			// the out parameter.
			List<string> ids = site.Building("批" + site.Run, 1, 2, out building);
			Browser b = site.Login();
			// the batch pages' house picker hands the chosen houses on as nHouseID=id;id;
			string chosen = string.Join(";", ids) + ";";
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID=1&nProductType=1&nHouseID=" + chosen);
			// the field chosen by value "3" is the one the check below reads in column 4.
			b.Post(new Dictionary<string, string> { { "ddlInputName", "3" } }, null, "ddlInputName");
			b.Post(new Dictionary<string, string> { { "txtInputValue", "88.5" } }, "btnChecked");
			Assert.Contains("批量数据录入成功", b.Html);
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", building } }, null, "ddlBuildings");
			// both chosen houses must show the value with four decimals.
			Assert.Equal(new[] { "88.5000", "88.5000" }, b.Grid("dgdHouse").Skip(1).Select(r => r[4]));

			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BatchDataDeleteMain.aspx?nProjectID=1&nProductType=1&nHouseID=" + chosen);
			// the delete page lists the chosen IDs in column 0 in the order they were passed.
			Assert.Equal(ids, b.Grid("dgdData").Skip(1).Select(r => r[0]));
			b.Post(new Dictionary<string, string>(), "btnChecked");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", building } }, null, "ddlBuildings");
			// after the delete only the header row may remain.
			Assert.Empty(b.Grid("dgdHouse").Skip(1));
		}

		[Fact]
		public void A_batch_delete_keeps_a_house_a_contract_holds()
		{
			site.SaleSetUp();
			// the seed house at index 5 is subscribed to a new buyer before the batch delete is
			// tried on it alone.
			string house = site.Houses()[5];
			Browser b = site.Login();
			string buyer = "留房买家" + site.Run;
			site.AddCustomer(b, buyer, "131" + site.Run);
			site.Subscribe(b, house, buyer);
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BatchDataDeleteMain.aspx?nProjectID=1&nProductType=1&nHouseID=" + house + ";");
			b.Post(new Dictionary<string, string>(), "btnChecked");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", site.BuildingID } }, null, "ddlBuildings");
			// the house must still be listed, now with status 认购 in column 5.
			Assert.Contains(b.Grid("dgdHouse"), r => r[0] == house && r[5] == "认购");
		}

		[Fact]
		public void A_period_just_added_can_be_renamed_at_once()
		{
			Browser b = site.Login();
			string period = "期" + site.Run;
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/PeriNoManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "UCPeriNoDetail$txtsPeriodName", period }, { "UCPeriNoDetail$txtsPeriodCode", "Q" + site.Run } }, "MyUCButtonList$ibtSave");
			// the update is pressed straight after the save, without selecting the row in the
			// grid, and must answer 200 and rename the new period.
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "UCPeriNoDetail$txtsPeriodName", period + "改" } }, "MyUCButtonList$ibtSave");
			Assert.Equal(200, b.Status);
			Assert.Contains(b.Grid("dgdPeriodNo"), r => r.Length > 1 && r[1] == period + "改");
		}

		[Fact]
		public void A_fitment_added_on_the_fitment_screen_is_stored()
		{
			Browser b = site.Login();
			string fitment = "装修" + site.Run;
			b.Get("CALDETEC/Web/ProjectSetting/FitmentTemplateManage/FitmentManage.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtsFitmentName", fitment }, { "txtdlArea", "90" }, { "txtdlTotalPrices", "30000" } }, "myUCButtonList$ibtSave");
			// the page is loaded afresh so the grid shows what was stored rather than what the
			// form kept.
			b.Get("CALDETEC/Web/ProjectSetting/FitmentTemplateManage/FitmentManage.aspx");
			Assert.Equal(200, b.Status);
			Assert.Contains(b.Grid("dgdFitmentManage"), r => r.Length > 1 && r[1] == fitment);
		}

		[Fact]
		public void Editing_a_building_keeps_its_period()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/PeriNoManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "UCPeriNoDetail$txtsPeriodName", "楼期" + site.Run }, { "UCPeriNoDetail$txtsPeriodCode", "L" + site.Run } }, "MyUCButtonList$ibtSave");
			// the period's ID from column 0 is the value the building's period dropdown takes.
			string period = b.Grid("dgdPeriodNo").Find(r => r.Length > 1 && r[1] == "楼期" + site.Run)[0];
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BuildingManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "MyUCBuildingDetail$txtsBuildingName", "期楼" + site.Run }, { "MyUCBuildingDetail$txtsBuildingCode", "Q" + site.Run },
				{ "MyUCBuildingDetail$ddlnPeriodID", period }, { "MyUCBuildingDetail$txtdtStartTime", "2024-01-01" }, { "MyUCBuildingDetail$txtdtFinishTime", "2025-01-01" },
				{ "MyUCBuildingDetail$txtdtLiveInTime", "2025-06-01" }, { "MyUCBuildingDetail$txtdtBeginSaleDate", "2024-03-01" } }, "MyUCButtonList$ibtSave");
			// the update posts only the new name, so the period dropdown must keep the value
			// chosen on insert.
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "MyUCBuildingDetail$txtsBuildingName", "期楼改" + site.Run } }, "MyUCButtonList$ibtSave");
			Assert.Equal(period, b.Field("MyUCBuildingDetail$ddlnPeriodID"));
		}
	}
}
