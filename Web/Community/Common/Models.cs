// Data objects of the community and album site (namespace Common), with the fields its pages read and set.
using System;

namespace Common
{
    /// <summary>A member of the site as shown in the spaces and the show pages (one row of the user table).</summary>
    public class UserInfo
    {
        public int Fid { get; set; }
        public string Fname { get; set; }
        public string NickName { get; set; }
        public int Type { get; set; }
        public bool Hidden { get; set; }
        public string SiteName { get; set; }
        public int OriginalSiteId { get; set; }
        public string OriginalUserId { get; set; }
        public string UserHeadPic { get; set; }
        public int FireNums { get; set; }
        public int ViewNums { get; set; }
        public DateTime Birthday { get; set; }
        public string City { get; set; }
        public string HomeCity { get; set; }
        public int BodyHeight { get; set; }
        public int BodyWeight { get; set; }
        public int ChestLine { get; set; }
        public int WaistLine { get; set; }
        public int HipLine { get; set; }
        public string Job { get; set; }
    }

    /// <summary>An album of a member.</summary>
    public class AlbumInfo
    {
        public int AlbumId { get; set; }
        public int UserIdx { get; set; }
        public string AlbumName { get; set; }
        public int AlbumNumber { get; set; }
        public string Cover { get; set; }
    }

    /// <summary>A picture of an album.</summary>
    public class PicInfo
    {
        public int PicId { get; set; }
        public int AlbumId { get; set; }
        public string PicUrl { get; set; }
        public string SmallPicUrl { get; set; }
        public string PicDesc { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    /// <summary>The signed-in member (UserIDX 0: the sign-in failed).</summary>
    public class MemberInfo
    {
        public int UserIDX { get; set; }
        public string NickName { get; set; }
        public string UserEmail { get; set; }
        public string UserPhoto { get; set; }
    }

    /// <summary>A comment left on a member's space.</summary>
    public class CommentData
    {
        public int CType { get; set; }
        public int DataID { get; set; }
        public int OwnerIdx { get; set; }
        public int ObserverIdx { get; set; }
        public string ObserverId { get; set; }
        public string ObserverName { get; set; }
        public string CContent { get; set; }
        public int TParent { get; set; }
        public int TStep { get; set; }
        public int IsSecret { get; set; }
    }

    /// <summary>One answer sheet of the site's questionnaire.</summary>
    public class QUserInfo
    {
        public int QID { get; set; }
        public string UserName { get; set; }
        public int Sex { get; set; }
        public int Age { get; set; }
        public int Education { get; set; }
        public int Salary { get; set; }
        public string UserTel { get; set; }
        public string UserAddress { get; set; }
        public string Remark { get; set; }
        public string UserIP { get; set; }
    }
}

namespace Common.Data
{
    /// <summary>A gift sent to a member.</summary>
    public class GiftData
    {
        public string UserID { get; set; }
        public int UserIDX { get; set; }
        public string UserFace { get; set; }
        public int FID { get; set; }
        public string GiftName { get; set; }
        public int GiftType { get; set; }
        public int GiftCount { get; set; }
        public int GiftMoney { get; set; }
        public int FireNum { get; set; }
    }
}
