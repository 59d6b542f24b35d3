using System;

#pragma warning disable 0169
#pragma warning disable 0649

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Event-args bag for a custom filter request. It carries the column, the current filter
    /// operand, a value reference and the expression.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class GridCustomFilterRequestedEventArgsDescription : Description
    {
		public GridCustomFilterRequestedEventArgsDescription() { }
		public virtual string Type { get { return "GridCustomFilterRequestedEventArgs"; } }


        private Synetors.Controls.Description.DataGridColumnDescription _column;
        /// <summary>
        /// Gets the column.
        /// <p style="clear:both"></p>
		/// <p style="margin-bottom:0.5em">
		/// Synetors.Controls.Grids.Primitives.DataGridColumn
		/// </p>
		/// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("column")]
        public Synetors.Controls.Description.DataGridColumnDescription Column
        {
            get 
            {
                return _column;
            }
            set 
            {
                this._column = value;
                this.MarkDirty("Column");
            }
        }

        /// <summary>
        /// The doc says "Gets", yet the setter is public and marks the property dirty like the
        /// others.
        /// </summary>
        private Synetors.Controls.Description.FilterOperandDescription _filter;
        /// <summary>
        /// Gets the current filter of the custom filter selector.
        /// <p style="clear:both"></p>
		/// <p style="margin-bottom:0.5em">
		/// Synetors.Controls.Grids.Primitives.FilterOperand
		/// </p>
		/// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("filter")]
        public Synetors.Controls.Description.FilterOperandDescription Filter
        {
            get 
            {
                return _filter;
            }
            set 
            {
                this._filter = value;
                this.MarkDirty("Filter");
            }
        }

        /// <summary>
        /// Holds a DataRef id rather than the value. The metadata maps it to Value.
        /// </summary>
        private string _valueRef;
        /// <summary>
        /// Gets or sets the value to filter by.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("valueRef")]
        public string ValueRef
        {
            get 
            {
                return _valueRef;
            }
            set 
            {
                this._valueRef = value;
                this.MarkDirty("ValueRef");
            }
        }

        /// <summary>
        /// FilterExpressionDescription, exported under the name IFilterExpression.
        /// </summary>
        private Synetors.Controls.Description.FilterExpressionDescription _expression;
        /// <summary>
        /// Gets or sets the filter expression to perform by the grid.
        /// <p style="clear:both"></p>
		/// <p style="margin-bottom:0.5em">
		/// Synetors.Controls.Grids.Primitives.IFilterExpression
		/// </p>
		/// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("expression")]
        public Synetors.Controls.Description.FilterExpressionDescription Expression
        {
            get 
            {
                return _expression;
            }
            set 
            {
                this._expression = value;
                this.MarkDirty("Expression");
            }
        }
    }
}
