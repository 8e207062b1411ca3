using System;
using System.Collections.Generic;
using System.Text;
namespace			Ixvotor.User.Program
{
	public class KeysightDMM3458A
	{
		public enum KeysightMeasMode
		{
			VOLT,
			CURR,
			RES,
			INIT
		}
		public class Globals
		{
			public static int videfaultRM;
			public static int vi;
			public static int errorStatus;
			public static bool connected = false;
		}

		/// <summary>
		/// Setup is skipped while the mode, range and count match the last ones sent, so a reading
		/// costs only one read.
		/// </summary>
		private bool GlobalSetup = false;
		private KeysightMeasMode PresentMode;
		private double PresentRange;
		private int PresentCount;

		public bool InitDMM(string address)
		{
			try
			{
				string addr = address.ToUpper();
				if (addr.Length < 5)
				{
					Globals.connected = false;
					return false;
				}

				if (Globals.connected)
				{
					Globals.errorStatus = visa32.viClose(Globals.vi);
				}
				// The earlier resource manager is closed, with any session still open through it.
				Globals.errorStatus = visa32.viClose(Globals.videfaultRM);

				Globals.errorStatus = visa32.viOpenDefaultRM(out Globals.videfaultRM);
				Globals.errorStatus = visa32.viOpen(Globals.videfaultRM, addr, 0, 0, out Globals.vi);
				if (Globals.errorStatus < 0)
				{
					Globals.connected = false;
					return false;
				}
				// The 3458A ends its replies with CR, so reads stop at character 13 rather than at
				// a newline.
				Globals.errorStatus = visa32.viSetAttribute(Globals.vi, visa32.VI_ATTR_TERMCHAR, 13);	// SET TERMINATION CHARACTER (CR)
				Globals.errorStatus = visa32.viSetAttribute(Globals.vi, visa32.VI_ATTR_TERMCHAR_EN, 1);	// ENABLE TERMINATION CHARACTER.
				Globals.errorStatus = visa32.viSetAttribute(Globals.vi, visa32.VI_ATTR_TMO_VALUE, 2000);	// SET TIME-OUT 2S
				SendCmd("ID?");
				if (GetData().IndexOf("3458A") < 0)
				{
					Globals.connected = false;
					return false;
				}
				Globals.connected = true;

				// INIT matches no mode passed to Setup, so after a reconnect the first measurement
				// always sends the full setup.
				PresentMode = KeysightMeasMode.INIT;
				PresentRange = 0;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// If the measurement mode is init or the range change, registry is required only when it is called.
		/// </summary>
		/// <param name="count">Number of measurements (2 ~ max)</param>
		/// <param name="funcMode">Measurement Functions</param>
		/// <returns></returns>
		public double GetDmmMeasureData(KeysightMeasMode funcMode, int count = 1, double range = 0)
		{
			if (!Globals.connected)
			{
				return 0;
			}


			if (!Setup(count, funcMode, range))
			{
				return 0;
			}

			return ReturnReadings(funcMode, range);
		}

		private bool Setup(int count, KeysightMeasMode funcMode, double range)
		{
			try
			{
				// Reconnecting resets PresentMode but not GlobalSetup, so the INIT mode is what
				// forces setup again.
				if (!GlobalSetup || PresentMode != funcMode || PresentRange != range || PresentCount != count)
				{
					var cmds = "PRESET NORM;";		// REASSIGN THE PARAMETER DEFAULT
					// With NRDGS n, AUTO, each trigger takes n readings. MATH STAT then lets one
					// averaged value be read back.
					cmds += "NRDGS " + count.ToString() + ",AUTO;";		// MANY READINGS THE PER TRIGGER EVENTS
					cmds += "MEM LIFO;";				// LIFO OF THE MEASURE
					cmds += "MFORMAT DREAL;";			// DATA SENDING FORMAT
					cmds += "OFORMAT ASCII;";			// DATA SENDING FORMAT
					cmds += "MATH STAT;";				// SYSTEM STATISTICS FUNCTION AVERAGE
					cmds += "AZERO OFF;";
					// ARANGE ONCE picks a range once, after the fixed range given below.
					cmds += "ARANGE ONCE;";

					// SETTING THE RANGE
					switch (funcMode)
					{
						case KeysightMeasMode.VOLT:
							// F8 writes the range with eight decimals, so 10 becomes "DCV
							// 10.00000000".
							cmds += string.Format("DCV {0:F8};", range);
							break;
						case KeysightMeasMode.CURR:
							cmds += string.Format("DCI {0:F8};", range);
							break;
						case KeysightMeasMode.RES:
							cmds += string.Format("OHM {0:F8};", range);
							break;
						default:
							return false;
					}

					cmds += "NPLC 5;";				
					cmds += "TARM AUTO;";
					cmds += "TRIG AUTO;";
					cmds += "BEEP OFF;";
					cmds += "DISP OFF;";
					

					// Setup counts as done only when SendCmd succeeds, so after a failed send the
					// next call sends it again.
					PresentMode = funcMode;
					PresentRange = range;
					PresentCount = count;
					GlobalSetup = SendCmd(cmds);			// MUST BE SETUP ONLY ONCE!!! OR IN THE PROCESS, CHANGE THE RANGE OR MODE

					return GlobalSetup;
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;    // 이미 설정이 되어 있고 변경할 필요가 없다.
		}

		private double ReturnReadings(KeysightMeasMode funcMode, double range = 0)
		{
			try
			{
				Globals.errorStatus = visa32.viSetAttribute(Globals.vi, visa32.VI_ATTR_TMO_VALUE, 2000);	// SET TIME-OUT 2S
				double readData;
				// Readings come back as ASCII (OFORMAT ASCII), so %lf parses one number. A failed
				// scan leaves readData at 0.
				Globals.errorStatus = visa32.viScanf(Globals.vi, "%lf", out readData);	// GET DATA.
  

				return readData;
			}
			catch (Exception)
			{
				return 0;
			}
		}
		
		private bool SendCmd(String Cmds)
		{
			try
			{
				Globals.errorStatus = visa32.viPrintf(Globals.vi, Cmds + "\n");
				if (Globals.errorStatus < 0)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private string GetData()
		{
			var reply = new StringBuilder(2048);

			try
			{
				Globals.errorStatus = visa32.viScanf(Globals.vi, "%2048t", reply);
				if (Globals.errorStatus < 0)
				{
					return null;
				}

				// This removes the trailing terminator character. An empty reply would throw here,
				// and the catch then returns null.
				return reply.ToString().Remove(reply.ToString().Length - 1, 1);
			}
			catch (Exception )
			{
				return null;
			}
		}
	}
}
