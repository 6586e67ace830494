/*
 * Declares the native entry points of the hardware key library sx32w.dll as static extern methods.
 * Every function except RNBOsproCleanup returns a ushort. All of them except RNBOsproCleanup and
 * RNBOsproEnumServer take a caller-supplied byte array packet as their first argument. Nothing
 * here checks return values or call order, so callers must handle both.
 */
using System.Runtime.InteropServices;

/// <summary>
/// ハードウェアキー用のネイティブ関数定義
/// </summary>
public sealed class NsproNative
{
    /// <summary>
    /// EntryPoint repeats the method name explicitly, and CharSet.Ansi governs string marshalling.
    /// The library is located only when a method is first called, so a missing DLL surfaces then as
    /// a DllNotFoundException.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproFormatPacket", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproFormatPacket(byte[] packet, uint packetSize);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproInitialize", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproInitialize(byte[] packet);

    /// <summary>
    /// developerID is passed as a 16-bit value here, while RNBOsproGetKeyInfoEx takes it as a uint.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproFindFirstUnit", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproFindFirstUnit(byte[] packet, ushort developerID);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproFindNextUnit", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproFindNextUnit(byte[] packet);

    /// <summary>
    /// The ref data parameter lets the native call write the word it reads back into the caller's
    /// variable.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproRead", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproRead(byte[] packet, ushort address, ref ushort data);

    /// <summary>
    /// Like RNBOsproRead, but it also hands back an access code through the second ref parameter.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproExtendedRead", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproExtendedRead(byte[] packet, ushort address, ref ushort data, ref byte accessCode);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproWrite", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproWrite(byte[] packet, ushort writePassword, ushort address, ushort data, byte accessCode);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproOverwrite", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproOverwrite(byte[] packet, ushort writePassword, ushort overwritePassword1, ushort overwritePassword2, ushort address, ushort data, byte accessCode);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproDecrement", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproDecrement(byte[] packet, ushort writePassword, ushort address);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproActivate", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproActivate(byte[] packet, ushort writePassword, ushort activatePassword1, ushort activatePassword2, ushort address);

    /// <summary>
    /// queryData and response are caller-allocated arrays. length is passed separately because the
    /// native side receives only the arrays' addresses, and response32 is written back by
    /// reference.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproQuery", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproQuery(byte[] packet, ushort address, byte[] queryData, byte[] response, ref uint response32, ushort length);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetFullStatus", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetFullStatus(byte[] packet);

    /// <summary>
    /// The four ref byte arguments are filled in by the call.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetVersion", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetVersion(byte[] packet, ref byte majVerion, ref byte minVersion, ref byte revision, ref byte osDrvrType);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetKeyType", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetKeyType(byte[] packet, ref int keyFamily, ref int formFactor, ref int memUsed);

    /// <summary>
    /// Returns nothing and takes no packet, so it cannot report failure through a return value.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproCleanup", CharSet = CharSet.Ansi)]
    public static extern void RNBOsproCleanup();

    /// <summary>
    /// Declared with out rather than ref, so the caller need not initialise hardLimit before the
    /// call.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetHardLimit", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetHardLimit(byte[] packet, out ushort hardLimit);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetSubLicense", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetSubLicense(byte[] packet, ushort address);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproReleaseLicense", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproReleaseLicense(byte[] packet, ushort address, ref ushort numSubLic);

    /// <summary>
    /// The server name is marshalled as a null-terminated ANSI string.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproSetContactServer", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproSetContactServer(byte[] packet, [MarshalAs(UnmanagedType.LPStr)] string serverName);

    /// <summary>
    /// The name is written into a byte buffer the caller sizes, with its length passed in
    /// serverNameBufferSize. Callers must decode the bytes themselves.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetContactServer", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetContactServer(byte[] packet, byte[] serverNameBuffer, uint serverNameBufferSize);

    /// <summary>
    /// Takes no packet. numServerInfo is passed by reference alongside the nsproServerInfo buffer,
    /// so the library can both read and change the count.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproEnumServer", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproEnumServer(int enumFlag, ushort developerID, byte[] nsproServerInfo, ref ushort numServerInfo);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetKeyInfo", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetKeyInfo(byte[] packet, ushort developerID, ushort keyIndex, byte[] nsproMonitorInfo);

    /// <summary>
    /// Unlike RNBOsproGetKeyInfo, the identifiers are 32-bit and the output buffer's size is passed
    /// explicitly.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproGetKeyInfoEx", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproGetKeyInfoEx(byte[] packet, uint developerID, uint keyIndex, uint subLicAddress, byte[] nsproMonitorInfoEx, uint size);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproSetProtocol", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproSetProtocol(byte[] packet, int protocol);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproSetHeartBeat", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproSetHeartBeat(byte[] packet, int heartBeatValue);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproSetSharedLicense", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproSetSharedLicense(byte[] packet, ushort shareMainLic, ushort shareSubLic);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproCheckTerminalService", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproCheckTerminalService(byte[] packet, int termserv);

    /// <summary>
    /// devCode is passed as raw bytes, with its length in size.
    /// </summary>
    [DllImport("sx32w.dll", EntryPoint = "RNBOsproSetDeveloperCode", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproSetDeveloperCode(byte[] packet, byte[] devCode, uint size);

    [DllImport("sx32w.dll", EntryPoint = "RNBOsproSetConfigFile", CharSet = CharSet.Ansi)]
    public static extern ushort RNBOsproSetConfigFile(byte[] packet, [MarshalAs(UnmanagedType.LPStr)] string cfgFileName);

    /// <summary>
    /// The private constructor prevents instances, so only the static methods are used.
    /// </summary>
    private NsproNative()
    {
    }
}
