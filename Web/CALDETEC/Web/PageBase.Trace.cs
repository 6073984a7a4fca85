namespace CALDETEC.Web
{
	public partial class PageBase
	{
		/// <summary>Trace levels the report pages pass to TraceDebug.nWriteLog: the steps of a job, and its errors.</summary>
		protected const int WorkFlowForTransDebug = 0;
		protected const int ExceptionForTransDebug = 4;
	}
}
