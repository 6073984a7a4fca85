/*
 * Three nested class objects let a caller create TCustomOraDataSetService,
 * TCustomOraDataSetUpdater or TCustomOraSQLGenerator without naming the concrete type. Each one
 * holds a shared Instance, the handle of its outer type, and a link to its base's class object.
 * Calling __n44d8890f883820620ec58307 with an owner builds the helper: the service takes a
 * TMemDataSet, the updater a TDataSetService and the generator a TDADataSetService. In each static
 * constructor, Instance is assigned first, and only then is the outer type's static constructor
 * forced to run.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.Odac
{
    [TUnitName("Devart.Odac.OraServicesUni")]
    public partial class TCustomOraDataSetService : TDADataSetService
    {
        /// <summary>
        /// The class object for TCustomOraDataSetService derives from the base service's
        /// class-object type. That lets it be passed wherever that type is expected and lets it
        /// override that type's members.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCustomOraDataSetServiceClass : TDADataSetService.__ne518c55cab910aed6b8122cc
        {
            /// <summary>
            /// Shared class object, assigned once by the static constructor below.
            /// </summary>
            public static TCustomOraDataSetServiceClass Instance;

            public TCustomOraDataSetServiceClass() : base()
            {
                // The base constructor has already run, so these assignments replace whatever it
                // set. FInstanceTypeHandle records the type that the factory below builds, and
                // FClassParent links to the base type's class object.
                FInstanceTypeHandle = typeof(TCustomOraDataSetService).TypeHandle;
                FClassParent = TDADataSetService.__ne518c55cab910aed6b8122cc.__nb235c1e93c71e7796b98d39c;
            }

            static TCustomOraDataSetServiceClass()
            {
                Instance = new TCustomOraDataSetService.TCustomOraDataSetServiceClass();
                // Instance is set before RunClassConstructor, so any static initialization in
                // TCustomOraDataSetService that reads Instance finds it assigned.
                // RunClassConstructor does nothing if that static constructor has already run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomOraDataSetService).TypeHandle);
            }

            /// <summary>
            /// The owner dataset is handed straight to the service constructor, and the new service
            /// is returned typed as object.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TMemDataSet AOwner)
            {
                return new TCustomOraDataSetService(AOwner);
            }
        }
    }

    [TUnitName("Devart.Odac.OraServicesUni")]
    public partial class TCustomOraDataSetUpdater : TDADataSetUpdater
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCustomOraDataSetUpdaterClass : TDADataSetUpdater.__n11efdaa9a6da4c8c78702e58
        {
            public static TCustomOraDataSetUpdaterClass Instance;

            public TCustomOraDataSetUpdaterClass() : base()
            {
                FInstanceTypeHandle = typeof(TCustomOraDataSetUpdater).TypeHandle;
                FClassParent = TDADataSetUpdater.__n11efdaa9a6da4c8c78702e58.__nb235c1e93c71e7796b98d39c;
            }

            static TCustomOraDataSetUpdaterClass()
            {
                Instance = new TCustomOraDataSetUpdater.TCustomOraDataSetUpdaterClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomOraDataSetUpdater).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TDataSetService AOwner)
            {
                return new TCustomOraDataSetUpdater(AOwner);
            }
        }
    }

    [TUnitName("Devart.Odac.OraServicesUni")]
    public partial class TCustomOraSQLGenerator : TDASQLGenerator
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCustomOraSQLGeneratorClass : TDASQLGenerator.__ne5a5b877914b313367575425
        {
            public static TCustomOraSQLGeneratorClass Instance;

            public TCustomOraSQLGeneratorClass() : base()
            {
                FInstanceTypeHandle = typeof(TCustomOraSQLGenerator).TypeHandle;
                FClassParent = TDASQLGenerator.__ne5a5b877914b313367575425.__nb235c1e93c71e7796b98d39c;
            }

            static TCustomOraSQLGeneratorClass()
            {
                Instance = new TCustomOraSQLGenerator.TCustomOraSQLGeneratorClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomOraSQLGenerator).TypeHandle);
            }

            /// <summary>
            /// Same pattern as the service and updater above, but the generator's owner is a
            /// TDADataSetService.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TDADataSetService Owner)
            {
                return new TCustomOraSQLGenerator(Owner);
            }
        }
    }
}
