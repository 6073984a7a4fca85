/*
 * Byte-sized enums that pick a lock's scope (row or table) and its kind (update or exclusive).
 */
namespace Devart.Sdac
{
	using Borland.Delphi;
	using Borland.Vcl;

	[TUnitName("Devart.Sdac.MSServicesUni")]
	public enum _TMSLockObject : byte
	{
		_loRow,
		_loTable
	}

	[TUnitName("Devart.Sdac.MSServicesUni")]
	public enum _TMSLockType : byte
	{
		_ltUpdate,
		_ltExclusive
	}
}
