namespace Synetors.Controls.Description
{
	/// <summary>
	/// json array of items
	/// </summary>
	[System.ComponentModel.DesignTimeVisible( false )]
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class JsonDictionaryArray : JsonDictionaryItem
	{
		/// <summary>
		/// Gets or sets the Items property.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscate]
		public JsonDictionaryItem[ ] Items { get; set; }

		/// <summary>
		/// Converts this json object to string and stores to writer
		/// </summary>
		/// <param name="writer">JsonWriter to write data</param>
		protected internal override void ToJsonHelper( JsonWriter writer )
		{
			writer.Write( "[" );
			writer.NewLine( );
			writer.IncreaseIndent( );

			if ( this.Items != null )
			{
				for ( int i = 0; i < this.Items.Length; i++ )
				{
					// The separator is written before every item but the first, so no trailing
					// comma is produced.
					if ( i > 0 )
					{
						writer.WriteLine( "," );
					}

					JsonDictionaryItem item = this.Items[ i ];

					if ( item == null )
					{
						// A null slot is written as the literal null, so it parses back as a
						// NullValue item rather than a C# null.
						writer.Write( "null" );
					}
					else
					{
						item.ToJsonHelper( writer );
					}
				}
			}

			// An empty or null Items still writes a blank line, giving "[", an empty indented line
			// and "]".
			writer.NewLine( );
			writer.DecreaseIndent( );
			writer.Write( "]" );
		}
	}
}
