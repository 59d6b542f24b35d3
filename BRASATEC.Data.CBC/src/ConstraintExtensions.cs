/*
 * Maps each ConstraintType to a 16-bit code equal to its enum value (Level 0, LinearZero 1,
 * TwoLinears 2); any other value throws ArgumentException.
 */
using System;

namespace BRASATEC.Data.CBC
{
	public static class ConstraintExtensions
	{
		public static Int16 ToInt16(this ConstraintType enumType)
		{
			switch(enumType)
			{
				case ConstraintType.Level:
					return 0;
				case ConstraintType.LinearZero:
					return 1;
				case ConstraintType.TwoLinears:
					return 2;
				default:
					throw new System.ArgumentException( "Unknown contraint type" );
			}
		}
    }
}
