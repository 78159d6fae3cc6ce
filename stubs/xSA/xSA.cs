// Stand-in for xSA.exe, the analyzer's software that loads the ETC mode: it does the host's part and no more.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.EtcApplication;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace Xsa
{
	public static class Program
	{
		// Arguments: SCPI headers of the mode's tree, run once the mode has started.
		[STAThread]
		private static void Main(string[] args)
		{
			ApplicationInfo appInfo = new ApplicationInfo(double.Parse(ConfigurationManager.AppSettings["PreampMaxFreq"], CultureInfo.InvariantCulture));
			EtcApplication app = new EtcApplication();
			app.Initialize(appInfo, "TIM");
			ScpiTree tree = new ScpiTree();
			app.BuildScpi(tree);
			app.Start();
			appInfo.DataDictionary.Preset();
			foreach (string header in args)
			{
				try
				{
					Console.WriteLine(header + " -> " + tree.Run(header));
				}
				catch (KeyNotFoundException)
				{
					Console.WriteLine(header + ": no such command");
				}
			}

			HostWindow window = new HostWindow(appInfo.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));
			window.Controls.Add(new EtcAppDisplay(InstrumentStyle.Default, app) { Dock = DockStyle.Fill });
			Application.Run(window);
		}
	}

	// The analyzer's window: the Up and Down step keys and the knob (the mouse wheel) move Center Frequency.
	public class HostWindow : Form
	{
		private readonly IFrequencyParameter m_centerFreq;

		public HostWindow(IFrequencyParameter centerFreq)
		{
			m_centerFreq = centerFreq;
			ClientSize = new Size(640, 480);
			SetCenterFrequency(centerFreq.Value);
		}

		private void SetCenterFrequency(double value)
		{
			m_centerFreq.Value = value;
			Text = "ETC - Center Frequency " + value + " Hz";
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData != Keys.Up && keyData != Keys.Down)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			SetCenterFrequency(m_centerFreq.StepKeyProvider.GetNextValue(m_centerFreq.Value, keyData == Keys.Up ? 1 : -1));
			return true;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			SetCenterFrequency(m_centerFreq.KnobProvider.GetNextValue(m_centerFreq.Value, e.Delta / 120));
		}
	}
}
