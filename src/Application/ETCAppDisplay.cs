/*
 * Builds the ETC application window. The two-argument constructor creates the component container,
 * then registers an export soft panel with the save/recall service under the application's name.
 * It then adds the view for the "TIM" measurement and makes it active, and finally hides the trace
 * update button on the recall panel. Mode Setup activation is routed through a handler that sets
 * the help context on the panel info it receives.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using AppCommon = Agilent.SA.AppCommon;
using SeqTrig = Agilent.SA.SeqTrig;
using InstInterfaces = Agilent.SA.InstInterfaces;
using Application = Agilent.SA.Application;
using Types = Agilent.SA.Types;
using Serialize = Agilent.SA.Serialize;
using Measurements = Agilent.SA.Measurements;
using Agilent.SA.Measurement.Waveform.Framework;
using Agilent.SA.Instrument.Shared.Measurement;

namespace Agilent.SA.EtcApplication
{
	public class EtcAppDisplay : ApplicationView
	{
		private System.ComponentModel.Container components = null;
 
		/// <summary>
		/// Sets up only the component container and form size. It adds no export panel or
		/// measurement view and leaves the recall panel unchanged.
		/// </summary>
		public EtcAppDisplay() 
		{
			InitializeComponent();
		}
        
        public EtcAppDisplay(InstInterfaces.InstrumentStyle theStyle, Application.IApplication theApp)
        : base(theStyle, theApp)
		{
			InitializeComponent();

            CreateExportPanel();
            CreateMeasurementDisplay();


			InitializeRecallSoftPanel();
        }

        private void CreateExportPanel()
        {
            // The explicit cast throws if the object returned for ISaveRecallService does not also
            // implement ISaveRecallUI.
            Application.ISaveRecallUI exportDisplay = (Application.ISaveRecallUI) InstInterfaces.InstrumentServiceProvider.GetService<InstInterfaces.ISaveRecallService>();
            AppCommon.SoftPanel exportPanel = new Measurements.SoappExportPanel(this.DataDictionary, this.Application);
            exportDisplay.Register(InstInterfaces.SaveRecallPanelType.Export, this._application.Name, exportPanel);
        }

        private void CreateMeasurementDisplay()
        {
            // With no application, no view is added and the active measurement view is left as it
            // was.
            if(this.Application != null)
            {
                Application.IMeasurement measMode = Application.GetMeasurement("TIM");
                if(measMode != null)
                    this.AddView(measMode, typeof(Measurements.EtcTiming.EtcTimingViewContainer), null);

                // Repeats the null check so that the active view is assigned only when a "TIM"
                // measurement was found and its view was added.
                if(measMode != null)
                    this.ActiveMeasurementView = (IMeasurementViewContainer)this._currentMeasView;
            }
        }

        internal void CurrentMeasurementChanged()
        {
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();

            this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "ETCAppDisplay";
			this.Text = "Form1";
		}

		private void InitializeRecallSoftPanel()
		{
			// The panel is looked up by type, and `as` yields null if it is missing or of another
			// type, in which case nothing is changed.
			Application.RecallPanel softPanel = this.PanelBase.AppPanelProvider[typeof(Application.RecallPanel)] as Application.RecallPanel;
			if(softPanel != null)
			{
				softPanel.TraceUpdateButton.Visible = false;
				softPanel.StateButton.SupplementalText = "";
			}
		}
		
		private delegate void MeasChangeDelegate();

        private void OnModeSetupPanel(object sender, EventArgs ea)
        {
            Application.ModeSetupPanelBaseInfo softInfo = sender as Application.ModeSetupPanelBaseInfo;
            if (softInfo != null)
            {
                softInfo.HelpContext = 5005;
            }
        }

        protected override void ProcessModeSetup()
        {
            // Pairs the mode setup panel info type with OnModeSetupPanel. That handler receives
            // the panel info as its sender and stamps its help context.
            base.PanelBase.SetContext(new Application.SoftPanelActivationInfo(typeof(Application.ModeSetupPanelBaseInfo), new EventHandler(this.OnModeSetupPanel)));
        }
	}
}
