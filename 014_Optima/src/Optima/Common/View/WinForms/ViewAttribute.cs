/*
 * Marks a view class with the ViewId that ViewAttributeHelper reads back by reflection.
 */
using System;

namespace Optima.Common.View.WinForms {
  [AttributeUsage( AttributeTargets.Class )]
  public sealed class ViewAttribute : Attribute {
    public ViewAttribute( ViewId Id ) {
      this.Id = Id;
    }

    public ViewAttribute() {}

    public ViewId Id { get; set; }
  }
}
