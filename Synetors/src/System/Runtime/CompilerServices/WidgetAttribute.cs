namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// The platforms a code-generator marker can name (SkipClient, SupportedLanguages).
	/// </summary>
	[Flags]
	public enum LanguageType
	{
		None = 0,
		JS = 1,
		JAVA = 2,
		OBJC = 4,
		WF = 8,
		WPF = 16,
		Xam = 32,
		Uwp = 64,
		Blazor = 128,
		TS = 256,
		Kotlin = 512,
		Swift = 1024,
		Dart = 2048,
		All = 4095
	}

	/// <summary>
	/// How a widget is exposed in markup.
	/// </summary>
	public enum MarkupType
	{
		Default,
		ObjectModelOnly
	}

	/// <summary>
	/// The widget a platform-specific marker is meant for.
	/// </summary>
	public enum WidgetType
	{
		Default,
		Wpf,
		WF,
		Uwp,
		Xam,
		Blazor,
		Web
	}

	/// <summary>
	/// Base of every code-generator marker: presence and the named settings below are read by
	/// the code translator only.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WidgetAttributeBase : Attribute
	{
		public WidgetAttributeBase()
		{
		}

		public WidgetType IntendedTargetWidget { get; set; }

		public string FriendlyName { get; set; }

		public string Description { get; set; }
	}

	/// <summary>
	/// Marks a type or member for the code translator under an optional platform name.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WidgetAttribute : WidgetAttributeBase
	{
		public WidgetAttribute()
		{
		}

		public WidgetAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public MarkupType Markup { get; set; }

		public LanguageType SkipClient { get; set; }

		public LanguageType SupportedLanguages { get; set; }

		public bool IsMainWidget { get; set; }

		public bool GenerateMarkupExtension { get; set; } = true;

		public bool UseMethodAccessorsStyle { get; set; }
	}

	/// <summary>
	/// Names the namespace a platform's generated wrappers go into.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WidgetNamespaceAttribute : WidgetAttributeBase
	{
		public WidgetNamespaceAttribute(string @namespace)
		{
			Namespace = @namespace;
		}

		public WidgetNamespaceAttribute(string @namespace, string sourceNamespace)
		{
			Namespace = @namespace;
			SourceNamespace = sourceNamespace;
		}

		public string Namespace { get; set; }

		public string SourceNamespace { get; set; }
	}
}
