/*
 * Supplies URIs for DevExpress Office export: each image keeps its own Uri, and every stylesheet
 * reference resolves to the root URI, ignoring the relative part.
 */
using System;
using DevExpress.Office.Services;
using DevExpress.Office.Utils;

namespace Priteno.Common.View.WinForms.Controls
{
  public class ImageUriProvider : IUriProvider
  {
    public string CreateImageUri(string rootUri, OfficeImage image, string relativeUri)
    {
      return image.Uri;
    }

    public string CreateCssUri(string rootUri, string styleText, string relativeUri)
    {
      return rootUri;
    }
  }
}
