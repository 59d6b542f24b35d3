namespace Synetors.Controls.Charts.CalculationStrategies;
 
 /// <summary>
 /// A calculation strategy for a absolute volume oscillator.
 /// </summary>
 public class AbsoluteVolumeOscillatorIndicatorStrategy : IndicatorCalculationStrategy
 {
     /// <summary>
     /// Returns a list of the calculations this indicator is based on, in this case, 
     /// usually the volume columns.
     /// </summary>
     /// <param name="dataSource">The data source with values to be indicated.</param>
     /// <param name="supportingCalculations">Related calculations.</param>
     /// <returns>A list of volume column names this indicator is based on.</returns>
     public override System.Collections.Generic.IList<string> BasedOn(FinancialCalculationDataSource dataSource, FinancialCalculationSupportingCalculations supportingCalculations)
     {
         var basedOn = new System.Collections.Generic.List<string>();
         // Short sources come first, then long ones; duplicates shared by both averages are kept.
         basedOn.AddRange(supportingCalculations.ShortVolumeOscillatorAverage.BasedOn);
         basedOn.AddRange(supportingCalculations.LongVolumeOscillatorAverage.BasedOn);

         return basedOn;
     }

     /// <summary>
     /// Calculates the value of this indicator based on a list of values.
     /// </summary>
     /// <param name="dataSource">The data source with values to be indicated.</param>
     /// <param name="supportingCalculations">Related calculations.</param>
     /// <returns>Returns true if the calculation supports calculating multiple periods, or false otherwise.</returns>
     public override bool CalculateIndicator(FinancialCalculationDataSource dataSource, FinancialCalculationSupportingCalculations supportingCalculations)
     {
         // Get the calculations on which the current indicator relies.  In this case, there are two
         // implicit volume calculations; the calculation is usually based on volume.

         // Get the calculation of the short volume oscillator average.
         var shortVolumeOscillatorAverage = supportingCalculations.ShortVolumeOscillatorAverage.Strategy(dataSource).GetEnumerator();


         // Get the calculation of the long volume oscillator average.
         var longVolumeOscillatorAverage = supportingCalculations.LongVolumeOscillatorAverage.Strategy(dataSource).GetEnumerator();

         var targetIndicatorColumn = dataSource.IndicatorColumn;

         // Row written next; it matches the position reached in both average sequences.
         int index = 0;

         // Run the calculation.  In this case, subtract the long volume oscillator average from
         // the short volume oscillator average.
         while (shortVolumeOscillatorAverage.MoveNext() && longVolumeOscillatorAverage.MoveNext())
         {
             // Stops at whichever average runs out first; rows after that are not written. For
             // example, a short average of 1500 and a long average of 1200 give 300. The result is
             // negative whenever the long average is larger.
             double result = shortVolumeOscillatorAverage.Current - longVolumeOscillatorAverage.Current;

             // Populate the indicator column with the newly calculated value.
             targetIndicatorColumn[index] = supportingCalculations.MakeSafe(result);

             index++;
         }

         // Always true, even when neither sequence yields a value and nothing is written.
         return true;
     }
 }
