/*
 * Renders a four-level cascading province, city, county and region picker whose lists are filled
 * in the browser from China.xml. ShowCounty takes one numeric area code, finds its level by how
 * many trailing zeros it has, and looks it up in the XML to get the 1-based Index of it and each
 * ancestor. It then writes a client script into txtscript. The browser reports the chosen codes
 * back through the hidden textboxes, which GetCountyValue reads. LockmyUC and unLockmyUC turn the
 * dropdowns in pnl off and on.
 */
namespace CALDETEC.Web.PublicPage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Xml;
	using System.Web.UI;
	
	public abstract class County : System.Web.UI.UserControl
	{
		/// <summary>
		/// Receives the script string built by ShowCounty; the .ascx markup decides how it runs.
		/// </summary>
		protected TextBox txtscript;
		protected DropDownList ddlRegion;
		protected HtmlGenericControl pnl;

		/// <summary>
		/// Hidden carriers: txtPage holds the client id prefix, and the other four hold the codes
		/// chosen in the browser, with "0" meaning none.
		/// </summary>
		protected TextBox txtPage;
		protected TextBox txtProvince;
		protected TextBox txtCity;
		protected TextBox txtCounty;
		protected TextBox txtRegion;
		protected System.Web.UI.WebControls.DropDownList ddlProvince;
		protected System.Web.UI.WebControls.DropDownList ddlCounty;
		protected System.Web.UI.WebControls.DropDownList ddlCity;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Returns the deepest level that isn't "0", checking region last so it wins. For example,
		/// province "0", city "5" and the rest "0" gives "5". With all four at "0" it returns "0".
		/// </summary>
		public string GetCountyValue()
		{
			string strCounty = "0";
			if ( this.txtProvince.Text != "0" )
				strCounty = this.txtProvince.Text;
			if ( this.txtCity.Text != "0" )
				strCounty = this.txtCity.Text;
			if ( this.txtCounty.Text != "0" )
				strCounty = this.txtCounty.Text;
			if ( this.txtRegion.Text != "0" )
				strCounty = this.txtRegion.Text;
			return strCounty ;
		}

		public void ShowCounty(string sCounty , string sPage, bool bShowScript)
		{
			string strProvinceCode  = "0" ;
			string strCityCode      = "0";
			string strCountyCode    = "0";
			string strRegionCode    = "0";
			string strDropRegionValue = "0";
			this.txtPage.Text = sPage;
			// Each handler builds element ids by prefixing sPage, so several instances of the
			// control on one page stay apart.
			this.ddlCity.Attributes["OnChange"] = "setCounty(document.getElementById('" + sPage + "'+'ddlProvince').selectedIndex,selectedIndex,'" + sPage + "')";
			this.ddlProvince.Attributes["OnChange"] = "setCity(selectedIndex,'" + sPage + "')";
			this.ddlCounty.Attributes["OnChange"] = "setRegion(document.getElementById('" + sPage + "'+'ddlProvince').selectedIndex,document.getElementById('" + sPage + "'+'ddlCity').selectedIndex,selectedIndex,'" + sPage + "')";
			this.ddlRegion.Attributes["OnChange"] = "ChangeRegion(this.options[selectedIndex].value,'"+ sPage + "')";
			// A non-empty sCounty that isn't a number, or is null, makes decimal.Parse throw to
			// the caller.
			if ( sCounty != "" )
			{
				decimal d = decimal.Parse(sCounty);
				// Note the crossed names: strCityCode holds the province-level value and
				// strProvinceCode the city level, and the script below keeps that order. For
				// example, 1230000 % 1000000 is 230000, but 1230000 % 10000 is 0, so it is a City
				// code.
				if ( d % 1000000 == 0 )
				{
					strCityCode = sCounty;
					sCounty = "0";
				}
				else if ( d % 10000   == 0 )
				{
					strProvinceCode = sCounty;
					sCounty = "0";
				}
				else if ( d % 100     == 0 )
				{
					strCountyCode   = sCounty;
				}
				else
				{
					strRegionCode = sCounty;
					strDropRegionValue = sCounty;
				}
			}
			else
			{
				sCounty = "0";
			}
			XmlDocument xmlDoc = new XmlDocument();
			// The file loads outside the try, so a missing or malformed file throws to the caller.
			// strPath is the file's url (the browser's script loads it too); on the server it is mapped.
			string strPath = ConfigurationSettings.AppSettings["RootPath"] + "/PublicPage/China.xml";
			xmlDoc.Load(Server.MapPath(strPath));
			// Any failure in the lookup, such as a code missing from the file, is swallowed, and
			// the script is built from the values as they stand.
			try 
			{
				if ( strRegionCode != "0" )
				{
					XmlNode xmlde = xmlDoc.SelectSingleNode("China/Province/City/County/Region[@RegionCode='" + strRegionCode + "']");
					// Codes become the XML Index plus 1, walking ParentNode up to the province. An
					// Index of 0 becomes 1, which keeps it apart from the "0" meaning none.
					strRegionCode    = (int.Parse(xmlde.Attributes["Index"].Value) + 1).ToString();
					sCounty        = (int.Parse(xmlde.ParentNode.Attributes["Index"].Value) + 1).ToString();
					strProvinceCode  = (int.Parse(xmlde.ParentNode.ParentNode.Attributes["Index"].Value) + 1).ToString();
					strCityCode      = (int.Parse(xmlde.ParentNode.ParentNode.ParentNode.Attributes["Index"].Value) + 1).ToString();
				}
				else if ( strCountyCode != "0" )
				{
					// sCounty still holds the original code here, because only the province and
					// city branches reset it.
					XmlNode xmlde = xmlDoc.SelectSingleNode("China/Province/City/County[@CountyCode='" + sCounty + "']");
					sCounty        = (int.Parse(xmlde.Attributes["Index"].Value) + 1).ToString();
					strProvinceCode  = (int.Parse(xmlde.ParentNode.Attributes["Index"].Value) + 1).ToString();
					strCityCode      = (int.Parse(xmlde.ParentNode.ParentNode.Attributes["Index"].Value) + 1).ToString();
				}
				else if ( strProvinceCode != "0" )
				{
					XmlNode xmlde = xmlDoc.SelectSingleNode("China/Province/City[@CityCode='" + strProvinceCode + "']");
					strProvinceCode  = (int.Parse(xmlde.Attributes["Index"].Value) + 1).ToString();
					strCityCode      = (int.Parse(xmlde.ParentNode.Attributes["Index"].Value) + 1).ToString();
				}
				else if ( strCityCode != "0" )
				{
					XmlNode xmlde = xmlDoc.SelectSingleNode("China/Province[@Code='" + strCityCode + "']");
					strCityCode      = (int.Parse(xmlde.Attributes["Index"].Value) + 1).ToString();
				}
			}
			catch  
			{
			}

			// Province, city, county and region arguments come from strCityCode, strProvinceCode,
			// sCounty and strRegionCode, in that order. ChangeRegion gets the raw region code, not
			// an index.
			this.txtscript.Text  = "loadXML('" + strPath + "','" + sPage + "');" +
								"setCity(" + strCityCode + ",'" + sPage + "');" +
								"setCounty(" + strCityCode + "," + strProvinceCode + ",'" + sPage + "');" +
								"setRegion(" + strCityCode + "," + strProvinceCode + "," + sCounty + ",'" + sPage + "');" +
								"ChangeRegion(" + strDropRegionValue + ",'" + sPage + "');" +
								"ShowProvince(" + strCityCode + ",'" + sPage + "');" +
								"ShowCity(" + strProvinceCode + ",'" + sPage + "');" +
								"ShowCounty(" + sCounty + ",'" + sPage + "');" +
								"ShowRegion(" + strRegionCode + ",'" + sPage + "')";
		}

		public void LockmyUC()
		{
			// Only direct children of pnl are checked, so dropdowns nested deeper are left
			// unchanged.
			for(int i=0; i<this.pnl.Controls.Count; i++)
			{
				System.Web.UI.Control xControl = this.pnl.Controls[i];

				// The match is on the exact runtime type name, so subclasses of DropDownList are
				// skipped.
				if(xControl.GetType().Name == "DropDownList")
				{
					((System.Web.UI.WebControls.DropDownList)xControl).Enabled = false;
				}
			}
		}
		public void unLockmyUC()
		{
			for(int i=0; i<this.pnl.Controls.Count; i++)
			{
				System.Web.UI.Control xControl = this.pnl.Controls[i];

				if(xControl.GetType().Name == "DropDownList")
				{
					((System.Web.UI.WebControls.DropDownList)xControl).Enabled = true;
				}
			}
		}
		
	}
}
