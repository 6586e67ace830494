/*
 * Deletes the tree node selected in the allocation tree together with its allocation and slip
 * records, and keeps the tree selection and the reference tab grid in step with each other. The
 * delete handler checks the node's order and editor fields, then takes one of three database paths
 * inside a single transaction. That transaction is always closed by EndTrans or by RBTransErr. The
 * two sync handlers share the isSyncing flag, so a selection made by one handler does not echo
 * back through the other. The remaining handlers store the chosen expansion mode, guard toolbar
 * buttons on the reference tab, and dispose components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
	public partial class AllocationTreeForm : DataEntryForm
	{
		#region 部品層の属性
		/// <summary>*UParts層属性
		/// /*ButtonClick
		/// *詳細情報削除
		/// </summary>
		private void DeleteSelectedItem
		(
			object sender,
			EventArgs e
		)
		{
			// 選択ﾉｰﾄﾞなし
			if(allocationTree.SelectedNode == null)
			{
				// Nothing to delete, so the handler stops before any transaction is opened.
				UiMessages.MsgS( MessageTranslator.TransMsg( 698 ) );

				return;
			}

			TreeRecord							rec;

			// From here on the handler works on the TreeRecord kept in the selected node's Tag.
			rec = ( TreeRecord)allocationTree.SelectedNode.Tag;

			// ｾｯﾄ伝ｵｰﾙ以外で製番があるとき
			if(	SystemSettings.OtherSeiban != 2	&&
				TextExtensions.isNotNull( rec.Seiban )	)
			{
				// 画面ｺｰﾄﾞ以外の製番・枝番が利用されている時は、削除をさせない
				if(	( rec.Seiban != EditTreeSeib.Text	||
					rec.BEda.ToString() != EditTreeBEda.Text ) )
				{
					// The delete is refused when the record's Seiban or BEda differs from the
					// editor text boxes. BEda is compared as text, so a BEda of 1 matches only the
					// text "1".
					UiMessages.MsgS( UiMessages.MakeSetteiMsg(	MessageTranslator.TransMsg( 40257 )
										+ "\r\n" +
										MessageTranslator.TransMsg( 40258 ),
											AppStartup.Pipeline.OtherSeiban, true, true ) );
					return;
				}
			}

			// 削除確認ﾒｯｾｰｼﾞ
			if( UiMessages.MsgDlg( MessageTranslator.TransMsg( 10823 )
						   + "\r\n" +
						   rec.Code +
						   " " +
						   rec.Name )	== false )
			{
				// Declining the confirmation leaves the database untouched, because the
				// transaction has not started yet.
				return;
			}

			// Any exception thrown after BeginTrans reaches the catch block, which hands it to
			// RBTransErr under the same transaction label.
			try
			{
				// "部品情報削除"
				SqlHelper.BeginTrans( MessageTranslator.TransMsg( 55327 ), true );

				//ｼﾞｬｰﾅﾙ書き込み
				AppStartup.Log.Write( -1, MessageTranslator.TransMsg( 45909 ) , "", MessageTranslator.TransMsg( 2312 ) + rec.Seiban + " " + MessageTranslator.TransMsg( 43033 ) + rec.BEda.ToString() + MessageTranslator.TransMsg( 6 ) + rec.POrder + " " + MessageTranslator.TransMsg( 56 ) + rec.PEda.ToString(), false );
				// 文章が長いので分割

				string								checkMsg;

				// This message is built once because all three delete paths use it for their
				// picked-quantity error.
				checkMsg = MessageTranslator.TransMsg( 53571 ) + "\r\n" +
					MessageTranslator.TransMsg( 53430 );
				// ｾｯﾄ伝で定納
				if(	TextExtensions.In( rec.DoSeiban	,	new int[]{ 2 } )	&&
					rec.KB == 1						)
				{
					// The path for a DoSeiban of 2 with a KB of 1 locks every row of the record's
					// own order and branch. It then works from the slip row for that order.
					SqlHelper.LockWithPOrderAll( rec.POrder, rec.PEda, true );

					SlipTable				sqb;

					sqb = new SlipTable();

					if(	sqb.GetSQL(
						"select * from " + AppStartup.SlipTbl +
						" where " + SqlHelper.MakePOrderEKStr( rec.POrder, rec.PEda, 0, "" )
									, false, null ) )
					{
						TSlipRc							slipRec;

						// 親の情報
						if( allocationTree.SelectedNode.Parent != null )
						{
							TreeRecord					parentRec;

							parentRec = ( TreeRecord)allocationTree.SelectedNode.Parent.Tag;

							string
								flt;

							// The filter selects the allocation rows under the parent's order and
							// this code that point at the child's order.
							flt = SqlHelper.MakePOrderECodeStr(	parentRec.POrder, parentRec.PEda, rec.Code, "" ) +
								" and " + SqlHelper.MakeIPOrderEStr( rec.POrder, rec.PEda, "" );

							// Rows that have already been picked stop the delete.
							if(	SqlHelper.GetDcm(	"Select PICKVOL from " + AppStartup.HikiTbl +
											" where " + flt ) > 0	)
							{
								AppStartup.Err.Exit(	checkMsg + "\r\n" +
												"\r\n" +
												SqlHelper.MakeCodePOrderEMsg(	rec.Code	,
																		rec.POrder	,
																		rec.PEda ) +
												"\r\n" +
												MessageTranslator.TransMsg( 39903 ) + parentRec.Code + MessageTranslator.TransMsg( 8766 ) + parentRec.POrder + MessageTranslator.TransMsg( 16480 ) + parentRec.PEda.ToString());
							}

							// Allocation rows are deleted here only when the slip's ActualQuantity
							// is 0. Otherwise they are left for the close processing below.
							if( sqb.ActualQuantity == 0 )
							{
								SqlHelper.ExeSQL( "delete from " + AppStartup.HikiTbl + " where " + flt );
							}
						}

						// 全てのﾚｺｰﾄﾞ
						slipRec = sqb.All;

						if( TextExtensions.In( rec.DoSeiban, AppGlobals.fbs_SeibanSet ) )
						{
							if( hikiateEngine == null ){ hikiateEngine = new AllocationManager( SystemSettings ); }

							TSlipRc				hiks	= slipRec;
							// The allocation quantity passed to MentSeibAllPOrder is set from the
							// slip's TJitu value.
							hiks.KVol = slipRec.TJitu;

							string				smsg="";

							hikiateEngine.MentSeibAllPOrder(
								slipRec, hiks, null, ref smsg,
								false	,
								true	,
								false	,
								false	,
								true	,
								false);
						}

						//	クローズ処理
						if( closeOperations == null ){ closeOperations = new AlneNix.SlipProcessor( SystemSettings ); }

						// The close step runs after the allocation maintenance and before the node
						// is removed, so the redisplay reflects the closed slip.
						closeOperations.CloseShori( slipRec, true, true, true, false
										, new TSlipRc(), false, false, false, true, false );

						// 親とそこに登録されている全てのﾚｺｰﾄﾞを削除
						allocationTree.SelectedNode.Remove();

						// 再表示
						Redisplay( 0 );
					}
					else
					{
						// When no slip row exists, the transaction is ended here and the handler
						// returns. Without this, the transaction would be left open.
						UiMessages.MsgS( MessageTranslator.TransMsg( 40259 ) );
						SqlHelper.EndTrans( MessageTranslator.TransMsg( 55327 ) );		// "部品情報削除"
						return;
					}
				}

				// ｾｯﾄ伝で納品ﾁｪｯｸ
				else if(	TextExtensions.In( rec.DoSeiban	,	new int[]{ 4 } )	&&
							rec.KB == 1								)
				{
					// The path for a DoSeiban of 4 with a KB of 1 locks by the record's own order.
					// It then looks up the single allocation row under the parent.
					SqlHelper.LockWithPOrderAll( rec.POrder, rec.PEda, true );

					TreeRecord							parentRec;

					parentRec = new TreeRecord();

					// 親の情報
					if( allocationTree.SelectedNode.Parent != null )
					{
						parentRec = ( TreeRecord)allocationTree.SelectedNode.Parent.Tag;
					}

					if(TextExtensions.isNull(parentRec.POrder))
					{
						UiMessages.MsgS( MessageTranslator.TransMsg( 46292 ));
					}

					HikiTable				sqb;
					sqb = new HikiTable();

					// The lookup narrows by the parent's order and branch, the code, the Seiban
					// and BEda typed in the editors, and the child's order.
					if(	sqb.GetSQL(	"select * from " + AppStartup.HikiTbl
									+ " where PORDER=" + SqlHelper.MojiIns( parentRec.POrder )
									+ " and PEDA=" + parentRec.PEda.ToString()
									+ " and CODE=" + SqlHelper.MojiIns( rec.Code )
									+ " and SEIBAN=" + SqlHelper.MojiIns( EditTreeSeib.Text )
									+ " and BEDA=" + SqlHelper.MojiIns( EditTreeBEda.Text )
									+ " and " + SqlHelper.MakeIPOrderEStr( rec.POrder, rec.PEda, "" ), false, null ) )
					{
						// Rows with an actual quantity or a picked quantity stop the delete.
						if( sqb.ActualQuantity > 0 )
						{
							AppStartup.Err.Exit( MessageTranslator.TransMsg( 46293 )
										+ "\r\n"
										+ SqlHelper.MakeCodePOrderEMsg(	rec.Code	,
																rec.POrder	,
																rec.PEda ) );
						}

						if( sqb.PickVol > 0 )
						{
							AppStartup.Err.Exit(	checkMsg + "\r\n" + "\r\n" +
											SqlHelper.MakeCodePOrderEMsg(	rec.Code	,
																	rec.POrder	,
																	rec.PEda ) +
											"\r\n" +
											MessageTranslator.TransMsg( 39903 ) + parentRec.Code + MessageTranslator.TransMsg( 8766 ) + parentRec.POrder + MessageTranslator.TransMsg( 16480 ) + parentRec.PEda.ToString());
						}

						//IS引当からセット引当を削除します
						THikiRc				ihk;
						ihk = sqb.All;

						THikiRc				shik;
						shik = new THikiRc();

						if( hikiateEngine == null ){ hikiateEngine = new AllocationManager( SystemSettings ); }

						bool				hikiResult;

						// MentSeibHiki receives the found row and a fresh, empty THikiRc before
						// the row itself is deleted.
						hikiateEngine.MentSeibHiki( sqb	,
								ihk	,
								shik	,
								out hikiResult	,
								false );

						// 引当のﾚｺｰﾄﾞの削除のみを行う
						sqb.Delete( true, false, true );
						// Post writes the deletion. LoadSearchResults then rebuilds the view from
						// the database, instead of removing the node directly.
						sqb.Post( true, false, true );
						LoadSearchResults( sender, e );
					}
					else
					{
						//見つからなかったらエラー
						AppStartup.Err.Exit( MessageTranslator.TransMsg( 44657 )
									+	"\r\n"
									+	SqlHelper.MakeCodePOrderEMsg( rec.Code	,
															parentRec.POrder,
															parentRec.PEda ) );
					}
				}

				// 親があるとき
				else if( allocationTree.SelectedNode.Parent != null )
				{
					// 先頭子部品以外なら、発注情報は使用しない
					if( rec.KB != 1 )
					{
						// Only the row with a KB of 1 keeps its order fields. For other rows the
						// order and branch are cleared before the filter and the slip lookup below
						// are built.
						rec.POrder = "";
						rec.PEda = 0;
					}

					TreeRecord							parentRec;
					parentRec = ( TreeRecord)allocationTree.SelectedNode.Parent.Tag;

					// A KB of 0 or more locks by the parent's order. A negative KB locks by code.
					if( rec.KB >= 0 )
					{
						SqlHelper.LockWithPOrderAll( parentRec.POrder, parentRec.PEda, true );
					}
					else
					{
						SqlHelper.LockWithCode( rec.Code, true );
					}

					string		flt;

					flt = SqlHelper.MakePOrderECodeStr(	parentRec.POrder, parentRec.PEda, rec.Code, "" ) +
						" and " + SqlHelper.MakeIPOrderEStr( rec.POrder, rec.PEda, "" );

					if( TextExtensions.isNull( rec.POrder ) )
					{
						// Without an order, the allocation row is matched by its KVOL as well.
						flt += " and KVOL=" + SqlHelper.KakkoF( rec.KVol );
					}

					decimal?							vol;
					string								sek;
					int									bda;

					HikiTable							ihkRecod;
					ihkRecod = new HikiTable();

					vol = null;
					sek = "";
					bda = 0;

					if( ihkRecod.GetSQL( "select * from " + AppStartup.HikiTbl +
										" where " + flt, false, null ) )
					{
						if( ihkRecod.ActualQuantity > 0 )
						{
							AppStartup.Err.Exit( MessageTranslator.TransMsg( 40260 ) );
						}

						// ﾋﾟｯｸされているとき
						if(	ihkRecod.PickVol > 0 )
						{
							AppStartup.Err.Exit(	checkMsg + "\r\n" +
											"\r\n" +
											SqlHelper.MakeCodePOrderEMsg(	rec.Code	,
																	rec.POrder,
																	rec.PEda ) +
											"\r\n" +
											MessageTranslator.TransMsg( 39903 ) + parentRec.Code + MessageTranslator.TransMsg( 8766 ) + parentRec.POrder + MessageTranslator.TransMsg( 16480 ) + parentRec.PEda.ToString());
						}

						// The quantity, Seiban and BEda are read before the row is deleted, so
						// they can be passed on to the allocation release. If no row was found,
						// they keep their initial values.
						vol = ihkRecod.KeyVolume;
						sek = ihkRecod.Seiban;

						bda = ihkRecod.BEda;

						// 削除
						ihkRecod.Delete( true, false, true );
					}

					SlipTable                  sqb;
					sqb = new SlipTable();

					if(	sqb.GetSQL(	"select * from " + AppStartup.SlipTbl + 
									" where " + SqlHelper.MakePOrderEKStr( rec.POrder, rec.PEda, 0, "" ), false, null ) )
					{

						if( hikiateEngine == null ){ hikiateEngine = new AllocationManager( SystemSettings ); }

						// The release runs only when a slip exists for the record's order and
						// branch.
						hikiateEngine.KaijyoHikiateByPOrder(
							rec.POrder, rec.PEda		,
							AllocationManager.TKaijyoMode.Full2	,
							vol, sek, bda, 0, 0		);
					}
					LoadSearchResults( sender, e );
				}
				// 何も見つからないとき
				else
				{
					// No branch applies, so the transaction is ended before returning.
					UiMessages.MsgS( MessageTranslator.TransMsg( 40261 ) );
					SqlHelper.EndTrans( MessageTranslator.TransMsg( 55327 ) );		// "部品情報削除"
					return;
				}

				// This EndTrans closes the transaction for the three paths that did not return
				// early.
				SqlHelper.EndTrans( MessageTranslator.TransMsg( 55327 ) );		// "部品情報削除"
			}
			catch( Exception ex )
			{
				SqlHelper.RBTransErr( MessageTranslator.TransMsg( 55327 ), ex );	// "部品情報削除"
			}
		}
		#endregion 部品層の属性


		#region プロセス層の属性

		/// <summary>*UProcess層属性
		/// /*ButtonClick
		/// *情報編集ｺﾒﾝﾄ属性
		/// </summary>
		private void SyncEditorsFromTree
		(
			object sender	,
			EventArgs e
		)
		{
			// 表示用製番・表示用枝番
			CmbSeiban00.Text	= EditTreeSeib.Text;
			// The tree editors' Seiban and BEda are copied into the display fields.
			EditEda00.Text		= EditTreeBEda.Text;

			subLoaded = false;
		}
		/// <summary>*UProcess層属性
		/// /*AfterSelect
		/// *詳細情報のｼﾝｸﾛ
		/// </summary>
		private void LocateSelectedInSub
		(
			object sender	,
			TreeViewEventArgs e
		)
		{
			// 再帰呼出し時は、実行しない
			if(	isSyncing == false												&&
				allocationTree.SelectedNode != null											&&
				allocationTree.SelectedNode.Tag is TreeRecord	&&
				TabCntMain.SelectedTab == TabSub						)
			{
				// The flag stays set while the grid is repositioned, so the grid's own change
				// event cannot reselect in the tree.
				isSyncing = true;

				TreeRecord							rec;

				rec = ( TreeRecord)allocationTree.SelectedNode.Tag;

				if( rec.KB == 1 )
				{
					// A KB of 1 is located by order, branch and code. Any other KB is located by
					// its negated value, so a KB of -7 locates 7.
					SubDh.Grid.LocatePEC( rec.POrder, rec.PEda, rec.Code );
				}
				else
				{
					SubDh.Grid.LocateHID( -rec.KB );
				}

				isSyncing = false;
			}
		}
		/// <summary>*UProcess並列層属性
		/// *上層から探して、該当する発注明細を選択する
		/// </summary>
		private void SelectNodeByKey
		(
			TreeNode				node		,
			string					pOrder	,
			int						pEda	,
			string					code
		)
		{
			// The search is depth-first. A node whose Tag is not a TreeRecord ends the search
			// below it. After a match the search does not descend further but keeps scanning
			// siblings, so a later match can override the selection.
			if( node.Tag is TreeRecord )
			{
				TreeRecord				rec;

				rec = ( TreeRecord)node.Tag;

				if(	rec.POrder == pOrder	&&
					rec.PEda == pEda		&&
					rec.Code == code		)
				{
					allocationTree.SelectedNode = node;
				}
				else
				{
					foreach( TreeNode child in node.Nodes )
					{
						SelectNodeByKey( child, pOrder, pEda, code );
					}
				}
			}
		}
		/// <summary>*UProcess並列層属性
		/// *上層から探して、該当する引当を選択する
		/// </summary>
		private void SelectNodeByKb
		(
			TreeNode				node	,
			int						hid
		)
		{
			if( node.Tag is TreeRecord )
			{
				TreeRecord				rec;

				rec = ( TreeRecord)node.Tag;

				// A match needs KB equal to minus hid, which mirrors LocateHID. For example, a hid
				// of 5 selects the node whose KB is -5.
				if( rec.KB == -hid )
				{
					allocationTree.SelectedNode = node;
				}
				else
				{
					foreach( TreeNode child in node.Nodes )
					{
						SelectNodeByKb( child, hid );
					}
				}
			}

		}
		/// <summary>*UProcess層属性
		/// *参照Tabからの同期
		/// </summary>
		private void SelectNodeFromSubData
		(
			object sender	,
			EventArgs e
		)
		{
			// 再帰呼出し時は、実行しない
			if(		isSyncing == false							&&
					SubData.ExistRecord	&&
					allocationTree.TopNode != null					)
			{
				// Setting SelectedNode raises AfterSelect. The flag keeps LocateSelectedInSub from
				// moving the grid back.
				isSyncing = true;

				if( SubData.GetInt( "KB" ) == 1 )
				{
					// The search starts at TopNode, so it covers that node and its descendants. A
					// KB of 1 is matched by Code; other rows are matched by KCode.
					SelectNodeByKey(	allocationTree.TopNode, SubData.POrder, SubData.ProcessBranch, SubData.Code );
				}
				else
				{
					SelectNodeByKey(	allocationTree.TopNode, SubData.POrder, SubData.ProcessBranch, SubData.KCode );
				}
				isSyncing = false;
			}
		}
		#region menuｶﾗｰ変更
		/// <summary>*UProcess層属性
		/// /*Click
		/// *必須項目ｶﾗｰ表示変更
		/// </summary>
		public override void On_MenuColorRequiredField_Click
		(
			object				sender,
			EventArgs				e
		)
		{
			base.On_MenuColorRequiredField_Click( sender, e );

			// Change is read after the base handler has run.
			if( Change )
			{
				ManufactureDataHandler.SetRequiredColor( false );
			}
			else
			{
				ManufactureDataHandler.SetRequiredColorOff();
			}
		}
        #endregion menuｶﾗｰ変更
        private void SetSeibanTenkaiMode(MacroMenuItem item)
        {
            // The selected mode is stored in modeSelector.Tag. An item that matches none of the
            // three entries leaves the Tag unchanged.
            if (item == noHikiateSeibanTenkaiItem)
            {
                modeSelector.Tag = TSeibanTenkaiMode.NoHikiateSeibanTenkai;
                return;
            }
            if (item == normalSeibanTenkaiItem)
            {
                modeSelector.Tag = TSeibanTenkaiMode.NormalSeibanTenkai;
                return;
            }
            if (item == manualSeibanTenkaiItem)
            {
                modeSelector.Tag = TSeibanTenkaiMode.ManualSeibanTenkai;
            }
        }
        private void OnSeibanTenkaiItemClick(object sender, EventArgs e)
        {
            // The mode is stored first, then the caption and check mark are updated, and finally
            // the toolbar is re-sorted.
            this.SetSeibanTenkaiMode((MacroMenuItem)sender);
            this.modeSelector.Text = ((MacroMenuItem)sender).Text;
            this.CheckOnlyMenuItem((MacroMenuItem)sender, this.modeSelector);
            ClickInvoker.SortToolBar(this, this.PnlHeader);
        }
        #region ]タブで画面作成ボタン無効
        /// <summary>*UProcess層属性
        /// *][画面作成ボタン無効
        /// </summary>
        public override void On_BtnAll_Click
		(
			object				sender,
			EventArgs				e
		)
		{
			// 参照タブで情報ﾚｺｰﾄﾞがないとき
			if(	TabCntMain.SelectedTab == TabSub	&&
				MainData.ExistRecord == false		)
			{
				// On the reference tab without a MainData record, the base action is skipped and a
				// message is shown instead.
				UiMessages.MsgS( MessageTranslator.TransMsg( 42246 ) );
				return;
			}

			base.On_BtnAll_Click( sender, e );
		}
		/// <summary>*UProcess層属性
		/// *][再表示ボタン無効
		/// </summary>
		public override void On_BtnSaihyouji_Click
		(
			object				sender,
			EventArgs					e
		)
		{
			// 参照タブで情報ﾚｺｰﾄﾞがないとき
			if(	TabCntMain.SelectedTab == TabSub	&&
				MainData.ExistRecord == false		)
			{
				// This applies the same reference-tab guard as the create button, here for
				// redisplay.
				UiMessages.MsgS( MessageTranslator.TransMsg( 42246 ) );
				return;
			}

			base.On_BtnSaihyouji_Click( sender, e );
		}
		#endregion ]タブで画面作成ボタン無効


		#endregion プロセス層の属性

		/// <summary>
		/// 使用中のﾘｿｰｽをすべて解放する。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit dispose, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	}
}
