/*
 * Class objects for TCustomOraDumpProcessor and TOCIMetaData follow the same shape used throughout
 * this document. Each has a shared Instance built by its static constructor, the outer type's
 * handle, a parent class-object link and a __n44d8890f883820620ec58307 override that returns a new
 * outer object.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.Odac
{
    [TUnitName("Devart.Odac.OraServicesUni")]
    public partial class TCustomOraDumpProcessor : TDADumpProcessor
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TCustomOraDumpProcessorClass : TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0
        {
            public static TCustomOraDumpProcessorClass Instance;

            public TCustomOraDumpProcessorClass() : base()
            {
                FInstanceTypeHandle = typeof(TCustomOraDumpProcessor).TypeHandle;
                FClassParent = TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0.__nb235c1e93c71e7796b98d39c;
            }

            static TCustomOraDumpProcessorClass()
            {
                Instance = new TCustomOraDumpProcessor.TCustomOraDumpProcessorClass();
                // The shared Instance exists before TCustomOraDumpProcessor's static constructor
                // is forced to run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomOraDumpProcessor).TypeHandle);
            }

            /// <summary>
            /// The processor is bound to the TDADump passed in, which is forwarded unchanged to its
            /// constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TDADump Owner)
            {
                return new TCustomOraDumpProcessor(Owner);
            }
        }
    }

    [TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TOCIMetaData : TCRMetaData
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOCIMetaDataClass : TCRMetaData.__n7db3de2d99b57bcf7c9630dc
        {
            public static TOCIMetaDataClass Instance;

            public TOCIMetaDataClass() : base()
            {
                FInstanceTypeHandle = typeof(TOCIMetaData).TypeHandle;
                FClassParent = TCRMetaData.__n7db3de2d99b57bcf7c9630dc.__nb235c1e93c71e7796b98d39c;
            }

            static TOCIMetaDataClass()
            {
                Instance = new TOCIMetaData.TOCIMetaDataClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOCIMetaData).TypeHandle);
            }

            /// <summary>
            /// This override takes no arguments and builds TOCIMetaData with its parameterless
            /// constructor, so no owner is attached.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new TOCIMetaData();
            }
        }
    }
}
