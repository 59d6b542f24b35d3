// The abstract bases of the financial series descriptions: the indicator descriptions derive
// from FinancialIndicatorDescription (through StrategyBasedIndicatorDescription), the overlay
// descriptions from FinancialOverlayDescription, and both from FinancialSeriesDescription, whose
// properties are those FinancialSeriesDescriptionMetadata lists. The indicator and overlay bases
// add no property of their own that any file here names; their metadata is the series' metadata.
namespace Synetors.Controls.Description
{
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public abstract partial class FinancialSeriesDescription : Synetors.Controls.Description.SeriesDescription
	{
		/// <summary>
		/// The base reports "FinancialSeries", but both subclasses below override this getter
		/// again. The name an instance reports therefore comes from its most derived override.
		/// </summary>
		public override string Type
		{
			get { return "FinancialSeries"; }
		}

		private string _negativeBrush;

		/// <summary>
		/// Each property in this class follows one pattern. The backing field is exposed under a
		/// camelCase ClientNameAttribute, such as "negativeBrush", while MarkDirty receives the
		/// PascalCase C# name, such as "NegativeBrush".
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("negativeBrush")]
		public string NegativeBrush
		{
			get
			{
				return _negativeBrush;
			}
			set
			{
				_negativeBrush = value;
				// The setter stores the value first and then calls MarkDirty. It does this on
				// every assignment, even one that repeats the current value, and accepts null
				// without any check.
				MarkDirty("NegativeBrush");
			}
		}
		private string _xAxisRef;

		/// <summary>
		/// The axis references are held as plain strings, not axis objects. Nothing here resolves
		/// them or checks that they name an existing axis.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("xAxisRef")]
		public string XAxisRef
		{
			get
			{
				return _xAxisRef;
			}
			set
			{
				_xAxisRef = value;
				MarkDirty("XAxisRef");
			}
		}
		private string _yAxisRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("yAxisRef")]
		public string YAxisRef
		{
			get
			{
				return _yAxisRef;
			}
			set
			{
				_yAxisRef = value;
				MarkDirty("YAxisRef");
			}
		}
		/// <summary>
		/// The open, high, low, close and volume member paths are five independent strings. The
		/// setters do not validate them against one another or against any data.
		/// </summary>
		private string _openMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("openMemberPath")]
		public string OpenMemberPath
		{
			get
			{
				return _openMemberPath;
			}
			set
			{
				_openMemberPath = value;
				MarkDirty("OpenMemberPath");
			}
		}
		private string _highMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("highMemberPath")]
		public string HighMemberPath
		{
			get
			{
				return _highMemberPath;
			}
			set
			{
				_highMemberPath = value;
				MarkDirty("HighMemberPath");
			}
		}
		private string _lowMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("lowMemberPath")]
		public string LowMemberPath
		{
			get
			{
				return _lowMemberPath;
			}
			set
			{
				_lowMemberPath = value;
				MarkDirty("LowMemberPath");
			}
		}
		private string _closeMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("closeMemberPath")]
		public string CloseMemberPath
		{
			get
			{
				return _closeMemberPath;
			}
			set
			{
				_closeMemberPath = value;
				MarkDirty("CloseMemberPath");
			}
		}
		private string _volumeMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("volumeMemberPath")]
		public string VolumeMemberPath
		{
			get
			{
				return _volumeMemberPath;
			}
			set
			{
				_volumeMemberPath = value;
				MarkDirty("VolumeMemberPath");
			}
		}
		/// <summary>
		/// These highlighted paths form a second set, each parallel to one of the five paths above.
		/// Setting one does not change its counterpart, so the two sets can differ.
		/// </summary>
		private string _highlightedOpenMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedOpenMemberPath")]
		public string HighlightedOpenMemberPath
		{
			get
			{
				return _highlightedOpenMemberPath;
			}
			set
			{
				_highlightedOpenMemberPath = value;
				MarkDirty("HighlightedOpenMemberPath");
			}
		}
		private string _highlightedHighMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedHighMemberPath")]
		public string HighlightedHighMemberPath
		{
			get
			{
				return _highlightedHighMemberPath;
			}
			set
			{
				_highlightedHighMemberPath = value;
				MarkDirty("HighlightedHighMemberPath");
			}
		}
		private string _highlightedLowMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedLowMemberPath")]
		public string HighlightedLowMemberPath
		{
			get
			{
				return _highlightedLowMemberPath;
			}
			set
			{
				_highlightedLowMemberPath = value;
				MarkDirty("HighlightedLowMemberPath");
			}
		}
		private string _highlightedCloseMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedCloseMemberPath")]
		public string HighlightedCloseMemberPath
		{
			get
			{
				return _highlightedCloseMemberPath;
			}
			set
			{
				_highlightedCloseMemberPath = value;
				MarkDirty("HighlightedCloseMemberPath");
			}
		}
		private string _highlightedVolumeMemberPath;

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedVolumeMemberPath")]
		public string HighlightedVolumeMemberPath
		{
			get
			{
				return _highlightedVolumeMemberPath;
			}
			set
			{
				_highlightedVolumeMemberPath = value;
				MarkDirty("HighlightedVolumeMemberPath");
			}
		}
		private bool _isCustomCategoryStyleAllowed;

		/// <summary>
		/// An unset bool and one set to false hold the same field value. Only the assignment goes
		/// through MarkDirty, so the two cases can differ in what was marked.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isCustomCategoryStyleAllowed")]
		public bool IsCustomCategoryStyleAllowed
		{
			get
			{
				return _isCustomCategoryStyleAllowed;
			}
			set
			{
				_isCustomCategoryStyleAllowed = value;
				MarkDirty("IsCustomCategoryStyleAllowed");
			}
		}
		private string _transitionInMode;

		/// <summary>
		/// TransitionInMode is a free-form string. Its setter is not tied to IsTransitionInEnabled,
		/// so each must be set separately.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("transitionInMode")]
		public string TransitionInMode
		{
			get
			{
				return _transitionInMode;
			}
			set
			{
				_transitionInMode = value;
				MarkDirty("TransitionInMode");
			}
		}
		private bool _isTransitionInEnabled;

		[System.Runtime.CompilerServices.ClientNameAttribute("isTransitionInEnabled")]
		public bool IsTransitionInEnabled
		{
			get
			{
				return _isTransitionInEnabled;
			}
			set
			{
				_isTransitionInEnabled = value;
				MarkDirty("IsTransitionInEnabled");
			}
		}
		private string _assigningCategoryStyleRef;

		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("assigningCategoryStyleRef")]
		public string AssigningCategoryStyleRef
		{
			get
			{
				return _assigningCategoryStyleRef;
			}
			set
			{
				_assigningCategoryStyleRef = value;
				MarkDirty("AssigningCategoryStyleRef");
			}
		}
		private string _typicalRef;

		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("typicalRef")]
		public string TypicalRef
		{
			get
			{
				return _typicalRef;
			}
			set
			{
				_typicalRef = value;
				MarkDirty("TypicalRef");
			}
		}
		private string _typicalBasedOnRef;

		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("typicalBasedOnRef")]
		public string TypicalBasedOnRef
		{
			get
			{
				return _typicalBasedOnRef;
			}
			set
			{
				_typicalBasedOnRef = value;
				MarkDirty("TypicalBasedOnRef");
			}
		}
	}

	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public abstract partial class FinancialIndicatorDescription : Synetors.Controls.Description.FinancialSeriesDescription
	{
		/// <summary>
		/// FinancialIndicatorDescription adds no property of its own. It differs from
		/// FinancialSeriesDescription only by this type name.
		/// </summary>
		public override string Type
		{
			get { return "FinancialIndicator"; }
		}
	}
	public partial class FinancialIndicatorDescriptionMetadata
	{
		/// <summary>
		/// The dictionary is static, so one instance is shared by every context in the process. The
		/// overlay metadata class keeps a separate dictionary with the same contents.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The dictionary is created and filled on the first call only. Later calls reuse it
			// whichever context they pass.
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that already reports this dictionary returns here. Only the first call per
			// context reaches MarkSeen.
			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// The fill delegates to the series metadata alone. The indicator entries are therefore
		/// exactly the series entries, with nothing added.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.FinancialSeriesDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// The series metadata is registered first, so the context holds the base before the
		/// derived name. The literal "FinancialIndicator" matches the Type getter above, and the
		/// two must stay in step.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.FinancialSeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("FinancialIndicator", _metadata);
		}
	}

	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public abstract partial class FinancialOverlayDescription : Synetors.Controls.Description.FinancialSeriesDescription
	{
		public override string Type
		{
			get { return "FinancialOverlay"; }
		}
	}
	public partial class FinancialOverlayDescriptionMetadata
	{
		/// <summary>
		/// The overlay metadata repeats the indicator pattern: a static dictionary filled once and
		/// shared across contexts.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that already reports this dictionary returns early, as in the indicator
			// class.
			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// The overlay, like the indicator, adds no entries beyond the series metadata.
			Synetors.Controls.Description.FinancialSeriesDescriptionMetadata.FillMetadata(metadata);
		}
		public static void Register(TypeDescriptionContext context)
		{
			// The base is registered before "FinancialOverlay", which must keep matching the
			// overlay's Type getter.
			Synetors.Controls.Description.FinancialSeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("FinancialOverlay", _metadata);
		}
	}
}
