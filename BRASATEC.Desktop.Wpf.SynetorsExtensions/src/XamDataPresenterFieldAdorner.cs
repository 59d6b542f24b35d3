/*
 * A closable content control shown over a data presenter's active cell. Attach stores the
 * presenter and reopens the control whenever cell editing starts. A DataContext change also
 * reopens it and records the active cell. Closing, through Close or the Close command, collapses
 * the control and moves keyboard focus back to the presenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Windows;
using Synetors.Windows.DataPresenter;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class XamDataPresenterFieldAdorner : ContentControl, IXamDataPresenterFieldAdorner
    {
        static XamDataPresenterFieldAdorner() { DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataPresenterFieldAdorner), new FrameworkPropertyMetadata(typeof(XamDataPresenterFieldAdorner))); }

        public XamDataPresenterFieldAdorner()
        {
            // The Close command is always executable, so any element inside this control that
            // raises ApplicationCommands.Close collapses it.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, Close, CanClose));

            this.DataContextChanged += XamDataPresenterFieldAdorner_DataContextChanged;
        }

        public DataPresenterBase Presenter { get; private set; }

        public Cell AdornedCell { get; private set; }

        public bool IsClosed
        {
            get
            {
                // Hidden counts as closed, as does Collapsed.
                return this.Visibility != System.Windows.Visibility.Visible;
            }

            private set
            {
                this.Visibility = value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

                // Focus moves back to the presenter so that it does not stay inside an element
                // that has just been collapsed.
                if (value && this.IsKeyboardFocusWithin)
                {
                    Presenter.Focus();
                }
            }
        }

        public void Close()
        {
            this.IsClosed = true;
        }

        public bool IsAttached { get; set; }

        public void Attach(DataPresenterBase presenter)
        {
            // A null presenter throws before any handler is hooked up.
            Presenter = presenter ?? throw new ArgumentNullException("presenter");

            // Setup event handlers
            Presenter.EditModeStarted +=
            (sender, e) =>
            {
                if (this.IsClosed)
                {
                    this.IsClosed = false;
                }
            };

            this.IsAttached = true;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            TextBox textbox = Utilities.GetAncestorFromType(e.OriginalSource as System.Windows.DependencyObject, typeof(TextBox), false, this) as TextBox;

            // A first click on an unfocused TextBox focuses it and selects its text. Marking the
            // event handled stops any further handling of that click.
            if (textbox != null && (textbox.IsFocused == false))
            {
                textbox.Focus();
                textbox.SelectAll();
                e.Handled = true;
            }

            base.OnPreviewMouseDown(e);
        }

        private void XamDataPresenterFieldAdorner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsClosed)
            {
                this.IsClosed = false;
            }

            // Presenter is read here, so Attach must run before the DataContext changes.
            this.AdornedCell = Presenter.ActiveCell;
        }

        private void CanClose(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void Close(object sender, ExecutedRoutedEventArgs e)
        {
            this.IsClosed = true;
        }
    }
}
