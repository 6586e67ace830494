/*
 * Exposes the view VTEIK. It reuses every ItemMasterLogTable column and index and supplies only
 * the name, caption, view type, kind and a select text that MakeLogViewSQL builds from
 * AppStartup.LTekTbl and AppStartup.TeikTbl.
 */
using System;
using AlneNix;

namespace AlneNix {
	/// <summary>
	/// 手配Ｖｉｅｗクラス
	/// </summary>
	public class ItemMasterView : ItemMasterLogTable {

        /// <summary>コンストラクタです</summary>
        /// <param name="dbLib">データベースの接続オブジェクト</param>
        public ItemMasterView(SqlBuilder dbLib)
			: base(dbLib) {
                TableName = "VTEIK"; TableCaption = MessageTranslator.TransMsg(37690);
                TableType = TTableType.View;
                TableKind = TTableKind.MasterView;
		}

		#region 関数内容

		/// <summary>Viewのデータを検索する時のSQL文（場所による絞込みでないとき）
		/// </summary>
		/// <value>Viewのデータを検索する時のSQL文</value>
		public override String ViewSelect {
			get {
                // Rebuilt on every read of the property.
                return MakeLogViewSQL(AppStartup.LTekTbl, AppStartup.TeikTbl);
			}
		}

		#endregion 関数内容

	}
}
