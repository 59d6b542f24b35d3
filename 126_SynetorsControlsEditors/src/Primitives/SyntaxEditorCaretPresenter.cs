using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Windows.Internal;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Displays the caret for a <see cref="XamSyntaxEditor"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The caret can be rendered as any control that fits within a <see cref="ContentControl"/>
	/// and where the content size can be controlled using <see cref="FrameworkElement.Width"/> 
	/// and <see cref="FrameworkElement.Height"/> properties. The element, if not explcitly positioned, 
	/// is centered on the point the caret represents in the editor.
	/// </para>
	/// </remarks>
	/// 
	[TemplatePart(Name=BackgroundRectName,Type=typeof(Rectangle))]
	public class SyntaxEditorCaretPresenter : ContentControl
	{
		#region Private Constants

		private const string BackgroundRectName = "BackgroundRect";

		#endregion


		#region Private Members

		private PropertyValueTracker _textUpdateModeTracker;

		#endregion


		#region Constructors

		/// <summary>
		/// This points the default style key at this type, so the theme style for this class is
		/// applied.
		/// </summary>
		static SyntaxEditorCaretPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SyntaxEditorCaretPresenter), new FrameworkPropertyMetadata(typeof(SyntaxEditorCaretPresenter)));
		}

		internal SyntaxEditorCaretPresenter( Caret caret )
		{
			CoreUtilities.ValidateNotNull( caret, "caret" );

			this.Caret = caret;

			// The tracker reruns UpdateCaretModeStates whenever the editor's TextUpdateMode
			// changes.
			this._textUpdateModeTracker = new PropertyValueTracker(this.Caret.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.TextUpdateModeProperty), UpdateCaretModeStates);
		}
		#endregion //Constructors

		#region Base class overrides
		#region OnApplyTemplate
		/// <summary>
		/// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		/// <remarks>
		/// <para class="body">	Override OnApplyTemplate in your own derived class to add specific handling that is invoked when the subtree of controls is available. By the time this method is called, all the following processes are applied:</para>
		/// <list type="bullet">
		/// <item>
		/// <term>
		/// <description>The Visual tree is populated with content from the control's default style, which is merged with any user-defined content within a Content property or a Template for the derived class in the XAML that defines or consumes your custom control.</description>
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// <description>An internal complete logical tree is present, if the XAML underlying a custom control class defines implicit style application from merged dictionaries or a theme file. The presence of a complete logical tree makes it possible to traverse the tree and look for specific elements with certain properties from a class handler.</description>
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// <description>All dependency properties have been initialized to their styled states. This means that they are at their style's defined value, are at some user-initiated non-local value if applicable, or on some other value of lower precedence from one of the dependency property system framework default property metadata value sources. Base level metadata defines all dependency properties to their registered default when no other sources apply.</description>
		/// </term>
		/// </item>
		/// </list>
		/// <para class="body">However, OnApplyTemplate does not have to necessarily apply any template if none exists, because the template could have been provided by a dynamic resource lookup through the &lt;FrameworkElement&gt;.Resources. Therefore, it is safer to implement an event handler for the Initialized event. in case your derived element does not directly specify a &lt;FrameworkElement&gt;.Style to determine its style properties.</para>
		/// </remarks>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The visual states are applied once the template exists. Before that there are no
			// template states to move to.
			this.UpdateCaretModeStates();
		}

		#endregion //OnApplyTemplate
		#endregion //Base class overrides

		#region Properties
		#region Public Properties
		
		#region Caret
		/// <summary>
		/// Returns the <see cref="Caret"/> object whose location should be rendered
		/// </summary>
		public Caret Caret
		{
			get;
			private set;
		}
		#endregion //Caret
		
		#endregion //Public Properties	
		#endregion //Properties	

		#region Methods
		#region Private Methods
		#region UpdateCaretModeStates
		/// <summary>
		/// Insert and overwrite modes map to visual states, with no transitions. Any other mode
		/// returns early and leaves the current state unchanged.
		/// </summary>
		private void UpdateCaretModeStates()
		{
			switch (this.Caret.SyntaxEditor.TextUpdateMode)
			{
				default:
					return;
				case EditorDocumentViewTextUpdateMode.Insert:
					{
						VisualStateManager.GoToState(this, "InsertMode", false);
					}
					break;
				case EditorDocumentViewTextUpdateMode.Overwrite:
					{
						VisualStateManager.GoToState(this, "OverwriteMode", false);
					}
					break;
			}
		}
		#endregion //UpdateCaretModeStates
		#endregion //Private Methods
		#endregion //Methods
	}
}
