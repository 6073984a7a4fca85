/*
 * Checks two business rules that need no web site: the mortgage schedule from
 * MortagageOperationMng and the project tree XML from ProjectMng.BuildProjectXml. The schedule is
 * traced for equal payments, for equal principal, and for input that yields no rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using Xunit;

namespace CALDETEC.Tests
{
	public class ProjectsTests
	{
		[Fact]
		public void MortgageOfEqualPaymentsPaysTheAmountBack()
		{
			// MonTakeDetail: Amount=120000, Year=1 (12 months), Rate=6 (passed as 0.06), Type=1
			DataTable dt = new MortagageOperationMng().dtComputeMortagage(120000, 12, 0.06m, 1);
			// One row for each month.
			Assert.Equal(12, dt.Rows.Count);
			// Month is numeric, so a range filter on one month finds exactly one row.
			Assert.Single(dt.Select("Month<=1 and Month>=1"));
			// The monthly rate is 0.06 / 12 = 0.005, and 600 / (1 − 1.005^−12) ≈ 10327.97.
			Assert.Equal(10327.97m, (decimal)dt.Rows[0]["Payment"]);
			// The first month's interest is 120000 × 0.005 = 600.
			Assert.Equal(600m, (decimal)dt.Rows[0]["Interest"]);
			Assert.Equal(0m, (decimal)dt.Rows[11]["Balance"]);
			// Precision 0 compares the sum rounded to whole units, since each month's principal is
			// rounded.
			Assert.Equal(120000m, dt.Rows.Cast<DataRow>().Sum(r => (decimal)r["Principal"]), 0);
		}

		[Fact]
		public void MortgageDecreasingMonthlyPaysTheSamePrincipal()
		{
			DataTable dt = new MortagageOperationMng().dtComputeMortagage(120000, 12, 0.06m, 2);
			// Each month repays 120000 / 12 = 10000 of principal; the first payment adds 120000 ×
			// 0.005 = 600 of interest.
			Assert.Equal(10600m, (decimal)dt.Rows[0]["Payment"]);
			// The last month's interest falls to 10000 × 0.005 = 50, giving 10050.
			Assert.Equal(10050m, (decimal)dt.Rows[11]["Payment"]);
			Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Equal(10000m, (decimal)r["Principal"]));
		}

		[Fact]
		public void MortgageWithoutMonthsOrKnownTypeHasNoRows()
		{
			MortagageOperationMng mng = new MortagageOperationMng();
			// Zero months and an unknown type 0 both give an empty table, not an error.
			Assert.Equal(0, mng.dtComputeMortagage(120000, 0, 0.06m, 1).Rows.Count);
			Assert.Equal(0, mng.dtComputeMortagage(120000, 12, 0.06m, 0).Rows.Count);
			// the columns stay, so the page's Select("Month<=..") still runs
			Assert.Empty(mng.dtComputeMortagage(120000, 12, 0.06m, 0).Select("Month<=12 and Month>=1"));
		}

		[Fact]
		public void ProjectXmlNestsRegionsAndBuildingsAsTheProjectSelectorReadsThem()
		{
			// Project 9 is second, so it has index 1.
			RealtyProjectsDetail[] projects = {
				new RealtyProjectsDetail { nProjectID = 8, sProjectName = "A" },
				new RealtyProjectsDetail { nProjectID = 9, sProjectName = "B" } };
			BuildingRegionsDetail[] regions = {
				new BuildingRegionsDetail { nProjectID = 9, nRegionID = 3, sRegionName = "R3" },
				new BuildingRegionsDetail { nProjectID = 9, nRegionID = 4, sRegionName = "R4" } };
			// Building 6 names region 4, which belongs to project 9, while its own project is 8.
			BuildingsDetail[] buildings = {
				new BuildingsDetail { nProjectID = 9, nRegionID = 4, nBuildingID = 5, sBuildingName = "B5" },
				new BuildingsDetail { nProjectID = 8, nRegionID = 4, nBuildingID = 6, sBuildingName = "other project" } };

			XmlDocument doc = ProjectMng.BuildProjectXml(5, projects, regions, buildings);

			// as PublicPage/ProjectSelect looks a building up and climbs to its region and project
			XmlNode building = doc.SelectSingleNode("Company/Project/BuildingRegions/Buildings[@BuildingID='5']");
			// Index is the zero-based position among siblings: building 5 is first in region 4,
			// region 4 is second in project 9, and project 9 is second in the company.
			Assert.Equal("0", building.Attributes["Index"].Value);
			Assert.Equal("1", building.ParentNode.Attributes["Index"].Value);
			Assert.Equal("1", building.ParentNode.ParentNode.Attributes["Index"].Value);
			Assert.Equal("B", building.ParentNode.ParentNode.Attributes["ProjectName"].Value);
			// A building whose region is not in its project is left out of the tree.
			Assert.Null(doc.SelectSingleNode("Company/Project/BuildingRegions/Buildings[@BuildingID='6']"));
			// A project with no regions gets no BuildingRegions element.
			Assert.Empty(doc.SelectNodes("Company/Project[@ProjectID='8']/BuildingRegions").Cast<XmlNode>());
		}
	}
}
