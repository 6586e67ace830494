/*
 * Defines the column layout of a transaction table named "XHOST", which holds request and answer
 * records exchanged with a host. Each public FieldDef is one column. setFieldAll gives every
 * column its translated caption, data type, length, input-method mode and nullability, either
 * directly or by copying a master definition. Init then builds a six-column composite primary key
 * and refreshes the index list. The constructor passes the SqlBuilder to the base class and sets
 * the table's name, caption, table type and kind. All FieldDef objects are created by field
 * initializers, so they exist before any override below runs.
 */
using System;
using AlneNix;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlneNix {
    /// <summary>
    /// Every column field is created by its initializer, and C# runs instance field initializers
    /// before the base constructor. So each FieldDef is already non-null if the base constructor
    /// calls the virtual setFieldAll or Init overrides below. The objects start unconfigured; they
    /// get captions, types and flags only in setFieldAll. The column names come from this class's
    /// own numbered comments: 1 to 49, then MVol and RMVol without numbers. Adding a column means
    /// declaring a field here, configuring it in setFieldAll, and adding it to the key in Init only
    /// if it must identify a row.
    /// </summary>
    public class HostTransactionTable : TransactionTable {

        //フィールド定義
        // 1. XHOSTO1-O5の状態
        public FieldDef DState = new FieldDef();
        // 2. XHOSTU1,XHOSTU2,XHOSTO6,XHOSTO7の状態
        public FieldDef ComState = new FieldDef();
        // 3. 参照状態
        public FieldDef RefState = new FieldDef();
        // 4. 返信要求(Request)のコマンド
        public FieldDef Cmmd = new FieldDef();
        // 5. 返信データ(Answer)の状態
        public FieldDef RStatus = new FieldDef();
        // 6. 品目コード
        public FieldDef Code = new FieldDef();
        // 7. 参照用品目コード
        public FieldDef VCode = new FieldDef();
        // 8. 情報区分コード
        public FieldDef JCode = new FieldDef();
        // 9. 作業区コード
        public FieldDef WCode = new FieldDef();
        // 10. 作業区名
        public FieldDef WName = new FieldDef();
        // 11. 着工数
        public FieldDef RCVol = new FieldDef();
        // 12. 完成数
        public FieldDef ACVol = new FieldDef();
        // 13. 着工指示日
        public FieldDef RNDate = new FieldDef();
        // 14. 完成指示日
        public FieldDef ANDate = new FieldDef();
        // 15. 購買金額
        public FieldDef APrice = new FieldDef();
        // 16. 着工日工程着手日時
        public FieldDef RDateTime = new FieldDef();
        // 17. 完成日工程完了日時
        public FieldDef ADateTime = new FieldDef();
        // 18. 前工程業者コード
        public FieldDef Vendor = new FieldDef();
        // 19. 前工程業者名
        public FieldDef VendorName = new FieldDef();
        // 20. 前工程（完成日）
        public FieldDef AHito = new FieldDef();
        // 21. 発注番号
        public FieldDef POrder = new FieldDef();
        // 22. 枝番
        public FieldDef PEda = new FieldDef();
        // 23. 工程番号
        public FieldDef KBan = new FieldDef();
        // 24. 工程枝番
        public FieldDef IBan = new FieldDef();
        // 25. 作業区ID
        public FieldDef Wid = new FieldDef();
        // 26. 組織イチ番号
        public FieldDef OrgNum = new FieldDef();
        // 27. 保管業者コード
        public FieldDef Hokan = new FieldDef();
        // 28. 部署コード（払出倉庫）
        public FieldDef Bumo = new FieldDef();
        // 29. 部署名
        public FieldDef BumoName = new FieldDef();
        // 30. 後工程（着工日）
        public FieldDef RHito = new FieldDef();
        // 31. 作業区員コード
        public FieldDef Ema = new FieldDef();
        // 32. 指示納期
        public FieldDef YDate = new FieldDef();
        // 33. 依頼納期
        public FieldDef IDate = new FieldDef();
        // 34. 備考（実数量）
        public FieldDef TJitu = new FieldDef();
        // 35. 情報区分管理用備考数量
        public FieldDef TJituM = new FieldDef();
        // 36. 版
        public FieldDef Rev = new FieldDef();
        // 37. 項目区分
        public FieldDef Opt = new FieldDef();
        // 38. 製番・ロット番号
        public FieldDef Seiban = new FieldDef();
        // 39. Backlog枝番
        public FieldDef BEda = new FieldDef();
        // 40. 単価
        public FieldDef Price = new FieldDef();
        // 41. 発注金額
        public FieldDef HachuuGaku = new FieldDef();
        // 42. 通貨
        public FieldDef Curre = new FieldDef();
        // 43. ノート
        public FieldDef Note = new FieldDef();
        // 44. 作業区システムメッセージ
        public FieldDef SysNote = new FieldDef();
        // 45. 返信メッセージ
        public FieldDef AnsErr = new FieldDef();
        // 46. 取込処理エラー状態
        public FieldDef ErrState = new FieldDef();
        // 47. 添付ファイル名
        public FieldDef AttachFile = new FieldDef();
        // 48. 取引文書ファイル名
        public FieldDef TranFile = new FieldDef();
        // 49. 追加の要求/再送の要求
        public FieldDef RequestAgain = new FieldDef();
        //  (残業払出所要量)
        public FieldDef MVol = new FieldDef();
        //  (購買消化払出所要量)
        public FieldDef RMVol = new FieldDef();




        //フィールド初期化
        public override void setFieldAll() {
            base.setFieldAll();
            // 1. XHOSTO1-O5の状態
            this.DState.SetField(MessageTranslator.TransMsg(16834), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(43295), null, null);
            // 2. XHOSTU1,XHOSTU2,XHOSTO6,XHOSTO7の状態
            this.ComState.SetField(MessageTranslator.TransMsg(16535), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(43236), null, null);
            // 3. 参照状態
            this.RefState.SetField(MessageTranslator.TransMsg(16452), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(43296), null, null);
            // 4. 返信要求(Request)のコマンド
            this.Cmmd.SetField(MessageTranslator.TransMsg(4500), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(43237), null, null);
            // 5. 返信データ(Answer)の状態
            this.RStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>{new ChoiceItem(0, MessageTranslator.TransMsg(31962),  MessageTranslator.TransMsg(32136)), new ChoiceItem(1, MessageTranslator.TransMsg(7740), MessageTranslator.TransMsg(32137)), new ChoiceItem(2, MessageTranslator.TransMsg(32138), MessageTranslator.TransMsg(32139))}, ImeMode.Off, "", "", "", "", null, null);
            // 6. 品目コード
            this.Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,  TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null,  "", null, "");
            // 7. 参照用品目コード
            this.VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 8. 情報区分コード
            this.JCode.SetFieldFromField(Teigi.Denp.JCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null,  TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // 9. 作業区コード
            this.WCode.SetFieldFromField(Teigi.Denp.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE",  TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // 10. 作業区名
            this.WName.SetFieldFromField(Teigi.FieldMaster.Name, MessageTranslator.TransMsg(31970), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,  "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // 11. 着工数
            this.RCVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15537), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1034), null, "");
            // 12. 完成数
            this.ACVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15538), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1034), null, "");
            // 13. 着工指示日
            this.RNDate.SetField(MessageTranslator.TransMsg(15539), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 14. 完成指示日
            this.ANDate.SetField(MessageTranslator.TransMsg(15540), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 15. 購買金額
            this.APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(18667), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // 16. 着工日工程着手日時
            this.RDateTime.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15631), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, null,  TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDateTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16539), null, "");
            // 17. 完成日工程完了日時
            this.ADateTime.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(15632), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, null,  TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDateTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16540), null, "");
            // 18. 前工程業者コード
            this.Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 19. 前工程業者名
            this.VendorName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 20. 前工程（完成日）
            this.AHito.SetField(MessageTranslator.TransMsg(15634), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // 21. 発注番号
            this.POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,  TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541), null, "");
            // 22. 枝番
            this.PEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,  TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541), null, "");
            // 23. 工程番号
            this.KBan.SetFieldFromField(Teigi.Denp.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,  TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541), null, "");
            // 24. 工程枝番
            this.IBan.SetField(MessageTranslator.TransMsg(20867), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 25. 作業区ID
            this.Wid.SetField(MessageTranslator.TransMsg(16213), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16541), null, null);
            // 26. 組織イチ番号
            this.OrgNum.SetField(MessageTranslator.TransMsg(41563), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16542), null, null);
            // 27. 保管業者コード
            this.Hokan.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 28. 部署コード（払出倉庫）
            this.Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // 29. 部署名
            this.BumoName.SetField(MessageTranslator.TransMsg(3066), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 30. 後工程（着工日）
            this.RHito.SetField(MessageTranslator.TransMsg(15633), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // 31. 作業区員コード
            this.Ema.SetField(MessageTranslator.TransMsg(3233), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32113), null, null);
            // 32. 指示納期
            this.YDate.SetField(MessageTranslator.TransMsg(32026), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 33. 依頼納期
            this.IDate.SetField(MessageTranslator.TransMsg(3250), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32081), null, null);
            // 34. 備考（実数量）
            this.TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1037), null, "");
            // 35. 情報区分管理用備考数量
            this.TJituM.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3251), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32083), null, "");
            // 36. 版
            this.Rev.SetField(MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 37. 項目区分
            this.Opt.SetFieldFromField(Teigi.Slip.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,  TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // 38. 製番・ロット番号
            this.Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 39. Backlog枝番
            this.BEda.SetField(MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 40. 単価
            this.Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNTank, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // 41. 発注金額
            this.HachuuGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3237), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // 42. 通貨
            this.Curre.SetField(MessageTranslator.TransMsg(3328), TFieldKind.UnKind, TFieldType.String, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
            // 43. ノート
            this.Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // 44. 作業区システムメッセージ
            this.SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
            // 45. 返信メッセージ
            this.AnsErr.SetField(MessageTranslator.TransMsg(16624), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpAnsErr, 0, null,  ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16543), null, null);
            // 46. 取込処理エラー状態
            this.ErrState.SetField(MessageTranslator.TransMsg(16625), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpHostImportErr, 0, null,  ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16544), null, null);
            // 47. 添付ファイル名
            this.AttachFile.SetField(MessageTranslator.TransMsg(16858), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,  ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16545), null, null);
            // 48. 取引文書ファイル名
            this.TranFile.SetField(MessageTranslator.TransMsg(41015), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,  ImeMode.Off, "", "", "", MessageTranslator.TransMsg(41016), null, null);
            // 49. 追加の要求/再送の要求
            this.RequestAgain.SetField(MessageTranslator.TransMsg(41471), TFieldKind.UnKind, TFieldType.String, 8, 0, false, "Frst", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "",  MessageTranslator.TransMsg(41564), null, null);
            // (残業払出所要量)
            this.MVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(16825), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null,  ImeMode.Off, "", "", "",  MessageTranslator.TransMsg(32114), null, "");
            // (購買消化払出所要量)
            this.RMVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(20932), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoKanzanVol, 0, null,  ImeMode.Off, "", "", "",  MessageTranslator.TransMsg(32115), null, "");
        }

        //初期化
        public override void Init() {
            // The base initialisation runs first, so this table's key assignment comes after
            // anything the base sets up. The primary key is the ordered tuple (POrder, PEda, KBan,
            // IBan, Wid, RequestAgain), passed with a second argument of true. Every one of these
            // columns is configured as NullNG for both required and not-null, so no part of the
            // key may be empty. RequestAgain is part of the key, and setFieldAll passes "Frst" for
            // it in seventh position. As a result, two rows can share order number, branch,
            // process number, process branch and work-area ID, for example one with "Frst" and one
            // with another 8-character value, and still be distinct records. Changing the members
            // or their order changes which rows count as duplicates.
            base.Init();

            // 主キー項目初期化
            this.PrimaryIndex = new IndexDef(new FieldDef[] { POrder, PEda, KBan, IBan, Wid, RequestAgain}, true);
            // The index list is refreshed only after PrimaryIndex has been replaced, so it sees
            // the new six-column key. If this call is moved above the assignment, the list would
            // be built from whatever key the base initialisation left in place.
            this.setIndexList();


        }

        //コンストラクタ
        public HostTransactionTable(SqlBuilder dbLib) : base(dbLib) {
            // "XHOST" is the name this table is known by in the database. The captions of DState
            // and ComState also refer to table names built on this prefix. The SqlBuilder passed
            // in goes only to the base constructor; this class keeps no reference of its own.
            this.TableName = "XHOST";
            // The display caption is looked up through MessageTranslator by message number, the
            // same way every column caption in setFieldAll is resolved. It therefore follows the
            // active translation rather than a fixed string.
            this.TableCaption = MessageTranslator.TransMsg(28434);
            // TTableType.Table marks this definition as a table.
            this.TableType = TTableType.Table;
            // TTableKind.Transaction classes the table as a transaction table rather than another
            // kind. This matches the class's base type, TransactionTable.
            this.TableKind = TTableKind.Transaction;
        }


    }
}
