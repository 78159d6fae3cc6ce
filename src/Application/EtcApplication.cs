/*
 * Defines the ETC application. The constructor sets its name and help context, and Initialize runs
 * a fixed sequence: base setup, reading the platform database, adding the external gain selection,
 * the preselector center action and the trigger factory, then creating and registering the "TIM"
 * timing measurement and selecting the default or named measurement. After that it registers
 * shared parameters, sets up per-mode data objects and subscribes to the preset events. The
 * Presetted handler uses the platform database captured earlier to decide whether the internal
 * preamp parameters stay usable. DoStart resets the external gain parameters, and Dispose removes
 * the preset handlers.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;

using Agilent.SA.Application;
using Agilent.SA.Measurements.EtcTiming;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using AppSettings = Agilent.SA.Application.AssemblySettings;

using Agilent.SA.SystemInternal;
using Application = Agilent.SA.Application;
using Instrument = Agilent.SA.Instrument;
using InstInterfaces = Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Measurements = Agilent.SA.Measurements;
using Agilent.SA.Measurement.Waveform.Framework;

#endregion


namespace Agilent.SA.EtcApplication
{
	public partial class EtcApplication : ApplicationBase
	{
		public const Double MAX_CENTER_FREQ_STEP = 1.0E9;
		/// <summary>
		/// Passed to CalcDataCompPeak in AddScpi as the number of trace indexes it handles.
		/// </summary>
		public const Int32 MAX_NUM_OF_TRACE_INDEX = 50;
		public const Double MIN_CENTER_FREQ_STEP = 1000.0;
		public const Double RPG_CENTER_FREQ_STEP = 1000.0;
		public const Double STEP_CENTER_FREQ_STEP = 10000.0;
		public const Double DIVS_TO_CENTER_FREQ_STEP = MIN_CENTER_FREQ_STEP;   // one division = 1000 Hz step

        /// <summary>
        /// Created in AddScpi, not in Initialize.
        /// </summary>
        private Application.CalcDataCompPeak m_calcDataCompPeak;
        private Measurements.CommonPreselectorCenter m_commonPreselCenter;
        private ImmediateAction m_preselectorCenter;
		/// <summary>
		/// Created in InitializeDataObjects and forced back to ExternalGain on every DoStart.
		/// </summary>
		private IEnumParameter m_extGainValueSelect;
		private ParameterSharing m_ParameterSharing;

		/// <summary>
		/// Read once in Initialize and used by DataDictionary_Presetted. It must therefore be
		/// filled before any preset event fires.
		/// </summary>
		private Hashtable m_platformDB;

		private EtcTimingMeas _Timing;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main() 
		{
			// Only logs an informational message; the application itself is never started from
			// here.
			MessageLogger.Instance.Publish("Main", 
				System.Diagnostics.EventLogEntryType.Information,
				"ETC Application must be launched from xSA.exe");
		}

		/// <summary>
		/// Constructer
		/// </summary>
		public EtcApplication() : base()
		{
			this.ApplicationName = "ETC";
			this.HelpContext = 3526;
		}

		private void GenerateReport( IDictionary dict, string file )
		{
			// The keys array is typed string, so copying throws if any key is not a string.
			Array keys = Array.CreateInstance(typeof(string), dict.Keys.Count);
			Array values = Array.CreateInstance(typeof(object), dict.Values.Count);
			dict.Keys.CopyTo(keys, 0);
			dict.Values.CopyTo(values, 0);
			// Sorts the keys and reorders the values in step, so rows come out ordered by name.
			// Keeping pairs matched relies on Keys and Values enumerating in the same order.
			Array.Sort(keys, values);
			
			// FileMode.Create overwrites any existing file of that name.
			Stream stream = new FileStream(file, FileMode.Create);
			StreamWriter writer = new StreamWriter(stream);
			writer.WriteLine("<html><body>");
			writer.WriteLine("<h1>Dictionary Dump</h1>");
			writer.WriteLine("<table>");
			writer.WriteLine("<tr><td><b>Name</b></td><td><b>Value</b></td><td><b>Type</b></td></tr>");
			for(int i=0; i<keys.Length; i++)
			{
				string key = (string) keys.GetValue(i);
				object value = values.GetValue(i);
				
				writer.WriteLine("<tr>");
				writer.WriteLine("<td>" + key + "</td>");
				// Every value must be non-null, since both ToString and GetType are called on it.
				writer.WriteLine("<td>" + value.ToString() + "</td>");
				writer.WriteLine("<td>" + value.GetType().ToString() + "</td>");
				writer.WriteLine("</tr>");
			}
			writer.WriteLine("</table>");
			writer.WriteLine("</body></html>");
			
			writer.Close();
			stream.Close();
		}

		protected override void Dispose( bool disposing )
		{
			// Removes the handlers added in InitializeEvents. This is skipped when there is no
			// data dictionary.
			if(disposing && this.DataDictionary != null)
			{
				this.DataDictionary.Presetting			-=new System.EventHandler(this.DataDictionary_Presetting);
				this.DataDictionary.Presetted			-=new System.EventHandler(this.DataDictionary_Presetted);
			}
			base.Dispose( disposing );
		}

		public override void  Initialize( InstInterfaces.IApplicationInfo appInfo, string measName )
		{
			base.Initialize(appInfo, measName);  // ApplicationBase.Initialize

			// get version from the Assembly Settings...we need it for the MACID
			AppSettings appSettings = new AppSettings();
			// Used in AddTiming to build the tag "ETC." plus this version.
			string applicationVersion = appSettings["ApplicationVersion"];


            // Runs first so the platform database is in place before the preset handlers are
            // subscribed at the end.
            GetPlatformInformation();
			InitializeDataObjects(); 

            // Must precede SetDefaultOrSelectedMeasurement, which receives _Timing and would
            // otherwise get null.
            AddTiming(applicationVersion);
            SetDefaultOrSelectedMeasurement(_Timing, measName);


			// Runs after the measurements are added and fills the base class's _sharingTable.
			InitializeParameterSharing();
			InitializeDataObjectByMode();
			InitializeEvents();
		}

		protected override void AddScpi( Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree )
        {
            base.AddScpi(theTree);
            base.AddInitPauResCommands(theTree);
            // Created here with 50 trace indexes, and it then adds its own SCPI commands to the
            // same tree.
            m_calcDataCompPeak = new CalcDataCompPeak(MAX_NUM_OF_TRACE_INDEX, true, this);
            m_calcDataCompPeak.AddScpi(theTree);
        }

		protected override void DoStart()
		{
			// Only the preamp-based external gain is enabled and the other four gain parameters
			// are disabled. Each lookup uses `as`, so a missing or differently typed entry is
			// skipped.
			IRelativeAmplitudeParameter extGainPreampDbRel = this.DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
			if(extGainPreampDbRel != null)
			{
				extGainPreampDbRel.Enabled = true;
			}

			IRelativeAmplitudeParameter extGainMsDbRel = this.DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
			if(extGainMsDbRel != null)
			{
				extGainMsDbRel.Enabled = false;
			}

			IRelativeAmplitudeParameter extGainBtsDbRel = this.DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
			if(extGainBtsDbRel != null)
			{
				extGainBtsDbRel.Enabled = false;
			}

			IRelativeAmplitudeParameter extGainMsLossDbRel = this.DataDictionary["ExtGainMsLossDb"] as IRelativeAmplitudeParameter;
			if(extGainMsLossDbRel != null)
			{
				extGainMsLossDbRel.Enabled = false;
			}

			IRelativeAmplitudeParameter extGainBtsLossDbRel = this.DataDictionary["ExtGainBtsLossDb"] as IRelativeAmplitudeParameter;
			if(extGainBtsLossDbRel != null)
			{
				extGainBtsLossDbRel.Enabled = false;
			}

			IEnumParameter extGainEnumRel = this.DataDictionary["ExtGainEnum"] as IEnumParameter;
			if(extGainEnumRel != null)
			{
				extGainEnumRel.Value = ExtGain.ExternalGain;
			}

            // Unlike the lookups above, this has no null check, so InitializeDataObjects must have
            // run before DoStart.
            m_extGainValueSelect.Value = ExtGain.ExternalGain;      

			base.DoStart();
		}

		private void AddTiming(string appVer)
		{
            _Timing = new EtcTimingMeas("TIM", this, new Xsa.Measurement.Core.MeasConfig());
            // For an application version of "1.2" the tag is "ETC.1.2".
            _Timing.ConstructRelationWithMac("ETC." + appVer);
            this.AddMeasurement(_Timing);
		}

		private void GetPlatformInformation()
		{
			m_platformDB = this.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
		}

		//This method adds the Data objects and some ScpiExtension methods.
		private void InitializeDataObjects()
		{

			// Default and current value are both ExternalGain. It is saved and recalled as state
			// and stored under the same name as its key.
			m_extGainValueSelect = new EnumParameter<ExtGain>(false, null);
			m_extGainValueSelect.Key = "ExternalGainValueSelection";
			m_extGainValueSelect.DefaultValue = ExtGain.ExternalGain;
			m_extGainValueSelect.Value = m_extGainValueSelect.DefaultValue;
			m_extGainValueSelect.SaveRecallType = LiveVariableType.State;
			base.DataDictionary.Add("ExternalGainValueSelection", m_extGainValueSelect);


			m_preselectorCenter = new ImmediateAction();
			this.DataDictionary.Add("Preselector Center", m_preselectorCenter);
			// Binds the action to the preselector center SCPI command.
			this.ScpiExtender.SetImmediateActionCommand(m_preselectorCenter, "[:SENSe]:POWer[:RF]:PCENter");

			// The using block disposes the manager right after the trigger factory is added.
			using (Application.StateFactoryManager stateFactoryManager = new Application.StateFactoryManager(base.DataDictionary, base.ScpiExtender))
			{
				stateFactoryManager.Add(new Measurements.ModeTriggerParamFactory(this.DataDictionary, this.ScpiExtender), true/*setIsDefaultSeqTrigType*/);
			}
		}

		//This method is for Parameter Sharing across measurements.
		private void InitializeParameterSharing()
		{
			m_ParameterSharing = new ParameterSharing(this, this._sharingTable);
			m_ParameterSharing.AddCommonParams();
		}

		//This method adds the event handlers.
		private void InitializeEvents()
		{
			this.DataDictionary.Presetting			+=new System.EventHandler(this.DataDictionary_Presetting);
			this.DataDictionary.Presetted			+=new System.EventHandler(this.DataDictionary_Presetted);
		}

		private void DataDictionary_Presetted(object sender, System.EventArgs e)
		{
			IBooleanParameter electricalAttenState = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");

			// The entry must be a boxed double. A missing entry or another type makes this
			// unboxing cast throw.
			double maxFreq = (Double)(this.m_platformDB["PreampMaxFreq"]);

			bool isPreampPresent = true;
			// Only an exact 0.0 means the instrument has no internal preamp.
			if (maxFreq == 0.0)
			{
				isPreampPresent = false;
			}
			IBooleanParameter internalPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			IEnumParameter internalPreampBand = this.DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

			// Without a preamp, both parameters are disabled and given an English message. With
			// one, only the message changes and the enabled state is left untouched.
			if (!isPreampPresent)
			{
				internalPreamp.Enabled = false;
				internalPreampBand.Enabled = false;

				internalPreamp.DisabledErrorMessage = Application.ApplicationResourceHelper.GetEnglishMessage(Application.ResourceCatalog.files.Common.CommonResources.InternalPreampNotPresentOnThisInstrument);
				internalPreampBand.DisabledErrorMessage = Application.ApplicationResourceHelper.GetEnglishMessage(Application.ResourceCatalog.files.Common.CommonResources.InternalPreampNotPresentOnThisInstrument);
			}
			else
			{
				internalPreamp.DisabledErrorMessage = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.AddingF27AnalogIfOptions);
				internalPreampBand.DisabledErrorMessage = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.AddingF27AnalogIfOptions);
			}
		}

		private void DataDictionary_Presetting(object sender, System.EventArgs e)
		{
			IBooleanParameter electricalAttenState = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			// Re-enables the electrical attenuator state at the start of each preset.
			electricalAttenState.Enabled = true;
		}
	}
}
