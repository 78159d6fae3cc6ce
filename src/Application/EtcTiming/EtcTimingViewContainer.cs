/*
 * Shows a measurement's name in a label docked across the top of the control; assigning
 * Measurement stores it and rebuilds the title text.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Measurement.Waveform.Framework;

namespace Agilent.SA.Measurements.EtcTiming
{
	/// <summary>
	/// The view of the ETC timing measurement.
	/// </summary>
	public class EtcTimingViewContainer : UserControl, IMeasurementViewContainer
	{
		private readonly Label m_title = new Label();
		private IMeasurement m_measurement;

		public EtcTimingViewContainer()
		{
			m_title.Dock = DockStyle.Top;
			this.Controls.Add(m_title);
		}

		public IMeasurement Measurement
		{
			get { return m_measurement; }
			set
			{
				m_measurement = value;
				// Needs a non-null value, since Name is read after the field has already been set.
				m_title.Text = "ETC Timing (" + value.Name + ")";
			}
		}
	}
}
