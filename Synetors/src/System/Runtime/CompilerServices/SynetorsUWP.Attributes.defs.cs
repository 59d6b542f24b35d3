/*
 * Declares three editor-hidden attribute types: two pass a namespace, optionally with a source
 * namespace, to WidgetNamespaceAttribute's constructors, and one holds no data and fits any
 * target.
 */
namespace System.Runtime.CompilerServices {
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamWrapperUWPWidgetNamespaceAttribute : WidgetNamespaceAttribute {
		public XamWrapperUWPWidgetNamespaceAttribute(string @namespace) : base(@namespace) {}
		/// <summary>
		/// Both strings reach the base unchanged; nothing here checks them for null or empty.
		/// </summary>
		public XamWrapperUWPWidgetNamespaceAttribute(string @namespace, string sourceNamespace) : base(@namespace, sourceNamespace) {}
	}
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class UWPWidgetNamespaceAttribute : WidgetNamespaceAttribute {
		public UWPWidgetNamespaceAttribute(string @namespace) : base(@namespace) {}
		/// <summary>
		/// Forwards exactly as the XamWrapper variant does, so the two classes differ only by type
		/// name.
		/// </summary>
		public UWPWidgetNamespaceAttribute(string @namespace, string sourceNamespace) : base(@namespace, sourceNamespace) {}
	}
	[AttributeUsage(AttributeTargets.All)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class PixelBasedMemberAttribute : WidgetAttributeBase {
		/// <summary>
		/// The constructor does nothing, so whether the attribute is present is its only
		/// information.
		/// </summary>
		public PixelBasedMemberAttribute() { }
	}
}
