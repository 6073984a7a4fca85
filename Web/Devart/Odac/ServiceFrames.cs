// Devart.Odac: the values the data set service's describing routines share (ri, rj, rk in
// Devart.Odac.OraServicesUni.pas.cs take them as one frame): the tables of the query, its columns,
// the query the dictionary is read with, and the session's user.
namespace Devart.Odac
{
    using Devart.Dac;

    public partial class TCustomOraDataSetService
    {
        /// <summary>A table of the query: schema, name and database link, and the fbUsed/fbChecked flags.</summary>
        internal struct TTableRef
        {
            public byte Flag;
            public string Schema;
            public string Table;
            public string DBLink;
            public string Synonym;
        }

        internal struct ap
        {
            public TTableRef[] Tables;
            public TColumnsInfo Columns;
            public TCustomDADataSet Query;
            public string UserName;
        }
    }
}
