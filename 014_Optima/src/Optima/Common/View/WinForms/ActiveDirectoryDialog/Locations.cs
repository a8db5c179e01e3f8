namespace Optima.Common.View.WinForms.ActiveDirectoryDialog
{
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// Combination of flags for the locations for object picker
  /// </summary>
  [Flags]
  public enum Locations
  {
    /// <summary>
    /// No flags.  Will become all locations for object picker
    /// </summary>
    None = 0,

    /// <summary>
    /// Locations on the local computer
    /// </summary>
    LocalComputer = 0x0001,
    /// <summary>
    /// Locations in the joined domain
    /// </summary>
    JoinedDomain = 0x0002,
    /// <summary>
    /// Locations in the parents of the joined domain
    /// </summary>
    EnterpriseDomain = 0x0004,
    /// <summary>
    /// Locations in the global catalog of the enterprise domain
    /// </summary>
    GlobalCatalog = 0x0008,
    /// <summary>
    /// Locations in an external domain
    /// </summary>
    ExternalDomain = 0x0010,
    /// <summary>
    /// Locations in the workgroup the computer is a member of
    /// </summary>
    Workgroup  = 0x0020,
    /// <summary>
    /// A user defined location
    /// </summary>
    UserEntered = 0x0040,
    /// <summary>
    /// Locations in every type
    /// </summary>
    All = 0x007F
  }
}
