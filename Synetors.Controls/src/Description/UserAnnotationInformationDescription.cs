/*
 * Describes one user annotation: an id, a label, two colors, free-form data, a badge image URI and
 * a suggested dialog position. Each value is held in a field whose setter stores it and calls
 * MarkDirty with the property name. Two private static fields also mark the type for marshaling by
 * value under an alias. The metadata map lists __marshalByValue as a Boolean alongside the eight
 * properties.
 */
using System;
using System.ComponentModel;



namespace Synetors.Controls.Description
{
	using global::System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public class UserAnnotationInformationDescription : Description
	{
		private string _annotationId;
		private string _label;
		/// <summary>
		/// BadgeColor and MainColor are stored as strings, though the metadata lists both as Brush
		/// rather than String.
		/// </summary>
		private string _badgeColor;
		private string _mainColor;
		private string _annotationData;
		private string _badgeImageUri;
		/// <summary>
		/// The suggested X and Y locations are independent doubles with no range check; setting
		/// both calls MarkDirty twice, once per name.
		/// </summary>
		private double _dialogSuggestedXLocation;
		private double _dialogSuggestedYLocation;

		public virtual string Type
		{
			get { return "UserAnnotationInformation"; }
		}

		public UserAnnotationInformationDescription()
		{
		}

		[ClientName("annotationId")]
		public string AnnotationId
		{
			get
			{
				return _annotationId;
			}
			set
			{
				_annotationId = value;
				this.MarkDirty("AnnotationId");
			}
		}

		[ClientName("label")]
		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
				this.MarkDirty("Label");
			}
		}

		[ClientName("badgeColor")]
		public string BadgeColor
		{
			get
			{
				return _badgeColor;
			}
			set
			{
				_badgeColor = value;
				this.MarkDirty("BadgeColor");
			}
		}

		[ClientName("mainColor")]
		public string MainColor
		{
			get
			{
				return _mainColor;
			}
			set
			{
				_mainColor = value;
				this.MarkDirty("MainColor");
			}
		}

		[ClientName("annotationData")]
		public string AnnotationData
		{
			get
			{
				return _annotationData;
			}
			set
			{
				_annotationData = value;
				this.MarkDirty("AnnotationData");
			}
		}

		[ClientName("badgeImageUri")]
		public string BadgeImageUri
		{
			get
			{
				return _badgeImageUri;
			}
			set
			{
				_badgeImageUri = value;
				this.MarkDirty("BadgeImageUri");
			}
		}

		[ClientName("dialogSuggestedXLocation")]
		public double DialogSuggestedXLocation
		{
			get
			{
				return _dialogSuggestedXLocation;
			}
			set
			{
				_dialogSuggestedXLocation = value;
				this.MarkDirty("DialogSuggestedXLocation");
			}
		}

		[ClientName("dialogSuggestedYLocation")]
		public double DialogSuggestedYLocation
		{
			get
			{
				return _dialogSuggestedYLocation;
			}
			set
			{
				_dialogSuggestedYLocation = value;
				this.MarkDirty("DialogSuggestedYLocation");
			}
		}

		/// <summary>
		/// Static, so one value applies to every instance. The metadata map also has a
		/// __marshalByValue key, which is not one of the settable properties above.
		/// </summary>
		[DontObfuscate()]
		private static bool __marshalByValue =  true;

		/// <summary>
		/// Equals the Type string and the registration name, so keep all three in step when
		/// renaming.
		/// </summary>
		[DontObfuscate()]
		private static string __marshalByValueAlias =  "UserAnnotationInformation";
	}
}
