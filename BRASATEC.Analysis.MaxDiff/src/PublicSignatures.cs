using BRASATEC.Analysis;
using BRASATEC.Analysis.HB;
using System.Collections.Generic;

namespace BRASATEC.Analysis.MaxDiff
{
    /// <summary>
    /// Selects which of the best and worst answers are used in estimation.
    /// </summary>
    public enum MaxDiffIncludedResponses
    {
        Best,
        Worst,
        BestAndWorst
    }
    /// <summary>
    /// Both means both the direct binary and the dual response anchor data are present.
    /// </summary>
    public enum AnchorMethod
    {
        None,
        DirectBinary,
        DualResponse,
        Both
    }
    public enum BinaryAnchorResponse
    {
        /// <summary>
        /// A zero default means an unset value reads as Unknown.
        /// </summary>
        Unknown = 0,
        GreaterThan,
        LessThan
    }
    public enum DualAnchorResponse
    {
        /// <summary>
        /// A zero default means an unset value reads as Missing.
        /// </summary>
        Missing = 0,
        AllAreImportant,
        SomeAreImportant,
        NoneAreImportant
    }

    /// <summary>
    /// Data source for estimation; GetRespondent takes indices from 0 to RespondentCount-1.
    /// </summary>
    public interface IMaxDiffDataProvider
    {
        /// <summary>
        /// Indicates the anchor type
        /// </summary>
        AnchorMethod AnchorMethod { get; }

        /// <summary>
        /// Returns a list of the item labels, could be null
        /// </summary>
        IEnumerable<string> ItemLabels { get; }

        /// <summary>
        /// Returns the number of separate variables in the list of labels
        /// </summary>
        int VariableCount { get; }

        /// <summary>
        /// Returns the number of items per set
        /// </summary>
        int ItemsPerSet { get; }

        /// <summary>
        /// Returns the sample count
        /// </summary>
        int RespondentCount { get; }

        /// <summary>
        /// Returns the recipient at the given index
        /// </summary>
        /// <param name="idx">The recipient index, 0 based</param>
        /// <returns>The recipient instance</returns>
        BuildRespondent GetRespondent(int idx);
    }

    #region NetRun Reporting Interfaces
    /// <summary>
    /// Settings for hierarchical Bayes estimation.
    /// </summary>
    public interface IHBSettings
    {
        /// <summary>
        /// Returns the number of draws to throw away at the beginning of the MCMC chain
        /// </summary>
        int BurnInIterations { get; }

        /// <summary>
        /// Returns the number of draws to store after the burn-in period.
        /// </summary>
        int NumDrawsToSave { get; }

        /// <summary>
        /// Returns the number of draws to perform for every kept draw
        /// </summary>
        int SkipDraws { get; }

        /// <summary>
        /// Return the number of draws to skip between graphing points
        /// </summary>
        int SkipGraph { get; }

        /// <summary>
        /// Returns the prior constraints, can be empty
        /// </summary>
        int[][] Constraints { get; }

        /// <summary>
        /// Returns the number of degrees of freedom for the prior
        /// </summary>
        int PriorDegreesOfFreedom { get; }

        /// <summary>
        /// Returns the variance of the priors
        /// </summary>
        double PriorVariance { get; }

        /// <summary>
        /// Returns the target acceptance rate
        /// </summary>
        double TargetAcceptance { get; }

        /// <summary>
        /// Returns the random seed
        /// </summary>
        int RandomSeed { get; }

        /// <summary>
        /// Returns graph data
        /// </summary>
        GraphData GraphData { get; }

        /// <summary>
        /// Returns whether or not covaraiates should be used
        /// </summary>
        bool UseCovariates { get; }

        /// <summary>
        /// Returns an array of strings that represent the covariates to use in the ID descriptions table
        /// </summary>
        string[] Covariates { get; }
    }

    /// <summary>
    /// Callbacks driven during hierarchical Bayes estimation to report status, graph convergence
    /// and check for cancellation.
    /// </summary>
    public interface IHBProgress
    {
        void Start();
        void SetGraphLegendText(string strTitle, string strHorzAxis, string strVertAxis);
        /// <summary>
        /// The arguments give the x-axis range, the convergence point and the total iteration
        /// count.
        /// </summary>
        void SetGraphXScale(int iXConvergence, int iTotalIters);
        void SetGraphingSkipFactor(int iSkipFactor);
        void SetStatusMessage(string strMsg, double dProgress);
        void SetGraphStatistics(string strStats);
        void SetVariableLabels(string[] astrLabels);
        /// <summary>
        /// Takes two utility arrays per iteration, one for graphing and one for display.
        /// </summary>
        void AddGraphUtilities(int iIteration, double[] adGraphUtils, double[] adDisplayUtils);
        /// <summary>
        /// A true result is a request to stop the estimation.
        /// </summary>
        bool CheckForCancel();
        void WaitForClose();
        /// <summary>
        /// Receives the final estimation result.
        /// </summary>
        void Finished(HB.EstimationResult result);
    }

    /// <summary>
    /// Per-respondent results from the hierarchical Bayes estimation.
    /// </summary>
    public interface IHBUtilities
    {
        int RespondentCount { get; }
        /// <summary>
        /// Fills the identifier, the fit value and the utilities through out parameters for the
        /// respondent at idx.
        /// </summary>
        void GetUtilities(int idx, out string id, out double dRLH, out double[] adUtilities);
    }

    /// <summary>
    /// Interface to the logit settings object
    /// </summary>
    public interface ILogitSettings
    {
        /// <summary>Returns step the size</summary>
        double StepValue { get; }

        /// <summary>Returns the maximum iterations</summary>
        int MaxIterations { get; }

        /// <summary>Returns the convergence limit</summary>
        double ConvergenceLimit { get; }

        /// <summary>Returns the constraints array, containing zero-based indices</summary>
        int[][] Constraints { get; }

        /// <summary>Returns whether to display the covariance matrix when finished</summary>
        bool DisplayCovarianceMatrix { get; }
    }

    /// <summary>
    /// Interface to the logit progress object
    /// </summary>
    public interface ILogitProgress
    {
        /// <summary>Tells the object to show a progress control</summary>
        void ShowProgress();

        /// <summary>Adds a progress message to the progress control</summary>
        /// <param name="strText">The text to add to the progress control</param>
        /// <param name="dProgress">A value between [0,1] showing the overall progress of the model calculation.  This value does not necessarily have a linear relationship with the time taken do to the Newton Raphson convergence.</param>
        void AddMessage(string strText, double dProgress);

        /// <summary>Asks the progress object if the user has requested to cancel</summary>
        /// <returns>True, if the user has requested a cancellation, otherwise false</returns>
        /// <remarks>This method is called after each iteration of the MNL calculation</remarks>
        bool CheckForCancel();

        /// <summary>Tells the progress object to close itself</summary>
        void HideProgress();
    }

    /// <summary>
    /// Interface to the latent class results object
    /// </summary>
    public interface ILClassResults
    {
        /// <summary>Returns the number of variables in the model</summary>
        int VariableCount { get; }

        /// <summary>Returns the minimum number of groups checked by the user</summary>
        int MinGroups { get; }

        /// <summary>Returns the maximum number of groups checked by the user</summary>
        int MaxGroups { get; }

        /// <summary>Gets the utility and standard errors for the given number of groups</summary>
        /// <param name="numgroups">The number of groups, this could be copared to <see cref="MinGroups"/> and <see cref="MaxGroups"/></param>
        /// <param name="aadUtilities">The utility scores for each class for <paramref name="numgroups"/> lcasses.</param>
        /// <param name="aadStdErrors">The standard error scores of each class for <paramref name="numgroups"/> classes.  This value is null if the <see cref="ILClassSettings.ReportStandardErrors"/> setting is false.</param>
        /// <param name="adMembership">The class membership distribution.</param>
        void GetSolution(int numgroups, out double[][] aadUtilities, out double[][] aadStdErrors, out double[] adMembership);

        /// <summary>Returns the number of respondents in the data</summary>
        int RespondentCount { get; }

        /// <summary>Returns information about a respondent in the data</summary>
        /// <param name="idx">The zero-based index, must be between zero and <see cref="RespondentCount"/>-1</param>
        void GetRespondent(int idx, int numgroups, out string strID, out double dWeight, out double[] adProbabilities, out double[] adUtilities);
    }

    /// <summary>
    /// Interface to the latent class settings object
    /// </summary>
    public interface ILClassSettings
    {
        /// <summary>Returns the minimum number of classes checked by the user</summary>
        int MinGroups { get; }

        /// <summary>Returns the maximum number of classes checked by the user</summary>
        int MaxGroups { get; }

        /// <summary>Returns the number of replications to perform at each number of group level</summary>
        int NumReplications { get; }

        /// <summary>Returns the maximum iterations that the EM algorithm can perform</summary>
        int MaxIterations { get; }

        /// <summary>Returns the convergence limit to be used with the EM algorithm</summary>
        double ConvergenceLimit { get; }

        /// <summary>Returns the constraints, which are null if no constraints are used.</summary>
        int[][] Constraints { get; }

        /// <summary>Returns whether to use scale constraints</summary>
        bool UseScaleConstraints { get; }

        /// <summary>Returns whether to report standard error of the utilities</summary>
        bool ReportStandardErrors { get; }

        /// <summary>Returns whether the solution tables should be rendered</summary>
        bool TabulateSolutions { get; }

        /// <summary>Returns the random seed</summary>
        int RandomSeed { get; }
    }

    /// <summary>
    /// Interface to the latent class progress
    /// </summary>
    public interface ILClassProgress
    {
        /// <summary>Shows the progress</summary>
        void ShowProgress();

        /// <summary>Adds a message to the progress</summary>
        /// <param name="strText">The text to add</param>
        /// <param name="dProgress">The progress between [0,1]</param>
        void AddMessage(string strText, double dProgress);

        /// <summary>Returns whether the user has chosen to cancel</summary>
        bool CheckForCancel();

        /// <summary>Hides the progress</summary>
        void HideProgress();
    }
    #endregion
}
