/*
 * Typed Crystal Reports class bound to the embedded QPrintReport.rpt layout, exposing the layout's
 * first five report sections by position.
 */
using CrystalDecisions.CrystalReports.Engine;
namespace Web.WebForm
{
	using System.ComponentModel;

	/// <summary>
	///Summary description for QPrintReport.
	///</summary>
	public  class QPrintReport : ReportClass
	{ 
		public  QPrintReport() : base()
		{
		}
		
		public override string ResourceName
		{
			// The name is fixed, and any assignment through the setter is ignored.
			get
			{
				return "QPrintReport.rpt";
			}
			set
			{
				// do nothing because this is a readonly property
			}
		} 
		
		/// <summary>
		/// These attributes keep the section properties out of the property grid and out of
		/// designer-generated code.
		/// </summary>
		[Browsable(false)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				// Section1 through Section5 read indexes 0 to 4 of ReportDefinition.Sections, so
				// they follow the order of the sections in the layout.
				return this.ReportDefinition.Sections[0]; 
			}
		}
		
		[Browsable(false)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return this.ReportDefinition.Sections[1]; 
			}
		}
		
		[Browsable(false)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return this.ReportDefinition.Sections[2]; 
			}
		}
		
		[Browsable(false)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return this.ReportDefinition.Sections[3]; 
			}
		}
		
		[Browsable(false)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return this.ReportDefinition.Sections[4]; 
			}
		} 
	}
}
