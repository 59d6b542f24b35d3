namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Usage is limited to classes, unlike DontHide, which also allows interfaces and enums.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class JAVADontHideAttribute : System.Attribute
	{
		public JAVADontHideAttribute() : base()
		{
		}
	}
}
