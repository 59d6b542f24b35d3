namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Valid on interfaces, classes and enums only; not repeatable.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Enum, AllowMultiple = false)]
	public class DontHideAttribute : System.Attribute
	{
		public DontHideAttribute() : base()
		{
		}
	}
}
