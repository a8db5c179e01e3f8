// PlaceholderComponentResourceManager: stands in for the forms' .resx files, which are not in the first
// commit. The designer code of the forms creates it in place of ComponentResourceManager. Resources the
// assembly holds are read as usual; for missing ones ApplyResources hands the component to PlaceholderLayout
// (texts and captions of the names' words, columns shown, the controls stacked once the form is shown),
// GetString gives a caption (a name ending in ".Caption") its object's words and null for the rest, and
// GetObject gives null, or for the names the designer code casts to a value type (PlaceholderResourceDefaults)
// that type's default value.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.View.WinForms.Properties
{
	public class PlaceholderComponentResourceManager : ComponentResourceManager
	{
		private readonly Type resourceSource;

		public PlaceholderComponentResourceManager(Type resourceSource)
			: base(resourceSource)
		{
			this.resourceSource = resourceSource;
		}

		// ResourceManager.GetObject(string), which the designer code calls, does not go through the virtual
		// GetObject(string, CultureInfo) but asks for the resource set directly: a missing set is answered by
		// the placeholder set, which gives the same answers as the overrides below.
		private ResourceSet placeholderSet;

		protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			try
			{
				return base.InternalGetResourceSet(culture, createIfNotExists, tryParents);
			}
			catch (MissingManifestResourceException)
			{
				return placeholderSet ?? (placeholderSet = new PlaceholderResourceSet(resourceSource));
			}
		}

		private sealed class PlaceholderResourceSet : ResourceSet
		{
			private readonly Type resourceSource;

			public PlaceholderResourceSet(Type resourceSource)
			{
				this.resourceSource = resourceSource;
			}

			public override object GetObject(string name) => PlaceholderResourceDefaults.GetDefault(resourceSource, name);

			public override object GetObject(string name, bool ignoreCase) => PlaceholderResourceDefaults.GetDefault(resourceSource, name);

			public override string GetString(string name) => PlaceholderString(name);

			public override string GetString(string name, bool ignoreCase) => PlaceholderString(name);
		}

		public override void ApplyResources(object value, string objectName, CultureInfo culture)
		{
			try
			{
				base.ApplyResources(value, objectName, culture);
			}
			catch (MissingManifestResourceException)
			{
			}
			// The form's resources are missing (the placeholder set answered for them).
			if (placeholderSet != null)
				PlaceholderLayout.Apply(value, objectName);
		}

		public override object GetObject(string name, CultureInfo culture)
		{
			try
			{
				return base.GetObject(name, culture);
			}
			catch (MissingManifestResourceException)
			{
				return PlaceholderResourceDefaults.GetDefault(resourceSource, name);
			}
		}

		public override string GetString(string name, CultureInfo culture)
		{
			try
			{
				return base.GetString(name, culture);
			}
			catch (MissingManifestResourceException)
			{
				return PlaceholderString(name);
			}
		}

		/// <summary>A caption ("uxModuleFACheckbox.Properties.Caption") is its object's words; other strings are missing.</summary>
		private static string PlaceholderString(string name) =>
			name != null && name.EndsWith(".Caption") ? PlaceholderLayout.Words(name.Substring(0, name.IndexOf('.'))) : null;
	}
}
