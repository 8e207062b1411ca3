using System;
using System.Linq;
using NationalInstruments.Visa;
using Ivi.Visa;



namespace Ixvotor.User.Program
{
    public class NiVisaComms
    {
        public enum Dmm3458AMeasureMode
        {
            VOLT,
            CURR,
            RES,
            INIT,
            STBY
        }

        private NationalInstruments.Visa.ResourceManager rm;
        private NationalInstruments.Visa.MessageBasedSession mbs;
        public string exceptionTrace;


        /// <summary>
        /// Status whether instrument is connected
        /// </summary>
        private bool connected;

        /// <summary>
        /// Status whether instrument is setup
        /// </summary>
        private bool isSetup;

        /// <summary>
        /// Current measure mode of the instrument
        /// </summary>
        private Dmm3458AMeasureMode currentMode;

        /// <summary>
        /// Constructor
        /// </summary>
        public NiVisaComms()
        {
            this.exceptionTrace = string.Empty;
            this.connected = false;
            this.isSetup = false;
            this.currentMode = Dmm3458AMeasureMode.STBY;
        }

        /// <summary>
        /// Init the instrument
        /// </summary>
        /// <param name="deviceAddress">Instrument IP address/COM port</param>
        /// <returns>Return true if the instrument connected. Otherwise, false</returns>
        public bool Init(string deviceAddress)
        {
            // The resource manager is created again on each Init, after the earlier session and
            // resource manager are disposed.
            ResourceOpenStatus status;
            try
            {
                this.mbs?.Dispose();
                this.rm?.Dispose();
                this.rm = new NationalInstruments.Visa.ResourceManager();
                this.mbs = (NationalInstruments.Visa.MessageBasedSession)rm.Open(deviceAddress, AccessModes.None, 1000, out status);
                this.mbs .TerminationCharacterEnabled = true;
                // The mode is set to INIT before the status check, so after a failed open Setup
                // can still pass its STBY test but connected stays false.
                this.currentMode = Dmm3458AMeasureMode.INIT;
                // Check whether the instrument is in communication
                if (status == ResourceOpenStatus.Success)
                {
                    this.mbs.FormattedIO.WriteLine("ID?");
                    string response = this.mbs.FormattedIO.ReadLine();
                    if (response.IndexOf("3458A") < 0)
                    {
                        this.connected = false;
                        return false;
                    }
                    this.connected = true;
                    return true;
                }
                else
                {
                    // Failed to connect
                    this.connected = false;
                    return false;
                }
            }
            catch (Exception exp)
            {
                this.exceptionTrace = exp.StackTrace;
                this.connected = false;
                return false;
            }
        }


		/// <summary>
		/// Setup the instrument
		/// </summary>
		/// <param name="mode">Measurement mode (volt/curr/res)</param>
		/// <param name="range">Measurement range</param>
		/// <param name="nplc">Number of power line cycle of actual measurement (resolution)</param>
		/// <returns>Return true if the instrument is setup. Otherwise, false</returns>
		public bool Setup(Dmm3458AMeasureMode mode, double range = -1.0, double nplc = 0.04)
		{
			try
			{
				// STBY holds only until the first Init; after that the connected flag decides.
				if (!this.connected || this.currentMode == Dmm3458AMeasureMode.STBY)
				{
					// Instrument is not connect
					return false;
				}
				// currentMode is never set to the requested mode, so this test always holds after
				// Init and every call sends the full setup again.
				if (this.currentMode == Dmm3458AMeasureMode.INIT || this.currentMode != mode)
				{
					// F2 rounds nplc, so the default 0.04 goes out as "NPLC 0.04", while 0.005
					// would become 0.01.
					String modeString = string.Format("NPLC {0:F2}", nplc);
					String rangeString;

					// Metering mode
					switch (mode)
					{
						case Dmm3458AMeasureMode.VOLT:
							// The default range of -1 is sent as "DCV,-1.00".
							rangeString = string.Format("DCV,{0:F2}", range);
							break;
						case Dmm3458AMeasureMode.CURR:
							// F8 keeps current ranges such as 0.001 A, which F2 would round to 0.
							rangeString = string.Format("DCI,{0:F8}", range);
							break;
						case Dmm3458AMeasureMode.RES:
							rangeString = string.Format("OHM,{0:F2}", range);
							break;
						default:
							return false;
					}


					this.mbs.FormattedIO.WriteLine("PRESET NORM");				
					this.mbs.FormattedIO.WriteLine("DISP OFF");				
					this.mbs.FormattedIO.WriteLine("BEEP OFF");
					this.mbs.FormattedIO.WriteLine("TARM AUTO");
					// TRIG HOLD stops readings until TriggerSingleMeasure sends TRIG SGL.
					this.mbs.FormattedIO.WriteLine("TRIG HOLD");
					this.mbs.FormattedIO.WriteLine("NRDGS 1,AUTO");
					this.mbs.FormattedIO.WriteLine("MFORMAT DREAL");
					// OFORMAT DREAL returns each reading as 8 raw bytes, which is why reads below
					// use RawIO rather than text parsing.
					this.mbs.FormattedIO.WriteLine("OFORMAT DREAL");
					this.mbs.FormattedIO.WriteLine("MEM FIFO");
					this.mbs.FormattedIO.WriteLine(modeString);
					this.mbs.FormattedIO.WriteLine(rangeString);
					this.mbs.FormattedIO.WriteLine("AZERO OFF");
					this.mbs.FormattedIO.WriteLine("ARANGE OFF");
					// END ALWAYS asserts EOI on every reading, so a RawIO read finishes after each
					// 8-byte value.
					this.mbs.FormattedIO.WriteLine("END ALWAYS");

					
				}
				this.isSetup = true;
				return true;
			}
			catch (Exception exp)
			{
				this.exceptionTrace = exp.StackTrace;	
				return false;
			}
		}
		/// <summary>
		/// Trigger a single measure
		/// </summary>
		/// <returns>Return true if the trigger command success. Otherwise, false.</returns>
		public bool TriggerSingleMeasure()
		{
			try
			{
				this.mbs.FormattedIO.WriteLine("TRIG SGL");				
			}
			catch (Exception exp)
			{
				this.exceptionTrace = exp.StackTrace;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Receive the single data.
		/// </summary>
		/// <returns>Receive the data from instrument. Otherwise, return double.MinValue</returns>
		public double SingleRead()
		{
			try
			{
		
				byte[] raw = this.mbs.RawIO.Read(8);
				Array.Reverse(raw);
				return BitConverter.ToDouble(raw, 0);
			}
			catch (Exception exp)
			{
				this.exceptionTrace = exp.StackTrace;
				return double.MinValue;
			}
		}

        /// <summary>
        /// Receive multiple data.
        /// </summary>
        /// <returns>Receive the data from instrument. Otherwise, return null</returns>
        public double[] MultiRead(int count)
        {
            try
            {
                this.mbs.FormattedIO.WriteLine("MCOUNT?");				
                // MCOUNT? gives the number of readings stored, and the count is cut to it, so the
                // array holds only readings taken.
                int mc = int.Parse(this.mbs.FormattedIO.ReadLine());
                
                if (mc < count)
                {
                    count = mc;
                }
                double[] readings = new double[count];
                for (int i = 0; i < count; i++)
                {
                    byte[] raw = this.mbs.RawIO.Read(8);
                    // A raw read may return fewer than 8 bytes, so reading continues until one
                    // full double has arrived.
                    while (raw.Length < 8)
                    {
                        int remain = 8 - raw.Length;
                        byte[] additional = this.mbs.RawIO.Read(remain);
                        raw = raw.Concat(additional).ToArray();
                    }
                    Array.Reverse(raw);
                    readings[i] = BitConverter.ToDouble(raw, 0);
                }

                return readings;
            }
            catch (Exception exp)
            {
                this.exceptionTrace = exp.StackTrace;
                return null;
            }
        }

        /// <summary>
        /// Clear receive memory storage of instrument.
        /// </summary>
        /// <returns>Return true if the clear memory command success. Otherwise, false.</returns>
		public bool ClearReadingMemory()
		{
			try
			{
				// Putting the trigger on hold first stops new readings; MEM FIFO then clears the
				// stored ones.
				this.mbs.FormattedIO.WriteLine("TRIG HOLD");
				this.mbs.FormattedIO.WriteLine("MEM FIFO");
			}
			catch (Exception exp)
			{
				this.exceptionTrace = exp.StackTrace;
				return false;
			}
			return true;
		}

		public bool ResetInstrument()
		{
			try
			{
				this.mbs.FormattedIO.WriteLine("RESET");
			}
			catch (Exception exp)
			{
				this.exceptionTrace = exp.StackTrace;
				return false;
			}
			return true;
		}
	}
}
