namespace Optima.Common.View.WinForms.ActiveDirectoryDialog
{
  using System;

  /// <summary>
  /// Combination of flags that describe the object types to return
  /// </summary>
  [Flags]
  public enum ObjectTypes
  {
    /// <summary>
    /// No flags.  Will become user, group and computers
    /// </summary>
    None = 0,

    /// <summary>
    /// Returns user accounts
    /// </summary>
    Users = 0x0001,
    /// <summary>
    /// Returns group accounts
    /// </summary>
    Groups = 0x0002,
    /// <summary>
    /// Returns computer accounts
    /// </summary>
    Computers = 0x0004,
    /// <summary>
    /// Returns contact items
    /// </summary>
    Contacts = 0x0008,
    /// <summary>
    /// Returns built in groups
    /// </summary>
    BuiltInGroups = 0x0010,
    /// <summary>
    /// Returns well known well known SIDs and other fake security principals
    /// </summary>
    WellKnownPrincipals = 0x0020,

    /// <summary>
    /// Returns all objects
    /// </summary>
    All = 0x003F
  }
}
