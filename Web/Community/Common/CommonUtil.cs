// Links to a member's space on the site the member came from (the same sites as GirlShow.BindUrl).
namespace Common
{
    public static class CommonUtil
    {
        private static readonly string[] spaceUrls = {
            "http://www.photospace.example", "http://www1.360quan.com/space/{0}", "http://home.51.com/{0}",
            "http://{0}.room.ipart.cn/", "http://{0}.qzone.qq.com/", "http://my.poco.cn/id-{0}.shtml",
            "http://www.myspace.cn/{0}", "http://photo.blog.sina.com.cn/u/{0}", "http://www.moko.cc/{0}/",
            "http://www.kongjie.com/home/space-{0}.html", "http://tongxue.com/{0}",
            "http://model.fengniao.com/mote-{0}.html", "http://www.photospace.example/",
            "http://www.photospace.example/", "http://madou.taobao.com/{0}.htm" };

        /// <summary>The address of a member's space: the original site's number and the member's id there.</summary>
        public static string GetOriginalUserUrl(string siteId, string originalUserId)
        {
            int site;
            if (!int.TryParse(siteId, out site) || site < 1 || site >= spaceUrls.Length)
                site = 0;
            return string.Format(spaceUrls[site], originalUserId);
        }

        /// <summary>The original site's name and the member's space address there.</summary>
        public static string[] GetOriginalUrl(string siteId, string originalUserId, string siteName)
        {
            return new string[] { siteName, GetOriginalUserUrl(siteId, originalUserId) };
        }
    }
}
