/*
 * Loads images and icons from a .NET resource set chosen by a namespace, an assembly and a
 * culture. All three are held in static fields, and the static constructor points them at this
 * assembly, so the Get methods work without setup. InitResources can later repoint them at another
 * assembly. Single lookups go straight to the underlying manager. GetImages and GetIcons enumerate
 * the whole resource set once and cache the result. GetList is a standalone helper that splits a
 * space-separated string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Drawing;

namespace Optima.Common.View.WinForms {

  [Localizable(false)]
  public static class ResourceManager {

    #region Private Fields

    /// <summary>
    /// Built by InitResourceManager from the namespace and assembly fields, and every Get method
    /// reads through it, so it has to exist before any lookup; the static constructor makes sure of
    /// that.
    /// </summary>
    private static System.Resources.ResourceManager _resourceManager;

    private static Assembly _resourceAssembly;

    /// <summary>
    /// Used by the Culture property and by the resource sets that GetImages and GetIcons enumerate.
    /// InitResources never leaves it null: it falls back to CultureInfo.CurrentCulture.
    /// </summary>
    private static CultureInfo _resourceCulture;

    private static string _resourceNamespace;

    /// <summary>
    /// Caches for GetImages and GetIcons. Each stays null until its first call, then is filled once
    /// and returned as is on every later call.
    /// </summary>
    private static IDictionary<string, Image> _images;

    private static IDictionary<string, Image> _icons;

    #endregion Private Fields

    #region Public Properties

    public static CultureInfo Culture {
      get { return _resourceCulture; }
    }

    public static Assembly ResourceAssembly {
      get { return _resourceAssembly; }
    }

    public static string ResourceNamespace {
      get { return _resourceNamespace; }
    }

    #endregion Public Properties

    #region Public Members

    public static Image GetImage(string imageResourceName, CultureInfo culture) {
      if (string.IsNullOrEmpty(imageResourceName)) {
        return null;
      }

      return _resourceManager.GetObject(imageResourceName, culture) as Image;
    }

    /// <summary>
    /// With useCulture the stored Culture is passed. Without it the call goes to the overload that
    /// gives no culture, so the manager picks its own default, which for a standard
    /// System.Resources manager is the thread's UI culture.
    /// </summary>
    public static Image GetImage(string imageResourceName, bool useCulture) {
      if (useCulture) {
        if (string.IsNullOrEmpty(imageResourceName)) {
          return null;
        }

        return _resourceManager.GetObject(imageResourceName, Culture) as Image;
      }

      return GetImage(imageResourceName);
    }

    /// <summary>
    ///   Gets the image specified by the name passed.
    /// </summary>
    /// <param name="imageResourceName">Name of the image.</param>
    /// <returns>The image we're after.</returns>
    public static Image GetImage(string imageResourceName) {
      if (string.IsNullOrEmpty(imageResourceName)) {
        return null;
      }

      return _resourceManager.GetObject(imageResourceName) as Image;
    }

    public static Icon GetIcon(string iconResourceName) {
      if (string.IsNullOrEmpty(iconResourceName)) {
        return null;
      }

      return _resourceManager.GetObject(iconResourceName) as Icon;
    }

    public static Icon GetIcon(string iconResourceName, CultureInfo culture) {
      if (string.IsNullOrEmpty(iconResourceName)) {
        return null;
      }

      return _resourceManager.GetObject(iconResourceName, culture) as Icon;
    }

    /// <summary>
    /// Same rule as the matching GetImage overload: only useCulture true passes the stored Culture.
    /// </summary>
    public static Icon GetIcon(string iconResourceName, bool useCulture) {
      if (useCulture) {
        if (string.IsNullOrEmpty(iconResourceName)) {
          return null;
        }

        return _resourceManager.GetObject(iconResourceName, Culture) as Icon;
      }

      return GetIcon(iconResourceName);
    }

    /// <summary>
    ///   Gets a dictionary with all images stored in the appropriate resource
    ///   file.
    /// </summary>
    /// <returns>A dictionary with all images.</returns>
    public static IDictionary<string, Image> GetImages() {
      // The set is read with createIfNotExists and tryParents both true, so a culture without its
      // own resources falls back to parent and neutral ones. Entries whose value is not an Image
      // are skipped.
      if (_images == null) {
        InitResourceManager();
        _images = new SortedDictionary<string, Image>();
        ResourceSet resourceSet = _resourceManager.GetResourceSet(_resourceCulture, true, true);
        System.Collections.IDictionaryEnumerator enumerator = resourceSet.GetEnumerator();
        while (enumerator.MoveNext()) {
          Image image = enumerator.Value as Image;
          string key = enumerator.Key as string;
          if (image != null) {
            _images.Add(key, image);
          }
        }
      }
      return _images;
    }

    public static IDictionary<string, Image> GetIcons() {
      if (_icons == null) {
        InitResourceManager();
        _icons = new SortedDictionary<string, Image>();
        ResourceSet resourceSet = _resourceManager.GetResourceSet(_resourceCulture, true, true);
        System.Collections.IDictionaryEnumerator enumerator = resourceSet.GetEnumerator();
        while (enumerator.MoveNext()) {
          Icon image = enumerator.Value as Icon;
          string key = enumerator.Key as string;
          if (image != null) {
            // Each icon is converted with ToBitmap so both caches can share the
            // IDictionary<string, Image> type, and the SortedDictionary keeps the keys in order.
            _icons.Add(key, image.ToBitmap());
          }
        }
      }
      return _icons;
    }

    #endregion Public Members

    #region Private Members

    /// <summary>
    /// Fields are reset and the manager is pointed at this assembly's own resources, so the Get
    /// methods work before any caller runs InitResources.
    /// </summary>
    static ResourceManager() {
      _resourceManager = null;
      _resourceAssembly = null;
      _resourceNamespace = null;
      _images = null;
      _icons = null;
      InitResources("Optima.Common.View.WinForms.Properties.Resources", typeof(ResourceManager).Assembly);
    }

    public static void InitResources(string resourceNamespace, Assembly resourceAssembly) {
      InitResources(resourceNamespace, resourceAssembly, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// A null culture falls back to CultureInfo.CurrentCulture. The manager is rebuilt at once, but
    /// image and icon caches that were already built are kept as they are.
    /// </summary>
    public static void InitResources(string resourceNamespace, Assembly resourceAssembly, CultureInfo resourceCulture) {
      _resourceCulture = resourceCulture ?? CultureInfo.CurrentCulture;
      _resourceNamespace = resourceNamespace;
      _resourceAssembly = resourceAssembly;
      InitResourceManager();
    }

    private static void InitResourceManager() {
      // This assembly holds no .resx (see Properties.PlaceholderResourceManager): its own resources
      // are read through the placeholder manager.
      _resourceManager = _resourceAssembly == typeof(Properties.Resources).Assembly
        ? new Properties.PlaceholderResourceManager(ResourceNamespace, typeof(Properties.Resources))
        : new System.Resources.ResourceManager(ResourceNamespace, _resourceAssembly);
    }

    #endregion Private Members

    #region Helpers

    /// <summary>
    /// Pobiera listę rozdzielaną spacjami
    /// </summary>
    /// <param name="stringList">Lista</param>
    /// <returns>Lista na obiekcie</returns>
    public static IList<string> GetList(string stringList) {
      // Splits on single spaces and drops empty pieces, so "a  b " gives ["a", "b"]. Null or empty
      // input gives an empty array, never null.
      string[] result = new string[0];
      if (!string.IsNullOrEmpty(stringList)) {
        result = stringList.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
      }
      return result;
    }
    #endregion Helpers
  }
}
