using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
namespace Web.WebForm
{
    using System;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	///Summary description for CachedQPrintReport.
	///</summary>
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class  CachedQPrintReport : Component, ICachedReport
    {
        public CachedQPrintReport(): base()
        {
            
        }
        
        virtual public bool IsCacheable
        {
            get
            {
                return true; 
            }
            set
            {
                // do nothing because this is a readonly property
            }
        }
        
        virtual public bool ShareDBLogonInfo
        {
            get
            {
                return false; 
            }
            set
            {
                // do nothing because this is a readonly property
            }
        }
        
        virtual public TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT; 
            }
            set
            {
                // do nothing because this is a readonly property
            }
        }
        
        virtual public CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            QPrintReport report = new QPrintReport();
            report.Site = this.Site;
            return report;
        }
        
        virtual public string GetCustomizedCacheKey(RequestContext request)
        {
            return null;
        }
    }
}
