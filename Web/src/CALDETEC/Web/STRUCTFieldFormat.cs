/*
 * Pairs a format type string with a format string for formatting custom report fields.
 */
namespace CALDETEC.Web
{
	//自定义报表的格式化对象
	internal struct STRUCTFieldFormat
	{
		public string sFormatType;
		public string sFormatString;
	}
}
