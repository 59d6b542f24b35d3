using System;
using System.Reflection;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using Synetors.Documents.RichText;
using System.Windows;

namespace Synetors.Documents.RichTextDocumentDesign
{
	/// <summary>
	/// This class replaces the helper methods that I used to have to call on the AttributeTableBuilder object.
	/// The reason they are in a separate file is because each of these methods work with a string representation of
	/// the type and not the actual type. The type is looked up via reflection in the main assembly when needed.
	/// 
	/// Using this class allows the original AttributeTableBuilder to be called minus the type parameter. All the code
	/// then gets cleaner and the end result is easier to modify/maintain.
	/// </summary>
	internal static class DesignMetadataHelper
	{
		/// <summary>
		/// Every string type name given to these helpers is resolved in this assembly and must be
		/// fully qualified.
		/// </summary>
		internal static Assembly MainAssembly = typeof(RichTextDocument).Assembly;

		internal static void AddCustomAttributes(this AttributeTableBuilder builder, string type, params Attribute[] attributes)
		{
			// Assembly.GetType returns null for a name it cannot find rather than throwing, so a
			// misspelt name reaches the builder as a null type.
			builder.AddCustomAttributes(MainAssembly.GetType(type), attributes);
		}

		internal static void AddCustomAttributes(this AttributeTableBuilder builder, string type, string memberName, params Attribute[] attributes)
		{
			builder.AddCustomAttributes(MainAssembly.GetType(type), memberName, attributes);
		}

		internal static void AddCallback(this AttributeTableBuilder builder, string type, AttributeCallback callback)
		{
			builder.AddCallback(MainAssembly.GetType(type), callback);
		}

		/// <summary>
		/// Method that creates a category based on CategoryAttributeAnalytics.
		/// </summary>
		/// <param name="res"></param>
		/// <param name="controlType"></param>
		/// <returns></returns>
		internal static CategoryAttribute CreateCategory(string res, string controlType)
		{
			Type t = MainAssembly.GetType(controlType);
			// A name that does not resolve leaves t null and fails here. Only the short type name
			// is reported, so types with the same name in different namespaces share one report.
			return new CategoryAttributeAnalytics(res, t.Assembly, t.Name);
		}
	}
}
