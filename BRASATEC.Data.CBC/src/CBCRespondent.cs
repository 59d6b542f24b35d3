/*
 * Holds one respondent's ID, demographic values and choice tasks as read from a data file. The
 * array properties return copies, and setting Demographics replaces the stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.CBC
{
public class CBCRespondent
{
	public string ID { get; set; }

	public int DemographicCount { get { return lstDemographics.Count; } }

	public double[] Demographics { get { return lstDemographics.ToArray(); } set { lstDemographics = new List<double>(value); } }

	public int TaskCount { get { return lstTasks.Count; } }

	public bool TasksHaveNoneOption
	{
		get
		{
			// Throws when there are no tasks; otherwise true only if every task has a none
			// concept.
			if(lstTasks.Count == 0)
				throw new Exception("The respondent has no tasks.");
			return lstTasks.All(t => t.HasNoneConcept);
		}
	}

	public ChoiceTask[] Tasks { get { return lstTasks.ToArray(); } }

	private List<double> lstDemographics = new List<double>();
	private List<ChoiceTask> lstTasks = new List<ChoiceTask>();

	public CBCRespondent()
	{
	}

	public static CBCRespondent Create(string id, IEnumerable<ChoiceTask> tasks)
	{
		CBCRespondent resp = new CBCRespondent{ ID = id.Copy() };
		resp.lstTasks.AddRange(tasks);
		return resp;
	}

	public void AddTask(ChoiceTask task)
	{
		lstTasks.Add(task);
	}
}

}
