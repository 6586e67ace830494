/*
 * Declares twelve value-type records whose fields are plain public strings, numbers and, in
 * TTogoRc only, arrays. Each struct pairs a Clear method, which writes a default into every field,
 * with an All property, which hands back a copy of the whole record in one assignment. Several
 * defaults are read at call time from AppStartup.Network and AppGlobals, so Clear picks up
 * whatever those hold when it runs. A record that is declared but never cleared keeps null strings
 * and zero numbers, not the defaults set below.
 */
using System;
using System.Data.OracleClient;

namespace AlneNix {
  #region "Structure"
  /// <summary>
  /// Has no constructor, so Clear is what gives it working values such as DKaku, Kaku, Lead, LotS
  /// and KanzanK of 1 and TankaH of 2. All fields are strings or numbers, so a copy made by
  /// assignment or by All cannot change the record it came from.
  /// </summary>
  public struct TItemRc {
  public String Code;
  public String Bunr;
  public String Bumo;
  public String Vendor;
  public int FixLevel;
  public decimal DKaku;
  public decimal Kaku;
  public int KoteiM;
  public decimal StZaik;
  public decimal Lead;
  public decimal Kouki;
  public int Hojyuu;
  public int Kuriage;
  public String JCode;
  public int KoutHiki;
  public String Hokan;
  public String NextBumo;
  public int LotH;
  public decimal LotS;
  public decimal LotS2;
  public int Himoku;
  public decimal Furyou;
  public decimal Lead2;
  public decimal TaniKouki;
  public decimal Kouki2;
  public int LinkSlip;
  public int NoKanri;
  public int PickKu;
  public decimal PickLotS;
  public int SPickKu;
  public int HcTenKanri;
  public int ChangeKaku;
  public decimal MaxZaik;
  public decimal MinZaik;
  public int StdCount;
  public int EmaCount;
  public decimal ZaikMin;
  public decimal TempZaikMin;
  public int MaxLotH;
  public decimal MaxLotS;
  public int LotHT;
  public decimal LotKikan;
  public int FlatJyun;
  public String STZaikEnd;
  public String Uchikiri;
  public int MatomeH;
  public int CaleM;
  public int HikiKu;
  public decimal HikiLotS;
  public int MinasiKubu;
  public decimal MinasiGendo;
  public String Compo;
  public int DoLotBunkatu;
  public decimal PCapa;
  public int TankaH;
  public decimal SSumPrice;
  public decimal STumiPrice;
  public int PKet;
  public int GakuJ;
  public int KanzanZ;
  public int KanzanP;
  public int KanzanZA;
  public int KanzanJ;
  public int KanzanV;
  public decimal KanzanK;
  public String Tani2;
  public String dfAKu;
  public String dfAKu2;
  public String dfJKu;
  public String dfJKu2;
  public int Kensa;
  public String kDesName;
  public String SlNoHd;
  public String SetGrp;
  public decimal SetGrpRatio;
  public int KigenKubu;
  public int Kigen;
  public decimal ActLimit;
  public decimal HikiLimit;
  public String Note;
  public String SysNote;
  public decimal InputDate;
  public String InputUser;
    /// <summary>
    /// Bumo, Vendor and Hokan all take AppStartup.Network.DefaultBumo, and NextBumo takes
    /// AppGlobals.NotNextBumo. These are read at the moment of the call, so a later change to those
    /// settings only shows in records cleared after it.
    /// </summary>
    public void Clear() {
      this.Code = "";
      this.Bunr = "";
      this.Bumo = AppStartup.Network.DefaultBumo;
      this.Vendor = AppStartup.Network.DefaultBumo;
      this.FixLevel = 0;
      this.DKaku = 1;
      this.Kaku = 1;
      this.KoteiM = 1;
      this.StZaik = 0;
      this.Lead = 1;
      this.Kouki = 0;
      this.Hojyuu = 1;
      this.Kuriage = 1;
      this.JCode = "";
      this.KoutHiki = 1;
      this.Hokan = AppStartup.Network.DefaultBumo;
      this.NextBumo = AppGlobals.NotNextBumo;
      this.LotH = 1;
      this.LotS = 1;
      this.LotS2 = 0;
      this.Himoku = 0;
      this.Furyou = 0;
      this.Lead2 = 0;
      this.TaniKouki = 0;
      this.Kouki2 = 0;
      this.LinkSlip = 0;
      this.NoKanri = 0;
      this.PickKu = 0;
      this.PickLotS = 0;
      this.SPickKu = 0;
      this.HcTenKanri = 0;
      this.ChangeKaku = 0;
      this.MaxZaik = 0;
      this.MinZaik = 0;
      this.StdCount = 0;
      this.EmaCount = 0;
      // ZaikMin and TempZaikMin start at 999999999999999 rather than 0, while MaxZaik and MinZaik
      // start at 0; PCapa below gets the same large value.
      this.ZaikMin = 999999999999999M;
      this.TempZaikMin = 999999999999999M;
      this.MaxLotH = 0;
      this.MaxLotS = 0;
      this.LotHT = 0;
      this.LotKikan = 0;
      this.FlatJyun = 0;
      this.STZaikEnd = "";
      this.Uchikiri = "";
      this.MatomeH = 0;
      this.CaleM = 0;
      this.HikiKu = 0;
      this.HikiLotS = 0;
      this.MinasiKubu = 0;
      this.MinasiGendo = 0;
      this.Compo = "";
      this.DoLotBunkatu = 0;
      this.PCapa = 999999999999999M;
      this.TankaH = 2;
      this.SSumPrice = 0;
      this.STumiPrice = 0;
      this.PKet = 0;
      this.GakuJ = 0;
      this.KanzanZ = 0;
      this.KanzanP = 0;
      this.KanzanZA = 0;
      this.KanzanJ = 0;
      this.KanzanV = 0;
      this.KanzanK = 1;
      this.Tani2 = "";
      this.dfAKu = "";
      this.dfAKu2 = "";
      this.dfJKu = "";
      this.dfJKu2 = "";
      this.Kensa = 0;
      this.kDesName = "";
      this.SlNoHd = "";
      this.SetGrp = "";
      this.SetGrpRatio = 1;
      this.KigenKubu = 0;
      this.Kigen = 0;
      // ActLimit and HikiLimit both default to 999, the same pair TTogoRc.Clear uses.
      this.ActLimit = 999;
      this.HikiLimit = 999;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
    //全データの一括戻し用
    public TItemRc All {
      // Returning this from a struct getter yields a full copy of the record, so editing the
      // returned value leaves this instance unchanged.
      get {
        return this;    ///ByVal入力して返ってくるのは値をセットしたもの
      }
    }
  }
  //--------------------------------------------------------------------------------
  public struct TTogoRc {
    /// <summary>
    /// Repeats most TItemRc fields and adds many more, including the arrays below. It lacks the
    /// TItemRc fields StdCount, EmaCount, ZaikMin, TempZaikMin, Compo, STumiPrice, Kensa, kDesName
    /// and SlNoHd.
    /// </summary>
    public int CID;	//計画ID
    public String SaikiLvl;	//再起展開レベル
    public int TVUBUtu;	//計算済みか
    public String Flag;	//チャージコードからのフラグ
    public String EndItem;	//終端品目
    public String Code;
    public String Name;
    public String MainBumo;
    public int DoFukusuu;	//複数後出しフラグ
    public int DoSeiban;	//セットID情報
    public int SeibHku;	//セットID情報
    public int DoRirekiOya;	//履歴管理
    public int DoRirekiKo;	//履歴管理
    public int DoLot;	//ロット展開する
    public String PlantID;	//ロット展開
    public int ProjOnly;	//製番工番のみ枝が定義されているか
    public String Tani1;
    public String Bunr;
    public String Bumo;
    public String Vendor;
    public int FixLevel;
    public decimal DKaku;
    public decimal Kaku;
    public int KoteiM;
    public decimal StZaik;
    public decimal Lead;
    public decimal Kouki;
    public int Hojyuu;
    public int Kuriage;
    public String JCode;
    public int KoutHiki;
    public String Hokan;
    public String NextBumo;
    public int LotH;
    public decimal LotS;
    public decimal LotS2;
    public int Himoku;
    public decimal Furyou;
    public decimal Lead2;
    public decimal TaniKouki;
    public decimal Kouki2;
    public int LinkSlip;
    public int NoKanri;
    public int PickKu;
    public decimal PickLotS;
    public int SPickKu;
    public int HcTenKanri;
    public int ChangeKaku;
    public decimal MaxZaik;
    public decimal MinZaik;
    public int MaxLotH;
    public decimal MaxLotS;
    public int LotHT;
    public decimal LotKikan;
    public int FlatJyun;
    public String STZaikEnd;
    public String Uchikiri;
    public int MatomeH;
    public int CaleM;
    public int HikiKu;
    public decimal HikiLotS;
    public int MinasiKubu;
    public decimal MinasiGendo;
    public int DoLotBunkatu;
    public decimal PCapa;
    public int TankaH;
    public decimal SSumPrice;
    public int PKet;
    public int GakuJ;
    public int KanzanZ;
    public int KanzanP;
    public int KanzanZA;
    public int KanzanJ;
    public int KanzanV;
    public decimal KanzanK;
    public String Tani2;
    public String dfAKu;
    public String dfAKu2;
    public String dfJKu;
    public String dfJKu2;
    public String SetGrp;
    public decimal SetGrpRatio;
    public int KigenKubu;
    public int Kigen;
    public decimal ActLimit;
    public decimal HikiLimit;
    public String Rev;
    public String ChgGrp;
    public String OyaCode;
    public int KEda;
    public String Opt;
    public decimal Siyou;
    public decimal SiyouW;
    public decimal SiyouF;
    public decimal PrtsFuryou;
    public String SDate;
    public String EDate;
    public int PrtsNoKanri;
    public int CaleN;
    public int CalePowerN;
    public int SortOrder;
    public int DoFlat;
    public decimal Power;
    public String DesName;
    public String DesNameGenp;
    public String BName;
    public String VendorDesName;
    public String VendorName;
    public String HokanDesName;
    public String HokanName;
    public int Gku;
    public String BunrS;
    public decimal Rate;
    public String DenpPattern;
    public int TankSearchKu;
    public String PayeeCode;
    public int Sime;
    public String Curre;
    public int TID;
    public String VCode;
    public String MakerName;
    public String TDate;
    public String TankEDate;
    public decimal TVol;
    public decimal SPrice;
    public decimal Price;
    public decimal TaxRate;
    public int TaxKubu;
    public String TankHokan;
    public decimal DTime;
    public decimal STime;
    public String Tree;
    /// <summary>
    /// Clear sizes Lvl to AppGlobals.KaisouSuu + 1 and every Kout array to AppGlobals.KouteiSuu +
    /// 1, so valid indexes run from 0 through the count inclusive. For example, with KouteiSuu of 5
    /// each Kout array has 6 slots, indexed 0 to 5.
    /// </summary>
    public int[] Lvl;
    public int[] KoutKBan;
    public String[] KoutWCode;
    public String[] KoutWName;
    public String[] KoutVendor;
    public decimal[] KoutLead;
    public decimal[] KoutKouki;
    public decimal[] KoutTaniKouki;
    public decimal[] KoutFuryou;
    public int[] KoutTID;
    public String[] KoutVCode;
    public String[] KoutTDate;
    public String[] KoutEDate;
    public decimal[] KoutTVol;
    public decimal[] KoutSPrice;
    public decimal[] KoutPrice;
    public decimal[] KoutTaxRate;
    public int[] KoutTaxKubu;
    public decimal[] KoutDtime;
    public decimal[] KoutStime;
    public int[] KoutHimoku;
    public String Note;
    public String SysNote;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public TTogoRc All {
      // The copy returned here duplicates the scalar fields but not the arrays, which are
      // references. Writing KoutLead[1] on the copy changes the same element seen through this
      // instance, and Clear on either one resets the elements both see.
      get {
        return this;    ///ByVal入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Where scalar fields overlap with TItemRc.Clear, they get the same defaults; the date pairs,
    /// prices and counts then get their own. The arrays are handled last: each is allocated when
    /// null or empty, or reset element by element when present, so repeated calls keep the same
    /// array objects.
    /// </summary>
    public void Clear() {
      this.CID = 0;
      this.SaikiLvl = "";
      this.TVUBUtu = 0;
      this.Flag = "";
      this.EndItem = "";
      this.Code = "";
      this.Name = "";
      this.MainBumo = "";
      this.DoFukusuu = 0;
      this.DoSeiban = 0;
      this.SeibHku = 0;
      this.DoRirekiOya = 0;
      this.DoRirekiKo = 0;
      this.DoLot = 0;
      this.PlantID = "";
      this.ProjOnly = 0;
      this.Tani1 = "";
      this.Bunr = "";
      this.Bumo = AppStartup.Network.DefaultBumo;
      this.Vendor = AppStartup.Network.DefaultBumo;
      this.FixLevel = 0;
      this.DKaku = 1;
      this.Kaku = 1;
      this.KoteiM = 1;
      this.StZaik = 0;
      this.Lead = 1;
      this.Kouki = 0;
      this.Hojyuu = 1;
      this.Kuriage = 1;
      this.JCode = "";
      this.KoutHiki = 1;
      this.Hokan = AppStartup.Network.DefaultBumo;
      this.NextBumo = AppGlobals.NotNextBumo;
      this.LotH = 1;
      this.LotS = 1;
      this.LotS2 = 0;
      this.Himoku = 0;
      this.Furyou = 0;
      this.Lead2 = 0;
      this.TaniKouki = 0;
      this.Kouki2 = 0;
      this.LinkSlip = 0;
      this.NoKanri = 0;
      this.PickKu = 0;
      this.PickLotS = 0;
      this.SPickKu = 0;
      this.HcTenKanri = 0;
      this.ChangeKaku = 0;
      this.MaxZaik = 0;
      this.MinZaik = 0;
      this.MaxLotH = 0;
      this.MaxLotS = 0;
      this.LotHT = 0;
      this.LotKikan = 0;
      this.FlatJyun = 0;
      this.STZaikEnd = "";
      this.Uchikiri = "";
      this.MatomeH = 0;
      this.CaleM = 0;
      this.HikiKu = 0;
      this.HikiLotS = 0;
      this.MinasiKubu = 0;
      this.MinasiGendo = 0;
      this.DoLotBunkatu = 0;
      this.PCapa = 999999999999999M;
      this.TankaH = 2;
      this.SSumPrice = 0;
      this.PKet = 0;
      this.GakuJ = 0;
      this.KanzanZ = 0;
      this.KanzanP = 0;
      this.KanzanZA = 0;
      this.KanzanJ = 0;
      this.KanzanV = 0;
      this.KanzanK = 1;
      this.Tani2 = "";
      this.dfAKu = "";
      this.dfAKu2 = "";
      this.dfJKu = "";
      this.dfJKu2 = "";
      this.SetGrp = "";
      this.SetGrpRatio = 1;
      this.KigenKubu = 0;
      this.Kigen = 0;
      this.ActLimit = 999;
      this.HikiLimit = 999;
      this.Rev = "";
      this.ChgGrp = "";
      this.OyaCode = "";
      this.KEda = 0;
      this.Opt = "";
      this.Siyou = 1;
      this.SiyouW = 1;
      this.SiyouF = 0;
      this.PrtsFuryou = 0;
      // SDate and EDate default to the strings 000000011 and 999999991. TDate and TankEDate here
      // use the same pair, as do the date ranges in PartsRecord, TBunkRc and TDiviRc.
      this.SDate = "000000011";
      this.EDate = "999999991";
      this.PrtsNoKanri = 0;
      this.CaleN = 1;
      this.CalePowerN = 1;
      this.SortOrder = 0;
      this.DoFlat = 0;
      // Power starts at 8, Sime at 31, and CaleN, CalePowerN and TankSearchKu at 1, matching
      // TSectRc.Clear for those same fields.
      this.Power = 8;
      this.DesName = "";
      this.DesNameGenp = "";
      this.BName = "";
      this.VendorDesName = "";
      this.VendorName = "";
      this.HokanDesName = "";
      this.HokanName = "";
      this.Gku = 0;
      this.BunrS = "";
      this.Rate = 0;
      this.DenpPattern = "";
      this.TankSearchKu = 1;
      this.PayeeCode = "";
      this.Sime = 31;
      this.Curre = "";
      this.TID = 0;
      this.VCode = "";
      this.MakerName = "";
      this.TDate = "000000011";
      this.TankEDate = "999999991";
      this.TVol = 0;
      this.SPrice = 0;
      this.Price = 0;
      this.TaxRate = 0;
      this.TaxKubu = 1;
      this.TankHokan = "";
      this.DTime = 0;
      this.STime = 0;
      this.Tree = "";
      //
      if (this.Lvl == null || this.Lvl.Length == 0) {
        this.Lvl = new int[AppGlobals.KaisouSuu + 1];
      } else {
        // The loop runs to KaisouSuu inclusive without checking Length, so an existing array needs
        // at least KaisouSuu + 1 elements or IndexOutOfRangeException is thrown. Elements past
        // that index keep their old values. The Kout loops below follow the same rule with
        // KouteiSuu.
        for (int i = 0; i <= AppGlobals.KaisouSuu; i++) {
          this.Lvl[i] = 0;
        }
      }
      if (this.KoutKBan == null || this.KoutKBan.Length == 0) {
        this.KoutKBan = new int[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutKBan[i] = 0;
        }
      }
      // KoutWCode resets to NONE rather than an empty string, unlike the other string arrays.
      if (this.KoutWCode == null || this.KoutWCode.Length == 0) {
        this.KoutWCode = new string[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutWCode[i] = "NONE";
        }
      }
      if (this.KoutWName == null || this.KoutWName.Length == 0) {
        this.KoutWName = new string[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutWName[i] = "";
        }
      }
      if (this.KoutVendor == null || this.KoutVendor.Length == 0) {
        this.KoutVendor = new string[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutVendor[i] = "";
        }
      }
      if (this.KoutLead == null || this.KoutLead.Length == 0) {
        this.KoutLead = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutLead[i] = 0;
        }
      }
      if (this.KoutKouki == null || this.KoutKouki.Length == 0) {
        this.KoutKouki = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutKouki[i] = 0;
        }
      }
      if (this.KoutTaniKouki == null || this.KoutTaniKouki.Length == 0) {
        this.KoutTaniKouki = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutTaniKouki[i] = 0;
        }
      }
      if (this.KoutFuryou == null || this.KoutFuryou.Length == 0) {
        this.KoutFuryou = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutFuryou[i] = 0;
        }
      }
      if (this.KoutTID == null || this.KoutTID.Length == 0) {
        this.KoutTID = new int[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutTID[i] = 0;
        }
      }
      if (this.KoutVCode == null || this.KoutVCode.Length == 0) {
        this.KoutVCode = new string[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutVCode[i] = "";
        }
      }
      // KoutTDate and KoutEDate reset to the same date pair as TDate and TankEDate, and
      // KoutTaxKubu below resets to 1 like TaxKubu. Once the arrays exist, each step slot starts
      // from the record-level defaults.
      if (this.KoutTDate == null || this.KoutTDate.Length == 0) {
        this.KoutTDate = new string[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutTDate[i] = "000000011";
        }
      }
      if (this.KoutEDate == null || this.KoutEDate.Length == 0) {
        this.KoutEDate = new string[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutEDate[i] = "999999991";
        }
      }
      if (this.KoutTVol == null || this.KoutTVol.Length == 0) {
        this.KoutTVol = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutTVol[i] = 0;
        }
      }
      if (this.KoutSPrice == null || this.KoutSPrice.Length == 0) {
        this.KoutSPrice = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutSPrice[i] = 0;
        }
      }
      if (this.KoutPrice == null || this.KoutPrice.Length == 0) {
        this.KoutPrice = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutPrice[i] = 0;
        }
      }
      if (this.KoutTaxRate == null || this.KoutTaxRate.Length == 0) {
        this.KoutTaxRate = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutTaxRate[i] = 0;
        }
      }
      if (this.KoutTaxKubu == null || this.KoutTaxKubu.Length == 0) {
        this.KoutTaxKubu = new int[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutTaxKubu[i] = 1;
        }
      }
      if (this.KoutDtime == null || this.KoutDtime.Length == 0) {
        this.KoutDtime = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutDtime[i] = 0;
        }
      }
      if (this.KoutStime == null || this.KoutStime.Length == 0) {
        this.KoutStime = new decimal[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutStime[i] = 0;
        }
      }
      if (this.KoutHimoku == null || this.KoutHimoku.Length == 0) {
        this.KoutHimoku = new int[AppGlobals.KouteiSuu + 1];
      } else {
        for (int i = 0; i <= AppGlobals.KouteiSuu; i++) {
          this.KoutHimoku[i] = 0;
        }
      }
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct PartsRecord {
    /// <summary>
    /// Holds only strings and numbers, so copies are independent. Clear is needed for Siyou and
    /// SiyouW to start at 1 and for SDate and EDate to receive the default date pair.
    /// </summary>
    public String Code;
    public String Rev;
    public String ChgGrp;
    public String KCode;
    public int KEda;
    public String Bumo;
    public String Opt;
    public decimal Siyou;
    public decimal SiyouW;
    public decimal SiyouF;
    public decimal Furyou;
    public String SDate;
    public String EDate;
    public int NoKanri;
    public String Note;
    public String SysNote;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public PartsRecord All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Bumo takes AppStartup.Network.DefaultAllBumo here, not DefaultBumo as in the item records.
    /// Siyou, SiyouW and SiyouF start at 1, 1 and 0, matching the same fields in TTogoRc.
    /// </summary>
    public void Clear() {
      this.Code = "";
      this.Rev = "";
      this.ChgGrp = "";
      this.KCode = "";
      this.KEda = 0;
      this.Bumo = AppStartup.Network.DefaultAllBumo;
      this.Opt = "";
      this.Siyou = 1;
      this.SiyouW = 1;
      this.SiyouF = 0;
      this.Furyou = 0;
      this.SDate = "000000011";
      this.EDate = "999999991";
      this.NoKanri = 0;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct DrawingPartRecord {
    /// <summary>
    /// Pairs the current KZuban, Code, KCode, Siyou, SiyouW, SiyouF, SDate and EDate with Old
    /// fields of the same names, and the two sets sit side by side in one value.
    /// </summary>
    public int EStatus;
    public String Zuban;
    public String ZRev;
    public String KZuban;
    public String Code;
    public String Rev;
    public String KCode;
    public int KEda;
    public String SDate;
    public String EDate;
    public decimal Siyou;
    public decimal SiyouW;
    public decimal SiyouF;
    public int ItemKubu;
    public String Bumo;
    public String Opt;
    public String Note;
    public String SysNote;
    public String OldKZuban;
    public String OldCode;
    public String OldKCode;
    public decimal OldSiyou;
    public decimal OldSiyouW;
    public decimal OldSiyouF;
    public String OldSDate;
    public String OldEDate;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public DrawingPartRecord All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Unlike PartsRecord, SDate and EDate clear to empty strings rather than the default date
    /// pair, and Bumo is the literal ALL rather than a network setting. ZRev and KCode come from
    /// AppStartup.Network, and the Old quantities reset to the same 1, 1, 0 as the current ones.
    /// </summary>
    public void Clear() {
      this.EStatus = 0;
      this.Zuban = "";
      this.ZRev = AppStartup.Network.DefaultZRev;
      this.KZuban = "";
      this.Code = "";
      this.Rev = "";
      this.KCode = AppStartup.Network.ZubanHead;
      this.KEda = 0;
      this.SDate = "";
      this.EDate = "";
      this.Siyou = 1;
      this.SiyouW = 1;
      this.SiyouF = 0;
      this.ItemKubu = 1;
      this.Bumo = "ALL";
      this.Opt = "";
      this.Note = "";
      this.SysNote = "";
      this.OldKZuban = "";
      this.OldCode = "";
      this.OldKCode = "";
      this.OldSiyou = 1;
      this.OldSiyouW = 1;
      this.OldSiyouF = 0;
      this.OldSDate = "";
      this.OldEDate = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct DrawingCodeRecord {
    public String Zuban;
    public String ZName;
    public String Code;
    public String Name;
    public String MainBumo;
    public String Note;
    public String SysNote;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public DrawingCodeRecord All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Code is seeded with AppStartup.Network.ZubanHead, the same value DrawingPartRecord.Clear
    /// puts in KCode. MainBumo takes DefaultBumo.
    /// </summary>
    public void Clear() {
      this.Zuban = "";
      this.ZName = "";
      this.Code = AppStartup.Network.ZubanHead;
      this.Name = "";
      this.MainBumo = AppStartup.Network.DefaultBumo;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct TSectRc {
    public String Bumo;
    public int CaleN;
    public int CalePowerN;
    public int SortOrder;
    public int DoFlat;
    public decimal Power;
    public String DesName;
    public String DesNameGenp;
    public String BName;
    public int Gku;
    public String BunrS;
    public String Busho;
    public decimal Rate;
    public decimal ARate;
    public decimal YRate;
    public decimal BfNorma;
    public decimal Toujitu;
    public decimal Norma;
    public int CountOrder;
    public int CountOkure;
    public int CountSusumi;
    public int Web;
    public int NoAnsTerm;
    public int MailTerm;
    public String DenpPattern;
    public int TankSearchKu;
    public int HasuuGaku;
    public int HasuuTax;
    public String PayeeCode;
    public String LastSimeDate;
    public String Hito;
    public String Tel;
    public String Fax;
    public int Sime;
    public String Kamoku;
    public String Curre;
    public String Zip;
    public String Adr1;
    public String Adr2;
    public String Mail;
    public int SectKu;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public TSectRc All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// NoAnsTerm is the only field here that starts negative, at -1. CaleN, CalePowerN and
    /// TankSearchKu start at 1, Power at 8 and Sime at 31; every other number starts at 0.
    /// </summary>
    public void Clear() {
      this.Bumo = "";
      this.CaleN = 1;
      this.CalePowerN = 1;
      this.SortOrder = 0;
      this.DoFlat = 0;
      this.Power = 8;
      this.DesName = "";
      this.DesNameGenp = "";
      this.BName = "";
      this.Gku = 0;
      this.BunrS = "";
      this.Busho = "";
      this.Rate = 0;
      this.ARate = 0;
      this.YRate = 0;
      this.BfNorma = 0;
      this.Toujitu = 0;
      this.Norma = 0;
      this.CountOrder = 0;
      this.CountOkure = 0;
      this.CountSusumi = 0;
      this.Web = 0;
      this.NoAnsTerm = -1;
      this.MailTerm = 0;
      this.DenpPattern = "";
      this.TankSearchKu = 1;
      this.HasuuGaku = 0;
      this.HasuuTax = 0;
      this.PayeeCode = "";
      this.LastSimeDate = "";
      this.Hito = "";
      this.Tel = "";
      this.Fax = "";
      this.Sime = 31;
      this.Kamoku = "";
      this.Curre = "";
      this.Zip = "";
      this.Adr1 = "";
      this.Adr2 = "";
      this.Mail = "";
      this.SectKu = 0;
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct WorkerRecord {
    /// <summary>
    /// Carries T-prefixed counterparts of the TTActRc fields NoTime, WorkTime, SdTime, Sa and
    /// Ratio, but has no YMD or Recess.
    /// </summary>
    public String WMan;
    public String MName;
    public String Vendor;
    public String Han;
    public String Occ;
    public decimal Num;
    public String StartTime;
    public String LastTime;
    public decimal TNoTime;
    public decimal TWorkTime;
    public decimal TSdTime;
    public decimal TSa;
    public decimal TRatio;
    public String Note;
    public String SysNote;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public WorkerRecord All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    public void Clear() {
      this.WMan = "";
      this.MName = "";
      this.Vendor = "";
      this.Han = "";
      this.Occ = "";
      // Num starts at 1 here, whereas TTActRc.Clear sets its Num to 0.
      this.Num = 1;
      this.StartTime = "";
      this.LastTime = "";
      this.TNoTime = 0;
      this.TWorkTime = 0;
      this.TSdTime = 0;
      this.TSa = 0;
      this.TRatio = 0;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct TTActRc {
    public String YMD;
    public String WMan;
    public String Vendor;
    public String Han;
    public decimal Num;
    public String StartTime;
    public String LastTime;
    public decimal Recess;
    public decimal NoTime;
    public decimal WorkTime;
    public decimal SdTime;
    public decimal Sa;
    public decimal Ratio;
    public String Note;
    public String SysNote;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public TTActRc All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Unlike the other Clear methods, this one calls AppStartup.Ui as well as AppStartup.Network,
    /// so both must be available before a TTActRc is cleared.
    /// </summary>
    public void Clear() {
      this.YMD = "";
      this.WMan = "";
      this.Vendor = "";
      this.Han = "";
      this.Num = 0;
      string StartStr;
      // The setting is copied into a local because CutStr takes its argument by reference and
      // needs a variable it can change; the setting itself is left as it was.
      string RetStr = AppStartup.Network.StartLastTime;
      // CutStr's return value becomes StartTime, and whatever it leaves in RetStr becomes
      // LastTime, so one setting supplies both times.
      StartStr = AppStartup.Ui.CutStr(ref RetStr);
      this.StartTime = StartStr;
      this.LastTime = RetStr;
      this.Recess = 0;
      this.NoTime = 0;
      this.WorkTime = 0;
      this.SdTime = 0;
      this.Sa = 0;
      this.Ratio = 0;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct TCustRc {
  public int SkyTermsM;
    public int SkyTermsD;
    public String LastSimeDate;
    public int TaxH;
    public String Cust;
    public String CName;
    public String DesName;
    public String DesNameGenp;
    public String DesNameSkyu;
    public int CaleN;
    public decimal YLead;
    public int DelNaijiKikan;
    public decimal OverTake;
    public int HasuuGaku;
    public int HasuuTax;
    public String BunrC;
    public String Busho;
    public String Hito;
    public String Tel;
    public String Fax;
    public int Sime;
    public String Kamoku;
    public String Curre;
    public String Zip;
    public String Adr1;
    public String Adr2;
    public String Mail;
    public String Note;
    public String SysNote;
    public int CustKu;
    public String LinkCust;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public TCustRc All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Sime starts at 31 and CaleN and YLead at 1; every other number starts at 0 and every string
    /// is empty. SkyTermsM, SkyTermsD and TaxH are reset first, in the order they are declared.
    /// </summary>
    public void Clear() {
      this.SkyTermsM = 0;
      this.SkyTermsD = 0;
      this.TaxH = 0;
      this.LastSimeDate = "";
      this.Cust = "";
      this.CName = "";
      this.DesName = "";
      this.DesNameGenp = "";
      this.DesNameSkyu = "";
      this.CaleN = 1;
      this.YLead = 1;
      this.DelNaijiKikan = 0;
      this.OverTake = 0;
      this.HasuuGaku = 0;
      this.HasuuTax = 0;
      this.BunrC = "";
      this.Busho = "";
      this.Hito = "";
      this.Tel = "";
      this.Fax = "";
      this.Sime = 31;
      this.Kamoku = "";
      this.Curre = "";
      this.Zip = "";
      this.Adr1 = "";
      this.Adr2 = "";
      this.Mail = "";
      this.Note = "";
      this.SysNote = "";
      this.CustKu = 0;
      this.LinkCust = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct TBunkRc {
  /// <summary>
  /// Shares Code, the date pair, Taishou, CJyun, BMax and BRitu with TDiviRc. It adds BKubu and
  /// LotS, and has Vendor where TDiviRc has Bumo.
  /// </summary>
  public String Code;
  public int BKubu;
  public String SDate;
  public String EDate;
  public decimal Taishou;
  public String Vendor;
  public int CJyun;
  public decimal LotS;
  public decimal BMax;
  public decimal BRitu;
  public String Note;
  public String SysNote;
  public decimal InputDate;
  public String InputUser;
    //全データの一括戻し用
    public TBunkRc All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// BMax starts at -1 and BRitu at 1, the same as in TDiviRc.Clear. Vendor takes
    /// AppStartup.Network.DefaultBumo and LotS starts at 1.
    /// </summary>
    public void Clear() {
      this.Code = "";
      this.BKubu = 0;
      this.SDate = "000000011";
      this.EDate = "999999991";
      this.Taishou = 0;
      this.Vendor = AppStartup.Network.DefaultBumo;
      this.CJyun = 0;
      this.LotS = 1;
      this.BMax = -1;
      this.BRitu = 1;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct TDiviRc {
  public String Code;
  public String SDate;
  public String EDate;
  public decimal Taishou;
  public String Bumo;
  public int CJyun;
  public decimal BMax;
  public decimal BRitu;
  public String Note;
  public String SysNote;
  public decimal InputDate;
  public String InputUser;
    //全データの一括戻し用
    public TDiviRc All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Bumo takes AppStartup.Network.DefaultBumo, the same setting TBunkRc.Clear puts in Vendor.
    /// </summary>
    public void Clear() {
      this.Code = "";
      this.SDate = "000000011";
      this.EDate = "999999991";
      this.Taishou = 0;
      this.Bumo = AppStartup.Network.DefaultBumo;
      this.CJyun = 0;
      this.BMax = -1;
      this.BRitu = 1;
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  //--------------------------------------------------------------------------------
  public struct InventoryRecord {
    /// <summary>
    /// Holds only strings and numbers, so a copy returned by All is independent of this instance.
    /// </summary>
    public String Code;
    public String Rev;
    public int Jyogai;
    public String Hokan;
    public decimal Zaik;
    public decimal ZaikK;
    public decimal ZaikM;
    public decimal MinasiZaik;
    public decimal TMIn;
    public decimal TMOut;
    public decimal TMOIn;
    public decimal TMOOut;
    public decimal TMHiki;
    public decimal TMOHiki;
    public decimal TMKigenOut;
    public decimal ChakushuZaik;
    public decimal SikaZaik;
    public decimal TanaZen;
    public decimal ZaikTana;
    public decimal SousuuIn;
    public decimal SousuuOut;
    public decimal ASumPrice;
    public decimal ATumiPrice;
    public decimal TeikaSAct;
    public decimal TeikaTank;
    public decimal TeikaJika;
    public decimal TeikaBaik;
    public decimal TeikaRAct;
    public decimal Teika;
    public String TeikaFrom;
    public decimal TeikaTumi;
    public decimal SouKingaku;
    public decimal SouTumiKingaku;
    public decimal SouOutKinGaku;
    public String Saigo;
    public String Genka;
    public String FinalInDate;
    public String FinalOutDate;
    public String TanaSDate;
    public String ZenTanaDate;
    public String Note;
    public String SysNote;
    public decimal InputDate;
    public String InputUser;
    //全データの一括戻し用
    public InventoryRecord All {
      get {
        return this;    ///ByValで入力して返ってくるのは値をセットしたもの
      }
    }
    /// <summary>
    /// Hokan and Genka both take AppStartup.Network.DefaultBumo. Every decimal quantity and amount
    /// starts at 0, and every date string and TeikaFrom start empty.
    /// </summary>
    public void Clear() {
      this.Code = "";
      this.Rev = "";
      this.Jyogai = 0;
      this.Hokan = AppStartup.Network.DefaultBumo;
      this.Zaik = 0;
      this.ZaikK = 0;
      this.ZaikM = 0;
      this.MinasiZaik = 0;
      this.TMIn = 0;
      this.TMOut = 0;
      this.TMOIn = 0;
      this.TMOOut = 0;
      this.TMHiki = 0;
      this.TMOHiki = 0;
      this.TMKigenOut = 0;
      this.ChakushuZaik = 0;
      this.SikaZaik = 0;
      this.TanaZen = 0;
      this.ZaikTana = 0;
      this.SousuuIn = 0;
      this.SousuuOut = 0;
      this.ASumPrice = 0;
      this.ATumiPrice = 0;
      this.TeikaSAct = 0;
      this.TeikaTank = 0;
      this.TeikaJika = 0;
      this.TeikaBaik = 0;
      this.TeikaRAct = 0;
      this.Teika = 0;
      this.TeikaFrom = "";
      this.TeikaTumi = 0;
      this.SouKingaku = 0;
      this.SouTumiKingaku = 0;
      this.SouOutKinGaku = 0;
      this.Saigo = "";
      this.Genka = AppStartup.Network.DefaultBumo;
      this.FinalInDate = "";
      this.FinalOutDate = "";
      this.TanaSDate = "";
      this.ZenTanaDate = "";
      this.Note = "";
      this.SysNote = "";
      this.InputDate = 0;
      this.InputUser = "";
    }
  }
  #endregion
}
