// Stand-in for the instrument bus behind the VISA libraries: the bench says which instrument
// answers at which resource name, and a session carries messages between the controller and it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace VisaBench
{
    public static class Bench
    {
        private static readonly Dictionary<string, Instrument> instruments = new Dictionary<string, Instrument>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Puts the instrument on the bus at the resource name, in place of one attached there before.
        /// </summary>
        public static void Attach(string resourceName, Instrument instrument) => instruments[resourceName] = instrument;

        internal static Instrument Find(string resourceName) => instruments.GetValueOrDefault(resourceName);
    }

    public abstract class Instrument
    {
        protected readonly Queue<string> replies = new Queue<string>();

        /// <summary>
        /// The level at the instrument's input, which each reading takes.
        /// </summary>
        public double Input { get; set; }

        /// <summary>
        /// Takes one message from the controller.
        /// </summary>
        public abstract void Write(string message);

        /// <summary>
        /// Gives the next message when the instrument is addressed to talk, or null when it has none.
        /// </summary>
        public virtual byte[] Talk() => replies.Count > 0 ? Encoding.ASCII.GetBytes(replies.Dequeue()) : null;
    }

    internal class BusSession
    {
        private readonly Instrument instrument;
        private readonly List<byte> unread = new List<byte>();

        public BusSession(Instrument instrument)
        {
            this.instrument = instrument;
        }

        public byte TermChar { get; set; } = (byte)'\n';
        public bool TermCharEnabled { get; set; }

        /// <summary>
        /// Each line of the text goes to the instrument as one message.
        /// </summary>
        public void Write(string text)
        {
            foreach (var line in text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Length > 0))
            {
                instrument.Write(line);
            }
        }

        /// <summary>
        /// Reads at most count bytes of the current message, up to and with the termination
        /// character when stopAtTermChar is set. A read never runs past the end of a message.
        /// </summary>
        public byte[] Read(int count, bool stopAtTermChar)
        {
            Fill();
            int length = Math.Min(count, unread.Count);
            int term = unread.IndexOf(TermChar);
            if (stopAtTermChar && term >= 0 && term < length)
            {
                length = term + 1;
            }
            return Take(length);
        }

        /// <summary>
        /// Skips white space, then reads one number and leaves what follows it.
        /// </summary>
        public double ReadNumber()
        {
            do
            {
                Fill();
                Take(unread.TakeWhile(b => char.IsWhiteSpace((char)b)).Count());
            }
            while (unread.Count == 0);
            byte[] number = Take(unread.TakeWhile(b => "+-.0123456789Ee".IndexOf((char)b) >= 0).Count());
            return double.Parse(Encoding.ASCII.GetString(number), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private void Fill()
        {
            if (unread.Count == 0)
            {
                unread.AddRange(instrument.Talk() ?? throw new TimeoutException("The instrument has nothing to send."));
            }
        }

        private byte[] Take(int count)
        {
            byte[] bytes = unread.GetRange(0, count).ToArray();
            unread.RemoveRange(0, count);
            return bytes;
        }
    }
}
