using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Application;

namespace Agilent.SA.EtcApplication
{
	/// <summary>
	/// Custom event handler for the encoder for the RPG
	/// </summary>
	public class EtcFrequencyRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
		private ApplicationBase m_App;
		private IDataDictionary m_data;
		private IFrequencyParameter m_CenterFreq;

        // H/W RPG steps 200 ticks per full turn
        const int TICKS = 200;

		public EtcFrequencyRpgProvider(IDataDictionary state, ApplicationBase app, IFrequencyParameter centerFreq)
		{
			m_data = state;
			m_App = app;
			m_CenterFreq = centerFreq;
		}

		public double GetNextValue(double curVal, int rawTicks)
		{
            // Step size follows the center frequency parameter, not curVal. At 1 GHz one tick is 5
            // MHz, so a full 200-tick turn moves 1 GHz.
            double step = m_CenterFreq.Value / TICKS;
            return curVal + (rawTicks * step);
        }
	}
}
