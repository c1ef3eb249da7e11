/*
 * Wraps the platform's serial device behind one set of line settings held as properties. Create
 * picks the implementation, and the settings only reach the device when ApplySettings or
 * ApplyLines runs. Open applies the data settings but neither implementation drives DTR or RTS
 * while opening, so ApplyLines must be called after Open. Read reports a timeout by returning 0,
 * while Write reports it by throwing TimeoutException. DataReceived is raised only from the
 * System.IO.Ports port's own event.
 */
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace Telbetor.Hal.MultiPlatform;

/// <summary>
/// The operating system's serial device under SerialPortMultiPlatform: System.IO.Ports on
/// Windows, the POSIX terminal interface on Unix (where the System.IO.Ports of Mono cannot open a
/// device without modem lines, such as a pseudo-terminal).
/// </summary>
internal abstract class SerialLine : IDisposable
{
    /// <summary>
    /// On .NET, Environment.OSVersion.Platform reports Unix on Linux and macOS alike, so both get
    /// UnixSerialLine; every other platform gets PortsSerialLine.
    /// </summary>
    public static SerialLine Create()
    {
        return Environment.OSVersion.Platform == PlatformID.Unix ? new UnixSerialLine() : new PortsSerialLine();
    }

    public event SerialDataReceivedEventHandler DataReceived;

    public string PortName { get; set; } = string.Empty;

    public int BaudRate { get; set; } = 9600;

    public int DataBits { get; set; } = 8;

    /// <summary>
    /// Parity and Handshake start at their zero enum values, both None, so a new line is set to
    /// 9600 baud, 8 data bits, no parity, one stop bit and no handshake.
    /// </summary>
    public Parity Parity { get; set; }

    public StopBits StopBits { get; set; } = StopBits.One;

    public Handshake Handshake { get; set; }

    /// <summary>
    /// DtrEnable and RtsEnable are only stored here; they reach the device through ApplyLines.
    /// </summary>
    public bool DtrEnable { get; set; }

    public bool RtsEnable { get; set; }

    public bool DiscardNull { get; set; }

    public abstract bool IsOpen { get; }

    public abstract int BytesToRead { get; }

    public abstract void Open();

    /// <summary>
    /// Applies the data settings (rate, bits, parity, stop bits, handshake).
    /// </summary>
    public abstract void ApplySettings();

    /// <summary>
    /// Drives DTR and RTS; throws IOException on a device without modem lines.
    /// </summary>
    public abstract void ApplyLines();

    /// <summary>
    /// Reads what has come, waiting at most timeout ms (-1 without limit) for the first byte;
    /// 0 when nothing came.
    /// </summary>
    public abstract int Read(byte[] buffer, int offset, int count, int timeout);

    /// <summary>
    /// Throws TimeoutException when the bytes cannot be sent within timeout ms (-1 without limit).
    /// </summary>
    public abstract void Write(byte[] buffer, int offset, int count, int timeout);

    public abstract void Discard(bool output, bool input);

    public abstract void Flush();

    public abstract void Close();

    /// <summary>
    /// Disposing closes only an open line, so a second Dispose does nothing.
    /// </summary>
    public void Dispose()
    {
        if (IsOpen)
        {
            Close();
        }
    }

    /// <summary>
    /// The sender is passed on unchanged, so handlers see the System.IO.Ports port as the sender,
    /// not this SerialLine.
    /// </summary>
    protected void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        DataReceived?.Invoke(sender, e);
    }
}

/// <summary>
/// System.IO.Ports.SerialPort.
/// </summary>
internal sealed class PortsSerialLine : SerialLine
{
    private readonly System.IO.Ports.SerialPort m_Port = new System.IO.Ports.SerialPort();

    /// <summary>
    /// The handler is attached once per object, so events keep being forwarded across repeated Open
    /// and Close calls on the same line.
    /// </summary>
    public PortsSerialLine()
    {
        m_Port.DataReceived += OnDataReceived;
    }

    public override bool IsOpen => m_Port.IsOpen;

    public override int BytesToRead => m_Port.BytesToRead;

    public override void Open()
    {
        m_Port.PortName = PortName;
        // RTS is left to the handshake while opening, so no modem line is driven before the
        // settings are applied.
        m_Port.Handshake = Handshake.RequestToSend;
        m_Port.Open();
        // This replaces the temporary RequestToSend handshake with the configured one; DTR and RTS
        // stay as they are until ApplyLines runs.
        ApplySettings();
    }

    public override void ApplySettings()
    {
        m_Port.BaudRate = BaudRate;
        m_Port.DataBits = DataBits;
        m_Port.Parity = Parity;
        m_Port.StopBits = StopBits;
        m_Port.Handshake = Handshake;
        m_Port.DiscardNull = DiscardNull;
    }

    public override void ApplyLines()
    {
        m_Port.DtrEnable = DtrEnable;
        // System.IO.Ports throws InvalidOperationException when RtsEnable is set while the
        // handshake controls RTS, so RTS is left alone under both RTS handshakes.
        if (Handshake != Handshake.RequestToSend && Handshake != Handshake.RequestToSendXOnXOff)
        {
            m_Port.RtsEnable = RtsEnable;
        }
    }

    public override int Read(byte[] buffer, int offset, int count, int timeout)
    {
        // A negative timeout means wait without limit; 0 is kept as 0.
        m_Port.ReadTimeout = timeout < 0 ? System.IO.Ports.SerialPort.InfiniteTimeout : timeout;
        try
        {
            return m_Port.Read(buffer, offset, count);
        }
        catch (TimeoutException)
        {
            // A timeout with nothing received gives 0, the same result UnixSerialLine returns when
            // its poll runs out.
            return 0;
        }
    }

    public override void Write(byte[] buffer, int offset, int count, int timeout)
    {
        m_Port.WriteTimeout = timeout < 0 ? System.IO.Ports.SerialPort.InfiniteTimeout : timeout;
        // The TimeoutException from System.IO.Ports is not caught, matching the base contract for
        // Write.
        m_Port.Write(buffer, offset, count);
    }

    public override void Discard(bool output, bool input)
    {
        if (output)
        {
            m_Port.DiscardOutBuffer();
        }
        if (input)
        {
            m_Port.DiscardInBuffer();
        }
    }

    public override void Flush()
    {
        m_Port.BaseStream.Flush();
    }

    public override void Close()
    {
        m_Port.Close();
    }
}

/// <summary>
/// A terminal device opened and set through the C library (Linux values of the termios flags).
/// </summary>
internal sealed class UnixSerialLine : SerialLine
{
    /// <summary>
    /// O_NOCTTY keeps the device from becoming the process's controlling terminal, and O_NONBLOCK
    /// stops open from waiting for carrier; reads and writes then stay non-blocking and wait
    /// through Poll instead.
    /// </summary>
    private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
    private const int CSIZE = 0x30, CSTOPB = 0x40, CREAD = 0x80, PARENB = 0x100, PARODD = 0x200, CLOCAL = 0x800;
    private const uint CRTSCTS = 0x80000000, CMSPAR = 0x40000000;
    private const int IXON = 0x400, IXOFF = 0x1000, TCSANOW = 0, TCIFLUSH = 0, TCOFLUSH = 1;
    private const uint FIONREAD = 0x541B, TIOCMGET = 0x5415, TIOCMSET = 0x5418, TCGETS2 = 0x802C542A, TCSETS2 = 0x402C542B;
    private const uint CBAUD = 0x100F, BOTHER = 0x1000, B38400 = 15;
    private const int TIOCM_DTR = 2, TIOCM_RTS = 4;
    private const short POLLIN = 1, POLLOUT = 4;
    private const int EINTR = 4;

    /// <summary>
    /// Maps each rate that has its own termios speed code to that code; a rate missing here is
    /// first set as B38400 and then replaced by its exact number through termios2.
    /// </summary>
    private static readonly Dictionary<int, uint> s_Speeds = new Dictionary<int, uint>
    {
        { 300, 7 }, { 600, 8 }, { 1200, 9 }, { 2400, 11 }, { 4800, 12 }, { 9600, 13 }, { 19200, 14 },
        { 38400, 15 }, { 57600, 0x1001 }, { 115200, 0x1002 }, { 230400, 0x1003 }, { 460800, 0x1004 },
        { 500000, 0x1005 }, { 576000, 0x1006 }, { 921600, 0x1007 }, { 1152000, 0x1009 }
    };

    /// <summary>
    /// -1 means closed; IsOpen and Close both rely on this value.
    /// </summary>
    private int m_Fd = -1;

    /// <summary>
    /// Set at Open from the device's name and used by Discard.
    /// </summary>
    private bool m_PseudoTerminal;

    public override bool IsOpen => m_Fd >= 0;

    public override int BytesToRead
    {
        get
        {
            var count = 0;
            // When the query fails, for example on a closed line whose descriptor is -1, 0 is
            // returned instead of an exception.
            return ioctl(m_Fd, FIONREAD, ref count) == 0 ? count : 0;
        }
    }

    public override void Open()
    {
        var fd = open(PortName, O_RDWR | O_NOCTTY | O_NONBLOCK);
        if (fd < 0)
        {
            // With SetLastError on the import, GetLastWin32Error returns errno on Unix.
            throw new IOException("Cannot open " + PortName + ": error " + Marshal.GetLastWin32Error());
        }
        m_Fd = fd;
        // If ttyname returns null, PtrToStringAnsi returns null, and the comparison with true
        // makes that a regular terminal.
        m_PseudoTerminal = Marshal.PtrToStringAnsi(ttyname(fd))?.StartsWith("/dev/pts/") == true;
        try
        {
            ApplySettings();
        }
        catch
        {
            // Closing here sets the descriptor back to -1, so a failed Open leaves IsOpen false
            // before the exception is rethrown.
            Close();
            throw;
        }
    }

    public override void ApplySettings()
    {
        // The lookup runs before validation: 9600 is found and gets its own code, while 250000 is
        // not found and takes the termios2 path below.
        var standardRate = s_Speeds.TryGetValue(BaudRate, out var speed);
        if (BaudRate <= 0 || DataBits < 5 || DataBits > 8)
        {
            throw new ArgumentException("Unsupported serial settings");
        }
        // 64 bytes covers struct termios; in the Linux layout the flags are read by offset, with
        // c_iflag at 0 and c_cflag at 8.
        var termios = new byte[64];
        Check(tcgetattr(m_Fd, termios));
        // cfmakeraw turns off echo, line editing, signal characters and output processing, so
        // bytes pass through unchanged.
        cfmakeraw(termios);
        Check(cfsetispeed(termios, standardRate ? speed : B38400));
        Check(cfsetospeed(termios, standardRate ? speed : B38400));
        // Software flow control is cleared first and set again below only when the handshake asks
        // for it.
        var iflag = BitConverter.ToUInt32(termios, 0) & ~(uint)(IXON | IXOFF);
        // Size, stop, parity and hardware flow bits are cleared so nothing from the device's
        // earlier settings survives.
        var cflag = BitConverter.ToUInt32(termios, 8) & ~(uint)(CSIZE | CSTOPB | PARENB | PARODD) & ~(CRTSCTS | CMSPAR);
        // The character size comes from the data bits: 8 gives (8-5)<<4 = 0x30, the CS8 value, and
        // 7 gives 0x20. CREAD turns the receiver on, and CLOCAL makes the line ignore modem status
        // lines.
        cflag |= (uint)(((DataBits - 5) << 4) | CREAD | CLOCAL);
        // Both Two and OnePointFive set CSTOPB, since termios offers only one or two stop bits.
        cflag |= StopBits == StopBits.One ? 0u : CSTOPB;
        cflag |= Parity == Parity.None ? 0u : (uint)PARENB;
        // The three parity lines combine like this: Even sets PARENB; Odd sets PARENB and PARODD;
        // Mark sets PARENB, PARODD and CMSPAR; Space sets PARENB and CMSPAR.
        cflag |= Parity == Parity.Odd || Parity == Parity.Mark ? (uint)PARODD : 0u;
        cflag |= Parity == Parity.Mark || Parity == Parity.Space ? CMSPAR : 0u;
        cflag |= Handshake == Handshake.RequestToSend || Handshake == Handshake.RequestToSendXOnXOff ? CRTSCTS : 0u;
        iflag |= Handshake == Handshake.XOnXOff || Handshake == Handshake.RequestToSendXOnXOff ? (uint)(IXON | IXOFF) : 0u;
        BitConverter.GetBytes(iflag).CopyTo(termios, 0);
        BitConverter.GetBytes(cflag).CopyTo(termios, 8);
        if (tcsetattr(m_Fd, TCSANOW, termios) < 0)
        {
            // A pseudo-terminal keeps 8 data bits without parity and refuses a change of those
            // alone: the rest is applied with the line's own size and parity (as for DTR/RTS).
            var line = new byte[64];
            Check(tcgetattr(m_Fd, line));
            const uint fixedBits = CSIZE | PARENB | PARODD;
            cflag = (cflag & ~fixedBits) | (BitConverter.ToUInt32(line, 8) & fixedBits);
            BitConverter.GetBytes(cflag).CopyTo(termios, 8);
            Check(tcsetattr(m_Fd, TCSANOW, termios));
        }
        if (!standardRate)
        {
            // A rate with no Bxxx constant (e.g. 256000) is set by number through termios2.
            var termios2 = new byte[44];
            Check(ioctl(m_Fd, TCGETS2, termios2));
            // The numeric rate has to follow tcsetattr, which has just written the B38400
            // placeholder. BOTHER in place of the CBAUD bits makes the kernel take the input and
            // output speeds from offsets 36 and 40.
            BitConverter.GetBytes((BitConverter.ToUInt32(termios2, 8) & ~CBAUD) | BOTHER).CopyTo(termios2, 8);
            BitConverter.GetBytes((uint)BaudRate).CopyTo(termios2, 36);
            BitConverter.GetBytes((uint)BaudRate).CopyTo(termios2, 40);
            Check(ioctl(m_Fd, TCSETS2, termios2));
        }
    }

    public override void ApplyLines()
    {
        var lines = 0;
        // Read, modify, write: modem bits other than DTR and RTS keep their current state.
        Check(ioctl(m_Fd, TIOCMGET, ref lines));
        lines = DtrEnable ? lines | TIOCM_DTR : lines & ~TIOCM_DTR;
        lines = RtsEnable ? lines | TIOCM_RTS : lines & ~TIOCM_RTS;
        Check(ioctl(m_Fd, TIOCMSET, ref lines));
    }

    public override int Read(byte[] buffer, int offset, int count, int timeout)
    {
        // The descriptor is non-blocking, so Read first waits here; nothing arriving within the
        // timeout gives 0.
        if (!Poll(POLLIN, timeout))
        {
            return 0;
        }
        // read gets its own array because the import takes a whole array; the received bytes are
        // then copied to the caller's offset.
        var data = new byte[count];
        var received = (int)read(m_Fd, data, (IntPtr)count);
        if (received < 0)
        {
            // A failed read, such as EAGAIN after a spurious wake-up, is reported as 0 bytes.
            return 0;
        }
        Array.Copy(data, 0, buffer, offset, received);
        return received;
    }

    public override void Write(byte[] buffer, int offset, int count, int timeout)
    {
        var data = new byte[count];
        Array.Copy(buffer, offset, data, 0, count);
        var written = 0;
        while (written < count)
        {
            // Every pass waits again with the full timeout, so a write sent in parts can take
            // longer in total than timeout.
            if (!Poll(POLLOUT, timeout))
            {
                throw new TimeoutException();
            }
            var rest = data.Skip(written).ToArray();
            // write may take only part of the bytes; the loop sends the rest from the new
            // position, and Check throws on -1.
            var n = (int)write(m_Fd, rest, (IntPtr)rest.Length);
            Check(n);
            written += n;
        }
    }

    public override void Discard(bool output, bool input)
    {
        // On a pseudo-terminal the written bytes are sent at once, and TCOFLUSH would throw away
        // those the other end has not read yet.
        if (output && !m_PseudoTerminal)
        {
            tcflush(m_Fd, TCOFLUSH);
        }
        if (input)
        {
            tcflush(m_Fd, TCIFLUSH);
        }
    }

    public override void Flush()
    {
        // tcdrain blocks until all written output has been sent.
        tcdrain(m_Fd);
    }

    public override void Close()
    {
        close(m_Fd);
        // The descriptor becomes -1, so IsOpen turns false.
        m_Fd = -1;
    }

    private bool Poll(short events, int timeout)
    {
        var fds = new[] { new PollFd { Fd = m_Fd, Events = events } };
        var watch = System.Diagnostics.Stopwatch.StartNew();
        int result;
        // A signal (the runtime's own, such as the collector's) ends poll early: wait out the rest.
        while ((result = poll(fds, 1, timeout < 0 ? -1 : Math.Max(0, timeout - (int)watch.ElapsedMilliseconds))) < 0 && Marshal.GetLastWin32Error() == EINTR)
        {
        }
        // Only the requested event counts: a descriptor reporting only POLLERR or POLLHUP gives
        // false.
        return result > 0 && (fds[0].Revents & events) != 0;
    }

    private static void Check(int result)
    {
        if (result < 0)
        {
            throw new IOException("Serial device error " + Marshal.GetLastWin32Error());
        }
    }

    /// <summary>
    /// The fields match the C struct pollfd (int fd, short events, short revents), which poll fills
    /// in place through the In, Out array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct PollFd
    {
        public int Fd;
        public short Events;
        public short Revents;
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int open(string path, int flags);

    [DllImport("libc", SetLastError = true)]
    private static extern int close(int fd);

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr ttyname(int fd);

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

    [DllImport("libc", SetLastError = true)]
    private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);

    /// <summary>
    /// The int overload serves FIONREAD and the modem-line requests; the byte-array overload below
    /// serves TCGETS2 and TCSETS2.
    /// </summary>
    [DllImport("libc", SetLastError = true)]
    private static extern int ioctl(int fd, uint request, ref int argument);

    [DllImport("libc", SetLastError = true)]
    private static extern int ioctl(int fd, uint request, byte[] argument);

    [DllImport("libc", SetLastError = true)]
    private static extern int tcgetattr(int fd, byte[] termios);

    [DllImport("libc", SetLastError = true)]
    private static extern int tcsetattr(int fd, int actions, byte[] termios);

    /// <summary>
    /// cfmakeraw returns nothing and sets no error, so no SetLastError is requested.
    /// </summary>
    [DllImport("libc")]
    private static extern void cfmakeraw(byte[] termios);

    [DllImport("libc", SetLastError = true)]
    private static extern int cfsetispeed(byte[] termios, uint speed);

    [DllImport("libc", SetLastError = true)]
    private static extern int cfsetospeed(byte[] termios, uint speed);

    [DllImport("libc", SetLastError = true)]
    private static extern int tcflush(int fd, int queue);

    [DllImport("libc", SetLastError = true)]
    private static extern int tcdrain(int fd);
}
