using CDNHeal;
using Optima.Common.Enums;

namespace Optima.Common.View.Definicje
{
  /// <summary>
  /// Interfejs widoku okna edycji serii dokumentu. 
  /// </summary>
  public interface IDDfSeriaEdycjaView : IEditByKeyView, IEditView, IEditCollectionItemView
  {
    /// <summary>
    /// Właściwość przechowuje edytowaną serię. 
    /// </summary>
    ICfgGrupa Seria { set; get;}

    /// <summary>
    /// Rodzaj dokumentu do którego należy edytowana seria. 
    /// </summary>
    OptimaType Typ { set; get; }
  }
}
