/*
 * Plain data holder for one row: public string fields and no behaviour, so callers fill and read
 * them directly, and a column never set stays null.
 */
namespace Admissions5.Common
{
	/// <summary>
	/// 报名库 (zs_sbm): one row per registration of a year.
	/// Each field holds the column of the same name; the key is nd, bmh.
	/// </summary>
	public class zs_sbmData
	{
		public string nd;
		public string bmh;
		/// <summary>
		/// After the two key fields, the rest follow in alphabetical order of column name. Every
		/// one is a string, and nothing here checks its form or length.
		/// </summary>
		public string bklbm;
		public string bkzydm;
		public string bmddm;
		public string bydwm;
		public string bydwmc;
		public string byny;
		public string byxx;
		public string byzymc;
		public string csdm;
		public string csdxxdz;
		public string csrq;
		public string daszdw;
		public string daszdwdz;
		public string daszdwssm;
		public string daszdwyzbm;
		public string dxwpdw;
		public string dxwpdwszdm;
		public string dzxx;
		public string hfm;
		public string hkszdm;
		public string hkszdxxdz;
		public string jgszdm;
		public string jlcf;
		public string ksbh;
		public string ksfsm;
		public string kslym;
		public string kzyxx;
		public string lxdh;
		public string mzm;
		public string txdz;
		public string wgym;
		public string wgymc;
		public string xbm;
		public string xlm;
		public string xlzsbh;
		public string xm;
		public string xmpy;
		public string xwm;
		public string xwzsbh;
		public string xxgzdw;
		public string xxxs;
		public string xyjrm;
		public string yddh;
		public string yjfxm;
		public string ywk1m;
		public string ywk1mc;
		public string ywk2m;
		public string ywk2mc;
		public string yxsm;
		public string yzbm;
		public string zcxh;
		public string zjhm;
		public string zjlx;
		public string zzllm;
		public string zzllmc;
		public string zzmmm;
	}
}
