/*
 * Describes a department master table, a change-log table that copies its columns, and a view over
 * the log and the master, all as FieldDef-based definitions built on a SqlBuilder. Each class runs
 * in the same order: the constructor names the table and its kind, setFieldAll gives every column
 * its caption, type, length, default and check text, and Init builds indexes that point at those
 * same FieldDef objects. SectionLog places its log columns ahead of the inherited ones and
 * replaces the key. SectionView keeps the log layout and returns view SQL that MakeLogViewSQL
 * builds from two table objects held by AppStartup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


namespace AlneNix
{
    #region SectionMaster
    /// <summary>
    /// Department master table. Its key is Bumo alone, and Index1 is on InputDate.
    /// </summary>
    public class SectionMaster : TransactionTable
    {
        /// <summary>
        /// Each column is a FieldDef created by its field initializer. setFieldAll fills these
        /// objects in place, and Init stores references to them in the index arrays. Replacing one
        /// of these objects after Init would leave an index pointing at the old one.
        /// </summary>
        public FieldDef Bumo = new FieldDef();               //部門番号
        public FieldDef BName = new FieldDef();              //略称
        public FieldDef DesName = new FieldDef();            //摘要名
        public FieldDef DesNameGenp = new FieldDef();        //摘要名（原紙摘要ＮＧ用）
        public FieldDef Gku = new FieldDef();            //区分
        public FieldDef CaleN = new FieldDef();              //金額計算方法
        public FieldDef CalePowerN = new FieldDef();         //パワー計算区分
        public FieldDef SortOrder = new FieldDef();          //並び順
        public FieldDef BunrS = new FieldDef();              //分類
        public FieldDef Busho = new FieldDef();              //所属
        public FieldDef Power = new FieldDef();              //ﾊﾟﾜｰ
        public FieldDef Rate = new FieldDef();               //交通費標準レート
        public FieldDef ARate = new FieldDef();              //交通費実践レート
        public FieldDef YRate = new FieldDef();              //有料道路費標準レート
        public FieldDef DoFlat = new FieldDef();             //距離フラット区間
        public FieldDef BfNorma = new FieldDef();            //契約ノルマ
        public FieldDef Toujitu = new FieldDef();            //統実ノルマ
        public FieldDef Norma = new FieldDef();              //有効ノルマ
        public FieldDef CountOrder = new FieldDef();         //継続受注高
        public FieldDef CountOkure = new FieldDef();         //継続オクレ高
        public FieldDef CountSusumi = new FieldDef();        //継続進捗高
        public FieldDef Web = new FieldDef();                //Web公開区分
        public FieldDef NoAnsTerm = new FieldDef();          //未解答期間
        public FieldDef MailTerm = new FieldDef();           //未発送期間
        public FieldDef DenpPattern = new FieldDef();        //定型伝票の実行
        public FieldDef TankSearchKu = new FieldDef();       //タンク検索区分
        public FieldDef HasuuGaku = new FieldDef();     //端数権限(通貨)
        public FieldDef HasuuTax = new FieldDef();        //端数権限(消費税)
        public FieldDef LastSimeDate = new FieldDef();       //最終締日
        public FieldDef Hito = new FieldDef();               //担当者
        public FieldDef Tel = new FieldDef();                //電話
        public FieldDef Fax = new FieldDef();                //ＦＡＸ
        public FieldDef Sime = new FieldDef();               //締日
        public FieldDef Kamoku = new FieldDef();             //科目
        public FieldDef Curre = new FieldDef();              //通貨
        public FieldDef Zip = new FieldDef();                //郵便
        public FieldDef Adr1 = new FieldDef();           //住所１
        public FieldDef Adr2 = new FieldDef();           //住所２
        public FieldDef Mail = new FieldDef();               //メールアドレス
        public FieldDef PayeeCode = new FieldDef();          //振込者番号
        public FieldDef Note = new FieldDef();               //備考
        public FieldDef SysNote = new FieldDef();            //システム備考
        public FieldDef SectKu = new FieldDef();              //部門区分
        

        /// <summary>
        /// SectionLog and SectionView run this body first and then set all four values again in
        /// their own bodies. The most derived constructor therefore decides the final table name,
        /// caption, type and kind.
        /// </summary>
        public SectionMaster(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "XSECT";                         //テーブル名
            // The caption is looked up through MessageTranslator by message id rather than written
            // as text, so it follows the translator's output.
            this.TableCaption = MessageTranslator.TransMsg(1321);           //テーブル名称
            this.TableType = TTableType.Table;                //テーブル種別
            this.TableKind = TTableKind.Master;               //テーブル区分
        }

        /// <summary>
        /// base.setFieldAll runs first here. SectionLog adds its own log columns before calling
        /// this method.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // The department number takes its shape from FieldMaster.Bumo and is required and not
            // null, because it is the whole primary key set in Init.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.NoControl, null, null, null, "", null, "");   //部門番号

            // BName is NullNG for TRequired but NullOK for TNotNull, while Bumo is NullNG for
            // both. The two flags are passed separately, so each can be changed without touching
            // the other. Its length comes from IdSource.CompLen, not from a literal.
            BName.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.CompLen       //略称
                          , 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", ""
                          , TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            // SetField calls state kind, type and length themselves. SetFieldFromField calls like
            // this one instead pass UnKind, Unknown and 0 and name a Teigi.FieldMaster definition
            // as the first argument.
            DesName.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(13059), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13761), null, "");       //摘要名

            // Uses the same base definition as DesName, so the two columns share type and length.
            // Only the caption and note differ.
            DesNameGenp.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(17034), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(17055), null, "");   //摘要名（原紙摘要ＮＧ用）

            // The check rule limits IntKind to 0 through 3, the same values as the choice list.
            // Adding a choice means widening the "in" list too.
            Gku.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13994), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Gku.Name + " in(0,1,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> {
                        new ChoiceItem(0, MessageTranslator.TransMsg(19227), "")
                        ,new ChoiceItem(1, MessageTranslator.TransMsg(19231), "")
                        ,new ChoiceItem(2, MessageTranslator.TransMsg(4200), "")
                        ,new ChoiceItem(3, MessageTranslator.TransMsg(39802), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");       //区分

            // CaleN is an Int with a default of 1. Its check text is the column name followed by
            // ">=0", so 0 and 1 pass and -1 fails. The check is built from CaleN.Name as it stands
            // when the argument is evaluated, before SetField runs.
            CaleN.SetField(MessageTranslator.TransMsg(44019), TFieldKind.IntParam, TFieldType.Int, 0
                           , 0, false, 1, TRequired.NullOK, TNotNull.NullOK, CaleN.Name + ">=0", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", MessageTranslator.TransMsg(943), null, null);

            // CalePowerN uses the same pattern as CaleN, with a default of 1 and a ">=0" check.
            // Only the caption and note ids differ.
            CalePowerN.SetField(MessageTranslator.TransMsg(44124), TFieldKind.IntParam, TFieldType.Int, 0
                           , 0, false, 1, TRequired.NullOK, TNotNull.NullOK, CalePowerN.Name + ">=0", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", MessageTranslator.TransMsg(44414), null, null);

            // SortOrder has a default of 1 and empty check text, so unlike CaleN no value is
            // rejected by a check, including negatives.
            SortOrder.SetField(MessageTranslator.TransMsg(33139), TFieldKind.IntParam, TFieldType.Int, 0
                           , 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", MessageTranslator.TransMsg(31935), null, null);

            // BunrS passes Misettei for both TRequired and TNotNull rather than NullOK or NullNG,
            // as Note and SysNote also do.
            BunrS.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(3050), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(31936), null, "");        //分類

            // Busho is a String column with a fixed length of 25, written here as a literal rather
            // than an IdSource constant. ImeMode.On starts Windows Forms input with the IME
            // active.
            Busho.SetField(MessageTranslator.TransMsg(3191), TFieldKind.StrHojyo, TFieldType.String, 25, 0, false
                           , null, TRequired.NullOK, TNotNull.NullOK, "", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            // Power is a decimal with load formatting, and it defaults to 8. There is no range
            // check, so negative values pass.
            Power.SetFieldFromField(Teigi.FieldMaster.FloatLoad, MessageTranslator.TransMsg(2918), TFieldKind.IntParam, TFieldType.Decimal, 0, 0, false, 8, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpLoad, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(944), null, "");

            // Rate, ARate and YRate share the rate base field with a default of 1 and a check of
            // ">=0". Zero is allowed.
            Rate.SetFieldFromField(Teigi.FieldMaster.FloatRate, MessageTranslator.TransMsg(1182), TFieldKind.FloatKeisu, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Rate.Name + ">=0", "", TFieldTp.tpRate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950), null, "");

            // ARate has the same definition as Rate, with a default of 1 and a ">=0" check, but
            // passes an empty note where Rate passes a translated one.
            ARate.SetFieldFromField(Teigi.FieldMaster.FloatRate, MessageTranslator.TransMsg(33717), TFieldKind.FloatKeisu, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, ARate.Name + ">=0", "", TFieldTp.tpRate, 0, null, ImeMode.Off, "", "", "", "", null, "");

            // YRate matches ARate apart from its caption id, and it also has no note text.
            YRate.SetFieldFromField(Teigi.FieldMaster.FloatRate, MessageTranslator.TransMsg(45171), TFieldKind.FloatKeisu, TFieldType.Decimal, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, YRate.Name + ">=0", "", TFieldTp.tpRate, 0, null, ImeMode.Off, "", "", "", "", null, "");

            // DoFlat has the FloatRitu kind but is stored as Int. The check rejects only negative
            // values, and it defaults to 0.
            DoFlat.SetField(MessageTranslator.TransMsg(3192), TFieldKind.FloatRitu, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoFlat.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(945), null, null);

            // BfNorma, Toujitu and Norma all take the FloatLoad base definition with the FloatVol
            // kind, the Decimal type, a default of 0 and no check text. Like Power, they accept
            // negative values.
            BfNorma.SetFieldFromField(Teigi.FieldMaster.FloatLoad, MessageTranslator.TransMsg(14166), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpLoad, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(14167), null, "");

            // Same definition as BfNorma apart from the caption and note ids.
            Toujitu.SetFieldFromField(Teigi.FieldMaster.FloatLoad, MessageTranslator.TransMsg(14168), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpLoad, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(14169), null, "");       //統実ノルマ

            // Same definition as BfNorma apart from the caption and note ids.
            Norma.SetFieldFromField(Teigi.FieldMaster.FloatLoad, MessageTranslator.TransMsg(14084), TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpLoad, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(14114), null, "");       //有効ノルマ

            // CountOrder, CountOkure and CountSusumi take the IntCount base definition with a
            // default of 0 and no check text.
            CountOrder.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11526), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31937), null, "");

            // Same definition as CountOrder apart from the caption and note ids.
            CountOkure.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11528), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(11529), null, "");

            // Same definition as CountOrder apart from the caption and note ids.
            CountSusumi.SetFieldFromField(Teigi.FieldMaster.IntCount, MessageTranslator.TransMsg(11432), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(11531), null, "");

            // Web takes values 0 through 6 from the choice list, but no check rule is set. The
            // database accepts any integer here.
            Web.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31938), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem> {
                        new ChoiceItem(0, MessageTranslator.TransMsg(43288), "")
                        ,new ChoiceItem(1, MessageTranslator.TransMsg(43289), "")
                        ,new ChoiceItem(2, MessageTranslator.TransMsg(43290), "")
                        ,new ChoiceItem(3, MessageTranslator.TransMsg(43291), "")
                        ,new ChoiceItem(4, MessageTranslator.TransMsg(43292), "")
                        ,new ChoiceItem(5, MessageTranslator.TransMsg(43293), "")
                        ,new ChoiceItem(6, MessageTranslator.TransMsg(43294), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");      //Web公開区分

            // NoAnsTerm defaults to -1 and has no check rule. This differs from MailTerm, which
            // must be ">=0".
            NoAnsTerm.SetFieldFromField(Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(16532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, -1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31942), null, "");

            // MailTerm is declared with SetField as an Int, not taken from a base definition. Its
            // default of 0 passes its own ">=0" check.
            MailTerm.SetField(MessageTranslator.TransMsg(3193), TFieldKind.IntParam, TFieldType.Int, 0
                           , 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MailTerm.Name + ">=0", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", MessageTranslator.TransMsg(951), null, null);

            // DenpPattern is a 4-character string with the StrBunr kind and no default.
            DenpPattern.SetField(MessageTranslator.TransMsg(192), TFieldKind.StrBunr, TFieldType.String, 4
                           , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", MessageTranslator.TransMsg(193), null, null);        //定型伝票の実行

            // TankSearchKu is limited to 0 or 1 and defaults to 1.
            TankSearchKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24397), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, TankSearchKu.Name + " in (0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> {
                        new ChoiceItem(0, MessageTranslator.TransMsg(31943), "")
                        ,new ChoiceItem(1, MessageTranslator.TransMsg(31944), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");      //タンク検索区分

            // FractionAmount and FractionTax share one three-value choice list of -1, 0 and 1,
            // which the check rule matches. Both default to 0.
            HasuuGaku.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24356), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HasuuGaku.Name + " in (-1,0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> {
                        new ChoiceItem(-1, MessageTranslator.TransMsg(4798), "")
                        ,new ChoiceItem(0, MessageTranslator.TransMsg(4799), "")
                        ,new ChoiceItem(1, MessageTranslator.TransMsg(4800), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");      //端数権限(通貨)

            // HasuuTax gets its own new List with the same three values as HasuuGaku. Editing one
            // list does not change the other, so a new choice must be added to both lists and to
            // both "in" checks.
            HasuuTax.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24357), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HasuuTax.Name + " in (-1,0,1)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> {
                        new ChoiceItem(-1, MessageTranslator.TransMsg(4798), "")
                        ,new ChoiceItem(0, MessageTranslator.TransMsg(4799), "")
                        ,new ChoiceItem(1, MessageTranslator.TransMsg(4800), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");     //端数権限(消費税)

            // LastSimeDate is stored as a 9-character string with date formatting, not as a date
            // type.
            LastSimeDate.SetField(MessageTranslator.TransMsg(44419), TFieldKind.UnKind, TFieldType.String, 9          //最終締日
                          , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                          , TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // Hito's length comes from IdSource.NameLen, and input starts with the IME on, as for
            // the address columns.
            Hito.SetField(MessageTranslator.TransMsg(3194), TFieldKind.StrHojyo, TFieldType.String, IdSource.NameLen     //担当者
                          , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                          , TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            // Tel is a 20-character string with the IME off. Fax below uses the same settings.
            Tel.SetField(MessageTranslator.TransMsg(3195), TFieldKind.StrHojyo, TFieldType.String, 20               //電話
                          , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                          , TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // Same settings as Tel apart from the caption id.
            Fax.SetField(MessageTranslator.TransMsg(3196), TFieldKind.StrHojyo, TFieldType.String, 20               //ＦＡＸ
                          , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                          , TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // Sime accepts 0 through 31, or 99 on its own. The default is 31. For example, 28
            // passes, while 32 or 50 fail the check.
            Sime.SetField(MessageTranslator.TransMsg(3197), TFieldKind.IntParam, TFieldType.Int, 0             //締日
                           , 0, false, 31, TRequired.NullOK, TNotNull.NullOK, "(" + Sime.Name + " Between 0 and 31) or (" + Sime.Name + " =99)", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", "", null, null);

            // Kamoku is an 8-character StrCode string. It carries a note, while Tel and Fax do
            // not.
            Kamoku.SetField(MessageTranslator.TransMsg(3198), TFieldKind.StrCode, TFieldType.String, 8      //科目
                           , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                           , TFieldTp.tpNon, 0, null, ImeMode.Off
                           , "", "", "", MessageTranslator.TransMsg(946), null, null);        //科目

            // Curre's length follows IdSource.CurreLen, so changing that constant resizes this
            // column.
            Curre.SetField(MessageTranslator.TransMsg(3328), TFieldKind.StrCode, TFieldType.String, IdSource.CurreLen      //通貨
                          , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                          , TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(952), null, null);

            // Zip is a 16-character string with the IME off.
            Zip.SetField(MessageTranslator.TransMsg(3200), TFieldKind.StrHojyo, TFieldType.String, 16               //郵便
                         , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                         , TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // Adr1 and Adr2 both use IdSource.AdrLen, so changing that one constant resizes both
            // address columns together.
            Adr1.SetField(MessageTranslator.TransMsg(3201), TFieldKind.StrHojyo, TFieldType.String, IdSource.AdrLen       //住所１
                         , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                         , TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            // Same definition as Adr1 apart from the caption id.
            Adr2.SetField(MessageTranslator.TransMsg(3202), TFieldKind.StrHojyo, TFieldType.String, IdSource.AdrLen       //住所２
                         , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                         , TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            // Mail's length follows IdSource.MailLen, and the column carries a translated note.
            Mail.SetField(MessageTranslator.TransMsg(7615), TFieldKind.StrHojyo, TFieldType.String, IdSource.MailLen      //ＭＡＩＬ
                         , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                         , TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(947), null, null);

            // PayeeCode uses the department-number length constant, IdSource.BumoLen.
            PayeeCode.SetField(MessageTranslator.TransMsg(44434), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen      //振込者番号
                          , 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                          , TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);

            // Note and SysNote share the Note base definition and the Misettei flags. Only their
            // caption ids differ.
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");          //備考

            // Same definition as Note apart from the caption id.
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");       //システム備考

            // SectKu is limited to 0, 1 or 2 by both the check rule and the choice list, and it
            // defaults to 0.
            SectKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, SectKu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> {
                        new ChoiceItem(0, MessageTranslator.TransMsg(45406), "")
                        ,new ChoiceItem(1, MessageTranslator.TransMsg(45407), "")
                        ,new ChoiceItem(2, MessageTranslator.TransMsg(45408), "")
                }, ImeMode.NoControl, "", null, null, "", null, "");      //部門区分
        }

        /// <summary>
        /// Init must run after the fields exist. The index definitions read the FieldDef instances
        /// that setFieldAll fills in.
        /// </summary>
        public override void Init()
        {
            // base.Init runs before the two assignments below, so anything it sets for
            // PrimaryIndex or Index1 is overwritten here.
            base.Init();
            // Unique key on the department number, which allows one row per department.
            PrimaryIndex = new IndexDef(new FieldDef[] { this.Bumo }, true);
            // InputDate is not declared in this class, so it comes from the base. The index is
            // non-unique because many department rows can share one input date.
            Index1 = new IndexDef(new FieldDef[] { this.InputDate }, false);
            // setIndexList should follow any change to PrimaryIndex or Index1 so that Indexs
            // matches them.
            setIndexList();
        }
    }
    #endregion
    
    #region SectionLog
    /// <summary>
    /// Change-log table for the department master. It inherits every department column and adds
    /// LogId, MasterKind and OrgDate.
    /// </summary>
    public class SectionLog : SectionMaster
    {
        /// <summary>
        /// The log columns are set before the inherited department columns are defined.
        /// </summary>
        public override void setFieldAll()
        {
            // LogId is auto-increment and not null. It is the second part of the log primary key
            // after OrgDate.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong,
                         0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "",
                         TFieldTp.tpId, 0, null, ImeMode.Off,
                         "", "", "", MessageTranslator.TransMsg(21867), null, null);

            // MasterKind is a 2-character, not-null string.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String,
                         2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "",
                         TFieldTp.tpNon, 0, null, ImeMode.Off,
                         "", "", "", MessageTranslator.TransMsg(33184), null, null);

            // OrgDate is required and not null because it leads the primary key (OrgDate, LogId).
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

            // SectionMaster.setFieldAll runs here, which in turn runs the TransactionTable version
            // first. Bumo keeps its NullNG flags in the log table even though the log key no
            // longer uses it.
            base.setFieldAll();
        }

        /// <summary>
        /// C# runs these field initializers before the base constructor runs. LID, MKubu and
        /// OrgDate therefore already hold FieldDef objects whenever the overridden setFieldAll
        /// runs.
        /// </summary>
        public FieldDef LID = new FieldDef();   //LID
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();  // 設定日

        /// <summary>
        /// The base constructors first set XSECT and the master kind. This body replaces them with
        /// XLSCT and MasterLog.
        /// </summary>
        public SectionLog(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XLSCT";                    //テーブル名
            TableCaption = MessageTranslator.TransMsg(37659);         //テーブル名称
            TableType = TTableType.Table;               //テーブル種別
            TableKind = TTableKind.MasterLog;           //テーブル区分
        }
        /// <summary>
        /// Drops the inherited Bumo key and InputDate index. One department has many log rows, so
        /// Bumo cannot stay unique here.
        /// </summary>
        public override void Init()
        {
            // SectionMaster.Init runs here, building the Bumo key and the InputDate index and
            // calling setIndexList. The lines that follow undo that work for the log table.
            base.Init();

            // Clearing Indexs removes the entries that the earlier setIndexList added, including
            // the one built on Bumo, before the list is rebuilt.
            Indexs.Clear();
            // With Index1 set to null, the PrimaryIndex assigned next is the only index left
            // defined on the log table.
            Index1 = null;
            // Two changes to the same department on the same OrgDate still give distinct keys,
            // because LID differs between rows. For example, (OrgDate d, LID 7) and (OrgDate d,
            // LID 8) both fit under a unique key.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            // setIndexList must run after both assignments above, so the rebuilt Indexs holds only
            // the (OrgDate, LID) key.
            this.setIndexList();
        }
    }
    #endregion

    #region SectionView
    /// <summary>
    /// View over the department log and the department master, built by MakeLogViewSQL from LSctTbl
    /// and SectTbl.
    /// </summary>
    public class SectionView : SectionLog
    {

        /// <summary>
        /// The constructor chain runs SectionMaster, then SectionLog, then this body, which gives
        /// the final name VSECT and the View type. The columns and the (OrgDate, LID) key come
        /// unchanged from SectionLog's setFieldAll and Init.
        /// </summary>
        public SectionView(SqlBuilder dbLib) : base(dbLib)
        {
            this.TableName = "VSECT";           //テーブル名
            this.TableCaption = MessageTranslator.TransMsg(37660);    //テーブル名称
            this.TableType = TTableType.View;   //テーブル種別
            this.TableKind = TTableKind.MasterView;   //テーブル区分

        }
        /// <summary>
        /// The getter builds the SQL text again on every read rather than storing it. The result
        /// therefore depends on the values of AppStartup.LSctTbl and AppStartup.SectTbl at the
        /// moment it is read.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                // The log table object is passed first and the master table object second.
                return this.MakeLogViewSQL(AppStartup.LSctTbl, AppStartup.SectTbl);
            }
        }
    }
    #endregion
}
