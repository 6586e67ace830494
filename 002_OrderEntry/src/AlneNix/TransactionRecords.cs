/*
 * Value-type rows that carry ledger, result, pick, order, link, estimate, inspection, cost and
 * receipt records between screens and tables. Each struct pairs public fields with a Clear method
 * that sets starting values, often the default department, "NONE", 1 or 2 rather than empty or
 * zero, and an All property that returns a copy. Because these are structs, assigning one or
 * reading All copies it, and a method such as Clear called on that copy changes only the copy. A
 * default instance has null strings until Clear runs. Clear and the KVol0 setter read
 * AppStartup.Network each time they run, so they use whatever settings are current at that moment.
 */
using System.ServiceModel;

namespace AlneNix
{
    /// <summary>入出庫台帳行</summary>
    public struct THikiRc
    {
        /// <summary>
        /// DontCopy resets this to 0, and SetNeedOrgVal copies it from the original row. A row
        /// reused with DontCopy loses its HID, while a corrected row keeps the HID of the row it
        /// replaces.
        /// </summary>
        public int HID;                 //(ｦGenD)
        /// <summary>
        /// POrder and PEda are untouched by DontCopy, ClearSeib and ClearIP, and SetNeedOrgVal does
        /// not copy them, so a correction keeps the values this row already holds.
        /// </summary>
        public string POrder;           //(ｦGenD)
        public int PEda;                //(ｦGenD)
        /// <summary>
        /// Code and OyaCode are reset to empty by Clear. SetNeedOrgVal does not copy them, so a
        /// corrected row can carry a different code from the original.
        /// </summary>
        public string Code;             //(ｦGenD)
        public string OyaCode;          //(ｦGenD)
        public string Bumo;             //(ｦGenD)
        public string Hokan;            //(ｦGenD)
        public string NextBumo;         //(ｦGenD)
        public string Opt;              //(ｦGenD)
        /// <summary>
        /// This is the public backing field for KVol. The property adds no logic, so writing here
        /// or through KVol stores the same value.
        /// </summary>
        public decimal _KVol;           //(ｦGenD)
        /// <summary>
        /// This is a plain pass-through to _KVol. Unlike KVol0, the value is stored unchanged.
        /// </summary>
        public decimal KVol { get => _KVol; set => _KVol = value; }            //所要量（計画的所要量（製品数×員数値））　18:30 +OA38(MRP)
        /// <summary>
        /// This is the public backing field for KVol0. Writing it directly skips the f45 adjustment
        /// that the property setter applies, so a value stored here can differ from the same value
        /// assigned through KVol0.
        /// </summary>
        public decimal _KVol0;          //(ｦGenD)
        /// <summary>
        /// The setter passes every assigned value through AppStartup.Ui.f45 with PeriodVol and V45, so
        /// reading KVol0 back may not return exactly what was assigned. This also applies to the 0
        /// set in Clear.
        /// </summary>
        public decimal KVol0 { get => _KVol0; set => _KVol0 = AppStartup.Ui.f45(value, AppStartup.Network.PeriodVol, AppStartup.Network.V45); }  //必要量（計画的必要量（製品数×員数値））　18:30 +OA37(MRP)
        /// <summary>
        /// This is the backing field for Seiban. ClearSeib, DontCopy and SetNeedOrgVal all write
        /// through the property, which stores the value as given.
        /// </summary>
        public string _Seiban;
        public string Seiban { get => _Seiban; set => _Seiban = value; }        //正番
        /// <summary>
        /// BEda travels with Seiban: DontCopy and ClearSeib reset both of them, and SetNeedOrgVal
        /// copies both from the original row.
        /// </summary>
        public int BEda;                //(ｦGenD)
        /// <summary>
        /// DontCopy resets this to 0, and on correction SetNeedOrgVal replaces it with the original
        /// row's value.
        /// </summary>
        public decimal TJitu;           //(ｦGenD)
        /// <summary>
        /// This is handled like TJitu: DontCopy empties it and SetNeedOrgVal copies it from the
        /// original row.
        /// </summary>
        public string IDate;            //(ｦGenD)
        /// <summary>
        /// DontCopy also resets this to 0, in addition to the copy made on correction.
        /// </summary>
        public decimal PickVol;         //(ｦGenD)
        public string PDate;            //(ｦGenD)
        public string NDate;            //(ｦGenD)
        public string WCode;            //(ｦGenD)
        public int Hand;                //(ｦGenD)
        /// <summary>
        /// This is the backing field for iPOrder. iPOrder, iEda and iBun are always handled
        /// together: ClearSeib and ClearIP clear all three, and SetNeedOrgVal copies all three.
        /// DontCopy leaves them as they are.
        /// </summary>
        public string _iPOrder;
        public string iPOrder { get => _iPOrder; set => _iPOrder = value; }      //投入order　18:27 +
        public int iEda;                //(ｦGenD)
        public int iBun;                //(ｦGenD)
        /// <summary>
        /// ClearIP clears this, while ClearSeib and DontCopy keep it. SetNeedOrgVal copies it from
        /// the original row.
        /// </summary>
        public string fromPS;           //(ｦGenD)
        public string Note;             //(ｦGenD)
        public string SysNote;          //(ｦGenD)
        public string PSumi;            //(ｦGenD)
        /// <summary>
        /// DoFukusuu, DoSeiban, SeibHku, DoRirekiKo, HikiKu and PickKu are written as a group.
        /// SetMasterKubun fills them from an item record, and SetNeedOrgVal copies them from the
        /// original row, so whichever of the two runs last decides their values.
        /// </summary>
        public int DoFukusuu;           //(ｦGenD) Make['MakeHiki]
        public int DoSeiban;            //(ｦGenD) Make['MakeHiki']
        /// <summary>
        /// SetMasterKubun fills this from the item record's SerialBlockCount. It is the only one of
        /// the six flags whose source field has a different name.
        /// </summary>
        public int SeibHku;             //(ｦGenD) Make['MakeHiki']  18:34 Item['SeibHkuBun]
        public int DoRirekiKo;          //(ｦGenD) Make['MakeHiki']
        public int HikiKu;              //(ｦGenD) Make['MakeHiki']
        public int PickKu;              //(ｦGenD) Make['MakeHiki']
        /// <summary>
        /// DontCopy resets this to 0 together with HID and the actual and picked quantities.
        /// </summary>
        public int WAtrn;               //(ｦGenD)
        public int KEda;                //(ｦGenD)
        public int KBan;                //(ｦGenD)
        public string UserID;           //(ｦGenD)
        /// <summary>
        /// This is held as a decimal number, not a date string, and Clear sets it to 0.
        /// </summary>
        public decimal InputDate;       //(ｦGenD)
        public string InputUser;        //(ｦGenD)

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field, so calling it on a default THikiRc replaces the null
            // strings with empty or default values before the row is used.
            this.HID = 0;
            this.POrder = "";
            this.PEda = 0;
            this.Code = "";
            this.OyaCode = "";
            // Bumo and Hokan both start at the account's default department rather than empty, so
            // a cleared row already has a place to book against.
            this.Bumo = AppStartup.Network.DefaultBumo; ;
            this.Hokan = AppStartup.Network.DefaultBumo;
            // NextBumo starts at the "no next department" marker, not an empty string.
            this.NextBumo = AppGlobals.NotNextBumo;
            this.Opt = "";
            this.KVol = 0M;
            this.KVol0 = 0M;
            this.PickVol = 0M;
            this.PDate = "";
            this.NDate = "";
            this.Seiban = "";
            this.BEda = 0;
            this.TJitu = 0;
            this.IDate = "";
            // WCode starts as "NONE", matching THActRc and TPActRc, not an empty string.
            this.WCode = "NONE";
            this.Hand = 0;
            this.iPOrder = "";
            this.iEda = 0;
            this.iBun = 0;
            this.fromPS = "";
            this.Note = "";
            this.SysNote = "";
            this.PSumi = "";
            this.DoFukusuu = 0;
            this.DoSeiban = 0;
            this.SeibHku = 0;
            this.DoRirekiKo = 0;
            this.HikiKu = 0;
            this.PickKu = 0;
            this.WAtrn = 0;
            this.KEda = 0;
            this.KBan = 0;
            this.UserID = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the whole struct. Its strings are shared references, but strings
        /// are immutable, so changing the copy's fields never affects this row.
        /// </summary>
        public THikiRc All { get { return this; } }

        /// <summary>: Generatorでは実行できません</summary>
        public void DontCopy()
        {
            // DontCopy resets only the seven fields listed here. Codes, departments, KVol, KVol0,
            // the input order reference, fromPS and the master flags all keep their current
            // values.
            this.HID = 0;
            this.TJitu = 0;
            this.PickVol = 0;
            this.IDate = "";
            this.Seiban = "";
            this.BEda = 0;
            this.WAtrn = 0;
        }

        /// <summary>
        /// This clears the seiban link together with the input order reference. fromPS is kept,
        /// unlike in ClearIP.
        /// </summary>
        public void ClearSeib()
        {
            Seiban = "";    //(ｦGenD)
            BEda = 0;       //(ｦGenD)
            iPOrder = "";   //(ｦGenD)
            iEda = 0;       //(ｦGenD)
            iBun = 0;       //(ｦGenD)
        }
        /// <summary>
        /// This clears only the input order reference and its source. Seiban and BEda stay as they
        /// are.
        /// </summary>
        public void ClearIP()
        {
            iPOrder = ""; iEda = 0; iBun = 0; fromPS = "";
        }
        /// <summary>部品マスタを参照し、払出区分等を設定</summary>
        public void SetMasterKubun(TItemMemoryRc rc)
        {
            // Only the six flags change. Calling this after SetNeedOrgVal replaces the flags just
            // copied from the original row with the item record's flags.
            DoFukusuu = rc.DoMultiple;
            DoSeiban = rc.DoSeiban;
            DoRirekiKo = rc.DoRirekiKo;
            HikiKu = rc.HikiKu;
            SeibHku = rc.SerialBlockCount;
            PickKu = rc.PickKu;
        }
        /// <summary>訂正時に必要な項目の値を取得</summary>
        /// <param name="OrgRc">訂正前の行</param>
        public void SetNeedOrgVal(THikiRc OrgRc)
        {
            // OrgRc is passed by value, so this method never changes the caller's original row.
            HID = OrgRc.HID;
            DoFukusuu = OrgRc.DoFukusuu;
            DoSeiban = OrgRc.DoSeiban;
            DoRirekiKo = OrgRc.DoRirekiKo;
            PickKu = OrgRc.PickKu;

            SeibHku = OrgRc.SeibHku;
            HikiKu = OrgRc.HikiKu;
            // PickVol must come from the original row, otherwise a correction would reset the
            // quantity already picked.
            PickVol = OrgRc.PickVol;//10:40 Bugfix
            // KVol, KVol0, codes, departments and the dates other than IDate are not copied, so
            // they keep whatever this row already holds.
            TJitu = OrgRc.TJitu;
            Seiban = OrgRc.Seiban;
            BEda = OrgRc.BEda;
            iPOrder = OrgRc.iPOrder;
            iEda = OrgRc.iEda;
            iBun = OrgRc.iBun;
            IDate = OrgRc.IDate;
            fromPS = OrgRc.fromPS;
        }
    }

    /// <summary>実績行</summary>
    public struct THActRc
    {
        /// <summary>
        /// Clear sets this to 0. This struct has no DontCopy, so a copied row keeps its AID until
        /// Clear runs.
        /// </summary>
        public int AID;	//(ｦGenD)	連番
        public string POrder;	//(ｦGenD)	発注登録order
        public int PEda;	//(ｦGenD)	発注登録eda
        public int Bun;	//(ｦGenD)	分納
        public string Code;	//(ｦGenD)	部品コード
        public string Bumo;	//(ｦGenD)	出庫部門
        public string Hokan;	//(ｦGenD)	保管場所
        /// <summary>
        /// AKubu and AKubu2 are separate strings, and Clear empties both.
        /// </summary>
        public string AKubu;	//(ｦGenD)	購入/生産区分 2前
        public string AKubu2;	//(ｦGenD)	購入/生産区分 2次
        /// <summary>
        /// Jitu and Jitu0 are two separate quantities. Nothing in this struct keeps them in step.
        /// </summary>
        public decimal Jitu;	//(ｦGenD)	今回実績数量
        public decimal Jitu0;	//(ｦGenD)	今回実績数量_端数
        public string IDate;	//(ｦGenD)	 入庫日
        public string FDate;	//(ｦGenD)	 完成日
        public string FTime;	//(ｦGenD)	 完成時
        public decimal HPrice;	//(ｦGenD)	部品単価
        public decimal MinasiZaik;	//(ｦGenD) 18:13 マイナス払出
        public string WCode;	//(ｦGenD)	倉庫コード
        /// <summary>
        /// Unlike THikiRc, this is a plain field rather than a property, so there is no backing
        /// field and no ClearSeib or ClearIP helper.
        /// </summary>
        public string iPOrder;	//(ｦGenD)	投入order 投入品のロット管理に使用
        public int iEda;	//(ｦGenD)	投入eda
        public int iBun;	//(ｦGenD)	投入分納
        public string fromPS;	//(ｦGenD)	投入元
        public int manuHiki;    //(ｦGenD) 08:50
        public int DoRirekiKo;	//(ｦGenD)	製造指示書の同一部品の入出庫記録数
        public int DoSeiban;	//(ｦGenD)	製造指示書の正番数
        public string OyaCode;	//(ｦGenD)	(親指示の)親部品
        public string Note;  //(ｦGenD)	備考
        public string SysNote;  //(ｦGenD)	システム備考

        /// <summary>
        /// This field has no generated marker, but Clear still resets it together with the fields
        /// that follow.
        /// </summary>
        public int HID;

        public int WAtrn;	//(ｦGenD)	
        public int KEda;	//(ｦGenD)	
        public int KBan;	//(ｦGenD)	

        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	


        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.AID = 0; // 新規追加
            this.POrder = "";
            this.PEda = 0;
            this.Bun = 0;
            this.Code = "";
            // Only Bumo takes the default department here. Hokan starts empty, unlike THikiRc,
            // where both start at the default.
            this.Bumo = AppStartup.Network.DefaultBumo;
            this.Hokan = "";
            this.AKubu = "";
            this.AKubu2 = "";
            this.Jitu = 0M;
            this.Jitu0 = 0M;
            this.IDate = "";
            this.FDate = "";
            this.FTime = "";
            this.HPrice = 0M;
            this.MinasiZaik = 0M;
            // This is the same "NONE" starting value as THikiRc.WCode.
            this.WCode = "NONE";
            this.iPOrder = "";
            this.iEda = 0;
            this.iBun = 0;
            this.fromPS = "";
            this.manuHiki = 0;
            this.DoRirekiKo = 0;
            this.DoSeiban = 0;
            this.OyaCode = "";
            this.Note = "";
            this.SysNote = "";

            this.HID = 0;
            this.WAtrn = 0;
            this.KEda = 0;
            this.KBan = 0;
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct. See THikiRc.All.
        /// </summary>
        public THActRc All { get { return this; } }
    }

    /// <summary>引落実績行</summary>
    public struct TPickRc
    {
        public string POrder;	//(ｦGenD)	製造order
        public int PEda;	//(ｦGenD)	製造eda
        public string Code;	//(ｦGenD)	部品コード
        public int KEda;	//(ｦGenD)	引落eda
        /// <summary>
        /// Moto and Hokan both start at the default department in Clear, the same as in TPActRc.
        /// </summary>
        public string Moto;	//(ｦGenD)	引落元部門コード
        public string Hokan;	//(ｦGenD)	部品Hokan
        public string Seiban;	//(ｦGenD)	正番管理
        public int BEda;	//(ｦGenD)	番外枝番
        /// <summary>
        /// Need, PActVol, KVol and KariVol are separate decimals. No method here computes one from
        /// another, unlike TPActRc.GetHikiZan.
        /// </summary>
        public decimal Need;	//(ｦGenD)	払出対象数量
        public decimal PActVol;	//(ｦGenD)	払出実績数量
        public decimal KVol;	//(ｦGenD)	引落数量
        public decimal KariVol;	//(ｦGenD)	残差
        public string PickDate;	//(ｦGenD)	引落日

        /// <summary>
        /// iPOrder, iEda, iBun and fromPS are plain fields here. Only Clear resets them, because
        /// this struct has no ClearSeib or ClearIP.
        /// </summary>
        public string iPOrder;	//(ｦGenD)	投入order
        public int iEda;	//(ｦGenD)	投入Eda
        public int iBun;	//(ｦGenD)	分納
        public string fromPS;	//(ｦGenD)	投入元

        public string LotName;	//(ｦGenD)	ﾛｯﾄ番号
        public string GDate;	//(ｦGenD)	ｸﾞﾙｰﾌﾟ日付
        public string Rev;	//(ｦGenD)	
        public string PSumi;	//(ｦGenD)	ダミー
        /// <summary>D:指定があるものは対応不要、N:品庫は対応不要、R:品庫以外は対応不要</summary>
        public int DoRirekiKo;	//(ｦGenD) D:指定があるものは対応不要、N:品庫は対応不要、R:品庫以外は対応不要
        /// <summary> 0:正番不要 2:正番必要 0!=2 if Xx???=="" return ""</summary>
        public int DoSeiban;	//(ｦGenD) 0:正番不要 2:正番必要 0!=2 if Xx???=="" return ""
        public int PickKu;	//(ｦGenD)	引落区分無し、再引落2回1011？？
        public int HID;
        /// <summary>
        /// This field has no generated marker, yet Clear resets it to empty.
        /// </summary>
        public string fromHR;
        public int WAtrn;	//(ｦGenD)	
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	システム備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field, so a default TPickRc should go through Clear before code
            // relies on its strings not being null.
            this.POrder = "";
            this.PEda = 0;
            this.Code = "";
            this.KEda = 0;
            this.Moto = AppStartup.Network.DefaultBumo;
            this.Hokan = AppStartup.Network.DefaultBumo;
            this.Seiban = "";
            this.BEda = 0;
            this.Need = 0M;
            this.PActVol = 0M;
            this.KVol = 0M;
            this.KariVol = 0M;
            this.PickDate = "";
            this.iPOrder = "";
            this.iEda = 0;
            this.iBun = 0;
            this.fromPS = "";
            this.LotName = "";
            this.GDate = "";
            this.Rev = "";
            this.PSumi = "";
            this.DoRirekiKo = 0;
            this.DoSeiban = 0;
            this.PickKu = 0;
            this.HID = 0;
            this.fromHR = "";
            this.WAtrn = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TPickRc All { get { return this; } }
    }

    /// <summary>引落実績行</summary>
    public struct TPActRc
    {
        public string POrder;	//(ｦGenD)	製造order
        public int PEda;	//(ｦGenD)	製造eda
        public string Code;	//(ｦGenD)	部品コード
        public int KEda;	//(ｦGenD)	払出eda
        public int Bun;	//(ｦGenD)	分納
        public string Moto;	//(ｦGenD)	担当
        public string Hokan;	//(ｦGenD)	保管者
        /// <summary>
        /// This is the first term of GetHikiZan, and TUVol and KariUVol are subtracted from it.
        /// </summary>
        public decimal Jitu0;	//(ｦGenD)	今回実績数量_端数 質量(ｦTPIKL 実績払出数_端数)
        public string iPOrder;	//(ｦGenD)	投入order 投入品のロット管理に使用
        public int iEda;	//(ｦGenD)	投入eda
        public int iBun;	//(ｦGenD)	投入分納
        public string fromPS;	//(ｦGenD)	投入元
        public string LotName;	//(ｦGenD)	ﾛｯﾄ番号
        public decimal HPrice;	//(ｦGenD)	部品単価
        /// <summary>
        /// TUVol and KariUVol are both subtracted in GetHikiZan. For example, Jitu0 4, TUVol 3 and
        /// KariUVol 2 give -1.
        /// </summary>
        public decimal TUVol;	//(ｦGenD)	累計数量_端数
        public decimal KariUVol;	//(ｦGenD)	仮累計_端数
        /// <summary>
        /// This is held as a decimal, not as a bool or int, and Clear sets it to 0.
        /// </summary>
        public decimal Haiki;	//(ｦGenD)	廃棄ﾌﾗｸﾞ
        public string Rev;	//(ｦGenD)	改訂記号
        public int DoRirekiKo;	//(ｦGenD)	製造指示書の同一部品の入出庫記録数
        public int DoSeiban;	//(ｦGenD)	製造指示書の正番数
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	備考

        /// <summary>
        /// FDate, FTime, GDate and Kubu are strings that Clear sets to empty.
        /// </summary>
        public string FDate;	//(ｦGenD)	 完成日
        public string FTime;	//(ｦGenD)	 完成時
        public string GDate;	//(ｦGenD)	ｸﾞﾙｰﾌﾟ日付
        public string Kubu;	//(ｦGenD)	納区分

        public int HID;
        public string fromHR;
        public int WAtrn;	//(ｦGenD)	
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	


        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.POrder = "";
            this.PEda = 0;
            this.Code = "";
            this.KEda = 0;
            this.Bun = 0;
            // Moto and Hokan both start at the default department that is current when Clear runs.
            this.Moto = AppStartup.Network.DefaultBumo;
            this.Hokan = AppStartup.Network.DefaultBumo;
            this.Jitu0 = 0M;
            this.iPOrder = "";
            this.iEda = 0;
            this.iBun = 0;
            this.fromPS = "";
            this.LotName = "";
            this.HPrice = 0M;
            this.TUVol = 0M;
            this.KariUVol = 0M;
            this.Haiki = 0M;
            this.Rev = "";
            this.DoRirekiKo = 0;
            this.DoSeiban = 0;
            this.Note = "";
            this.SysNote = "";
            this.FDate = "";
            this.FTime = "";
            this.GDate = "";
            this.Kubu = "";
            this.HID = 0;
            this.fromHR = "";
            this.WAtrn = 0;
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the row. Its strings are shared but immutable, so changes to the
        /// copy never reach this row.
        /// </summary>
        public TPActRc All { get { return this; } }

        /// <summary>
        /// This gives the quantity still left to issue: actual minus cumulative minus provisional
        /// cumulative. For example, Jitu0 10, TUVol 3 and KariUVol 2 give 5. The result is not
        /// clamped and can be negative.
        /// </summary>
        public decimal GetHikiZan()
        {
            return Jitu0 - TUVol - KariUVol;
        }
    }

    /// <summary>
    /// TM holds one time value per index from 0 to AppGlobals.Maxb.
    /// </summary>
    public struct TTimeRc
    {
        public string Bumo;// (21個) 	/// <summary>担当</summary>	CHAR2
        public int TKubu;// (21個) 	/// <summary>切取区分</summary>	DEC3		_DEF(@TTIML1)
        /// <summary>
        /// Because TM is an array, a plain copy of the struct shares it, and writing TM[b] through
        /// one copy changes it for every copy. All clones the array so the copy it returns is
        /// independent.
        /// </summary>
        public decimal[] TM;// (21個) 	/// <summary>時間</summary>	DEC6.0		DIM21(0:20) _GEN
        public string UserID;// (21個) 	/// <summary>ユーザーID</summary>	CHAR7		OPT(AUTO_USER)
        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Bumo and TKubu are reset, and then TM is zeroed one index at a time.
            Bumo = ""; TKubu = 0;
            // A new array is created only when TM is null or empty. An existing array is reused
            // and must have at least Maxb+1 elements, because the loop below writes indices 0
            // through Maxb.
            if (TM == null || TM.Length == 0) TM = new decimal[AppGlobals.Maxb+1];
            for (int b = 0; b <= AppGlobals.Maxb; b++) TM[b] = 0;
        }
        /// <summary>
        /// This reads TM.Length through Clone, so it throws NullReferenceException if TM was never
        /// set. Call Clear first on a fresh struct.
        /// </summary>
        public TTimeRc All { get { TTimeRc c = this; c.TM = (decimal[])TM.Clone(); return c; } }
    }

    /// <summary>
    /// A row keyed by Seiban that carries dates, customer, a sales order reference, an exchange
    /// rate and several cost and difference amounts. Clear and All are its only behaviour.
    /// </summary>
    public struct ManufactureOrderRow
    {
        public string Seiban;	//(ｦGenD)	正番
        public string CDate;	//(ｦGenD)	着工日
        public string HDate;	//(ｦGenD)	完了日
        public string NDate;	//(ｦGenD)	納期
        public string FDate;	//(ｦGenD)	出荷日
        public string JDate;	//(ｦGenD)	実施日
                                /// <summary>顧客</summary>
        public string Cust;	//(ｦGenD)	顧客
        public string Nouba;	//(ｦGenD)	納場
        /// <summary>
        /// SOrder and SEda are reset together, to empty and 0.
        /// </summary>
        public string SOrder;	//(ｦGenD)	受注order
        public int SEda;	//(ｦGenD)	受注Eda
        public string Eigyou;	//(ｦGenD)	営担 18:58 61→3
        public string Tantou;	//(ｦGenD)	製担
        public decimal CRate;	//(ｦGenD)	為替レート
        /// <summary>
        /// UriageGaku, the cost amounts, Zan and Tax are separate fields. No method here derives
        /// Zan or Tax from the others.
        /// </summary>
        public decimal UriageGaku;	//(ｦGenD)	外貨売上金額
        public decimal SGaku;	//(ｦGenD)	材料原価
        public decimal MGaku;	//(ｦGenD)	製造原価
        public decimal AGaku;	//(ｦGenD)	販品売上原価
        public decimal Zan;	//(ｦGenD)	正番差額
        public decimal Tax;	//(ｦGenD)	消費税差額
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	システム備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field, and CRate is the only one that starts at a non-zero
            // value.
            this.Seiban = "";
            this.CDate = "";
            this.HDate = "";
            this.NDate = "";
            this.FDate = "";
            this.JDate = "";
            this.Cust = "";
            this.Nouba = "";
            this.SOrder = "";
            this.SEda = 0;
            this.Eigyou = "";
            this.Tantou = "";
            // The exchange rate starts at 1, not 0, so multiplying an amount by it leaves the
            // amount unchanged.
            this.CRate = 1M;
            this.UriageGaku = 0M;
            this.SGaku = 0M;
            this.MGaku = 0M;
            this.AGaku = 0M;
            this.Zan = 0M;
            this.Tax = 0M;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public ManufactureOrderRow All { get { return this; } }
    }

    /// <summary>
    /// Links POrder and PEda to Seiban and BEda with a quantity, HVol. It has the same fields as
    /// LinkSRow except for the order key.
    /// </summary>
    public struct LinkPRecord //發注リンクマスタ
    {
        public string POrder;	//(ｦGenD)	発注order
        public int PEda;	//(ｦGenD)	発注Eda
        public string Seiban;	//(ｦGenD)	正番
        public int BEda;	//(ｦGenD)	番外Eda
        public decimal HVol;	//(ｦGenD)	配当数量
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // All strings become empty and all numbers become 0. No default department or rate is
            // applied.
            this.POrder = "";
            this.PEda = 0;
            this.Seiban = "";
            this.BEda = 0;
            this.HVol = 0M;
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public LinkPRecord All { get { return this; } }
    }

    /// <summary>
    /// The same layout as LinkPRecord, keyed by SOrder and SEda instead of POrder and PEda.
    /// </summary>
    public struct LinkSRow //受注リンクマスタ
    {
        public string SOrder;	//(ｦGenD)	受注order
        public int SEda;	//(ｦGenD)	受注Eda
        public string Seiban;	//(ｦGenD)	正番
        public int BEda;	//(ｦGenD)	番外Eda
        public decimal HVol;	//(ｦGenD)	配当数量
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear resets all seven fields.
            this.SOrder = "";
            this.SEda = 0;
            this.Seiban = "";
            this.BEda = 0;
            this.HVol = 0M;
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public LinkSRow All { get { return this; } }
    }

    /// <summary>
    /// Carries a sales order reference, the quantities KVol, TJitu and PickVol, a seiban link, an
    /// input order reference made of IPOrder, IEda and IBun, a source FromPS, Moto and the
    /// identifier REID.
    /// </summary>
    public struct RHikRecord  //入出庫実績リンク
    {
        public string SOrder;	//(ｦGenD)	紐受注order
        public int SEda;	//(ｦGenD)	紐受注Eda
        public decimal KVol;	//(ｦGenD)	引適用数量
        public decimal TJitu;	//(ｦGenD)	実績数量 納品登録String receno以外使用無
        public string Seiban;	//(ｦGenD)	正番
        public int BEda;	//(ｦGenD)	枝番
                            /// <summary>明細部品発注order 発注無し部品or移動の場合Space</summary>
        public string IPOrder;	//(ｦGenD)	明細部品発注order 発注無し部品or移動の場合Space
        public int IEda;	//(ｦGenD)	明細部品発注Eda
        public int IBun;	//(ｦGenD)	明細部品発注Bun
        public string FromPS;	//(ｦGenD)	入庫元 A(A:指定無発注無 b:移動 v:廃却 r:返品委託 J:受注無＆指定無＆発注無)
        public decimal PickVol;	//(ｦGenD)	ロットでの払出数量
        /// <summary>
        /// This starts empty in Clear, unlike TPickRc.Moto, which starts at the default department.
        /// </summary>
        public string Moto;	//(ｦGenD)	払出元
        public int REID;	//(ｦGenD)	因果関係ある画面submitもしくはprint機能の入出庫履歴ID
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field to empty or 0.
            this.SOrder = "";
            this.SEda = 0;
            this.KVol = 0M;
            this.TJitu = 0M;
            this.Seiban = "";
            this.BEda = 0;
            this.IPOrder = "";
            this.IEda = 0;
            this.IBun = 0;
            this.FromPS = "";
            this.PickVol = 0M;
            this.Moto = "";
            this.REID = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public RHikRecord All { get { return this; } }
    }

    /// <summary>
    /// Like RHikRecord, but with Bun, the two quantities Jitu and Jitu0, LotName, Hokan and two
    /// identifiers, REID and RAID.
    /// </summary>
    public struct ActLinkRecord //製造+納品実績引当リンク⇒投入品情報及びロット情報を保存
    {
        public string SOrder;	//(ｦGenD)	紐受注order
        public int SEda;	//(ｦGenD)	紐受注Eda
        public int Bun;	//(ｦGenD)	分納
        public decimal Jitu;	//(ｦGenD)	払出数_端数
        public decimal Jitu0;	//(ｦGenD)	払出数純数_端数
        public string IPOrder;	//(ｦGenD)	明細部品発注order 発注無し部品or移動の場合Space
        public int IEda;	//(ｦGenD)	明細部品発注Eda
        public int IBun;	//(ｦGenD)	明細部品発注Bun
        public string FromPS;	//(ｦGenD)	入庫元 A(A:指定無発注無 b:移動 v:廃却 r:返品委託 J:受注無＆指定無＆発注無)
        public string LotName;	//(ｦGenD)	ﾛｯﾄ番号 品名代用 作業工順KCOKUJYUN Pack名指示書記載順番ﾛｯﾄ入荷日create日,5分以内post時刻++登録数
        /// <summary>
        /// This starts empty in Clear, not at the default department.
        /// </summary>
        public string Hokan;	//(ｦGenD)
        public int REID;	//(ｦGenD)	          因果関係ある画面submitもしくはprint機能の製造+納品実績引当履歴ID
        public int RAID;	//(ｦGenD)	(本体はNone) 因果関係ある画面submitもしくはprint機能の実績引当履歴ID
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.SOrder = "";
            this.SEda = 0;
            this.Jitu = 0M;
            this.Jitu0 = 0M;
            this.IPOrder = "";
            this.IEda = 0;
            this.IBun = 0;
            this.FromPS = "";
            this.LotName = "";
            this.Hokan = "";
            this.REID = 0;
            this.InputDate = 0;
            this.InputUser = "";
        }
        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public ActLinkRecord All { get { return this; } }
    }

    /// <summary>
    /// Seiban row with an item Code, a department, several schedule dates, the quantities KVol and
    /// HVol, a sales order reference and cost amounts, including a second set of costs in MySGaku,
    /// MyMGaku and MyAGaku.
    /// </summary>
    public struct TSeibRc
    {
        /// <summary>正番</summary>
        public string Seiban;	//(ｦGenD)	正番
        public int BEda;	//(ｦGenD)	番外
        public string Code;	//(ｦGenD)	部品コード
        public string Bumo;	//(ｦGenD)	部門名
        public string NDate;	//(ｦGenD)	納入予定日
        public string RDate;	//(ｦGenD)	回答納入予定日
        public string PDate;	//(ｦGenD)	作業予定日
        public string SDate;	//(ｦGenD)	支給日
        public string FDate;	//(ｦGenD)	作業実日
                                /// <summary>数量</summary>
        public decimal KVol;	//(ｦGenD)	数量
        public string Opt;	//(ｦGenD)	オプション
        public int HLevel;	//(ｦGenD)	当面数
        public int Hand;	//(ｦGenD)	手配
        public int DoSeiban;	//(ｦGenD)	正番登録Do 0:DoOrder、2:LinkOrder
        public string SOrder;	//(ｦGenD)	受注order
        public int SEda;	//(ｦGenD)	受注Eda
        /// <summary>顧客</summary>
        public string Cust;	//(ｦGenD)	顧客
        public string Nouba;	//(ｦGenD)	納場
        public string HDate;	//(ｦGenD)	工完日
        public int Naiji;	//(ｦGenD)	内示区分 D:工程内示
        public decimal HVol;	//(ｦGenD)	完成数量
        public decimal UriageGaku;	//(ｦGenD)	外貨売上金額
        public decimal SGaku;	//(ｦGenD)	材料原価
        public decimal MGaku;	//(ｦGenD)	製造原価
        public decimal AGaku;	//(ｦGenD)	販売用原価
        public decimal Zan;	//(ｦGenD)	正番差額
                            /// <summary>自社製品時、自社⇔自担時原価、収益認識時、顧客⇔自担時原価</summary>
        public decimal MySGaku;	//(ｦGenD)	自社材料原価
        public decimal MyMGaku;	//(ｦGenD)	自社製造原価
        public decimal MyAGaku;	//(ｦGenD)	自社販品原価
        public decimal Tax;	//(ｦGenD)	消費税差額
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	システム備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.Seiban = "";
            this.BEda = 0;
            this.Code = "";
            // Bumo starts empty here, not at the default department used by the ledger rows.
            this.Bumo = "";
            this.NDate = "";
            this.RDate = "";
            this.PDate = "";
            this.SDate = "";
            this.FDate = "";
            this.KVol = 0;
            this.Opt = "";
            this.HLevel = 0;
            this.Hand = 0;
            this.DoSeiban = 0;
            this.SOrder = "";
            this.SEda = 0;
            this.Cust = "";
            this.Nouba = "";
            this.HDate = "";
            this.Naiji = 0;
            this.HVol = 0;
            this.UriageGaku = 0M;
            this.SGaku = 0;
            this.MGaku = 0;
            this.AGaku = 0;
            this.Zan = 0M;
            // The second set of costs is reset together with the first.
            this.MySGaku = 0;
            this.MyMGaku = 0;
            this.MyAGaku = 0;
            this.Tax = 0M;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TSeibRc All { get { return this; } }
    }

    /// <summary>
    /// Row keyed by POrder, PEda and IBan with item, person, vendor, status, seiban link,
    /// instructed and estimated quantities, price, unit and dates.
    /// </summary>
    public struct TIraiRc
    {
        /// <summary>発注order</summary>
        public string POrder;	//(ｦGenD)	発注order
        public int PEda;	//(ｦGenD)	発注Eda
        public int IBan;	//(ｦGenD)	発注ban
        /// <summary>品物</summary>
        public string Code;	//(ｦGenD)	品物コード
        public string Tantou;	//(ｦGenD)	
        public string Vendor;	//(ｦGenD)	業者
        public int IStatus;	//(ｦGenD)	発注ステータス
        public int Zentei;	//(ｦGenD)	0:Ron=1は全体(○:一部(Jと組で意味をなす))
        /// <summary>正番</summary>
        public string Seiban;	//(ｦGenD)	正番
        public int BEda;	//(ｦGenD)	正番Eda
        public int JEda;	//(ｦGenD)	加工Eda
        public decimal APrice;	//(ｦGenD)	見積単価
        public decimal KVol;	//(ｦGenD)	指示
        public decimal AKVol;	//(ｦGenD)	見積数量
        public string Tani;	//(ｦGenD)	単位
        public string NDate;	//(ｦGenD)	納期
        public string ANDate;	//(ｦGenD)	見積納期
        public string IDate;	//(ｦGenD)	リリース等の依頼日
        public string ADate;	//(ｦGenD)	※ﾒﾝﾃﾅﾝｽのみ日付ｺﾝﾋﾞ必須 Seiban/KVol/GDate発注見積OH
        /// <summary>原価</summary>
        public decimal Tax;	//(ｦGenD)	消費税
        public string fromPS;	//(ｦGenD)	発注生成元
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	システム備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field, and Vendor is the only one not set to empty or 0.
            this.POrder = "";
            this.PEda = 0;
            this.IBan = 0;
            this.Code = "";
            this.Tantou = "";
            // The vendor starts at the default department code, not an empty string.
            this.Vendor = AppStartup.Network.DefaultBumo;
            this.IStatus = 0;
            this.Zentei = 0;
            this.Seiban = "";
            this.BEda = 0;
            this.JEda = 0;
            this.APrice = 0;
            this.KVol = 0;
            this.AKVol = 0;
            this.Tani = "";
            this.NDate = "";
            this.ANDate = "";
            this.IDate = "";
            this.ADate = "";
            this.Tax = 0M;
            this.fromPS = "";
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TIraiRc All { get { return this; } }
    }

    /// <summary>
    /// Work row with status PStatus, seiban and branch numbers, item code, classification,
    /// department, vendor and storage, dates, planned and actual times, prices and a link to POrder
    /// and PEda.
    /// </summary>
    public struct TProjRc
    {
        /// <summary>０:登録中、１:指示中、２:作業中、３:作業完了</summary>
        public int PStatus;	//(ｦGenD)	０:登録中、１:指示中、２:作業中、３:作業完了
        /// <summary>基表No.</summary>
        public string Seiban;	//(ｦGenD)	基表No.
        public int BEda;	//(ｦGenD)	番外
        public int JEda;	//(ｦGenD)	加工
        /// <summary>次枝番</summary>
        public int NextEda;	//(ｦGenD)	次枝番
        public int RBan;	//(ｦGenD)	品番
        /// <summary>手配No</summary>
        public string Code;	//(ｦGenD)	手配No
                            /// <summary>基加別</summary>
        public int Kahi;	//(ｦGenD)	基加別
                            /// <summary>大分類</summary>
        public string JCode;	//(ｦGenD)	大分類
                                /// <summary>製品区分</summary>
        public string BunrB;
                                /// <summary>製品区分</summary>
        public string BunrM;	//(ｦGenD)	製品区分
                                /// <summary>作業部門</summary>
        public string Bumo;	//(ｦGenD)	作業部門
                                /// <summary>派遣先</summary>
        public string Vendor;	//(ｦGenD)	派遣先
                                /// <summary>派遣先基表No.</summary>
        public string VCode;	//(ｦGenD)	派遣先基表No.
                                /// <summary>保管場所</summary>
        public string Hokan;	//(ｦGenD)	保管場所
                                /// <summary>指示日</summary>
        public string YDate;	//(ｦGenD)	指示日
        public string PDate;	//(ｦGenD)	予定日
        public string NDate;	//(ｦGenD)	作業日
                                /// <summary>作業予定数</summary>
        public decimal KVol;	//(ｦGenD)	作業予定数
                                /// <summary>費目</summary>
        public int Himoku;	//(ｦGenD)	費目
                            /// <summary>予定時間</summary>
        public decimal DTime;	//(ｦGenD)	予定時間
        public decimal STime;	//(ｦGenD)	標準時間
                              /// <summary>作業時間</summary>
        public decimal MTime;	//(ｦGenD)	作業時間
                                /// <summary>標準単価</summary>
        public decimal Price;	//(ｦGenD)	標準単価
        public decimal Tax;	//(ｦGenD)	消費税差額
                            /// <summary>参照基表Read専用</summary>
        public decimal MPrice;	//(ｦGenD)	参照基表
                                /// <summary>作業単価</summary>
        public decimal MGaku;	//(ｦGenD)	作業単価
                                /// <summary>発注order</summary>
        public string POrder;	//(ｦGenD)	発注order
        public int PEda;	//(ｦGenD)	発注eda
        public int DoSeiban;	//(ｦGenD)	発注order＝正番Do
        public int ItemKubu;	//(ｦGenD)	品技区分
        public int TID;	//(ｦGenD)	作業ID
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.PStatus = 0;
            this.Seiban = "";
            this.BEda = 0;
            this.JEda = 0;
            this.NextEda = 0;
            this.RBan = 0;
            this.Code = "";
            this.Kahi = 0;
            this.JCode = "";
            this.BunrB = "";
            this.BunrM = "";
            this.Bumo = "";
            this.Vendor = "";
            this.VCode = "";
            this.Hokan = "";
            this.YDate = "";
            this.PDate = "";
            this.NDate = "";
            this.KVol = 0;
            this.DTime = 0;
            this.STime = 0;
            this.MTime = 0;
            this.Price = 0;
            this.Tax = 0M;
            this.MPrice = 0;
            this.MGaku = 0;
            this.POrder = "";
            this.PEda = 0;
            // DoSeiban starts at 2, not 0, the same as in TTeikRc.Clear.
            this.DoSeiban = 2;
            this.ItemKubu = 0;
            this.TID = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TProjRc All { get { return this; } }
    }

    /// <summary>
    /// Row holding names and codes, branch numbers, usage Siyou and its unit, classifications,
    /// DKaku, Kouki, Lead, cost class Himoku, times and a standard price. Clear gives several of
    /// these non-zero starting values.
    /// </summary>
    public struct TTeikRc
    {
        /// <summary>摘要名</summary>
        public string Tekiyou;	//(ｦGenD)	摘要名
        public string PCode;	//(ｦGenD)	PC№．
        public string Code;	//(ｦGenD)	品番
        public string Name;	//(ｦGenD)	品名
                            /// <summary>0:製造指示書でのみ使用、1:製造指示書表示品、2:2枝番に紐ついた完成品 Jeda が完成品以下の場合、２や０があり得る</summary>
        public int JEda;	//(ｦGenD)	加工枝No 1,2,3,...
        public int NextEda;	//(ｦGenD)	次枝番
        /// <summary>部品、子部品、組み立て品、購入品⇔製品、中間仕掛品... 部品と作業（サービス作業を含む）</summary>
        public int ItemKubu;	//(ｦGenD)	部品、子部品、組み立て品、購入品⇔製品、中間仕掛品... 部品と作業（サービス作業を含む）
        public string Bumo;	//(ｦGenD)	担当
                            /// <summary>指定製造、派遣製造、派遣部品販売、保守、主品目⇔製造</summary>
        public string Vendor;	//(ｦGenD)	指定製造、派遣製造、派遣部品販売、保守、主品目⇔製造
                                /// <summary>保管場所</summary>
        public string Hokan;	//(ｦGenD)	保管部門
                                /// <summary>使用量</summary>
        public decimal Siyou;	//(ｦGenD)	使用量
        public string Tani;	//(ｦGenD)	単位
                            /// <summary>品名大分類</summary>
        public string JCode;	//(ｦGenD)	品名大分類
                                /// <summary>プロセス大分類</summary>
        public string BunrB;	//(ｦGenD)	プロセス大分類
                                /// <summary>マテハン・生産管理情報</summary>
        public string BunrM;	//(ｦGenD)	マテハン・生産管理情報
                                /// <summary>デフォルト練度</summary>
        public decimal DKaku;	//(ｦGenD)	デフォルト練度
                                /// <summary>工期</summary>
        public decimal Kouki;	//(ｦGenD)	工期
        /// <summary>
        /// This field has no generated marker, but Clear resets it to 1.
        /// </summary>
        public decimal Lead;
                            /// <summary>費目⇔担当⇔品技＋品目作業←費目は、勘定科目ではない</summary>
        public int Himoku;	//(ｦGenD)	費目
        public int DoSeiban;	//(ｦGenD)	0:DoOrder、2:LinkOrder
                                /// <summary>標準時間</summary>
        public decimal DTime;	//(ｦGenD)	標準時間
        public decimal STime;	//(ｦGenD)	段取り時間
                              /// <summary>標準単価⇔直材料費、外注費、標準時間⇔直労務費⇔（製造間接費）</summary>
        public decimal Price;	//(ｦGenD)	標準単価⇔直材料費、外注費、標準時間⇔直労務費⇔（製造間接費）
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	システム備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.Tekiyou = "";
            this.PCode = "";
            this.Code = "";
            this.Name = "";
            // JEda starts at 1. ItemKubu, Siyou, DKaku and Lead also start at 1 rather than 0, and
            // DoSeiban starts at 2.
            this.JEda = 1;
            this.NextEda = 0;
            this.ItemKubu = 1;
            this.Bumo = "";
            this.Vendor = "";
            this.Hokan = "";
            this.Siyou = 1;
            this.Tani = "";
            this.JCode = "";
            this.BunrB = "";
            this.BunrM = "";
            this.DKaku = 1;
            this.Kouki = 0;
            this.Lead = 1;
            this.Himoku = 0;
            this.DoSeiban = 2;
            this.DTime = 0;
            this.STime = 0;
            this.Price = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TTeikRc All { get { return this; } }
    }

    /// <summary>
    /// Estimate row with quantity, unit, time, price, cost and vendor. Unlike most rows here, it
    /// has no Note, SysNote, InputDate or InputUser.
    /// </summary>
    public struct TMituRc
    {
        public string Seiban;	//(ｦGenD)	
        public string Name;	//(ｦGenD)	品名
        public decimal KVol;	//(ｦGenD)	指示数
        public string Tani;	//(ｦGenD)	単位
        public decimal MTime;	//(ｦGenD)	見積時間
        public decimal MPrice;	//(ｦGenD)	見積単価
        public decimal MGaku;	//(ｦGenD)	見積原価
        public string Vendor;	//(ｦGenD)	派遣先
        public int BEda;	//(ｦGenD)	加工区分

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear resets all nine fields.
            this.Seiban = "";
            this.Name = "";
            this.KVol = 0;
            this.Tani = "";
            this.MTime = 0;
            this.MPrice = 0;
            this.MGaku = 0;
            this.Vendor = "";
            this.BEda = 0;
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TMituRc All { get { return this; } }
    }

    /// <summary>
    /// Inspection row with item, quantity Jitu0, lot, inspection fields, an order reference made of
    /// POrder, PEda, KBan and Bun, and both the code and the name of the department and the vendor.
    /// </summary>
    public struct TKensRc
    {
        /// <summary>
        /// This field has no generated marker, but Clear empties it like the rest.
        /// </summary>
        public string SlNo;
        public string Yurai;	//(ｦGenD)	由来
        public string Code;	//(ｦGenD)	部品コード
        public string Name;	//(ｦGenD)	品名
        public decimal Jitu0;	//(ｦGenD)	数量_端数
        public string LotName;	//(ｦGenD)	ﾛｯﾄ番号
        public string KSumi;	//(ｦGenD)	検査済
        public string Hito;	//(ｦGenD)	検査者
        public string KDate;	//(ｦGenD)	検査日
        public string KTime;	//(ｦGenD)	検査時
        public string POrder;	//(ｦGenD)	発注order
        public int PEda;	//(ｦGenD)	発注eda
        public int KBan;	//(ｦGenD)	会合ban
        public int Bun;	//(ｦGenD)	発注分納
        public string VCode;	//(ｦGenD)	K仕入先
        public string Bumo;	//(ｦGenD)	部門
        public string BumoName;	//(ｦGenD)	部門名称
        public string Vendor;	//(ｦGenD)	仕入先
        public string VendorName;	//(ｦGenD)	仕入先名（漢字）
        public string AKubu;	//(ｦGenD)	購版等
        public string AKubu2;	//(ｦGenD)	購版次
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	システム備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            SlNo = "";
            Yurai = "";
            Code = "";
            Name = "";
            Jitu0 = 0M;
            LotName = "";
            KSumi = "";
            Hito = "";
            KDate = "";
            KTime = "";
            POrder = "";
            PEda = 0;
            KBan = 0;
            Bun = 0;
            VCode = "";
            Bumo = "";
            BumoName = "";
            Vendor = "";
            VendorName = "";
            AKubu = "";
            AKubu2 = "";
            Note = "";
            SysNote = "";
            InputDate = 0;
            InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TKensRc All { get { return this; } }
    }

    /// <summary>部品受入れ検査記録⇒トレーサビリティ照会用</summary>
    public struct TTrceRc
    {
        public int RID;	//(ｦGenD)	
        public string POrder;	//(ｦGenD)	
        public int PEda;	//(ｦGenD)	
        public int Bun;	//(ｦGenD)	
        public string OyaCode;	//(ｦGenD)	
        public string OyaName;	//(ｦGenD)	
        public string iPOrder;	//(ｦGenD)	
        public int iEda;	//(ｦGenD)	
        public int iBun;	//(ｦGenD)	
        public string Code;	//(ｦGenD)	
        public string Name;	//(ｦGenD)	
        public string VCode;	//(ｦGenD)	
        /// <summary>
        /// Bumo, Vendor, Hokan and Nouba each sit next to a matching name field, and Clear empties
        /// both halves of each pair.
        /// </summary>
        public string Bumo;	//(ｦGenD)	
        public string BumoName;	//(ｦGenD)	
        public string Vendor;	//(ｦGenD)	
        public string VendorName;	//(ｦGenD)	
        public string Hokan;	//(ｦGenD)	
        public string HokanName;	//(ｦGenD)	
        public string Nouba;	//(ｦGenD)	
        public string NoubaName;	//(ｦGenD)	
        public string AKubu;	//(ｦGenD)	
        public string AKubu2;	//(ｦGenD)	
        public decimal Jitu;	//(ｦGenD)	
        public decimal Jitu0;	//(ｦGenD)	
        public string IDate;	//(ｦGenD)	
        public string FDate;	//(ｦGenD)	
        public decimal HPrice;	//(ｦGenD)	
        public decimal APrice;	//(ｦGenD)	
        public decimal ADTime;	//(ｦGenD)	
        public decimal ATime;	//(ｦGenD)	
        public string LotName;	//(ｦGenD)	
        public string SFDate;	//(ｦGenD)	
        public string GDate;	//(ｦGenD)	
        public string OyaLotName;	//(ｦGenD)	
        public int AID;	//(ｦGenD)	
        public string Note;   //(ｦGenD)	
        public string SysNote;   //(ｦGenD)	
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field to empty or 0.
            this.RID = 0;
            this.POrder = "";
            this.PEda = 0;
            this.Bun = 0;
            this.OyaCode = "";
            this.OyaName = "";
            this.iPOrder = "";
            this.iEda = 0;
            this.iBun = 0;
            this.Code = "";
            this.Name = "";
            this.VCode = "";
            this.Bumo = "";
            this.BumoName = "";
            this.Vendor = "";
            this.VendorName = "";
            this.Hokan = "";
            this.HokanName = "";
            this.Nouba = "";
            this.NoubaName = "";
            this.AKubu = "";
            this.AKubu2 = "";
            this.Jitu = 0M;
            this.Jitu0 = 0M;
            this.IDate = "";
            this.FDate = "";
            this.HPrice = 0M;
            this.APrice = 0M;
            this.ADTime = 0M;
            this.ATime = 0M;
            this.LotName = "";
            this.SFDate = "";
            this.GDate = "";
            this.OyaLotName = "";
            this.AID = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TTrceRc All { get { return this; } }
    }

    /// <summary>
    /// Cost row with record number RcNo, item Code and Name, cost class Himoku, department, KBan,
    /// WCode, quantity, cost amounts, prices, times and UserID. It has no InputDate or InputUser.
    /// </summary>
    public struct TCostRc
    {
        //原価テーブルに登録
        public int RcNo;
        /// <summary>手配No</summary>
        public string Code;
        /// <summary>品名</summary>
        public string Name;
        /// <summary>費目</summary>
        public int Himoku;
        /// <summary>部門⇔品技⇔担当</summary>
        public string Bumo;
        /// <summary>０:仕掛（○:出庫待、１:入庫待）実業データの場合は、半構禁</summary>
        public int KBan;
        /// <summary>仕掛納場所 Generatorでは"NONE"⇐単独Coding禁止 始業点検合格押下時に color.gif表示で変更</summary>
        public string WCode;
        /// <summary>数量</summary>
        public decimal Vol;
        /// <summary>材料原価</summary>
        public decimal SGaku;
        /// <summary>販品原価</summary>
        public decimal AGaku;
        /// <summary>標準単価</summary>
        public decimal SPrice;
        /// <summary>販品単価</summary>
        public decimal APrice;
        /// <summary>標準時間</summary>
        public decimal DTime;
        /// <summary>段取り時間</summary>
        public decimal STime;
        /// <summary>現在時間</summary>
        public decimal ADTime;
        /// <summary>累時</summary>
        public decimal ATime;
        /// <summary>ユーザーID</summary>
        public string UserID;

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear sets every number to 0 and every string to empty.
            this.RcNo = 0;
            this.Code = "";
            this.Name = "";
            this.Himoku = 0;
            this.Bumo = "";
            this.KBan = 0;
            // WCode starts empty here, unlike the "NONE" used by the ledger and result rows.
            this.WCode = "";
            this.Vol = 0;
            this.SGaku = 0;
            this.AGaku = 0;
            this.SPrice = 0;
            this.APrice = 0;
            this.DTime = 0;
            this.STime = 0;
            this.ADTime = 0;
            this.ATime = 0;
            this.UserID = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TCostRc All { get { return this; } }
    }

    /// <summary>
    /// Cost row keyed by Code and CKubu that holds one amount per cost class in Himoku0 to
    /// Himoku50, followed by price and time fields.
    /// </summary>
    public struct Cost2Record
    {
        //原価テーブルに登録
        /// <summary>手配No</summary>
        public string Code;
        /// <summary>0:製作指示書見積 1:製作指示書実績 2:発注書 3:総原価 ⇔ プロダクト</summary>
        public int CKubu;
        /// <summary>
        /// There are 51 cost slots, Himoku0 through Himoku50. Clear resets each one by name, so any
        /// slot added here must also be added there.
        /// </summary>
        public decimal Himoku0;
        public decimal Himoku1;
        public decimal Himoku2;
        public decimal Himoku3;
        public decimal Himoku4;
        public decimal Himoku5;
        public decimal Himoku6;
        public decimal Himoku7;
        public decimal Himoku8;
        public decimal Himoku9;
        public decimal Himoku10;
        public decimal Himoku11;
        public decimal Himoku12;
        public decimal Himoku13;
        public decimal Himoku14;
        public decimal Himoku15;
        public decimal Himoku16;
        public decimal Himoku17;
        public decimal Himoku18;
        public decimal Himoku19;
        public decimal Himoku20;
        public decimal Himoku21;
        public decimal Himoku22;
        public decimal Himoku23;
        public decimal Himoku24;
        public decimal Himoku25;
        public decimal Himoku26;
        public decimal Himoku27;
        public decimal Himoku28;
        public decimal Himoku29;
        public decimal Himoku30;
        public decimal Himoku31;
        public decimal Himoku32;
        public decimal Himoku33;
        public decimal Himoku34;
        public decimal Himoku35;
        public decimal Himoku36;
        public decimal Himoku37;
        public decimal Himoku38;
        public decimal Himoku39;
        public decimal Himoku40;
        public decimal Himoku41;
        public decimal Himoku42;
        public decimal Himoku43;
        public decimal Himoku44;
        public decimal Himoku45;
        public decimal Himoku46;
        public decimal Himoku47;
        public decimal Himoku48;
        public decimal Himoku49;
        public decimal Himoku50;

        /// <summary>標準単価</summary>
        public decimal Price;
        /// <summary>標準時間</summary>
        public decimal DTime;
        /// <summary>作業時間</summary>
        public decimal WTime;
        /// <summary>発注単価</summary>
        public decimal BPrice;
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.Code = "";
            this.CKubu = 0;
            this.Himoku0 = 0;
            this.Himoku1 = 0;
            this.Himoku2 = 0;
            this.Himoku3 = 0;
            this.Himoku4 = 0;
            this.Himoku5 = 0;
            this.Himoku6 = 0;
            this.Himoku7 = 0;
            this.Himoku8 = 0;
            this.Himoku9 = 0;
            this.Himoku10 = 0;
            this.Himoku11 = 0;
            this.Himoku12 = 0;
            this.Himoku13 = 0;
            this.Himoku14 = 0;
            this.Himoku15 = 0;
            this.Himoku16 = 0;
            this.Himoku17 = 0;
            this.Himoku18 = 0;
            this.Himoku19 = 0;
            this.Himoku20 = 0;
            this.Himoku21 = 0;
            this.Himoku22 = 0;
            this.Himoku23 = 0;
            this.Himoku24 = 0;
            this.Himoku25 = 0;
            this.Himoku26 = 0;
            this.Himoku27 = 0;
            this.Himoku28 = 0;
            this.Himoku29 = 0;
            this.Himoku30 = 0;
            this.Himoku31 = 0;
            this.Himoku32 = 0;
            this.Himoku33 = 0;
            this.Himoku34 = 0;
            this.Himoku35 = 0;
            this.Himoku36 = 0;
            this.Himoku37 = 0;
            this.Himoku38 = 0;
            this.Himoku39 = 0;
            this.Himoku40 = 0;
            this.Himoku41 = 0;
            this.Himoku42 = 0;
            this.Himoku43 = 0;
            this.Himoku44 = 0;
            this.Himoku45 = 0;
            this.Himoku46 = 0;
            this.Himoku47 = 0;
            this.Himoku48 = 0;
            this.Himoku49 = 0;
            this.Himoku50 = 0;

            // Price, DTime, WTime and BPrice come after the numbered fields and are also reset to
            // 0.
            this.Price = 0;
            this.DTime = 0;
            this.WTime = 0;
            this.BPrice = 0;
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public Cost2Record All { get { return this; } }
    }

    /// <summary>
    /// Sales order line with customer, status, dates, the quantities CVol, KVol, HVol, KariVol,
    /// TJitu and TJituM, price, rate, flags copied from the item record, and Mihanei.
    /// </summary>
    public struct TReceRc
    {
        public string SOrder;	//(ｦGenD)	受注order
        public int SEda;	//(ｦGenD)	受注Eda
        public string Code;	//(ｦGenD)	品目コード
        public string CCode;	//(ｦGenD)	顧客コード
        public string Cust;	//(ｦGenD)	顧客
        public int RStatus;	//(ｦGenD)	顧客ステータス
        public int SLevel;	//(ｦGenD)	受注区分
        public string CDate;	//(ｦGenD)	着荷予定日
        public string HDate;	//(ｦGenD)	引落日
        public string NDate;	//(ｦGenD)	納入日
        public decimal CVol;	//(ｦGenD)	数量
        /// <summary>
        /// This is the public backing field for KVol, and the property stores values unchanged.
        /// </summary>
        public decimal _KVol;   //(ｦGenD)	引落数量
        public decimal KVol { get => _KVol; set => _KVol = value; }	//(ｦGenD)	
        public string Opt;	//(ｦGenD)	オプション
        public decimal Price;	//(ｦGenD)	受注単価
        public decimal CRate;	//(ｦGenD)	
        public decimal Tax;	//(ｦGenD)	消費税差額
        public string Nouba;	//(ｦGenD)	納場
        public string JDate;	//(ｦGenD)	JobStart完了報告日
        public decimal KariVol;	//(ｦGenD)	計上累計
        public decimal TJitu;	//(ｦGenD)	納品累計数量
        public decimal TJituM;	//(ｦGenD)	納品累計残数量 Jitu+Mihanei
        public string Hokan;	//(ｦGenD)	保管場所
        public string Eigyou;	//(ｦGenD)	営業担当
        /// <summary>
        /// SetNeedOrgVal always copies this from the original row.
        /// </summary>
        public int Mihanei;	//(ｦGenD)	未反映数量
        public int DoFukusuu;	//(ｦGenD)	View-GridのUpdate方式 伝送品 Make['MakeReceFile','PD:DateOrder::']
        public int DoSeiban;	//(ｦGenD)	受注order≠正番 Make['MakeReceFile','PD:DateOrder::']
        public int LinkSlip;	//(ｦGenD)	指図表マスタに賣上代を展開するフラグ Make['MkRcPlnk_' + this.GetType().Name + '.cs':MkRcPlnk_TWatxReceipt.cs,TBUHIN.cs]
        public int SPickKu;	//(ｦGenD)	受注(顧客品、他)の引落フラグ Make['MakeReceFile','PD:DateOrder::']
        /// <summary>
        /// This is the public backing field for HVol. SetNeedOrgVal writes through the property,
        /// which adds no logic.
        /// </summary>
        public decimal _HVol;   //(ｦGenD)	数量
        public decimal HVol { get => _HVol; set => _HVol = value; }    //(ｦGenD)	数量
        public string PSumi;	//(ｦGenD)	通信関連
        public int WAtrn;	//(ｦGenD)	Totonizeフラグ
        /// <summary>
        /// This field has no generated marker, but Clear resets it to 0.
        /// </summary>
        public int BID;

        /// <summary>出荷記録id日時分秒⇔出荷記録ごとのサーマルラベルreprint抑止info</summary>
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	備考
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	

        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            this.SOrder = "";
            this.SEda = 0;
            this.Code = "";
            this.CCode = "";
            this.Cust = "";
            this.RStatus = 0;
            this.SLevel = 0;
            this.CDate = "";
            this.HDate = "";
            this.NDate = "";
            this.CVol = 0;
            this.KVol = 0;
            this.Opt = "";
            this.Price = 0;
            // The exchange rate starts at 1 so converted amounts stay unchanged until a rate is
            // set.
            this.CRate = 1;
            this.Tax = 0M;
            this.Nouba = "";
            this.JDate = "";
            this.KariVol = 0;
            this.TJitu = 0;
            this.TJituM = 0;
            this.Hokan = "";
            this.Eigyou = "";
            this.Mihanei = 0;
            this.DoFukusuu = 0;
            this.DoSeiban = 0;
            this.LinkSlip = 0;
            this.SPickKu = 0;
            this.HVol = 0;
            this.PSumi = "";
            this.BID = 0;
            this.Note = "";
            this.SysNote = "";
            this.WAtrn = 0;
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TReceRc All { get { return this; } }

        /// <summary>製品マスタを参照し、払出区分等を設定</summary>
        public void SetMasterKubun(TItemMemoryRc rc)
        {
            // Unlike THikiRc.SetMasterKubun, only DoFukusuu and DoSeiban are taken from the item
            // record.
            DoFukusuu = rc.DoMultiple;
            DoSeiban = rc.DoSeiban;
        }

        /// <summary>訂正時に必要な項目の値を取得</summary>
        /// <param name="OrgRc">訂正前の行</param>
        public void SetNeedOrgVal(TReceRc OrgRc, bool CorrectCord = false)
        {
            // When CorrectCord is true, the two flags keep their current values, such as those set
            // by an earlier SetMasterKubun call. When it is false, they are copied from OrgRc.
            if (!CorrectCord)
            {
                DoFukusuu = OrgRc.DoFukusuu;
                DoSeiban = OrgRc.DoSeiban;
            }
            // HVol and Mihanei come from OrgRc in both cases, so after this call they hold the
            // original row's values whatever this row had before.
            HVol = OrgRc.HVol;
            Mihanei = OrgRc.Mihanei;
        }
    }


    /// <summary>出荷実績行</summary>
    public struct TRActRc
    {
        public string SOrder;	//(ｦGenD)	受注order
        public int SEda;	//(ｦGenD)	受注Eda
        public int Bun;	//(ｦGenD)	分納
        public string SkyOrder;	//(ｦGenD)	空受注orderNo
        public string Code;	//(ｦGenD)	品目コード
        public string Hokan;	//(ｦGenD)	保管場所
        public string CCode;	//(ｦGenD)	顧客コード
        public string Cust;	//(ｦGenD)	顧客名
        public string AKubu;	//(ｦGenD)	購入/生産区分
        public string AKubu2;	//(ｦGenD)	購入/生産区分２次
        public decimal Jitu;	//(ｦGenD)	今回実績数量
        public decimal Jitu0;	//(ｦGenD)	今回実績数量_端数
        public decimal APrice;	//(ｦGenD)	受注単価
        public decimal Discount;	//(ｦGenD)	値引き前 外貨売上金額
        /// <summary>
        /// UriageGaku, Discount, CRate and Tax are separate fields. No method here computes the
        /// sales amount from price, quantity and rate.
        /// </summary>
        public decimal UriageGaku;	//(ｦGenD)	売上金額
        public decimal CRate;	//(ｦGenD)	売上レート
        public decimal Tax;	//(ｦGenD)	消費税
        public int NyukinJyogai;	//(ｦGenD)	入金対象外ｶﾄﾞｳ収益ﾘｽｺ、売上、返品
        public decimal HPrice;	//(ｦGenD)	品目単価
        public string IDate;	//(ｦGenD)	 入庫日
        public string FDate;	//(ｦGenD)	 完成日
        public string FTime;	//(ｦGenD)	 完成時
        public string Nouba;	//(ｦGenD)	納場
        public int Keiri;	//(ｦGenD)	会計区 ⇒0:伝票どおり, 商品マスタ部門変更のみ→1:⇒To仕入先, 伝票修正 部門変更→to顧客 振替→1
        public int DoRirekiKo;	//(ｦGenD)	指示書の同一品目の入出庫件数
        public string DDate;	//(ｦGenD)	metal審査完了日
        public string GDDate;	//(ｦGenD)	自分発行の場合は、自分のﾊﾟｯｸ封入日 地下の場合は、入荷日
        public string Note;   //(ｦGenD)	備考
        public string SysNote;   //(ｦGenD)	備考
        public int WAtrn;	//(ｦGenD)	
        public decimal InputDate;	//(ｦGenD)	
        public string InputUser;	//(ｦGenD)	


        /// <summary>全フィールド初期化</summary>
        public void Clear()
        {
            // Clear assigns every field, and CRate is the only one that starts at a non-zero
            // value.
            this.SOrder = "";
            this.SEda = 0;
            this.Bun = 0;
            this.SkyOrder = "";
            this.Code = "";
            this.Hokan = "";
            this.CCode = "";
            this.Cust = "";
            this.AKubu = "";
            this.AKubu2 = "";
            this.Jitu = 0M;
            this.Jitu0 = 0M;
            this.APrice = 0M;
            this.Discount = 0M;
            this.UriageGaku = 0M;
            // The sales rate starts at 1 so the sales amount is unchanged until a rate is set.
            this.CRate = 1M;
            this.Tax = 0M;
            this.NyukinJyogai = 0;
            this.HPrice = 0M;
            this.IDate = "";
            this.FDate = "";
            this.FTime = "";
            this.Nouba = "";
            this.Keiri = 0;
            this.DoRirekiKo = 0;
            this.DDate = "";
            this.GDDate = "";
            this.WAtrn = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }

        /// <summary>
        /// This returns a copy of the struct.
        /// </summary>
        public TRActRc All { get { return this; } }
    }
}
