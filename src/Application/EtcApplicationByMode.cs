/*
 * Sets up mode-specific state: a common preselector center over the data dictionary and
 * m_preselectorCenter, then custom knob and step-key providers on the Center Frequency parameter.
 */
using Keysight.SA.Data;
using Measurements = Agilent.SA.Measurements;

namespace Agilent.SA.EtcApplication
{
	public partial class EtcApplication
	{
		//This method joins the mode's own actions and front panel providers to the state.
		private void InitializeDataObjectByMode()
		{
			m_commonPreselCenter = new Measurements.CommonPreselectorCenter(this.DataDictionary, m_preselectorCenter);

			IFrequencyParameter centerFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			// The step parameter is fetched first because the knob provider receives it when it is
			// constructed.
			IFrequencyParameter centerFreqStep = this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
			centerFreq.KnobProvider = new EtcFrequencyRpgProvider(this.DataDictionary, this, centerFreqStep);
			centerFreq.StepKeyProvider = new EtcFrequencyStepProvider();
		}
	}
}
