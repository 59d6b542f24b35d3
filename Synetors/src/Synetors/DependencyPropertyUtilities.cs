using System;
using System.Windows;

namespace Synetors
{
	/// <summary>
	/// Registers the suite's dependency properties: framework metadata with an optional change callback.
	/// </summary>
	public static class DependencyPropertyUtilities
	{
		public static PropertyMetadata CreateMetadata(object defaultValue, PropertyChangedCallback changedCallback = null)
		{
			return new FrameworkPropertyMetadata(defaultValue, changedCallback);
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
			return DependencyProperty.Register(name, propertyType, ownerType, metadata);
		}

		public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, object defaultValue, PropertyChangedCallback changedCallback = null)
		{
			return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, CreateMetadata(defaultValue, changedCallback));
		}

		public static DependencyPropertyKey RegisterAttachedReadOnly(string name, Type propertyType, Type ownerType, object defaultValue, PropertyChangedCallback changedCallback = null)
		{
			return DependencyProperty.RegisterAttachedReadOnly(name, propertyType, ownerType, CreateMetadata(defaultValue, changedCallback));
		}
	}
}
