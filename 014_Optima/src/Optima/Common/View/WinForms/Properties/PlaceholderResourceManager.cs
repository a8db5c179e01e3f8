// PlaceholderResourceManager: stands in for the .resx files of this part, which are not in the first
// commit (only their generated *.Designer.cs classes are). The resource classes create it in place of
// System.Resources.ResourceManager. A name the assembly holds is read as usual; for a missing one it
// gives what the resource class's property of that name declares: a string gives its own name, a
// bitmap a blank one of the size the name ends in (Banki16 -> 16x16, default 16), an icon a blank one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;

namespace Optima.Common.View.WinForms.Properties
{
	public class PlaceholderResourceManager : System.Resources.ResourceManager
	{
		private const int DefaultImageSize = 16;

		private readonly Type resourceClass;
		private readonly Dictionary<string, object> placeholders = new Dictionary<string, object>();

		public PlaceholderResourceManager(string baseName, Type resourceClass)
			: base(baseName, resourceClass.Assembly)
		{
			this.resourceClass = resourceClass;
		}

		// ResourceManager.GetObject(string) (ResourceManager.GetImage calls it) goes to a private overload, not
		// through GetObject(string, CultureInfo), in Mono's corlib as in .NET's: send it through the override.
		public override object GetObject(string name) => GetObject(name, null);

		public override object GetObject(string name, CultureInfo culture)
		{
			object value = TryBase(() => base.GetObject(name, culture));
			return value ?? Placeholder(name);
		}

		public override string GetString(string name, CultureInfo culture)
		{
			string value = (string)TryBase(() => base.GetString(name, culture));
			return value ?? name;
		}

		private static object TryBase(Func<object> read)
		{
			try
			{
				return read();
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}

		private object Placeholder(string name)
		{
			lock (placeholders)
			{
				object value;
				if (!placeholders.TryGetValue(name, out value))
				{
					value = CreatePlaceholder(name);
					placeholders[name] = value;
				}
				return value;
			}
		}

		private object CreatePlaceholder(string name)
		{
			PropertyInfo property = resourceClass.GetProperty(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			Type type = property != null ? property.PropertyType : typeof(string);
			if (type == typeof(string))
			{
				return name;
			}
			int size = ImageSize(name);
			if (type == typeof(Icon))
			{
				using (Bitmap bitmap = new Bitmap(size, size))
				{
					return Icon.FromHandle(bitmap.GetHicon());
				}
			}
			if (typeof(Image).IsAssignableFrom(type))
			{
				return new Bitmap(size, size);
			}
			if (type == typeof(byte[]))
			{
				return new byte[0];
			}
			return null;
		}

		private static int ImageSize(string name)
		{
			Match match = Regex.Match(name, @"(\d+)$");
			int size;
			if (match.Success && int.TryParse(match.Groups[1].Value, out size) && size >= 8 && size <= 256)
			{
				return size;
			}
			return DefaultImageSize;
		}
	}
}
