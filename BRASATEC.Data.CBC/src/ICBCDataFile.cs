/*
 * Internal interface for reading respondents one at a time; DualCSVChoiceFile implements it.
 */
namespace BRASATEC.Data.CBC
{
	interface ICBCDataFile
	{
		void Close();
		void SeekToBegin();
		bool ReadNextRespondent( out CBCRespondent resp );
	}
}
