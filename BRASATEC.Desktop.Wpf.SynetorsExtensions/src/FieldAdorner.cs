namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Collections.ObjectModel;
    using System.Windows;

    using Synetors.Windows.DataPresenter;

    /// <summary>A named field adorner.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class FieldAdorner
    {
        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>Gets or sets the adorner.</summary>
        /// <value>The adorner.</value>
        public FrameworkElement Adorner { get; set; }
    }

    /// <summary>A collection of field adorners.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class FieldAdornerCollection : ObservableCollection<FieldAdorner>
    {
        /// <summary>Returns the field adorner given the specified field name.</summary>
        /// <param name="fieldname">The field name.</param>
        /// <returns></returns>
        public FieldAdorner this[string fieldname]
        {
            get
            {
                // Linear scan in insertion order, so with duplicate names the first matching
                // adorner wins.
                foreach (FieldAdorner f in this.Items)
                {
                    // Ordinal, case-sensitive comparison; a null fieldname matches an adorner
                    // whose Name is null.
                    if (f.Name == fieldname)
                    {
                        return f;
                    }
                }

                // No match yields null rather than an exception, so callers must check the result
                // or call ContainsField first.
                return null;
            }
        }

        /// <summary>Determines whether this instance contains the field specified.</summary>
        /// <param name="fieldname">The field name.</param>
        /// <returns>
        ///   <c>true</c> if this instance contains the field specified; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsField(string fieldname)
        {
            // Uses the same match rule as the indexer, so the two always agree.
            foreach (FieldAdorner f in this.Items)
            {
                if (f.Name == fieldname)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
