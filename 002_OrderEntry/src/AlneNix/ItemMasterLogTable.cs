/*
 * Defines a log form of the item master table. It inherits every ItemMasterTable column and adds
 * LID, an AutoIncLong column with the literal name "LID", a two-character string MKubu, and
 * OrgDate, which is copied from Teigi.FieldMaster.OrgDate with TRequired.NullNG. Its primary key
 * is OrgDate plus LID instead of the inherited key.
 */
using System;
using System.Data;
using AlneNix;

namespace AlneNix {
	public class ItemMasterLogTable:ItemMasterTable {
		//--------------------------------
		//フィールド定義
		//--------------------------------
		public FieldDef LID = new FieldDef();
		public FieldDef MKubu = new FieldDef();
		public FieldDef OrgDate = new FieldDef();

		public override void setFieldAll() {
			//フィールド生成
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false,
                null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0,
                null, 
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867),null,null);

            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false,
                null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null,
  System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false,
                null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
                null, 
  System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

			base.setFieldAll();
		}

 		public override void Init() {
			base.Init();
			//インデックスの初期化
			Indexs.Clear();
			// base.Init has already set a primary index on JEda and PCode and called setIndexList.
			// Indexs is therefore cleared and the key replaced, and setIndexList is called again
			// so that the list is rebuilt from OrgDate and LID.
			PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
			setIndexList();
		}

		/// <summary>コンストラクタです</summary>
		/// <param name="dbLib">データベースの接続オブジェクト</param>
        public ItemMasterLogTable(SqlBuilder dbLib)
			: base(dbLib) {
                TableName = "XLTEK"; TableCaption = MessageTranslator.TransMsg(37689);

                TableType = TTableType.Table;
                TableKind = TTableKind.MasterLog;
		}
	}
}
