using System;

namespace Synetors.Calculations.Engine
{
	#region ICalculationReferenceCollection

	/// <summary>
	/// The references a formula uses, or the elements an enumerable reference holds. Callers only
	/// enumerate it; RefRange returns itself.
	/// </summary>
	public interface ICalculationReferenceCollection : System.Collections.IEnumerable
	{
	}

	#endregion // ICalculationReferenceCollection

	#region CalcArgumentFlags

	/// <summary>
	/// How CalcArgumentHelper and CalcFunctionUtilities treat each kind of argument value. One bit
	/// each, so callers combine them.
	/// </summary>
	[Flags]
	internal enum CalcArgumentFlags
	{
		None								= 0,
		IgnoreArrayString					= 1 << 0,
		IgnoreRefString						= 1 << 1,
		TreatIndirectStringsAsZero			= 1 << 2,
		IgnoreErrors						= 1 << 3,
		TreatErrorsAsZero					= 1 << 4,
		SkipEmptyReferences					= 1 << 5,
		TreatNullAsZero						= 1 << 6,
		IgnoreRefBoolean					= 1 << 7,
		IgnoreArrayBoolean					= 1 << 8,
		ManualFlags							= 1 << 9,
		IncludeEmptyReferenceValues			= 1 << 10,
		IncludeTextValues					= 1 << 11,
		IncludeBooleanValues				= 1 << 12,
		TreatEmptyReferenceAsNoValue		= 1 << 13,
		SkipEmptyReferenceValues			= 1 << 14,
		DeterminePresenceOfEmptyArrayValues	= 1 << 15,
		ExpandReferences					= 1 << 16,
		SkipTextValues						= 1 << 17,
		SkipBooleanValues					= 1 << 18,
		SkipHiddenColumns					= 1 << 19,
		SkipHiddenRows						= 1 << 20,
	}

	#endregion // CalcArgumentFlags

	#region CalcArgumentSource

	/// <summary>
	/// Where an argument value came from: typed in the formula, read through a reference, or taken
	/// from an array.
	/// </summary>
	internal enum CalcArgumentSource
	{
		Direct,
		Reference,
		Array
	}

	#endregion // CalcArgumentSource

	#region DayCountBasis

	/// <summary>
	/// The day-count basis argument of the financial date functions, numbered as the functions take
	/// it (0 to 4).
	/// </summary>
	internal enum DayCountBasis
	{
		NASD360 = 0,
		Actual = 1,
		Actual360 = 2,
		Actual365 = 3,
		European360 = 4
	}

	#endregion // DayCountBasis
}
