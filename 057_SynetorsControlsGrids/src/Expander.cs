using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;


namespace Synetors.Controls.Grids
{
    /// <summary>
    /// The Expander is a subclass of HeaderedContentControl that makes the content have the ability to contract and expand it's contents. 
    /// To define the content template do not set the Content property of this control. 
    /// Content you want to be collapsed or expanded should be included in a panel such as a StackPanel and then set to your the ContentTemplate
    /// of the Expander control.
    /// </summary>
    [DesignTimeVisible(false)]
    [TemplatePart(Name = ExpansionButtonName, Type = typeof (Button))]
    [TemplateVisualState(Name = CollapsedState, GroupName = ExpansionStates)]
    [TemplateVisualState(Name = ExpandedState, GroupName = ExpansionStates)]
    public class Expander : HeaderedContentControl
    {
        /// <summary>
        /// These names must match the x:Name and visual state names in the control template, or the
        /// button and states are not found.
        /// </summary>
        private const string ExpandedState = "Expanded";
        private const string CollapsedState = "Collapsed";
        private const string ExpansionButtonName = "ExpansionButton";
        private const string ExpansionStates = "ExpansionStates";

        /// <summary>
        /// Identifies the <see cref="HeaderBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundProperty =
            DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(Expander), null);

        /// <summary>
        /// Identifies the <see cref="HeaderBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderBorderBrushProperty =
            DependencyProperty.Register("HeaderBorderBrush", typeof(Brush), typeof(Expander), null);

        /// <summary>
        /// Identifies the <see cref="HeaderBorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderBorderThicknessProperty =
            DependencyProperty.Register("HeaderBorderThickness", typeof(Thickness), typeof(Expander), null);

        /// <summary>
        /// Identifies the <see cref="IsExpanded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(Expander),
                new PropertyMetadata(true, IsExpandedChanged));

        /// <summary>
        /// Held so the click handler can be attached to the button from the current template.
        /// </summary>
        private Button _expansionButton;

        /// <summary>
        /// Initializes a new <see cref="Expander"/> instance.
        /// </summary>
        public Expander()
        {
            // Makes WPF look up the default style keyed on this type rather than on
            // HeaderedContentControl.
            DefaultStyleKey = typeof (Expander);
        }

        /// <summary>
        /// Specifies the brush to use to fill in the background of the header. If the Header isn't a 
        /// string then you will want to make sure that
        /// your custom control includes a background fill as well.
        /// </summary>
        public Brush HeaderBackground
        {
            get { return (Brush)GetValue(HeaderBackgroundProperty); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Specifies the brush to use to draw the border around the header. If the Header isn't a string then you will want to make sure that
        /// your custom control includes a border around the edges as well.
        /// </summary>
        public Brush HeaderBorderBrush
        {
            get { return (Brush)GetValue(HeaderBorderBrushProperty); }
            set { SetValue(HeaderBorderBrushProperty, value); }
        }

        /// <summary>
        /// Specifies the thickness of the border around the Header content. By default the Header content is string so your custom control will need to account for a border thickness.
        /// </summary>
        public Thickness HeaderBorderThickness
        {
            get { return (Thickness)GetValue(HeaderBorderThicknessProperty); }
            set { SetValue(HeaderBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Indicates whether or not the Contents area of the expander is expanded or collapsed.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Allows the state machine to setup the control templates on load of the Expander control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The "as" cast lets a template leave out the button, or use another element type; the
            // expander then simply has no toggle.
            _expansionButton = GetTemplateChild(ExpansionButtonName) as Button;

            if (_expansionButton != null)
            {
               _expansionButton.Click += ExpansionButtonButtonClick;
            }


            // Sets the state again now that the template exists. A change to IsExpanded made
            // before the template was applied had no states to go to. The default for IsExpanded
            // is true.
            if (IsExpanded)
            {
                GoToState(ExpandedState, false);
            }
            else
            {
                GoToState(CollapsedState, false);
            }
        }

        /// <summary>
        /// Runs on every IsExpanded change, whether from code, a binding or the button. Transitions
        /// are off, so the content switches at once with no animation.
        /// </summary>
        private static void IsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var expander = d as Expander;
            if (expander != null)
            {
                if ((bool) e.NewValue)
                {
                    expander.GoToState(ExpandedState, false);
                }
                else
                {
                    expander.GoToState(CollapsedState, false);
                }
            }
        }

        private void GoToState(string stateName, bool useTransitions)
        {
            VisualStateManager.GoToState(this, stateName, useTransitions);
        }

        private void ExpansionButtonButtonClick(object sender, RoutedEventArgs e)
        {
            // Toggles through the dependency property, so the change callback updates the visual
            // state and bindings see the new value.
            IsExpanded = !IsExpanded;
        }
    }
}
