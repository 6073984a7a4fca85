using System;
using System.Xml;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Web.QueryInterface
{    
    /// <summary>
    /// 企业基本信息
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("CorpInfo", "http://share.pririfen.com.cn")]
    public class CorpInfo
    {
        /// <summary>
        /// 核准日期 String
        /// </summary>
        public string checkDate;

        /// <summary>
        /// 公司名称 String
        /// </summary>
        public string corpName;

        /// <summary>
        /// 住所 String
        /// </summary>
        public string addr;

        /// <summary>
        /// 经济性质 String
        /// </summary>
        public string econKind;

        /// <summary>
        /// 成立日期 String
        /// </summary>
        public string startDate;

        /// <summary>
        /// 执照编号 String
        /// </summary>
        public string regNo;

        /// <summary>
        /// 国标行业 String
        /// </summary>
        public string belongTrade;

        /// <summary>
        /// 经营范围 String
        /// </summary>
        public string fareScope;

        /// <summary>
        /// 经营起始日期 String
        /// </summary>
        public string fareTermStart;

        /// <summary>
        /// 经营结束日期 String
        /// </summary>
        public string fareTermEnd;

        /// <summary>
        /// 注册资本 Long
        /// </summary>
        public long regCapi;

        /// <summary>
        /// 注册资本币种 String
        /// </summary>
        public string regCapiType;

        /// <summary>
        /// 实收资本 Long
        /// </summary>
        public long factCapi;

        /// <summary>
        /// 职工人数 String
        /// </summary>
        public string pracPersonNum;

        /// <summary>
        /// 负责人证件号码 String
        /// </summary>
        public string operManIdentNo;

        /// <summary>
        /// 负责人姓名 String
        /// </summary>
        public string operManName;

        /// <summary>
        /// 吊销日期 String
        /// </summary>
        public string writeoffDate;

        /// <summary>
        /// 国标行业大类代码 String
        /// </summary>
        public string ABuItem;

        /// <summary>
        /// 国标行业中类代码 String
        /// </summary>
        public string CBuItem;

        /// <summary>
        /// 股权结构 StockInfo[]
        /// </summary>
        public StockInfo[] stockInfo;

        /// <summary>
        /// 股权结构级数 String
        /// </summary>
        public string stockNum;

        /// <summary>
        /// Field name and position matter here. With SOAP encoding, each public field becomes an
        /// element named after it, in declaration order, so renaming "country" or moving it changes
        /// what the registry's messages are matched against. The long fields regCapi and factCapi
        /// cannot be null, so a missing or empty value arrives as 0, not as absent. When no reply
        /// element matches, country stays null.
        /// </summary>
        public string country;
    }

    /// <summary>
    /// 股权结构
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("StockInfo", "http://share.pririfen.com.cn")]
    public class StockInfo
    {
        /// <summary>
        /// 股权结构名称	 String
        /// </summary>
        public string stockName;
    }
}
