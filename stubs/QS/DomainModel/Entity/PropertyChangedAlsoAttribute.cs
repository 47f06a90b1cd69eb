// Stand-in for the QS framework's entity attributes (no registry serves it).
using System;

namespace QS.DomainModel.Entity
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	public class PropertyChangedAlsoAttribute : Attribute
	{
		public string[] PropertiesNames { get; }

		public PropertyChangedAlsoAttribute(params string[] propertiesNames)
		{
			PropertiesNames = propertiesNames;
		}
	}
}
