// Stand-in for the Sentinel SuperPro key API: the Superpro class through which
// LicenseCore.SentinelKeyMedia (004_AlneNix/src/LicenseCore.cs) talks to the hardware key.
// No key device can be had here, so this is a machine with no key attached: the packet can be
// prepared, but every call that needs a key unit (search, read, write, release, driver version)
// answers "not found" (status 3, which the caller reads as ExistHardKey = false). It never finds,
// reads or makes a key, so the licence code runs in its Demo or Free mode.

/// <summary>
/// ハードウェアキー(Sentinel)の代替: キーが接続されていない状態
/// </summary>
public class Superpro
{
    /// <summary>Size of the packet that the caller asks to be prepared.</summary>
    public const int SPRO_APIPACKET_SIZE = 1024;

    private const ushort StatusSuccess = 0;
    private const ushort StatusUnitNotFound = 3;

    private byte[] packet;

    /// <summary>Prepares the packet that the later calls use.</summary>
    public ushort RNBOsproFormatPacket(int packetSize)
    {
        if (packetSize <= 0)
        {
            return StatusUnitNotFound;
        }
        packet = new byte[packetSize];
        return StatusSuccess;
    }

    /// <summary>Initializes the prepared packet.</summary>
    public ushort RNBOsproInitialize()
    {
        return packet == null ? StatusUnitNotFound : StatusSuccess;
    }

    /// <summary>Records which server to contact; "no-net" means the local machine.</summary>
    public ushort RNBOsproSetContactServer(string serverName)
    {
        return packet == null ? StatusUnitNotFound : StatusSuccess;
    }

    public ushort RNBOsproCheckTerminalService(int termserv)
    {
        return packet == null ? StatusUnitNotFound : StatusSuccess;
    }

    /// <summary>Searches for a key of the developer id: none is attached.</summary>
    public ushort RNBOsproFindFirstUnit(ushort developerId)
    {
        return StatusUnitNotFound;
    }

    /// <summary>Continues the search: there is no further key.</summary>
    public ushort RNBOsproFindNextUnit()
    {
        return StatusUnitNotFound;
    }

    /// <summary>Reads a word of the key: no key, so nothing is read and data stays as it is.</summary>
    public ushort RNBOsproRead(ushort address, ref ushort data)
    {
        return StatusUnitNotFound;
    }

    /// <summary>Writes a word to the key: no key, so nothing is written.</summary>
    public ushort RNBOsproWrite(ushort writePassword, ushort address, ref ushort data, ref byte accessCode)
    {
        return StatusUnitNotFound;
    }

    public ushort RNBOsproReleaseLicense(ushort address, ref ushort numSubLic)
    {
        return StatusUnitNotFound;
    }

    /// <summary>Driver version: there is no driver, so the values stay as they are.</summary>
    public ushort RNBOsproGetVersion(ref byte majorVersion, ref byte minorVersion, ref byte revision, ref byte osDriverType)
    {
        return StatusUnitNotFound;
    }
}
