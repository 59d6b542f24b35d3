using System;
using System.Reflection;
using System.Windows;

namespace Synetors.Windows.Themes
{
	/// <summary>
	/// A resource key named by a type and a property name; the resource is looked up in the
	/// theme dictionaries of the type's assembly.
	/// </summary>
	public class StaticPropertyResourceKey : ResourceKey
	{
		public StaticPropertyResourceKey(Type type, string propertyName)
		{
			this.Type = type;
			this.PropertyName = propertyName;
		}

		public Type Type { get; private set; }

		public string PropertyName { get; private set; }

		public override Assembly Assembly
		{
			get { return this.Type != null ? this.Type.Assembly : null; }
		}

		public override bool Equals(object obj)
		{
			StaticPropertyResourceKey other = obj as StaticPropertyResourceKey;
			return other != null && other.Type == this.Type && other.PropertyName == this.PropertyName;
		}

		public override int GetHashCode()
		{
			return (this.Type != null ? this.Type.GetHashCode() : 0) ^ (this.PropertyName != null ? this.PropertyName.GetHashCode() : 0);
		}

		public override string ToString()
		{
			return (this.Type != null ? this.Type.Name : string.Empty) + "." + this.PropertyName;
		}
	}
}
