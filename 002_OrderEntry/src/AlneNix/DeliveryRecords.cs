/*
 * Plain value records each carry the column values of one table row, and WorkOrderItem is a class
 * with linked date properties. Each struct's Clear puts every field into a known state. Most
 * fields become "" and 0, but some get chosen defaults such as 1, -1, "ALL" or the default
 * department, and All, where present, returns a copy of the whole record. TAreaRc and THaisRc hold
 * arrays sized by AppStartup.Network.MaxNouba, and copies of those structs share the arrays by
 * reference. WorkOrderItem stores each date through AppStartup.Ui formatting, keeps a display
 * copy, and moves a linked date through IdouDate when its partner changes.
 */
using System;

namespace AlneNix {
    /// <summary>
    /// A mutable struct: assignment, parameter passing and All each produce a separate copy, so
    /// changing a copy never changes the record it came from. A new default instance holds null
    /// strings until Clear runs.
    /// </summary>
    public struct PurchaseOrderRecord {           // 原価部品表
        public string MK;
        public string POrder;                     // 発注NO
        /// <summary>
        /// A PEda of 0 marks the parent record of a split delivery; sub-deliveries use nonzero
        /// branch numbers.
        /// </summary>
        public int PEda;                          // 発注NOの枝番（0は分納の親レコード）
        public int KBan;                          // 回し番
        public string Seiban;                     // 製番
        public int BEda;                          // 製番の枝番
        public string Code;                       // 部品Code
        public string Name;                       // 部品名
        public string Vendor;                     // 発注先
        public string VendorName;                 // 発注先名
        public string PDate;                      // 発注日
        public string NDate;                      // 検収日
        public int Himoku;                        // 費目
        public string Rev;                        // Rev
        public decimal KVol;                      // 要求数量
        public decimal HVol;                      // 発注数量
        public decimal TJitu;
        public decimal Jitu;                      // 実使用数
        public decimal Jitu0;                     // 過去実使用数
        public decimal Price;                     // 発注単価
        public decimal VMSTime;                   // 標準工数
        public decimal SKakouhi;                  // 標準加工費
        public decimal LOBut;
        public decimal Rate;                      // 購入率
        public decimal CRate;                     // 為替rate
        public decimal APrice;                    // 実績単価
        public decimal VMTime;                    // 標準作業時間
        public decimal AKakouhi;                  // 実績加工費       
        public decimal ATank;
        public decimal KounyuuGaku;               // 購入金額
        public decimal SHPrice;
        public decimal AHPrice;
        public int DoSeiban;
        /// <summary>
        /// Strings reset to empty rather than null and numbers to zero, so callers can read a
        /// cleared record without null checks.
        /// </summary>
        public void Clear() {
            // Assigning every field, rather than relying on default(PurchaseOrderRecord), is what
            // turns the null strings of a fresh struct into "". PEda ends at 0, the value the
            // field comment gives the parent of a split delivery, so a cleared record cannot be
            // told from a parent by PEda alone.
            this.MK = "";
            this.POrder = "";
            this.PEda = 0;
            this.KBan = 0;
            this.Seiban = "";
            this.BEda = 0;
            this.Code = "";
            this.Name = "";
            this.Vendor = "";
            this.VendorName = "";
            this.PDate = "";
            this.NDate = "";
            this.Himoku = 0;
            this.Rev = "";
            this.KVol = 0;
            this.HVol = 0;
            this.TJitu = 0;
            this.Jitu = 0;
            this.Jitu0 = 0;
            this.Price = 0;
            this.VMSTime = 0;
            this.SKakouhi = 0;
            this.LOBut = 0;
            this.Rate = 0;
            this.CRate = 0;
            this.APrice = 0;
            this.VMTime = 0;
            this.AKakouhi = 0;
            this.KounyuuGaku = 0;
            this.ATank = 0;
            this.SHPrice = 0;
            this.AHPrice = 0;
            this.DoSeiban = 0;

        }
        /// <summary>
        /// A struct returns a copy of itself here, so All gives a snapshot that later changes to
        /// this value do not affect.
        /// </summary>
        public PurchaseOrderRecord All { get { return this; } }
    }
    /// <summary>
    /// Same copy rules as PurchaseOrderRecord, and Clear gives no field a special default: every
    /// string becomes "" and every number 0, so a cleared record also has PEda 0.
    /// </summary>
    public struct ChildAllocationRecord {       // 後工程引当テーブル
        public string POrder;                   /// 発注NO
        public int PEda;                        /// 発注NOの枝番（0は分納の親レコード）
        public int KBan;                        /// 回し番
        public string Code;                     /// 品番
        public decimal KVol;                      /// 数量
        public string Bumo;                     /// 発注部署(後工程）
        public string Vendor;                   /// 発注先（支給Code）      
        public decimal HVol;                      /// <remarks> 手配数量（部品展開数）</remarks>      
        public string OyaBumo;                  /// 親製品発注部署
        public string OyaVendor;                /// 親製品発注先（製造先）
        public string Seiban;                   /// 製番
        public int BEda;                        /// 部品枝番（親部品）
        public string OyaOrder;                 /// 親製品のOrderNo
        public int OyaEda;                      /// 親製品のOrderNoの枝番
        public string OyaCode;                  /// 親製品品番
        public string NDate;                    ///  <remarks> 納（検収）日</remarks>
        /// <summary>
        /// Clear resets all sixteen fields in declaration order; a field added to the struct keeps
        /// its old value across Clear unless a matching line is added here.
        /// </summary>
        public void Clear() {
            this.POrder = "";
            this.PEda = 0;
            this.KBan = 0;
            this.Code = "";
            this.KVol = 0;
            this.Bumo = "";
            this.Vendor = "";
            this.HVol = 0;
            this.OyaBumo = "";
            this.OyaVendor = "";
            this.Seiban = "";
            this.BEda = 0;
            this.OyaOrder = "";
            this.OyaEda = 0;
            this.OyaCode = "";
            this.NDate = "";
        }
        public ChildAllocationRecord All { get { return this; } }
    }
    /// <summary>
    /// Pairs a Code with an int Flag; the code gives Flag no fixed meaning, and Clear only resets
    /// it to 0.
    /// </summary>
    public struct TTempRc {
        public string Code;                         /// 品番 
        public int Flag;                            /// Flag
        public void Clear() {
            this.Code = "";
            this.Flag = 0;
        }
        public TTempRc All { get { return this; } }
    }
    /// <summary>
    /// Unlike T_LogRc, Clear here also resets the key JID to 0, so a cleared journal record carries
    /// no key. InputDate is a decimal here, not a date string.
    /// </summary>
    public struct JournalRecord
    {
        public int JID;
        public string Kubu;
        public int ProcNum;
        public int MsgNum;
        public string BunrJ;
        public string Note;
        public string Code;
        public string Bikou;
        public decimal InputDate;
        public string InputUser;
        /// <summary>
        /// The fields are assigned without this., which inside a struct method still means the
        /// fields of this instance, so the effect matches the other Clear methods.
        /// </summary>
        public void Clear() {
            JID = 0;
            Kubu = "";
            ProcNum = 0;
            MsgNum = 0;
            BunrJ = "";
            Note = "";
            Code = "";
            Bikou = "";
            InputDate = 0;
            InputUser = "";
        }
        public JournalRecord All { get { return this; } }
    }
    /// <summary>
    /// Each tracked column appears as an Old and New pair. Clear resets both halves of every pair
    /// to the same default, so a cleared entry shows no difference between old and new for any
    /// column.
    /// </summary>
    public struct T_LogRc {         // 指示手配ログ
        public int LID;                       /// 主キー
        public string ProcType;               /// 挿入、更新、削除の処理種別
        public string InputUser;              /// 入力者
        public decimal InputDate;             /// 入力日
        public string SrcTbl;                 /// 元となったテーブル名

        public string OldOrder;                               /// 指示手配OLDOrderNo
        public string NewOrder;                               /// 指示手配NewOrderNo
        public int OldEda;                                    /// 指示手配OLD枝番
        public int NewEda;                                    /// 指示手配New枝番
        public int OldBun;                                    /// 指示手配OLD分納
        public int NewBun;                                    /// 指示手配New分納
        public string OldCode;                                /// 指示手配OLD品番
        public string NewCode;                                /// 指示手配New品番
        public string OldAKubu;                               /// 指示手配OLD色区分
        public string NewAKubu;                               /// 指示手配New色区分
        public string OldHokan;                               /// 指示手配OLD保管部署
        public string NewHokan;                               /// 指示手配New保管部署
        public string OldMoto;                                /// 指示手配OLD貸出元
        public string NewMoto;                                /// 指示手配New貸出元
        public decimal OldKVol;                                 /// 指示手配OLD所要数
        public decimal NewKVol;                                 /// 指示手配New所要数
        public decimal OldJitu;                                 /// 指示手配OLD実使用数
        public decimal NewJitu;                                 /// 指示手配New実使用数
        public decimal OldJitu0;                                /// 指示手配OLD過去実使用
        public decimal NewJitu0;                                /// 指示手配New過去実使用
        public decimal OldPrice;                                /// 指示手配OLD単価
        public decimal NewPrice;                                /// 指示手配New単価
        public decimal OldGaku;                                 /// 指示手配OLD金額
        public decimal NewGaku;                                 /// 指示手配New金額
        public decimal OldDiscount;                             /// 指示手配OLD値引率
        public decimal NewDiscount;                             /// 指示手配New値引率
        public string OldFDate;                               /// 指示手配OLD完了日
        public string NewFDate;                               /// 指示手配New完了日
        public decimal OldZaik;
        public decimal NewZaik;
        public decimal OldZaikK;
        public decimal NewZaikK;
        public decimal OldZaikM;
        public decimal NewZaikM;
        public string OldNouba;                               /// 指示手配OLD納場
        public string NewNouba;                               /// 指示手配New納場
        public decimal OldSousuuIn;                               /// 指示手配OLD総数入庫
        public decimal NewSousuuIn;                               /// 指示手配New総数入庫
        public decimal OldSousuuOut;                              /// 指示手配OLD総数出庫
        public decimal NewSousuuOut;                              /// 指示手配New総数出庫
        public decimal OldATumiPrice;                             /// 指示手配OLD積算単価
        public decimal NewATumiPrice;                             /// 指示手配New積算単価
        public decimal OldHVol;
        public decimal NewHVol;
        /// <summary>
        /// LID is not reset, so a cleared entry keeps its key.
        /// </summary>
        public void Clear() {
            // ProcType, InputUser and SrcTbl become empty, so a cleared entry names no operation,
            // user or source table until they are set again.
            this.ProcType = "";
            this.InputUser = "";
            this.InputDate = 0;
            this.SrcTbl = "";
            this.OldOrder = "";
            this.NewOrder = "";
            this.OldEda = 0;
            this.NewEda = 0;
            this.OldBun = 0;
            this.NewBun = 0;
            this.OldCode = "";
            this.NewCode = "";
            this.OldAKubu = "";
            this.NewAKubu = "";
            // The storage and lending departments default to DefaultBumo instead of empty, so a
            // cleared log entry still names a department.
            this.OldHokan = AppStartup.Network.DefaultBumo;
            this.NewHokan = AppStartup.Network.DefaultBumo;
            this.OldMoto = AppStartup.Network.DefaultBumo;
            this.NewMoto = AppStartup.Network.DefaultBumo;
            this.OldKVol = 0;
            this.NewKVol = 0;
            this.OldJitu = 0;
            this.NewJitu = 0;
            this.OldJitu0 = 0;
            this.NewJitu0 = 0;
            this.OldPrice = 0;
            this.NewPrice = 0;
            this.OldGaku = 0;
            this.NewGaku = 0;
            this.OldDiscount = 0;
            this.NewDiscount = 0;
            this.OldFDate = "";
            this.NewFDate = "";
            this.OldZaik = 0;
            this.NewZaik = 0;
            this.OldZaikK = 0;
            this.NewZaikK = 0;
            this.OldZaikM = 0;
            this.NewZaikM = 0;
            // Unlike the Hokan and Moto pairs, the Nouba pair is cleared to "" rather than to
            // DefaultBumo.
            this.OldNouba = "";
            this.NewNouba = "";
            this.OldSousuuIn = 0;
            this.NewSousuuIn = 0;
            this.OldSousuuOut = 0;
            this.NewSousuuOut = 0;
            this.OldATumiPrice = 0;
            this.NewATumiPrice = 0;
            this.OldHVol = 0;
            this.NewHVol = 0;
        }
        public T_LogRc All { get { return this; } }
    }

    /// <summary>
    /// Clear leaves CanBara at 0, so under the field's own coding a cleared pack record counts as
    /// loose items, with a pack size of 1.
    /// </summary>
    public struct TPackRc {  // 出荷パッケージマスタ
        public string Code;                      /// 品番 
        public string Cust;                      /// 得意先ＣｏＤＥ
        public string Style;                     /// 形態
        public decimal LotS;                       /// 梱包数
        /// <summary>
        /// 0 means loose items and 1 means cans.
        /// </summary>
        public int CanBara;                      /// バラと缶の区分 0はバラ 1が缶
        public decimal Volume;                     /// 容積
        public decimal Weight;                     /// 重量
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日時
        public string InputUser;                 /// 入力者
        /// <summary>
        /// Apart from LotS, every field goes to "" or 0 here, including the decimal InputDate.
        /// </summary>
        public void Clear() {
            this.Code = "";
            this.Cust = "";
            this.Style = "";
            // The pack size defaults to 1, not 0, presumably because it is used as a divisor or
            // multiplier per pack; 0 would collapse counts.
            this.LotS = 1;
            this.CanBara = 0;
            this.Volume = 0;
            this.Weight = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        public TPackRc All { get { return this; } }
    }

    /// <summary>
    /// Keeps Capacity and Payload as separate decimals; Clear zeroes both, so a cleared vehicle has
    /// no load figures, and Carrier is the only field with a non-empty default.
    /// </summary>
    public struct VehicleRecord {  // 納入車両マスタ
        public string Vehicle;                   /// 車両ＣｏＤＥ
        public string VName;                     /// 車両名称
        public string Carrier;                   /// 納入運送会社ＣｏＤＥ
        public int VKubu;                        /// 車両区分
        public decimal Capacity;                   /// 最大積載量(トン)
        public decimal Payload;                    /// 積載量
        public string Area;                      /// 納入エリアCode
        public decimal VRate;                      /// 車両の運送費
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日 
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.Vehicle = "";
            this.VName = "";
            // Carrier defaults to "ALL" rather than empty, so a cleared vehicle is not tied to one
            // carrier.
            this.Carrier = "ALL";
            this.VKubu = 0;
            this.Capacity = 0;
            this.Payload = 0;
            this.Area = "";
            this.VRate = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        public VehicleRecord All { get { return this; } }
    }

    /// <summary>
    /// Has no All property. Copying this struct copies only the reference to Nouba, so two copies
    /// share one array, and Clear on either blanks the entries both of them see.
    /// </summary>
    public struct TAreaRc {  // 納入エリアマスタ	
        public string Area;                      /// 納入エリアＣＯＤＥ
        public string AName;                     /// 納入エリア名称
        /// <summary>
        /// Clear allocates this array with MaxNouba entries; a default instance keeps it null until
        /// Clear first runs.
        /// </summary>
        public string[] Nouba;                    /// 納入場ＣｏＤＥテーブル
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日時
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.Area = "";
            this.AName = "";
            // The array is allocated only when missing or empty; otherwise it is reused and
            // blanked. That loop runs up to MaxNouba, so an existing array shorter than MaxNouba
            // would throw IndexOutOfRangeException.
            if (this.Nouba == null || this.Nouba.Length == 0) {
                // A freshly allocated array holds null entries, not empty strings, until something
                // fills them.
                this.Nouba = new string[AppStartup.Network.MaxNouba];
            }
            else {
                // The loop runs to MaxNouba, not to Nouba.Length, so in an array longer than
                // MaxNouba the entries from MaxNouba onward keep their old values.
                for (int i = 0; i < AppStartup.Network.MaxNouba; i++) {
                    this.Nouba[i] = "";
                }
            }
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
    }

    /// <summary>
    /// Like TAreaRc it has no All, and copies share the Nouba and Route arrays. CDate, DDate and
    /// FDate carry no field comments; Clear resets them to "" along with the other dates.
    /// </summary>
    public struct THaisRc {  // 出荷配送マスタ
        public string VOrder;                    /// 配車指示書ＮＯ
        public string Vehicle;                   /// 車両ＣｏＤＥ
        public string Carrier;                   /// 納入運送会社ＣｏＤＥ
        public decimal Capacity;                   /// 最大積載量(トン)
        public decimal Payload;                    /// 積載予定量(トン)
        public string HDate;                     /// 配送日
        public string HTime;                     /// 配送時刻
        public string CDate;
        public string DDate;
        public string FDate;
        public string[] Nouba;                    /// 納入場ＣｏＤＥ
        /// <summary>
        /// Route holds ints, so a blanked slot reads 0 here while the matching Nouba slot reads "".
        /// </summary>
        public int[] Route;                      /// 順
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.VOrder = "";
            this.Vehicle = "";
            this.Carrier = "";
            this.Capacity = 0;
            this.Payload = 0;
            this.HDate = "";
            this.HTime = "";
            this.CDate = "";
            this.DDate = "";
            this.FDate = "";
            // Only Nouba is checked, but Route is assumed to exist with the same length. Both
            // arrays are allocated together here, so they stay paired.
            if (this.Nouba == null || this.Nouba.Length == 0) {
                this.Nouba = new string[AppStartup.Network.MaxNouba];
                this.Route = new int[AppStartup.Network.MaxNouba];
            }
            else {
                // Reusing the arrays keeps their references, so any other holder of these arrays
                // sees them blanked too.
                for (int i = 0; i < AppStartup.Network.MaxNouba; i++) {
                    this.Nouba[i] = "";
                    this.Route[i] = 0;
                }
            }
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
    }

    /// <summary>
    /// Holds a single Nouba string per row rather than an array, so its Clear does not depend on
    /// MaxNouba; the quantities are split across KVol, LotS, the int PVol and Bara.
    /// </summary>
    public struct TLoadRc {  // 車両在庫
        public string VOrder;                    /// 配車指示書ＮＯ
        public string Code;                      /// 品番 
        public string CCode;                     /// 得意先品番 
        public string Cust;                      /// 得意先ＣｏＤＥ
        public string Nouba;                     /// 納場ＣｏＤＥ
        public string Hokan;                     /// 保管場所ＣｏＤＥ
        public string SOrder;                    /// 製品オーダーＮｏ
        public int SEda;                         /// 製品枝番
        public int Bun;                          /// 分納
        public string FDate;                     /// 出荷日
        public decimal KVol;                       /// 出荷数
        public decimal LotS;                       /// 梱包数
        public int PVol;                         /// 梱包個数
        public decimal Bara;                       /// バラ
        public decimal Volume;                     /// 容積
        public decimal Weight;                     /// 重量
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.VOrder = "";
            this.Code = "";
            this.CCode = "";
            this.Cust = "";
            this.Nouba = "";
            this.Hokan = "";
            this.SOrder = "";
            this.SEda = 0;
            this.Bun = 0;
            this.FDate = "";
            this.KVol = 0;
            // This defaults to 1 for the same reason as TPackRc.LotS.
            this.LotS = 1;
            this.PVol = 0;
            this.Bara = 0;
            this.Volume = 0;
            this.Weight = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
    }

    /// <summary>
    /// Every field is a string or a number, so plain assignment gives a fully independent copy even
    /// without an All property; the same holds for the other records without arrays.
    /// </summary>
    public struct SupplyPartRecord {              /// <summary> 外注先マスタ、仕入マスタ（原価）</summary>
        public string Code;                      /// 品番 
        public string NewCode;                   /// 新品番
        public string Oya;                       /// 発注先 
        public int Taiyou;                       /// 対象Flag
        public int TehaiLead;                    /// 手配ＬＴ
        public decimal Price;                      /// 単価
        public decimal HPrice;                     /// 混載単価
        public decimal TaxRate;                    /// 税率
        public string TDate;                     /// 取引開始日
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.Code = "";
            this.NewCode = "";
            // Oya defaults to "ALL" in the same way as the vehicle carrier.
            this.Oya = "ALL";
            this.Taiyou = 0;
            this.TehaiLead = 0;
            this.Price = 0;
            this.HPrice = 0;
            this.TaxRate = 0;
            this.TDate = "";
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
    }

    /// <summary>
    /// Clear resets HDate and ODate after LotName rather than in declaration order, but every
    /// declared field is still assigned, so nothing survives a Clear.
    /// </summary>
    public struct ServiceRecord {   // 受注Ｍ
        public int SID;                          /// ＳＩＤ
        public string SOrder;                    /// 受注No
        public int SEda;                         /// 受注枝番
        public int Bun;                          /// 分納枝番
        public string Code;                      /// Code
        public string CDate;                     /// 作成日
        public string CCode;                     /// 得意先品番
        public string Cust;                      /// 得意先
        public string Cntct;                     /// 連絡先
        public string Nouba;                     /// 納場
        public string FDate;                     /// 完了日
        public decimal Jitu0;                      /// 出荷予想数
        public string HDate;                     /// 現場要求日
        public string ODate;                     /// 出荷予定日
        public string Seiban;                    /// 製番
        public int BEda;                         /// 製番の枝番
        public string LotName;                   /// ロット名
        public string Opt;                       /// 出荷情報
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.SID = 0;
            this.SOrder = "";
            this.SEda = 0;
            this.Bun = 0;
            this.Code = "";
            this.CDate = "";
            this.CCode = "";
            this.Cust = "";
            this.Cntct = "";
            this.Nouba = "";
            this.FDate = "";
            this.Jitu0 = 0;
            this.Seiban = "";
            this.BEda = 0;
            this.LotName = "";
            this.HDate = "";
            this.ODate = "";
            this.Opt = "";
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
    }

    /// <summary>
    /// Carries eight separate date strings plus the ids RID and SID. Clear blanks every date to ""
    /// and both ids to 0, so a cleared record has neither id set.
    /// </summary>
    public struct ReservationRecord {	 // 受注明細
        public int RID;                          // ＲＩＤ
        public int SID;                          /// ＳＩＤ
        public string SOrder;                    /// 受注No
        public int SEda;                         /// 受注枝番
        public int Bun;                          /// 分納
        public string Code;                      /// 品番 
        public string NewCode;                   /// 新品番 
        public string Oya;                       /// 所有保管区分
        public string OyaCode;                   /// 親品番
        public decimal KVol;                       /// 要求数量
        public string PDate;                     /// 発注日
        public string NDate;                     /// 検収日
        public string HDate;                     /// 現場要求日
        public string TDate;                     /// 出荷予定日
        public string IDate;                     /// 移動着日
        public string YDate;                     /// 梱包日
        public string DDate;                     /// 配車日
        public string JDate;                     /// 納入日
        public decimal Price;                      /// 単価
        public decimal TaxRate;                    /// Rate
        public string Rev;                       /// Rev
        public string Opt;                       /// 出荷情報
        public string VOrder;                    /// 配車指示書
        public int VEda;                         /// 配車枝番
        public string Note;                      /// 備考
        public string SysNote;
        public decimal InputDate;                  /// 入力日
        public string InputUser;                 /// 入力者
        public void Clear() {
            this.RID = 0;
            this.SID = 0;
            this.SOrder = "";
            this.SEda = 0;
            this.Bun = 0;
            this.Code = "";
            this.NewCode = "";
            this.Oya = "";
            this.OyaCode = "";
            this.KVol = 0;
            this.PDate = "";
            this.NDate = "";
            this.HDate = "";
            this.TDate = "";
            this.IDate = "";
            this.YDate = "";
            this.DDate = "";
            this.JDate = "";
            this.Price = 0;
            this.TaxRate = 0;
            this.Rev = "";
            this.Opt = "";
            this.VOrder = "";
            this.VEda = 0;
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
    }
    // ======================================================<<　支払　>>
    public struct TPayMRc {
        public string PayeeCode;                /// 支払先
        public string PName;                    /// 名称
        public string Bank;                     /// 手形 or 銀行
        public string ANum;                     /// 口座番号
        public string GName;                    /// Group名称
        public string NName;                    /// 納品先 名称
        public string GKubu;                    /// GroupKubun
        public int PaymentTermsM;               /// 支払条件（月）
        public int PaymentTermsD;               /// 支払条件（日）
        public string PayH;
        public int Sime;                        /// 締日
        public int TaxH;                        /// 税の端数処理
        public decimal OverPay;                   /// 事前支払
        public decimal TaxRate;                   /// 個別Rate
        public string Curre;                  /// 表示通貨
        public string Note;                     /// 備考
        public string SysNote;
        public decimal InputDate;                 /// 入力日
        public string InputUser;                /// 入力者
        /// <summary>
        /// Every string clears to "" and every number to 0, including OverPay and TaxRate.
        /// </summary>
        public void Clear() {
            this.PayeeCode = "";
            this.PName = "";
            this.Bank = "";
            this.ANum = "";
            this.GName = "";
            this.NName = "";
            this.GKubu = "";
            this.PaymentTermsM = 0;
            this.PaymentTermsD = 0;
            this.PayH = "";
            this.Sime = 0;
            this.TaxH = 0;
            this.OverPay = 0;
            this.TaxRate = 0;
            this.Curre = "";
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        public TPayMRc All { get { return this; } }
    }

    /// <summary>
    /// The amounts YoteiGaku, Tax, Discount, ChouseiGaku, PaySumiGaku and HikiateGaku are
    /// independent decimals. Nothing here derives one from another or keeps them consistent, so
    /// each has to be set on its own.
    /// </summary>
    public struct TPaySRc {
        public string PMonth;                   /// 対象年月
        public string PayOrder;                 /// 支払伝票NO
        public int PayEda;                      /// 支払伝票枝番
        public string PayeeCode;                /// 発注先
        public string PayH;
        public string SimeDate;                 /// 対象締日
        public string YoteiDate;                /// 支払予定日
        public decimal YoteiGaku;                 /// 支払予定額
        public decimal Tax;                       /// 消費税額
        public decimal Discount;                  /// 値引
        public decimal ChouseiGaku;               /// 調整金額
        public decimal PaySumiGaku;               /// 支払済金額
        public decimal HikiateGaku;               /// 引当金額
        public string Curre;                  /// 表示通貨
        public string Bank;                     /// 支払銀行
        public string SNum;                     /// 支払口座番号
        public string ApproveKey;               /// 承認キー
        public string Approver;                 /// 承認者
        public string ApproveDate;              /// 承認日
        public string Note;                     /// 備考
        public string SysNote;
        public decimal InputDate;                 /// 入力日
        public string InputUser;                /// 入力者
        public void Clear() {
            this.PMonth = "";
            this.PayOrder = "";
            this.PayEda = 0;
            this.PayeeCode = "";
            this.PayH = "";
            this.SimeDate = "";
            this.YoteiDate = "";
            this.YoteiGaku = 0;
            this.Tax = 0;
            this.Discount = 0;
            this.ChouseiGaku = 0;
            this.PaySumiGaku = 0;
            this.HikiateGaku = 0;
            this.Curre = "";
            this.Bank = "";
            this.SNum = "";
            this.ApproveKey = "";
            this.Approver = "";
            this.ApproveDate = "";
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        public TPaySRc All { get { return this; } }
    }

    /// <summary>
    /// Shares PayOrder, PayEda, PMonth and PayeeCode with TPaySRc and adds Bun; nothing here links
    /// the two records, so keeping their shared fields in agreement is up to the caller.
    /// </summary>
    public struct TPayARc {
        public string PayOrder;                 /// 支払伝票NO
        public int PayEda;                      /// 支払伝票枝番
        public int Bun;                         /// 支払分納枝番
        public string PMonth;                   /// 対象月
        public string PayeeCode;                /// 発注先
        public string PayH;
        public string SimeDate;                 /// 締日
        public string PDate;                    /// 支払日
        public decimal YoteiGaku;                 /// 支払予定額
        public decimal Tax;                       /// 消費税額
        public decimal PayGaku;                   /// 支払済金額
        public string Curre;                  /// 支払済み通貨
        public string Bill;                     /// 振り込み記号番号
        public decimal Charge;                    /// 手数料
        public string Bank;                     /// 支払済銀行
        public string Note;                     /// 備考
        public string SysNote;
        public decimal InputDate;                 /// 入力日
        public string InputUser;                /// 入力者
        public void Clear() {
            this.PayOrder = "";
            this.PayEda = 0;
            this.Bun = 0;
            this.PMonth = "";
            this.PayeeCode = "";
            this.PayH = "";
            this.SimeDate = "";
            this.PDate = "";
            this.YoteiGaku = 0;
            this.Tax = 0;
            this.PayGaku = 0;
            this.Curre = "";
            this.Bill = "";
            this.Charge = 0;
            this.Bank = "";
            this.Note = "";
            this.SysNote = "";
            this.InputDate = 0;
            this.InputUser = "";
        }
        public TPayARc All { get { return this; } }
    }

    /// <summary>
    /// Uses a string IDate and EntryUser where most records here have a decimal InputDate and
    /// InputUser, and it has no InputDate field at all.
    /// </summary>
    public struct TDelvRc {         // 注残指示書
        public int RStatus;                     /// 受注状況 
        public string SOrder;                   /// 受注NO
        public int IraiEda;                     /// 依頼枝番
        public string Code;                     /// 品番
        public string Bumo;                     /// 部門
        public decimal KVol;                      /// 依頼数
        public string CDate;                    /// 依頼date
        public string CHDate;                   /// 依頼要求納品日
        public string CNDate;
        public string Cust;                     /// 得意先
        public string Nouba;                    /// 納場
        public string Opt;                      /// 出荷情報
        public int Ema;                         /// 依頼優先順位
        public int Ema2;
        public int BunkatuH;
        public int Judge;
        public decimal AKVol;                     /// 受注数
        public string ADate;                    /// 受注日
        public string HDate;                    /// 受注要求納期
        public string NDate;                    /// 受注完了date
        /// <summary>
        /// The BA fields hold backup copies of the quantity and dates for split deliveries, kept
        /// apart from AKVol, ADate, HDate and NDate.
        /// </summary>
        public decimal BAKVol;                    /// 分納バック用数量
        public string BAADate;                  /// 分納バック用受注日
        public string BAHDate;                  /// 分納バック用要求日
        public string BANDate;                  /// 分納バック用完了日
        public string fromR;                    /// 元のレコード区分
        public string IDate;                    /// 入力日
        public string EntryUser;                /// 登録者
        public string Note;                     /// 備考
        public string SysNote;
        public void Clear() {
            this.RStatus = 0;
            this.SOrder = "";
            this.IraiEda = 0;
            this.Code = "";
            this.Bumo = "";
            this.KVol = 0;
            this.CDate = "";
            this.CHDate = "";
            this.CNDate = "";
            this.Cust = "";
            this.Nouba = "";
            this.Opt = "";
            this.Ema = 0;
            this.Ema2 = 0;
            // BunkatuH defaults to 1 rather than 0.
            this.BunkatuH = 1;
            this.Judge = 0;
            this.AKVol = 0;
            this.ADate = "";
            this.HDate = "";
            this.NDate = "";
            this.BAKVol = 0;
            this.BAADate = "";
            this.BAHDate = "";
            this.BANDate = "";
            this.fromR = "";
            this.IDate = "";
            this.EntryUser = "";
            this.Note = "";
            this.SysNote = "";
        }
        public TDelvRc All { get { return this; } }
    }

    /// <summary>
    /// Its dAPDate, dANDate, dCDate, dPDate and dNDate are plain fields that hold whatever is
    /// assigned. Unlike the same-named WorkOrderItem properties, nothing formats them or keeps them
    /// in step with other dates.
    /// </summary>
    public struct DeliveryMasterRecord {
        public string SOrder;                    /// 受注NO
        public int IraiEda;                      /// 依頼枝番
        public string ProcDate;                  /// 操作日
        public int ProcNum;
        public string OyaCode;                   /// 親品番
        public int JEda;
        public int NextEda;
        public string Code;                      /// 品番
        public string Bumo;                      /// 部門
        public string Vendor;                    /// 取引先
        public string dAPDate;                   /// 手配実行予定日
        public string dANDate;                   /// 取引先指定納入日
        public string dCDate;                    /// 現場要求日
        public decimal AKVol;                      /// 手配実行予定数
        public decimal AHVol;                      /// 手配実行予定数（部品展開数）
        public string dPDate;                    /// 手配実行日
        public string dNDate;
        public decimal KVol;                       /// 現行手配済み数量
        public decimal HVol;                       /// 手配数量(部品展開数)
        public decimal Siyou;                      /// 消費係数
        public decimal SiyouW;
        public decimal SiyouF;
        public int SEda;                         /// 受注部品枝番
        public string POrder;                    /// 発注NO
        public int PEda;                         /// 発注枝番
        public string EntryUser;                 /// 入力者ＩＤ
        /// <summary>
        /// Besides ProcNum, Siyou, SiyouW and SEda, every field clears to "" or 0.
        /// </summary>
        public void Clear() {
            this.SOrder = "";
            this.IraiEda = 0;
            this.ProcDate = "";
            // ProcNum starts at 1.
            this.ProcNum = 1;
            this.OyaCode = "";
            this.JEda = 0;
            this.NextEda = 0;
            this.Code = "";
            this.Bumo = "";
            this.Vendor = "";
            this.dAPDate = "";
            this.dANDate = "";
            this.dCDate = "";
            this.AKVol = 0;
            this.AHVol = 0;
            this.dPDate = "";
            this.dNDate = "";
            this.KVol = 0;
            this.HVol = 0;
            // The consumption factors Siyou and SiyouW default to 1, so a cleared record passes
            // quantities through unchanged; SiyouF starts at 0.
            this.Siyou = 1;
            this.SiyouW = 1;
            this.SiyouF = 0;
            // SEda defaults to -1, which is distinct from every real branch number of 0 or more.
            this.SEda = -1;
            this.POrder = "";
            this.PEda = 0;
            this.EntryUser = "";
        }
        public DeliveryMasterRecord All { get { return this; } }
    }

    /// <summary>
    /// This is a class, unlike the structs above, so assignment shares the instance. Use All to get
    /// an independent copy. Several date properties react to one another when set.
    /// </summary>
    public class WorkOrderItem {
        #region properties
        /// <summary>
        /// This returns a shallow copy made by MemberwiseClone. Value fields and string references
        /// are copied, and the clone's setters do not affect this instance.
        /// </summary>
        public WorkOrderItem All { get { return (WorkOrderItem)this.MemberwiseClone(); } }
        /// <summary>
        /// The backing fields start as null or 0, because the class has no constructor,
        /// initializers or Clear; no defaults like the structs' Clear values are applied.
        /// </summary>
        private string _SOrder;
        public string SOrder { get { return this._SOrder; } set { this._SOrder = value; } }
        private int _IraiEda;
        public int IraiEda { get { return this._IraiEda; } set { this._IraiEda = value; } }
        private int _JEda;
        public int JEda { get { return this._JEda; } set { this._JEda = value; } }
        /// <summary>
        /// ParentKubun is a public field rather than a property, and MemberwiseClone in All copies
        /// it like the backing fields.
        /// </summary>
        public int ParentKubun;
        private int _NextEda;
        public int NextEda { get { return this._NextEda; } set { this._NextEda = value; } }
        private string _Code;
        public string Code { get { return this._Code; } set { this._Code = value; } }
        private string _Name;
        public string Name { get { return this._Name; } set { this._Name = value; } }
        private string _OyaCode;
        public string OyaCode { get { return this._OyaCode; } set { this._OyaCode = value; } }

        /// <summary>
        /// The NDate, APDate and ANDate setters pass Bumo to IdouDate, so Bumo should be set before
        /// those dates change; a date shifted while Bumo is still null hands null to IdouDate.
        /// </summary>
        private string _Bumo;
        public string Bumo { get { return this._Bumo; } set { this._Bumo = value; } }
        private string _NextBumo;
        public string NextBumo { get { return this._NextBumo; } set { this._NextBumo = value; } }
        private string _Vendor;
        public string Vendor { get { return this._Vendor; } set { this._Vendor = value; } }
        private string _VendorName;
        public string VendorName { get { return this._VendorName; } set { this._VendorName = value; } }
        /// <summary>
        /// dPDate has no setter: it changes only when PDate is set or when an NDate change moves
        /// PDate.
        /// </summary>
        public string dPDate { get { return this._dPDate; } }
        private string _PDate; private string _dPDate;
        /// <summary>
        /// Every date setter stores the value in SetDateFormat form and caches its ShowDateFormat
        /// rendering in the matching d-field. The display fields have getters only, so they stay in
        /// step with the stored dates only if these setters are the sole writers.
        /// </summary>
        public string PDate { get { return this._PDate; } set { this._PDate = AppStartup.Ui.SetDateFormat(value); this._dPDate = AppStartup.Ui.ShowDateFormat(this._PDate); } }
        /// <summary>
        /// dNDate is written only by the NDate setter, from the formatted value it stores.
        /// </summary>
        public string dNDate { get { return this._dNDate; } }
        public string dOyaNDate { get { return this._dOyaNDate; } }

        private string _OyaNDate; private string _dOyaNDate;
        /// <summary>
        /// Unlike NDate, assigning OyaNDate never moves another date; it only stores the formatted
        /// value and its display form.
        /// </summary>
        public string OyaNDate { get { return this._OyaNDate; } set { this._OyaNDate = AppStartup.Ui.SetDateFormat(value); this._dOyaNDate = AppStartup.Ui.ShowDateFormat(this._OyaNDate); } }
        /// <summary>
        /// Order matters on an item whose NDate is already set. Assigning PDate and then a
        /// different NDate shifts the PDate just assigned, while assigning NDate first and PDate
        /// second keeps PDate as given. On a new item _NDate is null, so the first NDate shifts
        /// nothing.
        /// </summary>
        private string _NDate; private string _dNDate;
        /// <summary>
        /// Setting NDate when both an earlier NDate and a PDate exist, and the new value differs,
        /// first moves PDate by IdouDate from the old NDate to the new one for department Bumo, so
        /// PDate keeps its relation to the delivery date. The old _NDate must still be in place
        /// when IdouDate runs, which is why the field is assigned only afterwards. The first
        /// assignment, or one equal to the current value after formatting, never touches PDate.
        /// </summary>
        public string NDate { get { return this._NDate; } set { string tNDate = AppStartup.Ui.SetDateFormat(value); if (TextExtensions.isNotNull(this._NDate) && tNDate != this._NDate && TextExtensions.isNotNull(this._PDate)) { this._PDate = AppStartup.Ui.IdouDate(this._NDate, tNDate, this._PDate, this.Bumo, 0); this._dPDate = AppStartup.Ui.ShowDateFormat(this._PDate); } this._NDate = tNDate; this._dNDate = AppStartup.Ui.ShowDateFormat(tNDate); } }
        private decimal _KVol;
        public decimal KVol { get { return this._KVol; } set { this._KVol = value; } }

        private decimal _HVol;
        public decimal HVol { get { return this._HVol; } set { this._HVol = value; } }
        /// <summary>
        /// _APDate and _dAPDate are written both by the APDate setter and by the ANDate setter when
        /// it shifts APDate.
        /// </summary>
        private string _APDate, _dAPDate;
        public string dAPDate { get { return this._dAPDate; } }
        public string APDate {
            get { return _APDate; }
            set {
                // Formatting happens first, so the clamp test and the stored value both use the
                // SetDateFormat form of the input.
                string tAPDate = AppStartup.Ui.SetDateFormat(value);
                // An APDate earlier than Today19S, set when an APDate already exists, is clamped
                // to today. ANDate is shifted by the same gap through IdouDate, from the requested
                // date to today, so the two dates keep their spacing. The comparison is an ordinal
                // string compare, so it is correct only while both values share the SetDateFormat
                // layout.
                if (TextExtensions.isNotNull(this._APDate) && String.Compare(AppStartup.Ui.SetDateFormat(tAPDate), AppGlobals.Today19S) < 0) {
                    // This writes the private _ANDate rather than the ANDate property. Going
                    // through the property would trigger its own shift of APDate and move the
                    // dates twice.
                    this._ANDate = AppStartup.Ui.IdouDate(tAPDate, AppGlobals.Today19S, this._ANDate, this.Bumo, 0);
                    // The display form is refreshed together with the shifted ANDate, so dANDate
                    // does not lag behind.
                    this._dANDate = AppStartup.Ui.ShowDateFormat(this._ANDate);
                    // The clamped value replaces the requested one. The stored APDate is therefore
                    // never before Today19S once an APDate has been set.
                    tAPDate = AppGlobals.Today19S;
                }
                // Trace: with APDate already set, assigning a date before Today19S stores Today19S
                // here and shifts ANDate. Assigning today or a later date stores the formatted
                // value and leaves ANDate alone.
                this._APDate = tAPDate; this._dAPDate = AppStartup.Ui.ShowDateFormat(tAPDate);
            }
        }
        /// <summary>
        /// After ANDate is set, assigning a new ANDate shifts APDate. To keep a specific APDate,
        /// assign ANDate first and APDate second; reversing the order moves the APDate just given.
        /// </summary>
        private string _ANDate, _dANDate;
        public string dANDate { get { return this._dANDate; } }
        /// <summary>
        /// Setting ANDate to a different value moves APDate by IdouDate from the old ANDate to the
        /// new one for Bumo, and refreshes dAPDate. This only happens when an ANDate was already
        /// set, so the first assignment leaves APDate alone. The old _ANDate is read before it is
        /// overwritten, so the assignment has to stay last.
        /// </summary>
        public string ANDate { get { return _ANDate; } set { string tANDate = AppStartup.Ui.SetDateFormat(value); if (TextExtensions.isNotNull(this._ANDate) && tANDate != this._ANDate) { this._APDate = AppStartup.Ui.IdouDate(this._ANDate, tANDate, this._APDate, this.Bumo, 0); this._dAPDate = AppStartup.Ui.ShowDateFormat(this._APDate); } this._ANDate = tANDate; this._dANDate = AppStartup.Ui.ShowDateFormat(tANDate); } }
        private decimal _AKVol;
        public decimal AKVol { get { return this._AKVol; } set { this._AKVol = value; } }
        private decimal _AHVol;
        public decimal AHVol { get { return this._AHVol; } set { this._AHVol = value; } }
        private string _CDate, _dCDate;
        public string dCDate { get { return this._dCDate; } }
        /// <summary>
        /// CDate has no linked date: setting it only stores the formatted value and its display
        /// form.
        /// </summary>
        public string CDate { get { return this._CDate; } set { this._CDate = AppStartup.Ui.SetDateFormat(value); this._dCDate = AppStartup.Ui.ShowDateFormat(this._CDate); } }
        /// <summary>
        /// Stores a flag for whether the parent has stock; nothing in this class reads it.
        /// </summary>
        private bool _OyaZaikoAri;
        public bool OyaZaikoAri { get { return this._OyaZaikoAri; } set { this._OyaZaikoAri = value; } }

        /// <summary>
        /// A new item starts with Siyou, SiyouW and SiyouF all at 0, whereas
        /// DeliveryMasterRecord.Clear starts Siyou and SiyouW at 1. A WorkOrderItem built without
        /// setting them therefore carries zero factors.
        /// </summary>
        private decimal _Siyou; /// <remarks> 消費係数</remarks>
        public decimal Siyou { get { return this._Siyou; } set { this._Siyou = value; } }
        private decimal _SiyouW;
        public decimal SiyouW { get { return this._SiyouW; } set { this._SiyouW = value; } }
        private decimal _SiyouF;
        public decimal SiyouF { get { return this._SiyouF; } set { this._SiyouF = value; } }

        #endregion

    }
}
