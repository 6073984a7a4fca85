/*
 * Dump processor that only passes its owning dump to the base.
 */
using Devart.Dac;

namespace Devart.IbDac
{
	public partial class TCustomIBCDumpProcessor : TDADumpProcessor
	{
		public TCustomIBCDumpProcessor(TDADump Owner) : base(Owner)
		{
		}
	}
}
