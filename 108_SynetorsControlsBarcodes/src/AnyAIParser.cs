namespace Synetors.Controls.Barcodes
{
	/// <summary>
	/// Parser with no fixed fields after the header.
	/// </summary>
	internal class AnyAIParser : AbstractExpandedParser
	{
		#region Constants

		private const int							HeaderSize = 5;

		#endregion Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AnyAIParser"/> class.
		/// </summary>
		/// <param name="bits">The bits.</param>
		public AnyAIParser(byte[] bits)
			: base(bits)
		{
		}

		#endregion Constructor

		#region Methods

		#region Public Methods

		internal override string ParseData()
		{
			System.Text.StringBuilder buff = new System.Text.StringBuilder();

			// Decoding starts directly after the 5-bit header, so all output comes from the
			// general-purpose fields.
			return GeneralDecoder.DecodeAllCodes(buff, HeaderSize);
		}

		#endregion Public Methods

		#endregion Methods
	}
}
