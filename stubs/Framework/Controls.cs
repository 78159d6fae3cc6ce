// Stand-in for the xSA framework (Agilent.SA.Application.Controls): the mode's view base and its panels, plain working form.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurement.Waveform.Framework;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls
{
	public class ApplicationView : UserControl
	{
		protected IApplication _application;
		protected Control _currentMeasView;

		public ApplicationView()
		{
		}

		public ApplicationView(InstrumentStyle theStyle, IApplication theApp)
		{
			_application = theApp;
			DataDictionary = ((ApplicationBase)theApp).DataDictionary;
		}

		public IDataDictionary DataDictionary { get; }
		public IApplication Application { get { return _application; } }
		public PanelBase PanelBase { get; } = new PanelBase();
		public IMeasurementViewContainer ActiveMeasurementView { get; set; }

		// Creates the view from its type and makes it the current one.
		public void AddView(IMeasurement measurement, Type viewType, object parent)
		{
			Control view = (Control)Activator.CreateInstance(viewType);
			((IMeasurementViewContainer)view).Measurement = measurement;
			view.Dock = DockStyle.Fill;
			Controls.Add(view);
			_currentMeasView = view;
		}

		protected virtual void ProcessModeSetup()
		{
		}

		// The host's Mode Setup key.
		public void ModeSetup()
		{
			ProcessModeSetup();
		}
	}

	public class PanelBase
	{
		public PanelProvider AppPanelProvider { get; } = new PanelProvider();
		public object ActivePanel { get; private set; }

		public void SetContext(SoftPanelActivationInfo info)
		{
			ActivePanel = AppPanelProvider[info.PanelType];
			info.Handler(ActivePanel, EventArgs.Empty);
		}
	}

	// Gives each panel type its one panel, made on first use.
	public class PanelProvider
	{
		private readonly Dictionary<Type, object> m_panels = new Dictionary<Type, object>();

		public object this[Type panelType]
		{
			get
			{
				object panel;
				if (!m_panels.TryGetValue(panelType, out panel))
				{
					panel = Activator.CreateInstance(panelType);
					m_panels.Add(panelType, panel);
				}
				return panel;
			}
		}
	}
}
