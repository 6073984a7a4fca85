// Plain stand-in for the outside report engine and viewer CrystalDecisions (CrystalReports.Engine,
// ReportSource, Shared, Web), with only what the pages of Web/WebForm use. The engine is not
// rebuilt: a report document remembers its template file and data source, and the viewer renders
// an empty report area, so the code around them runs.
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CrystalDecisions.Shared
{
	public class ExportOptions
	{
	}

	/// <summary>The request a cached report is asked for.</summary>
	public class RequestContext
	{
	}
}

namespace CrystalDecisions.ReportSource
{
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;

	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}

	public static class CachedReportConstants
	{
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class Section
	{
	}

	public class Sections : ReadOnlyCollectionBase
	{
		public Section this[int index]
		{
			get
			{
				while (InnerList.Count <= index)
					InnerList.Add(new Section());
				return (Section)InnerList[index];
			}
		}
	}

	public class ReportDefinition
	{
		private readonly Sections sections = new Sections();

		public Sections Sections
		{
			get { return sections; }
		}
	}

	public class ReportDocument : Component
	{
		private readonly ReportDefinition reportDefinition = new ReportDefinition();

		/// <summary>The template file last loaded.</summary>
		public string FileName { get; private set; }

		/// <summary>The data last given to the report.</summary>
		public object DataSource { get; private set; }

		public ReportDefinition ReportDefinition
		{
			get { return reportDefinition; }
		}

		public virtual void Load(string filename)
		{
			FileName = filename;
		}

		public virtual void SetDataSource(object dataSource)
		{
			DataSource = dataSource;
		}

		/// <summary>Lets go of the loaded template and its data.</summary>
		public virtual void Close()
		{
			FileName = null;
			DataSource = null;
		}
	}

	public class ReportClass : ReportDocument
	{
		public virtual string ResourceName
		{
			get { return ""; }
			set { }
		}
	}
}

namespace CrystalDecisions.Web
{
	[ToolboxData("<{0}:CrystalReportViewer runat=server></{0}:CrystalReportViewer>")]
	public class CrystalReportViewer : WebControl
	{
		public CrystalReportViewer() : base(HtmlTextWriterTag.Div)
		{
		}

		public bool DisplayToolbar { get; set; } = true;

		public bool DisplayGroupTree { get; set; } = true;

		public object ReportSource { get; set; }
	}
}
