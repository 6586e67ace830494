/*
 * Declares the area master table, its change log table and a view that combines the two, for the
 * dispatch module. Each class's setFieldAll defines the column definitions and Init builds and
 * registers the primary key. Members are inherited down the chain master → log → view, so the log
 * and the view have every master column plus the log columns. Each constructor runs after its base
 * constructor, so the last class in the chain sets the table name and kind that stay. The view
 * adds only its SELECT text, which is built from the log table and the master table.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace AlneNix
{
  /// <summary>
  /// AlneNix クラス AreaMaster ： 配荷マスタ地区マスタクラス
  /// </summary>
  public class AreaMaster : TransactionTable   // LocalDBのクラス;
  {
    /// <summary>
    /// フィールドの設定
    /// </summary>
    public override void setFieldAll()
    {
      // ベースのフィールドを設定;
      base.setFieldAll();

      // Area is the only column in the primary key (see Init). It is built from the shared
      // HeadCode template, and the dispatch and vehicle tables copy the same template and caption
      // for their own Area columns.
      Area.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(38390));
      AName.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");
      // Adds IdSource.MaxNouba columns, numbered from 0. For example, if MaxNouba were 3 the
      // columns would be NOUBA0, NOUBA1 and NOUBA2, and each caption is the translated text with
      // the same index added.
      for (int i = 0; i < IdSource.MaxNouba; i++)
      {
        var WK = new FieldDef();
        // These list entries are not declared as class members, so each one gets its column name
        // here, before SetField is called.
        WK.Name = "NOUBA" + i.ToString();
        WK.SetField(MessageTranslator.TransMsg(3238) + i.ToString(), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode,
          0, null, ImeMode.Off, "", "", "", "");
        Nouba.Add(WK);
      }
      Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209));
      SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037));
    }

    /// <summary>
    /// base.Init runs first. After that the key is set and registered with setIndexList. The log
    /// class clears this registration again in its own Init.
    /// </summary>
    public override void Init()
    {
      // ベースの初期化;
      base.Init();

      // プライマリーキーを作成
      PrimaryIndex = new IndexDef(new FieldDef[] { Area }, true);

      // プライマリーキーを登録
      setIndexList();
    }

    // フィールドを宣言
    public FieldDef Area = new FieldDef();		      // 荷役地区
    public FieldDef AName = new FieldDef();	        // 略名
    /// <summary>
    /// Filled by setFieldAll. It holds one entry for each index from 0 to MaxNouba−1, in order.
    /// </summary>
    public System.Collections.Generic.List<FieldDef> Nouba = new System.Collections.Generic.List<FieldDef>();
                                                // 納場
    public FieldDef Note = new FieldDef();	        // 備考
    public FieldDef SysNote = new FieldDef();	      // システム備考

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public AreaMaster(SqlBuilder dbLib)
      : base(dbLib)
    {
      // AreaMasterLog and AreaView assign these four properties again after this body runs.
      TableName = "XAREA";
      TableCaption = MessageTranslator.TransMsg(38336);
      TableType = TTableType.Table;
      TableKind = TTableKind.HaisMst;
    }
  }

  /// <summary>
  /// AlneNix クラス AreaMasterLog ： 配荷地区Log地区マスタクラス
  /// </summary>
  public class AreaMasterLog : AreaMaster   // LocalDBのクラス;
  {
    /// <summary>
    /// フィールドの設定
    /// </summary>
    public override void setFieldAll()
    {
      // フィールドを作成:データベース上は連番だがシステム上でも存在しても良い;
      LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867));
      // 登録モード;
      MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184));
      // 本日日付;
      OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186));

      // The log columns are defined first. base.setFieldAll then adds the TransactionTable base
      // columns and the master columns.
      base.setFieldAll();
    }

    /// <summary>
    /// base.Init has already registered the master's key on Area. Indexs is cleared so that
    /// setIndexList starts again from an empty list and registers the (OrgDate, LID) key. Area is
    /// left out of this key, so one area can have many log rows.
    /// </summary>
    public override void Init()
    {
      // ベースの初期化;
      base.Init();

      // ベースのインデックスを消す;
      Indexs.Clear();

      // プライマリーキーを作成
      PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

      // プライマリーキーを登録
      setIndexList();
    }

    // フィールドを宣言
    public FieldDef LID = new FieldDef();
    public FieldDef MKubu = new FieldDef();
    /// <summary>
    /// OrgDate and LID together form the log key. For example, two changes on the same day share
    /// OrgDate, and their LID values, such as 1 and 2, keep the rows apart.
    /// </summary>
    public FieldDef OrgDate = new FieldDef();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public AreaMasterLog(SqlBuilder dbLib)
      : base(dbLib)
    {
      // The constructor overrides the master's name, caption and kind. TableType stays Table.
      TableName = "XLARE";
      TableCaption = MessageTranslator.TransMsg(38394);
      TableType = TTableType.Table;
      TableKind = TTableKind.HaisLog;
    }
  }

  /// <summary>
  /// AlneNix クラス AreaView ： 配荷地区Log地区ビュークラス
  /// </summary>
  public class AreaView : AreaMasterLog   // LocalDBのクラス;
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public AreaView(SqlBuilder dbLib)
      : base(dbLib)
    {
      // These values win because this body runs last. TableName is set to XAREA, then to XLARE,
      // and finally to VAREA. The view keeps the log's columns and its (OrgDate, LID) key.
      TableName = "VAREA";
      TableCaption = MessageTranslator.TransMsg(38395);
      TableType = TTableType.View;
      TableKind = TTableKind.HaisView;
    }
    /// <summary>
    /// View用のSelect文
    /// </summary>
    public override string ViewSelect
    {
      get
      {
        // The text is built each time the property is read, from the log table first and then the
        // master table.
        return MakeLogViewSQL(AppStartup.LAreTbl, AppStartup.AreaTbl);
      }
    }
  }
}
