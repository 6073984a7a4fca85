/*
 * Plain data holder for one row, with public fields and no behaviour, so callers fill and read
 * them directly.
 */
namespace Admissions5.Common
{
	/// <summary>
	/// 调剂信息 (zs_ss_tjxxb): one row per transfer application of a year.
	/// Each field holds the column of the same name; the key is nd, ksbh.
	/// </summary>
	public class zs_ss_tjxxbData
	{
		public string nd;
		public string ksbh;
		/// <summary>
		/// After the key, fields run in alphabetical order of column name. bmh, the key field of
		/// zs_sbmData, is an ordinary field here.
		/// </summary>
		public string bkdwdm;
		public string bklbm;
		public string bkzydm;
		public string bmddm;
		public string bmh;
		public string bmsj;
		public string bydwm;
		public string bydwmc;
		public string byny;
		public string byxx;
		public string byxx1;
		public string byxx2;
		public string byxx3;
		public string byxx4;
		public string byzydm;
		public string byzymc;
		public string bz;
		public string csdm;
		public string csdxxdz;
		public string csrq;
		public string daszdw;
		public string daszdwdz;
		public string daszdwssm;
		public string daszdwyzbm;
		public string drbj;
		public string dzxx;
		public string hfm;
		public string hkszdm;
		public string hkszdxxdz;
		public string jfbz;
		public string jgszdm;
		public string jlcf;
		public string jtcy;
		public string ksfsm;
		public string kslym;
		public string kzyxx;
		public string lxdh;
		public string mzm;
		public string qrsj;
		public string shbj;
		public string shyj;
		public string tjdwdm;
		public string tjksbh;
		public string tjyjfx;
		public string tjyxsm;
		public string tjzydm;
		public string txdz;
		/// <summary>
		/// The fields ending in cj (wgycj, ywk1cj, ywk2cj, zcj, zzllcj) are the only non-strings.
		/// As nullable ints, null means no value and stays distinct from 0. All other fields are
		/// strings that default to null.
		/// </summary>
		public int? wgycj;
		public string wgym;
		public string wgymc;
		public string xbm;
		public string xgsj;
		public string xlm;
		public string xlzsbh;
		public string xm;
		public string xmpy;
		public string xwdcbj;
		public string xwm;
		public string xwzsbh;
		public string xxgzdw;
		public string xxgzjl;
		public string xyjrm;
		public string yjfxm;
		public int? ywk1cj;
		public string ywk1m;
		public string ywk1mc;
		public int? ywk2cj;
		public string ywk2m;
		public string ywk2mc;
		public string yxsm;
		public string yxyj;
		public string yzbm;
		public int? zcj;
		public string zfbz;
		public string zjhm;
		public string zjlx;
		public string zxbz;
		public string zxjh;
		public int? zzllcj;
		public string zzllm;
		public string zzllmc;
		public string zzmmm;
	}
}
