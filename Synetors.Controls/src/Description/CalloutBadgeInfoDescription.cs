namespace Synetors.Controls.Description {
	
	/// <summary>
	/// The type carries no validation, so any double, including negative or NaN, and a null image
	/// are stored and marked as given.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class CalloutBadgeInfoDescription: Description {
		private System.Double _badgeThickness;
		private System.Double _badgeWidth;
		private System.Double _badgeHeight;
		private System.Boolean _badgeVisible;
		private System.Double _badgeGap;
		private System.Double _badgeCorner;
		private System.String _badgeImage;
		/// <summary>
		/// The CLR Type for this serialized object.
		/// </summary>
		public virtual string Type {
			get {
				// This name must match the key used in
				// CalloutBadgeInfoDescriptionMetadata.Register, or a saved description cannot be
				// matched to its factory.
				return "CalloutBadgeInfo";
			}
		}
		/// <summary>Serialized description constructor for CalloutBadgeInfo.</summary>
		public CalloutBadgeInfoDescription() {
		}
		#region BadgeThickness
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeThickness")]
		public System.Double BadgeThickness {
			get {
				return this._badgeThickness;
			}
			set {
				this._badgeThickness = value;
				// Each setter records its property name so that only values that were set are
				// treated as modified; the name must match the metadata key.
				this.MarkDirty(@"BadgeThickness");
			}
		}
		#endregion
		#region BadgeWidth
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeWidth.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeWidth")]
		public System.Double BadgeWidth {
			get {
				return this._badgeWidth;
			}
			set {
				this._badgeWidth = value;
				this.MarkDirty(@"BadgeWidth");
			}
		}
		#endregion
		#region BadgeHeight
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeHeight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeHeight")]
		public System.Double BadgeHeight {
			get {
				return this._badgeHeight;
			}
			set {
				this._badgeHeight = value;
				this.MarkDirty(@"BadgeHeight");
			}
		}
		#endregion
		#region BadgeVisible
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeVisible")]
		public System.Boolean BadgeVisible {
			get {
				return this._badgeVisible;
			}
			set {
				this._badgeVisible = value;
				// A false assignment is still marked, so an explicit hide differs from never
				// having set visibility.
				this.MarkDirty(@"BadgeVisible");
			}
		}
		#endregion
		#region BadgeGap
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeGap.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeGap")]
		public System.Double BadgeGap {
			get {
				return this._badgeGap;
			}
			set {
				this._badgeGap = value;
				this.MarkDirty(@"BadgeGap");
			}
		}
		#endregion
		#region BadgeCorner
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeCorner.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeCorner")]
		public System.Double BadgeCorner {
			get {
				return this._badgeCorner;
			}
			set {
				this._badgeCorner = value;
				this.MarkDirty(@"BadgeCorner");
			}
		}
		#endregion
		#region BadgeImage
		/// <summary>
		/// Gets or sets a serialized value for CalloutBadgeInfo.BadgeImage.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("badgeImage")]
		public System.String BadgeImage {
			get {
				return this._badgeImage;
			}
			set {
				this._badgeImage = value;
				// Assigning null still marks the property as modified.
				this.MarkDirty(@"BadgeImage");
			}
		}
		#endregion
	}
}
