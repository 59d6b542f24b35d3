using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Resolves guide names to values for one draw, caching each result once it is computed.
	/// </summary>
	internal class ShapeGuideVariables
	{
		internal double GetValue(string paramName)
		{
			double value;

			// The cache is filled on first lookup, so a name keeps its first value unless
			// SetCachedValue overwrites it.
			if (!this._cachedValues.TryGetValue(paramName, out value))
			{
				value = GetValueImpl(paramName);
				this._cachedValues[paramName] = value;
			}

			return value;
		}

		internal void SetCachedValue(string name, double value)
		{
			this._cachedValues[name] = value;
		}

		private double GetValueImpl(string paramName)
		{
			ShapeGuide adjGuide;

			switch (paramName)
			{
				case "w":
				case "r":
					return Width;
				case "h":
				case "b":
					return Height;
				case "l":// left edge is zero
					return 0;
				case "t":// top edge is zero
					return 0;
				// Angle constants are in 60000ths of a degree; for example, cd4 is 90 × 60000.
				case "3cd4": //three-quarter circle    
					return 16200000;
				case "3cd8": // three-eighths circle  
					return 8100000;
				case "5cd8": // five-eighths circle    
					return 13500000;
				case "7cd8": // seven-eighths circle   
					return 18900000;
				case "cd2": // half cricle    
					return 10800000;
				case "cd4": // quarter circle   
					return 5400000;
				case "cd8": // eighth circle    
					return 2700000;
				case "hc": // half of the width...
					return this.Width / 2;
				case "hd2": // half of the height...
					return this.Height / 2;
				case "hd3": // one-third of the height...
					return this.Height / 3;
				case "hd4": // one-quarter of the height...
					return this.Height / 4;
				case "hd5": // one-fifth of the height...    
					return this.Height / 5;
				case "hd6": // one-sixth of the height...
					return this.Height / 6;
				case "hd8": // one-eighth of the height...
					return this.Height / 8;
				case "ls": //long side...           
					return Math.Max(this.Width, this.Height);
				case "ss": // short side...
					return Math.Min(this.Width, this.Height);
				case "ssd2": // half of the short side...
					return this.GetValue("ss") / 2;
				case "ssd4": // one-quarter of the short side...        
					return this.GetValue("ss") / 4;
				case "ssd6": // one-sixth of the short side...
					return this.GetValue("ss") / 6;
				case "ssd8"://  one-eighth of the short side...
					return this.GetValue("ss") / 8;
				case "vc": // center vertically...
					return this.Height / 2;
				case "wd2":// half of the width...
					return this.Width / 2;
				case "wd4": // one-quarter of the width...
					return this.Width / 4;
				case "wd5": // one-fifth of the width...
					return this.Width / 5;
				case "wd6": // one-sixth of the width...
					return this.Width / 6;
				case "wd8": //one-eighth of the width...       
					return this.Width / 8;
				case "wd10": // one-tenth of the width...   
					return this.Width / 10;
				case "dx":
					return this.Width;
				case "dy":
					return this.Height;
			}

			// Built-in names are checked before guides, so a guide with a built-in name is never
			// read through this path.
			if (!this.Variables.TryGetValue(paramName, out adjGuide))
			{
				// If its not in the parameters then check for the "special" variables:
				// 1) hdnn - where nn is an integer is the height divided by nn
				// 2) ssdnn - where nn is an interger is 1/n of the short side
				// 3) wdnn - where nn is an integer is the width divided by nn
				// 4) anything else is the actual number itself
				if (paramName.Length > 2)
				{
					if (paramName.StartsWith("wd") || paramName.StartsWith("hd"))
					{
						int divisor;
						// If we can't parse it to an int, then it must be a number and fall through...
						if (Int32.TryParse(paramName.Substring(2), out divisor))
						{
							double dimension = paramName.StartsWith("wd") ? Width : Height;
							// For example, "wd3" on a width of 900 gives 300; a divisor of 0 gives
							// infinity rather than throwing.
							return dimension / divisor;
						}
					}
					else if (paramName.StartsWith("ssd"))
					{
						int divisor;
						// If we can't parse it to an int, then it must be a number and fall through...
						if (Int32.TryParse(paramName.Substring(3), out divisor))
							return GetValue("ss") / divisor;
					}
				}

				// Any other name is parsed as a number and throws if it is neither a guide nor
				// numeric.
				return Double.Parse(paramName);
			}
			else
			{
				return adjGuide.GetValue(this);
			}
		}

		public readonly Dictionary<string, ShapeGuide> Variables = new Dictionary<string, ShapeGuide>();
		private Dictionary<string, double> _cachedValues = new Dictionary<string, double>();

		public double Width;
		public double Height;
	}
}
