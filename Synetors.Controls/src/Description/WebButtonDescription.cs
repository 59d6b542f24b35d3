/*
 * Describes a button as a button base description with one added string Variant; setting it stores
 * the text and reports the change under Variant.
 */
namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebButtonDescription : WebButtonBaseDescription
	{
        string _variant;
        public override string Type
		{
			get
			{
				return @"WebButton";
			}
		}


		public WebButtonDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("variant")]
        public string Variant
        {
            get
            {
                return this._variant;
            }
			// No check is made on the value: any string, including null, is stored.
			set
            {
                this._variant = value;
                this.MarkDirty("Variant");
            }
        }

	}
}
