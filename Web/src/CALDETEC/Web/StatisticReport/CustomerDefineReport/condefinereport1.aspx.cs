namespace CALDETEC.Web.StatisticReport.CustomerDefineReport
{
	//自定义报表的格式化对象
	internal struct STRUCTFieldFormat
	{
		/// <summary>
		/// This is a separate type from CALDETEC.Web.STRUCTFieldFormat; the two are not
		/// interchangeable.
		/// </summary>
		public string sFormatType;
		public string sFormatString;
	}
}
