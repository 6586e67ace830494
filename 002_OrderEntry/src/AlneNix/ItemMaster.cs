/*
 * Describes the XITEM table to the TransactionTable framework as a master table of item settings,
 * one public FieldDef member per column. The constructor gives the table its name, translated
 * caption, table type and kind. setFieldAll configures each FieldDef with a caption, a template
 * field or an explicit kind, type and length, an optional check expression and an optional choice
 * list. Init builds three IndexDef objects over those same FieldDef instances and then calls
 * setIndexList. Because the members are created by field initializers, both methods can reference
 * them in either order without null checks.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlneNix
{
    #region 品目マスタ
    /// <summary>
    ///  品目マスタ
    /// </summary>
    public class ItemMaster : TransactionTable
    {
        /// <summary>
        /// フィールドを初期化する
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // 品目コード
            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            // 分離
            Bunr.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(3050), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");

            // 部署
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(904), null, "");

            // 資材担当者
            Vendor.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(905), null, "");

            // 固定レベル
            FixLevel.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(3051), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, FixLevel.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(3052), null, "");

            // 荷姿入数
            DKaku.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(13373), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(894), null, "");

            // 出荷入数
            Kaku.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(31843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13750), null, "");

            // 固定名称区分
            KoteiM.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(36179), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, KoteiM.Name + " in (0,1,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(37810), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(37938), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(37812), ""),
                    new ChoiceItem(3, MessageTranslator.TransMsg(37813), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 在庫集計対象
            StZaik.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3054), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, StZaik.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(892), null, "");

            // Ｌｅａｄ
            Lead.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11116), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Lead.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(23648), null, "");

            // 後工程Ｌｅａｄ
            Kouki.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11117), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kouki.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11216), null, "");

            // 補充区分
            Hojyuu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3063), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Hojyuu.Name + " in (0,1)", null, TFieldTp.tpNon, 0
                , new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31844), MessageTranslator.TransMsg(33126)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31846), MessageTranslator.TransMsg(33127))
                }, ImeMode.Off, "", null, null, MessageTranslator.TransMsg(33128), null, "");

            // 繰上げ
            Kuriage.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3064), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Kuriage.Name + " in (0,1)", null, TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31849), MessageTranslator.TransMsg(33129)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31851), MessageTranslator.TransMsg(33130))
                }, ImeMode.Off, "", null, null, "", null, "");

            // 標準コード
            JCode.SetFieldFromField(Teigi.Kout.JCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            // 工程Ｍ　後工程別出庫指示
            KoutHiki.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31853), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, KoutHiki.Name + " in (0,1)", null, TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31854), MessageTranslator.TransMsg(31855)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31856), MessageTranslator.TransMsg(31857))
                }, ImeMode.Off, "", null, null, MessageTranslator.TransMsg(31858), null, "");

            // 補還先工程
            Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3068), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(3216), null, "");

            // 次工程
            NextBumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13374), null, "");

            // Ｌｏｔ寸法設定区分
            LotH.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3074), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, LotH.Name + " in (0,1,2,3,11,12,13)", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(4066), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31859), ""),
                    new ChoiceItem(3, MessageTranslator.TransMsg(31860), ""),
                    new ChoiceItem(11, MessageTranslator.TransMsg(33131), ""),
                    new ChoiceItem(12, MessageTranslator.TransMsg(33132), ""),
                    new ChoiceItem(13, MessageTranslator.TransMsg(33133), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 最小単位数量
            LotS.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3075), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, LotS.Name + ">0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(909), null, "");

            // 最小単位数量（見做値）
            LotS2.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3076), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, LotS2.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(907), null, "");

            // 費目
            Himoku.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");

            // 不良率
            Furyou.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(3102), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Furyou.Name + ">=0 and " + Furyou.Name + "<100", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(925), null, "");

            // 倒産Ｌｅａｄ
            Lead2.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11112), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Lead2.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(896), null, "");

            // 単位後工程Ｌｅａｄ
            TaniKouki.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11129), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaniKouki.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(897), null, "");

            // 後工程Ｌｅａｄ2
            Kouki2.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11114), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kouki2.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(896), null, "");

            // 伝発行区分
            LinkSlip.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34622), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LinkSlip.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, "", ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33125))
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 荷姿管理区分
            NoKanri.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(9522), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, NoKanri.Name + " in (0,1,2,9)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31864), MessageTranslator.TransMsg(31865)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31866), MessageTranslator.TransMsg(31867)),
                    new ChoiceItem(2, MessageTranslator.TransMsg(44413), MessageTranslator.TransMsg(37434)),
                    new ChoiceItem(9, MessageTranslator.TransMsg(31868), MessageTranslator.TransMsg(31869))
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 掛払単位区分
            PickKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, PickKu.Name + " in (0,1,2,3,12,13)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31870), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31871), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31872), ""),
                    new ChoiceItem(3, MessageTranslator.TransMsg(31873), ""),
                    new ChoiceItem(12, MessageTranslator.TransMsg(31874), ""),
                    new ChoiceItem(13, MessageTranslator.TransMsg(31875), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 掛払最小単位数量
            PickLotS.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(13370), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, PickLotS.Name + ">=-1", null, TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31876), ""),
                    new ChoiceItem(-1, MessageTranslator.TransMsg(31877), "")
                }, ImeMode.NoControl, null, null, null, null, null, "");

            // 標準掛払単位区分
            SPickKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44552), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, SPickKu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(44553), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(44554), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(44555), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 補充ＯＲＥ単位区分
            HcTenKanri.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3085), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HcTenKanri.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, "", ""),
                    new ChoiceItem(1, "", "")
                }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3086), null, "");

            // 棚移動時参照レート区分
            ChangeKaku.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(9523), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, ChangeKaku.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31878), MessageTranslator.TransMsg(31879)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31880), MessageTranslator.TransMsg(31881))
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 上限在庫
            MaxZaik.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3055), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31882), "")
                }, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(6352), null, "");

            // 下限在庫
            MinZaik.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3057), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11521), null, "");

            // 標準人数
            StdCount.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11398), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11522), null, "");

            // 最大稼働人数
            EmaCount.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11399), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11523), null, "");

            // 在庫管理下限超過時の強制制約
            ZaikMin.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(11400), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 999999999999m, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11400), null, "");

            // 直行型下限超過時の強制制約
            TempZaikMin.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(11401), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 999999999999m, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11524), null, "");

            // 上限Ｌｏｔ寸法区分
            MaxLotH.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3078), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MaxLotH.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(4938)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31883), MessageTranslator.TransMsg(31883)),
                    new ChoiceItem(2, MessageTranslator.TransMsg(33134), MessageTranslator.TransMsg(33134))
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 最大表示単位数量
            MaxLotS.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3079), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MaxLotS.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(908), null, "");

            // 搬送用Ｌｏｔ寸法設定区分
            LotHT.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3080), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LotHT.Name + " in (0,1,2,3,11,12,13)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31884), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31885), ""),
                    new ChoiceItem(3, MessageTranslator.TransMsg(31886), ""),
                    new ChoiceItem(11, MessageTranslator.TransMsg(33135), ""),
                    new ChoiceItem(12, MessageTranslator.TransMsg(33136), ""),
                    new ChoiceItem(13, MessageTranslator.TransMsg(33137), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // Ｌｏｔ着間隔
            LotKikan.SetFieldFromField(Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(3081), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LotKikan.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(3082), null, "");

            // 直行型仮定数処理順
            FlatJyun.SetField(MessageTranslator.TransMsg(21940), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33138), null, null);

            // 操作中集計基準日
            STZaikEnd.SetField(MessageTranslator.TransMsg(24438), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate19, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(24450), null, null);

            // 打切日
            Uchikiri.SetField(MessageTranslator.TransMsg(24317), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate19, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(24353), null, null);

            // まとめ集計区分
            MatomeH.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(43508), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MatomeH.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(37654), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 計算式
            CaleM.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(43509), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(37656), null, "");

            // 引き当て区分
            HikiKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HikiKu.Name + " in (0,1,7,8,9)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31891), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31892), ""),
                    new ChoiceItem(7, MessageTranslator.TransMsg(27671), ""),
                    new ChoiceItem(8, MessageTranslator.TransMsg(31893), ""),
                    new ChoiceItem(9, MessageTranslator.TransMsg(31894), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 引き当て最小単位数量
            HikiLotS.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(24956), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HikiLotS.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(24970), null, "");

            // 見做し区分
            MinasiKubu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(20468), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31895), ""),
                    new ChoiceItem(3, MessageTranslator.TransMsg(31896), ""),
                    new ChoiceItem(4, MessageTranslator.TransMsg(31897), ""),
                    new ChoiceItem(5, MessageTranslator.TransMsg(31898), ""),
                    new ChoiceItem(6, MessageTranslator.TransMsg(31899), "")
                }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31900), null, "");

            // 見做し限度
            MinasiGendo.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(20471), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MinasiGendo.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20472), null, "");

            // 補
            Compo.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(13371), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            // Ｌｏｔ分割区分
            DoLotBunkatu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3083), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoLotBunkatu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31901), MessageTranslator.TransMsg(31902)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31903), MessageTranslator.TransMsg(31904)),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31905), MessageTranslator.TransMsg(31906)),
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 品目別在庫上限（時間）
            PCapa.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3084), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 999999999999m, TRequired.NullOK, TNotNull.NullOK, PCapa.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(912), null, "");

            // 品目単価行
            TankaH.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3095), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 2, TRequired.NullOK, TNotNull.NullOK, TankaH.Name + " in(0,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31907), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31908), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31909), ""),
                    new ChoiceItem(3, MessageTranslator.TransMsg(31910), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 集計開始単価
            SSumPrice.SetFieldFromField(Teigi.Tank.SPrice, MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKTank, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(919), null, "");

            // 集計開始積み上げ金額
            STumiPrice.SetFieldFromField(Teigi.Item.SSumPrice, MessageTranslator.TransMsg(3093), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(11221), null, "");

            // 計画数拡張区分
            PKet.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(3120), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31911), null, "");

            // 額Ｊ
            GakuJ.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31912), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, GakuJ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(31913), ""),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31914), ""),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31915), ""),
                }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31912), null, "");

            // 工順換算区分
            KanzanZ.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3096), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanZ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
                new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                new ChoiceItem(1, "×", ""),
                new ChoiceItem(2, "÷", "")
            }, ImeMode.NoControl, "", null, null, "", null, "");

            // 単位計算区分Ｐ
            KanzanP.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3097), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanP.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, "×", ""),
                    new ChoiceItem(2, "÷", "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 材料単位区分
            KanzanZA.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31917), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanZA.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
                new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                new ChoiceItem(1, "×", ""),
                new ChoiceItem(2, "÷", "")
            }, ImeMode.NoControl, "", null, null, "", null, "");

            // 積み上げ単位区
            KanzanJ.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3099), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanJ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, "×", ""),
                    new ChoiceItem(2, "÷", "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 計算区分
            KanzanV.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24319), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanV.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
                    new ChoiceItem(1, "×", ""),
                    new ChoiceItem(2, "÷", "")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            // 計算係数
            Kanzank.SetFieldFromField(Teigi.FieldMaster.FloatKanzan, MessageTranslator.TransMsg(1180), TFieldKind.FloatKeisu, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Kanzank.Name + ">0", "", TFieldTp.tpKanzan, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3101), null, "");

            // 請求単位
            Tani2.SetField(MessageTranslator.TransMsg(9524), TFieldKind.StrTani, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(924), null, null);

            // 印Ａ区
            dfAKu.SetField(MessageTranslator.TransMsg(3103), TFieldKind.CharKubun, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem("I,J,K,L,M,N", "", "")
                }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3104) + AppGlobals.AKubuItems, null, null);

            // 印Ａ区分（拡張形式）
            dfAKu2.SetField(MessageTranslator.TransMsg(3105), TFieldKind.CharKubun, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3106), null, null);

            // 印Ｊ区
            dfJKu.SetField(MessageTranslator.TransMsg(3107), TFieldKind.CharKubun, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem("S,V,X", "", "")
                }, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3108) + AppGlobals.AKubuJItems, null, null);

            // 印Ｊ区分（拡張形式）
            dfJKu2.SetField(MessageTranslator.TransMsg(3109), TFieldKind.CharKubun, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3110), null, null);

            // 検査区分
            Kensa.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3115), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kensa.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(18949), MessageTranslator.TransMsg(31918)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31919), MessageTranslator.TransMsg(31920)),
                    new ChoiceItem(2, MessageTranslator.TransMsg(6278), MessageTranslator.TransMsg(31921))
                }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31922), null, "");

            // 品目名（見做名称）
            kDesName.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(21525), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(21583), null, "");

            // 製番品目
            SlNoHd.SetField(MessageTranslator.TransMsg(23700), TFieldKind.StrBunr, TFieldType.String, 12, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(23701), null, null);

            // 組図品目
            SetGrp.SetField(MessageTranslator.TransMsg(23212), TFieldKind.StrBunr, TFieldType.String, 12, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(31923), null, null);

            // 関連品目レート
            SetGrpRatio.SetField(MessageTranslator.TransMsg(23243), TFieldKind.FloatRitu, TFieldType.Decimal, IdSource.NumKeta, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, SetGrpRatio.Name + ">0", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(23244), null, null);

            // 期限管理区分
            KigenKubu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(23267), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KigenKubu.Name + " in (0,1,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
                {
                    new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31924)),
                    new ChoiceItem(1, MessageTranslator.TransMsg(31925), MessageTranslator.TransMsg(31926)),
                    new ChoiceItem(2, MessageTranslator.TransMsg(31927), MessageTranslator.TransMsg(31928)),
                    new ChoiceItem(3, MessageTranslator.TransMsg(31929), MessageTranslator.TransMsg(31930))
                }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(23272), null, "");

            // 有効期限日数
            Kigen.SetField(MessageTranslator.TransMsg(23266), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kigen.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(23276), null, null);

            // アクション率下限
            ActLimit.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(25068), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 999.ToString(), TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31931), null, "");

            // 引当率下限
            HikiLimit.SetFieldFromField(Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(25069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 999.ToString(), TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31932), null, "");

            // 補注
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");

            // システム注
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
        }

        /// <summary>
        /// インデックスを初期化する
        /// </summary>
        public override void Init()
        {
            // The base class's index setup runs first. Because the three assignments below come
            // after it, they replace any value the base class may have given PrimaryIndex, Index1
            // or Index2. setIndexList runs last, after all three are set, so it sees the indexes
            // defined here rather than earlier or null values.
            base.Init();

            // The primary index is composite, ordered Code then Bumo, and it is the only one of
            // the three built with true. Each key is a pair of values, so one item code entered
            // under two different Bumo values gives two distinct keys, for example (A100, X) and
            // (A100, Y). Both fields are configured with TRequired.NullNG and TNotNull.NullNG in
            // setFieldAll. Renaming or removing Code or Bumo changes this key as well as the
            // column.
            PrimaryIndex = new IndexDef(new FieldDef[] { Code, Bumo }, true);
            // The secondary index pairs Code with Hokan and is built with false. It lets rows be
            // ordered or looked up by item code together with the Hokan value rather than Bumo.
            // Hokan is configured in setFieldAll with the same IdSource.DefaultBumo literal and
            // NullNG settings as Bumo. The FieldDef objects passed here are the same instances
            // that setFieldAll configures, so changes made there carry into this index definition.
            Index1 = new IndexDef(new FieldDef[] { Code, Hokan }, false);
            // InputDate is not declared in this class, so it comes from TransactionTable or one of
            // its bases. This index is the only one built on a single field, and it is passed
            // false, like Index1. It lets rows be ordered by InputDate independently of the item
            // code or Bumo.
            Index2 = new IndexDef(new FieldDef[] { InputDate }, false);

            // indexの設定
            setIndexList();
        }

        // 品目コード
        public FieldDef Code = new FieldDef();
        // 分離
        public FieldDef Bunr = new FieldDef();
        // 部署
        public FieldDef Bumo = new FieldDef();
        // 資材担当者
        public FieldDef Vendor = new FieldDef();
        // 固定レベル
        public FieldDef FixLevel = new FieldDef();
        // 荷姿入数
        public FieldDef DKaku = new FieldDef();
        // 出荷入数
        public FieldDef Kaku = new FieldDef();
        // 固定名称区分
        public FieldDef KoteiM = new FieldDef();
        // 在庫集計対象
        public FieldDef StZaik = new FieldDef();
        // Ｌｅａｄ
        public FieldDef Lead = new FieldDef();
        // 後工程Ｌｅａｄ
        public FieldDef Kouki = new FieldDef();
        // 補充区分
        public FieldDef Hojyuu = new FieldDef();
        // 繰上げ
        public FieldDef Kuriage = new FieldDef();
        // 標準コード
        public FieldDef JCode = new FieldDef();
        // 工程Ｍ　後工程別出庫指示
        public FieldDef KoutHiki = new FieldDef();
        // 補還先工程
        public FieldDef Hokan = new FieldDef();
        // 次工程
        public FieldDef NextBumo = new FieldDef();
        // Ｌｏｔ寸法設定区分
        public FieldDef LotH = new FieldDef();
        // 最小単位数量
        public FieldDef LotS = new FieldDef();
        // 最小単位数量（見做値）
        public FieldDef LotS2 = new FieldDef();
        // 費目
        public FieldDef Himoku = new FieldDef();
        // 不良率
        public FieldDef Furyou = new FieldDef();
        // 倒産Ｌｅａｄ
        public FieldDef Lead2 = new FieldDef();
        // 単位後工程Ｌｅａｄ
        public FieldDef TaniKouki = new FieldDef();
        // 後工程Ｌｅａｄ2
        public FieldDef Kouki2 = new FieldDef();
        // 伝発行区分
        public FieldDef LinkSlip = new FieldDef();
        // 荷姿管理区分
        public FieldDef NoKanri = new FieldDef();
        // 掛払単位区分
        public FieldDef PickKu = new FieldDef();
        // 掛払最小単位数量（0:掛払不可 －１：ロット寸法課割当不可能 n:掛払最小単位数量）
        public FieldDef PickLotS = new FieldDef();
        // 標準掛払単位区分
        public FieldDef SPickKu = new FieldDef();
        // 補充ＯＲＥ単位区分
        public FieldDef HcTenKanri = new FieldDef();
        // 棚移動時参照レート区分
        public FieldDef ChangeKaku = new FieldDef();
        // 上限在庫
        public FieldDef MaxZaik = new FieldDef();
        // 下限在庫
        public FieldDef MinZaik = new FieldDef();
        // 標準人数
        public FieldDef StdCount = new FieldDef();
        // 最大稼働人数
        public FieldDef EmaCount = new FieldDef();
        // 在庫管理下限超過時の強制制約
        public FieldDef ZaikMin = new FieldDef();
        // 直行型下限超過時の強制制約
        public FieldDef TempZaikMin = new FieldDef();
        // 上限Ｌｏｔ寸法区分
        public FieldDef MaxLotH = new FieldDef();
        // 最大表示単位数量
        public FieldDef MaxLotS = new FieldDef();
        // 搬送用Ｌｏｔ寸法設定区分
        public FieldDef LotHT = new FieldDef();
        // Ｌｏｔ着間隔
        public FieldDef LotKikan = new FieldDef();
        // 直行型仮定数処理順
        public FieldDef FlatJyun = new FieldDef();
        // 操作中集計基準日
        public FieldDef STZaikEnd = new FieldDef();
        // 打切日
        public FieldDef Uchikiri = new FieldDef();
        // まとめ集計区分
        public FieldDef MatomeH = new FieldDef();
        // 計算式
        public FieldDef CaleM = new FieldDef();
        // 引き当て区分
        public FieldDef HikiKu = new FieldDef();
        // 引き当て最小単位数量
        public FieldDef HikiLotS = new FieldDef();
        // 見做し区分
        public FieldDef MinasiKubu = new FieldDef();
        // 見做し限度
        public FieldDef MinasiGendo = new FieldDef();
        // 補
        public FieldDef Compo = new FieldDef();
        // Ｌｏｔ分割区分
        public FieldDef DoLotBunkatu = new FieldDef();
        // 品目別在庫上限（時間）
        public FieldDef PCapa = new FieldDef();
        // 品目単価行
        public FieldDef TankaH = new FieldDef();
        // 集計開始単価
        public FieldDef SSumPrice = new FieldDef();
        // 集計開始積み上げ金額
        public FieldDef STumiPrice = new FieldDef();
        // 計画数拡張区分
        public FieldDef PKet = new FieldDef();
        // 額Ｊ
        public FieldDef GakuJ = new FieldDef();
        // 工順換算区分
        public FieldDef KanzanZ = new FieldDef();
        // 単位計算区分Ｐ
        public FieldDef KanzanP = new FieldDef();
        // 材料単位区分
        public FieldDef KanzanZA = new FieldDef();
        // 積み上げ単位区
        public FieldDef KanzanJ = new FieldDef();
        // 計算区分
        public FieldDef KanzanV = new FieldDef();
        // 計算係数
        public FieldDef Kanzank = new FieldDef();
        // 請求単位
        public FieldDef Tani2 = new FieldDef();
        // 印Ａ区
        public FieldDef dfAKu = new FieldDef();
        // 印Ａ区分（拡張形式）
        public FieldDef dfAKu2 = new FieldDef();
        // 印Ｊ区
        public FieldDef dfJKu = new FieldDef();
        // 印Ｊ区分（拡張形式）
        public FieldDef dfJKu2 = new FieldDef();
        // 検査区分
        public FieldDef Kensa = new FieldDef();
        // 品目名（見做名称）
        public FieldDef kDesName = new FieldDef();
        // 製番品目
        public FieldDef SlNoHd = new FieldDef();
        // 組図品目
        public FieldDef SetGrp = new FieldDef();
        // 関連品目レート
        public FieldDef SetGrpRatio = new FieldDef();
        // 期限管理区分
        public FieldDef KigenKubu = new FieldDef();
        // 有効期限日数
        public FieldDef Kigen = new FieldDef();
        // アクション率下限
        public FieldDef ActLimit = new FieldDef();
        // 引当率下限
        public FieldDef HikiLimit = new FieldDef();
        // 補注
        public FieldDef Note = new FieldDef();
        // システム注
        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// The SqlBuilder is handed straight to the base constructor, and this class keeps no
        /// reference of its own. In C#, instance field initializers run before the base constructor
        /// call. Every FieldDef member above therefore already holds a new object when base(dbLib)
        /// runs, even if the base constructor calls a virtual method such as setFieldAll or Init.
        /// </summary>
        public ItemMaster(SqlBuilder dbLib) : base(dbLib)
        {
            // "XITEM" is a fixed literal, so every ItemMaster instance describes the same table,
            // whichever SqlBuilder is passed in.
            TableName = "XITEM";
            // The caption is looked up through MessageTranslator when the object is constructed.
            // It therefore follows whatever language MessageTranslator resolves at that time and
            // does not change for this instance afterwards.
            TableCaption = MessageTranslator.TransMsg(31933);
            // TableType is set to TTableType.Table, one of the values of that enumeration.
            TableType = TTableType.Table;
            // TableKind is set to TTableKind.Master, separating this class from other
            // TransactionTable descendants that set a different kind.
            TableKind = TTableKind.Master;
        } // ItemMaster
    }
    #endregion
}
