using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Records one respondent's task data.
    /// </summary>
    public class ChoiceTask
    {
        /// <summary>
        /// Gets or sets the task label.
        /// </summary>
        public string TaskLabel { get; set; }

        /// <summary>
        /// Gets or sets whether or not this task is always used or randomized.
        /// </summary>
        public ChoiceTaskType TaskType { get; set; }

        /// <summary>
        /// Gets or sets the concept values, for example the value (0,1) is the value of attribute 1 in concept 0.
        /// This field contains the actual attribute values used, not level indices.
        /// </summary>
        public double[,] Concepts { get; set; }

        /// <summary>
        /// Gets or sets the response for each concept, for example Responses[1] is the response to the 2nd concept.
        /// If the response is an integer value it is a choice, otherwise it is a constant sum response.
        /// </summary>
        public double[] Responses { get; set; }

        /// <summary>
        /// Gets or sets the weight for this task for analysis purposes.
        /// Applications are free to deviate from this when loading tasks.
        /// The default is 1.
        /// </summary>
        public double TaskWeight { get; set; }

        /// <summary>
        /// Gets or sets the time it took to answer this task for a whole task question, or 0 if not known.
        /// </summary>
        public int ResponseTime { get; set; }

        /// <summary>
        /// Gets or sets how the dual none concept was voted.
        /// </summary>
        public DualNoneResponse DualResponseChoice { get; set; }

        /// <summary>
        /// Gets or sets the time it took to answer the dual none task, or 0 if not known.
        /// </summary>
        public int DualResponseTime { get; set; }

        /// <summary>
        /// Gets the number of concepts for this task, or 0 if there are no concepts.
        /// </summary>
        public int NumConcepts
        {
            get
            {
                if (Concepts == null)
                    return 0;
                // Rows are concepts and columns are attributes, so both counts come from the
                // Concepts array shape.
                return Concepts.RowCount();
            }
        }

        /// <summary>
        /// Gets the number of attributes for this task, or 0 if there are no concepts.
        /// </summary>
        public int NumAttributes
        {
            get
            {
                if (Concepts == null)
                    return 0;
                return Concepts.ColumnCount();
            }
        }

        /// <summary>
        /// Gets the number of responses for this task, or 0 if there are no responses.
        /// </summary>
        public int NumResponses
        {
            get
            {
                if (Responses == null)
                    return 0;
                return Responses.Length;
            }
        }

        /// <summary>
        /// Gets or sets the response to a given attribute within a given concept.
        /// </summary>
        /// <param name="concept">The zero based index of the concept to get or set.</param>
        /// <param name="att">The zero based index of the attribute within the concept to get or set.</param>
        /// <returns>The value of the concept with index concept and attribute att.</returns>
        public double this[int concept, int att]
        {
            // Gives the raw stored value, not a level index.
            get { return Concepts[concept, att]; }
            set { Concepts[concept, att] = value; }
        }

        /// <summary>
        /// Gets the response to a given concept.
        /// </summary>
        /// <param name="concept">The zero based index of the concept to get.</param>
        /// <returns>A collection of attribute values for the given concept.</returns>
        public IEnumerable<double> this[int concept]
        {
            get
            {
                // Builds a new list each call, so changing it leaves the task as it was.
                List<double> values = new List<double>();
                for (int a = 0; a < NumAttributes; a++)
                    values.Add(Concepts[concept, a]);
                return values;
            }
        }

        /// <summary>
        /// Gets if this task contains a none of the above concept.
        /// </summary>
        public bool HasNoneConcept
        {
            get
            {
                // A concept whose attribute values are all zero counts as the none concept; with
                // no attributes every concept counts.
                for (int i = 0; i < NumConcepts; i++)
                    if (this[i].All(x => x == 0))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Gets the zero based index of a none of the above concept, or -1 if not present.
        /// </summary>
        public int NoneConceptIndex
        {
            get
            {
                for (int i = 0; i < NumConcepts; i++)
                    if (this[i].All(x => x == 0))
                        return i;
                return -1;
            }
        }

        /// <summary>
        /// Gets if the task has a response to at least one concept.
        /// </summary>
        public bool HasResponse
        {
            get
            {
                // Any nonzero response counts, including -1 worst marks and constant sum shares;
                // Responses must be set.
                return Responses.Where(y => y != 0).Count() > 0;
            }
        }

        /// <summary>
        /// Gets if the task has a response to at least one concept not a none of the above concept.
        /// </summary>
        public bool HasResponseExcludingNone
        {
            get
            {
                if (!HasNoneConcept)
                    return HasResponse;
                else
                    return Responses.Where((y, i) => i != NoneConceptIndex && y != 0).Count() > 0;
            }
        }

        /// <summary>
        /// Gets if the task is a best-worst question where there is one best, one worst, and everything else is grey.
        /// </summary>
        public bool HasBestWorstResponse
        {
            get
            {
                // Only the counts of 1 and -1 are checked; the other values can be anything.
                return Responses.Where(y => y == 1).Count() == 1 &&
                       Responses.Where(y => y == -1).Count() == 1;
            }
        }

        /// <summary>
        /// Constructs an invalid ChoiceTask.
        /// </summary>
        public ChoiceTask()
        {
            TaskLabel = string.Empty;
            TaskType = ChoiceTaskType.Random;
            Concepts = null;
            Responses = null;
            TaskWeight = 1;
            ResponseTime = 0;
            DualResponseChoice = DualNoneResponse.Missing;
            DualResponseTime = 0;
        }

        /// <summary>
        /// Constructs a ChoiceTask given a task design and response data.
        /// </summary>
        /// <param name="design">The task containing the concept design.</param>
        /// <param name="responses">A collection containing the response for each concept in the design.</param>
        /// <returns>A ChoiceTask with the given response data.</returns>
        public static ChoiceTask Create(ConjointTask design, IEnumerable<double> responses)
        {
            // Calls Count once on the responses and later enumerates them again; they should give
            // the same sequence each time.
            if (design.NumConcepts != responses.Count())
                throw new Exception("The number of responses does not equal the number of concepts.");

            ChoiceTask task = new ChoiceTask();
            task.Concepts = new double[design.NumConcepts, design.NumAttributes];
            for (int c = 0; c < design.NumConcepts; c++)
                for (int a = 0; a < design.NumAttributes; a++)
                    task[c, a] = design[c, a];
            task.Responses = responses.ToArray();
            return task;
        }

        /// <summary>
        /// Gets a list item for this choice task.
        /// </summary>
        /// <returns>A ChoiceTaskListItem.</returns>
        public CBCData.ChoiceTaskListItem ToListItem()
        {
            return new CBCData.ChoiceTaskListItem(TaskLabel, TaskType, TaskType == ChoiceTaskType.Random);
        }

        /// <summary>
        /// Copies this task but rescales and relabels the concepts and responses to exclude or remove the none concept.
        /// </summary>
        /// <returns>A new ChoiceTask with the none concept removed.</returns>
        public ChoiceTask CopyWithoutNone()
        {
            ChoiceTask copy = new ChoiceTask();
            copy.TaskLabel = string.Copy(this.TaskLabel);
            copy.TaskType = this.TaskType;
            copy.TaskWeight = this.TaskWeight;
            copy.ResponseTime = this.ResponseTime;

            // For example 4 concepts, the last all zero, gives a copy of 3 concepts and their
            // responses.
            int iNumRealConcepts = this.NumConcepts - (HasNoneConcept ? 1 : 0);
            copy.Concepts = new double[iNumRealConcepts, this.NumAttributes];
            copy.Responses = new double[iNumRealConcepts];
            int iNone = NoneConceptIndex;
            for (int iReal = 0; iReal < iNumRealConcepts; iReal++)
            {
                int iSrc = (iNone >= 0 && iReal >= iNone) ? iReal + 1 : iReal;
                for (int a = 0; a < copy.NumAttributes; a++)
                    copy[iReal, a] = this[iSrc, a];
                copy.Responses[iReal] = this.Responses[iSrc];
            }

            return copy;
        }

        /// <summary>
        /// Copies this task but rescales and relablels this task to exclude the worst of a best-worst question.
        /// </summary>
        /// <returns>A new ChoiceTask with the worst options removed or zeroed.</returns>
        public ChoiceTask CopyWithoutWorst()
        {
            ChoiceTask copy = new ChoiceTask();
            copy.TaskLabel = string.Copy(this.TaskLabel);
            copy.TaskType = this.TaskType;
            copy.TaskWeight = this.TaskWeight;
            copy.ResponseTime = this.ResponseTime;
            copy.DualResponseChoice = this.DualResponseChoice;
            copy.DualResponseTime = this.DualResponseTime;

            copy.Concepts = new double[this.NumConcepts, this.NumAttributes];
            copy.Responses = new double[this.NumConcepts];
            for (int iCon=0;iCon<NumConcepts;iCon++)
            {
                for (int a = 0; a < copy.NumAttributes; a++)
                    copy[iCon, a] = this[iCon, a];
                if (Responses[iCon] != -1)
                    copy.Responses[iCon] = this.Responses[iCon];
            }

            return copy;
        }

        /// <summary>
        /// Copies this task but rescales and relablels this task to exclude the best of a best-worst question.
        /// </summary>
        /// <returns>A new ChoiceTask with the best options removed or zeroed.</returns>
        public ChoiceTask CopyWithoutBest()
        {
            ChoiceTask copy = new ChoiceTask();
            copy.TaskLabel = string.Copy(this.TaskLabel);
            copy.TaskType = this.TaskType;
            copy.TaskWeight = this.TaskWeight;
            copy.ResponseTime = this.ResponseTime;
            copy.DualResponseChoice = this.DualResponseChoice;
            copy.DualResponseTime = this.DualResponseTime;

            copy.Concepts = new double[this.NumConcepts, this.NumAttributes];
            copy.Responses = new double[this.NumConcepts];
            for (int iCon = 0; iCon < NumConcepts; iCon++)
            {
                for (int a = 0; a < copy.NumAttributes; a++)
                    copy[iCon, a] = this[iCon, a];
                if (Responses[iCon] == -1)
                    copy.Responses[iCon] = 1;
            }

            return copy;
        }
    }


}
