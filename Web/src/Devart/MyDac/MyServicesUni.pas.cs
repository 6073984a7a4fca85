/*
 * Makes first use of TCustomMyDataTypesMap run the MyServicesUni unit's class constructor before
 * anything else in this type.
 */
namespace Devart.MyDac
{
using Borland.Delphi.Units;
using Devart.Dac;
using Devart.MyDac.Units;

	[Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyServicesUni")]
	public partial class TCustomMyDataTypesMap : TDataTypesMap
	{
		static TCustomMyDataTypesMap()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyServicesUni).TypeHandle);
		}
	}
}
