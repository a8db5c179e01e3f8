/*
 * Actions returned data can carry: filled form, mail, declaration navigation.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
  public enum DesktopReturnDataActionType
  {
    GetFilledForm,
    SendMail,
    NavigateToDeclaration
  }
}
