/*
 * Runs EtcApplication as the host joins it, with a fresh app and ScpiTree per test, and checks
 * what Initialize registers, the SCPI it adds, Start, preset, the frequency step providers, the
 * display and a standalone Main. InstrumentServiceProvider and StateSharing.Tables are static:
 * each ApplicationInfo replaces the save/recall service, and sharing tables are kept per app
 * instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.EtcApplication;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.EtcTiming;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Xunit;

namespace Agilent.SA.EtcApplication.Tests
{
	// The mode as the host joins it: state, Initialize(appInfo, "TIM"), SCPI tree, start, preset.
	public class EtcApplicationTests
	{
		private readonly EtcApplication m_app = new EtcApplication();
		private readonly ScpiTree m_tree = new ScpiTree();

		/// <summary>
		/// Initialize goes before BuildScpi because ScpiExtender.AddTo copies only the immediate
		/// actions registered by then.
		/// </summary>
		private IDataDictionary Initialize(double preampMaxFreq)
		{
			m_app.Initialize(new ApplicationInfo(preampMaxFreq), "TIM");
			m_app.BuildScpi(m_tree);
			return m_app.DataDictionary;
		}

		private T Get<T>(string key)
		{
			return m_app.DataDictionary.SafeGet<T>(key);
		}

		[Fact]
		public void InitializeAddsAndSelectsTimingAndJoinsTheModeState()
		{
			IDataDictionary data = Initialize(0);

			EtcTimingMeas timing = Assert.IsType<EtcTimingMeas>(m_app.CurrentMeasurement);
			Assert.Same(timing, m_app.GetMeasurement("TIM"));
			// This line fails unless the assembly carries exactly one AssemblyMetadata attribute.
			string version = typeof(EtcApplication).Assembly.GetCustomAttribute<AssemblyMetadataAttribute>().Value;
			Assert.Equal("ETC." + version, timing.MacId);
			Assert.Equal(ExtGain.ExternalGain, Get<IEnumParameter>("ExternalGainValueSelection").Value);
			Assert.IsType<ImmediateAction>(data["Preselector Center"]);
			// StateFactoryManager.Add stores each factory under its type name, hence this key.
			Assert.IsType<ModeTriggerParamFactory>(data["ModeTriggerParamFactory"]);
			Hashtable sharing = StateSharing.Tables[m_app];
			Assert.Equal("[:SENSe]:FREQuency:CENTer", ((SharingInfo)sharing["Center Frequency"]).Scpi);
			Assert.True(sharing.ContainsKey("Backplane Trigger Delay"));
		}

		[Fact]
		public void ScpiRunsInitPauseResumePeakQueriesAndCentresThePreselector()
		{
			Initialize(0);

			// PAUSe changes only Running to Paused, RESume changes only Paused to Running, and
			// each handler returns the new state, so this order gives Running, Paused, Running.
			Assert.Equal("Running", m_tree.Run(":INITiate[:IMMediate]"));
			Assert.Equal("Paused", m_tree.Run(":INITiate:PAUSe"));
			Assert.Equal("Running", m_tree.Run(":INITiate:RESume"));
			// No "Trace n" entry exists, so the query answers "0". DATA50 answers and DATA51
			// throws KeyNotFoundException from ScpiTree.Run, which shows queries exist for traces
			// 1 to 50.
			Assert.Equal("0", m_tree.Run(":CALCulate:DATA1:PEAKs?"));
			Assert.Equal("0", m_tree.Run(":CALCulate:DATA50:PEAKs?"));
			Assert.ThrowsAny<Exception>(() => m_tree.Run(":CALCulate:DATA51:PEAKs?"));

			Get<IFrequencyParameter>("Center Frequency").Value = 2.5E9;
			// This header executes the ImmediateAction, and CommonPreselectorCenter then reads
			// Center Frequency at that moment, so CenteredAt is 2.5E9.
			m_tree.Run("[:SENSe]:POWer[:RF]:PCENter");
			CommonPreselectorCenter preselCenter = (CommonPreselectorCenter)typeof(EtcApplication).GetField("m_commonPreselCenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_app);
			Assert.Equal(2.5E9, preselCenter.CenteredAt);
		}

		[Fact]
		public void ModeStartEnablesPreampGainOnlyAndSelectsExternalGain()
		{
			Initialize(0);
			Get<IRelativeAmplitudeParameter>("ExtGainPreampDb").Enabled = false;
			Get<IEnumParameter>("ExtGainEnum").Value = ExtGain.MS;

			m_app.Start();

			Assert.True(Get<IRelativeAmplitudeParameter>("ExtGainPreampDb").Enabled);
			foreach (string key in new[] { "ExtGainMsDb", "ExtGainBtsDb", "ExtGainMsLossDb", "ExtGainBtsLossDb" })
			{
				Assert.False(Get<IRelativeAmplitudeParameter>(key).Enabled);
			}
			Assert.Equal(ExtGain.ExternalGain, Get<IEnumParameter>("ExtGainEnum").Value);
		}

		[Theory]
		[InlineData(0, false, ResourceCatalog.files.Common.CommonResources.InternalPreampNotPresentOnThisInstrument)]
		[InlineData(3.6E9, true, ResourceCatalog.files.Common.CommonResources.AddingF27AnalogIfOptions)]
		public void PresetEnablesAttenuatorAndSetsPreampByPlatform(double preampMaxFreq, bool preampEnabled, int messageId)
		{
			IDataDictionary data = Initialize(preampMaxFreq);
			Get<IBooleanParameter>("Electrical Atten State").Enabled = false;

			// Parameter.Preset only resets Value, so the Enabled and message changes checked below
			// come from the mode's Presetting or Presetted handlers.
			data.Preset();

			Assert.True(Get<IBooleanParameter>("Electrical Atten State").Enabled);
			foreach (string key in new[] { "Internal Preamp", "Internal Preamp Band" })
			{
				IParameter preamp = (IParameter)data[key];
				Assert.Equal(preampEnabled, preamp.Enabled);
				Assert.Equal(ApplicationResourceHelper.GetEnglishMessage(messageId), preamp.DisabledErrorMessage);
			}
		}

		[Fact]
		public void KnobMovesCenterFrequencyByOneStepPerTurn()
		{
			Initialize(0);
			Get<IFrequencyParameter>("Center Frequency Step").Value = 2.0E6;

			IFrequencyParameter centerFreq = Get<IFrequencyParameter>("Center Frequency");
			// With a 2.0E6 step, 200 moves the value by +2.0E6 and −100 moves it by −1.0E6, which
			// fits steps × step ÷ 200.
			Assert.Equal(1.002E9, centerFreq.KnobProvider.GetNextValue(1.0E9, 200), 3);
			Assert.Equal(0.999E9, centerFreq.KnobProvider.GetNextValue(1.0E9, -100), 3);
		}

		/// <summary>
		/// Up from 0 or 3 gives 10 and down from 10 gives 0, so 10 is the smallest nonzero value.
		/// Negatives mirror positives: −20 goes up to −10 and down to −50.
		/// </summary>
		[Theory]
		[InlineData(20, 1, 50)]
		[InlineData(20, -1, 10)]
		[InlineData(0, 1, 10)]
		[InlineData(0, -1, -10)]
		[InlineData(10, -1, 0)]
		[InlineData(3, 1, 10)]
		[InlineData(-20, 1, -10)]
		[InlineData(-10, 1, 0)]
		[InlineData(-10, -1, -20)]
		[InlineData(-20, -1, -50)]
		public void StepKeysFollowTheOneTwoFiveSequence(double current, int steps, double expected)
		{
			Initialize(0);

			Assert.Equal(expected, Get<IFrequencyParameter>("Center Frequency").StepKeyProvider.GetNextValue(current, steps));
		}

		[Fact]
		public void DisplayRegistersExportShowsTimingAdjustsRecallAndModeSetupHelp()
		{
			Initialize(0);

			EtcAppDisplay display = new EtcAppDisplay(InstrumentStyle.Default, m_app);

			SaveRecallService saveRecall = (SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>();
			// Register keys each panel as type, a space and app name, giving "Export ETC".
			Assert.IsType<SoappExportPanel>(saveRecall.Panels[SaveRecallPanelType.Export + " ETC"]);
			Assert.IsType<EtcTimingViewContainer>(display.ActiveMeasurementView);
			// PanelProvider caches one panel per type, so this is the RecallPanel the display
			// adjusted. SoftKey starts visible with "State 1", so both checks show that the
			// display changed it.
			RecallPanel recall = (RecallPanel)display.PanelBase.AppPanelProvider[typeof(RecallPanel)];
			Assert.False(recall.TraceUpdateButton.Visible);
			Assert.Equal("", recall.StateButton.SupplementalText);
			display.ModeSetup();
			Assert.Equal(5005, Assert.IsType<ModeSetupPanelBaseInfo>(display.PanelBase.ActivePanel).HelpContext);
		}

		[Fact]
		public void RunAloneSaysItMustBeLaunchedFromXsa()
		{
			// Console.Error is restored in finally so that a throwing Main leaves later tests
			// writing to the real stream.
			TextWriter stderr = Console.Error;
			StringWriter captured = new StringWriter();
			Console.SetError(captured);
			try
			{
				// Invoke with null arguments works only for a parameterless Main.
				typeof(EtcApplication).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			}
			finally
			{
				Console.SetError(stderr);
			}
			Assert.Contains("must be launched from xSA.exe", captured.ToString());
		}
	}
}
