using System;

namespace Optima.Common.Resources
{
	/// <summary>
	/// Names the resource text that describes an enum member (or another member) to the user.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class AttributedResourceKeyAttribute : Attribute
	{
		public AttributedResourceKeyAttribute(ResourceId key)
		{
			Key = key;
		}

		public ResourceId Key { get; }
	}
}
