// The MySQL protocol's column types, column descriptions, row values (binds) and errors, as the
// direct provider (TMySqlSession, TMySqlResultSet, TMySqlStmt, TMySQLAPIDirect) uses them.
namespace Devart.MyDac
{
    using System;
    using System.Text;

    /// <summary>Column type codes as they go over the wire, under the names the units use.</summary>
    public enum TMySqlFieldType : byte
    {
        FIELD_TYPE_DECIMAL = 0, FIELD_TYPE_TINY = 1, FIELD_TYPE_SHORT = 2, FIELD_TYPE_LONG = 3,
        FIELD_TYPE_FLOAT = 4, FIELD_TYPE_DOUBLE = 5, FIELD_TYPE_NULL = 6, FIELD_TYPE_TIMESTAMP = 7,
        FIELD_TYPE_LONGLONG = 8, FIELD_TYPE_INT24 = 9, FIELD_TYPE_DATE = 10, FIELD_TYPE_TIME = 11,
        FIELD_TYPE_DATETIME = 12, FIELD_TYPE_YEAR = 13, FIELD_TYPE_NEWDATE = 14,
        FIELD_TYPE_NEWDECIMAL = 246,
        mcDecimal = 0, mcTiny = 1, mcShort = 2, mcLong = 3, mcFloat = 4, mcDouble = 5, mcNull = 6,
        mcTimeStamp = 7, mcLongLong = 8, mcInt24 = 9, mcDate = 10, mcTime = 11, mcDateTime = 12,
        mcYear = 13, mcNewDate = 14, mcVarChar = 15, mcBit = 16, mstTimestamp = 17,
        mcNewDecimal = 246, mcEnum = 247, mcSet = 248, mcTinyBlob = 249, mcMediumBlob = 250,
        mcLongBlob = 251, mcBlob = 252, mcVarString = 253, mcString = 254, mcGeometry = 255,
    }

    /// <summary>One column of a result, as read from its column definition packet.</summary>
    public class TMySqlFieldInfo
    {
        public byte[] Catalog;
        public byte[] Schema;
        public byte[] Table;
        public byte[] OrgTable;
        public byte[] Name;
        public byte[] OrgName;
        public int CharsetNr;
        public uint LengthInBytes;
        public TMySqlFieldType _type;
        public uint Flags;
        public uint Decimals;
    }

    /// <summary>The value of one column of the current row: a slice of the row buffer.</summary>
    public partial class TMySqlBind
    {
        public byte[] Buffer;
        public int Offset;
        public int Length;
        public bool IsNull;
        public TMySqlFieldType FieldType;
        public bool Unsigned;

        public byte[] ToArray()
        {
            if (IsNull)
                return null;
            byte[] r = new byte[Length];
            System.Buffer.BlockCopy(Buffer, Offset, r, 0, Length);
            return r;
        }
    }

    /// <summary>The columns of one row. Text rows hold each value as its text; binary rows
    /// (prepared statements) hold each value in the binary protocol's encoding.</summary>
    public partial class TMySqlBinds
    {
        private TMySqlBind[] FItems;
        public bool Binary;

        public TMySqlBinds(int count)
        {
            FItems = new TMySqlBind[count];
            for (int i = 0; i < count; i++)
                FItems[i] = new TMySqlBind();
        }

        public int Count { get { return FItems.Length; } }

        public TMySqlBind this[int index] { get { return FItems[index]; } }

        public void Dispose()
        {
            FItems = new TMySqlBind[0];
        }
    }

    public partial class EMySqlException
    {
        private int FErrorCode;
        private string FSqlState;

        public EMySqlException(int ErrorCode)
            : this(ErrorCode, null, null)
        {
        }

        public EMySqlException(int ErrorCode, string Msg)
            : this(ErrorCode, null, Msg)
        {
        }

        /// <summary>Msg, when given, is the server's text; else the client message of the code is
        /// formatted with Args.</summary>
        public EMySqlException(int ErrorCode, object[] Args, string Msg)
            : base(Msg ?? ClientMessage(ErrorCode, Args))
        {
            FErrorCode = ErrorCode;
        }

        public EMySqlException()
            : base(ClientMessage(2000, null))
        {
            FErrorCode = 2000;
        }

        public EMySqlException(string message)
            : base(message)
        {
            FErrorCode = 2000;
        }

        public EMySqlException(string message, Exception innerException)
            : base(message, innerException)
        {
            FErrorCode = 2000;
        }

        public int ErrorCode { get { return FErrorCode; } }

        public string SqlState { get { return FSqlState; } set { FSqlState = value; } }

        /// <summary>Texts of the client-side error codes (2000 and up).</summary>
        public static string ClientMessage(int code, object[] args)
        {
            string f;
            switch (code)
            {
                case 2003: f = "Can't connect to MySQL server on '{0}' ({1})"; break;
                case 2005: f = "Unknown MySQL server host '{0}'"; break;
                case 2006: f = "MySQL server has gone away"; break;
                case 2007: f = "Protocol mismatch; server version = {0}, client version = 10"; break;
                case 2013: f = "Lost connection to MySQL server during query"; break;
                case 2014: f = "Commands out of sync; you can't run this command now"; break;
                case 2027: f = "Malformed packet"; break;
                case 2029: f = "Invalid use of null pointer"; break;
                case 2030: f = "Statement not prepared"; break;
                case 2031: f = "No data supplied for parameters in prepared statement"; break;
                case 2047: f = "Wrong or unknown protocol"; break;
                case 2059: f = "Authentication plugin '{0}' cannot be loaded"; break;
                default: f = "Unknown MySQL error"; break;
            }
            return args == null ? f : string.Format(f, args);
        }
    }
}

namespace Devart.MyDac.Units
{
    using Devart.MyDac;

    /// <summary>Unit MySqlStmtUni: the status a fetch returns once the rows have run out.</summary>
    public sealed class MySqlStmtUni
    {
        public const int NoData = 100;
        public const int DataTruncated = 101;
    }
}
