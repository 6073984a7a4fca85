// The web shop's value objects (web.Code): one row of customer, goods, top news, information and comment.
namespace web.Code
{
    /// <summary>
    /// One customer row as plain public fields; nothing here checks or converts the values, so
    /// callers read and write them directly.
    /// </summary>
    public class CustomerVO
    {
        public int CustomerId;
        public string CustomerName;
        public string PassWord;
        public string Email;
        public string RealName;
        public string Sex;
        public string Phone;
        public string QQ;
        public string Address;
    }

    public class GoodsVO
    {
        public int GoodsId;
        public string GoodsName;
        public int SubCategoryId;
        /// <summary>
        /// Price and Droped_Price are held as text rather than numbers, so any arithmetic,
        /// comparison or sorting on them needs parsing first.
        /// </summary>
        public string Price;
        public string Droped_Price;
        public string Description;
        public string ImgUrl;
        /// <summary>
        /// IsCommend is text, while the flags of TopNewsVO (IsAtIndex, IsFirst) are ints, so the
        /// two kinds of flag are read differently.
        /// </summary>
        public string IsCommend;
        /// <summary>
        /// AddDate is kept as a string, not a date, so ordering by it follows text order.
        /// </summary>
        public string AddDate;
        public int Hit;
    }

    public class TopNewsVO
    {
        public int TopId;
        public string Title;
        public string Content;
        public string CategoryName;
        public string AddDate;
        public int IsAtIndex;
        public int IsFirst;
    }

    public class InformationVO
    {
        public int InformationId;
        public int CategoryId;
        public string Title;
        public string Content;
        public string AddDate;
        public int Hit;
    }

    public class CommentVO
    {
        /// <summary>
        /// All three target ids are ints that default to 0 when a row leaves them unset.
        /// </summary>
        public string UserName;
        public string Content;
        public string AddTime;
        public int GoodsId;
        public int InformationId;
        public int TopNewsId;
    }
}
