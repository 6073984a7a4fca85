// Stand-in for the Borland RTL (see Borland.Rtl.csproj): members the SQL Server provider
// (Web/src/Devart/Sdac) calls that the other stand-in files lack. TStream.ReadBuffer with an
// untyped var buffer: Delphi reads Count bytes straight into the variable.
public static class TStreamReadBufferHelper
{
    public static void ReadBuffer(this Borland.Vcl.TStream Stream, ref uint Buffer, int Count)
    {
        byte[] b = new byte[4];
        Stream.ReadBuffer(b, System.Math.Min(Count, 4));
        Buffer = System.BitConverter.ToUInt32(b, 0);
    }
}
