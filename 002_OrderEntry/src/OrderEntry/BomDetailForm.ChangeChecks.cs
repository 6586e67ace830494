/*
 * Restores order-entry rows in the togo working table from their saved originals in the org table,
 * and compares incoming rows with a master record. CollectChangedTables puts the names of fields
 * that differ from the original into the shared changedFields list, and the tables fed by those
 * fields into changedTables. HenkouChk uses changedFields, and HenkouChkKout uses a three-way
 * value test, to either copy master values into the incoming row or add a difference report to
 * changeLog. The save handler copies the org row back over the togo row and, for rows flagged "C",
 * over every row with the same CODE, then sets each row's TransferStatus again from the tables
 * CollectChangedTables reports. The delete handler either deletes a TSTATUS 1 row with its
 * SAIKILVL descendants or only sets the row's TSTATUS to 3 or 4.
 */
namespace OrderEntry
{

	public partial class BomDetailForm : DataEntryForm
	{

		/// <summary>
		/// 都合ﾃｰﾌﾞﾙの変更分を更新するフィールドに入れる
		/// </summary>
		/// <param name="current">今回取込入：都合</param>
		/// <param name="original">変換前：元ﾃｰﾌﾞﾙ</param>
		private void CollectChangedTables(AlneNix.TogoTable current, AlneNix.TogoTable original)
		{
			// Both locals are overwritten before use: togoTable by the definition lookup below,
			// and field on every column.
			AlneNix.TxTable togoTable = new AlneNix.TxTable();
			AlneNix.FieldDef field = new AlneNix.FieldDef();

			togoTable = AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.TogoTbl);

			// Columns are compared by index, so current and original must have the same column
			// order; only the row at each table's CurrentIndex is compared.
			for (int col = 0; col < current.Table.Columns.Count; ++col)
			{
				field = togoTable.GetField(current.Table.Columns[col].ColumnName);
				// User-defined fields and the note and input-audit columns are ignored, so edits
				// to them never mark a field or a table as changed.
				if ((!field.isUserField && !AlneNix.TextExtensions.In(current.Table.Columns[col].ColumnName, new string[] { "NOTE", "SYSNOTE", "INPUTUSER", "INPUTDATE" })))
				{
					// Values are compared as strings via ToString, so DBNull and an empty string
					// count as equal, while 1 and 1.0 differ.
					if ((current.Table.Rows[current.CurrentIndex][col].ToString() != original.Table.Rows[original.CurrentIndex][col].ToString()))
					{
						// changedFields is not cleared here, so it keeps names from earlier calls;
						// the Contains check keeps each name only once.
						if ((!changedFields.Contains(field.Name)))
						{
							changedFields.Add(field.Name);
						}
						//本体チェック
						if ((headFields.Contains(field.Name)) && (!changedTables.Contains(AlneNix.AppStartup.HeadTbl)))
						{
							// The group checks are independent, so the same changed field can also
							// add the item, section or other tables; each table name is added at
							// most once.
							changedTables.Add(AlneNix.AppStartup.HeadTbl);
						}
						//部品チェック
						if ((itemColumns.Contains(field.Name)) && (!changedTables.Contains(AlneNix.AppStartup.ItemTbl)))
						{
							changedTables.Add(AlneNix.AppStartup.ItemTbl);
						}
						//胴板チェック
						if ((sectionColumns.Contains(field.Name)) && (!changedTables.Contains(AlneNix.AppStartup.SectTbl)))
						{
							changedTables.Add(AlneNix.AppStartup.SectTbl);
						}
						//継手のチェック
						if ((partsFields.Contains(field.Name)) && (!changedTables.Contains(AlneNix.AppStartup.PrtsTbl)))
						{
							changedTables.Add(AlneNix.AppStartup.PrtsTbl);
						}
						//寸法部エッジチェック
						if ((tankColumns.Contains(field.Name)) && (!changedTables.Contains(AlneNix.AppStartup.TankTbl)))
						{
							changedTables.Add(AlneNix.AppStartup.TankTbl);
						}
						//上部空間
						if ((jikaColumns.Contains(field.Name)) && (!changedTables.Contains(AlneNix.AppStartup.JikaTbl)))
						{
							changedTables.Add(AlneNix.AppStartup.JikaTbl);
						}

						//部品留作番
						if ((extraFields1.Contains(field.Name)) && (!changedTables.Contains(extraTableName1)))
						{
							// The five extra table names come from form fields rather than
							// AppStartup constants, and are paired with extraFields1 to
							// extraFields5.
							changedTables.Add(extraTableName1);
						}

						//工票
						if ((extraFields2.Contains(field.Name)) && (!changedTables.Contains(extraTableName2)))
						{
							changedTables.Add(extraTableName2);
						}

						//展開図
						if ((extraFields3.Contains(field.Name)) && (!changedTables.Contains(extraTableName3)))
						{
							changedTables.Add(extraTableName3);
						}

						//溶接欠陥寸法
						if ((extraFields4.Contains(field.Name)) && (!changedTables.Contains(extraTableName4)))
						{
							changedTables.Add(extraTableName4);
						}

						//試験記録
						if ((extraFields5.Contains(field.Name)) && (!changedTables.Contains(extraTableName5)))
						{
							changedTables.Add(extraTableName5);
						}

					}
				}
			}
		}


		/// <summary>
		/// '**********************************************************************
		/// ' 項　目          :  都合との違いをチェック
		/// ' ﾊﾟﾗﾒｰﾀ  :  MasterData            : Master Data
		/// '                 :  TogoData              : 今回取込入都合
		/// '                 :  OrgData               : 変換前：元ﾃｰﾌﾞﾙ
		/// '                 :  TogoChngDict    : 都合と対象テーブル内フィールド名の変換表
		/// '**********************************************************************
		/// </summary>
		public bool HenkouChk(AlneNix.DataRowEditor MasterData, ref AlneNix.TogoTable TogoData, AlneNix.TogoTable OrgData, string TblName, System.Collections.Generic.Dictionary<string, string> TogoChngDict = null)
		{

			// Only rows whose TransferStatus is 2 are examined; any other status returns true at
			// once with nothing changed.
			if ((TogoData.TransferStatus != 2))
			{
				//未チェック以外はとりわけ処理なし
				return true;
			}

			//ﾏｽﾀｰDBにﾚｺｰﾄﾞが存在しない場合はとりわけ処理なし
			if ((MasterData.RecordCount != 1))
			{
				// A master lookup with zero or several records also skips the comparison.
				return true;
			}
			// diff only decides whether the contract ID and table-name footer is added to
			// changeLog; the method returns true in every case, so callers learn of differences
			// only through changeLog.
			bool diff = false;  //出力してよいかどうか
			if ((TogoChngDict == null))
			{
				// An empty map means each master column is looked up under the same name in the
				// togo and org rows.
				TogoChngDict = new System.Collections.Generic.Dictionary<string, string>();
			}
			//マスターテーブルのフィールド名に対しスキャン
			for (int i = 0; i < MasterData.Table.Columns.Count; ++i)
			{
				string rName_Master = MasterData.Table.Columns[i].ColumnName;   //ﾏｽﾀｰﾌｨｰﾙﾄﾞ名
				string rName_Togo = rName_Master;   // 今回取込み側のフィールド名
				// マスターのフィールド名に対応する都合ﾃｰﾌﾞﾙのﾌｨｰﾙﾄﾞ名
				if ((TogoChngDict.ContainsKey(rName_Master)))
				{
					// Only the togo-side name is remapped; OrgData is read with the togo name and
					// MasterData with the master name.
					rName_Togo = TogoChngDict[rName_Master];
				}

				//ﾏｽﾀｰとOrgさらにTogoの内容が違っている場合
				if (((!AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.TogoTbl).GetField(rName_Togo).isUserField) && (!AlneNix.TextExtensions.In(rName_Togo, hierarchyKeys, "TREE", "SAIKILVL", "TSTATUS", "FLAG", "CID", "NOTE", "SYSNOTE", "INPUTDATE", "INPUTUSER") && OrgData.FieldExist(rName_Togo))))
				{
					// Reached only for togo fields that are not user fields, hierarchy keys or
					// bookkeeping columns, and that exist in OrgData; a field null on both sides
					// is skipped.
					if ((AlneNix.TextExtensions.isNotNull(OrgData.GetVal(rName_Togo)) || AlneNix.TextExtensions.isNotNull(MasterData.GetVal(rName_Master))))
					{
						// A master value that still equals the original means nothing changed
						// upstream, so the incoming value is left as it is.
						if ((UiMessages.ConvS(OrgData.GetVal(rName_Togo)) != UiMessages.ConvS(MasterData.GetVal(rName_Master))))
						{
							// Example: master "A", original "B", incoming "C" for a field in
							// changedFields gives a log line naming the field with "A" and "C"; if
							// incoming were "A", or the field were not in changedFields, the else
							// branch copies "A" into TogoData.
							if (changedFields.Contains(rName_Togo) && UiMessages.ConvS(TogoData.GetVal(rName_Togo)) != UiMessages.ConvS(MasterData.GetVal(rName_Master)))
							{
								changeLog = changeLog + "\r\n" + AlneNix.MessageTranslator.TransMsg(44237) + rName_Togo + "  " + AlneNix.MessageTranslator.TransMsg(44238) + UiMessages.AddDoubleQuotation(UiMessages.ConvS(MasterData.GetVal(rName_Master))) + "  " + AlneNix.MessageTranslator.TransMsg(44239) + UiMessages.AddDoubleQuotation(UiMessages.ConvS(TogoData.GetVal(rName_Togo)));
								//どの項目に違いがあったのか出力してもらうことにする。
								diff = true;
							}
							else
							{
								// Writes through the ref parameter, so the caller's TogoData row
								// now holds the master value.
								TogoData.SetVal(rName_Togo, MasterData.GetVal(rName_Master));
							}
						}
					}
				}
			}
			// The footer is written once per call, after all field lines, with the row's
			// ContractId and the TblName passed in.
			if (diff)
			{
				// 違いが出たら、Code/CIDを報告してもらう
				changeLog = changeLog + "\r\n" + AlneNix.MessageTranslator.TransMsg(44240) + TogoData.ContractId.ToString() + "\r\n" + AlneNix.MessageTranslator.TransMsg(44241) + TblName + "\r\n";
			}
			return true;
		}

		/// <summary>
		///工事区切りによる部材の差を判別する。
		///'**********************************************************************
		///' 項　目          :  都合との違いをチェック
		///' ﾊﾟﾗﾒｰﾀ  :  MasterData            : Master Data
		///'                 :  TogoData              : 今回取込入都合
		///'                 :  OrgData               : 変換前：元ﾃｰﾌﾞﾙ
		///'                 :  TogoChngDict    : 都合と対象テーブル内フィールド名の変換表
		///'                 :  koutNum               : 工事区切り（取込みファイルの16進数の上４桁）
		///'**********************************************************************
		/// </summary>
		/// <param name="MasterData">Master Data</param>
		/// <param name="TogoData">今回取込入都合</param>
		/// <param name="OrgData">変換前：元ﾃｰﾌﾞﾙ</param>
		/// <param name="TogoChngDict">都合と対象テーブル内フィールド名の変換表</param>
		/// <param name="KoutNum">工事区切り（取込みファイルの16進数の上４桁</param>
		public bool HenkouChkKout(AlneNix.DataRowEditor MasterData, ref AlneNix.TogoTable TogoData, AlneNix.TogoTable OrgData, string TblName, System.Collections.Generic.Dictionary<string, string> TogoChngDict = null, int KoutNum = 0)
		{

			// Same entry gates as HenkouChk: only status 2 with exactly one master record is
			// compared; otherwise true is returned with no change.
			if ((TogoData.TransferStatus != 2))
			{
				//未チェック以外はとりわけ処理なし
				return true;
			}

			//ﾏｽﾀｰDBにﾚｺｰﾄﾞが存在しない場合はとりわけ処理なし
			if ((MasterData.RecordCount != 1))
			{
				return true;
			}
			bool diff = false;  //出力してよいかどうか
			if ((TogoChngDict == null))
			{
				TogoChngDict = new System.Collections.Generic.Dictionary<string, string>();
			}
			//マスターテーブルのフィールド名に対しスキャン
			for (int i = 0; i < MasterData.Table.Columns.Count; ++i)
			{
				string rName = MasterData.Table.Columns[i].ColumnName;   //ﾏｽﾀｰﾌｨｰﾙﾄﾞ名
				string rName_Master = rName;   //ﾏｽﾀｰﾌｨｰﾙﾄﾞ名
				string rName_Togo = rName;   // 今回取込み側のフィールド名
				// マスターのフィールド名に対応する都合ﾃｰﾌﾞﾙのﾌｨｰﾙﾄﾞ名
				if ((TogoChngDict.ContainsKey(rName)))
				{
					rName_Togo = TogoChngDict[rName];
					// A mapped name replaces both the togo and the org field name, while
					// MasterData is still read under its own column name rName.
					rName_Master = TogoChngDict[rName];
					// KOUTは網掛けも分離、個別工事区
					if (rName_Togo.StartsWith("KOUT"))
					{
						// Example: a master column mapped to "KOUT" with KoutNum 3 reads and
						// writes the togo field "KOUT3" but compares against the org field "KOUT";
						// with the default KoutNum 0 the name becomes "KOUT0".
						rName_Togo = TogoChngDict[rName] + KoutNum.ToString();
					}
				}

				//ﾏｽﾀｰとOrgさらにTogoの内容が違っている場合
				if (((!AlneNix.AppStartup.Teigi.GetTable(AlneNix.AppStartup.TogoTbl).GetField(rName_Togo).isUserField) && (!AlneNix.TextExtensions.In(rName_Togo, hierarchyKeys, "TREE", "SAIKILVL", "TSTATUS", "FLAG", "CID", "NOTE", "SYSNOTE", "INPUTDATE", "INPUTUSER") && OrgData.FieldExist(rName_Master))))
				{
					// The user-field and exclusion checks use the suffixed togo name, while the
					// existence check uses the unsuffixed org name.
					if ((AlneNix.TextExtensions.isNotNull(OrgData.GetVal(rName_Master)) || AlneNix.TextExtensions.isNotNull(MasterData.GetVal(rName))))
					{
						if ((UiMessages.ConvS(OrgData.GetVal(rName_Master)) != UiMessages.ConvS(MasterData.GetVal(rName))))
						{
							// Unlike HenkouChk, changedFields is not used: a difference is logged
							// only when the incoming value differs from both the original and the
							// master. Example: original "B", master "A", incoming "C" is logged;
							// incoming "B" or "A" is replaced by "A".
							if ((UiMessages.ConvS(OrgData.GetVal(rName_Master)) != UiMessages.ConvS(TogoData.GetVal(rName_Togo)) &&
								UiMessages.ConvS(TogoData.GetVal(rName_Togo)) != UiMessages.ConvS(MasterData.GetVal(rName))))
							{
								changeLog = changeLog + "\r\n" + AlneNix.MessageTranslator.TransMsg(44237) + rName_Togo + "  " + AlneNix.MessageTranslator.TransMsg(44238) + UiMessages.AddDoubleQuotation(UiMessages.ConvS(MasterData.GetVal(rName))) + "  " + AlneNix.MessageTranslator.TransMsg(44239) + UiMessages.AddDoubleQuotation(UiMessages.ConvS(TogoData.GetVal(rName_Togo)));
								//どの項目に違いがあったのか出力してもらうことにする。
								diff = true;
							}
							else
							{
								TogoData.SetVal(rName_Togo, MasterData.GetVal(rName));
							}
						}
					}
				}
			}
			if (diff)
			{
				// 違いが出たら、Code/CIDを報告してもらう
				changeLog = changeLog + "\r\n" + AlneNix.MessageTranslator.TransMsg(44240) + TogoData.ContractId.ToString() + "\r\n" + AlneNix.MessageTranslator.TransMsg(44241) + TblName + "\r\n";
			}
			return true;
		}


		#region "ディベロッパー"

		/// <summary>
		/// ディベロッパー（デバッグ）ボタンを押下した時、
		/// 都合と都合Org ﾃｰﾌﾞﾙ削除
		/// </summary>
		/// <param name="sender">イベント発生源</param>
		/// <param name="e">イベント データ</param>
		public override void On_DebBtn_Click(object sender, System.EventArgs e)
		{
			// Empties both working tables of every row with no confirmation; the togo table is
			// truncated before the org table.
			SqlHelper.Ddl.Table.Truncate(AlneNix.AppStartup.TogoTbl);
			SqlHelper.Ddl.Table.Truncate(AlneNix.AppStartup.TOrgTbl);
		}
		#endregion


		//**********************************************************************
		// 項　目 : [削除ボタンClick]
		// 概　要 : 行と子行を削除
		//**********************************************************************
		private void OnDeleteButtonClick(object sender, System.EventArgs e)
		{
			// The initial Yes is overwritten by the dialog result, which offers All, Yes and
			// Cancel.
			AlneNix.DialogButton answer = AlneNix.DialogButton.Yes;
			answer = UiMessages.MsgBtns(AlneNix.MessageTranslator.TransMsg(44242) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(44243) + "\r\n" + AlneNix.MessageTranslator.TransMsg(44244) + "\r\n" + AlneNix.MessageTranslator.TransMsg(44245) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(44718), new AlneNix.DialogButton[] { AlneNix.DialogButton.All, AlneNix.DialogButton.Yes, AlneNix.DialogButton.Cancel });
			if ((answer == AlneNix.DialogButton.Cancel))
			{
				//何もしないでProcedureを抜ける
				return;
			}
			// For TSTATUS 1 the All/Yes choice is ignored: the row and its descendants are deleted
			// from the database at once instead of being marked.
			if (ActiveData.GetInt("TSTATUS") == 1)
			{
				//要更新（INSERT)の場合は子行は先に削除
				AlneNix.TogoTable levelData = new AlneNix.TogoTable();
				string oyaCondition = "";
				// OYACODEが空の場合の検索条件は”=NULL”ではなく”IS NULL”とします。
				if ((AlneNix.TextExtensions.isNull(ActiveData.OyaCode)))
				{
					// An empty OyaCode needs an IS NULL test because an equality comparison with
					// NULL matches no row.
					oyaCondition = SqlHelper.IsNull("OYACODE");
				}
				else
				{
					oyaCondition = "OYACODE=" + SqlHelper.MojiIns(ActiveData.OyaCode);
				}
				// Selects the SAIKILVL of rows matching this row's CODE, parent code and KEDA,
				// longest first, so deeper levels are deleted before shorter prefixes.
				if (levelData.GetSQL("select SAIKILVL from " + AlneNix.AppStartup.TogoTbl + " where CODE=" + SqlHelper.MojiIns(ActiveData.Code) + " and " + oyaCondition + " and KEDA=" + ActiveData.KBranchNumber + " order by " + SqlHelper.SQL.Len("SAIKILVL") + " desc "))
				{

					do
					{
						// Org rows go first because their CID subquery reads the togo table;
						// deleting togo rows first would leave their org rows behind. The LIKE
						// prefix removes the level itself and every level whose SAIKILVL begins
						// with it.
						SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.TOrgTbl + " where CID in (select CID from " + AlneNix.AppStartup.TogoTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(levelData.GetStr("SAIKILVL") + "%") + ")");
						SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.TogoTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(levelData.GetStr("SAIKILVL") + "%"));
					} while (levelData.Next());
				}
				// After the deletes the view is redisplayed and the method returns, so the TSTATUS
				// marking below is not reached.
				Redisplay(0);
				return;
			}
			if ((answer == AlneNix.DialogButton.All))
			{
				// All sets TSTATUS 3 and Yes sets 4; only ActiveData is changed, and nothing is
				// written to the database in this method.
				ActiveData.SetVal("TSTATUS", 3);
			}
			else if ((answer == AlneNix.DialogButton.Yes))
			{
				ActiveData.SetVal("TSTATUS", 4);
			}
		}


		//**********************************************************************
		// 項　目 : [納期店別出荷エハ。ネ。ーンへ]Click
		// 概　要 : 納期店別出荷エハ。ネ。ーンへの移動
		//**********************************************************************
		private void OnNaviButtonClick(object sender, System.EventArgs e)
		{
			ClickInvoker.FormShow(TogoSearchForm.FormType, null, "", AlneNix.AppStartup.FileLib.fcSTogo, null);
			TogoSearchForm.Instance.BringToFront();
			string OrgStr = BtnKoNavi.Text;
			// The caption shows message 44247 only during the SetLinkedBtn call and is restored
			// right after, so the visible button keeps its original text.
			BtnKoNavi.Text = AlneNix.MessageTranslator.TransMsg(44247);
			TogoSearchForm.Instance.SetLinkedBtn(BtnKoNavi, this);
			BtnKoNavi.Text = OrgStr;
		}

		//**********************************************************************
		// 項　目 : [棚番DLG]表示
		// 概　要 : 
		//**********************************************************************
		private void OnCellMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Acts only when the click lands on a cell with a row index of zero or more and the
			// current cell's column is OYACODE; the click is then passed on to fourthButton as if
			// it were pressed.
			if (((MainDh.Grid.GetCellFromMose(e.X, e.Y) != null && MainDh.Grid.GetCellFromMose(e.X, e.Y).RowIndex >= 0) && ActiveDh.Grid.GetFieldName(MainDh.Grid.CurrentCell.ColumnIndex) == "OYACODE"))
			{
				ClickInvoker.Click(fourthButton, true);
			}
		}

		private void OnSaveButtonClick(object sender, System.EventArgs e)
		{
			string rFlag = "";
			int rCID;
			AlneNix.TogoTable orgData;
			AlneNix.TogoTable cloneData;

			//ﾚｺｰﾄﾞが無い場合はとりわけ処理なしで戻る
			if (ActiveDh.Database.RecordCount < 1)
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(44248));
				return;
			}

			// The CID of the active row is the key for both the org row and the togo row loaded
			// below.
			rCID = ActiveDh.Database.GetInt("CID", ActiveDh.Database.CurrentIndex);
			orgData = new AlneNix.TogoTable();
			cloneData = new AlneNix.TogoTable();
			//都合Orgデータを移行する
			if (!orgData.GetSQL("select * from " + AlneNix.AppStartup.TOrgTbl + " where CID=" + rCID))
			{
				// Without a saved original in the org table there is nothing to restore, so the
				// method stops before asking for confirmation.
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(44249));
				return;
			}

			//最終確認
			if (!(UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(44250))))
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(44251));
				return;
			}

			//ｺﾋﾟｰ先(都合)をｵﾘｼﾞﾅﾙに書き換え有りの場合はOrgからﾊﾟｯｸ
			System.Collections.Generic.List<string> WLst = new System.Collections.Generic.List<string>();
			// WLst is the field list passed to CopyDt2Dt for this row itself; child rows use
			// allFields instead.
			WLst.AddRange(baseFields);
			WLst.Add("FLAG");
			WLst.Add("OYACODE");

			cloneData.GetSQL("select * from " + AlneNix.AppStartup.TogoTbl + " where CID=" + rCID);
			// A row in status 2, 3 or 4 that still has the original parent code takes its status
			// back from the original; otherwise its current status is kept through the copy.
			if (AlneNix.TextExtensions.In(cloneData.TransferStatus, 2, 3, 4) && cloneData.OyaCode == orgData.OyaCode)
			{
				cloneData.TransferStatus = orgData.TransferStatus;
			}
			SqlHelper.CopyDt2Dt(orgData, cloneData, WLst, false, null, true, true);
			// The restored togo row is saved before any rows with the same CODE are processed.
			cloneData.Update(false, "", false, true);


			// Only rows with Flag "C" pass the restore on to every togo row with the same CODE,
			// including this row itself.
			if (cloneData.Flag == "C")
			{
				//Insert の場合
				if (childRecords.GetSQL("select * from " + AlneNix.AppStartup.TogoTbl + " where CODE=" + SqlHelper.MojiIns(cloneData.Code)))
				{

					do
					{
						// orgData is reused for each child's original; a child with no org row is
						// skipped and not updated.
						if (orgData.GetSQL("select * from " + AlneNix.AppStartup.TOrgTbl + " where CID=" + childRecords.ContractId))
						{
							// The row with this row's parent code and KBranchNumber is the row
							// itself and gets WLst; other rows get allFields.
							if (cloneData.OyaCode == childRecords.OyaCode && cloneData.KBranchNumber == childRecords.KBranchNumber)
							{
								//都合（自身）

								//Orgに送る項目に更新不要なパルスがある場合、
								//更新不要のパルスを消してしまう問題を修正
								rFlag = orgData.Flag;
								// The original's Flag is kept in rFlag and written back after the
								// copy, so orgData.Flag ends as it was, whatever the copy does.
								SqlHelper.CopyDt2Dt(orgData, childRecords, WLst, false, null, true, true);
								orgData.Flag = rFlag;
							}
							else
							{
								//都合（子行）
								rFlag = orgData.Flag;
								SqlHelper.CopyDt2Dt(orgData, childRecords, allFields, false, null, true, true);
								orgData.Flag = rFlag;
							}
							//ﾁｪｯｸ状態を変更（未ﾁｪｯｸにするか警告ありを維持させるか）
							if (childRecords.TransferStatus == 2)
							{
								// changedTables is cleared first because CollectChangedTables only
								// adds to it; changedFields is not cleared and keeps collecting
								// names.
								changedTables.Clear();
								CollectChangedTables(childRecords, orgData);
								if ((!changedTables.Contains(AlneNix.AppStartup.PrtsTbl)))
								{
									// A status 2 row whose fields mapped to PrtsTbl match the
									// original drops to 0; otherwise it stays 2.
									childRecords.TransferStatus = 0;
								}
							}
							if (childRecords.TransferStatus == 3)
							{
								changedTables.Clear();
								CollectChangedTables(childRecords, orgData);
								if ((!changedTables.Contains(AlneNix.AppStartup.PrtsTbl)))
								{
									// For status 3, if no PrtsTbl field changed the row takes the
									// original's status; if one did, an original status of 1 gives
									// 1 and any other gives 2. Example: original 0 with a changed
									// parts field yields 2.
									childRecords.TransferStatus = orgData.TransferStatus;
								}
								else if (orgData.TransferStatus == 1)
								{
									childRecords.TransferStatus = 1;
								}
								else
								{
									childRecords.TransferStatus = 2;
								}
							}
							// This check sees the status as set by the blocks above, so a 3 turned
							// into 4 from the original also lands here; only the row itself takes
							// the original's status.
							if (childRecords.TransferStatus == 4)
							{
								if (cloneData.OyaCode == childRecords.OyaCode && cloneData.KBranchNumber == childRecords.KBranchNumber)
								{
									//都合（自身）
									childRecords.TransferStatus = orgData.TransferStatus;
								}
							}
							// Each child row is saved on its own inside the loop.
							childRecords.Update(false, "", false, true);
						}
					} while (childRecords.Next());
				}
			}
			// The view is redisplayed and the end message is shown even when no child rows were
			// processed.
			Redisplay(0);
			UiMessages.MsgS(AlneNix.AppGlobals.EndMsg);
		}
	}
} // namespace OrderEntry
