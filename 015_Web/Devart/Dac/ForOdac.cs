// Devart.Dac: members of the base that the Oracle provider (src/Devart/Odac, UniDac/Oracle) calls.
namespace Devart.Dac
{
    using System;
    using System.Text;
    using Borland.Vcl;

    public partial class TSQLInfo
    {
        /// <summary>The normal form of a name with the given quote characters (see NormalizeName).</summary>
        public virtual string NormalizeName(string Value, char LeftQ, char RightQ, bool QuoteNames = false, bool UnQuoteNames = false)
        {
            if (string.IsNullOrEmpty(Value))
                return Value ?? "";
            TExtTableInfo info = new TExtTableInfo();
            SplitObjectName(Value, ref info);
            StringBuilder sb = new StringBuilder();
            foreach (string part in new[] { info.Catalog, info.Schema, info.Table })
            {
                if (string.IsNullOrEmpty(part))
                    continue;
                if (sb.Length > 0)
                    sb.Append('.');
                string p = UnQuote(part);
                sb.Append(UnQuoteNames ? p : (QuoteNames || QuotesNeeded(p) ? Quote(p, LeftQ, RightQ) : p));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Fills TablesInfo with the tables (and their aliases) of the top-level FROM list of a
        /// SELECT; stops at the first clause after the list.
        /// </summary>
        public virtual void ParseTablesInfo(string SQL, TCRTablesInfo TablesInfo)
        {
            TSQLParser parser = new TSQLParser(SQL);
            TablesInfo.Clear();
            TablesInfo.BeginUpdate();
            try
            {
                string s;
                int code;
                int level = 0;
                if (parser.ToLexem(136) == 0)
                    return;
                do
                {
                    code = parser.GetNext(out s);
                    if (s == "(") level++;
                    else if (s == ")") level--;
                }
                while (code != TParser.lcEnd && !(code == 111 && level == 0));
                if (code == TParser.lcEnd)
                    return;
                while (true)
                {
                    code = parser.GetNext(out s);
                    if (code != TParser.lcIdent && code < 100)
                        return;
                    string table = s;
                    code = parser.GetNext(out s);
                    while (s == ".")
                    {
                        table += s;
                        code = parser.GetNext(out s);
                        table += s;
                        code = parser.GetNext(out s);
                    }
                    if (code == 102)
                        code = parser.GetNext(out s);
                    string alias = "";
                    if (code == TParser.lcIdent)
                    {
                        alias = s;
                        code = parser.GetNext(out s);
                    }
                    TCRTableInfo info = TablesInfo.Add();
                    info.TableName = NormalizeName(table, false, false);
                    info.TableAlias = NormalizeName(alias, false, false);
                    if (s != ",")
                        return;
                }
            }
            finally
            {
                TablesInfo.EndUpdate();
                parser.Free();
            }
        }
    }

    public partial class TSQLParser
    {
        /// <summary>Oracle's q'[...]' literals: a q or Q before the quote names the closing bracket.</summary>
        public bool AlternativeQuoting;

        /// <summary>True when a macro (&amp;name) may stand at a lexem of this code: not inside
        /// strings and comments.</summary>
        public virtual bool IsMacroAllowed(int Code)
        {
            return Code != lcString && Code != lcComment;
        }
    }

    public partial class TParser
    {
        public partial class MetaClass
        {
            /// <summary>Creates a parser of the class referred to over a text.</summary>
            public virtual object __n44d8890f883820620ec58307(string Text)
            {
                return System.Activator.CreateInstance(InstanceType, new object[] { Text });
            }

            /// <summary>Creates a parser of the class referred to over a stream's text.</summary>
            public virtual object __n44d8890f883820620ec58307(TStream Stream, Encoding AEncoding = null)
            {
                return System.Activator.CreateInstance(InstanceType, new object[] { Stream, AEncoding });
            }
        }

        /// <summary>The column (0-based) in its line where the last lexem starts.</summary>
        public int PrevCol()
        {
            int start = FLexemPos - 1;
            int lineStart = start > 0 ? FText.LastIndexOf('\n', Math.Min(start, FText.Length) - 1) + 1 : 0;
            return start - lineStart;
        }
    }
}

namespace Devart.UniDac
{
    public partial class TConnectDialogService
    {
        /// <summary>The ways of connecting the dialog offers (a provider may have several, e.g.
        /// through a client library or direct); none by default.</summary>
        public virtual int GetConnectMode()
        {
            return 0;
        }
    }
}

namespace Devart.Dac
{
    public partial class TSharedObject
    {
        /// <summary>Set by Destroy, so that a second Destroy frees nothing twice.</summary>
        protected internal bool Disposed_;

        /// <summary>Drops what the object holds on the server side when its connection closes (LOB
        /// locators, date-time descriptors); a plain shared object holds nothing there.</summary>
        public virtual void Disconnect()
        {
        }
    }
}

namespace Devart.Dac.Units
{
    public sealed partial class MemUtils
    {
        /// <summary>Compares two strings ignoring case, by the current culture: below, equal or above zero.</summary>
        public static int AnsiCompareText(string S1, string S2)
        {
            return string.Compare(S1, S2, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

namespace Devart.Dac
{
    using System;

    /// <summary>The transaction interface of a distributed transaction coordinator (MTS, COM+)
    /// that connections enlist in.</summary>
    public interface ICRTransactionSC
    {
    }

    /// <summary>A distributed transaction: the connections of several servers enlist in the
    /// coordinator's transaction (MTSTransaction) and commit or roll back with it.</summary>
    public partial class TMTSTransaction : TCRTransaction
    {
        public ICRTransactionSC MTSTransaction;

        public override void StartTransaction()
        {
            base.StartTransaction();
            foreach (TCRConnection c in FConnections)
                c.Enlist(this);
        }

        public override void Commit()
        {
            base.Commit();
            foreach (TCRConnection c in FConnections)
                c.UnEnlist(this);
        }

        public override void Rollback()
        {
            base.Rollback();
            foreach (TCRConnection c in FConnections)
                c.UnEnlist(this);
        }
    }

    public partial class TCRConnection
    {
        protected internal TCRConnectionPool FPool;

        /// <summary>The pool the connection came from; null for one that is not pooled.</summary>
        public TCRConnectionPool Pool { get { return FPool; } set { FPool = value; } }

        /// <summary>Hands the connection back to its pool, which keeps it for reuse or frees it.</summary>
        public virtual void ReturnToPool()
        {
            TCRConnectionPool pool = FPool;
            if (pool == null)
                throw new EDAError(0, "Connection is not pooled");
            pool.PutConnection(this);
        }

        /// <summary>Joins a distributed transaction; a provider whose server can do so does it.</summary>
        protected internal virtual void Enlist(TMTSTransaction Transaction)
        {
            throw new NotSupportedException(GetType().Name + " does not take part in distributed transactions");
        }

        protected internal virtual void UnEnlist(TMTSTransaction Transaction)
        {
            throw new NotSupportedException(GetType().Name + " does not take part in distributed transactions");
        }
    }
}
