/*
 * Data-free marker attribute that may be applied once, only to properties.
 */
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class MvcEnumSetStringEnumAttribute : System.Attribute
	{
		public MvcEnumSetStringEnumAttribute() : base()
		{
		}
	}
}
