// Members of the UniDAC provider base that the InterBase provider overrides and the base lacked:
// what a provider tells UniDAC about its server (transactions of data sets, in/out parameters,
// stored procedure calls) and the classes of its alerter and of its object parameters.
namespace Devart.UniDac
{
    using Borland.Delphi;
    using Devart.Dac;

    public partial class TUniProvider
    {
        /// <summary>Whether a data set of this provider needs a transaction of its own to open.</summary>
        public virtual bool IsDataSetNeedTransaction() { return false; }

        /// <summary>Whether a parameter can be both input and output.</summary>
        public virtual bool IsInOutParamSupported() { return true; }

        /// <summary>Whether the call of a stored procedure is built again before each run.</summary>
        public virtual bool NeedRecreateProcCall() { return false; }

        public virtual TCRAlerter.MetaTCRAlerter GetAlerterClass() { throw NotSupported("alerters"); }

        /// <summary>The class of the object a parameter of an object type (blob, array, ...) holds.</summary>
        public virtual __na21253d601aa31a4612b438b GetParamObjectClass(TDAParam Param) { throw NotSupported("object parameters"); }

        public virtual TSharedObject CreateParamObject(TDAParam Param) { throw NotSupported("object parameters"); }
    }
}

namespace Devart.UniDac
{
    using System.ComponentModel;
    using Borland.Vcl;
    using Devart.Dac;

    /// <summary>UniDAC's script component: its provider's script processor runs the statements,
    /// with the provider's options given as Name=Value lines (SpecificOptions).</summary>
    public partial class TUniScript : TDAScript
    {
        protected internal readonly TStringList FSpecificOptions = new TStringList();

        public TUniScript(Component AOwner) : base(AOwner)
        {
        }

        public TStrings SpecificOptions { get { return FSpecificOptions; } }

        /// <summary>Runs the script through the processor of the connection's provider.</summary>
        public void Execute()
        {
            TUniProvider provider = ((TUniConnection)Connection).GetProvider();
            TDAScriptProcessor processor = (TDAScriptProcessor)provider.GetScriptProcessorClass().Create(this);
            try
            {
                provider.SetObjectProps(processor, FSpecificOptions, true);
                processor.ExecuteScript();
            }
            finally
            {
                processor.Free();
            }
        }
    }
}
