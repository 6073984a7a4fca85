/*
 * Declares nested class-reference types for TMethodDesc and TOCIRecordSet. Each one records the
 * type handle of the class it describes and builds new instances through a virtual factory method.
 * A single instance of each is created in its static constructor, which also forces the described
 * class's own static constructor to run. The record-set reference also links to its parent's class
 * reference and answers which field type codes count as large-object or complex, with the complex
 * test reusing the large-object test.
 */
namespace Devart.Odac
{
	using Borland.Delphi;
	using Borland.Vcl;
	using Devart.Dac;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[TUnitName("Devart.Odac.OraClassesUni")]
	public partial class TMethodDesc
	{
		[ComVisible(false)] [CLSCompliant(false)]
		public class TMethodDescClass : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public TMethodDescClass()
			{
				// No parent is set here, unlike the record-set class object.
				FInstanceTypeHandle = typeof(TMethodDesc).TypeHandle;
			}
			static TMethodDescClass()
			{
				aag = new TMethodDescClass();
				RuntimeHelpers.RunClassConstructor(typeof(TMethodDesc).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307()
			{
				return new TMethodDesc();
			}
		}
	}

	[TUnitName("Devart.Odac.OraClassesUni")]
	public partial class TOCIRecordSet : TCRRecordSet
	{
		[ComVisible(false)] [CLSCompliant(false)]
		public class TOCIRecordSetClass : TCRRecordSet.__na904367952fb923b78345f4c
		{
			public TOCIRecordSetClass()
			{
				FInstanceTypeHandle = typeof(TOCIRecordSet).TypeHandle;
				// FClassParent is read from a static field of the parent's class reference, so
				// reading it runs that type's static constructor first if it has not run yet.
				FClassParent = TCRRecordSet.__na904367952fb923b78345f4c.__nb235c1e93c71e7796b98d39c;
			}
			static TOCIRecordSetClass()
			{
				aah = new TOCIRecordSetClass();
				RuntimeHelpers.RunClassConstructor(typeof(TOCIRecordSet).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TOCIRecordSet();
			}
			/// <summary>
			/// These codes are the Oracle field types treated as large-object fields.
			/// </summary>
			public override bool IsBlobFieldType(ushort DataType)
			{
				bool result;
				switch (DataType)
				{
					case 13:
					case 14:
					case 30:
					case 102:
					case 103:
					case 104:
					case 105:
					case 123:
						result = true;
						break;
					default:
						result = false;
						break;
				}
				return result;
			}
			/// <summary>
			/// For example, 15 returns true from the list, 13 returns true through IsBlobFieldType,
			/// and 0 returns false from both tests.
			/// </summary>
			public override bool IsComplexFieldType(ushort DataType)
			{
				bool result;
				// Complex types cover this list plus every large-object type, so any type
				// IsBlobFieldType accepts is complex too.
				if (DataType == 15 || DataType == 16 || DataType == 17 || DataType == 18 || DataType == 20 || DataType == 23 || DataType == 26 || DataType == 32 || DataType == 109 || DataType == 110 || DataType == 111 || DataType == 112 || DataType == 113 || DataType == 115 || DataType == 116)
				{
					result = true;
				}
				else
				{
					result = IsBlobFieldType(DataType);
				}
				return result;
			}
		}
	}
}
