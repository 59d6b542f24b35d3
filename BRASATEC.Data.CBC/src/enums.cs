using System;


namespace BRASATEC.Data.CBC
{
	public enum ChoiceTaskType
	{
		Random,
		Fixed
	}

	/// <summary>
	/// The response type sets how many columns each respondent row must have and how they are read
	/// into per-option responses.
	/// </summary>
	public enum ChoiceTaskResponseType
	{
		PerTask,		// Each task response should be a single number stating which option was chosen.  Those options include all of the concepts in the task plus the none option if that option is "present" (see below).
		PerConcept,		// Each task reponse is broken down into a resposne per option (concepts and none if present).  Forced choice respondents will divide 1 point among concepts.  Constant sum respondents will divide N points among concepts and none.
		PerContext,
		BestWorst,		// Each task response is broken down into a response for best option, and then a response for worst option, then (optionally) the dual none response.
	}

	public enum ChoiceTaskNoneOption
	{
		NotPresent,
		Present,
		DualResponse
	}

	public enum DataFileTypes
	{
		LegacyChoice,
		SingleCSV,
		DualCSV,
	}

	/// <summary>
	/// These numeric values are not the codes read from the file. In the file, 1 maps to
	/// WouldChoose and 2 to WouldNotChoose.
	/// </summary>
	public enum DualNoneResponse
	{
		Missing = 0,
		WouldNotChoose = 1,
		WouldChoose = 2,
	}

	/// <summary>
	/// These values are the codes returned by ConstraintExtensions.ToInt16.
	/// </summary>
	public enum ConstraintType
	{
		Level = 0,
		LinearZero = 1,
		TwoLinears = 2
	}

	public enum ConstraintComparator
	{
		LessThan,
		GreaterThan,
	}
}
