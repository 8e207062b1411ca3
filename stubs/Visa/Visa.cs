// Stand-in for the VISA libraries: the message-based sessions and the visa32 calls that the
// instrument drivers use, over the bench's instruments.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Ivi.Visa;
using VisaBench;

namespace Ivi.Visa
{
    public enum ResourceOpenStatus { Success }

    public enum AccessModes { None }
}

namespace NationalInstruments.Visa
{
    /// <summary>
    /// The resource manager and its sessions hold no handle here, so disposing them releases nothing.
    /// </summary>
    public class ResourceManager : IDisposable
    {
        public MessageBasedSession Open(string resourceName, AccessModes accessModes, int openTimeout, out ResourceOpenStatus openStatus)
        {
            var instrument = Bench.Find(resourceName) ?? throw new ArgumentException("No instrument answers at " + resourceName);
            openStatus = ResourceOpenStatus.Success;
            return new MessageBasedSession(new BusSession(instrument));
        }

        public void Dispose()
        {
        }
    }

    public class MessageBasedSession : IDisposable
    {
        private readonly BusSession bus;

        internal MessageBasedSession(BusSession bus)
        {
            this.bus = bus;
            FormattedIO = new FormattedIO(bus);
            RawIO = new RawIO(bus);
        }

        public bool TerminationCharacterEnabled
        {
            get => bus.TermCharEnabled;
            set => bus.TermCharEnabled = value;
        }

        public FormattedIO FormattedIO { get; }
        public RawIO RawIO { get; }

        public void Dispose()
        {
        }
    }

    public class FormattedIO
    {
        private readonly BusSession bus;

        internal FormattedIO(BusSession bus)
        {
            this.bus = bus;
        }

        public void WriteLine(string text) => bus.Write(text + "\n");

        public string ReadLine() => Encoding.ASCII.GetString(bus.Read(int.MaxValue, true)).TrimEnd('\r', '\n');
    }

    public class RawIO
    {
        private readonly BusSession bus;

        internal RawIO(BusSession bus)
        {
            this.bus = bus;
        }

        public byte[] Read(int count) => bus.Read(count, bus.TermCharEnabled);
    }
}

public static class visa32
{
    public const int VI_ATTR_TERMCHAR = 1;
    public const int VI_ATTR_TERMCHAR_EN = 2;
    public const int VI_ATTR_TMO_VALUE = 3;
    private const int Success = 0;
    private const int Failure = -1;
    private static readonly Dictionary<int, BusSession> sessions = new Dictionary<int, BusSession>();
    private static readonly Dictionary<int, List<int>> resourceManagers = new Dictionary<int, List<int>>();
    private static int lastHandle;

    public static int viOpenDefaultRM(out int sesn)
    {
        sesn = ++lastHandle;
        resourceManagers[sesn] = new List<int>();
        return Success;
    }

    public static int viOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
    {
        var instrument = Bench.Find(viDesc);
        vi = instrument == null ? 0 : ++lastHandle;
        if (instrument == null)
        {
            return Failure;
        }
        sessions[vi] = new BusSession(instrument);
        resourceManagers[sesn].Add(vi);
        return Success;
    }

    /// <summary>
    /// Closes a session, or a resource manager with every session opened through it.
    /// </summary>
    public static int viClose(int vi)
    {
        if (resourceManagers.Remove(vi, out var opened))
        {
            opened.ForEach(session => sessions.Remove(session));
            return Success;
        }
        return sessions.Remove(vi) ? Success : Failure;
    }

    /// <summary>
    /// Sets the termination character or its enable; the stand-in never waits, so it keeps no time-out.
    /// </summary>
    public static int viSetAttribute(int vi, int attrName, int attrValue)
    {
        if (!sessions.TryGetValue(vi, out var session))
        {
            return Failure;
        }
        if (attrName == VI_ATTR_TERMCHAR)
        {
            session.TermChar = (byte)attrValue;
        }
        else if (attrName == VI_ATTR_TERMCHAR_EN)
        {
            session.TermCharEnabled = attrValue != 0;
        }
        return Success;
    }

    public static int viPrintf(int vi, string writeFmt)
    {
        if (!sessions.TryGetValue(vi, out var session))
        {
            return Failure;
        }
        session.Write(writeFmt);
        return Success;
    }

    /// <summary>
    /// "%lf" reads one number.
    /// </summary>
    public static int viScanf(int vi, string readFmt, out double arg)
    {
        arg = 0;
        try
        {
            arg = sessions[vi].ReadNumber();
            return Success;
        }
        catch (Exception)
        {
            return Failure;
        }
    }

    /// <summary>
    /// "%NT" reads at most N characters to the end of the message, "%Nt" to the termination
    /// character; both keep the character they stop at.
    /// </summary>
    public static int viScanf(int vi, string readFmt, StringBuilder arg)
    {
        var format = Regex.Match(readFmt, @"^%(\d+)([tT])$");
        try
        {
            byte[] text = sessions[vi].Read(int.Parse(format.Groups[1].Value), format.Groups[2].Value == "t");
            arg.Append(Encoding.ASCII.GetString(text));
            return Success;
        }
        catch (Exception)
        {
            return Failure;
        }
    }
}
