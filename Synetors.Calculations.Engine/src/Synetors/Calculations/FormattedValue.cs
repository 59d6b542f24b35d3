/*
 * Wraps a calculation value together with a format provider so that every conversion and string
 * rendering uses that provider. The constructor turns the raw input into a CalculationValue
 * through Utils.ToCalcValue, and each IConvertible member then forwards to that value, passing the
 * stored provider in place of whatever provider the caller supplies. Equality and hashing also
 * defer to the wrapped value.
 */
namespace Synetors.Calculations
{
	using System;
	using Synetors.Calculations.Engine;

	internal class FormattedValue : IConvertible
	{
		/// <summary>
		/// Fixed at construction; every conversion below uses it, so the provider argument passed
		/// to the IConvertible members has no effect.
		/// </summary>
		private IFormatProvider _formatProvider;
		private Synetors.Calculations.Engine.CalculationValue _calcValue;

		// formatProvider can be a NumberFormatInfo or a DateFormatInfo
		public FormattedValue(object val, System.IFormatProvider formatProvider)
		{
			this._formatProvider = formatProvider;

			this._calcValue = Utils.ToCalcValue(val);
		}
		/// <summary>
		/// Unwraps another FormattedValue so two wrappers compare by their calculation values; any
		/// other object is handed unchanged to CalculationValue.Equals.
		/// </summary>
		public override bool Equals(object val)
		{
			FormattedValue other = val as FormattedValue;
			if (other != null)
			{
				val = other._calcValue;
			}
			return _calcValue.Equals(val);
		}

		/// <summary>
		/// Delegates to the wrapped value so that hashing agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return _calcValue.GetHashCode();
		}

		public override string ToString()
		{
			return this._calcValue.ToString(this._formatProvider);
		}

		#region IConvertible Members

		TypeCode IConvertible.GetTypeCode()
		{
			return this._calcValue.GetTypeCode();
		}

		public bool ToBoolean(IFormatProvider provider)
		{
			return this._calcValue.ToBoolean(this._formatProvider);
		}

		public byte ToByte(IFormatProvider provider)
		{
			return this._calcValue.ToByte(this._formatProvider);
		}

		public char ToChar(IFormatProvider provider)
		{
			return this._calcValue.ToChar(this._formatProvider);
		}

		public DateTime ToDateTime(IFormatProvider provider)
		{
			return this._calcValue.ToDateTime(this._formatProvider);
		}

		public decimal ToDecimal(IFormatProvider provider)
		{
			return this._calcValue.ToDecimal(this._formatProvider);
		}

		public double ToDouble(IFormatProvider provider)
		{
			return this._calcValue.ToDouble(this._formatProvider);
		}

		public short ToInt16(IFormatProvider provider)
		{
			return this._calcValue.ToInt16(this._formatProvider);
		}

		public int ToInt32(IFormatProvider provider)
		{
			return this._calcValue.ToInt32(this._formatProvider);
		}

		public long ToInt64(IFormatProvider provider)
		{
			return this._calcValue.ToInt64(this._formatProvider);
		}

		public sbyte ToSByte(IFormatProvider provider)
		{
			// These conversions are reached through the IConvertible interface of the wrapped
			// value rather than a direct member call.
			return ((IConvertible)this._calcValue).ToSByte(this._formatProvider);
		}

		public float ToSingle(IFormatProvider provider)
		{
			return ((IConvertible)this._calcValue).ToSingle(this._formatProvider);
		}

		public string ToString(IFormatProvider provider)
		{
			return this._calcValue.ToString(this._formatProvider);
		}

		public object ToType(Type conversionType, IFormatProvider provider)
		{
			return ((IConvertible)this._calcValue).ToType(conversionType, this._formatProvider);
		}

		public ushort ToUInt16(IFormatProvider provider)
		{
			return ((IConvertible)this._calcValue).ToUInt16(this._formatProvider);
		}

		public uint ToUInt32(IFormatProvider provider)
		{
			return ((IConvertible)this._calcValue).ToUInt32(this._formatProvider);
		}

		public ulong ToUInt64(IFormatProvider provider)
		{
			return ((IConvertible)this._calcValue).ToUInt64(this._formatProvider);
		}

		#endregion
	}
}
