/*
 * Cascading position picker. UCInit must run first: it decides which levels are visible, loads the
 * company's projects and then fills regions and buildings for the selected project. Picking a
 * project posts back and rebuilds regions and buildings, and picking a region rebuilds buildings
 * only. GetValue then copies the current choice into the public int fields, with 0 for hidden,
 * empty or unparsable levels.
 */
namespace CALDETEC.Web.Include
{
	using System;
	using System.Web.UI.WebControls;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;

	/// <summary>
	///		Picks the position of a product: project, region, building, floor, unit and product type.
	///		UCInit fills the projects of a company and shows the levels listed in sLevels
	///		(1 project, 2 region, 3 building, 4 floor, 5 unit, 6 product type); GetValue reads the choice.
	/// </summary>
	public class UCHouseSelect : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.TextBox txtFloor;
		protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.DropDownList ddlProductType;

		/// <summary>
		/// These are filled only by GetValue and stay 0 until it is called.
		/// </summary>
		public int nProjectID;
		public int nRegionID;
		public int nBuildingID;
		public int nFloor;
		public int nUnit;
		public int nProductType;

		public void UCInit(int nCompanyID)
		{
			UCInit(nCompanyID, "1,2,3,4,5,6");
		}

		public void UCInit(int nCompanyID, string sLevels)
		{
			UCInit(nCompanyID, sLevels, 0);
		}

		public void UCInit(int nCompanyID, string sLevels, int nWidth)
		{
			// Wrapping the list in commas makes each level match as a whole entry. With sLevels
			// "1, 3", sList is ",1,3,", so ",3," matches and ",2," does not, and an entry 12 would
			// count as neither 1 nor 2.
			string sList = "," + sLevels.Replace(" ", "") + ",";
			ddlProject.Visible = true;
			ddlRegion.Visible = sList.IndexOf(",2,") >= 0;
			ddlBuilding.Visible = sList.IndexOf(",3,") >= 0;
			txtFloor.Visible = sList.IndexOf(",4,") >= 0;
			txtUnit.Visible = sList.IndexOf(",5,") >= 0;
			ddlProductType.Visible = sList.IndexOf(",6,") >= 0;
			// A width of 0 or less keeps the markup widths. Floor, unit and product type are never
			// resized.
			if (nWidth > 0)
			{
				ddlProject.Width = Unit.Pixel(nWidth);
				ddlRegion.Width = Unit.Pixel(nWidth);
				ddlBuilding.Width = Unit.Pixel(nWidth);
			}

			// The filter is passed as a field name plus an "=value" text. A null result is treated
			// as no projects.
			RealtyProjectsDetail[] projects = new RealtyProjectsDB().GetRealtyProjectsInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
			ddlProject.Items.Clear();
			foreach (RealtyProjectsDetail p in projects ?? new RealtyProjectsDetail[0])
				ddlProject.Items.Add(new ListItem(p.sProjectName, p.nProjectID.ToString()));
			// The two product types are added only once, so calling UCInit again does not
			// duplicate them.
			if (ddlProductType.Items.Count == 0)
			{
				ddlProductType.Items.Add(new ListItem("房屋", "1"));
				ddlProductType.Items.Add(new ListItem("车位", "2"));
			}
			BindRegions();
		}

		public void GetValue()
		{
			nProjectID = nSelected(ddlProject);
			// A hidden level reports 0 even if its control holds a selection.
			nRegionID = ddlRegion.Visible ? nSelected(ddlRegion) : 0;
			nBuildingID = ddlBuilding.Visible ? nSelected(ddlBuilding) : 0;
			nFloor = txtFloor.Visible ? nParse(txtFloor.Text) : 0;
			nUnit = txtUnit.Visible ? nParse(txtUnit.Text) : 0;
			nProductType = ddlProductType.Visible ? nSelected(ddlProductType) : 0;
		}

		/// <summary>
		/// AutoPostBack and the handlers are set before base.OnInit, so a project or region change
		/// posts back and reaches the handlers below.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			ddlProject.AutoPostBack = true;
			ddlRegion.AutoPostBack = true;
			ddlProject.SelectedIndexChanged += new EventHandler(ddlProject_SelectedIndexChanged);
			ddlRegion.SelectedIndexChanged += new EventHandler(ddlRegion_SelectedIndexChanged);
			base.OnInit(e);
		}

		private void ddlProject_SelectedIndexChanged(object sender, EventArgs e)
		{
			BindRegions();
		}

		private void ddlRegion_SelectedIndexChanged(object sender, EventArgs e)
		{
			BindBuildings();
		}

		/// <summary>
		/// The leading empty item with value 0 means no region. Rebinding buildings afterwards
		/// keeps the building list in step with the new project.
		/// </summary>
		private void BindRegions()
		{
			ddlRegion.Items.Clear();
			ddlRegion.Items.Add(new ListItem("", "0"));
			int nProject = nSelected(ddlProject);
			if (nProject > 0)
				foreach (BuildingRegionsDetail r in new BuildingRegionsDB().GetBuildingRegionsInfo("*", "nProjectID", "=" + nProject.ToString()) ?? new BuildingRegionsDetail[0])
					ddlRegion.Items.Add(new ListItem(r.sRegionName, r.nRegionID.ToString()));
			BindBuildings();
		}

		private void BindBuildings()
		{
			ddlBuilding.Items.Clear();
			ddlBuilding.Items.Add(new ListItem("", "0"));
			int nRegion = nSelected(ddlRegion);
			int nProject = nSelected(ddlProject);
			// With a region chosen, only its buildings are listed. With the empty region, all
			// buildings of the project are listed; for example, project 5 and region 0 give the
			// filter nProjectID "=5". With neither chosen, only the empty item remains.
			string sField = nRegion > 0 ? "nRegionID" : "nProjectID";
			int nValue = nRegion > 0 ? nRegion : nProject;
			if (nValue > 0)
				foreach (BuildingsDetail b in new BuildingsDB().GetBuildingsInfo("*", sField, "=" + nValue.ToString()) ?? new BuildingsDetail[0])
					ddlBuilding.Items.Add(new ListItem(b.sBuildingName, b.nBuildingID.ToString()));
		}

		/// <summary>
		/// No selection, or a non-integer value, gives 0, which callers treat as nothing chosen.
		/// </summary>
		private static int nSelected(DropDownList ddl)
		{
			return ddl.SelectedItem == null ? 0 : nParse(ddl.SelectedItem.Value);
		}

		private static int nParse(string s)
		{
			int n;
			return int.TryParse(s, out n) ? n : 0;
		}
	}
}
