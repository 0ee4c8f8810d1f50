using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.ComponentModel;
using System.Resources;

namespace STCFG.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Resources.resourceMan, null))
				{
					Resources.resourceMan = new ResourceManager("STCFG.Properties.Resources", typeof(Resources).Assembly);
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		internal static string Str_AnalogInput
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_AnalogInput", Resources.resourceCulture);
			}
		}

		internal static string Str_ASType
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_ASType", Resources.resourceCulture);
			}
		}

		internal static string Str_ClosePos
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_ClosePos", Resources.resourceCulture);
			}
		}

		internal static string Str_CloseSig
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_CloseSig", Resources.resourceCulture);
			}
		}

		internal static string Str_Deadband
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Deadband", Resources.resourceCulture);
			}
		}

		internal static string Str_Duty50
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Duty50", Resources.resourceCulture);
			}
		}

		internal static string Str_InputAnalog
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_InputAnalog", Resources.resourceCulture);
			}
		}

		internal static string Str_InputModbus
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_InputModbus", Resources.resourceCulture);
			}
		}

		internal static string Str_LangEn
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LangEn", Resources.resourceCulture);
			}
		}

		internal static string Str_LangJa
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LangJa", Resources.resourceCulture);
			}
		}

		internal static string Str_Language
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Language", Resources.resourceCulture);
			}
		}

		internal static string Str_LowerPos
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LowerPos", Resources.resourceCulture);
			}
		}

		internal static string Str_LowerSeal
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LowerSeal", Resources.resourceCulture);
			}
		}

		internal static string Str_LowerSealAmount
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LowerSealAmount", Resources.resourceCulture);
			}
		}

		internal static string Str_LowerSealStroke
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LowerSealStroke", Resources.resourceCulture);
			}
		}

		internal static string Str_LowerSig
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LowerSig", Resources.resourceCulture);
			}
		}

		internal static string Str_LowerUpperSeal
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_LowerUpperSeal", Resources.resourceCulture);
			}
		}

		internal static string Str_MAddr
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MAddr", Resources.resourceCulture);
			}
		}

		internal static string Str_MBaud
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MBaud", Resources.resourceCulture);
			}
		}

		internal static string Str_MInputSel
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MInputSel", Resources.resourceCulture);
			}
		}

		internal static string Str_MotorRetart
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MotorRetart", Resources.resourceCulture);
			}
		}

		internal static string Str_MotorReverse
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MotorReverse", Resources.resourceCulture);
			}
		}

		internal static string Str_MotorStart
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MotorStart", Resources.resourceCulture);
			}
		}

		internal static string Str_MParity
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MParity", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg10
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg10", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg11
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg11", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg12
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg12", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg13
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg13", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg14
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg14", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg15
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg15", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg16
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg16", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg17
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg17", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg18
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg18", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg19
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg19", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg2
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg2", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg20
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg20", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg3
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg3", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg4
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg4", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg5
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg5", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg6
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg6", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg7
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg7", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg8
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg8", Resources.resourceCulture);
			}
		}

		internal static string Str_Msg9
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Msg9", Resources.resourceCulture);
			}
		}

		internal static string Str_MStopbit
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MStopbit", Resources.resourceCulture);
			}
		}

		internal static string Str_MTerm
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MTerm", Resources.resourceCulture);
			}
		}

		internal static string Str_MTimeout
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_MTimeout", Resources.resourceCulture);
			}
		}

		internal static string Str_OpenPos
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_OpenPos", Resources.resourceCulture);
			}
		}

		internal static string Str_OpenSig
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_OpenSig", Resources.resourceCulture);
			}
		}

		internal static string Str_ParityEven
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_ParityEven", Resources.resourceCulture);
			}
		}

		internal static string Str_ParityNone
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_ParityNone", Resources.resourceCulture);
			}
		}

		internal static string Str_ParityOdd
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_ParityOdd", Resources.resourceCulture);
			}
		}

		internal static string Str_Position
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Position", Resources.resourceCulture);
			}
		}

		internal static string Str_PositionX
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_PositionX", Resources.resourceCulture);
			}
		}

		internal static string Str_PosSetpoint
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_PosSetpoint", Resources.resourceCulture);
			}
		}

		internal static string Str_RestartTimer
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_RestartTimer", Resources.resourceCulture);
			}
		}

		internal static string Str_SelectCOM
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_SelectCOM", Resources.resourceCulture);
			}
		}

		internal static string Str_Speed
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Speed", Resources.resourceCulture);
			}
		}

		internal static string Str_SteptopType
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_SteptopType", Resources.resourceCulture);
			}
		}

		internal static string Str_StrokeDistance
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_StrokeDistance", Resources.resourceCulture);
			}
		}

		internal static string Str_Tag
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_Tag", Resources.resourceCulture);
			}
		}

		internal static string Str_TimeRatioY
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_TimeRatioY", Resources.resourceCulture);
			}
		}

		internal static string Str_TotalDistance
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_TotalDistance", Resources.resourceCulture);
			}
		}

		internal static string Str_TotalOpeTime
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_TotalOpeTime", Resources.resourceCulture);
			}
		}

		internal static string Str_TotalPowerTime
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_TotalPowerTime", Resources.resourceCulture);
			}
		}

		internal static string Str_UpperPos
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_UpperPos", Resources.resourceCulture);
			}
		}

		internal static string Str_UpperSeal
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_UpperSeal", Resources.resourceCulture);
			}
		}

		internal static string Str_UpperSealAmount
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_UpperSealAmount", Resources.resourceCulture);
			}
		}

		internal static string Str_UpperSealStroke
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_UpperSealStroke", Resources.resourceCulture);
			}
		}

		internal static string Str_UpperSig
		{
			get
			{
				return Resources.ResourceManager.GetString("Str_UpperSig", Resources.resourceCulture);
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}
