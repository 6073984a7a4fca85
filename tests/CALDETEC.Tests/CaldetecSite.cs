using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The site with its SQL Server stand-in, started once (host/start.sh) for the tests that use the CALDETEC
	/// screens as a user does; port CAL_TEST_PORT (default 8380).</summary>
	public sealed class CaldetecSite : IDisposable
	{
		const string Name = "test-cal";
		public static readonly string Root = FindRoot();
		public readonly int Port = int.Parse(Environment.GetEnvironmentVariable("CAL_TEST_PORT") ?? "8380");

		/// <summary>Something new in each run: the stand-in's state may hold what earlier runs made.</summary>
		public readonly string Run = DateTime.Now.ToString("HHmmss");

		public CaldetecSite()
		{
			// `dotnet test` has built the solution: NOBUILD skips the start's own build.
			Script("host/start.sh", "NOBUILD=1 NAME=" + Name + " PORT=" + Port);
		}

		public string Url(string path) => "http://127.0.0.1:" + Port + "/" + path.TrimStart('/');

		/// <summary>A browser logged in at the login page (the seed's administrator by default); it stands on the
		/// page the login leads to.</summary>
		public Browser Login(string user = "admin", string password = "admin")
		{
			Browser b = new Browser(Url(""));
			b.Get("CALDETEC/Web/PublicPage/LoginPage.aspx");
			b.Post(new Dictionary<string, string> { { "NAME", user }, { "PWD", password } }, "LoginButton");
			return b;
		}

		List<string> houses;

		/// <summary>The ids of the fourteen houses (2 floors x 7) of a building of the seed's project made for this run through
		/// the building and batch house screens; made at the first call.</summary>
		public List<string> Houses()
		{
			if (houses == null)
				houses = Building("楼" + Run, 2, 7, out BuildingID);
			return houses;
		}

		/// <summary>Makes a building of the seed's project (in its first region, made if there is none) with a unit of
		/// <paramref name="floors"/> floors of <paramref name="perFloor"/> houses on the building and batch house screens;
		/// returns the houses' ids.</summary>
		public List<string> Building(string building, int floors, int perFloor, out string buildingID)
		{
			Browser b = Login();
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/RegionManage.aspx");
			if (b.Grid("dgdRegion").Count < 2)
			{
				b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
				b.Post(new Dictionary<string, string> { { "MyUCRegionDetail$txtsRegionName", "东区" }, { "MyUCRegionDetail$txtsRegionCode", "E" },
					{ "MyUCRegionDetail$txtdtStartTime", "2024-01-01" }, { "MyUCRegionDetail$txtdtFinishTime", "2025-01-01" } }, "MyUCButtonList$ibtSave");
			}
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BuildingManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "MyUCBuildingDetail$txtsBuildingName", building }, { "MyUCBuildingDetail$txtsBuildingCode", "B" + Run },
				{ "MyUCBuildingDetail$txtnFloorNumber", floors.ToString() }, { "MyUCBuildingDetail$txtdtStartTime", "2024-01-01" }, { "MyUCBuildingDetail$txtdtFinishTime", "2025-01-01" },
				{ "MyUCBuildingDetail$txtdtLiveInTime", "2025-06-01" }, { "MyUCBuildingDetail$txtdtBeginSaleDate", "2024-03-01" } }, "MyUCButtonList$ibtSave");
			buildingID = b.Grid("dgdBuilding").Find(r => r.Length > 1 && r[1] == building)[0];
			b.Get("CALDETEC/Web/HouseAutoCreate.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", buildingID } }, null, "ddlBuildings");
			b.Post(new Dictionary<string, string> { { "txtUnitNumBegin", "1" }, { "txtUnitNumEnd", "1" }, { "txtFloorNumBegin", "1" }, { "txtFloorNumEnd", floors.ToString() },
				{ "txtHouseNumBegin", "1" }, { "txtHouseNumEnd", perFloor.ToString() }, { "ddlIntervalChar", "-" } }, "btnSave");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", buildingID } }, null, "ddlBuildings");
			return b.Grid("dgdHouse").Skip(1).Select(r => r[0]).ToList();
		}

		public string BuildingID;

		bool saleSetUp;

		/// <summary>What a sale needs before anyone sells, made once per run through the screens: the local currency and
		/// a bank (Financial settings), a payment template of the project whose steps are the subscription (operation 3,
		/// house status 3), the contract (5, status 4) and the price (66, fund type 110), prices on the houses, and a
		/// salesperson (a role of system role 1 and a user holding it).</summary>
		public void SaleSetUp()
		{
			if (saleSetUp)
				return;
			List<string> ids = Houses();
			Browser b = Login();
			b.Get("CALDETEC/Web/Financial/FinancialSetting/CurrencySetting.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtCurrencyCode", "RMB" }, { "txtCurrencyName", "人民币" }, { "rbtIsLocal", "1" } }, "myUCButtonList$ibtSave");
			b.Get("CALDETEC/Web/Financial/FinancialSetting/BanksSetting.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtBankName", "银行" + Run } }, "myUCButtonList$ibtSave");

			TemplateID = PaymentTemplate("一次性付款" + Run, "1");
			TemplateItem("认购", "3", "3", "0", "0");
			TemplateItem("签约", "5", "4", "0", "0");
			TemplateItem("房款", "66", "4", "110", "100");

			foreach (string id in ids)
				HousePrice(b, id);

			b.Get("CALDETEC/Web/SystemAdministrate/RoleManage.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlnSystemRole", "1" } }, null, "ddlnSystemRole");
			b.Post(new Dictionary<string, string> { { "txtsRoleName", "销售员" + Run } }, "myUCButtonList$ibtSave");
			SalesmanID = AddSalesman("s" + Run, "销售" + Run);
			saleSetUp = true;
		}

		public string TemplateID, SalesmanID;

		/// <summary>Adds a user on the user screen and gives him the run's salesperson role (or the named one) (Role2User); returns his id.</summary>
		public string AddSalesman(string code, string name, string role = null)
		{
			Browser b = Login();
			b.Get("CALDETEC/Web/SystemAdministrate/UserManage.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtsUserCode", code }, { "txtsName", name }, { "txtsPassword", "pw" } }, "myUCButtonList$ibtSave");
			string user = b.Grid("dgdUser").Find(r => r.Length > 2 && r[2] == code)[0];
			b.Get("CALDETEC/Web/SystemAdministrate/Role2User.aspx");
			int row = b.Grid("dgdRole").FindIndex(r => r.Length > 1 && r[1] == (role ?? "销售员" + Run));
			b.Post(new Dictionary<string, string>(), null, System.Text.RegularExpressions.Regex.Match(b.Html, "__doPostBack\\(&#39;(dgdRole\\$ctl" + row.ToString("00") + "\\$\\w+)&#39;").Groups[1].Value);
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "lstAllUser", user } }, "ibtInsert");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtSave");
			return user;
		}

		/// <summary>Makes a project of the seed's company on the project screen; returns its id.</summary>
		public string Project(Browser b, string name)
		{
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ProjectManage.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "myUCProjectDetail$txtsProjectName", name }, { "myUCProjectDetail$txtdtCreateDate", "2024-01-01" },
				{ "myUCProjectDetail$txtdtBeginSale", "2024-02-01" }, { "myUCProjectDetail$txtdtBeginUsingTime", "2024-01-01" }, { "myUCProjectDetail$txtdtEndUsingTime", "2094-01-01" } },
				"myUCButtonList$ibtSave");
			return b.Grid("dgdProject").Find(r => r.Length > 1 && r[1] == name)?[0];
		}

		/// <summary>Makes a payment template of the seed's project for a product (1 houses, 2 parkings) on the template screen;
		/// returns its id.</summary>
		public string PaymentTemplate(string name, string productType)
		{
			Browser b = Login();
			b.Get("CALDETEC/Web/ProjectSetting/PaymentTemplate/PaymentTemplate.aspx");
			if (productType != "1")
				b.Post(new Dictionary<string, string> { { "ddlProductType", productType } }, null, "ddlProductType");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "myUCTemplate$txtsTempleteName", name }, { "myUCTemplate$ddlTempleteType", "1" },
				{ "myUCTemplate$txtdtEstablishTime", "2024-01-01" } }, "myUCButtonList$ibtSave");
			return b.Grid("dgdPaymentTemplate").Find(r => r.Length > 2 && r[2] == name)[0];
		}

		/// <summary>Adds a step to a payment template on its step screen.</summary>
		public void TemplateItem(string name, string operation, string status, string fund, string ratio, string template = null)
		{
			Browser b = Login();
			b.Get("CALDETEC/Web/ProjectSetting/PaymentTemplate/PaymentListTemplate.aspx?nTemplateItemID=0&nTemplateID=" + (template ?? TemplateID));
			if (fund != "0")
				b.Post(new Dictionary<string, string> { { "ddlPaymentType", fund } }, null, "ddlPaymentType");
			b.Post(new Dictionary<string, string> { { "txtItemName", name }, { "ddlSystemOperateID", operation }, { "ddlHouseStatus", status }, { "ddlPaymentType", fund },
				{ "rblPaymentSetType", "1" }, { "txtdlPaymentRatio", ratio }, { "txtnMoneyPrecision", "2" } }, "myUCButtonList$ibtSave");
		}

		/// <summary>Gives a house of the run's building (or of the given one) 100 m2 at 8000 on the house screen.</summary>
		public void HousePrice(Browser b, string houseID, string building = null)
		{
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", building ?? BuildingID } }, null, "ddlBuildings");
			int row = b.Grid("dgdHouse").FindIndex(r => r.Length > 0 && r[0] == houseID);
			if (row > 1)
				b.Post(new Dictionary<string, string>(), null, "dgdHouse$ctl" + row.ToString("00") + "$ctl00");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "myUCHouseDetail$txtdlBuildArea", "100" }, { "myUCHouseDetail$txtdlUnitPrice", "8000" },
				{ "myUCHouseDetail$txtdlTotalPrices", "800000" } }, "myUCButtonList$ibtSave");
		}

		/// <summary>Subscribes a house for a customer on the subscription screen (BigSubscribe) as the sale flow opens it, on
		/// the given payment template (the sale set-up's by default; a mortgage template's loan takes the given percent of the
		/// price); returns the contract's id.</summary>
		public string Subscribe(Browser b, string house, string customer, string template = null, string mortgagePercent = null)
		{
			b.Get("CALDETEC/Web/Sales/FlowControl/BigSubscribe.aspx?nHouseID=" + house + "&nProductType=1");
			b.Post(new Dictionary<string, string> { { "ddlPaymentMethod", template ?? TemplateID } }, null, "ddlPaymentMethod");
			b.Post(new Dictionary<string, string>(), "ibtSelectCustomer");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", customer } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), null, System.Text.RegularExpressions.Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl\\d+").Value);
			b.Post(new Dictionary<string, string>(), "ImageButton1");
			b.Post(mortgagePercent == null ? new Dictionary<string, string>() : new Dictionary<string, string> { { "txtMortgagePercent", mortgagePercent } }, "ibtOK");
			string contract = b.Field("txtContractID");
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");
			return contract;
		}

		/// <summary>Registers a person customer of the seed's project on the new-customer screen; returns his id from the
		/// customer list (the administrator sees the whole project's customers).</summary>
		public string AddCustomer(Browser b, string name, string telephone)
		{
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=1&sPageCode=CustomerInfo");
			b.Post(new Dictionary<string, string> { { b.Named("姓名"), name }, { b.Named("第一联系电话"), telephone }, { b.Named("移动电话"), telephone } }, b.Shown("保存"));
			b.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx");
			return b.Grid("dgdCustomerInfo").Find(r => r.Length > 2 && r[2] == name)?[0];
		}

		public void Dispose() => Script("host/stop.sh", "", Name);

		static void Script(string script, string env, string args = "")
		{
			var psi = new ProcessStartInfo("/usr/bin/env", env + " bash " + Path.Combine(Root, script) + " " + args)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = Root,
			};
			using (var p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new InvalidOperationException(script + " failed: " + output);
			}
		}

		static string FindRoot()
		{
			var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
				dir = dir.Parent;
			return dir?.FullName ?? throw new InvalidOperationException("Enterprise.sln not found");
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<CaldetecSite> { }
}
