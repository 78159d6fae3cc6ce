using Agilent.SA.Application;
using Xsa.Measurement.Core;

namespace Agilent.SA.Measurements.EtcTiming
{
	/// <summary>
	/// The ETC timing measurement, "TIM".
	/// </summary>
	public class EtcTimingMeas : MeasurementBase
	{
		public EtcTimingMeas(string name, IApplication app, MeasConfig config) : base(name, app, config)
		{
		}
	}
}
