/*
 * Computes the next center frequency for step keys by moving along the three-per-decade sequence
 * at resolution 1. Magnitudes are kept at 10 or more, except that a step may land exactly on zero.
 * A negative value is stepped by its magnitude in the opposite direction, so Up moves toward zero.
 * From zero, one step goes to 10 or -10.
 */
using System;

using Keysight.Ccl.Api.UI;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurement.Waveform.Framework;

namespace Agilent.SA.EtcApplication
{
	/// <summary>
	/// Custom event handler for the encoder for the Stepkeys
	/// </summary>
    public class EtcFrequencyStepProvider : INumericStepProvider, INumericStepProvider<double>
	{
        /// <summary>
        /// Fixed at 1 by the constructor and passed to every sequence lookup.
        /// </summary>
        double resolution;

        public EtcFrequencyStepProvider()
		{
			this.resolution = 1;
        }
        
        public double GetNextValue(double curVal, int stepCount)
		{
            double nextVal;
            StepDirection direction;

            double retVal;

            // Negative center frequency
            if (curVal < 0)
            {
                // A zero step count counts as Up here and in the positive branch.
                if (stepCount < 0)
                {
                    direction = StepDirection.DOWN;
                }
                else
                {
                    direction = StepDirection.UP;
                }

                // For example, -10 or -5 stepped up returns exactly 0.
                if ((curVal >= -10) && (direction == StepDirection.UP))
                    return 0;

                // The direction is inverted because stepping Up from a negative value must shrink
                // its magnitude. For example, -1000 stepped up looks up the next value down from
                // 1000, then the result is negated.
                nextVal = CommonPPDSequence.NextVal(Math.Abs(curVal),
                    this.resolution,
                    CommonPPDSequence.threePPD,
                    (direction == StepDirection.UP) ? StepDirection.DOWN : StepDirection.UP);
		 
                if (nextVal < 10) // Set 10 Hz as the minimum frequency
                {
                    nextVal = 10;
                }

                retVal = -nextVal;
            }
            else
            {
                if (curVal == 0)
                    return (stepCount < 0) ? -10 : 10;

                if (stepCount < 0)
                {
                    direction = StepDirection.DOWN;
                }
                else
                {
                    direction = StepDirection.UP;
                }

                // For example, 10 or 5 stepped down returns exactly 0.
                if ((curVal <= 10) && (direction == StepDirection.DOWN))
                    return 0;

                nextVal = CommonPPDSequence.NextVal(curVal,
                    this.resolution,
                    CommonPPDSequence.threePPD,
                    direction);

                // Raises any result below 10 to 10, so positive results never fall under 10.
                retVal = (nextVal > 10) ? nextVal : 10; // Set 10 Hz as the minimum frequency
            }

            return retVal;
        }

	}
}
