/*
 * Contract for a CBC data source whose file type, data and respondent files, response type and
 * none option are set through Set methods returning bool, and whose respondents are read one at a
 * time through ReadNextRespondent.
 */
using System;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	public interface ICBCData
	{
		event System.EventHandler DataFileChanged;
		string GetFileFilter( DataFileTypes enumType );
		DataFileTypes GetFileType();
		bool SetFileType(DataFileTypes enumType);
		string GetDataFile();
		bool SetDataFile( string strDataFile );
		string GetRespondentFile();
		bool SetRespondentFile( string strRespFile );
		ChoiceTaskResponseType GetResponseType();
		bool SetResponseType( ChoiceTaskResponseType enumType );
		ChoiceTaskNoneOption GetNoneOption();
		bool SetNoneOption( ChoiceTaskNoneOption enumNone );
		string GetSummary( IProgressMeter progress );
		string GetDataFileString();
		void OpenDataFile();
		void CloseDataFile();
		bool ReadNextRespondent( out CBCRespondent resp );
	}
}
