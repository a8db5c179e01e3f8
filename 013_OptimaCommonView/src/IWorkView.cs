namespace Optima.Common.View
{
  /// <summary>
  /// Interfejs widoków obsługujących zmianę kursora na zawansowany
  /// </summary>
  public interface IWorkView : IView
  {

  	/// <summary>
  	/// Właściwość służy do wymuszenia zmiany kursora na stan zawansowany.
  	/// </summary>
  	bool WorkCursor{ get; set;}

  }
}
