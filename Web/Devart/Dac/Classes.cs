// Devart.Dac and UniDAC: the base classes, disposal and constructors of the classes whose other
// members stand in the files by unit.
namespace Devart.Dac
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;

    public partial class TCRConnection : IDisposable { public void Dispose() { if (!Disposed_) { Destroy(); Disposed_ = true; } } }
    public partial class TCRCommand : IDisposable { public void Dispose() { if (!Disposed_) { Destroy(); Disposed_ = true; } } }
    public partial class TCRTransaction : IDisposable { public void Dispose() { if (!Disposed_) { Destroy(); Disposed_ = true; } } }

    public partial class TSQLParser { public TSQLParser(string Text) : base(Text) { } public TSQLParser(TStream Stream, System.Text.Encoding AEncoding = null) : base(Stream, AEncoding) { } }
    public partial class TSQLInfo { }
    public partial class TCRTableInfo { public TCRTableInfo(TCRTablesInfo Owner) { FOwner = Owner; } }
    public partial class TCRTablesInfo { }
    public partial class TCRConnectionParameters { }
    public partial class TCRConnectionPoolManager { }
    public partial class TCRConnectionPool { }
    public partial class TCRLocalConnectionPool : TCRConnectionPool { public TCRLocalConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters) { InternalSetup(Manager, ConnectionParameters); } }
    public partial class TCRServerEnumerator { }
    public partial class TCRLoader { }
    public partial class TCRLoaderColumn { }
    public partial class TCRMetaData { }
    public partial class TDADataSetService : TDataSetService { }
    public partial class TDADataSetUpdater : TDataSetUpdater { }
    public partial class TDAScriptProcessor { public TDAScriptProcessor(TDAScript Owner) { FOwner = Owner; } }
    public partial class TDADumpProcessor { public TDADumpProcessor(TDADump Owner) { FOwner = Owner; } }
    public partial class TDataTypesMap { }
    public partial class TCRVio { }
    public partial class TDBAccessUtils { }
    public partial class TCRIOHandler { }
    public partial class TDAParamInfo { }
    public partial class TDAParamsInfo { }
    public abstract partial class TMemDataSet : Borland.Vcl.TDataSet { }
    public partial class TCustomDADataSet : TMemDataSet { }
    public partial class TCustomDAConnection { }
    public partial class TCustomDASQLMonitor { }
    public partial class EDAError : Exception { public EDAError(int ErrorCode, string Msg) : base(Msg) { } }
    public partial class EFailOver : Exception { }
}
namespace Devart.UniDac
{
    public partial class TUniProvider { public TUniProvider(System.ComponentModel.Component AOwner) { } public TUniProvider() { } }
    public partial class TUniSqlFormatter { }
    public partial class TConnectDialogService { }




}
