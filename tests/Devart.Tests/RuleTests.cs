// The rules the MySQL provider rests on, without a server: the protocol's packets and values, the
// SQL parser, parameter placeholders, and the SQL text of values.
using System;
using System.IO;
using System.Text;
using Devart.Dac;
using Devart.MyDac;
using Devart.MyDac.Units;
using Xunit;

namespace Devart.Tests
{
    /// <summary>
    /// Each test feeds TMySqlNet or the session a MemoryStream, so framing and decoding are checked
    /// byte by byte without a server.
    /// </summary>
    public class ProtocolTests
    {
        [Fact]
        public void LengthEncodedValuesAndPacketFramingRoundTrip()
        {
            MemoryStream wire = new MemoryStream();
            TMySqlNet w = new TMySqlNet(wire);
            // True starts a new exchange, so the sequence begins at 0; the false passed for the
            // second packet continues that exchange.
            w.NewPacket(true);
            // Each value sits at a boundary of the protocol's length-encoded integer: 250 is the
            // last one-byte value, 251 the first with a two-byte form, 65535/65536 and
            // 16777215/16777216 switch to the three- and eight-byte forms, and 1L << 40 needs more
            // than four bytes.
            long[] values = { 0, 250, 251, 65535, 65536, 16777215, 16777216, 1L << 40 };
            foreach (long v in values)
                w.WriteFieldLength(v);
            w.WriteByte(0xFB);
            w.Send();
            w.NewPacket(false);
            w.WriteString(Encoding.ASCII.GetBytes("next"));
            w.Send();

            // Each packet begins with a four-byte header: three little-endian length bytes, then
            // the sequence byte.
            byte[] bytes = wire.ToArray();
            Assert.Equal(0, bytes[3]);                      // first sequence number
            TMySqlNet r = new TMySqlNet(new MemoryStream(bytes));
            r.Receive();
            foreach (long v in values)
                Assert.Equal(v, r.ReadFieldLength());
            Assert.Equal(-1, r.ReadFieldLength());         // 0xFB is a NULL column
            // Eof right after the last value shows the payload length in the header matched the
            // bytes written.
            Assert.True(r.Eof);
            r.Receive();
            Assert.Equal(2, r.Sequence);                   // the next packet of the exchange
            Assert.Equal("next", Encoding.ASCII.GetString(r.ReadString()));
        }

        [Fact]
        public void BinaryRowsTakeNullsFromTheBitmapAfterTwoReservedBits()
        {
            TMySqlFieldInfo Int(TMySqlFieldType t) { return new TMySqlFieldInfo { _type = t }; }
            TMySqlFieldInfo[] fields = { Int(TMySqlFieldType.FIELD_TYPE_LONG), Int(TMySqlFieldType.mcVarString), Int(TMySqlFieldType.FIELD_TYPE_LONGLONG) };
            // header 0x00, bitmap (3 + 7 + 2) / 8 = 1 byte; field 1 null -> bit 1 + 2 = 3
            byte[] payload = { 0x00, 0x08, 7, 0, 0, 0, 9, 1, 0, 0, 0, 0, 0, 0, 0 };
            MemoryStream wire = new MemoryStream();
            // The header gives the 15-byte length in its first byte, then two zero bytes, then
            // sequence 1.
            wire.Write(new byte[] { (byte)payload.Length, 0, 0, 1 }, 0, 4);
            wire.Write(payload, 0, payload.Length);
            TMySqlSession s = new TMySqlSession();
            s.net = new TMySqlNet(new MemoryStream(wire.ToArray()));
            TMySqlResultSet rs = new TMySqlResultSet(s, fields, 3, null);
            TMySqlBinds row = null;
            // Row starts as null, and Read fills it through the ref parameter.
            Assert.True(rs.Read(ref row));
            Assert.Equal(7, BitConverter.ToInt32(row[0].Buffer, row[0].Offset));
            Assert.True(row[1].IsNull);
            // The bytes 9 and 1 read as little-endian give 9 + 1 * 256 = 265.
            Assert.Equal(265L, BitConverter.ToInt64(row[2].Buffer, row[2].Offset));
        }

        [Fact]
        public void ServerErrorPacketsBecomeExceptionsWithCodeAndState()
        {
            // An error packet is 0xFF, a two-byte little-endian code (0x16 + 0x04 * 256 = 1046),
            // '#' followed by a five-character SQLSTATE, and then the message.
            byte[] msg = Encoding.UTF8.GetBytes("Unknown column 'x'");
            MemoryStream p = new MemoryStream();
            p.WriteByte(0xFF);
            p.Write(new byte[] { 0x16, 0x04 }, 0, 2);      // 1046
            p.Write(Encoding.ASCII.GetBytes("#42S22"), 0, 6);
            p.Write(msg, 0, msg.Length);
            byte[] payload = p.ToArray();
            MemoryStream wire = new MemoryStream();
            wire.Write(new byte[] { (byte)payload.Length, 0, 0, 1 }, 0, 4);
            wire.Write(payload, 0, payload.Length);
            // The '#' and SQLSTATE part belongs to the 4.1 protocol's error packet, so the session
            // is marked for that protocol.
            TMySqlSession s = new TMySqlSession { protocol41 = true };
            s.net = new TMySqlNet(new MemoryStream(wire.ToArray()));
            EMySqlException e = Assert.Throws<EMySqlException>(() => s.ReadQueryResult());
            Assert.Equal(1046, e.ErrorCode);
            Assert.Equal("42S22", e.SqlState);
            Assert.Equal("Unknown column 'x'", e.Message);
        }

        [Fact]
        public void ServerVersionsDecodeWithSuffixes()
        {
            int a, b, c;
            // Only the three leading numbers are taken; the distribution suffix after the hyphen
            // is ignored.
            MyCallUni.DecodeVersion("10.11.19-MariaDB-0+deb12u1", out a, out b, out c);
            Assert.Equal(new[] { 10, 11, 19 }, new[] { a, b, c });
        }
    }

    public class ParserTests
    {
        private static string Lexems(string sql) => Lexems(new TMyParser(sql));

        /// <summary>The lexems a provider's parser gives, each in brackets.</summary>
        internal static string Lexems(TParser p)
        {
            StringBuilder sb = new StringBuilder();
            string lexem;
            // GetNext returns 0 at the end of the text; wrapping each lexem in brackets makes its
            // boundaries visible.
            while (p.GetNext(out lexem) != 0)
                sb.Append('[').Append(lexem).Append(']');
            return sb.ToString();
        }

        [Fact]
        public void MySqlCommentsQuotesAndEscapes()
        {
            Assert.Equal("[SELECT][a][FROM][t]", Lexems("select a # comment\nfrom t"));
            Assert.Equal("[SELECT][a][FROM][t]", Lexems("select a -- comment\nfrom t"));
            // Without a space after the dashes there is no comment, so this lexes as two minus
            // signs and 1.
            Assert.Equal("[SELECT][a][-][-][1]", Lexems("select a --1"));
            // Keywords come back uppercased, and the escaped quote stays inside the string lexem.
            Assert.Equal("[SELECT][it\\'s][,][`my col`]", Lexems("select 'it\\'s', `my col`"));
        }

        [Fact]
        public void KeywordCodesFindClausesAtTheRightPositions()
        {
            TMyParser p = new TMyParser("select * from t where a = 1 limit 5; select 2");
            Assert.Equal(136, p.ToLexem(136));                // SELECT
            Assert.Equal(111, p.ToLexem(111));                // FROM
            int from = p.CurrPos();
            // 13 is the length of "select * from", so the position is just past FROM.
            Assert.Equal(13, from);
            Assert.Equal(122, p.ToLexem(122));                // LIMIT
            Assert.Equal(7, p.ToLexem(7));                    // ';'
            Assert.Equal(0, p.ToLexem(111));                  // no second FROM
        }

        [Fact]
        public void NamedParametersBecomePlaceholdersOutsideQuotes()
        {
            TMySQLCommand cmd = new TMySQLCommand();
            TParamDescs prm = new TParamDescs();
            // The ':x' inside quotes and the := assignment are left alone; only :b and :c become ?
            // placeholders, and their names are collected in order.
            string sql = cmd.ParseSQL("select ':x', a from t where b = :b and c=:c and d = @v := 1", prm);
            Assert.Equal("select ':x', a from t where b = ? and c=? and d = @v := 1", sql);
            Assert.Equal(2, prm.Count);
            Assert.Equal("b", prm[0].GetName());
            Assert.Equal("c", prm[1].GetName());
        }

        [Fact]
        public void ValuesAreQuotedAndEscapedForSql()
        {
            StringBuilder sb = new StringBuilder();
            // With the fifth argument true, a quote becomes \' and a backslash becomes \\; with it
            // false, the quote is doubled instead, and with the third argument true the value is
            // written as NULL.
            MyClassesUni.AppendValueToSQL(sb, 1, "a'b\\c", false, false, true, 10);
            Assert.Equal("'a\\'b\\\\c'", sb.ToString());
            sb.Length = 0;
            MyClassesUni.AppendValueToSQL(sb, 1, "a'b", false, false, false, 10);
            Assert.Equal("'a''b'", sb.ToString());
            sb.Length = 0;
            MyClassesUni.AppendValueToSQL(sb, 1, "x", true, false, true, 10);
            Assert.Equal("NULL", sb.ToString());
        }
    }
}
