/*
 * Holds the working facts a scatter rule gathers about the current data source: item count, the
 * guessed scatter type, a fitness score and one member-path hint for each series role. String
 * names can bind group and label, and object names can bind shapes, but only where those roles are
 * still unbound. Numeric names are handed to X, Y, fill, radius and value. Any role still empty
 * after that takes leftover names. UpdateNumericProps removes the leftover names it binds from the
 * list it is given. It also scales Fitness by how well X and Y were matched, which can later scale
 * the series priority.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    internal class ScatterDataInfo
    {
        /// <summary>
        /// ItemsTotal stays 0 when the context has no current data source, and GetDataInfo then
        /// returns null.
        /// </summary>
        public ScatterDataInfo(DataSeriesAdapterRunContext context)
        {
            this.Context = context;
            this.Provider = context.GetCurrentDataSource();
            if (this.Provider != null) {
                this.ItemsTotal = this.Provider.ActualCount;
            }

            // Starts Unknown; Evaluate adds a series only once a rule has changed it.
            this.ScatterType = ScatterType.Unknown;

            // Each role gets its own hint tagged with its intent, so a series can take the hints
            // directly as member-path hints.
            this.BindingX = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesX };
            this.BindingY = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesY };
            this.BindingRadius = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesRadius };
            this.BindingFill = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesFill };
            this.BindingLabel = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesLabel };
            this.BindingValue = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesValue };
            this.BindingGroup = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesGroup };
            this.BindingShapes = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesShape };
            this.GoodFillCandidates = new List<string>();
        }

        public int ItemsTotal { get; set; }


        public DataSeriesAdapterRunContext Context { get; set; }
        /// <summary>
        /// Read through Context on every access, so Context must be set before the analyzer is
        /// used.
        /// </summary>
        public DataSeriesDataProviderAnalyzer Analyzer { get { return this.Context.Analyzer; } }
        public Synetors.Controls.DataSource.IDataSourceLocalDataProvider Provider { get; set; }
        public ScatterType ScatterType { get; set; }


        public DataSeriesMemberPathHint BindingX { get; set; }
        public DataSeriesMemberPathHint BindingY { get; set; }
        public DataSeriesMemberPathHint BindingRadius { get; set; }
        public DataSeriesMemberPathHint BindingFill { get; set; }
        public DataSeriesMemberPathHint BindingLabel { get; set; }
        public DataSeriesMemberPathHint BindingValue { get; set; }
        public DataSeriesMemberPathHint BindingGroup { get; set; }
        public DataSeriesMemberPathHint BindingShapes { get; set; }

        public int Priority { get; internal set; }
        /// <summary>
        /// A multiplicative score starting from whatever the caller sets (ScatterDataRule sets
        /// 1.0). UpdateNumericProps multiplies it by 1.2 for a clean X and Y match and by 0.8 or
        /// 0.5 for each fallback.
        /// </summary>
        public double Fitness { get; internal set; }
        /// <summary>
        /// Filled by ScatterDataRule.UpdateFillCandidates with paths that passed its bad-fill
        /// checks, in the order they were tested. The first entry is the one used when a polygon
        /// needs a fill.
        /// </summary>
        public List<string> GoodFillCandidates { get; internal set; }

        #region /Update 

        /// <summary>
        /// Binds group and label only when they have no path yet, taking the first name
        /// ShapeChartUtils returns for each; propFormat is passed on to the hint's Update.
        /// </summary>
        internal virtual void UpdateStringProps(List<string> propNames, string propFormat = null)
        {
            if (propNames == null || propNames.Count == 0)
            {
                return;
            }

            if (String.IsNullOrEmpty(this.BindingGroup.Path))
            {
                List<string> group = ShapeChartUtils.GetGroup(propNames);
                if (group.Count > 0)
                {
                    this.BindingGroup.Update(group[0], propFormat);
                }
            }
            if (String.IsNullOrEmpty(this.BindingLabel.Path))
            {
                List<string> label = ShapeChartUtils.GetLabel(propNames);
                if (label.Count > 0)
                {
                    this.BindingLabel.Update(label[0], propFormat);
                }
            }
        }

        /// <summary>
        /// Binds the shapes role to the first matching object property, only if none is bound yet.
        /// GetDataInfo uses this path to decide whether each item holds nested shapes.
        /// </summary>
        internal virtual void UpdateCollectionProps(List<string> propNames, string propFormat = null) {
            if (propNames == null || propNames.Count == 0) {
                return;
            }

            if (String.IsNullOrEmpty(this.BindingShapes.Path)) {
                List<string> shapes = ShapeChartUtils.GetShapes(propNames);
                if (shapes.Count > 0) {
                    this.BindingShapes.Update(shapes[0], propFormat);
                }
            }
        }

        /// <summary>
        /// Consumes propNames. Leftover names bound by the fallbacks are removed from the end of
        /// the list, so the caller's list is shorter afterwards.
        /// </summary>
        internal virtual void UpdateNumericProps(List<string> propNames, string propFormat = null)
        {

            if (propNames == null || propNames.Count == 0) {
                return;
            }

            // Each role is handed the array of every name ShapeChartUtils matches for it; nothing
            // is removed from propNames at this stage.
            this.BindingX.Update(ShapeChartUtils.GetX(propNames).ToArray(), propFormat);
            this.BindingY.Update(ShapeChartUtils.GetY(propNames).ToArray(), propFormat);
            this.BindingFill.Update(ShapeChartUtils.GetFill(propNames).ToArray(), propFormat);
            this.BindingRadius.Update(ShapeChartUtils.GetRadius(propNames).ToArray(), propFormat);
            this.BindingValue.Update(ShapeChartUtils.GetValue(propNames).ToArray(), propFormat);



            // Worked example, starting at 1.0: a clean X and Y match gives 1.2. If neither matched
            // and propNames was ["A","B"], X takes "B" and Y takes "A", giving 1.0 × 0.8 × 0.8 =
            // 0.64.
            if (this.BindingX.HasPath() && this.BindingY.HasPath()) {
                this.Fitness = this.Fitness * 1.2;
            }
            // Fallbacks take names from the end of the list and remove them, so each leftover name
            // goes to at most one role, in the order X, Y, radius, value, fill.
            if (!this.BindingX.HasPath() && propNames.Count > 0) {
                this.Fitness *= .8;
                int index = propNames.Count - 1;
                this.BindingX.Update(propNames[index], propFormat);
                propNames.RemoveAt(index);
            }

            if (!this.BindingY.HasPath() && propNames.Count > 0) {
                this.Fitness *= .8;
                int index = propNames.Count - 1;
                this.BindingY.Update(propNames[index], propFormat);
                propNames.RemoveAt(index);
            }
            if (!this.BindingRadius.HasPath() && propNames.Count > 0) {
                int index = propNames.Count - 1;
                this.BindingRadius.Update(propNames[index], propFormat);
                propNames.RemoveAt(index);
            }

            if (!this.BindingValue.HasPath() && propNames.Count > 0) {
                int index = propNames.Count - 1;
                this.BindingValue.Update(propNames[index], propFormat);
                propNames.RemoveAt(index);
            }

            if (!this.BindingFill.HasPath() && propNames.Count > 0) {
                int index = propNames.Count - 1;
                this.BindingFill.Update(propNames[index], propFormat);
                propNames.RemoveAt(index);
            }

            // Reached only when the list ran out before X was bound. X then copies the radius,
            // fill or value path in that order, and fitness is halved even when none of them has a
            // path.
            if (!this.BindingX.HasPath()) {
                this.Fitness *= .5;
                if (this.BindingRadius.HasPath()) {
                    this.BindingX.Path = this.BindingRadius.Path;
                } else if (this.BindingFill.HasPath()) {
                    this.BindingX.Path = this.BindingFill.Path;
                } else if (this.BindingValue.HasPath()) {
                    this.BindingX.Path = this.BindingValue.Path;
                }
            }

            // Same as for X, but Y prefers value, then fill, then radius, so X and Y tend to
            // borrow different roles when several are bound.
            if (!this.BindingY.HasPath()) {
                this.Fitness *= .5;
                if (this.BindingValue.HasPath()) {
                    this.BindingY.Path = this.BindingValue.Path;
                } else if (this.BindingFill.HasPath()) {
                    this.BindingY.Path = this.BindingFill.Path;
                } else if (this.BindingRadius.HasPath()) {
                    this.BindingY.Path = this.BindingRadius.Path;
                }
            }
        }
        #endregion


        #region /GetAllProperties

        /// <summary>
        /// Returns a fresh copy of the analyzer's string property names that the caller may change.
        /// </summary>
        public List<string> GetStringProperties()
        {
            List<string> list = new List<string>();
            foreach (var item in this.Analyzer.GetAllStringProperties()) {
                list.Add(item);
            }
            return list;
        }

        #endregion
    }
}
