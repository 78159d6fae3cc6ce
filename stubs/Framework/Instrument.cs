// Stand-in for the xSA framework (instrument interfaces, services, types, measurement base), plain working form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces
{
	public enum InstrumentStyle
	{
		Default
	}

	public enum SaveRecallPanelType
	{
		Export
	}

	public interface IApplicationInfo
	{
		IDataDictionary DataDictionary { get; }
	}

	public interface ISaveRecallService
	{
	}

	public class SaveRecallService : ISaveRecallService, ISaveRecallUI
	{
		public Dictionary<string, SoftPanel> Panels { get; } = new Dictionary<string, SoftPanel>();

		public void Register(SaveRecallPanelType panelType, string appName, SoftPanel panel)
		{
			Panels[panelType + " " + appName] = panel;
		}
	}

	public static class InstrumentServiceProvider
	{
		private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();

		public static void AddService<T>(T service)
		{
			s_services[typeof(T)] = service;
		}

		public static T GetService<T>()
		{
			return (T)s_services[typeof(T)];
		}
	}

	// The one place that builds the instrument's state that the mode reads, and registers the host's services.
	public class ApplicationInfo : IApplicationInfo
	{
		public ApplicationInfo(double preampMaxFreq)
		{
			DataDictionary data = new DataDictionary();
			Add(data, "Center Frequency", new FrequencyParameter { DefaultValue = 1.0E9, Value = 1.0E9 });
			Add(data, "Center Frequency Step", new FrequencyParameter { DefaultValue = 1.0E6, Value = 1.0E6 });
			foreach (string key in new[] { "ExtGainPreampDb", "ExtGainMsDb", "ExtGainBtsDb", "ExtGainMsLossDb", "ExtGainBtsLossDb" })
			{
				Add(data, key, new RelativeAmplitudeParameter());
			}
			Add(data, "ExtGainEnum", new EnumParameter<ExtGain>(false, null));
			Add(data, "Electrical Atten State", new BooleanParameter());
			Add(data, "Internal Preamp", new BooleanParameter());
			Add(data, "Internal Preamp Band", new EnumParameter<PreampBand>(false, null));
			data.Add("PlatformDatabase", new Hashtable { { "PreampMaxFreq", preampMaxFreq } });
			DataDictionary = data;
			InstrumentServiceProvider.AddService<ISaveRecallService>(new SaveRecallService());
		}

		public IDataDictionary DataDictionary { get; }

		private static void Add(DataDictionary data, string key, IParameter parameter)
		{
			parameter.Key = key;
			data.Add(key, parameter);
		}
	}
}

namespace Agilent.SA.AppCommon
{
	public class SoftPanel
	{
	}
}

namespace Agilent.SA.SystemInternal
{
	public class MessageLogger
	{
		public static MessageLogger Instance { get; } = new MessageLogger();

		public void Publish(string source, EventLogEntryType type, string text)
		{
			Console.Error.WriteLine(type + " " + source + ": " + text);
		}
	}
}

namespace Agilent.SA.Types
{
	public enum ExtGain
	{
		ExternalGain,
		MS,
		BTS
	}

	public enum PreampBand
	{
		Low,
		Full
	}

	// Raises Executed when its SCPI command runs.
	public class ImmediateAction
	{
		public event EventHandler Executed;

		public void Execute()
		{
			Executed?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Agilent.SA.Measurement.Waveform.Framework
{
	public interface IMeasurementViewContainer
	{
		IMeasurement Measurement { get; set; }
	}
}

namespace Xsa.Measurement.Core
{
	public class MeasConfig
	{
	}

	public class MeasurementBase : IMeasurement
	{
		public MeasurementBase(string name, IApplication app, MeasConfig config)
		{
			Name = name;
		}

		public string Name { get; }
		public string MacId { get; private set; }

		public void ConstructRelationWithMac(string macId)
		{
			MacId = macId;
		}
	}
}

// Namespaces that the mode's using lines name, holding nothing that it uses.
namespace Agilent.SA.SeqTrig
{
	public static class Placeholder
	{
	}
}

namespace Agilent.SA.Serialize
{
	public static class Placeholder
	{
	}
}

namespace Agilent.SA.Instrument.Shared.Measurement
{
	public static class Placeholder
	{
	}
}
