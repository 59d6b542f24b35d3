using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// An adorner that attaches itself to the data presenter it is shown over.
    /// </summary>
    public interface IXamDataPresenterFieldAdorner
    {
        bool IsAttached { get; }

        void Attach(DataPresenterBase presenter);

        void Close();
    }

    /// <summary>
    /// The field adorners of one presenter: when a cell becomes active, the adorner named after its
    /// field is shown over the presenter with the cell's data item as its DataContext.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class FieldAdornerSettings
    {
        private DataPresenterBase _presenter;
        private ElementAdorner _shown;

        public FieldAdornerCollection Adorners { get; } = new FieldAdornerCollection();

        public void Attach(DataPresenterBase presenter)
        {
            _presenter = presenter;
            _presenter.CellActivated += CellActivated;
        }

        public void Detach()
        {
            if (_presenter == null)
                return;
            _presenter.CellActivated -= CellActivated;
            RemoveShown();
            _presenter = null;
        }

        private void CellActivated(object sender, CellActivatedEventArgs e)
        {
            RemoveShown();
            var fieldName = e.Cell?.Field?.Name;
            var adorner = fieldName != null && Adorners.ContainsField(fieldName) ? Adorners[fieldName].Adorner : null;
            if (adorner == null)
                return;

            if (adorner is IXamDataPresenterFieldAdorner fieldAdorner && !fieldAdorner.IsAttached)
                fieldAdorner.Attach(_presenter);
            adorner.DataContext = e.Cell.Record?.DataItem;

            var layer = AdornerLayer.GetAdornerLayer(_presenter);
            if (layer != null)
            {
                _shown = new ElementAdorner(_presenter, adorner);
                layer.Add(_shown);
            }
        }

        private void RemoveShown()
        {
            if (_shown != null)
                AdornerLayer.GetAdornerLayer(_presenter)?.Remove(_shown);
            _shown = null;
        }

        /// <summary>
        /// Hosts one element over the adorned presenter, at the element's own size.
        /// </summary>
        private class ElementAdorner : Adorner
        {
            private readonly FrameworkElement _child;

            public ElementAdorner(UIElement adornedElement, FrameworkElement child) : base(adornedElement)
            {
                _child = child;
                AddVisualChild(child);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index) => _child;

            protected override Size MeasureOverride(Size constraint)
            {
                _child.Measure(constraint);
                return _child.DesiredSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                _child.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
