// Stand-in for the xSA framework (Agilent.SA.Application): the host's application base and panels, plain working form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace Agilent.SA.Application
{
	public interface IMeasurement
	{
		string Name { get; }
	}

	public interface IApplication
	{
		string Name { get; }

		IMeasurement GetMeasurement(string name);
	}

	public class ApplicationBase : IApplication, IDisposable
	{
		private readonly List<IMeasurement> m_measurements = new List<IMeasurement>();
		protected Hashtable _sharingTable = new Hashtable();

		public string ApplicationName { get; set; }
		public string Name { get { return ApplicationName; } }
		public int HelpContext { get; set; }
		public IDataDictionary DataDictionary { get; private set; }
		public ScpiExtender ScpiExtender { get; } = new ScpiExtender();
		public IMeasurement CurrentMeasurement { get; private set; }
		public string MeasurementState { get; private set; } = "Idle";

		public virtual void Initialize(IApplicationInfo appInfo, string measName)
		{
			DataDictionary = appInfo.DataDictionary;
		}

		public IMeasurement GetMeasurement(string name)
		{
			return m_measurements.Find(meas => meas.Name == name);
		}

		protected void AddMeasurement(IMeasurement meas)
		{
			m_measurements.Add(meas);
		}

		protected void SetDefaultOrSelectedMeasurement(IMeasurement meas, string measName)
		{
			CurrentMeasurement = GetMeasurement(measName) ?? meas;
		}

		protected virtual void AddScpi(ScpiTree theTree)
		{
			ScpiExtender.AddTo(theTree);
		}

		protected void AddInitPauResCommands(ScpiTree theTree)
		{
			theTree.Add(":INITiate[:IMMediate]", () => MeasurementState = "Running");
			theTree.Add(":INITiate:PAUSe", () => MeasurementState = MeasurementState == "Running" ? "Paused" : MeasurementState);
			theTree.Add(":INITiate:RESume", () => MeasurementState = MeasurementState == "Paused" ? "Running" : MeasurementState);
		}

		protected virtual void DoStart()
		{
		}

		// The host's entries to the protected steps.
		public void BuildScpi(ScpiTree theTree)
		{
			AddScpi(theTree);
		}

		public void Start()
		{
			DoStart();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public class ScpiExtender
	{
		private readonly Dictionary<string, ImmediateAction> m_actions = new Dictionary<string, ImmediateAction>();

		public void SetImmediateActionCommand(ImmediateAction action, string header)
		{
			m_actions[header] = action;
		}

		internal void AddTo(ScpiTree theTree)
		{
			foreach (KeyValuePair<string, ImmediateAction> command in m_actions)
			{
				theTree.Add(command.Key, () =>
				{
					command.Value.Execute();
					return "";
				});
			}
		}
	}

	// Reads the application assembly's AssemblyMetadata items.
	public class AssemblySettings
	{
		private readonly Assembly m_assembly;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblySettings()
		{
			m_assembly = Assembly.GetCallingAssembly();
		}

		public string this[string key]
		{
			get { return m_assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Where(item => item.Key == key).Select(item => item.Value).FirstOrDefault(); }
		}
	}

	// The :CALCulate:DATA<n>:PEAKs? query: "0" for a trace with no data, else "1,<peak>,<point>".
	public class CalcDataCompPeak
	{
		private readonly int m_maxTraceIndex;
		private readonly ApplicationBase m_app;

		public CalcDataCompPeak(int maxTraceIndex, bool compressed, ApplicationBase app)
		{
			m_maxTraceIndex = maxTraceIndex;
			m_app = app;
		}

		public void AddScpi(ScpiTree theTree)
		{
			for (int trace = 1; trace <= m_maxTraceIndex; trace++)
			{
				string key = "Trace " + trace;
				theTree.Add(":CALCulate:DATA" + trace + ":PEAKs?", () =>
				{
					double[] data = m_app.DataDictionary[key] as double[];
					if (data == null || data.Length == 0)
					{
						return "0";
					}
					double peak = data.Max();
					return "1," + peak + "," + Array.IndexOf(data, peak);
				});
			}
		}
	}

	public class StateFactoryManager : IDisposable
	{
		private readonly IDataDictionary m_data;

		public StateFactoryManager(IDataDictionary data, ScpiExtender scpiExtender)
		{
			m_data = data;
		}

		// Registers the factory in the state under its type name.
		public void Add(object factory, bool setIsDefaultSeqTrigType)
		{
			m_data.Add(factory.GetType().Name, factory);
		}

		public void Dispose()
		{
		}
	}

	public static class StateSharing
	{
		public static readonly Dictionary<IApplication, Hashtable> Tables = new Dictionary<IApplication, Hashtable>();

		public static void Configure(IApplication app, Hashtable sharingTable)
		{
			Tables[app] = sharingTable;
		}
	}

	public static class ResourceCatalog
	{
		public static class files
		{
			public static class Common
			{
				public static class CommonResources
				{
					public const int InternalPreampNotPresentOnThisInstrument = 1;
					public const int AddingF27AnalogIfOptions = 2;
				}
			}
		}
	}

	// The stand-in holds English only, so GetMessage gives the English text.
	public static class ApplicationResourceHelper
	{
		private static readonly Dictionary<int, string> s_english = new Dictionary<int, string>
		{
			{ ResourceCatalog.files.Common.CommonResources.InternalPreampNotPresentOnThisInstrument, "Internal preamp not present on this instrument" },
			{ ResourceCatalog.files.Common.CommonResources.AddingF27AnalogIfOptions, "Not available with the F27 analog IF option" },
		};

		public static string GetEnglishMessage(int id)
		{
			return s_english[id];
		}

		public static string GetMessage(int id)
		{
			return GetEnglishMessage(id);
		}
	}

	public interface ISaveRecallUI
	{
		void Register(SaveRecallPanelType panelType, string appName, SoftPanel panel);
	}

	public class SoftKey
	{
		public bool Visible { get; set; } = true;
		public string SupplementalText { get; set; } = "State 1";
	}

	public class RecallPanel
	{
		public SoftKey TraceUpdateButton { get; } = new SoftKey();
		public SoftKey StateButton { get; } = new SoftKey();
	}

	public class ModeSetupPanelBaseInfo
	{
		public int HelpContext { get; set; }
	}

	public class SoftPanelActivationInfo
	{
		public SoftPanelActivationInfo(Type panelType, EventHandler handler)
		{
			PanelType = panelType;
			Handler = handler;
		}

		public Type PanelType { get; }
		public EventHandler Handler { get; }
	}
}
