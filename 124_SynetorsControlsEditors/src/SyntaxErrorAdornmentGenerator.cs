/*
 * Draws syntax-error squiggles under the visible lines of an editor view. Each LayoutChanged event
 * hides the current squiggles and restarts a one-second idle timer. The change is processed only
 * after layout has been quiet for that long. When the timer fires, ProcessLayoutChanged collects
 * the syntax-error tags over the visible span and places one squiggle per tag under its line. It
 * reuses Squiggle elements from the adornment cache, then removes the cached ones it did not use.
 * Turning ShouldDisplaySyntaxErrors off, or unloading the view, stops the timer and removes every
 * squiggle.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Documents;
using Synetors.Documents.Tagging;
using System.Windows.Threading;
using Synetors.SyntaxParsing;

namespace Synetors.Controls.Editors
{
	internal class SyntaxErrorAdornmentGenerator : AdornmentGeneratorBase
	{
		#region Member Variables

		private EditorDocumentView _documentView;
		private List<AdornmentInfo> _adornmentCache;
		private DispatcherTimer _layoutIdleTimer;
		private DocumentViewLayoutChangedEventArgs _lastLayoutChangedEventArgs;

		#endregion // Member Variables

		#region Constructor

		internal SyntaxErrorAdornmentGenerator(DocumentViewBase documentView)
			: base(documentView, AdornmentLayerInfo.SyntaxError)
		{
			// The rest of the class relies on the view being an EditorDocumentView. OnUnloaded
			// undoes this subscription.
			this._documentView = documentView as EditorDocumentView;
			this._documentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);
		}

		#endregion // Constructor

		#region Private Properties

		#region AdornmentCache

		private List<AdornmentInfo> AdornmentCache
		{
			get
			{
				if (this._adornmentCache == null)
				{
					this._adornmentCache = new List<AdornmentInfo>(10);
				}

				return this._adornmentCache;
			}
		}

		#endregion // AdornmentCache

		#region LayoutIdleTimer

		private DispatcherTimer LayoutIdleTimer
		{
			get
			{
				if (this._layoutIdleTimer == null)
				{
					this._layoutIdleTimer = new DispatcherTimer();
					// The interval is the debounce delay: squiggles are rebuilt only after one
					// second with no further layout change.
					this._layoutIdleTimer.Interval = TimeSpan.FromMilliseconds(1000);
					this._layoutIdleTimer.Tick += new EventHandler(this.OnLayoutIdleTimerTick);
				}

				return this._layoutIdleTimer;
			}
		}

		#endregion // LayoutIdleTimer

		#endregion // Private Properties

		#region OverriddenMethods

		#region OnRefreshAdornments

		protected internal override void OnRefreshAdornments()
		{
			// do nothing - the editor will eventually get refreshed
		}

		#endregion // OnRefreshAdornments

		#region OnUnloaded

		protected internal override void OnUnloaded()
		{
			// A new delegate instance still unsubscribes, because delegate equality compares the
			// target and the method.
			this._documentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(_documentView_LayoutChanged);

			this.LayoutIdleTimer.Stop();

			this.RemoveAdornmentsAndClearAdornmentCache();
		}

		#endregion // OnUnloaded

		#endregion // OverriddenMethods

		#region Methods

		#region RemoveAdornmentsAndClearAdornmentCache

		private void RemoveAdornmentsAndClearAdornmentCache()
		{
			if ((this._adornmentCache == null) || (this._adornmentCache.Count < 1))
				return;

			foreach (var adornmentInfo in this.AdornmentCache)
				this.AdornmentLayer.RemoveAdornment(adornmentInfo);

			// The cache list object is kept and emptied, so later reads of AdornmentCache reuse
			// it.
			this._adornmentCache.Clear();
		}

		#endregion // RemoveAdornmentsAndClearAdornmentCache

		#region _documentView_LayoutChanged

		private void _documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
		{
			if (this.SyntaxEditor.ShouldDisplaySyntaxErrors == false)
			{
				if (this.LayoutIdleTimer.IsEnabled)
					this.LayoutIdleTimer.Stop();

				// With display off, any pending rebuild is cancelled and every existing squiggle
				// is taken off the layer.
				this.RemoveAdornmentsAndClearAdornmentCache();

				return;
			}

			if (this.LayoutIdleTimer.IsEnabled)
			{
				// Stopping and then starting again restarts the countdown, so a burst of changes
				// leads to one rebuild using the latest args.
				this.LayoutIdleTimer.Stop();
				this.LayoutIdleTimer.Start();

				this._lastLayoutChangedEventArgs = e;
			}
			else
			{
				this._lastLayoutChangedEventArgs = e;

				this.LayoutIdleTimer.Start();

				// Hidden is used rather than Collapsed, so squiggles at stale positions are not
				// shown while layout is changing. ProcessLayoutChanged makes each used squiggle
				// Visible again.
				foreach( var adornmentInfo in this.AdornmentCache )
					if (adornmentInfo.Element.Visibility != Visibility.Collapsed)
						adornmentInfo.Element.Visibility = Visibility.Hidden;
			}
		}

		#endregion // _documentView_LayoutChanged

		#region GetNormalizedTextSpan

		private TextSpan GetNormalizedTextSpan(TextSpan textspan)
		{
			// A zero-length error span still needs a visible mark. For example, offset 40 with
			// length 0 becomes offset 40 with length 1.
			if (textspan.Length > 0)
				return textspan;

			// Create a textspan with a length of at least 1
			return new TextSpan(textspan.Offset, 1);
		}

		#endregion // GetNormalizedTextSpan

		#region GetSquiggle

		private UIElement GetSquiggle(double length, double height = 5d, double size = 2d, Brush brush = null)
		{
			return new Squiggle(length, height, size, brush);
		}

		#endregion // GetSquiggle

		#region OnLayoutIdleTimerTick

		private void OnLayoutIdleTimerTick(object sender, EventArgs e)
		{
			// The timer acts as a one-shot. The next LayoutChanged event starts it again.
			this.LayoutIdleTimer.Stop();

			if (this.DocumentView != null && this.DocumentView.Document != null)
				this.ProcessLayoutChanged(this._lastLayoutChangedEventArgs);
		}

		#endregion // OnLayoutIdleTimerTick

		#region ProcessLayoutChanged

		private void ProcessLayoutChanged(DocumentViewLayoutChangedEventArgs e)
		{
			DocumentViewBase docView = this.DocumentView;
			TextDocument document = docView.Document;

			var tagAggregator = document.CreateTagAggregator<ISyntaxErrorTag>();

			DocumentViewLineCollection visibileLines = docView.VisibleLines;

			if (visibileLines.Count < 1)
				return;

			// The single query span runs from the first visible line's offset and covers the total
			// length of all visible lines.
			SnapshotSpan span = new SnapshotSpan(document.CurrentSnapshot, new TextSpan(visibileLines[0].SnapshotLineInfo.OverallOffset,
				visibileLines.TotalLength));

			NormalizedSnapshotSpanCollection normalizedSpanCollection = new NormalizedSnapshotSpanCollection(
				new List<SnapshotSpan>(1) { span }
			);

			// The tags are copied into a list so the line loop below can walk them by index.
			List<ITagSpan<ISyntaxErrorTag>> taggedSpans = new List<ITagSpan<ISyntaxErrorTag>>(100);

			foreach (var taggedSpan in tagAggregator.GetTags(normalizedSpanCollection))
				taggedSpans.Add(taggedSpan);

			AdornmentInfo adornmentInfo;
			TextSpan textSpan;
			double pixelLength;

			List<AdornmentInfo> newAdornmentCache = new List<AdornmentInfo>(10);

			int count = visibileLines.Count;
			int tagCount = taggedSpans.Count;

			// The index is kept across lines, so the tags are walked once in start order. Each tag
			// is placed on the first line whose end is not before its start.
			for (int i = 0, index = 0; i < count; i++)
			{
				DocumentViewLine line = visibileLines[i];
				SnapshotLineInfo lineInfo = line.SnapshotLineInfo;
				
				SnapshotSpan lineSpan = new SnapshotSpan(lineInfo.Snapshot, line.SnapshotLineInfo.OverallOffset,
					line.SnapshotLineInfo.Length);

				var height = line.DefaultAppearance.GetStringSize("W", true).Height;

				while (index < tagCount)
				{
					ITagSpan<ISyntaxErrorTag> taggedSpan = taggedSpans[index];

					// Each tag span is moved onto the line's snapshot before comparing offsets.
					var snapshotSpan = taggedSpan.Span.TranslateTo(lineSpan.Snapshot, SpanTrackingMode.EdgeInclusive);;

					// short circuit out of our inner loop if we are past this line
					if (snapshotSpan.Start > lineSpan.End)
						break;

					textSpan = GetNormalizedTextSpan(snapshotSpan.TextSpan);

					pixelLength = line.GetPixelLengthOfTextSpan(textSpan);

					if (this.AdornmentCache.Count > 0)
					{
						// An existing squiggle is reused by taking the oldest cached one and
						// moving it to the new cache. It is then reshaped and recoloured with the
						// current SyntaxError foreground.
						adornmentInfo = this.AdornmentCache[0];
						this.AdornmentCache.RemoveAt(0);

						newAdornmentCache.Add(adornmentInfo);

						((Squiggle)adornmentInfo.Element).UpdateSquiggle(pixelLength, 5, 2.5,
							SyntaxEditor.ClassificationAppearanceMapResolved.GetAppearance(ClassificationType.SyntaxError).Foreground);
					}
					else
					{
						// With no cached element left, a new squiggle is added at (0,0). It is
						// positioned below.
						adornmentInfo = this.AdornmentLayer.AddAdornment(
								this.GetSquiggle(pixelLength, 5, 2.5,
									SyntaxEditor.ClassificationAppearanceMapResolved.GetAppearance(ClassificationType.SyntaxError).Foreground),
								new Point(0, 0),
								null);

						newAdornmentCache.Add(adornmentInfo);
					}

					// The x position comes from the tag's start character. The y position sits 2
					// pixels above the line's bottom edge.
					adornmentInfo.PixelLocation = new Point(line.PointFromCharacterIndex(snapshotSpan.StartLocation.Character).X,
						line.Bounds.Bottom - 2);

					if (adornmentInfo.Element.Visibility != Visibility.Visible)
						adornmentInfo.Element.Visibility = Visibility.Visible;

					// Hovering over the squiggle shows the error's description.
					System.Windows.Controls.ToolTipService.SetToolTip(adornmentInfo.Element, taggedSpan.Tag.SyntaxError.Description);

					index++;
				}
			}

			// Only the squiggles left unused in the old cache are removed here, because reused
			// ones were already moved out. The new list then becomes the cache.
			this.RemoveAdornmentsAndClearAdornmentCache();

			this._adornmentCache = newAdornmentCache;
		}

		#endregion // ProcessLayoutChanged

		#endregion // Methods
	}
}
