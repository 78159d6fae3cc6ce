// Stand-in for the xSA framework (Agilent.SA.Measurements): shared measurement parts, plain working form.
using System;
using System.Collections;
using System.Diagnostics;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.SystemInternal;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class SoappExportPanel : SoftPanel
	{
		public SoappExportPanel(IDataDictionary data, IApplication app)
		{
		}
	}

	// Centring the preselector is the device's work: the stand-in records it at the current Center Frequency.
	public class CommonPreselectorCenter
	{
		public CommonPreselectorCenter(IDataDictionary data, ImmediateAction action)
		{
			action.Executed += delegate
			{
				CenteredAt = data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
				MessageLogger.Instance.Publish("CommonPreselectorCenter", EventLogEntryType.Information, "preselector centred at " + CenteredAt + " Hz");
			};
		}

		public double? CenteredAt { get; private set; }
	}

	public class ModeTriggerParamFactory
	{
		public ModeTriggerParamFactory(IDataDictionary data, ScpiExtender scpiExtender)
		{
		}
	}

	public class SharingInfo
	{
		public SharingInfo(string scpi, object converter, bool shareValue, bool shareState, object condition)
		{
			Scpi = scpi;
		}

		public string Scpi { get; }
	}

	public static class ScpiStrings
	{
		public const string TrigSeqExtLev = ":TRIGger[:SEQuence]:EXTernal1:LEVel";
		public const string TrigSeqExtSlop = ":TRIGger[:SEQuence]:EXTernal1:SLOPe";
		public const string TrigSeqExtDel = ":TRIGger[:SEQuence]:EXTernal1:DELay";
		public const string TrigSeqExtDelStat = ":TRIGger[:SEQuence]:EXTernal1:DELay:STATe";
	}

	public static class BackplaneTriggerParamSharing
	{
		public static void AddSharingInfo(Hashtable sharingTable)
		{
			sharingTable.Add("Backplane Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:BACKplane:DELay", null, true, true, null));
		}
	}

	public static class InternalTriggerParamSharing
	{
		public static void AddSharingInfo(Hashtable sharingTable)
		{
			sharingTable.Add("Internal Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:INTernal:DELay", null, true, true, null));
		}
	}

	public enum StepDirection
	{
		UP,
		DOWN
	}

	public static class CommonPPDSequence
	{
		public static readonly double[] threePPD = { 1, 2, 5 };

		// The next value above (UP) or below (DOWN) a positive value among mantissa x 10^n x resolution.
		public static double NextVal(double value, double resolution, double[] sequence, StepDirection direction)
		{
			double units = value / resolution;
			int exponent = (int)Math.Floor(Math.Log10(units));
			double next = direction == StepDirection.UP ? double.MaxValue : 0;
			for (int power = exponent - 1; power <= exponent + 1; power++)
			{
				foreach (double mantissa in sequence)
				{
					double candidate = mantissa * Math.Pow(10, power);
					bool beyond = direction == StepDirection.UP ? candidate > units * (1 + 1e-9) && candidate < next : candidate < units * (1 - 1e-9) && candidate > next;
					if (beyond)
					{
						next = candidate;
					}
				}
			}
			return next * resolution;
		}
	}
}
