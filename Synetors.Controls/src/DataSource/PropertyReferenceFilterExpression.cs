/*
 * Reads one named value from a data item: EvaluateWithEnvironment passes the item and
 * PropertyReference to the data provider's GetItemValue and ignores schema and environment.
 */
namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class PropertyReferenceFilterExpression : FilterExpression, IPropertyReferenceFilterExpression, IFilterExpression
	{
		private string _propertyReference;

		public PropertyReferenceFilterExpression()
		{
		}

		public PropertyReferenceFilterExpression(string propertyReference)
		{
			this._propertyReference = propertyReference;
		}

		public override bool IsPropertyReference
		{
			get
			{
				return true;
			}
		}

		public override int Precedence
		{
			get
			{
				return 99;
			}
		}

	    protected override bool ResolveHasBooleanReturn()
	    {
	        // Reports no boolean return, whatever type the referenced value has.
	        return false;
	    }

		public string PropertyReference
		{
			get
			{
				return this._propertyReference;
			}
			set
			{
				this._propertyReference = value;
			}
		}

		public override object EvaluateWithEnvironment(object item, IDataSourceDataProvider dataProvider, IDataSourceSchema schema, IFilterExpressionEnvironment environment)
		{
			// dataProvider must not be null, and how the name is resolved is left entirely to
			// GetItemValue.
			return dataProvider.GetItemValue(item, this.PropertyReference);
		}
	}
}
