/*
 * Fills the application's sharing table with the parameters that ETC measurements share. These
 * include center frequency and its step, level, slope and delay settings for each trigger source,
 * periodic timer, auto trigger and holdoff, attenuation, input range and preamp. Each entry is
 * keyed by parameter name and paired with its SCPI command, and every entry added here uses the
 * same remaining arguments. Backplane and internal trigger entries are then added before the
 * completed table is passed to StateSharing.Configure. AddCommonParams must run once per table,
 * because Hashtable.Add throws ArgumentException on a duplicate key.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Application = Agilent.SA.Application;

namespace Agilent.SA.EtcApplication
{
	/// <summary>
	/// Constructed and used once by EtcApplication.InitializeParameterSharing.
	/// </summary>
	public class ParameterSharing
	{
		private EtcApplication m_application;
        /// <summary>
        /// Holds the caller's table itself, so the entries added below land directly in the
        /// application's sharing table.
        /// </summary>
        private Hashtable m_sharingTable;

		public ParameterSharing(Agilent.SA.Application.IApplication theApp, Hashtable sharingTable)
		{
			// The cast throws InvalidCastException if the application passed in is not an
			// EtcApplication.
			m_application = (EtcApplication)theApp;
            m_sharingTable = sharingTable;
		}

		public void AddCommonParams()
		{
			// Keys are parameter names; "Electrical Atten State" and "Internal Preamp" below match
			// names EtcApplication reads from its data dictionary. In the commands, square
			// brackets mark optional SCPI nodes.
			m_sharingTable.Add("Center Frequency", new SharingInfo("[:SENSe]:FREQuency:CENTer", null, true, true, null));
			m_sharingTable.Add("Center Frequency Step", new SharingInfo("[:SENSe]:FREQuency:CENTer:STEP[:INCRement]", null, true, true, null));
            m_sharingTable.Add("Center Frequency Step State", new SharingInfo(":SENSe:FREQuency:CENTer:STEP:AUTO", null, true, true, null));

            //Video TriggerSharingInfo
            m_sharingTable.Add("Video Trigger Level", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:LEVel", null, true, true, null));
            m_sharingTable.Add("Video Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:SLOPe", null, true, true, null));
            m_sharingTable.Add("Video Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:DELay", null, true, true, null));
            m_sharingTable.Add("Video Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:DELay:STATe", null, true, true, null));

            //Line TriggerSharingInfo
            m_sharingTable.Add("Line Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:LINE:SLOPe", null, true, true, null));
            m_sharingTable.Add("Line Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:LINE:DELay", null, true, true, null));
            m_sharingTable.Add("Line Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:LINE:DELay:STATe", null, true, true, null));

            //External Array TriggerSharingInfo
            m_sharingTable.Add("External Array Trigger Level", new SharingInfo(ScpiStrings.TrigSeqExtLev, null, true, true, null));
            m_sharingTable.Add("External Array Trigger Slope", new SharingInfo(ScpiStrings.TrigSeqExtSlop, null, true, true, null));
            m_sharingTable.Add("External Array Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqExtDel, null, true, true, null));
            m_sharingTable.Add("External Array Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqExtDelStat, null, true, true, null));

            //RFBurstTriggerSharingInfo
            m_sharingTable.Add("RFBurst Trigger Level Abs", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:LEVel:ABSolute", null, true, true, null));
            m_sharingTable.Add("RFBurst Trigger Level Type", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:LEVel:TYPE", null, true, true, null));
            m_sharingTable.Add("RFBurst Trigger Level Rel", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:LEVel:RELative", null, true, true, null));
            m_sharingTable.Add("RFBurst Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:SLOPe", null, true, true, null));
            m_sharingTable.Add("RFBurst Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:DELay", null, true, true, null));
            m_sharingTable.Add("RFBurst Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:DELay:STATe", null, true, true, null));
            m_sharingTable.Add("RFBurst Trigger Freq Selectivity", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:FSELectivity[:STATe]", null, true, true, null));

            //FrameTriggerSharingInfo
            m_sharingTable.Add("Periodic Timer Period", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:PERiod", null, true, true, null));
            // Offset RUI and Offset MUI map to two different commands, ADJust and OFFSet.
            m_sharingTable.Add("Periodic Timer Offset RUI", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:ADJust", null, true, true, null));
            m_sharingTable.Add("Periodic Timer Offset MUI", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:OFFSet", null, true, true, null));
            m_sharingTable.Add("Periodic Timer Reset Offset Display", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:OFFSet:DISPlay:RESet", null, true, true, null));
            m_sharingTable.Add("Periodic Timer Sync Source", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:SYNC", null, true, true, null));
            m_sharingTable.Add("Periodic Timer Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:DELay", null, true, true, null));
            m_sharingTable.Add("Periodic Timer Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:DELay:STATe", null, true, true, null));

            //Auto Trigger Sharing Information
            m_sharingTable.Add("Automatic Trigger Time", new SharingInfo("TRIGger[:SEQuence]:ATRigger[:TIME]", null, true, true, null));
            m_sharingTable.Add("Automatic Trigger Time State", new SharingInfo(":TRIGger[:SEQuence]:ATRigger:STATe", null, true, true, null));

            //Trigger Holdoff
            m_sharingTable.Add("Trigger Holdoff", new SharingInfo("TRIGger[:SEQuence]:HOLDoff", null, true, true, null));
            m_sharingTable.Add("Trigger Holdoff State", new SharingInfo(":TRIGger[:SEQuence]:HOLDoff:STATe", null, true, true, null));

			// The attenuator, range and preamp entries use the same parameter names the platform
			// data dictionary exposes.
			m_sharingTable.Add("Mechanical Atten", new SharingInfo("[:SENSe]:POWer[:RF]:ATTenuation", null, true, true, null));
			m_sharingTable.Add("Mechanical Atten Auto", new SharingInfo("[:SENSe]:POWer[:RF]:ATTenuation:AUTO", null, true, true, null));
			m_sharingTable.Add("Mechanical Atten Step Size", new SharingInfo("[:SENSe]:POWer[:RF]:ATTenuation:STEP[:INCRement]", null, true, true, null));

			m_sharingTable.Add("Electrical Atten", new SharingInfo("[:SENSe]:POWer[:RF]:EATTenuation", null, true, true, null));
			m_sharingTable.Add("Electrical Atten State", new SharingInfo("[:SENSe]:POWer[:RF]:EATTenuation:STATe", null, true, true, null));

			m_sharingTable.Add("Pre-Adjust Atten", new SharingInfo("[:SENSe]:POWer[:RF]:RANGe:OPTimize:ATTenuation", null, true, true, null));

			m_sharingTable.Add("RF Input Range", new SharingInfo("[:SENSe]:POWer[:RF]:RANGe:AUTO", null, true, true, null));

			m_sharingTable.Add("Internal Preamp", new SharingInfo("[:SENSe]:POWer[:RF]:GAIN[:STATe]", null, true, true, null));
			m_sharingTable.Add("Internal Preamp Band", new SharingInfo("[:SENSe]:POWer[:RF]:GAIN:BAND", null, true, true, null));
			m_sharingTable.Add("Preselector Adjust", new SharingInfo("[:SENSe]:POWer[:RF]:PADJust", null, true, true, null));

			//IsBandZero is always zero for ETC so no point setting up all these key value information. Just leave.
			m_sharingTable.Add("IsBandZero", new SharingInfo("", null, true, true, null));

            // These helpers receive the same table before Configure runs, so whatever they add is
            // included.
            BackplaneTriggerParamSharing.AddSharingInfo(m_sharingTable);
            InternalTriggerParamSharing.AddSharingInfo(m_sharingTable);

            // Runs last so that configuration sees every entry added above.
            Application.StateSharing.Configure(m_application, m_sharingTable);
		}

	}
}
