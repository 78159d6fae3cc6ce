// Stand-in for the xSA framework (Keysight.SA.Data, Keysight.Ccl.Api.UI): the instrument's state and SCPI tree, plain working form.
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
	public enum LiveVariableType
	{
		None,
		State
	}

	public interface IParameter
	{
		string Key { get; set; }
		bool Enabled { get; set; }
		string DisabledErrorMessage { get; set; }
		LiveVariableType SaveRecallType { get; set; }

		void Preset();
	}

	public interface IParameter<T> : IParameter
	{
		T Value { get; set; }
		T DefaultValue { get; set; }
	}

	public interface IBooleanParameter : IParameter<bool>
	{
	}

	public interface IEnumParameter : IParameter<object>
	{
	}

	public interface IRelativeAmplitudeParameter : IParameter<double>
	{
	}

	public interface IFrequencyParameter : IParameter<double>
	{
		INumericStepProvider<double> KnobProvider { get; set; }
		INumericStepProvider<double> StepKeyProvider { get; set; }
	}

	public class Parameter<T> : IParameter<T>
	{
		public string Key { get; set; }
		public T Value { get; set; }
		public T DefaultValue { get; set; }
		public bool Enabled { get; set; } = true;
		public string DisabledErrorMessage { get; set; }
		public LiveVariableType SaveRecallType { get; set; }

		public void Preset()
		{
			Value = DefaultValue;
		}
	}

	public class BooleanParameter : Parameter<bool>, IBooleanParameter
	{
	}

	public class RelativeAmplitudeParameter : Parameter<double>, IRelativeAmplitudeParameter
	{
	}

	public class FrequencyParameter : Parameter<double>, IFrequencyParameter
	{
		public INumericStepProvider<double> KnobProvider { get; set; }
		public INumericStepProvider<double> StepKeyProvider { get; set; }
	}

	public class EnumParameter<T> : Parameter<object>, IEnumParameter
	{
		public EnumParameter(bool readOnly, object owner)
		{
			Value = DefaultValue = default(T);
		}
	}

	public interface IDataDictionary
	{
		event EventHandler Presetting;
		event EventHandler Presetted;

		object this[string key] { get; }

		T SafeGet<T>(string key);
		void Add(string key, object item);
		void Preset();
	}

	public class DataDictionary : IDataDictionary
	{
		private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();

		public event EventHandler Presetting;
		public event EventHandler Presetted;

		public object this[string key]
		{
			get
			{
				object item;
				m_items.TryGetValue(key, out item);
				return item;
			}
		}

		public T SafeGet<T>(string key)
		{
			object item = this[key];
			return item is T ? (T)item : default(T);
		}

		public void Add(string key, object item)
		{
			m_items.Add(key, item);
		}

		public void Preset()
		{
			Presetting?.Invoke(this, EventArgs.Empty);
			foreach (IParameter parameter in m_items.Values.OfType<IParameter>())
			{
				parameter.Preset();
			}
			Presetted?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Keysight.Ccl.Api.UI
{
	public interface INumericStepProvider
	{
	}

	public interface INumericStepProvider<T>
	{
		T GetNextValue(T current, int steps);
	}
}

namespace Keysight.Ccl.Api.UI.Scpi
{
	// Keeps each command header with its handler; a command runs by its header and gives its response.
	public class ScpiTree
	{
		private readonly Dictionary<string, Func<string>> m_commands = new Dictionary<string, Func<string>>();

		public void Add(string header, Func<string> handler)
		{
			m_commands[header] = handler;
		}

		public string Run(string header)
		{
			return m_commands[header]();
		}
	}
}
