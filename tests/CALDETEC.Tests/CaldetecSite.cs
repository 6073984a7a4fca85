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

		/// <summary>The ids of the four houses (2 floors x 2) of a building of the seed's project made for this run through
		/// the building and batch house screens; made at the first call.</summary>
		public List<string> Houses()
		{
			if (houses != null)
				return houses;
			Browser b = Login();
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/RegionManage.aspx");
			if (b.Grid("dgdRegion").Count < 2)
			{
				b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
				b.Post(new Dictionary<string, string> { { "MyUCRegionDetail$txtsRegionName", "东区" }, { "MyUCRegionDetail$txtsRegionCode", "E" },
					{ "MyUCRegionDetail$txtdtStartTime", "2024-01-01" }, { "MyUCRegionDetail$txtdtFinishTime", "2025-01-01" } }, "MyUCButtonList$ibtSave");
			}
			string building = "楼" + Run;
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BuildingManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "MyUCBuildingDetail$txtsBuildingName", building }, { "MyUCBuildingDetail$txtsBuildingCode", "B" + Run },
				{ "MyUCBuildingDetail$txtnFloorNumber", "2" }, { "MyUCBuildingDetail$txtdtStartTime", "2024-01-01" }, { "MyUCBuildingDetail$txtdtFinishTime", "2025-01-01" },
				{ "MyUCBuildingDetail$txtdtLiveInTime", "2025-06-01" }, { "MyUCBuildingDetail$txtdtBeginSaleDate", "2024-03-01" } }, "MyUCButtonList$ibtSave");
			BuildingID = b.Grid("dgdBuilding").Find(r => r.Length > 1 && r[1] == building)[0];
			b.Get("CALDETEC/Web/HouseAutoCreate.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", BuildingID } }, null, "ddlBuildings");
			b.Post(new Dictionary<string, string> { { "txtUnitNumBegin", "1" }, { "txtUnitNumEnd", "1" }, { "txtFloorNumBegin", "1" }, { "txtFloorNumEnd", "2" },
				{ "txtHouseNumBegin", "1" }, { "txtHouseNumEnd", "2" }, { "ddlIntervalChar", "-" } }, "btnSave");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuildings", BuildingID } }, null, "ddlBuildings");
			houses = b.Grid("dgdHouse").Skip(1).Select(r => r[0]).ToList();
			return houses;
		}

		public string BuildingID;

		/// <summary>Registers a person customer of the seed's project on the new-customer screen; returns his id from the
		/// customer list.</summary>
		public string AddCustomer(Browser b, string name, string telephone)
		{
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=1&sPageCode=CustomerInfo");
			b.Post(new Dictionary<string, string> { { "txtCustomerName", name }, { "txtsFirstTelephone", telephone }, { "txtsMobile", telephone } }, "myUCButtonList$ibtSave");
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
