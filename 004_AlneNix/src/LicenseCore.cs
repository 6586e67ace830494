/*
 * Decides which licence source the application reads its entitlements from: a Sentinel SuperPro
 * hardware key, licence data received by mail, or fixed demo values, all behind ILicenseMedia. It
 * also collects machine identifiers and keeps an encrypted expiry date in the registry.
 * LicenseCore starts on the demo media. ConnectKey or ConnectKeyMail then switch currentMedia, and
 * the forwarding members (TxVersion, ClientNum, GetOption, GetKigen, GetHosyu, GetHasLangList)
 * read from whichever media is current. SentinelKeyMedia packs licence items two bytes to a 16-bit
 * key word, while MailLicenseMedia parses a mailed reply into the static BoughtList and caches
 * that reply in a management table for use when mail fails. NKey, LID, BoughtList, ExistHardKey
 * and RegistryKigen are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data.OleDb;
using AlneNix;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Mail;
using System.Windows.Forms;
using System.Data;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Management;
using Microsoft.Win32;

namespace AlneNix
{
  /// <summary>
  /// Each instance holds one object of each media kind and only switches currentMedia between them,
  /// so whatever a media has cached survives a reconnect.
  /// </summary>
  public class LicenseCore
  {
    /// <summary>
    /// Starts as demo and becomes null only through ConnectKey with NotConnect; every forwarding
    /// member dereferences it without a null check.
    /// </summary>
    private ILicenseMedia currentMedia;
    /// <summary>
    /// Holds the last requested type even when the connection attempt fails.
    /// </summary>
    public TConnectionType ConnectionType;

    /// <summary>
    /// Win32 ARP lookup used by GetMacAddressByIP; a return of 0 means pMacAddr was filled with
    /// PhyAddrLen bytes.
    /// </summary>
    [DllImport("iphlpapi.dll", EntryPoint = "SendARP", ExactSpelling = true)]
    static extern int SendARP(Int32 DestIP, Int32 SrcIP, byte[] pMacAddr, ref int PhyAddrLen);

    /// <summary>
    /// Constructing SentinelKeyMedia replaces its static Superpro handle, so creating another
    /// LicenseCore swaps the handle that every Sentinel media uses.
    /// </summary>
    private SentinelKeyMedia sentinel = new SentinelKeyMedia();
    /// <summary>
    /// Public so callers can reach the mail media directly; its licence data lives in static fields
    /// shared by all MailLicenseMedia objects.
    /// </summary>
    public MailLicenseMedia mail = new MailLicenseMedia();
    private DemoLicenseMedia demo = new DemoLicenseMedia();

    // 暗号化キー
    private const string cCryptKey = "<ENCRYPTION_KEY>";

    public LicenseCore()
    {
      // Demo is the default so the forwarding members work before any ConnectKey call.
      currentMedia = demo;
    }

    /// <summary>
    /// 現在使用中のライセンス媒体
    /// </summary>
    public ILicenseMedia CurrentMedia
    {
      get { return currentMedia; }
    }

    /// <summary>
    /// 指定された接続種別でライセンス媒体に接続する
    /// </summary>
    public bool ConnectKey(int line, TConnectionType contype)
    {
      // Only Sentinel and Mail can return true. NotConnect and Demo return false, and Hasp9,
      // Regstory9 and LicenseFile9 reach no case, so they return false and leave currentMedia
      // unchanged.
      bool r = false;
      ConnectionType = contype;
      switch (contype)
      {
        case TConnectionType.NotConnect:
          // After this CurrentMedia is null, so TxVersion, GetOption and the other forwarding
          // members have no media to call.
          currentMedia = null;
          break;
        case TConnectionType.Sentinel:
          // The first key counts only if it connects, is not a yobi key and stores exactly
          // AppGlobals.cVerInt as its version; the && chain stops at the first failed test.
          bool found = sentinel.KeyConnect(232) && !sentinel.GetIsYobiKey() && sentinel.GetTxVer() == AppGlobals.cVerInt;
          if (!found)
          {
            // Walks the remaining units found by the driver search, stopping at the first one that
            // is not a yobi key and has the matching version, or when the search reports no more
            // units.
            while (sentinel.NextKey())
            {
              if (!sentinel.GetIsYobiKey() && sentinel.GetTxVer() == AppGlobals.cVerInt)
              {
                found = true;
                break;
              }
            }
            // Demo is set first as the fallback; a successful search just below overrides it with
            // sentinel.
            currentMedia = demo;
          }
          if (found)
          {
            currentMedia = sentinel;
            r = true;
          }
          break;
        case TConnectionType.Mail:
          // On failure currentMedia keeps its previous value, which may still be an earlier mail
          // or Sentinel media.
          if (mail.KeyConnect(line))
          {
            currentMedia = mail;
            r = true;
          }
          else
          {
            r = false;
          }
          break;
        case TConnectionType.Demo:
          currentMedia = demo;
          break;
      }
      return r;
    }

    /// <summary>
    /// メールでのライセンス接続をバックグラウンドで行う
    /// </summary>
    public bool ConnectKeyMail(int line, TConnectionType contype)
    {
      // Returns true at once without waiting. The task runs KeyConnect on the thread pool and
      // switches currentMedia to mail only if KeyConnect succeeds, so code reading CurrentMedia
      // right afterwards may still see the previous media.
      ConnectionType = contype;
      Task task = new Task(() =>
      {
        if (mail.KeyConnect(line))
        {
          currentMedia = mail;
        }
      });
      task.Start();
      return true;
    }

    public bool Close()
    {
      // Ignores the media's own result, so this always reports true. For Sentinel the call
      // releases the licence; mail and demo do nothing.
      CurrentMedia.Close();
      return true;
    }

    public int TxVersion
    {
      get { return CurrentMedia.GetTxVer(); }
    }

    public int ClientNum
    {
      get { return CurrentMedia.GetClient(); }
    }

    /// <summary>
    /// 使用可能な言語の一覧
    /// </summary>
    public List<TLang> GetHasLangList()
    {
      List<TLang> r = new List<TLang>();
      // Tests every TLang value against the current media: demo allows all of them, and mail
      // always allows Japanese.
      foreach (TLang lang in Enum.GetValues(typeof(TLang)))
      {
        if (CurrentMedia.GetLang(lang))
        {
          r.Add(lang);
        }
      }
      return r;
    }

    public int GetOption(OptCd opt)
    {
      return CurrentMedia.GetOption(opt);
    }

    public DateTime? GetKigen()
    {
      return CurrentMedia.GetKigen();
    }

    public DateTime? GetHosyu()
    {
      return CurrentMedia.GetHosyu();
    }

    /// <summary>
    /// ライセンス情報を表示用の文字列リストにする
    /// </summary>
    public static List<string> GetHkeyInfo(ILicenseMedia KeyMedia, string Honbann)
    {
      // Builds display lines in a fixed order: a heading, the version line, the yobi or Honbann
      // line, an options heading with one line per option, a languages heading with one line per
      // language, then client count, GetHosyu date and GetKigen date.
      List<string> r = new List<string>();
      string s = "";
      r.Add(MessageTranslator.TransMsg(29702));
      int ver = KeyMedia.GetTxVer();
      // Only versions 40 to 43 continue. Any other value, including 0 from an unreadable key or -1
      // from mail without a Ver entry, adds one multi-line message and returns just two lines.
      switch (ver)
      {
        case 40:
          s = s + MessageTranslator.TransMsg(35368) + " Ver4.0";
          break;
        case 41:
          s = s + MessageTranslator.TransMsg(35368) + " Ver4.1";
          break;
        case 42:
          s = s + MessageTranslator.TransMsg(35368) + " Ver4.2";
          break;
        case 43:
          s = s + MessageTranslator.TransMsg(35368) + " Ver4.3";
          break;
        default:
          r.Add(MessageTranslator.TransMsg(39310) + "\r\n" + MessageTranslator.TransMsg(29703) + "\r\n" + MessageTranslator.TransMsg(29704) + "\r\n" + MessageTranslator.TransMsg(39311) + "\r\n" + MessageTranslator.TransMsg(39312));
          return r;
      }
      r.Add(s);
      // A yobi key shows its message instead of Honbann; Honbann is added only when
      // TextExtensions.isNotNull accepts it.
      if (KeyMedia.GetIsYobiKey())
      {
        r.Add(MessageTranslator.TransMsg(29705) + "\r\n");
      }
      else if (TextExtensions.isNotNull(Honbann))
      {
        r.Add(Honbann);
      }
      s = "";
      r.Add(MessageTranslator.TransMsg(29706));
      // Base and None are left out, and every other option from GetSortedOptList must be a key of
      // OptNameList or the indexer throws.
      foreach (OptCd opt in AppGlobals.UL.GetSortedOptList())
      {
        if (!TextExtensions.In(opt, new object[] { OptCd.Base, OptCd.None }))
        {
          s = s + OptNameList[opt] + MessageTranslator.TransMsg(2174);
          int cnt = KeyMedia.GetOption(opt);
          // A count of 0, or the -1 that mail returns for a missing entry, shows the 29707 text; a
          // count of 3 shows the 29708 text, then 3 and a closing bracket.
          if (cnt <= 0)
          {
            s += MessageTranslator.TransMsg(29707);
          }
          else
          {
            s = s + MessageTranslator.TransMsg(29708) + cnt.ToString() + "]";
          }
          r.Add(s);
          s = "";
        }
      }
      r.Add("");
      s = "";
      r.Add(MessageTranslator.TransMsg(29709));
      foreach (TLang lang in Enum.GetValues(typeof(TLang)))
      {
        // Every TLang value is listed here, so LangNameList needs an entry for each of them.
        s = s + LangNameList[lang] + MessageTranslator.TransMsg(2174);
        if (KeyMedia.GetLang(lang))
        {
          s += MessageTranslator.TransMsg(29710);
        }
        else
        {
          s += MessageTranslator.TransMsg(29707);
        }
        r.Add(s);
        s = "";
      }
      r.Add("");
      s = "";
      int clients = KeyMedia.GetClient();
      // A client count of 0 shows the 29712 text instead of a number.
      if (clients != 0)
      {
        s = s + clients.ToString() + MessageTranslator.TransMsg(29711);
      }
      else
      {
        s += MessageTranslator.TransMsg(29712);
      }
      r.Add(MessageTranslator.TransMsg(29713) + s);
      s = "";
      // Dates use ToShortDateString and follow the current culture; a null date shows the same
      // 29712 text as a zero client count.
      DateTime? hosyu = KeyMedia.GetHosyu();
      if (hosyu.HasValue)
      {
        s += hosyu.Value.ToShortDateString();
      }
      else
      {
        s += MessageTranslator.TransMsg(29712);
      }
      r.Add(MessageTranslator.TransMsg(29714) + s);
      s = "";
      DateTime? kigen = KeyMedia.GetKigen();
      if (kigen.HasValue)
      {
        s += kigen.Value.ToShortDateString();
      }
      else
      {
        s += MessageTranslator.TransMsg(29712);
      }
      r.Add(MessageTranslator.TransMsg(29715) + s);
      return r;
    }

    /// <summary>
    /// PC固有の情報を取得する
    /// </summary>
    public static bool GetUniquePcInfomation(out string Mac, out string RouterMac, out string HostName, out string OsSerial)
    {
      // All outputs are cleared first. An exception leaves empty strings for whatever was not
      // reached and keeps the values set before it.
      Mac = "";
      RouterMac = "";
      HostName = "";
      OsSerial = "";
      try
      {
        HostName = Dns.GetHostName();
        byte[] mac = GetMacAddressByHost();
        // Bytes are joined in decimal, not hex, so a first byte of 0x0A appears as "10-".
        Mac = mac[0].ToString() + "-" + mac[1].ToString() + "-" + mac[2].ToString() + "-" + mac[3].ToString() + "-" + mac[4].ToString() + "-" + mac[5].ToString();
        byte[] router = GetRouterMacAddress();
        RouterMac = router[0].ToString() + "-" + router[1].ToString() + "-" + router[2].ToString() + "-" + router[3].ToString() + "-" + router[4].ToString() + "-" + router[5].ToString();
        OsSerial = GetOsSerial();
        return true;
      }
      catch (Exception)
      {
        // Any exception from the lookups, such as an empty host address list, turns into false.
        return false;
      }
    }

    /// <summary>
    /// OSのシリアル番号を取得する
    /// </summary>
    public static string GetOsSerial()
    {
      string r = "";
      try
      {
        // The class-level SerialNumber read is overwritten by each instance in turn, so the last
        // instance returned by GetInstances supplies the result.
        ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
        r = (string)mc.Properties["SerialNumber"].Value;
        ManagementObjectCollection moc = mc.GetInstances();
        foreach (ManagementObject mo in moc)
        {
          r = AppGlobals.UL.ConvS(mo["SerialNumber"], false);
          mo.Dispose();
        }
        moc.Dispose();
        mc.Dispose();
        return r;
      }
      catch
      {
        // Any WMI error gives an empty string rather than an exception.
        return "";
      }
    }

    /// <summary>
    /// 稼働中のネットワークインターフェースを取得する
    /// </summary>
    public static List<NetworkInterface> GetAllNics()
    {
      NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
      List<NetworkInterface> r = new List<NetworkInterface>();
      if (TextExtensions.isNotNull(nics))
      {
        foreach (NetworkInterface nic in nics)
        {
          // Interfaces that are not Up are dropped, so the list can be empty; loopback interfaces
          // that are Up stay in.
          if (nic.OperationalStatus == OperationalStatus.Up)
          {
            r.Add(nic);
          }
        }
      }
      return r;
    }

    public static byte[] GetMacAddress()
    {
      // Returns the address of the first Up interface whose physical address is six bytes long. If
      // none has one, it returns the six zero bytes created here.
      byte[] r = new byte[6];
      List<NetworkInterface> nics = GetAllNics();
      if (TextExtensions.isNotNull(nics))
      {
        foreach (NetworkInterface nic in nics)
        {
          byte[] adr = nic.GetPhysicalAddress().GetAddressBytes();
          if (adr.Length == 6 && r != adr)
          {
            r = adr;
            return r;
          }
        }
      }
      return r;
    }

    public static byte[] GetMacAddressByHost()
    {
      // Looks up this host's own addresses; the adrs[0] access throws when the list is empty.
      IPAddress[] adrs = Dns.GetHostAddresses(Dns.GetHostName());
      IPAddress ip = adrs[0];
      // Each IPv4 address overwrites ip, so the last IPv4 address wins. With no IPv4 address, the
      // first address of any family is used.
      foreach (IPAddress adr in adrs)
      {
        if (adr.AddressFamily == AddressFamily.InterNetwork)
        {
          ip = adr;
        }
      }
      return GetMacAddressByIP(ip);
    }

    public static byte[] GetMacAddressByIP(IPAddress ip)
    {
      byte[] mac = new byte[6];
      int len = mac.Length;
      // BitConverter packs the address bytes into an int with the same memory order as the dotted
      // form, which is the layout SendARP takes; the source address is passed as 0.
      if (SendARP(BitConverter.ToInt32(ip.GetAddressBytes(), 0), 0, mac, ref len) == 0)
      {
        return mac;
      }
      // Any non-zero ARP status gives six zero bytes, the same value GetRouterMacAddress returns
      // when no gateway is found.
      return new byte[6];
    }

    /// <summary>
    /// デフォルトゲートウェイのMACアドレスを取得する
    /// </summary>
    public static byte[] GetRouterMacAddress()
    {
      string host = Dns.GetHostName();
      // Scans every adapter configuration. Only the adapter whose DNSHostName equals this host is
      // used, and its first DefaultIPGateway entry is resolved through ARP.
      ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapterConfiguration");
      foreach (ManagementBaseObject mo in searcher.Get())
      {
        try
        {
          // The empty catch swallows an error on one adapter so the scan moves on to the next
          // adapter.
          if (TextExtensions.isNotNull(mo["DNSHostName"]) && host == mo["DNSHostName"].ToString())
          {
            if (TextExtensions.isNotNull(mo["DefaultIPGateway"]))
            {
              return GetMacAddressByIP(IPAddress.Parse(((string[])mo["DefaultIPGateway"])[0]));
            }
            // A matching adapter without a gateway ends the scan, so later adapters are not tried.
            break;
          }
        }
        catch
        {
        }
      }
      return new byte[6];
    }

    /// <summary>
    /// 暗号化した期限をレジストリに書き込む
    /// </summary>
    public static bool WriteEncryptKigenToRegistry(string regKeyName, string setValueName, bool OverWrite = false)
    {
      string kigen;
      // When SNTP time is available, the expiry is one month after it.
      DateTime? sntp = AppGlobals.UL.GetSNTPTime();
      if (TextExtensions.isNotNull((object)sntp))
      {
        kigen = sntp.Value.AddMonths(1).ToString();
      }
      else
      {
        // Without SNTP the earliest of three candidates wins: local time plus a month, that value
        // shifted by AppGlobals.DefDate days and DefTime, and database time plus a month. Because
        // the minimum is taken, the offsets can lower the result but never raise it above local
        // time plus a month.
        DateTime next = DateTime.Now.AddMonths(1);
        DateTime[] dates = new DateTime[3];
        dates[0] = next;
        dates[1] = next.AddDays(AppGlobals.DefDate).Add(AppGlobals.DefTime);
        dates[2] = AppGlobals.RLX.GetDBNow().AddMonths(1);
        // Stored as DateTime.ToString text and parsed back with DateTime.TryParse, both using the
        // current culture.
        kigen = AppGlobals.UL.GetMinDate(dates).ToString();
      }
      // Unless OverWrite is set, an existing value that decrypts to a valid date blocks the write
      // and returns false; the new date has already been computed at this point.
      if (!OverWrite && TextExtensions.isNotNull((object)ReadDecryptKigenFromRegistry(regKeyName, setValueName)))
      {
        return false;
      }
      string enc = StringUtility.EncryptString(kigen, cCryptKey);
      try
      {
        // CreateSubKey opens or creates the key under HKEY_LOCAL_MACHINE, which needs write rights
        // there; any failure returns false.
        RegistryKey key = Registry.LocalMachine.CreateSubKey(regKeyName);
        key.SetValue(setValueName, enc);
        key.Close();
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool DeleteRegistryVal(string RegKeyName, string SetValueName)
    {
      // A missing key, a missing value, or a value that does not decrypt to a date all count as
      // nothing to delete and return true.
      if (TextExtensions.isNull((object)ReadDecryptKigenFromRegistry(RegKeyName, SetValueName)))
      {
        return true;
      }
      RegistryKey key = Registry.LocalMachine;
      try
      {
        // OpenSubKey with true opens the key for writing. DeleteValue with true throws when the
        // value is absent, and the catch turns that into false.
        key = key.OpenSubKey(RegKeyName, true);
        key.DeleteValue(SetValueName, true);
        key.Close();
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// レジストリから期限を読み込み復号する
    /// </summary>
    public static DateTime? ReadDecryptKigenFromRegistry(string RegKeyName, string GetValueName)
    {
      try
      {
        // OpenSubKey returns null for a missing key, so the next statement throws and the catch
        // returns null.
        RegistryKey key = Registry.LocalMachine.OpenSubKey(RegKeyName);
        string s = (string)key.GetValue(GetValueName);
        key.Close();
        s = StringUtility.DecryptString(s, cCryptKey);
        DateTime dt;
        if (TextExtensions.isNotNull(s) && DateTime.TryParse(s, out dt))
        {
          // Each read stores its outcome in the static RegistryKigen, and every failure path sets
          // it to null.
          RegistryKigen = dt;
          return dt;
        }
        RegistryKigen = null;
        return null;
      }
      catch
      {
        RegistryKigen = null;
        return null;
      }
    }

    /// <summary>
    /// レジストリの期限が１か月以内かどうか
    /// </summary>
    public static bool ChkRegKigen1Month()
    {
      try
      {
        DateTime? kigen = ReadDecryptKigenFromRegistry(LicenseManager.RegKeyName, LicenseManager.RegKeyValueName);
        if (TextExtensions.isNull((object)kigen))
        {
          return false;
        }
        DateTime dt = kigen.Value;
        DateTime today = DateTime.Now.Date;
        // True from one month before the stored date up to the stored date itself, compared by
        // day: for a date on the 15th, that runs from the 15th of the previous month to that 15th.
        if (today >= dt.Date.AddMonths(-1) && today <= dt.Date)
        {
          // Only inside that window is the date copied to AppGlobals.RegistryKigen, which is a
          // separate field from LicenseCore.RegistryKigen.
          AppGlobals.RegistryKigen = dt;
          return true;
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// ドライブのボリュームシリアル番号を取得する
    /// </summary>
    public static string GetHardDiskSerial(string dir = "")
    {
      // A dir that is empty or not an existing directory falls back to the drive of the current
      // directory.
      if (TextExtensions.isNotNull(dir) && Directory.Exists(dir))
      {
        dir = Path.GetPathRoot(dir);
      }
      else
      {
        dir = Path.GetPathRoot(Environment.CurrentDirectory);
      }
      // The root C:\ loses its trailing backslash and is wrapped in quotes, so the object path
      // becomes Win32_LogicalDisk="C:".
      if (dir.EndsWith("\\"))
      {
        dir = TextExtensions.Substr(dir, 0, dir.Length - 1);
      }
      dir = "\"" + dir + "\"";
      // WMI errors are not caught here and reach the caller.
      return (string)new ManagementObject("Win32_LogicalDisk=" + dir).Properties["VolumeSerialNumber"].Value;
    }

    public void LogWrite(int _LogLevel, string msg)
    {
      // Always logs under LicenseManager.cService through the management data connection, whatever
      // process is running.
      LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, _LogLevel, msg, true);
    }

    /// <summary>
    /// Set by the Sentinel search: true once a unit is found, false after status 3. The first-unit
    /// search stores any other status in HkeyErrStatus and leaves ExistHardKey unchanged.
    /// </summary>
    public static bool ExistHardKey = false;
    public static string HkeyErrStatus = "";
    /// <summary>
    /// Last value read by ReadDecryptKigenFromRegistry, or null when that read failed.
    /// </summary>
    public static DateTime? RegistryKigen = null;

    /// <summary>
    /// Names are translated once, when the class is first initialised, so a later language switch
    /// does not change them; GetHkeyInfo looks up every listed option here.
    /// </summary>
    public static Dictionary<OptCd, string> OptNameList = new Dictionary<OptCd, string>() {
            { OptCd.Base,MessageTranslator.TransMsg(33980)}, //'コアプログラム
            { OptCd.FMRP,MessageTranslator.TransMsg(33981)}, //'生産管理資材所要計画
            { OptCd.SetSeisan,MessageTranslator.TransMsg(23339)}, //'セット生産
            { OptCd.Heijyun,MessageTranslator.TransMsg(13096)}, //'物量平準化
            { OptCd.MultiLocation,MessageTranslator.TransMsg(26464)}, //'多棚管理
            { OptCd.BumoGant,MessageTranslator.TransMsg(34799)}, //'部門別稼働時間計算
            { OptCd.Haraidasi,MessageTranslator.TransMsg(26468)}, //'払い出し
            { OptCd.Koutei,MessageTranslator.TransMsg(26469)}, //'工程管理
            { OptCd.Pull,MessageTranslator.TransMsg(26471)}, //'PULL型管理
            { OptCd.Singouki,MessageTranslator.TransMsg(9897)}, //'新合わせ
            { OptCd.SCM,MessageTranslator.TransMsg(28379)}, //'連鎖倉庫
            { OptCd.Jyuchuu,MessageTranslator.TransMsg(6160)}, //'受注
            { OptCd.Seiban,MessageTranslator.TransMsg(4666)}, //'製番管理
            { OptCd.Proj,MessageTranslator.TransMsg(19126)}, //'プロジェクト管理
            { OptCd.BMInfo,MessageTranslator.TransMsg(26478)}, //'部材情報
            { OptCd.Rireki,MessageTranslator.TransMsg(8624)}, //'履歴管理
            { OptCd.Hinsitu,MessageTranslator.TransMsg(13095)}, //'品質管理
            { OptCd.Transaction,MessageTranslator.TransMsg(26483)}, //'やり取り情報
            { OptCd.NaibuTou,MessageTranslator.TransMsg(22092)}, //'内部統制
            { OptCd.Delv,MessageTranslator.TransMsg(6161)}, //'納期回答
            { OptCd.Sai,MessageTranslator.TransMsg(14188)}, //'在庫情報
            { OptCd.MultiPlant,MessageTranslator.TransMsg(34800)}, //'マルチプラント
            { OptCd.PTJBi,MessageTranslator.TransMsg(38301)}, //'配送管理
            { OptCd.Srvc,MessageTranslator.TransMsg(40705)}, //サービス品管理
            { OptCd.Daitai,MessageTranslator.TransMsg(46493)}, //代替品管理
            { OptCd.None,MessageTranslator.TransMsg(33983)}  //'使用不可
      };
    /// <summary>
    /// Must hold every TLang value, because GetHkeyInfo indexes it for all of them.
    /// </summary>
    public static Dictionary<TLang, string> LangNameList = new Dictionary<TLang, string>() {
            { TLang.Japanese,MessageTranslator.TransMsg(5825)}, //'日本語
            { TLang.SimpleChinese,MessageTranslator.TransMsg(33984)}, //'簡体中国
            { TLang.TradChinese,MessageTranslator.TransMsg(33985)}, //'繁体中国
            { TLang.English,MessageTranslator.TransMsg(33986)}, //'英語
            { TLang.Vietnamese,MessageTranslator.TransMsg(34347)} // ベトナム
      };


    /// <summary>
    /// Sentinel
    /// </summary>

    public class SentinelKeyMedia :ILicenseMedia
    {
      /// <summary>
      /// One static handle shared by all SentinelKeyMedia objects. Byte indices in use are 0-1
      /// version, 2 hard key type, 3 yobi flag, 4-5 client count, 6-8 GetHosyu date, 9-11 GetKigen
      /// date, 12-13 random key, 14 onward one byte per TLang value, and each option at its OptCd
      /// value.
      /// </summary>
      public static Superpro superpro;                     // sentinel  スーパープロ用

      /// <summary>
      /// The Sentinel media exchanges no mail, so both mail members do nothing.
      /// </summary>
      public void SendMail(int line)
      {
      }
      public void ReceiveMail()
      {
      }

      /// <summary>
      /// Sentinelを操作するためのクラスConstructor
      /// </summary>
      public SentinelKeyMedia()
      {
        superpro = new Superpro();
      }

      /// <summary>
      /// 指定された数をBit値(1,2,4,8,16...)に変換して返却する
      /// </summary>
      /// <param name="si"></param>
      private ushort lgetbit(int si)
      {
        // An si of 1 or less gives 1; otherwise 1 is shifted left si-1 places, so 3 gives 4 and 16
        // gives 32768. From 17 upward the bit leaves the ushort and the result is 0.
        ushort bBit = 1; //beginning bit

        if (1 < si)
        {
          si--;
          bBit <<= si;
        }
        return bBit;
      }
      /// <summary>
      /// ランダム数生成
      /// </summary>
      public ushort CreateRandomkey()
      {
        // lrandom(65535) returns 1 to 65535 and lchgus keeps that in ushort range, so the key is
        // never 0.
        return lchgus(lrandom(65535));
      }
      /// <summary>
      /// Sentinelとの接続確保
      /// </summary>
      /// <param name="line"></param>
      public bool KeyConnect(int line)
      {
        // The steps must run in this order: packet format, driver initialise, contact server set
        // to "no-net", terminal service check, then the first-unit search. Any non-zero status
        // stops the chain with false.
        if ((lconnsentinelreq() == false))
        {
          return false;
        }
        if ((lcheckservreq() == false))
        {
          return false;
        }
        if ((lproductcheckreq() == false))
        {
          return false;
        }
        if ((lcheckterminalreq() == false))
        {
          return false;
        }
        if ((lfindfirstlicenseresp() == false))
        {
          return false;
        }
        return true;
      }
      /// <summary>
      /// Sentinelとの接続を閉じる
      /// </summary>
      public bool Close()
      {
        // Releases the licence through the driver; any non-zero status gives false.
        return lrlslicense();
      }
      /// <summary>
      /// ドライババージョンを取得する。
      /// </summary>
      public string MediaInfo
      {
        get { return _stgetver(); }
      }
      /// <summary>
      /// 検索を行い、発見したユーザライセンスのハンドルが戻される。
      /// </summary>
      public bool NextKey()
      {
        // Continues the driver search; on success it also sets ExistHardKey.
        return lflndnextunitreq();
      }

      public int GetIntFromBoughtList(string keystr)
      {
        // The key has no BoughtList, so every lookup reports -1, the same value mail returns for a
        // missing entry.
        return -1;
      }
      /// <summary>
      /// ドングルキーに書き込まれているTxerバージョンを取得
      /// </summary>
      public int GetTxVer()
      {
        // The version is the word at indices 0 and 1, high byte first: stored bytes 0 and 41 read
        // as 41.
        return lgetword(0, 1);
      }
      /// <summary>
      /// ドングルキーに書き込まれているTxerバージョンを設定
      /// </summary>
      /// <param name="ver"></param>
      public bool SetTxVer(int ver)
      {
        // lchgus clamps the value to 0..65535 before it is split across the two bytes.
        ushort w = lchgus(ver);
        return lsetword(w, 0, 1);
      }
      /// <summary>
      /// イントのデータをushortに変換
      /// </summary>
      /// <param name="sj"></param>
      private ushort lchgus(int sj)
      {
        // Clamps out-of-range values: -5 becomes 0 and 70000 becomes 65535.
        if (sj < 0)
        {
          sj = 0;
        }
        if (65536 <= sj)
        {
          sj = 65535;
        }
        return (ushort)sj;
      }
      /// <summary>
      /// ドングルキーに書き込まれているTxerライセンス台数を取得
      /// </summary>
      public int GetClient()
      {
        // Indices 4 and 5 both map to key word 10, so the client count is that whole word.
        return lgetword(4, 5);
      }
      public bool isNotFound()
      {
        return false; //Sentinelの時は未発見機能は無い
      }
      /// <summary>
      /// ドングルキーに書き込まれているTxerライセンス台数を設定
      /// </summary>
      /// <param name="clientCount"></param>
      public bool SetClient(int clientCount)
      {
        ushort w = lchgus(clientCount);
        return lsetword(w, 4, 5);
      }
      /// <summary>
      /// ドングルキーに書き込まれているオプション可能数を取得
      /// </summary>
      /// <param name="opt"></param>
      public int GetOption(OptCd opt)
      {
        int r = 0;
        byte rr = 0;
        // The OptCd value is used directly as the byte index. A failed read gives 0; a successful
        // one gives 0 to 255.
        if (lgetkeydata((ushort)opt, out rr))
        {
          r = rr;
        }
        return r;
      }
      /// <summary>
      /// ドングルキーに書き込まれているオプション可能数を設定
      /// </summary>
      /// <param name="opt"></param>
      public bool SetOption(OptCd opt, int val)
      {
        // The cast keeps only the low 8 bits, so 300 is written as 44.
        return lsetkeydata((ushort)opt, (byte)val);
      }

      private ushort lchgldex(TLang sk)
      {
        // Language bytes start at index 14, one per TLang value.
        return (ushort)(14 + (int)sk);
      }
      public bool GetLang(TLang lang)
      {
        bool r = false;
        byte rr;
        if (lgetkeydata(lchgldex(lang), out rr))
        {
          // Any non-zero byte allows the language; a failed read denies it.
          r = (0 < rr);
        }
        else
        {
          r = false;
        }
        return r;
      }
      public bool SetLang(TLang lang, bool CanUse)
      {
        // true is stored as 1 and false as 0.
        return lsetkeydata(lchgldex(lang), Convert.ToByte(CanUse));
      }

      private DateTime? lcalcdate(byte sl, byte sm, byte sn)
      {
        DateTime? r = null;
        DateTime n = DateTime.Now;
        // The year is the current century of the local clock plus the two-digit byte, so the
        // stored year always lands in that century.
        int yyyy = n.Year / 100 * 100;
        if (99 < sl)
        {
          sl %= 100;
        }
        yyyy += sl;
        // Month 0 is raised to 1 and anything above 12 is cut to 12, although lgetdate already
        // rejects both.
        if (sm == 0)
        {
          sm = 1;
        }
        if (12 < sm)
        {
          sm = 12;
        }
        // An impossible day, such as 31 in month 4, throws; the catch turns it into day 0.
        if (0 < sn)
        {
          try
          {
            r = new DateTime(yyyy, sm, sn);
          }
          catch (Exception e)
          {
            sn = 0;
          }
        }
        // Day 0 stands for the last day of the month: the first of the next month minus one day,
        // so month 2 gives 28 or 29 depending on the leap year.
        if (sn == 0)
        {
          try
          {
            DateTime nextM = new DateTime(yyyy, sm, 1).AddMonths(1);
            r = nextM.AddDays(-1);
          }
          catch (Exception e)
          {
            r = null;
          }
        }
        return r;
      }
      private void lmakeymd(DateTime sol, out byte ssm, out byte ssn, out byte ssr)
      {
        // Only the last two digits of the year are kept; lcalcdate restores the century from the
        // clock.
        int i = sol.Year;
        ssm = (byte)(i % 100);
        ssn = (byte)sol.Month;
        ssr = (byte)sol.Day;
      }
      private DateTime? lgetdate(ushort ss, ushort st, ushort su)
      {
        DateTime? r = null;
        byte sdh;
        if (lgetkeydata(ss, out sdh) == false)
        {
          return r;
        }
        // All three reads must succeed. A year byte above 99 or a month outside 1..12 gives null,
        // while the day passes on as stored and lcalcdate corrects it.
        if (99 < sdh)
        {
          return r;
        }
        byte sdm;
        if (lgetkeydata(st, out sdm) == false)
        {
          return r;
        }
        // 0がダメ
        if ((sdm == 0) || (12 < sdm))
        {
          return r;
        }
        byte sdn;
        if (lgetkeydata(su, out sdn) == false)
        {
          return r;
        }
        r = lcalcdate(sdh, sdm, sdn);
        return r;
      }
      private bool lputdate(DateTime? d, ushort sw, ushort sx, ushort sy)
      {
        bool r = true;
        byte sphh, spmm, spnn;
        // A null date is written as three zero bytes, which lgetdate reads back as null because
        // month 0 is rejected.
        if (d != null)
        {
          DateTime dd = ((DateTime?)d).Value;
          lmakeymd(dd, out sphh, out spmm, out spnn);
        }
        else
        {
          sphh = 0;
          spmm = 0;
          spnn = 0;
        }
        // All three writes are attempted, and the result is false if any one of them failed.
        if (lsetkeydata(sw, sphh) == false)
        {
          r = false;
        }
        if (lsetkeydata(sx, spmm) == false)
        {
          r = false;
        }
        if (lsetkeydata(sy, spnn) == false)
        {
          r = false;
        }
        return r;
      }

      /// <summary>
      /// ドングルキーに書き込まれているオプション保有期限年月日を取得
      /// </summary>
      public DateTime? GetHosyu()
      {
        // Bytes 6, 7 and 8 hold year, month and day.
        return lgetdate(6, 7, 8);
      }
      /// <summary>
      /// ドングルキーに書き込まれているオプション保有期限年月日を設定
      /// </summary>
      /// <param name="dt"></param>
      public bool SetHosyu(DateTime? dt)
      {
        return lputdate(dt, 6, 7, 8);
      }
      /// <summary>
      /// ドングルキーに書き込まれている使用期限年月日を取得
      /// </summary>
      public DateTime? GetKigen()
      {
        // Bytes 9, 10 and 11 hold year, month and day.
        return lgetdate(9, 10, 11);
      }
      /// <summary>
      /// ドングルキーに書き込まれている使用期限年月日を設定
      /// </summary>
      /// <param name="dt"></param>
      public bool SetKigen(DateTime? dt)
      {
        return lputdate(dt, 9, 10, 11);
      }
      /// <summary>
      /// ２つのアドレスからushortを読み込む
      /// </summary>
      private ushort lgetword(ushort te, ushort tf)
      {
        // If either byte read fails the result is 0, not a partial value. Otherwise hi becomes the
        // upper 8 bits: hi 0x01 with di 0x2C gives 300.
        bool bl = true;
        byte hi, di;
        ushort r = 0;
        if (lgetkeydata(te, out hi) == false)
        {
          bl = false;
        }
        if (lgetkeydata(tf, out di) == false)
        {
          bl = false;
        }
        if (bl)
        {
          r |= hi;
          r <<= 8;
          r |= di;
        }
        return r;
      }
      /// <summary>
      /// ushortを２つのアドレスに書き込む
      /// </summary>
      private bool lsetword(ushort tg, ushort th, ushort ti)
      {
        // The high byte goes to index th and the low byte to ti; both writes are attempted, and
        // false is returned if either failed.
        bool r = true;
        ushort shikibetu;
        shikibetu = lhibyte(tg);
        if (lsetkeydata(th, (byte)shikibetu) == false)
        {
          r = false;
        }
        shikibetu = llobyte(tg);
        if (lsetkeydata(ti, (byte)shikibetu) == false)
        {
          r = false;
        }
        return r;
      }
      /// <summary>
      /// ドングルキーに書き込まれているランダム整数番号を取得
      /// </summary>
      public int GetRandomKey()
      {
        // Bytes 12 and 13, high byte first.
        return lgetword(12, 13);
      }
      /// <summary>
      /// ランダム整数番号を書き込む
      /// </summary>
      /// <param name="randomkey"></param>
      public bool SetRandomKey(ushort randomkey = 1)
      {
        // Any non-zero argument, including the default 1, is replaced by a fresh random value;
        // only 0 is written as given, which clears the key.
        if (randomkey != 0)
        {
          randomkey = CreateRandomkey();
        }
        return lsetword(randomkey, 12, 13);
      }
      /// <summary>
      /// 予備キーかどうか
      /// </summary>
      public bool GetIsYobiKey()
      {
        byte yori = 0;
        // A failed read leaves yori at 0, so an unreadable key counts as not a yobi key.
        lgetkeydata(3, out yori);
        return (0 < yori);
      }
      /// <summary>
      /// 予備キーかどうか
      /// </summary>
      /// <param name="bl"></param>
      public bool SetIsYobiKey(bool bl)
      {
        return lsetkeydata(3, Convert.ToByte(bl));
      }
      /// <summary>
      /// ハードキー種別を取得
      /// </summary>
      public THardKeyType GetHardKeyType()
      {
        THardKeyType r = THardKeyType.Non;
        byte hh = 0;
        // Byte 2; a failed read leaves 0, which is cast to THardKeyType like any stored byte.
        lgetkeydata(2, out hh);
        try
        {
          r = (THardKeyType)hh;
        }
        catch (Exception e)
        {
        }
        return r;
      }
      /// <summary>
      /// ハードキー種別を設定
      /// </summary>
      /// <param name="hktype"></param>
      public bool SetHardKeyType(THardKeyType hktype)
      {
        return lsetkeydata(2, (byte)hktype);
      }
      /// <summary>
      /// キーの値を全てゼロにクリアする
      /// </summary>
      public bool Clear()
      {
        bool rr = true;
        // Indices 0 to 111 cover key words 8 through 63 under ladrcalc. Each byte is its own
        // read-modify-write, and one failure makes the result false without stopping the loop.
        for (ushort n = 0; n < 112; n++)
        {
          if (lsetkeydata(n, 0) == false)
          {
            rr = false;
          }
        }
        return rr;
      }

      /// <summary>
      /// トランスポートパケット構造体のサイズを設定。このAPIは、SuperPro Transport Option TCP/IPおよびSentinel File Monitorと統合されているアプリケーションでは必須。                                                                                                    
      /// </summary>
      private bool lconnsentinelreq()
      {
        if (superpro.RNBOsproFormatPacket(Superpro.SPRO_APIPACKET_SIZE) == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      /// Sentinelリソースを初期化して、Sentinelドライバとの通信を確立
      /// </summary>
      private bool lcheckservreq()
      {
        if (superpro.RNBOsproInitialize() == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      ///  SuperProデバイスがサーバDLL経由でネットワーク上のサーバコンポーネントと通信する必要があるかどうかの情報を取得または設定
      /// </summary>
      private bool lproductcheckreq()
      {
        string s = "no-net";

        if (superpro.RNBOsproSetContactServer(s) == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      /// ターミナルサービスが有効かどうか確認する
      /// </summary>
      private bool lcheckterminalreq()
      {
        int n = 0;
        if (superpro.RNBOsproCheckTerminalService(n) == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      /// 検索を行い、発見した最初のライセンスのハンドルが戻される。
      /// </summary>
      private bool lfindfirstlicenseresp()
      {
        ushort r = 0;
        // The search uses cDeveloperId; status 0 means a unit was found.
        r = superpro.RNBOsproFindFirstUnit(cDeveloperId);
        if (r == 0)
        {
          ExistHardKey = true;
          HkeyErrStatus = "";
          return true;
        }
        // Status 3 clears ExistHardKey and keeps the earlier HkeyErrStatus. Any other failure
        // records the numeric status as text and leaves ExistHardKey as it was.
        if (r == 3)
        {
          ExistHardKey = false;
        }
        else
        {
          HkeyErrStatus = r.ToString();
        }
        return false;
      }
      /// <summary>
      /// ushortから大桁を抜き出す
      /// </summary>
      /// <param name="te"></param>
      private byte lhibyte(ushort te)
      {
        // Shifts the high byte down: 0x1234 gives 0x12.
        return (byte)(ushort)(te >> 8);
      }
      /// <summary>
      /// ushort から小桁を抜き出す
      /// </summary>
      /// <param name="tf"></param>
      private byte llobyte(ushort tf)
      {
        // Shifting left 8 and truncating to ushort drops the high byte, then shifting back
        // restores the low byte: 0x1234 gives 0x34.
        return (byte)(ushort)((ushort)(tf << 8) >> 8);
      }
      /// <summary>
      /// ushortに値を挿入する
      /// </summary>
      /// <param name="tg"></param>
      /// <param name="th"></param>
      private ushort lsethibyte(ushort tg, byte th)
      {
        // Keeps the low byte of tg and puts th above it: tg 0x1234 with th 0xAB gives 0xAB34.
        ushort lw = (ushort)((ushort)(tg << 8) >> 8);
        ushort hw = (ushort)(th << 8);//ここでushortに拡張                        
        return (ushort)(lw | hw);
      }
      /// <summary>
      /// ushortの小桁に値を挿入する
      /// </summary>
      /// <param name="ti"></param>
      /// <param name="tj"></param>
      private ushort lsetlobyte(ushort ti, byte tj)
      {
        // Keeps the high byte of ti and replaces the low byte: ti 0x1234 with tj 0xAB gives
        // 0x12AB.
        return (ushort)((ushort)((ushort)(ti >> 8) << 8) | tj);
      }
      /// <summary>
      /// ドングルキーの近似アドレスを求める
      /// </summary>
      /// <param name="tk"></param>
      /// <param name="tl"></param>
      private ushort ladrcalc(ushort tk, out bool tl)
      {
        // Two byte indices share one word, counting from word 8. Even index 4 maps to the high
        // byte of word 10 and odd index 5 to its low byte; tl is true for the high byte.
        tl = true;
        ushort r = 0;
        if (tk % 2 == 0)
        {
          tl = true;
          r = tk;
        }
        else
        {
          tl = false;
          r = (ushort)(tk - 1);
        }
        r /= 2;
        r += 8;
        return r;
      }
      /// <summary>
      /// ドングルキーの値を取得する
      /// </summary>
      /// <param name="tm"></param>
      /// <param name="tn"></param>
      private bool lgetkeydata(ushort tm, out byte tn)
      {
        tn = 0;
        bool lw;
        ushort adr = ladrcalc(tm, out lw);
        ushort shf = 0;
        // Reads the whole word and takes the half chosen by ladrcalc; tn stays 0 when the read
        // fails.
        if (superpro.RNBOsproRead(adr, ref shf) == 0)
        {
          if (lw)
          {
            tn = lhibyte(shf);
          }
          else
          {
            tn = llobyte(shf);
          }
          return true;
        }
        return false;
      }
      /// <summary>
      /// ドングルキーに値を書き込む
      /// </summary>
      /// <param name="to"></param>
      /// <param name="tp"></param>
      private bool lsetkeydata(ushort to, byte tp)
      {
        bool l;
        // 編集対象のushort領域を算出
        ushort adr = ladrcalc(to, out l);
        // ushortデータ呼び出し
        ushort w;
        // Reading the word first lets the other byte be written back unchanged alongside the new
        // one.
        lreadword(adr, out w);
        // 上位または下位の８ビットを編集する
        ushort hdsje = 0;
        if (l)
        {
          hdsje = lsethibyte(w, tp);
        }
        else
        {
          hdsje = lsetlobyte(w, tp);
        }
        // データ書き込み
        byte us = 0;
        // Every write passes cWritePassword, with 0 in us.
        if (superpro.RNBOsproWrite(cWritePassword, adr, ref hdsje, ref us) == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      /// ushortで値を呼び出す
      /// </summary>
      /// <param name="tq"></param>
      /// <param name="tr"></param>
      private bool lreadword(ushort tq, out ushort tr)
      {
        tr = 0;
        if (superpro.RNBOsproRead(tq, ref tr) == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      /// ライセンスエリアを解放
      /// </summary>
      private bool lrlslicense()
      {
        ushort ksa = 0;

        if (superpro.RNBOsproReleaseLicense(0, ref ksa) == 0)
        {
          return true;
        }
        return false;
      }
      /// <summary>
      /// 指定したカウント数までを乱数で返却（1～）
      /// </summary>
      /// <param name="ts"></param>
      private static int lrandom(int ts)
      {
        byte[] bs = new byte[2];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(bs);
        // Two random bytes form 0 to 65535. Taking that modulo ts and adding 1 gives 1 to ts, so
        // lrandom(65535) yields 1 to 65535; a ts of 0 throws DivideByZeroException.
        return BitConverter.ToUInt16(bs, 0) % ts + 1;
      }
      /// <summary>
      /// Sentinelドライバのバージョン情報の取得
      /// </summary>
      private string _stgetver()
      {
        byte major = 0; //ドライバのメジャーバージョン番号を取得
        byte minor = 0; //ドライバのマイナーバージョン番号を取得
        byte revise = 0; //ドライバのリビジョンバージョン番号を取得
        byte ostp = 0; //OS → 5:WindowsNT,7:Windows95,8:Novell,10:unknow
        //上記全てから文字列を作成
        string s = "";

        // On success it builds multi-line text with the driver version and OS type. An OS code
        // outside the four cases leaves the type text empty, and a failed call returns null rather
        // than empty text.
        if (superpro.RNBOsproGetVersion(ref major, ref minor, ref revise, ref ostp) == 0)
        {
          string os = "";
          switch (ostp)
          {
            case 5:
              os = ostp.ToString() + " (Windows NT system driver)";
              break;
            case 7:
              os = ostp.ToString() + " (Windows 95 system driver)";
              break;
            case 8:
              os = ostp.ToString() + " (Novell system driver)";
              break;
            case 10:
              os = ostp.ToString() + " (Unknown driver type)";
              break;
          }
          s = "Major Version : " + Convert.ToString(major) +
              ",Minor Version : " + Convert.ToString(minor) +
              "\nRevision : " + Convert.ToString(revise) +
              "\nOS Driver Type : " + os;
        }
        else
        {
          s = null;
        }
        return s;
      }

      /// <summary>
      /// 続いて検索を行い、発見した次のキーのハンドルが戻される。
      /// </summary>
      private bool lflndnextunitreq()
      {
        //クリアして、次の検索
        ushort r = 0;
        // Status 0 marks a unit as present and status 3 clears ExistHardKey. Unlike the first
        // search, other statuses are not recorded in HkeyErrStatus.
        r = superpro.RNBOsproFindNextUnit();
        if (r == 0)
        {
          ExistHardKey = true;
          return true;
        }
        if (r == 3)
        {
          ExistHardKey = false;
        }
        return false;
      }

      /// <summary>
      /// cDeveloperId is passed to RNBOsproFindFirstUnit, and cWritePassword to every
      /// RNBOsproWrite.
      /// </summary>
      private static ushort cDeveloperId = 57608;
      private static ushort cWritePassword = 2465;
    }

    /// <summary>
    /// Mail
    /// </summary>
    public class MailLicenseMedia : ILicenseMedia
    {
      /// <summary>
      /// Created on first use by SendMail or ReceiveForLicense and reused afterwards.
      /// </summary>
      private LicenseMailClient licMail;
      /// <summary>
      /// Counts the calls KeyConnect has skipped since the last exchange; -1 forces the next call
      /// to connect.
      /// </summary>
      private int SkipCount;
      /// <summary>
      /// Counts exchanges up to 999999. The first five calls always connect, and from the third
      /// exchange on, the longer retry and mail-skip rules in ReceiveMail apply.
      /// </summary>
      private int ConnCount;
      /// <summary>
      /// Stops KeyConnect from starting a second exchange while one is running.
      /// </summary>
      private bool inKeyConnect;

      public void SendMail(int line)
      {
        // Nothing is sent until NKey is set; stop or not-found replies clear it in
        // ReceiveForLicense, which also stops later sends.
        if (TextExtensions.isNull(NKey))
        {
          return;
        }
        // In the service process with SkipMailSend on, three calls are skipped while the counter
        // climbs to 3. The fourth call resets the counter and the flag and sends.
        if (LicenseManager.SkipMailSend && AppGlobals.Iam == AppGlobals.cService)
        {
          if (LicenseManager.SkipMailSendCount >= 3)
          {
            LicenseManager.SkipMailSendCount = 0;
            LicenseManager.SkipMailSend = false;
            LicenseManager.DebLog(1750, MessageTranslator.TransMsg(39303), false); //[スキップカウント３なのでメール送信実施]
          }
          else
          {
            LicenseManager.SkipMailSendCount++;
            LicenseManager.DebLog(1750, MessageTranslator.TransMsg(39304) + LicenseManager.SkipMailSendCount.ToString(), false);  //[スキップカウントアップ]
            return;
          }
        }
        if (licMail == null)
        {
          licMail = new LicenseMailClient();
        }
        string StartTm = LicenseTimerServer.StartTime;
        // An empty start time is replaced by AppGlobals.cMailTest in the body.
        if (TextExtensions.isNull(StartTm)) { StartTm = AppGlobals.cMailTest; }
        string lineMsg = line.ToString();
        // The start, stop and test marks become the words start, stop or test in the body; any
        // other line is sent as its number.
        if (line == AppGlobals.MailMarkOfStart)
        {
          lineMsg = "start";
        }
        else if (line == AppGlobals.MailMarkOfStop)
        {
          lineMsg = "stop";
        }
        else if (line == AppGlobals.MailMarkOfTest)
        {
          lineMsg = "test";
        }
        string Msg = LicenseMailClient.MakeBody(NKey, LID, StartTm, LicenseMailClient.GetTime(), Environment.MachineName, lineMsg);
        // The subject joins cKeyStr, NKey and LID with commas, and the recipient is FuMailAdr at
        // FuMailHost.
        licMail.SendForLicense(
          AppGlobals.UsMailHost, AppGlobals.UsMailAdr, AppGlobals.UsMailPW,
          SendPortNum,
          AppGlobals.FuMailAdr + "@" + AppGlobals.FuMailHost, AppGlobals.cKeyStr + "," + NKey + "," + LID, Msg, LicenseMailClient.GetTime()
          );

      }

      /// <summary>
      /// 受信したメール本文を辞書化する
      /// </summary>
      /// <param name="body"></param>
      /// <param name="srBoughtList"></param>
      void BodyToBoughtList(string body, ref Dictionary<string, object> srBoughtList)
      {
        // The dictionary is cleared first, so each parse replaces all previous licence data.
        srBoughtList.Clear();
        while (true)
        {
          string yEntry = "";
          string keyWord;
          string mailMode;
          if (LicenseManager.DoMailAngou)
          {
            mailMode = "=";
          }
          else
          {
            mailMode = "=3D";
          }
          yEntry = AppGlobals.UL.CutStr(ref body);
          keyWord = AppGlobals.UL.CutStr(mailMode, ref yEntry, false).ToUpper();
          // Keys are upper-cased and a repeated key keeps its first value; the separator between
          // key and value depends on DoMailAngou.
          if (!srBoughtList.ContainsKey(keyWord))
          {
            srBoughtList.Add(keyWord, yEntry);
          }
          // At least one entry is always parsed, even for an empty body, and the loop ends once
          // CutStr has consumed the whole body.
          if (TextExtensions.isNotNull(body) == false)
          {
            break;
          }
        }

      }

      /// <summary>
      /// メールの受取チェック
      /// </summary>
      string ReceiveForLicense()
      {
        string r = "";
        if (TextExtensions.isNull(NKey)) { return r; } //NKey がない場合は受信チェック不要
        if (licMail == null)
        {
          licMail = new LicenseMailClient();
        }
        // Fetches the received messages for NKey; a null list means nothing arrived and returns
        // empty text.
        List<string> rs =
        licMail.ReceiveForLicense(
          AppGlobals.UsMailHost, RecePortNum,
          AppGlobals.UsMailAdr, AppGlobals.UsMailPW,
          NKey 
          );
        if (rs == null)
        {
          return "";
        }
        // KadouchuuMsg is reset on every poll that returns a list, so it reflects only this poll.
        LicenseManager.KadouchuuMsg = "";
        foreach (string ss in rs)
        {
          string nykey;
          string btime;
          string status;
          string body;
          // Only messages whose parsed key equals NKey count. Because NKey is static and may be
          // cleared inside this loop, later messages are then compared with the emptied key.
          if (LicenseMailClient.GetNKeyStartTime(ss, out nykey, out btime, out status, out body) == NKey)
          {
            r = body;
            // Not-found and stop replies wipe NKey, LID and BoughtList and leave one upper-cased
            // marker with value 1, which isNotFound and the Count check in KeyConnect then see.
            if (body.Contains(AppGlobals.cNotFound))
            {
              NKey = "";
              LID = "";
              BoughtList.Clear();
              BoughtList.Add(AppGlobals.cNotFound.ToUpper(), 1);
              LicenseManager.WriteErrMsg_Static(LicenseManager.ServerManager.LicenseDb, LicenseManager.ServerManager.MngeData, AppGlobals.cNotFoundStr, false, true);
            }
            else if (body.Contains(AppGlobals.cStopSendLicense))
            {
              NKey = "";
              LID = "";
              BoughtList.Clear();
              BoughtList.Add(AppGlobals.cStopSendLicense.ToUpper(), 1);
              LicenseManager.WriteErrMsg_Static(LicenseManager.ServerManager.LicenseDb, LicenseManager.ServerManager.MngeData, AppGlobals.cStopSendLicenseMsg, false, true);
            }
            else if (body.Contains(AppGlobals.cStopRemote))
            {
              NKey = "";
              LID = "";
              BoughtList.Clear();
              BoughtList.Add(AppGlobals.cStopSendLicense.ToUpper(), 1);
              LicenseManager.WriteErrMsg_Static(LicenseManager.ServerManager.LicenseDb, LicenseManager.ServerManager.MngeData, AppGlobals.cStopRemoteMsg, false, true);
            }
            else
            {
              // A cKadouchuu reply still loads its licence data, but it clears NKey and LID, so no
              // further mail is sent or received until they are set again.
              if (body.Contains(AppGlobals.cKadouchuu))
              {
                NKey = "";
                LID = "";
                LicenseManager.KadouchuuMsg = AppGlobals.cKadouchuuMsg;
              }
              BodyToBoughtList(body, ref BoughtList);
              // A cKeikoku entry in the parsed data writes cLicenseErrMsg but keeps the data.
              if (TextExtensions.isNotNull(GetStrFromBoughtList(AppGlobals.cKeikoku)))
              {
                LicenseManager.WriteErrMsg_Static(LicenseManager.ServerManager.LicenseDb, LicenseManager.ServerManager.MngeData, AppGlobals.cLicenseErrMsg, false, true);
              }
            }
            // The service stops at the first match; other processes keep scanning, and the last
            // matching body is returned.
            if (AppGlobals.Iam == AppGlobals.cService)
            {
              break; //見つかったらループ脱出
            }
          }
        }
        return r;
      }
      /// <summary>
      /// ライセンスを最後に接続を確認した日時
      /// </summary>
      /// <param name="ob"></param>
      DateTime? ReadDate(out string ob)
      {
        ob = "";
        if (LicenseManager.ServerManager == null || LicenseManager.ServerManager.MngeData == null)
        {
          return null;
        }
        // Selects the one management row keyed by USERID ALL, cSectionOk, cEntryOk and CKEY NONE,
        // the row that ReceiveMail writes after a successful receive.
        string wh = " where USERID=" + LicenseManager.ServerManager.MngeData.MngeLibrary.MojiIns("ALL")
          + " and SECTION=" + LicenseManager.ServerManager.MngeData.MngeLibrary.MojiIns(cSectionOk)
          + " and ENTRY=" + LicenseManager.ServerManager.MngeData.MngeLibrary.MojiIns(cEntryOk)
          + " and CKEY=" + LicenseManager.ServerManager.MngeData.MngeLibrary.MojiIns("NONE");
        decimal? v = LicenseManager.ServerManager.MngeData.MngeLibrary.GetDcmEx("select FLOATVAL from " + AppGlobals.MngeTbl + wh);
        if (v == null)
        {
          return null;
        }
        ob = LicenseManager.ServerManager.MngeData.MngeLibrary.GetStr("select TEXTVAL from " + AppGlobals.MngeTbl + wh);
        // FLOATVAL holds DateTime.ToBinary of the receive day, and ob returns TEXTVAL still
        // encrypted.
        return DateTime.FromBinary((long)v.Value).Date;
      }

      /// <summary>
      /// 使用者がメールを最後に受取った日時を書く
      /// </summary>
      public void ReceiveMail()
      {
        try
        {
          string tm = "";
          int i = 0;
          // Three attempts by default; from the third connection on, a larger RetryCount from the
          // server manager replaces it.
          int retry = 3;
          if (ConnCount >= 3)
          {
            if (LicenseManager.ServerManager.RetryCount > retry)
            {
              retry = LicenseManager.ServerManager.RetryCount;
            }
          }
          while (i < retry && TextExtensions.isNull(tm))
          {
            // Each attempt waits one second first, so three failed attempts take at least three
            // seconds.
            Thread.Sleep(1000);
            tm = ReceiveForLicense();
            if (TextExtensions.isNotNull(tm) && LicenseManager.ServerManager != null)
            {

              TMngeRc mr = new TMngeRc();
              mr.UserID = "ALL";
              mr.Section = cSectionOk;
              mr.Entry = cEntryOk;
              mr.CKey = "NONE";
              // Today's date is stored as ToBinary and the reply body is encrypted with cCryptKey,
              // ready for ReadDate.
              mr.FloatVal = DateTime.Today.ToBinary();
              mr.TextVal = StringUtility.EncryptString(tm, cCryptKey);
              if (LicenseManager.ServerManager != null && LicenseManager.ServerManager.MngeDataMail != null)
              {
                string wh = " where USERID=" + LicenseManager.ServerManager.RLMail.MojiIns(mr.UserID) + " and SECTION=" + LicenseManager.ServerManager.RLMail.MojiIns(mr.Section) + " and ENTRY=" + LicenseManager.ServerManager.RLMail.MojiIns(mr.Entry) + " and CKEY=" + LicenseManager.ServerManager.RLMail.MojiIns(mr.CKey);
                // Updates the row if it exists and inserts it otherwise, keeping a single cached
                // reply.
                if (LicenseManager.ServerManager.MngeDataMail.GetSQL("select * from " + AppGlobals.MngeTbl + wh))
                {
                  LicenseManager.ServerManager.RLMail.ExeSQL("update " + AppGlobals.MngeTbl + " set FLOATVAL=" + DateTime.Today.ToBinary().ToString() + ",TEXTVAL=" + LicenseManager.ServerManager.RLMail.MojiIns(mr.TextVal) + LicenseManager.ServerManager.RLMail.SetInputDate(false) + wh);
                }
                else
                {
                  LicenseManager.ServerManager.MngeDataMail.Insert(mr);
                }
              }
              break;
            }
            i++;
          }
          if (TextExtensions.isNull(tm))
          {
            // SkipCount -1 makes the next KeyConnect call connect instead of skipping.
            SkipCount = -1;
            string ob;
            DateTime? dt = ReadDate(out ob);
            // The fallback runs only in the service process and only when an earlier receive was
            // recorded; otherwise BoughtList keeps whatever it held.
            if (dt != null && AppGlobals.Iam == AppGlobals.cService)
            {
              // Once the last good receive is AllowDaysGet days old or more (10 with the default),
              // the licence data is dropped.
              if ((DateTime.Today.Date - ((DateTime)dt).Date).Days >= AllowDaysGet())
              {
                LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, "ALL", 0, MessageTranslator.TransMsg(39068), true); // Txサービス(4.0.0+): Txライセンスメールでの受信ができませんでした、メール送信の設定を確認してください。
                BoughtList.Clear();
              }
              else
              {
                ob = StringUtility.DecryptString(ob, cCryptKey);
                // Renaming the SkipCount key makes AllowSkipCount return -1 while cached data is
                // in use, so every KeyConnect call connects until a fresh reply arrives.
                ob = ob.Replace("SkipCount", "No SkipCount");
                // Only the last 30 characters of the body go to the debug log.
                LicenseManager.DebLog(1856, MessageTranslator.TransMsg(39305) + TextExtensions.Substr(ob, ob.Length - 30, 30), false);
                if (ConnCount >= 3)
                {
                  // From the third connection on, an existing SMTP client turns on SkipMailSend,
                  // so the next three SendMail calls in the service are skipped.
                  if (licMail.SmtpClientForLicense != null)
                  {
                    LicenseManager.SkipMailSend = true;
                  }
                }
                // The cached reply becomes the licence data until a fresh reply replaces it.
                BodyToBoughtList(ob, ref BoughtList);
                string AllowDayName = "";
                if (AllowDaysGet() < 10)
                {
                  AllowDayName = " " + AllowDaysGet().ToString();
                }
                if (AppGlobals.Iam == AppGlobals.cService)
                {
                  LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, "ALL", 0, MessageTranslator.TransMsg(39567) + "\r\n" + MessageTranslator.TransMsg(39568) + AllowDayName, true); // ライセンスメールでの受信が直近の運用許容日数分（{0} 日）できていないため、ライセンスのデータを一時的に前回接続時の状態に設定します。
                }
              }
            }
          }
          else
          {
            if (AppGlobals.Iam == AppGlobals.cService)
            {
              LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, "ALL", 0, MessageTranslator.TransMsg(39569), true);
            }
            LicenseManager.DebLog(1871, MessageTranslator.TransMsg(39306) + TextExtensions.Substr(tm, tm.Length - 30, 30), false);
          }
        }
        catch (Exception ex)
        {
          // Exceptions are logged only in the service process and never rethrown.
          if (AppGlobals.Iam == AppGlobals.cService)
          {
            LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, "ALL", 0, MessageTranslator.TransMsg(39570), true); // ライセンスメールでの受信が直近の運用許容日数分（{0} 日）できなかったため、ライセンスのデータを消去します。
          }
        }
      }
      /// <summary>
      /// BOUGHTLISTから値を取得して文字列として返却
      /// </summary>
      /// <param name="keystr"></param>
      public string GetStrFromBoughtList(string keystr)
      {
        // Keys are stored upper-cased, so lookups ignore case; a missing key gives empty text.
        keystr = keystr.ToUpper();
        if (BoughtList.ContainsKey(keystr))
        {
          return BoughtList[keystr].ToString();
        }
        return "";
      }
      /// <summary>
      /// BOUGHTLISTから値を取得して数値として返却
      /// </summary>
      /// <param name="keystr"></param>
      public int GetIntFromBoughtList(string keystr)
      {
        // A missing key gives -1, which callers can tell apart from a stored 0; present values go
        // through ConvI.
        keystr = keystr.ToUpper();
        if (BoughtList.ContainsKey(keystr))
        {
          return AppGlobals.UL.ConvI(BoughtList[keystr]);
        }
        return -1;
      }
      /// <summary>
      /// メールでライセンスを確認する
      /// </summary>
      /// <param name="line"></param>
      public bool KeyConnect(int line)
      {
        // A call made during a running exchange does nothing and just reports the current
        // BoughtList state.
        if (inKeyConnect == false)
        {
          // Connects on the first five calls, after a failed receive, or once SkipCount reaches
          // AllowSkipCount. With AllowSkipCount 3 that means three skipped calls, then one
          // exchange; a missing SkipCount entry (-1) makes every call connect.
          if (ConnCount < 5|| SkipCount < 0 ||SkipCount>= AllowSkipCount())
          {
            if (ConnCount < 999999)
            {
              ConnCount++;
            }
            LicenseManager.DebLog(1878, MessageTranslator.TransMsg(39308) + ConnCount.ToString(), false);
            SkipCount = 0;
            try
            {
              // inKeyConnect stays true through send, wait and receive, and finally clears it even
              // after an exception has been logged.
              inKeyConnect = true;
              SendMail(line);
              LicenseMailClient.Wait(true);
              ReceiveMail();
            }
            catch (Exception e)
            {
              LicenseManager.LogWrite_Static(LicenseManager.ServerManager.MngeData, LicenseManager.cService, 0, MessageTranslator.TransMsg(39309) + e.Message, true);
              LicenseManager.DebLog(1931, MessageTranslator.TransMsg(39309)+ e.Message, false);
            }
            finally
            {
              inKeyConnect = false;
            }
          }
          else
          {
            SkipCount++;
            LicenseManager.DebLog(1878, "●SKIP● in KeyConnect ConnectCount="+ SkipCount.ToString(), false);
          }
        }
        // The result reflects the shared BoughtList, so a skipped call still returns true when an
        // earlier exchange or the cached body filled it.
        return (BoughtList.Count >0);

      }
      /// <summary>
      /// 接続を閉じる
      /// </summary>
      public bool Close()
      {
        return true;
      }
      /// <summary>
      /// 情報ウィンドウに使用者のIDを表示
      /// </summary>
      public string MediaInfo
      {
        // The UserID entry, or empty text when it is absent.
        get { return GetStrFromBoughtList("UserID"); }
      }
      /// <summary>
      /// 検索を行い、発見したキーの番号が戻される。　（未発見）
      /// </summary>
      public bool NextKey()
      {
        return true;
      }
      /// <summary>
      /// PC起動後の許容接続失敗回数を取得
      /// </summary>
      private int AllowSkipCount()
      {
        return GetIntFromBoughtList("SkipCount");
      }
      /// <summary>
      /// ライセンスでの受信が直近の運用許容日数分できなかった場合にライセンスを消去する
      /// </summary>
      private int AllowDaysGet()
      {
        int r = GetIntFromBoughtList("AllowDays");
        // Floors the value at 10: a missing entry (-1) or 7 becomes 10, while 30 stays 30.
        if (r < 10) r = 10;
        return r;
      }
      /// <summary>
      /// Txerバージョンを取得
      /// </summary>
      public int GetTxVer()
      {
        // Returns -1 when the reply has no Ver entry, which GetHkeyInfo shows as an unknown
        // version.
        return GetIntFromBoughtList("Ver");
      }
      /// <summary>
      /// Txerバージョンを設定
      /// </summary>
      /// <param name="ver"></param>
      public bool SetTxVer(int ver)
      {
        // Mail setters store nothing and report true; mail data changes only when a reply is
        // received.
        return true;
      }
      /// <summary>
      /// Txerライセンス台数を取得
      /// </summary>
      public int GetClient()
      {
        return GetIntFromBoughtList("UserNum");
      }
      public bool isNotFound()
      {
        // Matches the marker that ReceiveForLicense stores with value 1 after a not-found reply.
        return (GetIntFromBoughtList(AppGlobals.cNotFound) == 1);
      }
      /// <summary>
      /// Txerライセンス台数を設定
      /// </summary>
      /// <param name="clientCount"></param>
      public bool SetClient(int clientCount)
      {
        return true;
      }
      /// <summary>
      /// オプション可能数を取得
      /// </summary>
      /// <param name="opt"></param>
      public int GetOption(OptCd opt)
      {
        // Each option reads its own entry name, and some differ from the enum name: Transaction
        // reads Trans, Delv reads NoukiKai, PTJBi reads Haiso. Base and unlisted options give 0,
        // and a missing entry gives -1.
        if (opt == OptCd.FMRP)
        {
          return GetIntFromBoughtList("fMRP");
        }
        else if (opt == OptCd.SetSeisan)
        {
          return GetIntFromBoughtList("SetSeisan");
        }
        else if (opt == OptCd.Heijyun)
        {
          return GetIntFromBoughtList("Heijyun");
        }
        else if (opt == OptCd.MultiLocation)
        {
          return GetIntFromBoughtList("MultiLocation");
        }
        else if (opt == OptCd.BumoGant)
        {
          return GetIntFromBoughtList("BumoGant");
        }
        else if (opt == OptCd.Haraidasi)
        {
          return GetIntFromBoughtList("Haraidasi");
        }
        else if (opt == OptCd.Koutei)
        {
          return GetIntFromBoughtList("Koutei");
        }
        else if (opt == OptCd.Pull)
        {
          return GetIntFromBoughtList("Pull");
        }
        else if (opt == OptCd.Singouki)
        {
          return GetIntFromBoughtList("Singouki");
        }
        else if (opt == OptCd.SCM)
        {
          return GetIntFromBoughtList("SCM");
        }
        else if (opt == OptCd.Jyuchuu)
        {
          return GetIntFromBoughtList("Jyuchuu");
        }
        else if (opt == OptCd.Seiban)
        {
          return GetIntFromBoughtList("Seiban");
        }
        else if (opt == OptCd.Proj)
        {
          return GetIntFromBoughtList("Proj");
        }
        else if (opt == OptCd.BMInfo)
        {
          return GetIntFromBoughtList("BMInfo");
        }
        else if (opt == OptCd.Rireki)
        {
          return GetIntFromBoughtList("Rireki");
        }
        else if (opt == OptCd.Hinsitu)
        {
          return GetIntFromBoughtList("Hinsitu");
        }
        else if (opt == OptCd.Transaction)
        {
          return GetIntFromBoughtList("Trans");
        }
        else if (opt == OptCd.NaibuTou)
        {
          return GetIntFromBoughtList("NaibuTou");
        }
        else if (opt == OptCd.Delv)
        {
          return GetIntFromBoughtList("NoukiKai");
        }
        else if (opt == OptCd.Sai)
        {
          return GetIntFromBoughtList("Sai");
        }
        else if (opt == OptCd.MultiPlant)
        {
          return GetIntFromBoughtList("MultiPlant");
        }
        else if (opt == OptCd.PTJBi)
        {
          return GetIntFromBoughtList("Haiso");
        }
        else if (opt == OptCd.Srvc)
        {
          return GetIntFromBoughtList("Srvc");
        }
        else if (opt == OptCd.Daitai)
        {
          return GetIntFromBoughtList("Daitai");
        }

        return 0;
      }
      /// <summary>
      /// オプション可能数を設定
      /// </summary>
      /// <param name="opt"></param>
      public bool SetOption(OptCd opt, int count)
      {
        return true;
      }
      /// <summary>
      /// Txで使用可能な言語
      /// </summary>
      /// <param name="lang"></param>
      public bool GetLang(TLang lang)
      {
        if (lang == TLang.Japanese)
        {
          return true; //日本語は常に可
        }
        else if (lang == TLang.English)
        {
          // Other languages need an entry equal to exactly 1; any other value or a missing entry
          // denies them.
          return GetIntFromBoughtList("Eng") == 1;
        }
        else if (lang == TLang.SimpleChinese)
        {
          return GetIntFromBoughtList("Chi") == 1;
        }
        else if (lang == TLang.TradChinese)
        {
          return GetIntFromBoughtList("Trad") == 1;
        }
        else if (lang == TLang.Vietnamese)
        {
          return GetIntFromBoughtList("Vtn") == 1;
        }
        return false;
      }
      public bool SetLang(TLang lang, bool CanUse)
      {
        return true;
      }

      /// <summary>
      /// BOUGHTLISTから値を取得して日付として返却
      /// </summary>
      /// <param name="keystr">保存年月日,有効年月日</param>
      private DateTime? GetDateFromBoughtList(string keystr)
      {
        string s;
        int sn;
        DateTime dt;
        try
        {

          // Only the first six characters are used, as year and month, and the day is always the
          // month's last day from MaxDay, so an April value gives the 30th. PadLeft(2) never
          // changes a last day, which always has two digits.
          s = TextExtensions.Substr(GetStrFromBoughtList(keystr), 0, 6);
          sn = AppGlobals.UL.MaxDay(s);
          s = s + sn.ToString().PadLeft(2);                 // 日を"YYYYMM 月の最終日"に設定します。
          s = AppGlobals.UL.ShowDateFormatSura(s);                 // yyyy/MM/ddのフォーマットに揃えます。   
          if (DateTime.TryParse(s, out dt))
          {
            return dt;
          }
          return null;
        }
        catch
        {
          // Any exception from the string or date helpers gives null.
          return null;
        }
      }

      /// <summary>
      /// オプション保有期限年月日を取得
      /// </summary>
      public DateTime? GetHosyu()
      {
        return GetDateFromBoughtList("Hoshu");
      }
      /// <summary>
      /// オプション保有期限年月日を設定
      /// </summary>
      /// <param name="dt"></param>
      public bool SetHosyu(DateTime? dt)
      {
        return true;
      }
      /// <summary>
      /// 使用期限年月日を取得
      /// </summary>
      public DateTime? GetKigen()
      {
        return GetDateFromBoughtList("Kigen");
      }
      /// <summary>
      /// 使用期限年月日を設定
      /// </summary>
      /// <param name="dt"></param>
      public bool SetKigen(DateTime? dt)
      {
        return true;
      }
      /// <summary>
      /// ランダム整数番号を取得
      /// </summary>
      public int GetRandomKey()
      {
        return 0;
      }
      /// <summary>
      /// ランダム整数番号を書き込む
      /// </summary>
      /// <param name="randomkey"></param>
      public bool SetRandomKey(ushort randomkey)
      {
        return true;
      }
      /// <summary>
      /// 予備キーかどうか
      /// </summary>
      public bool GetIsYobiKey()
      {
        // A mail licence is never a yobi key and always reports THardKeyType.Main.
        return false;
      }
      /// <summary>
      /// 予備キーかどうか
      /// </summary>
      /// <param name="bl"></param>
      public bool SetIsYobiKey(bool bl)
      {
        return true;
      }
      /// <summary>
      /// ハードキー種別を取得
      /// </summary>
      public THardKeyType GetHardKeyType()
      {
        return THardKeyType.Main;
      }
      /// <summary>
      /// ハードキー種別を設定
      /// </summary>
      /// <param name="type"></param>
      public bool SetHardKeyType(THardKeyType type)
      {
        return true;
      }
      /// <summary>
      /// キーの値を全てゼロにクリアする
      /// </summary>
      public bool Clear()
      {
        return true;
      }
      //変数
      public static int SendPortNum = -1;
      /// <summary>
      /// The port numbers start at -1 and are passed to the mail client as they stand.
      /// </summary>
      public static int RecePortNum = -1;
      public static int RetryCount = 10;
      /// <summary>
      /// NKey and LID identify this licence in every sent subject and body and filter received
      /// replies. They are static, so clearing them in ReceiveForLicense affects every instance.
      /// </summary>
      public static string NKey = "";
      public static string LID = "";
      /// <summary>
      /// These two values key the management-table row that caches the last received reply.
      /// </summary>
      public static string cSectionOk = "m%98F3JMfk";
      public static string cEntryOk = "hfHne%64K";
      /// <summary>
      /// The parsed licence data shared by all instances; every Get method reads from it.
      /// </summary>
      public static Dictionary<string, object> BoughtList = new Dictionary<string, object>();
      public MailLicenseMedia()
      {

      }

    }

    /// <summary>
    /// Demo
    /// </summary>
    public class DemoLicenseMedia : ILicenseMedia
    {
      public void SendMail(int line)
      {
      }
      public void ReceiveMail()
      {
      }
      /// <summary>
      /// 接続確保
      /// </summary>
      /// <param name="line"></param>
      public bool KeyConnect(int line)
      {
        // Demo never fails: KeyConnect and Close always succeed, NextKey finds nothing, and every
        // Get method returns a fixed value.
        return true;
      }
      /// <summary>
      /// 接続を閉じる
      /// </summary>
      public bool Close()
      {
        return true;
      }
      /// <summary>
      /// 情報ウィンドウに表示する文字列
      /// </summary>
      public string MediaInfo
      {
        get { return MessageTranslator.TransMsg(29701); }
      }
      /// <summary>
      /// 検索を行い、発見したキーの番号が戻される。　（未発見）
      /// </summary>
      public bool NextKey()
      {
        return false;
      }

      public int GetIntFromBoughtList(string keystr)
      {
        return -1;
      }
      /// <summary>
      /// Txerバージョンを取得
      /// </summary>
      public int GetTxVer()
      {
        // 41 lies in the 40 to 43 range of GetHkeyInfo, so demo shows a version line.
        return 41;
      }
      /// <summary>
      /// Txerバージョンを設定
      /// </summary>
      /// <param name="ver"></param>
      public bool SetTxVer(int ver)
      {
        // Setters for version, options, languages, dates, random key, yobi flag and key type
        // report false; SetClient and Clear report true.
        return false;
      }
      /// <summary>
      /// Txerライセンス台数を取得
      /// </summary>
      public int GetClient()
      {
        return 1;
      }
      public bool isNotFound()
      {
        return false;
      }
      /// <summary>
      /// Txerライセンス台数を設定
      /// </summary>
      /// <param name="clientCount"></param>
      public bool SetClient(int clientCount)
      {
        return true;
      }
      /// <summary>
      /// オプション可能数を取得
      /// </summary>
      /// <param name="opt"></param>
      public int GetOption(OptCd opt)
      {
        // Every option is available with a count of 1.
        return 1;
      }
      /// <summary>
      /// オプション可能数を設定
      /// </summary>
      /// <param name="opt"></param>
      public bool SetOption(OptCd opt, int count)
      {
        return false;
      }
      /// <summary>
      /// Txで使用可能な言語
      /// </summary>
      /// <param name="lang"></param>
      public bool GetLang(TLang lang)
      {
        return true;
      }
      public bool SetLang(TLang lang, bool CanUse)
      {
        return false;
      }
      /// <summary>
      /// オプション保有期限年月日を取得
      /// </summary>
      public DateTime? GetHosyu()
      {
        // No GetHosyu or GetKigen date exists, so GetHkeyInfo shows the 29712 text for both.
        return null;
      }
      /// <summary>
      /// オプション保有期限年月日を設定
      /// </summary>
      /// <param name="dt"></param>
      public bool SetHosyu(DateTime? dt)
      {
        return false;
      }
      /// <summary>
      /// 使用期限年月日を取得
      /// </summary>
      public DateTime? GetKigen()
      {
        return null;
      }
      /// <summary>
      /// 使用期限年月日を設定
      /// </summary>
      /// <param name="dt"></param>
      public bool SetKigen(DateTime? dt)
      {
        return false;
      }
      /// <summary>
      /// ランダム整数番号を取得
      /// </summary>
      public int GetRandomKey()
      {
        return 0;
      }
      /// <summary>
      /// ランダム整数番号を書き込む
      /// </summary>
      /// <param name="randomkey"></param>
      public bool SetRandomKey(ushort randomkey)
      {
        return false;
      }
      /// <summary>
      /// 予備キーかどうか
      /// </summary>
      public bool GetIsYobiKey()
      {
        return false;
      }
      /// <summary>
      /// 予備キーかどうか
      /// </summary>
      /// <param name="bl"></param>
      public bool SetIsYobiKey(bool bl)
      {
        return false;
      }
      /// <summary>
      /// ハードキー種別を取得
      /// </summary>
      public THardKeyType GetHardKeyType()
      {
        return THardKeyType.Main;
      }
      /// <summary>
      /// ハードキー種別を設定
      /// </summary>
      /// <param name="type"></param>
      public bool SetHardKeyType(THardKeyType type)
      {
        return false;
      }
      /// <summary>
      /// キーの値を全てゼロにクリアする
      /// </summary>
      public bool Clear()
      {
        return true;
      }
    }

    /// <summary>
    /// ライセンスインターフェース
    /// </summary>
    public interface ILicenseMedia
    {
      /// <summary>
      /// Every media implements the full read and write set; media that cannot store a value report
      /// a fixed result without storing anything.
      /// </summary>
      bool KeyConnect(int line);
      bool Close();
      string MediaInfo { get; }
      bool NextKey();
      int GetIntFromBoughtList(string keystr);
      int GetTxVer();
      bool SetTxVer(int ver);
      int GetClient();
      bool SetClient(int clientCount);
      bool isNotFound();
      int GetOption(OptCd opt);
      bool SetOption(OptCd opt, int count);
      bool GetLang(TLang lang);
      bool SetLang(TLang lang, bool CanUse);
      DateTime? GetHosyu();
      bool SetHosyu(DateTime? dt);
      DateTime? GetKigen();
      bool SetKigen(DateTime? dt);
      int GetRandomKey();
      bool SetRandomKey(ushort randomkey);
      bool GetIsYobiKey();
      bool SetIsYobiKey(bool bl);
      THardKeyType GetHardKeyType();
      bool SetHardKeyType(THardKeyType type);
      bool Clear();

      /// <summary>
      /// Only MailLicenseMedia does any work in these two members.
      /// </summary>
      void SendMail(int line);
      void ReceiveMail();
    }

    public enum TConnectionType
    {
      /// <summary>
      /// ConnectKey handles NotConnect, Sentinel, Demo and Mail; the other values reach no case.
      /// </summary>
      NotConnect = 0,
      Sentinel = 1,
      Hasp9 = 2,
      Regstory9 = 3,
      Demo = 4,
      LicenseFile9 = 5,
      Mail = 6
    }

    /// <summary>
    /// Sentinel構造体変換用構造体（Sentinel接続の時はハートビートに共通なので消さないでください
    /// </summary>
    public struct LicenseRc
    {
      /// <summary>
      /// The byte fields from VerL to PasskeyR follow the same order as SentinelKeyMedia's byte
      /// indices 0 to 13, and the language flags come after them.
      /// </summary>
      public byte VerL;
      public byte VerR;
      public byte HardKeyType;
      public byte IsYobi;
      public byte LicenseL;
      public byte LicenseR;
      public byte MaintYear;
      public byte MaintMonth;
      public byte MaintDay;
      public byte ExperyYear;
      public byte ExperyMonth;
      public byte ExperyDay;
      public byte PasskeyL;
      public byte PasskeyR;
      public bool LangJpn;
      public bool LangSChinese;
      public bool LangTChinese;
      public bool LangEng;
      public bool LangVietnamese;
      public byte MarkDateL;
      public byte MarkDateR;
      public byte MacAddress1;
      public byte MacAddress2;
      public byte MacAddress3;
      public byte MacAddress4;
      public byte RouterMacAddress1;
      public byte RouterMacAddress2;
      public byte RouterMacAddress3;
      public byte RouterMacAddress4;
      public byte HardDiskSerialL;
      public byte HardDiskSerialR;
      public byte HashedHostName1;
      public byte HashedHostName2;
      public byte HashedHostName3;
      public byte HashedHostName4;
    }

    /// <summary>
    /// Sentinels Option構造体変換用構造体
    /// </summary>
    public struct OptRc  //OptCd 追加の度に対応する
    {
      public int Base;
      public int FMRP;
      public int SetSeisan;
      public int Heijyun;
      public int MultiLocation;
      public int BumoGant;
      public int KaniTehai;
      public int Haraidasi;
      public int koutei;
      public int Pull;
      public int Singouki;
      public int SCM;
      public int Jyuchuu;
      public int SEIBAN;
      public int Proj;
      public int BMInfo;
      public int Rireki;
      public int Hinsitu;
      public int Transaction;
      public int NaibuTou;
      public int Noukikai;
      public int Sai;
      public int MultiPlant;
      public int PTJBi;
      public int None;
    }

  }

}
