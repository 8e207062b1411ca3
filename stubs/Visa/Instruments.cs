// Stand-ins for the bench instruments: a 3458A DMM and a 53220A counter. Every reading is the
// level at the instrument's input.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace VisaBench
{
    /// <summary>
    /// Takes ";"-separated commands. Readings triggered by TRIG SGL wait in memory (FIFO or LIFO);
    /// under TRIG AUTO a reading is taken when the DMM is read. OFORMAT DREAL gives readings as
    /// 8-byte big-endian reals, OFORMAT ASCII as text. DCV, DCI and OHM set a range (a negative one
    /// ranges itself), and a level past 1.2 times the range reads as the overload value 1E+38.
    /// </summary>
    public class Dmm3458A : Instrument
    {
        private readonly List<double> memory = new List<double>();
        private double range = -1;
        private bool lifo;
        private bool dreal;
        private bool autoTrigger = true;

        /// <summary>
        /// The readings each trigger takes, set with NRDGS.
        /// </summary>
        public int ReadingsPerTrigger { get; private set; } = 1;

        public override void Write(string message)
        {
            foreach (var command in message.Split(';').Select(part => part.Trim().ToUpperInvariant()))
            {
                if (command == "ID?")
                {
                    replies.Enqueue("HP3458A\r\n");
                }
                else if (command == "MCOUNT?")
                {
                    replies.Enqueue(memory.Count + "\r\n");
                }
                else if (command == "TRIG SGL")
                {
                    memory.Add(Reading());
                }
                else if (command.StartsWith("NRDGS "))
                {
                    ReadingsPerTrigger = int.Parse(command.Substring(6).Split(',')[0]);
                }
                else if (new[] { "DCV", "DCI", "OHM" }.Contains(command.Split(' ', ',')[0]))
                {
                    range = command.Length > 3 ? double.Parse(command.Substring(4), CultureInfo.InvariantCulture) : -1;
                }
                else if (command.StartsWith("TRIG "))
                {
                    autoTrigger = command == "TRIG AUTO";
                }
                else if (command.StartsWith("OFORMAT "))
                {
                    dreal = command == "OFORMAT DREAL";
                }
                else if (command.StartsWith("MEM "))
                {
                    lifo = command == "MEM LIFO";
                    memory.Clear();
                }
            }
        }

        public override byte[] Talk()
        {
            if (replies.Count > 0)
            {
                return base.Talk();
            }
            if (memory.Count > 0)
            {
                int index = lifo ? memory.Count - 1 : 0;
                double reading = memory[index];
                memory.RemoveAt(index);
                return Format(reading);
            }
            return autoTrigger ? Format(Reading()) : null;
        }

        private double Reading() => range >= 0 && Math.Abs(Input) > range * 1.2 ? 1E+38 : Input;

        private byte[] Format(double reading)
        {
            if (!dreal)
            {
                return Encoding.ASCII.GetBytes(reading.ToString("E", CultureInfo.InvariantCulture) + "\r\n");
            }
            var bytes = new byte[8];
            BinaryPrimitives.WriteDoubleBigEndian(bytes, reading);
            return bytes;
        }
    }

    /// <summary>
    /// INIT arms the counter, each *TRG then takes a reading, and R? answers the readings taken
    /// since as a definite-length block ("#", the count of length digits, the length, the data).
    /// </summary>
    public class Counter53220A : Instrument
    {
        private readonly List<double> readings = new List<double>();
        private bool armed;

        public override void Write(string message)
        {
            string command = message.Trim().ToUpperInvariant();
            if (command == "*IDN?")
            {
                replies.Enqueue("Keysight Technologies,53220A,SIM0001,1.0\n");
            }
            else if (command == "*RST" || command == "INIT")
            {
                armed = command == "INIT";
                readings.Clear();
            }
            else if (command == "*TRG" && armed)
            {
                readings.Add(Input);
            }
            else if (command == "R?")
            {
                string data = string.Join(",", readings.Select(reading => reading.ToString("E15", CultureInfo.InvariantCulture)));
                readings.Clear();
                replies.Enqueue(string.Format("#{0}{1}{2}\n", data.Length.ToString().Length, data.Length, data));
            }
        }
    }
}
