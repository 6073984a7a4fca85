using System;

namespace CALDETEC.Common.Debug
{
	/// <summary>The codes of enOperateResult that the pages compare and store.</summary>
	public static class enOperateResult
	{
		public const int Sucess = 0;
		public const int Error = 1;
		public const int Information = 2;
		public const int Exception = 3;
	}
	/// <summary>The codes of nTraceItems that the pages compare and store.</summary>
	public static class nTraceItems
	{
		public const int nBLLT = 0;
	}
	/// <summary>The codes of myEnum that the pages compare and store.</summary>
	public static class myEnum
	{
		/// <summary>The codes of PaymentTemplateItemStartType that the pages compare and store.</summary>
		public static class PaymentTemplateItemStartType
		{
			public const int AfterContractSign = 0;
			public const int OtherFinished = 1;
			public const int SpecifiedDate = 2;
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
		/// <summary>The codes of HouseUseStatus that the pages compare and store: a sale status in use (SaleStatus.nUseStatus).</summary>
		public static class HouseUseStatus
		{
			public const int Valid = 1;
		}
		/// <summary>The codes of DebugLevel that the pages compare and store.</summary>
		public static class DebugLevel
		{
			public const int Information = 0;
		}
		/// <summary>The codes of GUAEnum that the pages compare and store.</summary>
		public static class GUAEnum
		{
			public const int errorMsg = 0;
		}
	}
	/// <summary>The codes of Log that the pages compare and store.</summary>
	public static class Log
	{
		/// <summary>The codes of Precedures that the pages compare and store.</summary>
		public static class Precedures
		{
			public const int 系统管理 = 0;
		}
	}
}
