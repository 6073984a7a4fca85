/*
 * Holds one company registration record as plain mutable properties that mirror CorpInfo's fields,
 * and GSInfoConverter.Covert fills them one by one. Every property is a direct get/set over a
 * private backing field with no validation, conversion or change notification, so any value,
 * including null, is stored as given. Dates are kept as strings rather than DateTime, while the
 * two capital amounts are long. Nothing depends on the order in which properties are set.
 */
namespace ZJServer
{
    using System;
    using Web.QueryInterface;

    public class GSInfo
    {
        /// <summary>
        /// Text fields start as string.Empty rather than null, so a freshly built instance can be
        /// concatenated or measured without null checks until a caller assigns null.
        /// </summary>
        private string _aBuItem = string.Empty;
        private string _cBuItem = string.Empty;
        private string _addr = string.Empty;
        private string _belongTrade = string.Empty;
        /// <summary>
        /// Field initializers run once per construction, so checkDate, fareTermStart, startDate and
        /// writeoffDate hold the creation time formatted by DateTime.ToString() in the current
        /// culture. An instance that is never filled from CorpInfo therefore reports its
        /// construction time rather than an empty value.
        /// </summary>
        private string _checkDate = DateTime.Now.ToString();
        private string _corpName = string.Empty;
        private string _country = string.Empty;
        private string _econKind = string.Empty;
        /// <summary>
        /// Capital amounts default to 0, and a zero cannot be told apart from a value that was
        /// never supplied.
        /// </summary>
        private long _factCapi = 0L;
        private string _fareScope = string.Empty;
        /// <summary>
        /// Unlike fareTermStart below, the end of the term starts empty, so a default instance has
        /// a start but no end.
        /// </summary>
        private string _fareTermEnd = string.Empty;
        private string _fareTermStart = DateTime.Now.ToString();
        private string _operManIdentNo = string.Empty;
        private string _operManName = string.Empty;
        private string _pracPersonNum = string.Empty;
        private long _regCapi = 0L;
        private string _regCapiType = string.Empty;
        private string _regNo = string.Empty;
        private string _startDate = DateTime.Now.ToString();
        /// <summary>
        /// This is the only field that starts as null, so readers must check for null before
        /// indexing it or reading Length.
        /// </summary>
        private StockInfo[] _stockInfo = null;
        /// <summary>
        /// The stock count is held as text and is not derived from the stockInfo array, so the two
        /// can disagree.
        /// </summary>
        private string _stockNum = string.Empty;
        private string _writeoffDate = DateTime.Now.ToString();
        public string ABuItem
        {
            get
            {
                return _aBuItem;
            }
            set
            {
                _aBuItem = value;
            }
        }

        public string CBuItem
        {
            get
            {
                return _cBuItem;
            }
            set
            {
                _cBuItem = value;
            }
        }

        public string addr
        {
            get
            {
                return _addr;
            }
            set
            {
                _addr = value;
            }
        }

        public string belongTrade
        {
            get
            {
                return _belongTrade;
            }
            set
            {
                _belongTrade = value;
            }
        }

        public string checkDate
        {
            get
            {
                return _checkDate;
            }
            set
            {
                _checkDate = value;
            }
        }

        public string corpName
        {
            get
            {
                return _corpName;
            }
            set
            {
                _corpName = value;
            }
        }

        public string country
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
            }
        }

        public string econKind
        {
            get
            {
                return _econKind;
            }
            set
            {
                _econKind = value;
            }
        }

        public long factCapi
        {
            get
            {
                return _factCapi;
            }
            set
            {
                _factCapi = value;
            }
        }

        public string fareScope
        {
            get
            {
                return _fareScope;
            }
            set
            {
                _fareScope = value;
            }
        }

        public string fareTermEnd
        {
            get
            {
                return _fareTermEnd;
            }
            set
            {
                _fareTermEnd = value;
            }
        }

        public string fareTermStart
        {
            get
            {
                return _fareTermStart;
            }
            set
            {
                _fareTermStart = value;
            }
        }

        public string operManIdentNo
        {
            get
            {
                return _operManIdentNo;
            }
            set
            {
                _operManIdentNo = value;
            }
        }

        public string operManName
        {
            get
            {
                return _operManName;
            }
            set
            {
                _operManName = value;
            }
        }

        public string pracPersonNum
        {
            get
            {
                return _pracPersonNum;
            }
            set
            {
                _pracPersonNum = value;
            }
        }

        public long regCapi
        {
            get
            {
                return _regCapi;
            }
            set
            {
                _regCapi = value;
            }
        }

        public string regCapiType
        {
            get
            {
                return _regCapiType;
            }
            set
            {
                _regCapiType = value;
            }
        }

        public string regNo
        {
            get
            {
                return _regNo;
            }
            set
            {
                _regNo = value;
            }
        }

        public string startDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }

        /// <summary>
        /// The setter stores the array reference as given, so changes made to the array's elements
        /// through any other holder of that reference also show up here.
        /// </summary>
        public StockInfo[] stockInfo
        {
            get
            {
                return _stockInfo;
            }
            set
            {
                _stockInfo = value;
            }
        }

        public string stockNum
        {
            get
            {
                return _stockNum;
            }
            set
            {
                _stockNum = value;
            }
        }

        public string writeoffDate
        {
            get
            {
                return _writeoffDate;
            }
            set
            {
                _writeoffDate = value;
            }
        }
    }
}
