// The class references (metaclasses) of the Devart.Dac base and the UniDAC core. Each class has one
// chain of them under the three names its callers use: MetaClass, Meta<Class> and the __n name.
namespace Devart.Dac
{
    public partial class TCRConnection
    {
        /// <summary>The class reference of TCRConnection; MetaClass, MetaTCRConnection and __nbc6aaa1ce336c8605f8503d2 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Stores the runtime handle of TCRConnection in FInstanceTypeHandle, a field this
            /// class inherits. The singleton below is built through MetaTCRConnection and
            /// __nbc6aaa1ce336c8605f8503d2, and C# runs base constructors first, so this body runs
            /// whenever that singleton is created.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRConnection).TypeHandle; }

            /// <summary>
            /// Forwards to MetaTCRConnection.Instance, which reads the singleton field.
            /// MetaClass.Instance, MetaTCRConnection.Instance and
            /// __nbc6aaa1ce336c8605f8503d2.__nb235c1e93c71e7796b98d39c therefore return the same
            /// object, typed less precisely the further up the chain a caller asks.
            /// </summary>
            public static MetaClass Instance { get { return MetaTCRConnection.Instance; } }
        }

        public partial class MetaTCRConnection : MetaClass
        {
            /// <summary>
            /// The `new` modifier hides MetaClass.Instance so this property can return the narrower
            /// MetaTCRConnection type. The field it reads is typed as the most derived class, so
            /// returning it here is an implicit upcast with no runtime check.
            /// </summary>
            public static new MetaTCRConnection Instance { get { return __nbc6aaa1ce336c8605f8503d2.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nbc6aaa1ce336c8605f8503d2 : MetaTCRConnection
        {
            /// <summary>
            /// The one object of this chain. A static readonly field is set once by the type's
            /// initialization, no later than its first read, and cannot be reassigned afterwards.
            /// Every Instance property above ends here, so all callers share this object and any
            /// state it holds.
            /// </summary>
            public new static readonly __nbc6aaa1ce336c8605f8503d2 __nb235c1e93c71e7796b98d39c = new __nbc6aaa1ce336c8605f8503d2();
        }
    }

    public partial class TCRCommand
    {
        /// <summary>The class reference of TCRCommand; MetaClass, MetaTCRCommand and __ne24cc889a3b1db99dd7c14a1 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Same pattern for TCRCommand. This constructor leaves FClassParent untouched, so the
            /// chain keeps whatever value the base class gives it. Only the subclass metaclasses
            /// further down assign a parent.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRCommand).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRCommand.Instance; } }
        }

        public partial class MetaTCRCommand : MetaClass
        {
            /// <summary>
            /// Returns the TCRCommand singleton typed as MetaTCRCommand. It reads the field of
            /// __ne24cc889a3b1db99dd7c14a1, so the first call can trigger that class's static
            /// initialization.
            /// </summary>
            public static new MetaTCRCommand Instance { get { return __ne24cc889a3b1db99dd7c14a1.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __ne24cc889a3b1db99dd7c14a1 : MetaTCRCommand
        {
            /// <summary>
            /// Created once. Its type derives from MetaTCRCommand, which derives from MetaClass, so
            /// construction runs the MetaClass constructor and records the TCRCommand handle.
            /// </summary>
            public new static readonly __ne24cc889a3b1db99dd7c14a1 __nb235c1e93c71e7796b98d39c = new __ne24cc889a3b1db99dd7c14a1();
        }
    }

    public partial class TCRTransaction
    {
        /// <summary>The class reference of TCRTransaction; MetaClass, MetaTCRTransaction and __n06d4a1f28db97cde30976b5c are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRTransaction handle. The class derives directly from the
            /// Borland.Delphi base, so no other metaclass constructor in this file runs before this
            /// one.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRTransaction).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRTransaction.Instance; } }
        }

        public partial class MetaTCRTransaction : MetaClass
        {
            /// <summary>
            /// All three names of the TCRTransaction class reference resolve to the object held in
            /// __n06d4a1f28db97cde30976b5c.
            /// </summary>
            public static new MetaTCRTransaction Instance { get { return __n06d4a1f28db97cde30976b5c.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n06d4a1f28db97cde30976b5c : MetaTCRTransaction
        {
            public new static readonly __n06d4a1f28db97cde30976b5c __nb235c1e93c71e7796b98d39c = new __n06d4a1f28db97cde30976b5c();
        }
    }

    public partial class TData
    {
        /// <summary>The class reference of TData; MetaClass, MetaTData and __nee38d13592ef3289f5819d7a are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TData handle. This constructor also runs while the TCRRecordSet
            /// singleton is being built, because TCRRecordSet.MetaClass derives from TData's __n
            /// class. In that case the TCRRecordSet constructor overwrites the value straight
            /// afterwards.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TData).TypeHandle; }

            public static MetaClass Instance { get { return MetaTData.Instance; } }
        }

        public partial class MetaTData : MetaClass
        {
            /// <summary>
            /// Also read by TCRRecordSet.MetaClass's constructor to fill FClassParent. Through this
            /// property, TData's singleton is initialized before the TCRRecordSet one stores it.
            /// </summary>
            public static new MetaTData Instance { get { return __nee38d13592ef3289f5819d7a.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nee38d13592ef3289f5819d7a : MetaTData
        {
            /// <summary>
            /// The TData singleton. It is both the class reference of TData and the object that
            /// TCRRecordSet's reference points to as its parent.
            /// </summary>
            public new static readonly __nee38d13592ef3289f5819d7a __nb235c1e93c71e7796b98d39c = new __nee38d13592ef3289f5819d7a();
        }
    }

    public partial class TCRRecordSet
    {
        /// <summary>The class reference of TCRRecordSet; MetaClass, MetaTCRRecordSet and __na904367952fb923b78345f4c are its names.</summary>
        public partial class MetaClass : TData.__nee38d13592ef3289f5819d7a
        {
            /// <summary>
            /// Trace of building the TCRRecordSet singleton. The TData MetaClass constructor runs
            /// first and sets the handle to TData. This body then replaces it with the TCRRecordSet
            /// handle and sets FClassParent to TData's singleton. The final values are therefore
            /// the handle of TCRRecordSet and the parent TData. Reordering the two assignments
            /// would not change this, but moving them into a base would.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRRecordSet).TypeHandle; FClassParent = TData.MetaTData.Instance; }

            /// <summary>
            /// Returns the TCRRecordSet singleton, which is a different object from TData's even
            /// though its type derives from TData's __n class.
            /// </summary>
            public static MetaClass Instance { get { return MetaTCRRecordSet.Instance; } }
        }

        public partial class MetaTCRRecordSet : MetaClass
        {
            /// <summary>
            /// Reads the field declared just below, not the same-named field inherited from
            /// TData.__nee38d13592ef3289f5819d7a. C# resolves the name to the nearest declaration,
            /// so this yields the TCRRecordSet object.
            /// </summary>
            public static new MetaTCRRecordSet Instance { get { return __na904367952fb923b78345f4c.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __na904367952fb923b78345f4c : MetaTCRRecordSet
        {
            /// <summary>
            /// The `new` modifier hides the inherited field of the same name from
            /// TData.__nee38d13592ef3289f5819d7a. Each class therefore keeps its own singleton:
            /// this one holds the TCRRecordSet object, while TData's field still holds the TData
            /// one. Removing `new` would keep that behaviour but draw a compiler warning.
            /// </summary>
            public new static readonly __na904367952fb923b78345f4c __nb235c1e93c71e7796b98d39c = new __na904367952fb923b78345f4c();
        }
    }

    public partial class TFieldDesc
    {
        /// <summary>The class reference of TFieldDesc; MetaClass, MetaTFieldDesc and __n3c20c78f75408d867b1131de are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TFieldDesc handle. When the TCRFieldDesc singleton is built, this runs
            /// first and is then overwritten.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TFieldDesc).TypeHandle; }

            public static MetaClass Instance { get { return MetaTFieldDesc.Instance; } }
        }

        public partial class MetaTFieldDesc : MetaClass
        {
            /// <summary>
            /// Its first read initializes TFieldDesc's singleton. TCRFieldDesc's constructor
            /// depends on this to obtain its parent reference.
            /// </summary>
            public static new MetaTFieldDesc Instance { get { return __n3c20c78f75408d867b1131de.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n3c20c78f75408d867b1131de : MetaTFieldDesc
        {
            /// <summary>
            /// The TFieldDesc singleton, also stored as FClassParent by the TCRFieldDesc class
            /// reference.
            /// </summary>
            public new static readonly __n3c20c78f75408d867b1131de __nb235c1e93c71e7796b98d39c = new __n3c20c78f75408d867b1131de();
        }
    }

    public partial class TCRFieldDesc
    {
        /// <summary>The class reference of TCRFieldDesc; MetaClass, MetaTCRFieldDesc and __n37d499c68cd5d73d4f0d5444 are its names.</summary>
        public partial class MetaClass : TFieldDesc.__n3c20c78f75408d867b1131de
        {
            /// <summary>
            /// Runs after the TFieldDesc MetaClass constructor. The final handle is TCRFieldDesc
            /// and the parent is TFieldDesc's singleton, so walking FClassParent from TCRFieldDesc
            /// reaches TFieldDesc in one step.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRFieldDesc).TypeHandle; FClassParent = TFieldDesc.MetaTFieldDesc.Instance; }

            public static MetaClass Instance { get { return MetaTCRFieldDesc.Instance; } }
        }

        public partial class MetaTCRFieldDesc : MetaClass
        {
            public static new MetaTCRFieldDesc Instance { get { return __n37d499c68cd5d73d4f0d5444.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n37d499c68cd5d73d4f0d5444 : MetaTCRFieldDesc
        {
            /// <summary>
            /// Hides the inherited TFieldDesc field of the same name, so each of the two classes
            /// keeps a separate singleton.
            /// </summary>
            public new static readonly __n37d499c68cd5d73d4f0d5444 __nb235c1e93c71e7796b98d39c = new __n37d499c68cd5d73d4f0d5444();
        }
    }

    public partial class TParamDesc
    {
        /// <summary>The class reference of TParamDesc; MetaClass, MetaTParamDesc and __nafe39093fcddf54f98bc6cdf are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TParamDesc handle. The class derives directly from the Borland.Delphi
            /// base, and nothing in this file sets its parent.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TParamDesc).TypeHandle; }

            public static MetaClass Instance { get { return MetaTParamDesc.Instance; } }
        }

        public partial class MetaTParamDesc : MetaClass
        {
            public static new MetaTParamDesc Instance { get { return __nafe39093fcddf54f98bc6cdf.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nafe39093fcddf54f98bc6cdf : MetaTParamDesc
        {
            /// <summary>
            /// The TParamDesc singleton, reached through MetaClass.Instance and
            /// MetaTParamDesc.Instance.
            /// </summary>
            public new static readonly __nafe39093fcddf54f98bc6cdf __nb235c1e93c71e7796b98d39c = new __nafe39093fcddf54f98bc6cdf();
        }
    }

    public partial class TParser
    {
        /// <summary>The class reference of TParser; MetaClass, MetaTParser and __n73a5d83052b67db37e7d5dc5 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TParser handle. The TSQLParser reference derives from TParser's __n
            /// class, so this constructor also runs during TSQLParser's construction before being
            /// overwritten.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TParser).TypeHandle; }

            public static MetaClass Instance { get { return MetaTParser.Instance; } }
        }

        public partial class MetaTParser : MetaClass
        {
            /// <summary>
            /// Read by TSQLParser.MetaClass's constructor to fill FClassParent, which forces
            /// TParser's singleton to exist first.
            /// </summary>
            public static new MetaTParser Instance { get { return __n73a5d83052b67db37e7d5dc5.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n73a5d83052b67db37e7d5dc5 : MetaTParser
        {
            /// <summary>
            /// The TParser singleton. TParser's chain has no creation method, so the ones declared
            /// for TSQLParser below exist only on the TSQLParser reference and its subclasses.
            /// </summary>
            public new static readonly __n73a5d83052b67db37e7d5dc5 __nb235c1e93c71e7796b98d39c = new __n73a5d83052b67db37e7d5dc5();
        }
    }

    public partial class TSQLParser
    {
        /// <summary>The class reference of TSQLParser; MetaClass, MetaTSQLParser and __n38cd6fa4204e93bd06eda00f are its names.</summary>
        public partial class MetaClass : TParser.__n73a5d83052b67db37e7d5dc5
        {
            /// <summary>
            /// The final values are the TSQLParser handle and TParser's singleton as parent. The
            /// TParser MetaClass constructor has already run and set the handle to TParser, and
            /// this body replaces it.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TSQLParser).TypeHandle; FClassParent = TParser.MetaTParser.Instance; }

            /// <summary>
            /// Returns the TSQLParser singleton. Its creation methods are virtual, so calls through
            /// this reference reach any override in a subclass metaclass.
            /// </summary>
            public static MetaClass Instance { get { return MetaTSQLParser.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(string Text)
            {
                // Builds the object by reflection from the InstanceType of this metaclass object,
                // passing Text as the only constructor argument. The type must have a public
                // constructor accepting one string; otherwise Activator throws
                // MissingMethodException. An exception inside that constructor arrives wrapped in
                // TargetInvocationException. The result is typed object, so callers cast it.
                return System.Activator.CreateInstance(InstanceType, new object[] { Text });
            }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(Borland.Vcl.TStream Stream, System.Text.Encoding AEncoding = null)
            {
                // Passes exactly two arguments, in the order Stream then encoding, so the target
                // needs a public two-parameter constructor in that order. When AEncoding is left
                // at its default, the array holds null, which gives Activator no type to match on
                // for that slot. The constructor is then picked from the stream argument and the
                // parameter count alone.
                return System.Activator.CreateInstance(InstanceType, new object[] { Stream, AEncoding });
            }
        }

        public partial class MetaTSQLParser : MetaClass
        {
            /// <summary>
            /// Returns the TSQLParser singleton typed as MetaTSQLParser, so both creation methods
            /// are available without a cast.
            /// </summary>
            public static new MetaTSQLParser Instance { get { return __n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n38cd6fa4204e93bd06eda00f : MetaTSQLParser
        {
            /// <summary>
            /// Hides the same-named field inherited from TParser's __n class, keeping the
            /// TSQLParser and TParser singletons separate.
            /// </summary>
            public new static readonly __n38cd6fa4204e93bd06eda00f __nb235c1e93c71e7796b98d39c = new __n38cd6fa4204e93bd06eda00f();
        }
    }

    public partial class TSQLInfo
    {
        /// <summary>The class reference of TSQLInfo; MetaClass, MetaTSQLInfo and __n04f7c510531a3525211ca975 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TSQLInfo handle. The chain has no parent assignment and no creation
            /// method.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TSQLInfo).TypeHandle; }

            public static MetaClass Instance { get { return MetaTSQLInfo.Instance; } }
        }

        public partial class MetaTSQLInfo : MetaClass
        {
            /// <summary>
            /// All three names of the TSQLInfo reference resolve to the object below.
            /// </summary>
            public static new MetaTSQLInfo Instance { get { return __n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n04f7c510531a3525211ca975 : MetaTSQLInfo
        {
            public new static readonly __n04f7c510531a3525211ca975 __nb235c1e93c71e7796b98d39c = new __n04f7c510531a3525211ca975();
        }
    }

    public partial class TCRTableInfo
    {
        /// <summary>The class reference of TCRTableInfo; MetaClass, MetaTCRTableInfo and __n70839da1c91b10f6441df297 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRTableInfo handle used for this reference's identity.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRTableInfo).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRTableInfo.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TCRTablesInfo Owner)
            {
                // Creates the referred class with Owner as its single constructor argument. If
                // Owner is null, the only fact Activator has to match on is the argument count.
                // With a non-null Owner, its runtime type must fit the constructor's parameter. A
                // failing constructor surfaces as TargetInvocationException.
                return System.Activator.CreateInstance(InstanceType, new object[] { Owner });
            }
        }

        public partial class MetaTCRTableInfo : MetaClass
        {
            /// <summary>
            /// Returns the TCRTableInfo singleton, the object on which the creation method above is
            /// normally called.
            /// </summary>
            public static new MetaTCRTableInfo Instance { get { return __n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n70839da1c91b10f6441df297 : MetaTCRTableInfo
        {
            public new static readonly __n70839da1c91b10f6441df297 __nb235c1e93c71e7796b98d39c = new __n70839da1c91b10f6441df297();
        }
    }

    public partial class TCRConnectionParameters
    {
        /// <summary>The class reference of TCRConnectionParameters; MetaClass, MetaTCRConnectionParameters and __ne3604efe6709e875c5cba322 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRConnectionParameters handle. The class is also used as the second
            /// argument type of the TCRLocalConnectionPool creation method further down.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRConnectionParameters).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRConnectionParameters.Instance; } }
        }

        public partial class MetaTCRConnectionParameters : MetaClass
        {
            /// <summary>
            /// Resolves to the single TCRConnectionParameters reference held below.
            /// </summary>
            public static new MetaTCRConnectionParameters Instance { get { return __ne3604efe6709e875c5cba322.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __ne3604efe6709e875c5cba322 : MetaTCRConnectionParameters
        {
            public new static readonly __ne3604efe6709e875c5cba322 __nb235c1e93c71e7796b98d39c = new __ne3604efe6709e875c5cba322();
        }
    }

    public partial class TCRConnectionPoolManager
    {
        /// <summary>The class reference of TCRConnectionPoolManager; MetaClass, MetaTCRConnectionPoolManager and __ne4579be4414b73b1e1eac582 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRConnectionPoolManager handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRConnectionPoolManager).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRConnectionPoolManager.Instance; } }
        }

        public partial class MetaTCRConnectionPoolManager : MetaClass
        {
            /// <summary>
            /// Returns the TCRConnectionPoolManager singleton.
            /// </summary>
            public static new MetaTCRConnectionPoolManager Instance { get { return __ne4579be4414b73b1e1eac582.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __ne4579be4414b73b1e1eac582 : MetaTCRConnectionPoolManager
        {
            public new static readonly __ne4579be4414b73b1e1eac582 __nb235c1e93c71e7796b98d39c = new __ne4579be4414b73b1e1eac582();
        }
    }

    public partial class TCRLocalConnectionPool
    {
        /// <summary>The class reference of TCRLocalConnectionPool; MetaClass, MetaTCRLocalConnectionPool and __n964de598c86efd60596b4fe6 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRLocalConnectionPool handle; this reference also carries a
            /// two-argument creation method.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRLocalConnectionPool).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRLocalConnectionPool.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
            {
                // The array order must match the constructor's parameter order, Manager first and
                // ConnectionParameters second. Activator binds by position and type, so swapping
                // them would find no constructor and throw MissingMethodException. The new object
                // is returned as object.
                return System.Activator.CreateInstance(InstanceType, new object[] { Manager, ConnectionParameters });
            }
        }

        public partial class MetaTCRLocalConnectionPool : MetaClass
        {
            /// <summary>
            /// Returns the TCRLocalConnectionPool singleton typed so its creation method can be
            /// called directly.
            /// </summary>
            public static new MetaTCRLocalConnectionPool Instance { get { return __n964de598c86efd60596b4fe6.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n964de598c86efd60596b4fe6 : MetaTCRLocalConnectionPool
        {
            public new static readonly __n964de598c86efd60596b4fe6 __nb235c1e93c71e7796b98d39c = new __n964de598c86efd60596b4fe6();
        }
    }

    public partial class TCRServerEnumerator
    {
        /// <summary>The class reference of TCRServerEnumerator; MetaClass, MetaTCRServerEnumerator and __n034ef829da5dfc445c8af38e are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRServerEnumerator handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRServerEnumerator).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRServerEnumerator.Instance; } }
        }

        public partial class MetaTCRServerEnumerator : MetaClass
        {
            /// <summary>
            /// All three names of the TCRServerEnumerator reference resolve to the field below.
            /// </summary>
            public static new MetaTCRServerEnumerator Instance { get { return __n034ef829da5dfc445c8af38e.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n034ef829da5dfc445c8af38e : MetaTCRServerEnumerator
        {
            public new static readonly __n034ef829da5dfc445c8af38e __nb235c1e93c71e7796b98d39c = new __n034ef829da5dfc445c8af38e();
        }
    }

    public partial class TCRLoader
    {
        /// <summary>The class reference of TCRLoader; MetaClass, MetaTCRLoader and __n4f88db26331223b8bb22fbce are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRLoader handle. This chain has no creation method of its own.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRLoader).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRLoader.Instance; } }
        }

        public partial class MetaTCRLoader : MetaClass
        {
            public static new MetaTCRLoader Instance { get { return __n4f88db26331223b8bb22fbce.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n4f88db26331223b8bb22fbce : MetaTCRLoader
        {
            public new static readonly __n4f88db26331223b8bb22fbce __nb235c1e93c71e7796b98d39c = new __n4f88db26331223b8bb22fbce();
        }
    }

    public partial class TCRLoaderColumn
    {
        /// <summary>The class reference of TCRLoaderColumn; MetaClass, MetaTCRLoaderColumn and __n762b826f3868ef2931e4cab6 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRLoaderColumn handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRLoaderColumn).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRLoaderColumn.Instance; } }
        }

        public partial class MetaTCRLoaderColumn : MetaClass
        {
            public static new MetaTCRLoaderColumn Instance { get { return __n762b826f3868ef2931e4cab6.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n762b826f3868ef2931e4cab6 : MetaTCRLoaderColumn
        {
            public new static readonly __n762b826f3868ef2931e4cab6 __nb235c1e93c71e7796b98d39c = new __n762b826f3868ef2931e4cab6();
        }
    }

    public partial class TCRMetaData
    {
        /// <summary>The class reference of TCRMetaData; MetaClass, MetaTCRMetaData and __n7db3de2d99b57bcf7c9630dc are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRMetaData handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRMetaData).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRMetaData.Instance; } }
        }

        public partial class MetaTCRMetaData : MetaClass
        {
            /// <summary>
            /// Returns the TCRMetaData singleton.
            /// </summary>
            public static new MetaTCRMetaData Instance { get { return __n7db3de2d99b57bcf7c9630dc.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n7db3de2d99b57bcf7c9630dc : MetaTCRMetaData
        {
            public new static readonly __n7db3de2d99b57bcf7c9630dc __nb235c1e93c71e7796b98d39c = new __n7db3de2d99b57bcf7c9630dc();
        }
    }

    public partial class TDADataSetService
    {
        /// <summary>The class reference of TDADataSetService; MetaClass, MetaTDADataSetService and __ne518c55cab910aed6b8122cc are its names.</summary>
        public partial class MetaClass : TDataSetService.MetaTDataSetService
        {
            /// <summary>
            /// TDataSetService has only two metaclass names, so this reference derives from
            /// MetaTDataSetService rather than from an __n class. It inherits the creation method
            /// that takes a TMemDataSet. Construction runs TDataSetService's MetaClass constructor,
            /// then this one, leaving the handle of TDADataSetService and TDataSetService's
            /// singleton as the parent.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDADataSetService).TypeHandle; FClassParent = TDataSetService.MetaTDataSetService.Instance; }

            /// <summary>
            /// Returns the TDADataSetService singleton. Calling the inherited creation method on it
            /// runs against this object, whose handle names TDADataSetService.
            /// </summary>
            public static MetaClass Instance { get { return MetaTDADataSetService.Instance; } }
        }

        public partial class MetaTDADataSetService : MetaClass
        {
            public static new MetaTDADataSetService Instance { get { return __ne518c55cab910aed6b8122cc.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __ne518c55cab910aed6b8122cc : MetaTDADataSetService
        {
            /// <summary>
            /// Hides nothing inherited, since MetaTDataSetService declares its singleton as a
            /// private field named FInstance. The two singletons stay separate all the same.
            /// </summary>
            public new static readonly __ne518c55cab910aed6b8122cc __nb235c1e93c71e7796b98d39c = new __ne518c55cab910aed6b8122cc();
        }
    }

    public partial class TDADataSetUpdater
    {
        /// <summary>The class reference of TDADataSetUpdater; MetaClass, MetaTDADataSetUpdater and __n11efdaa9a6da4c8c78702e58 are its names.</summary>
        public partial class MetaClass : TDataSetUpdater.MetaTDataSetUpdater
        {
            /// <summary>
            /// Follows the same layout as TDADataSetService. It derives from MetaTDataSetUpdater,
            /// inherits the creation method taking a TDataSetService owner, and ends with the
            /// handle of TDADataSetUpdater and TDataSetUpdater's singleton as parent.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDADataSetUpdater).TypeHandle; FClassParent = TDataSetUpdater.MetaTDataSetUpdater.Instance; }

            public static MetaClass Instance { get { return MetaTDADataSetUpdater.Instance; } }
        }

        public partial class MetaTDADataSetUpdater : MetaClass
        {
            /// <summary>
            /// Returns the TDADataSetUpdater singleton.
            /// </summary>
            public static new MetaTDADataSetUpdater Instance { get { return __n11efdaa9a6da4c8c78702e58.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n11efdaa9a6da4c8c78702e58 : MetaTDADataSetUpdater
        {
            public new static readonly __n11efdaa9a6da4c8c78702e58 __nb235c1e93c71e7796b98d39c = new __n11efdaa9a6da4c8c78702e58();
        }
    }

    public partial class TDASQLGenerator
    {
        /// <summary>The class reference of TDASQLGenerator; MetaClass, MetaTDASQLGenerator and __ne5a5b877914b313367575425 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDASQLGenerator handle. The owner type of its creation method is the
            /// TDADataSetService class whose reference appears above.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDASQLGenerator).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDASQLGenerator.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TDADataSetService Owner)
            {
                // Passes Owner as the only constructor argument. A TDADataSetService owner must
                // fit a public constructor parameter of the created type; otherwise Activator
                // throws MissingMethodException.
                return System.Activator.CreateInstance(InstanceType, new object[] { Owner });
            }
        }

        public partial class MetaTDASQLGenerator : MetaClass
        {
            /// <summary>
            /// Returns the TDASQLGenerator singleton.
            /// </summary>
            public static new MetaTDASQLGenerator Instance { get { return __ne5a5b877914b313367575425.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __ne5a5b877914b313367575425 : MetaTDASQLGenerator
        {
            public new static readonly __ne5a5b877914b313367575425 __nb235c1e93c71e7796b98d39c = new __ne5a5b877914b313367575425();
        }
    }

    public partial class TDAScriptProcessor
    {
        /// <summary>The class reference of TDAScriptProcessor; MetaClass, MetaTDAScriptProcessor and __n76f899849937bfded546ffbd are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDAScriptProcessor handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDAScriptProcessor).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDAScriptProcessor.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TDAScript Owner)
            {
                // Creates the referred class around a TDAScript owner. Because the method is
                // virtual, a subclass metaclass can substitute its own construction.
                return System.Activator.CreateInstance(InstanceType, new object[] { Owner });
            }
        }

        public partial class MetaTDAScriptProcessor : MetaClass
        {
            /// <summary>
            /// Returns the TDAScriptProcessor singleton.
            /// </summary>
            public static new MetaTDAScriptProcessor Instance { get { return __n76f899849937bfded546ffbd.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n76f899849937bfded546ffbd : MetaTDAScriptProcessor
        {
            public new static readonly __n76f899849937bfded546ffbd __nb235c1e93c71e7796b98d39c = new __n76f899849937bfded546ffbd();
        }
    }

    public partial class TDADumpProcessor
    {
        /// <summary>The class reference of TDADumpProcessor; MetaClass, MetaTDADumpProcessor and __nc782fc9b3c07a4acd7b2fbc0 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDADumpProcessor handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDADumpProcessor).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDADumpProcessor.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TDADump Owner)
            {
                // Creates the referred class around a TDADump owner. Constructor failures arrive
                // wrapped in TargetInvocationException, not as the original exception.
                return System.Activator.CreateInstance(InstanceType, new object[] { Owner });
            }
        }

        public partial class MetaTDADumpProcessor : MetaClass
        {
            /// <summary>
            /// Returns the TDADumpProcessor singleton.
            /// </summary>
            public static new MetaTDADumpProcessor Instance { get { return __nc782fc9b3c07a4acd7b2fbc0.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nc782fc9b3c07a4acd7b2fbc0 : MetaTDADumpProcessor
        {
            public new static readonly __nc782fc9b3c07a4acd7b2fbc0 __nb235c1e93c71e7796b98d39c = new __nc782fc9b3c07a4acd7b2fbc0();
        }
    }

    public partial class TDataTypesMap
    {
        /// <summary>The class reference of TDataTypesMap; MetaClass, MetaTDataTypesMap and __n5ec1a0dd4ae8e5508c74ec5e are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDataTypesMap handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDataTypesMap).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDataTypesMap.Instance; } }
        }

        public partial class MetaTDataTypesMap : MetaClass
        {
            public static new MetaTDataTypesMap Instance { get { return __n5ec1a0dd4ae8e5508c74ec5e.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n5ec1a0dd4ae8e5508c74ec5e : MetaTDataTypesMap
        {
            public new static readonly __n5ec1a0dd4ae8e5508c74ec5e __nb235c1e93c71e7796b98d39c = new __n5ec1a0dd4ae8e5508c74ec5e();
        }
    }

    public partial class TCRVio
    {
        /// <summary>The class reference of TCRVio; MetaClass, MetaTCRVio and __n0d2f8dd237609f02b1071cbf are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRVio handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRVio).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRVio.Instance; } }
        }

        public partial class MetaTCRVio : MetaClass
        {
            public static new MetaTCRVio Instance { get { return __n0d2f8dd237609f02b1071cbf.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n0d2f8dd237609f02b1071cbf : MetaTCRVio
        {
            public new static readonly __n0d2f8dd237609f02b1071cbf __nb235c1e93c71e7796b98d39c = new __n0d2f8dd237609f02b1071cbf();
        }
    }

    public partial class TDBAccessUtils
    {
        /// <summary>The class reference of TDBAccessUtils; MetaClass, MetaTDBAccessUtils and __n3be3c5c1dc3c5f452da7413a are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDBAccessUtils handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDBAccessUtils).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDBAccessUtils.Instance; } }
        }

        public partial class MetaTDBAccessUtils : MetaClass
        {
            public static new MetaTDBAccessUtils Instance { get { return __n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n3be3c5c1dc3c5f452da7413a : MetaTDBAccessUtils
        {
            public new static readonly __n3be3c5c1dc3c5f452da7413a __nb235c1e93c71e7796b98d39c = new __n3be3c5c1dc3c5f452da7413a();
        }
    }

    public partial class TCRAlerter
    {
        /// <summary>The class reference of TCRAlerter; MetaClass, MetaTCRAlerter and __nc8bc9eeedaf92dd69a64467f are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCRAlerter handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCRAlerter).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCRAlerter.Instance; } }
        }

        public partial class MetaTCRAlerter : MetaClass
        {
            /// <summary>
            /// Returns the TCRAlerter singleton.
            /// </summary>
            public static new MetaTCRAlerter Instance { get { return __nc8bc9eeedaf92dd69a64467f.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nc8bc9eeedaf92dd69a64467f : MetaTCRAlerter
        {
            public new static readonly __nc8bc9eeedaf92dd69a64467f __nb235c1e93c71e7796b98d39c = new __nc8bc9eeedaf92dd69a64467f();
        }
    }

    public partial class TSharedObject
    {
        /// <summary>The class reference of TSharedObject; MetaClass, MetaTSharedObject are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TSharedObject handle. TDBObject, TObjectType and TBlob derive their
            /// references from MetaTSharedObject, so this body runs first while each of their
            /// singletons is built.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TSharedObject).TypeHandle; }

            /// <summary>
            /// Returns the object held in MetaTSharedObject's private field. This chain has only
            /// two names and no __n class.
            /// </summary>
            public static MetaClass Instance { get { return MetaTSharedObject.Instance; } }
        }

        public partial class MetaTSharedObject : MetaClass
        {
            /// <summary>
            /// Returns the private field declared on the next line. Static field initializers run
            /// before the first read, so this never returns null from outside the class.
            /// </summary>
            public static new MetaTSharedObject Instance { get { return FInstance; } }
            /// <summary>
            /// The TSharedObject singleton. Its runtime type is MetaTSharedObject itself, and it is
            /// private, so code outside the class reaches it only through the Instance properties.
            /// </summary>
            private static readonly MetaTSharedObject FInstance = new MetaTSharedObject();
        }
    }

    public partial class TDBObject
    {
        /// <summary>The class reference of TDBObject; MetaClass, MetaTDBObject and __nf9603910797327e52f700c92 are its names.</summary>
        public partial class MetaClass : TSharedObject.MetaTSharedObject
        {
            /// <summary>
            /// Runs after the TSharedObject MetaClass constructor. The result is the TDBObject
            /// handle, with TSharedObject's singleton as parent.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDBObject).TypeHandle; FClassParent = TSharedObject.MetaTSharedObject.Instance; }

            public static MetaClass Instance { get { return MetaTDBObject.Instance; } }
        }

        public partial class MetaTDBObject : MetaClass
        {
            /// <summary>
            /// Returns the TDBObject singleton, a separate object from TSharedObject's even though
            /// its type derives from MetaTSharedObject.
            /// </summary>
            public static new MetaTDBObject Instance { get { return __nf9603910797327e52f700c92.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nf9603910797327e52f700c92 : MetaTDBObject
        {
            public new static readonly __nf9603910797327e52f700c92 __nb235c1e93c71e7796b98d39c = new __nf9603910797327e52f700c92();
        }
    }

    public partial class TObjectType
    {
        /// <summary>The class reference of TObjectType; MetaClass, MetaTObjectType and __n047d0d83f2785b0eed5de68f are its names.</summary>
        public partial class MetaClass : TSharedObject.MetaTSharedObject
        {
            /// <summary>
            /// Like TDBObject, its reference derives from MetaTSharedObject. The handle ends as
            /// TObjectType and the parent as TSharedObject's singleton.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TObjectType).TypeHandle; FClassParent = TSharedObject.MetaTSharedObject.Instance; }

            public static MetaClass Instance { get { return MetaTObjectType.Instance; } }
        }

        public partial class MetaTObjectType : MetaClass
        {
            /// <summary>
            /// Returns the TObjectType singleton.
            /// </summary>
            public static new MetaTObjectType Instance { get { return __n047d0d83f2785b0eed5de68f.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n047d0d83f2785b0eed5de68f : MetaTObjectType
        {
            public new static readonly __n047d0d83f2785b0eed5de68f __nb235c1e93c71e7796b98d39c = new __n047d0d83f2785b0eed5de68f();
        }
    }

    public partial class TBlob
    {
        /// <summary>The class reference of TBlob; MetaClass, MetaTBlob are its names.</summary>
        public partial class MetaClass : TSharedObject.MetaTSharedObject
        {
            /// <summary>
            /// Ends with the TBlob handle and TSharedObject's singleton as parent. The chain has
            /// only two names, so TCompressedBlob derives from MetaTBlob directly.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TBlob).TypeHandle; FClassParent = TSharedObject.MetaTSharedObject.Instance; }

            public static MetaClass Instance { get { return MetaTBlob.Instance; } }
        }

        public partial class MetaTBlob : MetaClass
        {
            /// <summary>
            /// Returns the private TBlob singleton declared below.
            /// </summary>
            public static new MetaTBlob Instance { get { return FInstance; } }
            /// <summary>
            /// The TBlob singleton. Its runtime type is MetaTBlob, and it is also stored as
            /// FClassParent by the TCompressedBlob reference.
            /// </summary>
            private static readonly MetaTBlob FInstance = new MetaTBlob();
        }
    }

    public partial class TCompressedBlob
    {
        /// <summary>The class reference of TCompressedBlob; MetaClass, MetaTCompressedBlob and __nf03cf74ad280e595c901d663 are its names.</summary>
        public partial class MetaClass : TBlob.MetaTBlob
        {
            /// <summary>
            /// Three constructors run to build this singleton. TSharedObject's sets the
            /// TSharedObject handle. TBlob's replaces it with TBlob and sets the parent to
            /// TSharedObject. This one replaces both with the TCompressedBlob handle and TBlob's
            /// singleton. Following FClassParent from here gives TBlob, then TSharedObject.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCompressedBlob).TypeHandle; FClassParent = TBlob.MetaTBlob.Instance; }

            public static MetaClass Instance { get { return MetaTCompressedBlob.Instance; } }
        }

        public partial class MetaTCompressedBlob : MetaClass
        {
            /// <summary>
            /// Returns the TCompressedBlob singleton.
            /// </summary>
            public static new MetaTCompressedBlob Instance { get { return __nf03cf74ad280e595c901d663.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __nf03cf74ad280e595c901d663 : MetaTCompressedBlob
        {
            /// <summary>
            /// The TCompressedBlob singleton. MetaTBlob names its own singleton FInstance, so this
            /// field shadows nothing from that chain.
            /// </summary>
            public new static readonly __nf03cf74ad280e595c901d663 __nb235c1e93c71e7796b98d39c = new __nf03cf74ad280e595c901d663();
        }
    }

    public partial class EDAError
    {
        /// <summary>The class reference of EDAError; MetaClass, MetaEDAError and __n5e7429a445f403561d096c1b are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the EDAError handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(EDAError).TypeHandle; }

            public static MetaClass Instance { get { return MetaEDAError.Instance; } }
        }

        public partial class MetaEDAError : MetaClass
        {
            /// <summary>
            /// Returns the EDAError singleton.
            /// </summary>
            public static new MetaEDAError Instance { get { return __n5e7429a445f403561d096c1b.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n5e7429a445f403561d096c1b : MetaEDAError
        {
            public new static readonly __n5e7429a445f403561d096c1b __nb235c1e93c71e7796b98d39c = new __n5e7429a445f403561d096c1b();
        }
    }

    public partial class TCustomDASQLMonitor
    {
        /// <summary>The class reference of TCustomDASQLMonitor; MetaClass, MetaTCustomDASQLMonitor and __n9dce901959942ea2cc607288 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TCustomDASQLMonitor handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TCustomDASQLMonitor).TypeHandle; }

            public static MetaClass Instance { get { return MetaTCustomDASQLMonitor.Instance; } }
        }

        public partial class MetaTCustomDASQLMonitor : MetaClass
        {
            /// <summary>
            /// Returns the TCustomDASQLMonitor singleton.
            /// </summary>
            public static new MetaTCustomDASQLMonitor Instance { get { return __n9dce901959942ea2cc607288.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n9dce901959942ea2cc607288 : MetaTCustomDASQLMonitor
        {
            public new static readonly __n9dce901959942ea2cc607288 __nb235c1e93c71e7796b98d39c = new __n9dce901959942ea2cc607288();
        }
    }

    public partial class TDAParamInfo
    {
        /// <summary>The class reference of TDAParamInfo; MetaClass, MetaTDAParamInfo are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDAParamInfo handle. The chain has two names, with the singleton kept
            /// privately in MetaTDAParamInfo.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDAParamInfo).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDAParamInfo.Instance; } }
        }

        public partial class MetaTDAParamInfo : MetaClass
        {
            public static new MetaTDAParamInfo Instance { get { return FInstance; } }
            /// <summary>
            /// The TDAParamInfo singleton. It is set once during type initialization and is
            /// reachable only through the two Instance properties.
            /// </summary>
            private static readonly MetaTDAParamInfo FInstance = new MetaTDAParamInfo();
        }
    }

    public partial class TDataSetService
    {
        /// <summary>The class reference of TDataSetService; MetaClass, MetaTDataSetService are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDataSetService handle. TDADataSetService's reference derives from
            /// MetaTDataSetService, so this runs first when that singleton is built.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDataSetService).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDataSetService.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TMemDataSet AOwner)
            {
                // Creates the referred class with a TMemDataSet owner. The TDADataSetService
                // reference inherits this method unchanged, so calling it there uses that object's
                // InstanceType.
                return System.Activator.CreateInstance(InstanceType, new object[] { AOwner });
            }
        }

        public partial class MetaTDataSetService : MetaClass
        {
            /// <summary>
            /// Returns the private TDataSetService singleton. TDADataSetService's constructor also
            /// reads it to set its parent.
            /// </summary>
            public static new MetaTDataSetService Instance { get { return FInstance; } }
            /// <summary>
            /// The TDataSetService singleton, with MetaTDataSetService as its runtime type.
            /// </summary>
            private static readonly MetaTDataSetService FInstance = new MetaTDataSetService();
        }
    }

    public partial class TDataSetUpdater
    {
        /// <summary>The class reference of TDataSetUpdater; MetaClass, MetaTDataSetUpdater are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TDataSetUpdater handle. This constructor also runs, and is then
            /// overwritten, when the TDADataSetUpdater singleton is built.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TDataSetUpdater).TypeHandle; }

            public static MetaClass Instance { get { return MetaTDataSetUpdater.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(TDataSetService AOwner)
            {
                // Creates the referred class with a TDataSetService owner. A TDADataSetService
                // object is accepted here because its class derives from TDataSetService.
                return System.Activator.CreateInstance(InstanceType, new object[] { AOwner });
            }
        }

        public partial class MetaTDataSetUpdater : MetaClass
        {
            /// <summary>
            /// Returns the private TDataSetUpdater singleton.
            /// </summary>
            public static new MetaTDataSetUpdater Instance { get { return FInstance; } }
            /// <summary>
            /// The TDataSetUpdater singleton, also stored as parent by the TDADataSetUpdater
            /// reference.
            /// </summary>
            private static readonly MetaTDataSetUpdater FInstance = new MetaTDataSetUpdater();
        }
    }
}

namespace Devart.UniDac
{
    public partial class TUniProvider
    {
        /// <summary>The class reference of TUniProvider; MetaClass, MetaTUniProvider and __n007649034f3ce461491a08a6 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TUniProvider handle. The chain sits in Devart.UniDac but uses the same
            /// Borland.Delphi base class as the Devart.Dac chains.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TUniProvider).TypeHandle; }

            public static MetaClass Instance { get { return MetaTUniProvider.Instance; } }

            /// <summary>Creates an instance of the class referred to.</summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                // Creates the referred class with a System.ComponentModel.Component owner. Any
                // Component subclass fits the parameter, and Activator still needs a public
                // constructor of the created type that accepts it.
                return System.Activator.CreateInstance(InstanceType, new object[] { AOwner });
            }
        }

        public partial class MetaTUniProvider : MetaClass
        {
            /// <summary>
            /// Returns the TUniProvider singleton, typed so its creation method needs no cast.
            /// </summary>
            public static new MetaTUniProvider Instance { get { return __n007649034f3ce461491a08a6.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n007649034f3ce461491a08a6 : MetaTUniProvider
        {
            /// <summary>
            /// The TUniProvider singleton.
            /// </summary>
            public new static readonly __n007649034f3ce461491a08a6 __nb235c1e93c71e7796b98d39c = new __n007649034f3ce461491a08a6();
        }
    }

    public partial class TUniSqlFormatter
    {
        /// <summary>The class reference of TUniSqlFormatter; MetaClass, MetaTUniSqlFormatter and __n2afd33a463d392b22db95699 are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TUniSqlFormatter handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TUniSqlFormatter).TypeHandle; }

            public static MetaClass Instance { get { return MetaTUniSqlFormatter.Instance; } }
        }

        public partial class MetaTUniSqlFormatter : MetaClass
        {
            /// <summary>
            /// Returns the TUniSqlFormatter singleton.
            /// </summary>
            public static new MetaTUniSqlFormatter Instance { get { return __n2afd33a463d392b22db95699.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n2afd33a463d392b22db95699 : MetaTUniSqlFormatter
        {
            /// <summary>
            /// The TUniSqlFormatter singleton.
            /// </summary>
            public new static readonly __n2afd33a463d392b22db95699 __nb235c1e93c71e7796b98d39c = new __n2afd33a463d392b22db95699();
        }
    }

    public partial class TConnectDialogService
    {
        /// <summary>The class reference of TConnectDialogService; MetaClass, MetaTConnectDialogService and __n011865f4e060b485209eeffc are its names.</summary>
        public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Records the TConnectDialogService handle.
            /// </summary>
            public MetaClass() { FInstanceTypeHandle = typeof(TConnectDialogService).TypeHandle; }

            public static MetaClass Instance { get { return MetaTConnectDialogService.Instance; } }
        }

        public partial class MetaTConnectDialogService : MetaClass
        {
            /// <summary>
            /// Returns the TConnectDialogService singleton.
            /// </summary>
            public static new MetaTConnectDialogService Instance { get { return __n011865f4e060b485209eeffc.__nb235c1e93c71e7796b98d39c; } }
        }

        public partial class __n011865f4e060b485209eeffc : MetaTConnectDialogService
        {
            /// <summary>
            /// The TConnectDialogService singleton, shared by every caller of the three names of
            /// this class reference.
            /// </summary>
            public new static readonly __n011865f4e060b485209eeffc __nb235c1e93c71e7796b98d39c = new __n011865f4e060b485209eeffc();
        }
    }
}

