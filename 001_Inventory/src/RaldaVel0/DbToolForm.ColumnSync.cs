/*
 * Adds to the target table every column that exists in the source table but not in the target.
 * DBType 0 takes the SQL Server catalog path; any other value takes the Oracle path. Each branch
 * lists the missing columns, then turns each row into an ALTER TABLE ... ADD statement with type,
 * size, default and NOT NULL. It runs each statement on its own, so one failure does not stop the
 * rest.
 */
namespace RaldaVel0
{
	#region 宣言

	using System;
	using System.Drawing.Imaging;
	using System.Linq;
	using System.Media;
	using System.Windows.Forms;
	using Inventory;
	using AlneNix;
	using WeifenLuo.WinFormsUI.Docking;

	#endregion

	#region メインフォーム

	/// <summary>
	/// メインフォーム
	/// </summary>
	public partial class DbToolForm : System.Windows.Forms.Form {

		/// <summary>テーブル定義チェック</summary>
		private void SyncColumns(TxTable sourceTable, TxTable targetTable) {
			//	カラム定義取得
			DataRowEditor reader = new DataRowEditor();
			// sql and size are rebuilt for each column row inside the loop.
			string sql = "";
			string size = "";

			if ((int)Database.Info.DBType == 0) {	// SQL-Server
				// Only source columns with no same-named column in the target come back. The
				// catalog fields are aliased to the reader's Name, BName, CName, WName, MName,
				// GName and NName properties.
				string query = "select COLUMN_NAME as name,DATA_TYPE as BName,CHARACTER_MAXIMUM_LENGTH as CName,NUMERIC_PRECISION as WName,NUMERIC_SCALE as MName,COLUMN_DEFAULT as GName,IS_NULLABLE as NName from INFORMATION_SCHEMA.COLUMNS a where TABLE_CATALOG = " + Database.MojiIns(Database.Info.Database)
					+ " and TABLE_SCHEMA = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(sourceTable.TableName)
					+ " and not exists (select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS b"
					+ " where TABLE_CATALOG = " + Database.MojiIns(Database.Info.Database) + " and TABLE_SCHEMA = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(targetTable.TableName) + " and a.COLUMN_NAME = b.COLUMN_NAME)";
				if (reader.GetSQL(query)) {
					do {
						sql = "Alter Table " + targetTable.SchemaTable + " Add " + reader.Name + " " + reader.BName;
						size = "";
						// These types take no size suffix. Any other type takes CName as its
						// length if present, else precision WName plus optional scale MName. For
						// example, WName 10 and MName 2 give "10,2", which is then passed to
						// Dialogs.Kakko.
						if (TextExtensions.NotIn(reader.BName.ToUpper(), "TINYINT", "SMALLINT", "INT", "BIGINT", "REAL", "MONEY", "SMALLMONEY", "TEXT", "NTEXT")) {
							if (TextExtensions.isNotNull(reader.CName)) {	// varchar
								size = Dialogs.Kakko(reader.CName);
							} else if (TextExtensions.isNotNull(reader.WName)) {	// numeric
								size = reader.WName;
								if (TextExtensions.isNotNull(reader.MName)) {
									size = size + "," + reader.MName;
								}
								size = Dialogs.Kakko(size);
							}
							sql += size;
						}
						if (TextExtensions.isNotNull(reader.GName)) {
							sql = sql + " Default " + reader.GName;
						}
						// SQL Server reports non-nullable columns as IS_NULLABLE "NO".
						if (reader.NName == "NO") {
							sql += " Not Null";
						}
						// If a statement fails, the error is shown with message 38972 and the loop
						// goes on to the next column.
						try {
							Database.ExeSQL(sql);
						} catch (Exception ex) {
							AppGlobals.Err.Show(MessageTranslator.TransMsg(38972), ex);
						}
					} while (reader.Next());
					// Reached only after all missing columns have been processed.
					return; // 終了
				} // SQL-Server 終了
			} else {	// Oracle
				string query = "select COLUMN_NAME as name,DATA_TYPE as BName,CHAR_COL_DECL_LENGTH as CName,DATA_PRECISION as WName,DATA_SCALE as MName,DATA_DEFAULT as GName,NULLABLE as NName from ALL_TAB_COLUMNS a where OWNER = " + Database.MojiIns(Database.Info.Schema)
					+ " and TABLE_NAME = " + Database.MojiIns(sourceTable.TableName)
					+ " and not exists (select COLUMN_NAME from ALL_TAB_COLUMNS b where OWNER = " + Database.MojiIns(Database.Info.Schema) + " and TABLE_NAME = " + Database.MojiIns(targetTable.TableName) + " and a.COLUMN_NAME = b.COLUMN_NAME)";
				if (reader.GetSQL(query)) {
					do {
						sql = "Alter Table " + targetTable.SchemaTable + " Add " + reader.Name + " " + reader.BName;
						size = "";
						// On Oracle only CLOB skips the size suffix.
						if (TextExtensions.NotIn(reader.BName.ToUpper(), "CLOB")) {
							if (TextExtensions.isNotNull(reader.CName)) {	// varchar
								size = Dialogs.Kakko(reader.CName);
							} else if (TextExtensions.isNotNull(reader.WName)) {	// numeric
								size = reader.WName;
								if (TextExtensions.isNotNull(reader.MName)) {
									size = size + "," + reader.MName;
								}
								size = Dialogs.Kakko(size);
							}
							sql += size;
						}
						if (TextExtensions.isNotNull(reader.GName)) {
							sql = sql + " Default " + reader.GName;
						}
						// Oracle reports non-nullable columns as NULLABLE "N", unlike SQL Server's
						// "NO".
						if (reader.NName == "N") {
							sql += " Not Null";
						}
						try {
							Database.ExeSQL(sql);
						} catch (Exception ex) {
							AppGlobals.Err.Show(MessageTranslator.TransMsg(38972), ex);
						}
					} while (reader.Next());
				} // Oracle 終了
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			// components is disposed only on an explicit dispose and when it exists. The base
			// class is always called.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	}

	#endregion
}
