/*
 * Maps a CorpInfo onto a new GSInfo by copying its properties one to one into the same-named
 * properties, with no conversion, filtering or defaulting.
 */
namespace ZJServer
{
    using Web.QueryInterface;

    public class GSInfoConverter
    {
        /// <summary>
        /// corpInfo must not be null, because the first property read would throw
        /// NullReferenceException. Null property values are copied through and overwrite GSInfo's
        /// empty-string and current-time defaults.
        /// </summary>
        public static GSInfo Covert(CorpInfo corpInfo)
        {
            GSInfo info = new GSInfo();
            info.ABuItem = corpInfo.ABuItem;
            info.CBuItem = corpInfo.CBuItem;
            info.addr = corpInfo.addr;
            info.belongTrade = corpInfo.belongTrade;
            info.checkDate = corpInfo.checkDate;
            info.corpName = corpInfo.corpName;
            info.country = corpInfo.country;
            info.econKind = corpInfo.econKind;
            info.factCapi = corpInfo.factCapi;
            info.fareScope = corpInfo.fareScope;
            info.fareTermEnd = corpInfo.fareTermEnd;
            info.fareTermStart = corpInfo.fareTermStart;
            info.operManIdentNo = corpInfo.operManIdentNo;
            info.operManName = corpInfo.operManName;
            info.pracPersonNum = corpInfo.pracPersonNum;
            info.regCapi = corpInfo.regCapi;
            info.regCapiType = corpInfo.regCapiType;
            info.regNo = corpInfo.regNo;
            info.startDate = corpInfo.startDate;
            // Assigns whatever array reference the getter returns, without copying the array.
            info.stockInfo = corpInfo.stockInfo;
            info.stockNum = corpInfo.stockNum;
            info.writeoffDate = corpInfo.writeoffDate;
            return info;
        }
    }
}
