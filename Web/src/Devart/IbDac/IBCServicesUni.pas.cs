/*
 * Provides meta classes for four InterBase service types, each overriding its Devart.Dac base's
 * factory so that a call through the base meta object yields the InterBase class. The server
 * enumerator is built with no arguments. The data set service is owned by a TMemDataSet, while the
 * updater and the SQL generator each take a data set service as owner. That owner argument is the
 * only value these factories pass along, and none of them keeps it.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.Dac;
using Devart.IbDac;
namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCServicesUni")]
public partial class TIBCServerEnumerator : Devart.Dac.TCRServerEnumerator {

	
	new public partial class MetaTIBCServerEnumerator : Devart.Dac.TCRServerEnumerator.__n034ef829da5dfc445c8af38e {
		public MetaTIBCServerEnumerator() : base() {
			FInstanceTypeHandle = typeof(TIBCServerEnumerator).TypeHandle;
			FClassParent = Devart.Dac.TCRServerEnumerator.__n034ef829da5dfc445c8af38e.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCServerEnumerator() {
			@__instance = new TIBCServerEnumerator.MetaTIBCServerEnumerator();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCServerEnumerator).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307() {
			return new TIBCServerEnumerator();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCServicesUni")]
public partial class TCustomIBCDataSetService : Devart.Dac.TDADataSetService {

	
	new public partial class MetaTCustomIBCDataSetService : Devart.Dac.TDADataSetService.__ne518c55cab910aed6b8122cc {
		public MetaTCustomIBCDataSetService() : base() {
			FInstanceTypeHandle = typeof(TCustomIBCDataSetService).TypeHandle;
			FClassParent = Devart.Dac.TDADataSetService.__ne518c55cab910aed6b8122cc.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTCustomIBCDataSetService() {
			@__instance = new TCustomIBCDataSetService.MetaTCustomIBCDataSetService();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomIBCDataSetService).TypeHandle);
		}
		/// <summary>
		/// Passes the data set straight through as owner, with no null check; what a missing owner
		/// means is left to the TCustomIBCDataSetService constructor.
		/// </summary>
		public override object __n44d8890f883820620ec58307(Devart.Dac.TMemDataSet AOwner) {
			return new TCustomIBCDataSetService(AOwner);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCServicesUni")]
public partial class TCustomIBCDataSetUpdater : Devart.Dac.TDADataSetUpdater {

	
	new public partial class MetaTCustomIBCDataSetUpdater : Devart.Dac.TDADataSetUpdater.__n11efdaa9a6da4c8c78702e58 {
		public MetaTCustomIBCDataSetUpdater() : base() {
			FInstanceTypeHandle = typeof(TCustomIBCDataSetUpdater).TypeHandle;
			FClassParent = Devart.Dac.TDADataSetUpdater.__n11efdaa9a6da4c8c78702e58.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTCustomIBCDataSetUpdater() {
			@__instance = new TCustomIBCDataSetUpdater.MetaTCustomIBCDataSetUpdater();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomIBCDataSetUpdater).TypeHandle);
		}
		/// <summary>
		/// The owner here is typed as TDataSetService, while the SQL generator below requires a
		/// TDADataSetService. The factory adds no check of its own, so any narrower expectation is
		/// left to the constructor.
		/// </summary>
		public override object __n44d8890f883820620ec58307(Devart.Dac.TDataSetService AOwner) {
			return new TCustomIBCDataSetUpdater(AOwner);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCServicesUni")]
public partial class TCustomIBCSQLGenerator : Devart.Dac.TDASQLGenerator {

	
	new public partial class MetaTCustomIBCSQLGenerator : Devart.Dac.TDASQLGenerator.__ne5a5b877914b313367575425 {
		public MetaTCustomIBCSQLGenerator() : base() {
			FInstanceTypeHandle = typeof(TCustomIBCSQLGenerator).TypeHandle;
			FClassParent = Devart.Dac.TDASQLGenerator.__ne5a5b877914b313367575425.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTCustomIBCSQLGenerator() {
			@__instance = new TCustomIBCSQLGenerator.MetaTCustomIBCSQLGenerator();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomIBCSQLGenerator).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307(Devart.Dac.TDADataSetService AOwner) {
			return new TCustomIBCSQLGenerator(AOwner);
		}
	}

}

}
