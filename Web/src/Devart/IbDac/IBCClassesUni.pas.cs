/*
 * Pairs each type declared here with a nested meta class whose __n44d8890f883820620ec58307 methods
 * build instances of the outer type, passing their arguments straight to the matching constructor.
 * Each meta class's static constructor stores one meta object in @__instance, then runs the outer
 * type's static initializer, so reaching the meta class also prepares the type it builds. Meta
 * classes whose outer type has a Devart.Dac or Borland.Vcl base also copy an FClassParent value
 * from that base's meta class; those deriving from __na21253d601aa31a4612b438b set only
 * FInstanceTypeHandle. The only other logic is the record set's complex-field check, which accepts
 * one extra type code before deferring to its base.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.Dac;
using Devart.IbDac;
namespace Devart.IbDac {

	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TSQLDA : System.IDisposable {

	
	public partial class MetaTSQLDA : Borland.Delphi.__na21253d601aa31a4612b438b {
		/// <summary>
		/// Runs when the static constructor below creates the single meta object. It records
		/// TSQLDA's runtime type handle in the inherited FInstanceTypeHandle field, which is the
		/// only per-type state this meta class sets.
		/// </summary>
		public MetaTSQLDA() : base() {
			FInstanceTypeHandle = typeof(TSQLDA).TypeHandle;
		}
		static MetaTSQLDA() {
			// The instance constructor above has finished before the assignment happens, so
			// @__instance never holds a meta object whose FInstanceTypeHandle is still unset.
			@__instance = new TSQLDA.MetaTSQLDA();
			// Runs TSQLDA's own static initializer now if it has not run yet; RunClassConstructor
			// does nothing when the initializer has already run. The meta object therefore exists
			// first, and the outer type's static state is ready once this constructor returns.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLDA).TypeHandle);
		}
		/// <summary>
		/// Builds a TSQLDA for one connection and one SQLVARType. It is virtual, so a descendant
		/// meta class can override it to build a subclass, as the script processor pair at the end
		/// of this document does with its own factory.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(TGDSConnection Connection, TXSQLVARType SQLVARType) {
			return new TSQLDA(Connection, SQLVARType);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TGDSConnection : Devart.Dac.TCRConnection {

	
	new public partial class MetaTGDSConnection : Devart.Dac.TCRConnection.__nbc6aaa1ce336c8605f8503d2 {
		public MetaTGDSConnection() : base() {
			FInstanceTypeHandle = typeof(TGDSConnection).TypeHandle;
			// Besides the type handle, this meta class stores in FClassParent the static value
			// __nb235c1e93c71e7796b98d39c read from TCRConnection's meta class. The same two-field
			// pattern repeats for every meta class here whose outer type has a Devart.Dac or
			// Borland.Vcl base.
			FClassParent = Devart.Dac.TCRConnection.__nbc6aaa1ce336c8605f8503d2.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTGDSConnection() {
			@__instance = new TGDSConnection.MetaTGDSConnection();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGDSConnection).TypeHandle);
		}
		/// <summary>
		/// This overrides the parameterless factory of TCRConnection's meta class, so code that
		/// holds only the base meta object still gets a TGDSConnection from it.
		/// </summary>
		public override object __n44d8890f883820620ec58307() {
			return new TGDSConnection();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TGDSDatabaseInfo : System.IDisposable {

	
	public partial class MetaTGDSDatabaseInfo : Borland.Delphi.__na21253d601aa31a4612b438b {
		public MetaTGDSDatabaseInfo() : base() {
			FInstanceTypeHandle = typeof(TGDSDatabaseInfo).TypeHandle;
		}
		static MetaTGDSDatabaseInfo() {
			@__instance = new TGDSDatabaseInfo.MetaTGDSDatabaseInfo();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGDSDatabaseInfo).TypeHandle);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TGDSDatabaseInfo();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TGDSRecordSet : Devart.Dac.TCRRecordSet {

	
	new public partial class MetaTGDSRecordSet : Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c {
		public MetaTGDSRecordSet() : base() {
			FInstanceTypeHandle = typeof(TGDSRecordSet).TypeHandle;
			FClassParent = Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTGDSRecordSet() {
			@__instance = new TGDSRecordSet.MetaTGDSRecordSet();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGDSRecordSet).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307() {
			return new TGDSRecordSet();
		}
		/// <summary>
		/// Code 17 counts as complex here without consulting the base; any other code gets the
		/// TData-level answer. Example: 17 returns true at once, while 5 returns whatever TData's
		/// IsComplexFieldType gives for 5.
		/// </summary>
		public override bool IsComplexFieldType(ushort DataType) {
			bool Result = DataType == 17;
			if (!Result) {
				// Calls the static check on TData's meta class directly, handing it this meta
				// object cast to that meta type. Its result is returned unchanged for every code
				// other than 17.
				Result = Devart.Dac.TData.__nee38d13592ef3289f5819d7a.IsComplexFieldType(((Devart.Dac.TData.__nee38d13592ef3289f5819d7a)((object)this)), DataType);
			}
			return Result;
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TSQLVARAccessor {

	
	public partial class MetaTSQLVARAccessor : Borland.Delphi.__na21253d601aa31a4612b438b {
		public MetaTSQLVARAccessor() : base() {
			FInstanceTypeHandle = typeof(TSQLVARAccessor).TypeHandle;
		}
		static MetaTSQLVARAccessor() {
			@__instance = new TSQLVARAccessor.MetaTSQLVARAccessor();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLVARAccessor).TypeHandle);
		}
		/// <summary>
		/// The accessor is built for the one TSQLDA owner the caller passes in; the factory neither
		/// checks nor keeps that owner.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(TSQLDA AOwner) {
			return new TSQLVARAccessor(AOwner);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TIBCBlob : Devart.Dac.TCompressedBlob {

	
	new public partial class MetaTIBCBlob : Devart.Dac.TCompressedBlob.__nf03cf74ad280e595c901d663 {
		public MetaTIBCBlob() : base() {
			FInstanceTypeHandle = typeof(TIBCBlob).TypeHandle;
			FClassParent = Devart.Dac.TCompressedBlob.__nf03cf74ad280e595c901d663.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCBlob() {
			@__instance = new TIBCBlob.MetaTIBCBlob();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCBlob).TypeHandle);
		}
		/// <summary>
		/// The three overloads match the three TIBCBlob constructors: raw database and transaction
		/// handles, connection and transaction objects, or just a Unicode flag. Overload resolution
		/// tells the first two apart by IntPtr versus object parameter types.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(System.IntPtr DbHandle, System.IntPtr TrHandle) {
			return new TIBCBlob(DbHandle, TrHandle);
		}
		public virtual object __n44d8890f883820620ec58307(TGDSConnection Connection, TGDSTransaction Transaction) {
			return new TIBCBlob(Connection, Transaction);
		}
		/// <summary>
		/// DefaultParameterValue(false) lets callers that honour it leave out IsUnicode, and the
		/// blob is then built with false.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307([System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool IsUnicode) {
			return new TIBCBlob(IsUnicode);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TGDSTransaction : Devart.Dac.TCRTransaction {

	
	new public partial class MetaTGDSTransaction : Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c {
		public MetaTGDSTransaction() : base() {
			FInstanceTypeHandle = typeof(TGDSTransaction).TypeHandle;
			FClassParent = Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTGDSTransaction() {
			@__instance = new TGDSTransaction.MetaTGDSTransaction();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGDSTransaction).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307() {
			return new TGDSTransaction();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCErrorUni")]
public partial class EIBCError : Devart.Dac.EDAError, System.IDisposable {

	
	new public partial class MetaEIBCError : Devart.Dac.EDAError.__n5e7429a445f403561d096c1b {
		public MetaEIBCError() : base() {
			FInstanceTypeHandle = typeof(EIBCError).TypeHandle;
			FClassParent = Devart.Dac.EDAError.__n5e7429a445f403561d096c1b.__nb235c1e93c71e7796b98d39c;
		}
		static MetaEIBCError() {
			@__instance = new EIBCError.MetaEIBCError();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EIBCError).TypeHandle);
		}
		/// <summary>
		/// Passes ErrorCode, ErrorNumber, ErrorMsg and SQLErrorMsg on in that order. Because these
		/// are two ints followed by two strings, swapping two arguments of the same type still
		/// compiles, so the order has to be kept by hand.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(int ErrorCode, int ErrorNumber, string ErrorMsg, string SQLErrorMsg) {
			return new EIBCError(ErrorCode, ErrorNumber, ErrorMsg, SQLErrorMsg);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCArrayUni")]
public partial class TCustomIBCArray : Devart.Dac.TDBObject {

	
	new public partial class MetaTCustomIBCArray : Devart.Dac.TDBObject.__nf9603910797327e52f700c92 {
		public MetaTCustomIBCArray() : base() {
			FInstanceTypeHandle = typeof(TCustomIBCArray).TypeHandle;
			FClassParent = Devart.Dac.TDBObject.__nf9603910797327e52f700c92.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTCustomIBCArray() {
			@__instance = new TCustomIBCArray.MetaTCustomIBCArray();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomIBCArray).TypeHandle);
		}
		/// <summary>
		/// The four overloads match the TCustomIBCArray constructors: handles only, handles plus
		/// table and column names, connection and transaction plus names, or no arguments at all.
		/// Nothing is checked here, so a null or empty TableName or ColumnName reaches the
		/// constructor unchanged.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(System.IntPtr DbHandle, System.IntPtr TrHandle) {
			return new TCustomIBCArray(DbHandle, TrHandle);
		}
		public virtual object __n44d8890f883820620ec58307(System.IntPtr DbHandle, System.IntPtr TrHandle, string TableName, string ColumnName) {
			return new TCustomIBCArray(DbHandle, TrHandle, TableName, ColumnName);
		}
		public virtual object __n44d8890f883820620ec58307(TGDSConnection Connection, TGDSTransaction Transaction, string TableName, string ColumnName) {
			return new TCustomIBCArray(Connection, Transaction, TableName, ColumnName);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TCustomIBCArray();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCArrayUni")]
public partial class TDescAccessor {

	
	public partial class MetaTDescAccessor : Borland.Delphi.__na21253d601aa31a4612b438b {
		public MetaTDescAccessor() : base() {
			FInstanceTypeHandle = typeof(TDescAccessor).TypeHandle;
		}
		static MetaTDescAccessor() {
			@__instance = new TDescAccessor.MetaTDescAccessor();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDescAccessor).TypeHandle);
		}
		/// <summary>
		/// Forwards the descriptor type and the raw Desc pointer unchanged. The factory never reads
		/// through Desc, so a zero pointer is passed on as is.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(TARRAYDESCType ArrayDescType, System.IntPtr Desc) {
			return new TDescAccessor(ArrayDescType, Desc);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCArrayUni")]
public partial class TIBCArrayType : Devart.Dac.TObjectType {

	
	new public partial class MetaTIBCArrayType : Devart.Dac.TObjectType.__n047d0d83f2785b0eed5de68f {
		public MetaTIBCArrayType() : base() {
			FInstanceTypeHandle = typeof(TIBCArrayType).TypeHandle;
			FClassParent = Devart.Dac.TObjectType.__n047d0d83f2785b0eed5de68f.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCArrayType() {
			@__instance = new TIBCArrayType.MetaTIBCArrayType();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCArrayType).TypeHandle);
		}
		/// <summary>
		/// NeedDescribe defaults to true for callers that honour DefaultParameterValue; only an
		/// explicit false builds the array type without it. The handle form and the connection form
		/// otherwise forward the same table and column names.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(System.IntPtr DbHandle, System.IntPtr TrHandle, string TableName, string ColumnName, [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool NeedDescribe) {
			return new TIBCArrayType(DbHandle, TrHandle, TableName, ColumnName, NeedDescribe);
		}
		public virtual object __n44d8890f883820620ec58307(TGDSConnection Connection, TGDSTransaction Transaction, string TableName, string ColumnName, [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool NeedDescribe) {
			return new TIBCArrayType(Connection, Transaction, TableName, ColumnName, NeedDescribe);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TIBCArrayType();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TIBCFieldDesc : Devart.Dac.TCRFieldDesc {

	
	new public partial class MetaTIBCFieldDesc : Devart.Dac.TCRFieldDesc.__n37d499c68cd5d73d4f0d5444 {
		public MetaTIBCFieldDesc() : base() {
			FInstanceTypeHandle = typeof(TIBCFieldDesc).TypeHandle;
			FClassParent = Devart.Dac.TCRFieldDesc.__n37d499c68cd5d73d4f0d5444.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCFieldDesc() {
			@__instance = new TIBCFieldDesc.MetaTIBCFieldDesc();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCFieldDesc).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307() {
			return new TIBCFieldDesc();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TIBCParamDesc : Devart.Dac.TParamDesc {

	
	new public partial class MetaTIBCParamDesc : Devart.Dac.TParamDesc.__nafe39093fcddf54f98bc6cdf {
		public MetaTIBCParamDesc() : base() {
			FInstanceTypeHandle = typeof(TIBCParamDesc).TypeHandle;
			FClassParent = Devart.Dac.TParamDesc.__nafe39093fcddf54f98bc6cdf.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCParamDesc() {
			@__instance = new TIBCParamDesc.MetaTIBCParamDesc();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCParamDesc).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307() {
			return new TIBCParamDesc();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCArrayUni")]
public partial class TIBCArrayUtils {

	
	public partial class MetaTIBCArrayUtils : Borland.Delphi.__na21253d601aa31a4612b438b {
		public MetaTIBCArrayUtils() : base() {
			FInstanceTypeHandle = typeof(TIBCArrayUtils).TypeHandle;
		}
		static MetaTIBCArrayUtils() {
			@__instance = new TIBCArrayUtils.MetaTIBCArrayUtils();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCArrayUtils).TypeHandle);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TIBCArrayUtils();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TGDSAlerterThread : Borland.Vcl.TThread {

	
	new public partial class MetaTGDSAlerterThread : Borland.Vcl.TThread.__n91075248e8f09c5a3bfe1d5a {
		public MetaTGDSAlerterThread() : base() {
			FInstanceTypeHandle = typeof(TGDSAlerterThread).TypeHandle;
			FClassParent = Borland.Vcl.TThread.__n91075248e8f09c5a3bfe1d5a.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTGDSAlerterThread() {
			@__instance = new TGDSAlerterThread.MetaTGDSAlerterThread();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGDSAlerterThread).TypeHandle);
		}
		/// <summary>
		/// Builds a thread object tied to one alerter and one event group number. The factory only
		/// constructs the thread; whether it starts running is up to the TGDSAlerterThread
		/// constructor.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(TGDSAlerter Alerter, int EventGroup) {
			return new TGDSAlerterThread(Alerter, EventGroup);
		}
	}

}

}

namespace Devart.IbDac {
/// <summary>
/// This class is internal and not partial, so this block is its whole declaration. It has no
/// members besides its meta class and is built through its implicit parameterless constructor, and
/// unlike the other types in this file it carries no TUnitName tag.
/// </summary>
internal class TIBCInternalObject {
	
	public partial class MetaTIBCInternalObject : Borland.Delphi.__na21253d601aa31a4612b438b {
		public MetaTIBCInternalObject() : base() {
			FInstanceTypeHandle = typeof(TIBCInternalObject).TypeHandle;
		}
		static MetaTIBCInternalObject() {
			@__instance = new TIBCInternalObject.MetaTIBCInternalObject();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCInternalObject).TypeHandle);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TIBCInternalObject();
		}
	}

}

}
