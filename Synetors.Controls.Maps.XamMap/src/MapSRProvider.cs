using System.Windows;
using System.Text;


namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A provider which exposes all SR (strings) for use in XAML
	/// </summary>
	public class MapSRProvider : DependencyObject
	{
		/// <summary>
		/// ctor
		/// </summary>
		public MapSRProvider()
		{
			this.ToString();
		}
		//*****[SR Provider Begin]*****
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string ZoomIn
		{
			get { return SR.GetString("ZoomIn"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string ZoomOut
		{
			get { return SR.GetString("ZoomOut"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string PanNorth
		{
			get { return SR.GetString("PanNorth"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string PanWest
		{
			get { return SR.GetString("PanWest"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string PanSouth
		{
			get { return SR.GetString("PanSouth"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string PanEast
		{
			get { return SR.GetString("PanEast"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string Back
		{
			get { return SR.GetString("Back"); }
		}
		/// <summary>
		/// Accesses the SR string associated with the specified resource ID.
		/// </summary>
		public static string FitWindow
		{
			get { return SR.GetString("FitWindow"); }
		}

		//*****[SR Provider End]*****
	}
}
