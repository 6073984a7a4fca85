// Devart.Odac: what the alerter (TOCIAlerter, database alerts and pipes) and the pool manager
// use beside their own files: the message received, the packing of a pipe message's item, and
// the lock connections are taken under.
namespace Devart.Odac
{
    using System;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;

    /// <summary>An event received by an alerter: its name and its message.</summary>
    public partial class TOCIAlerterMessage
    {
        public string Name = "";
        public string Message = "";

        public void Free()
        {
        }
    }

    public partial class TOCIAlerter
    {
        /// <summary>Adds an item (text, number or date) to the pipe message being built
        /// (DBMS_PIPE.Pack_Message), sent by SendPipeMessage.</summary>
        public void PackMessage(object Item)
        {
            TOCIConnection conn = (TOCIConnection)FConnection;
            TOCICommand Cmd = conn.GetCommand();
            Cmd.SetSQL("begin DBMS_PIPE.Pack_Message(:Item); end;");
            TOraParamDesc Param = Cmd.GetParam(0);
            Param.SetParamType(TParamDirection.pdInput);
            if (Item is DateTime || Item is Borland.Delphi.TDateTime)
                Param.SetDataType(8);
            else if (Item is sbyte || Item is byte || Item is short || Item is ushort || Item is int || Item is uint
                || Item is long || Item is ulong || Item is float || Item is double || Item is decimal)
                Param.SetDataType(5);
            else
            {
                string s = Convert.ToString(Item);
                Param.SetDataType(conn.FUseUnicode ? (ushort)25 : (ushort)1);
                Param.SetSize(conn.FUseUnicode ? s.Length : Encoding.Default.GetByteCount(s));
            }
            Param.SetValue(Item);
            Cmd.Execute(1);
        }
    }

    public partial class TOraConnectionPoolManager
    {
        /// <summary>Taken while a connection is got, so that proxy sessions are made one at a time.</summary>
        internal readonly TCriticalSection FLockGet = new TCriticalSection();
    }
}
