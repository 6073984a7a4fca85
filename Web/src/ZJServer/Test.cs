/*
 * Produces a sample CorpInfo filled with fixed strings and numbers plus current-time date strings,
 * in the shape that GSInfoConverter.Covert reads.
 */
namespace ZJServer
{
    using System;
    using Web.QueryInterface;

    public class Test
    {
        /// <summary>
        /// Each call builds a fresh object, so the date fields of two calls differ by the time that
        /// passed between them.
        /// </summary>
        public CorpInfo GetTestDate()
        {
            CorpInfo info = new CorpInfo();
            info.writeoffDate = DateTime.Now.ToString();
            // stockNum is set to "2" while the array below holds a single StockInfo, because
            // nothing keeps the count and the array length consistent.
            info.stockNum = "2";
            StockInfo[] infoArray = new StockInfo[1];
            // Only stockName is set on the stock entry, so its other members keep whatever
            // defaults StockInfo gives them.
            StockInfo info2 = new StockInfo();
            info2.stockName = "AA";
            infoArray[0] = info2;
            info.stockInfo = infoArray;
            info.startDate = DateTime.Now.ToString();
            info.regNo = "Tet";
            info.regCapiType = "Tst";
            info.regCapi = 45L;
            info.pracPersonNum = "4";
            info.operManName = "Tet";
            info.operManIdentNo = "Tet";
            info.fareTermStart = DateTime.Now.ToString();
            info.fareTermEnd = DateTime.Now.ToString();
            info.fareScope = "Tet";
            info.factCapi = 23L;
            info.econKind = "Tet";
            info.country = "ZN";
            info.corpName = "Tet";
            info.checkDate = DateTime.Now.ToString();
            info.ABuItem = "Tet";
            info.addr = "Tet";
            info.belongTrade = "258";
            info.CBuItem = "Tst";
            return info;
        }
    }
}
