namespace Synetors.Controls.Charts
{
	// Summary:
	//     Contains a method that converts a number into a simplified string representation
	internal interface INumberAbbreviator
	{
		// Summary:
		//     Converts a number into a simplified string representation
		// Parameters: 
		//     num:
		//         The number to abbreviate
		//     getLabelForItem:
		//		   Callback to retrieve a label for any given item
		// Returns:
		//    string abbreviatoin
		string Abbreviate(double num, GetLabelForItemHandler getLabelForItem);
	}
}
