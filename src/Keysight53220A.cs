/*
 * Drives a 53220A counter over VISA to take frequency readings. The session handles and the
 * connection flag live in the static nested Globals, so every instance shares one session.
 * InitDMM53220A must run first: it opens the session, checks the identity reply and sends the
 * setup batch that arms a bus-triggered run. After that, each InitMeasure sends a software trigger
 * and GetDmm53220AMeasureData polls for the result through ReturnReadings. ChangeLevel resends the
 * whole setup with a new input threshold, and CloseDMM53220A releases the session.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Ixvotor.User.Program
{
    public class Keysight53220A
    {
        /// <summary>
        ///  Meas Function Enum.
        /// </summary>
        public enum KeysightMeasMode
        {
            FREQ,
            INIT
        }
        public bool InitDMM53220A(string address, KeysightMeasMode funcMode)
        {
            try
            {
                string addr = address.ToUpper();
                // Addresses shorter than five characters are rejected before any VISA call is
                // made, and the connection flag is left false.
                if (addr.Length < 5)
                {
                    Globals.connected = false;
                    return false;
                }

                // An earlier session is closed first, so reopening does not leave two handles on
                // the same static Globals.vi. Closing the earlier resource manager also closes a
                // session that a failed init left open.
                if (Globals.connected)
                {
                    Globals.errorStatus = visa32.viClose(Globals.vi);
                }
                Globals.errorStatus = visa32.viClose(Globals.videfaultRM);

                Globals.errorStatus = visa32.viOpenDefaultRM(out Globals.videfaultRM);
                // The status from viOpenDefaultRM is overwritten here, so only the viOpen status
                // decides the check below.
                Globals.errorStatus = visa32.viOpen(Globals.videfaultRM, addr, 0, 0, out Globals.vi);
                if (Globals.errorStatus < 0)
                {
                    Globals.connected = false;
                    return false;
                }
                SendCmd("*IDN?");
                // The identity reply must contain the model string. GetData returns null on a
                // failed read, which throws here and sends control to the catch, so the method
                // returns false.
                if (GetData().IndexOf("53220A") < 0)
                {
                    Globals.connected = false;
                    return false;
                }

                // The flag is set before Setup runs, so a failed setup leaves connected true while
                // this method returns false.
                Globals.connected = true;

                return Setup(funcMode);

            }
            catch (Exception)
            {
                return false;
            }
        }
        public double GetDmm53220AMeasureData(int count = 1)
        {
        
            // When not connected this returns 0; the negative values -1, -2 and -3 come only from
            // ReturnReadings.
            if (!Globals.connected)
            {
                return 0d;
            }

            return ReturnReadings();

        }
        private bool Setup(KeysightMeasMode funcMode)
        {
            try
            {
            
                var cmds = String.Empty;

               

                // *RST and *CLS start from the default state, so every setting that follows is
                // reapplied in full on each call.
                cmds += "*RST\n";
                cmds += "*CLS\n";
                cmds += "STAT:PRES\n";
                cmds += "CONF:FREQ\n";
                cmds += "INP:COUP DC\n";
                cmds += "INP:LEV 2\n";
                cmds += "INP:SLOP NEG\n";
                cmds += "SYST:BEEP:STAT OFF\n";
                cmds += "FREQ:GATE:SOUR TIME\n";
                // A 0.0001 s gate gives each reading a 100 µs measuring window.
                cmds += "FREQ:GATE:TIME .0001\n";
                // With bus triggering and a trigger count of 100000, the single INIT at the end
                // arms the counter for many *TRG commands from InitMeasure, one reading each.
                cmds += "TRIG:SOUR BUS\n";
                cmds += "TRIG:COUN 100000\n";
                cmds += "SAMP:COUN 1\n";
                cmds += "INIT\n";


                return SendCmd(cmds);
            }
            catch (Exception)
            {
                return false;
            }
        }
        private double ReturnReadings()
        {
            var reply = new StringBuilder(2048);
            var timeoutCount = 0;
            var count = 0;
            while (true)
            {

                try
                {
                    // Each pass asks for the readings held so far. The reply is a definite-length
                    // block: '#', one digit giving the length of the byte count, then the byte
                    // count, then the data.
                    SendCmd("R?");

                    // The %T format reads up to 2048 characters into reply. A failed read, such as
                    // no reply within the VISA time-out, leaves reply empty and is reported as -2.
                    Globals.errorStatus = visa32.viScanf(Globals.vi, "%2048T", reply);
                    if (Globals.errorStatus < 0)
                        return -2;
                }
                catch (Exception)
                {
                    return -2;
                }

                if (reply[0] != '#')
                    return -1;

                // For "#215+1.00000000E+06", digits is 2, bytes is 15, and the value is parsed
                // from index 4 on. A reply of "#10" has zero bytes, so the loop asks again.
                var digits = int.Parse(reply[1].ToString());
                var bytes = int.Parse(reply.ToString().Substring(2, digits));
                if (bytes > 0)
                    return double.Parse(reply.ToString().Substring(2 + digits));

                // After ten empty replies the loop pauses one second; after five such pauses,
                // which is 50 empty replies, the method returns -3.
                count++;
                if (count >= 10)
                {
                   Thread.Sleep(1000);
                    timeoutCount++;
                    count = 0;
                }

                if (timeoutCount >= 5)
                    return -3;
            }
        }
    
        private bool SendCmd(String Cmds)
        {
            try
            {
                // A newline is added to every command batch before it is written.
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
        public bool CloseDMM53220A()
        {
            // Only the session is closed here; the resource manager stays open until the next init
            // closes it.
            Globals.errorStatus = visa32.viClose(Globals.vi);
            Globals.connected = false;
            return true;
        }
        private string GetData()
        {
            var reply = new StringBuilder(2048);

            try
            {
                Globals.errorStatus = visa32.viScanf(Globals.vi, "%2048T", reply);
                if (Globals.errorStatus < 0)
                {
                    return null;
                }

                // The last character, the read terminator, is dropped from the reply.
                return reply.ToString().Remove(reply.ToString().Length - 1, 1);
            }
            catch (Exception)
            {
                return null;
            }

        }
        public bool InitMeasure()
        {
                // Each *TRG takes one reading under the bus trigger that Setup configured, and
                // GetDmm53220AMeasureData then fetches it.
                return SendCmd("*TRG\n");
        }
        public bool ChangeLevel(String level)
        {

            var cmds = String.Empty;



            cmds += "*RST\n";
            cmds += "*CLS\n";
            cmds += "STAT:PRES\n";
            cmds += "CONF:FREQ\n";
            cmds += "INP:COUP DC\n";
            // The caller's level is written into the command as given, so "1.5" becomes INP:LEV
            // 1.5; every other line matches Setup.
            cmds += "INP:LEV " + level + "\n";
            cmds += "INP:SLOP NEG\n";
            cmds += "SYST:BEEP:STAT OFF\n";
            cmds += "FREQ:GATE:SOUR TIME\n";
            cmds += "FREQ:GATE:TIME .0001\n";
            cmds += "TRIG:SOUR BUS\n";
            cmds += "TRIG:COUN 100000\n";
            cmds += "SAMP:COUN 1\n";
            cmds += "INIT\n";


            return SendCmd(cmds);
        }
        public class Globals
        {
            /// <summary>
            /// These fields are static, so their state is shared by all instances, and errorStatus
            /// holds the status of the latest VISA call.
            /// </summary>
            public static int videfaultRM;
            public static int vi;
            public static int errorStatus;
            public static bool connected = false;

        }
    }
}
