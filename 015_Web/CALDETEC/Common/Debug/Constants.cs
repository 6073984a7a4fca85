using System;

namespace CALDETEC.Common.Debug
{
	/// <summary>The codes of enOperateResult that the pages compare and store.</summary>
	public static class enOperateResult
	{
		public const string Sucess = "Sucess";
		public const string Error = "Error";
		public const string Information = "Information";
		public const string Exception = "Exception";
	}
	/// <summary>The codes of myEnum that the pages compare and store.</summary>
	public static class myEnum
	{
		public const int GUAEnum = 0;
		/// <summary>The codes of PaymentTemplateItemStartType that the pages compare and store.</summary>
		public static class PaymentTemplateItemStartType
		{
			public const int AfterContractSign = 0;
			public const int SpecifiedDate = 1;
			public const int OtherFinished = 2;
		}
		/// <summary>The codes of PaymentType that the pages compare and store.</summary>
		public static class PaymentType
		{
			public const int DefinePrivision = 0;
			public const int DefinePrivisionRatio = 1;
		}
		/// <summary>The codes of PaymentTemplateItemName that the pages compare and store.</summary>
		public static class PaymentTemplateItemName
		{
			public const int CurrentCash = 0;
			public const int PreSave = 1;
			public const int BuyDown = 2;
		}
		/// <summary>The codes of PAYEnum that the pages compare and store.</summary>
		public static class PAYEnum
		{
			public const int ParameterMsg = 0;
		}
		/// <summary>The codes of HouseUseStatus that the pages compare and store.</summary>
		public static class HouseUseStatus
		{
			public const int Valid = 0;
		}
		/// <summary>The codes of DebugLevel that the pages compare and store.</summary>
		public static class DebugLevel
		{
			public const int Information = 0;
		}
	}
	/// <summary>The codes of CALDETECDebugType that the pages compare and store.</summary>
	public static class CALDETECDebugType
	{
	}
	/// <summary>The codes of DEBUG_LEVEL that the pages compare and store.</summary>
	public static class DEBUG_LEVEL
	{
		public const string DEBUGLEVEL_ERROR = "DEBUGLEVEL_ERROR";
	}
	/// <summary>The codes of LogGrade that the pages compare and store.</summary>
	public static class LogGrade
	{
		public const int Runtime_Info = 0;
		public const int Program_Error = 1;
	}
	/// <summary>The codes of DebugLevels that the pages compare and store.</summary>
	public static class DebugLevels
	{
		public const string DataLevel = "DataLevel";
		public const string GeneralLevel = "GeneralLevel";
		public const string ExceptionLevel = "ExceptionLevel";
	}
	/// <summary>The codes of EnumLevel that the pages compare and store.</summary>
	public static class EnumLevel
	{
		public const string nInfo = "nInfo";
		public const string nError = "nError";
	}
	/// <summary>The codes of TraceOperate that the pages compare and store.</summary>
	public static class TraceOperate
	{
		public const string DBOP_Select = "DBOP_Select";
		public const string DBOP_Query = "DBOP_Query";
	}
	/// <summary>The codes of LogType that the pages compare and store.</summary>
	public static class LogType
	{
		public const string SystemCall = "SystemCall";
		public const string SystemException = "SystemException";
	}
	/// <summary>The codes of DEBUG that the pages compare and store.</summary>
	public static class DEBUG
	{
		public const string TRACE_INFO = "TRACE_INFO";
	}
	/// <summary>The codes of DebugLevel that the pages compare and store.</summary>
	public static class DebugLevel
	{
		public const string Low = "Low";
	}
	/// <summary>The codes of CALDETECTracePoint that the pages compare and store.</summary>
	public static class CALDETECTracePoint
	{
		public const int Business_Layer = 0;
	}
	/// <summary>The codes of TraceChannel that the pages compare and store.</summary>
	public static class TraceChannel
	{
		public const string TRACE0 = "TRACE0";
		public const string TRACE1 = "TRACE1";
	}
	/// <summary>The codes of Debugging that the pages compare and store.</summary>
	public static class Debugging
	{
		/// <summary>The codes of Flag that the pages compare and store.</summary>
		public static class Flag
		{
			public const string DEBUG = "DEBUG";
			public const string DEBUGERROR = "DEBUGERROR";
		}
	}
}
