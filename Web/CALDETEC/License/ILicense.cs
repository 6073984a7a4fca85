namespace CALDETEC.License
{
	/// <summary>
	/// The licence server's remoting interface that LoginPage's licence check reaches (only the interface:
	/// no licence server or key is part of this program).
	/// </summary>
	public interface ILicense
	{
		string sCheckLicense(string sEncryptKey);
	}
}
