// Stand-in for the Borland RTL of Delphi for .NET: namespaces of RTL units that the providers'
// files import (using ...) without calling anything in them. Each is declared by an empty marker
// class so that the import resolves.
namespace Borland.Common { internal static class UnitMarker { } }
namespace Borland.Data { internal static class UnitMarker { } }
namespace Borland.Delphi.Classes { internal static class UnitMarker { } }
namespace Borland.Delphi.Consts { internal static class UnitMarker { } }
namespace Borland.Delphi.Helpers { internal static class UnitMarker { } }
namespace Borland.Delphi.Internal { internal static class UnitMarker { } }
namespace Borland.Delphi.Runtime { internal static class UnitMarker { } }
namespace Borland.Delphi.System { internal static class UnitMarker { } }
namespace Borland.Vcl.Classes { internal static class UnitMarker { } }
namespace Borland.Vcl.Consts { internal static class UnitMarker { } }
namespace Borland.Vcl.Design { internal static class UnitMarker { } }
namespace Borland.Vcl.Interfaces { internal static class UnitMarker { } }
namespace Borland.Vcl.Types { internal static class UnitMarker { } }
