// Connection string of the community and album site's database (web.config appSettings fire2).
using System.Configuration;

namespace DataAccess
{
    public static class Conn
    {
        public static string fire2 = ConfigurationManager.AppSettings["fire2"];
    }
}
