/*
 * Declares byte codes for SQL Server dataset service properties and one data type code. The static
 * constructor runs Initialization, whose body is empty.
 */
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Common;
using Devart.Dac.Units;
namespace Devart.Sdac.Units {
  public sealed class MSServicesUni {
    /// <summary>
    /// The property codes run consecutively from 101 to 106. A new code that repeats one of these
    /// would make two properties share a number.
    /// </summary>
    public const byte prQueryIdentity = 101;
    public const byte prCheckRowVersion = 102;
    public const byte prLockType = 103;
    public const byte prLockObject = 104;
    public const byte prIdentityInsert = 105;
    public const byte prDisableConstraints = 106;
    /// <summary>
    /// This is a data type code, not a property code, though it also uses the byte type. Its value
    /// 100 sits just below the property range.
    /// </summary>
    public const byte dtMSXML = 100;
    #region Class Constructor

    static MSServicesUni() {
      // No finalize handler is passed on here, and Initialization allocates nothing that would
      // need freeing.
      Initialization();
    }

    #endregion

    #region Private

    public static void Initialization() {
    }

    #endregion

    #region Types

    private class UnitTypes {
      public _TMSLockType _TMSLockType;
      public _TMSLockObject _TMSLockObject;
      public TCustomMSDataTypesMap TCustomMSDataTypesMap=null;
      public TCustomMSSQLGenerator TCustomMSSQLGenerator=null;
      public TCustomMSDataSetUpdater TCustomMSDataSetUpdater=null;
      public TCustomMSDataSetService TCustomMSDataSetService=null;
      public TMSServerEnumerator TMSServerEnumerator=null;
      public TCustomMSDumpProcessor TCustomMSDumpProcessor=null;
    }

    #endregion
  } // class MSServicesUni
} // namespace Devart.Sdac.Units
