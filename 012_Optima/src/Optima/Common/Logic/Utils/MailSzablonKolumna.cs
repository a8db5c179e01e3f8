/*
 * MailSzablonKolumna has three values, Do, Dw and Udw, numbered 0 to 2.
 */
using System.Linq.Expressions;

namespace Optima.Common.Logic.Utils
{
  public enum MailSzablonKolumna { Do, Dw, Udw }
}
