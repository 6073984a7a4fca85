// Devart.Odac: the Oracle transaction (TOCITransaction) and the pointer to an Oracle 7 cursor data
// area (PCDA) that the connection keeps for the pre-8 call style.
namespace Devart.Odac
{
    using System;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.Odac.Units;

    /// <summary>A pointer to an OCI 7 cursor or login data area (LDA).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PCDA
    {
        private IntPtr ptr;

        public static explicit operator PCDA(IntPtr Value) { PCDA p; p.ptr = Value; return p; }
        public static explicit operator IntPtr(PCDA Value) { return Value.ptr; }
    }

    /// <summary>
    /// The transaction of an Oracle connection. Oracle starts one with the first statement that
    /// changes data, so StartTransaction only sets what differs from the default (read only,
    /// serializable); commit and rollback go to OCI on the connection's service context (or LDA
    /// with the 7.3 call style); savepoints are SQL.
    /// </summary>
    [TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TOCITransaction : TCRTransaction
    {
        public partial class MetaClass : TCRTransaction.__n06d4a1f28db97cde30976b5c
        {
            public static new readonly MetaClass Instance = new MetaClass();

            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TOCITransaction).TypeHandle;
                FClassParent = TCRTransaction.__n06d4a1f28db97cde30976b5c.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOCITransaction();
            }
        }

        public TOCITransaction()
        {
        }

        private TOCIConnection Connection { get { return (TOCIConnection)GetConnection(); } }

        private void ExecSQL(string SQL)
        {
            TOCICommand cmd = Connection.GetCommand();
            cmd.SetSQL(SQL);
            cmd.Execute(1);
        }

        public override void StartTransaction()
        {
            base.StartTransaction();
            try
            {
                if (FReadOnly)
                    ExecSQL("SET TRANSACTION READ ONLY");
                else if (FIsolationLevel == TCRIsolationLevel.ilIsolated || FIsolationLevel == TCRIsolationLevel.ilRepeatableRead)
                    ExecSQL("SET TRANSACTION ISOLATION LEVEL SERIALIZABLE");
            }
            catch
            {
                FActive = false;
                throw;
            }
        }

        public override void Commit()
        {
            CheckActive();
            TOCIConnection c = Connection;
            if (c.GetOCICallStyle() == TOCICallStyle.OCI73)
                c.Check(OraCallUni.ocom((IntPtr)c.GetLDA()));
            else
                c.Check(OraCallUni.OCITransCommit(c.GetSvcCtx(), c.hOCIError, OraCallUni.OCI_DEFAULT));
            base.Commit();
        }

        public override void Rollback()
        {
            CheckActive();
            TOCIConnection c = Connection;
            if (c.GetOCICallStyle() == TOCICallStyle.OCI73)
                c.Check(OraCallUni.orol((IntPtr)c.GetLDA()));
            else
                c.Check(OraCallUni.OCITransRollback(c.GetSvcCtx(), c.hOCIError, OraCallUni.OCI_DEFAULT));
            base.Rollback();
        }

        public override void Savepoint(string Name)
        {
            base.Savepoint(Name);
            ExecSQL("SAVEPOINT " + Name);
        }

        public override void RollbackToSavepoint(string Name)
        {
            base.RollbackToSavepoint(Name);
            ExecSQL("ROLLBACK TO SAVEPOINT " + Name);
        }
    }
}
