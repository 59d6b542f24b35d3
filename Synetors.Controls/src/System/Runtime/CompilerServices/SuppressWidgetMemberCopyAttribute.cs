/*
 * Three data-free marker attributes, each allowed once on any target and hidden from editor
 * browsing. They derive from System.Attribute rather than from one another, so a target that needs
 * several must list each one, and a lookup for one type never finds the others.
 */
namespace System.Runtime.CompilerServices
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class SuppressWidgetMemberCopyAttribute : System.Attribute
	{
		public SuppressWidgetMemberCopyAttribute() : base()
		{
		}
	}


	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class WFSuppressWidgetMemberCopyAttribute : System.Attribute
	{
		public WFSuppressWidgetMemberCopyAttribute() : base()
		{
		}
	}
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class JAVASuppressWidgetMemberCopyAttribute : System.Attribute
	{
		public JAVASuppressWidgetMemberCopyAttribute() : base()
		{
		}
	}
}
