/*
 * Four name-carrying attributes, each repeatable on any target and hidden from editor browsing.
 * Every constructor copies its string into a settable Name property without checking it, so null,
 * empty or duplicate names are all stored as given. Since repeats are allowed, reading one of
 * these types from a single target through reflection can return several instances, one per
 * applied name.
 */
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetModuleAttribute : System.Attribute
	{
		public WidgetModuleAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WidgetModuleExclusionParentAttribute : System.Attribute
	{
		/// <summary>
		/// A target may list several exclusion parents, one attribute per name.
		/// </summary>
		public WidgetModuleExclusionParentAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetIgnoreDependsAttribute : System.Attribute
	{
		public WidgetIgnoreDependsAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetIncludeDependsAttribute : System.Attribute
	{
		public WidgetIncludeDependsAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}
}
