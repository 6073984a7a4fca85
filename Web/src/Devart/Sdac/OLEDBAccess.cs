/*
 * Class objects for the SQL info, connection, record set, command, table info, stream, thread
 * wrapper and error types used by this access layer. Each has a shared Instance created by its
 * static constructor and a factory that builds the outer type. TOLEDBCommandClass links several of
 * them: it returns the TOLEDBTableInfo and TOLEDBSQLInfo class objects from this file and the
 * TMSParser class object, so code that holds the command class reaches the matching helpers.
 * TOLEDBRecordSetClass widens the base blob test by one code, and TOLEDBThreadWrapperClass extends
 * the TCRThreadWrapper class object.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.Sdac
{
    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBSQLInfo : TSQLInfo
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOLEDBSQLInfoClass : TSQLInfo.__n04f7c510531a3525211ca975
        {
            public static TOLEDBSQLInfoClass Instance;

            public TOLEDBSQLInfoClass() : base()
            {
                // As in every class object here, the base constructor runs before these two
                // assignments, which then replace its values.
                FInstanceTypeHandle = typeof(TOLEDBSQLInfo).TypeHandle;
                FClassParent = TSQLInfo.__n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c;
            }

            static TOLEDBSQLInfoClass()
            {
                Instance = new TOLEDBSQLInfo.TOLEDBSQLInfoClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBSQLInfo).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOLEDBSQLInfo();
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBConnection : TCRConnection
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOLEDBConnectionClass : TCRConnection.__nbc6aaa1ce336c8605f8503d2
        {
            public static TOLEDBConnectionClass Instance;

            public TOLEDBConnectionClass() : base()
            {
                FInstanceTypeHandle = typeof(TOLEDBConnection).TypeHandle;
                FClassParent = TCRConnection.__nbc6aaa1ce336c8605f8503d2.__nb235c1e93c71e7796b98d39c;
            }

            static TOLEDBConnectionClass()
            {
                Instance = new TOLEDBConnection.TOLEDBConnectionClass();
                // Instance is already assigned when TOLEDBConnection's static constructor is
                // forced to run here.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBConnection).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOLEDBConnection();
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBRecordSet : TCRRecordSet
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOLEDBRecordSetClass : TCRRecordSet.__na904367952fb923b78345f4c
        {
            public static TOLEDBRecordSetClass Instance;

            public TOLEDBRecordSetClass() : base()
            {
                FInstanceTypeHandle = typeof(TOLEDBRecordSet).TypeHandle;
                FClassParent = TCRRecordSet.__na904367952fb923b78345f4c.__nb235c1e93c71e7796b98d39c;
            }

            static TOLEDBRecordSetClass()
            {
                Instance = new TOLEDBRecordSet.TOLEDBRecordSetClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBRecordSet).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOLEDBRecordSet();
            }

            /// <summary>
            /// The base result is checked first, and a false result is widened for one extra code.
            /// For example, DataType 100 returns true here even when the base class object does not
            /// count it as a blob; any other code gets exactly the base answer.
            /// </summary>
            public override bool IsBlobFieldType(ushort DataType)
            {
                return base.IsBlobFieldType(DataType) || DataType == 100;
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBCommand : TCRCommand
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOLEDBCommandClass : TCRCommand.__ne24cc889a3b1db99dd7c14a1
        {
            public static TOLEDBCommandClass Instance;

            public TOLEDBCommandClass() : base()
            {
                FInstanceTypeHandle = typeof(TOLEDBCommand).TypeHandle;
                FClassParent = TCRCommand.__ne24cc889a3b1db99dd7c14a1.__nb235c1e93c71e7796b98d39c;
            }

            static TOLEDBCommandClass()
            {
                Instance = new TOLEDBCommand.TOLEDBCommandClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBCommand).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOLEDBCommand();
            }

            /// <summary>
            /// Returns the shared TOLEDBTableInfo class object declared below. The first read of
            /// its Instance runs that class's static constructor.
            /// </summary>
            [return: TAliasType(typeof(TCRTableInfo.__n70839da1c91b10f6441df297))]
            public override TCRTableInfo.__n70839da1c91b10f6441df297 GetTableInfoClass()
            {
                return TOLEDBTableInfo.TOLEDBTableInfoClass.Instance;
            }

            /// <summary>
            /// SQL information for commands comes from the TOLEDBSQLInfo class object at the top of
            /// this file.
            /// </summary>
            [return: TAliasType(typeof(TSQLInfo.__n04f7c510531a3525211ca975))]
            public override TSQLInfo.__n04f7c510531a3525211ca975 GetSQLInfoClass()
            {
                return TOLEDBSQLInfo.TOLEDBSQLInfoClass.Instance;
            }

            /// <summary>
            /// The parser class object is TMSParser's, declared in TMSParser.cs, so commands built
            /// through this class object parse with that parser.
            /// </summary>
            [return: TAliasType(typeof(TSQLParser.__n38cd6fa4204e93bd06eda00f))]
            public override TSQLParser.__n38cd6fa4204e93bd06eda00f GetParserClass()
            {
                return TMSParser.TMSParserClass.Instance;
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBTableInfo : TCRTableInfo
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOLEDBTableInfoClass : TCRTableInfo.__n70839da1c91b10f6441df297
        {
            public static TOLEDBTableInfoClass Instance;

            public TOLEDBTableInfoClass() : base()
            {
                FInstanceTypeHandle = typeof(TOLEDBTableInfo).TypeHandle;
                FClassParent = TCRTableInfo.__n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c;
            }

            static TOLEDBTableInfoClass()
            {
                Instance = new TOLEDBTableInfo.TOLEDBTableInfoClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBTableInfo).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TCRTablesInfo Owner)
            {
                // Each table info belongs to the TCRTablesInfo passed as Owner.
                return new TOLEDBTableInfo(Owner);
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBStream : ISequentialStream, IDisposable
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOLEDBStreamClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static TOLEDBStreamClass Instance;

            /// <summary>
            /// The base of this class object is the root class-object type in its base list, and
            /// only the type handle is set here.
            /// </summary>
            public TOLEDBStreamClass() : base()
            {
                FInstanceTypeHandle = typeof(TOLEDBStream).TypeHandle;
            }

            static TOLEDBStreamClass()
            {
                Instance = new TOLEDBStream.TOLEDBStreamClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBStream).TypeHandle);
            }

            /// <summary>
            /// Three overloads: wrap a TBlob, wrap a TStream, or create a stream with no source.
            /// The two wrapping forms also take the TList given as StreamList, forwarded unchanged
            /// to the constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TBlob Blob, TList StreamList)
            {
                return new TOLEDBStream(Blob, StreamList);
            }

            public virtual object __n44d8890f883820620ec58307(TStream Stream, TList StreamList)
            {
                return new TOLEDBStream(Stream, StreamList);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new TOLEDBStream();
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class TOLEDBThreadWrapper : TCRThreadWrapper
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOLEDBThreadWrapperClass : TCRThreadWrapper.TCRThreadWrapperClass
        {
            public static TOLEDBThreadWrapperClass Instance;

            public TOLEDBThreadWrapperClass() : base()
            {
                // This class object derives from TCRThreadWrapperClass itself. The base
                // constructor first sets the type handle to TCRThreadWrapper, and this line
                // replaces it with TOLEDBThreadWrapper.
                FInstanceTypeHandle = typeof(TOLEDBThreadWrapper).TypeHandle;
                // The parent link is the TCRThreadWrapperClass.Instance singleton rather than a
                // member of the base type. Reading it runs that class's static constructor first
                // if it has not run yet.
                FClassParent = TCRThreadWrapper.TCRThreadWrapperClass.Instance;
            }

            static TOLEDBThreadWrapperClass()
            {
                Instance = new TOLEDBThreadWrapper.TOLEDBThreadWrapperClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOLEDBThreadWrapper).TypeHandle);
            }

            /// <summary>
            /// Same parameters as the TCRThreadWrapperClass factory, but builds a
            /// TOLEDBThreadWrapper; the thread class object and CreateSuspended pass through
            /// unchanged.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TCRThread.TCRThreadClass ThreadClass, bool CreateSuspended)
            {
                return new TOLEDBThreadWrapper(ThreadClass, CreateSuspended);
            }
        }
    }

    [TUnitName("Devart.Sdac.OLEDBAccessUni")]
    public partial class EOLEDBError : EDAError, IDisposable
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class EOLEDBErrorClass : EDAError.__n5e7429a445f403561d096c1b
        {
            public static EOLEDBErrorClass Instance;

            public EOLEDBErrorClass() : base()
            {
                FInstanceTypeHandle = typeof(EOLEDBError).TypeHandle;
                FClassParent = EDAError.__n5e7429a445f403561d096c1b.__nb235c1e93c71e7796b98d39c;
            }

            static EOLEDBErrorClass()
            {
                Instance = new EOLEDBError.EOLEDBErrorClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EOLEDBError).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307(int ErrorCode, string Msg)
            {
                // The error is built from the numeric ErrorCode and the message text, both
                // forwarded unchanged.
                return new EOLEDBError(ErrorCode, Msg);
            }
        }
    }
}
