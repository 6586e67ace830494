/*
 * Recalculates a product's projected stock from its per-category records and writes the result
 * back, alongside menu handlers that re-label the period grid for an off-day calendar, bulk-insert
 * category-15 rows and regenerate seiban records. CalcZaikFromSeik runs inside one transaction: it
 * locks the code, reads the category records, optionally sums other departments' rows into them,
 * adds the category-14 figures into LZA, calls MrpPlanner.CalcZaikFromSeik0 and stores the result
 * as the category-9 row. The three AddSkubu15 handlers share one shape: confirm, open a
 * transaction, lock, run an INSERT…SELECT guarded by NOT EXISTS, end the transaction and report
 * the row count. Running them again adds no duplicate category-15 row for a CODE/BUMO pair.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
	// ・製品連結在庫予定表
	public partial class MrpForm : DataEntryForm
	{
        /// <summary>
        /// Db supplies the code, department and next department unless the item master's DoMultiple
        /// is nonzero and in NotMultiHikiSet, in which case the master's own values are used.
        /// OkureMusiMode skips the category 2 and 4 reads and is passed on to CalcZaikFromSeik0.
        /// </summary>
        public void CalcZaikFromSeik(DataRowEditor Db, bool OkureMusiMode)
        {
            // Reads, calculation and write share the transaction opened under message 40061. Any
            // exception goes to RBTransErr under the same message.
            try
            {
                // ・トランザクション開始
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(40061), true);

                // ・品目コードをロックする
                SqlHelper.LockWithCode(Db.Code, true);

                MrpPlanner C = new MrpPlanner();
                // Records that are never read below keep this initial state when passed to the
                // calculation: ZAIKO and WORK always, and KTZA and CHZA in OkureMusiMode.
                TSeikRc SK = new TSeikRc(0);
                TSeikRc ZA = new TSeikRc(0);
                TSeikRc LZA = new TSeikRc(0);
                TSeikRc KTZA = new TSeikRc(0);
                TSeikRc CHZA = new TSeikRc(0);
                TSeikRc ZAIKO = new TSeikRc(0);
                TSeikRc KAKU = new TSeikRc(0);
				TSeikRc OYAK = new TSeikRc(0);
				TSeikRc WORK = new TSeikRc(0);

                // ・品目情報を取得
                TItemMemoryRc ItM = default(TItemMemoryRc);
                SqlHelper.GetItemRc(Db.Code, "", ref ItM, "", true);

                // ・計算用のコードと部門をセット
                string KeisanCode;
                string KeisanBumo;
				string KeisanNextBumo;
                // The same test is repeated before the department summing, so summing happens
                // exactly when the master's code and department are the ones being calculated.
                if (TextExtensions.In(ItM.DoMultiple, AppGlobals.NotMultiHikiSet) && ItM.DoMultiple != 0)
                {
                    KeisanCode = ItM.Code;
                    KeisanBumo = ItM.Bumo;
                    KeisanNextBumo = ItM.NextBumo;
                }
                else
                {
                    KeisanCode = Db.Code;
                    KeisanBumo = Db.Bumo;
                    KeisanNextBumo = Db.NextBumo;
                }

                // ・区分0のレコードを取得する
                SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 0, ref SK, true, true);

                // ・区分2,4,3のレコードを取得
                if (!OkureMusiMode)
                {
                    SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 2, ref KTZA, false, true);
					SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 4, ref CHZA, false, true);
                }
				// LZA is read in both modes because the category-14 figures are added into it
				// below.
				SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 3, ref LZA, false, true);

                // ・区分6のレコードを取得
                SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 6, ref KAKU, false, true);

                // ・区分7のレコードを取得
                SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 7, ref ZA, false, true);

                // ・工程在庫数(区分14)を取得
                bool HasKotei = SqlHelper.GetSeikRc(KeisanCode, KeisanBumo, KeisanNextBumo, 14, ref OYAK, false, true);

                // Assigned only through the out parameter of CalcZaikFromSeik0.
                TSeikRc Res;

                // ・同じコードの他部門分を合算する
				if (TextExtensions.In(ItM.DoMultiple, AppGlobals.NotMultiHikiSet) && ItM.DoMultiple != 0)
                {
					// Lists every item-table row with the same code but a different department.
					// The do/while handles the first row before calling Next.
					ItemTable Qy = new ItemTable();
                    Qy.GetSQL(" select CODE,BUMO,NEXTBUMO from " + AppStartup.ItemTbl
                             + " where CODE= " + SqlHelper.MojiIns(KeisanCode)
                             + " and BUMO<> " + SqlHelper.MojiIns(KeisanBumo)
                             , false, null);

                    // These buffers are reused for every department row. In OkureMusiMode KTZASub
                    // and CHZASub are never read, so their initial values are what gets added.
                    TSeikRc SKSub = new TSeikRc(0);
					TSeikRc KTZASub = new TSeikRc(0);
					TSeikRc CHZASub = new TSeikRc(0);

                    // ・開始日を検索
                    bool KadoK;
                    // Summing starts at this period index and runs to Maxb, so earlier periods
                    // keep only the calculating department's own values. For example, with
                    // ZanStartNr 3 and Maxb 5, only PV3 to PV5 accumulate.
                    int ZanStartNr = UiMessages.CaleFindStartNr(AppGlobals.Today19S, 2, out KadoK);

                    do
                    {
                        if (SqlHelper.GetSeikRc(Qy.Code, Qy.Bumo, Qy.NextBumo, 0, ref SKSub, false, true))
                        {
                            if (!OkureMusiMode)
                            {
                                SqlHelper.GetSeikRc(Qy.Code, Qy.Bumo, Qy.NextBumo, 2, ref KTZASub, false, true);
                                SqlHelper.GetSeikRc(Qy.Code, Qy.Bumo, Qy.NextBumo, 4, ref CHZASub, false, true);
                            }
                            // Recover is added once for each department whose category-0 record
                            // was found. It is not limited to the period range.
                            SK.Recover += SKSub.Recover;
                            for (int j = ZanStartNr; j <= AppGlobals.Maxb; j++)
                            {
                                SK.PV[j] += SKSub.PV[j];
								KTZA.PV[j] += KTZASub.PV[j];
								CHZA.PV[j] += CHZASub.PV[j];
                            }
                        }
                    } while (Qy.Next());
                }

				// HasKotei is the return value of the category-14 read, so the adjustment runs
				// only when that record was found.
				if (HasKotei)
                {
                    // ・工程在庫数を加味
                    int KotK = SK.SelectKaku(ItM.FixedPeriod);
                    bool KadoG;
                    // KotK is a period index chosen by SelectKaku from FixedPeriod. It is turned
                    // into a date through its "PV" column name and then back into a period index
                    // using direction -1.
                    int KotKFindStart = UiMessages.CaleFindStartNr(UiMessages.GetDateFromPV("PV" + KotK.ToString()), -1, out KadoG);

					// Shifts that period by minus the item's Lead on the department's calendar and
					// adds one. If the shift yields 7, addition starts at PV8. If the result
					// exceeds Maxb, nothing is added.
					int KotKNyuSG =	UiMessages.CaleOiageDenp(	KotKFindStart, -ItM.Lead, SqlHelper.GetCaleNo(SK.Bumo) ) + 1;
                    for (int j = KotKNyuSG; j <= AppGlobals.Maxb; j++) {
                        // The figures go into LZA rather than SK, so they reach the calculation
                        // through its LZA argument.
                        LZA.PV[j] += OYAK.PV[j];
                    }
                }

                // ・在庫数を計算
				C.CalcZaikFromSeik0(false, SK, ZAIKO, KAKU, WORK, ZA, LZA, KTZA, CHZA, out Res, 0, OkureMusiMode);

                // ・計算結果を更新または追加
                SeikTable W = new SeikTable();
                // Looks for an existing category-9 row under the calculation key. If it is found,
                // Res overwrites it and is pushed to both SeikMemory and OrgSeikMemory.
                if (W.GetSQL(" select * from " + AppStartup.SeikTbl
                          + " where CODE= " + SqlHelper.MojiIns(KeisanCode)
                          + " and BUMO= " + SqlHelper.MojiIns(KeisanBumo)
          				  + " and NEXTBUMO = " + SqlHelper.MojiIns(KeisanNextBumo)
                          + " and SKUBU=9 ", false, null))
                {
                    W.Put(Res, 0);
                    W.Post(true, false, true);
                    AppStartup.MonitorLib.SeikMemory.PutSeikMemory(Res);
                    AppStartup.MonitorLib.OrgSeikMemory.PutSeikMemory(Res);
                }
				else if ( TextExtensions.In( ItM.DoSeiban, AppGlobals.f0_SeibanSet ) )
                {
                    // A new row is inserted only when DoSeiban is in f0_SeibanSet, and this path
                    // refreshes only OrgSeikMemory. Otherwise nothing is written, but the
                    // transaction still ends normally.
                    W.Insert(Res);
                    AppStartup.MonitorLib.OrgSeikMemory.PutSeikMemory(Res);
                }

                // ・トランザクション終了
                SqlHelper.EndTrans(MessageTranslator.TransMsg(40061));
            }
            catch (Exception Exc)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(40061), Exc);
            }
        }

		// ・休日カレンダーを適用して列見出しを更新する
		public override void BtnJyokuTekiyou_Click(object sender, EventArgs e)
		{
			// The base handler always runs, even when the calendar number below turns out
			// unchanged.
			base.BtnJyokuTekiyou_Click(sender, e);

			// Headers are rebuilt only when the entered calendar number is a non-empty integer
			// that differs from the current OffdayCaleNo.
			if (TextExtensions.isNull(EdtCaleNum._StrVal) || !UiMessages.IsInt(EdtCaleNum._StrVal) || SystemSettings.OffdayCaleNo == UiMessages.ConvI(EdtCaleNum._StrVal))
			{
				return;
			}

			SystemSettings.OffdayCaleNo = UiMessages.ConvI(EdtCaleNum._StrVal);

			// Both StartEvent flags are saved and set false during the rebuild, then restored in
			// finally even when an error is shown.
			bool offMainEvent	= MainDh.StartEvent;
			bool offSubEvent	= false;

			try
			{
				MainDh.StartEvent = false;
				// Every SubDh access is guarded by Opt.Heijyun, so SubDh is touched only when that
				// option is on.
				if (AppStartup.Opt.Heijyun)
				{
					offSubEvent = SubDh.StartEvent;
					SubDh.StartEvent = false;
				}

				String s = "";
				int i = 1;
				// Period i maps to grid column i + FixCol - 1. With FixCol 3, period 1 is column
				// 3.
				for (; i <= AppGlobals.Maxb; ++i)
				{
					s = UiMessages.ShowDateFormatMDS(UiMessages.GetDate(i));
					// A GetCDays result of 0 marks an off day. Its header turns red, its width
					// becomes HdyWidth, and the label is shortened with CutStr or LastStr
					// depending on YMDFormat.
					if (UiMessages.GetCDays(SystemSettings.OffdayCaleNo, i) == 0)
					{
						if (SystemSettings.YMDFormat == 1)
						{
							s = UiMessages.CutStr(2, ref s);
						}
						else
						{
							s = UiMessages.LastStr(s, 2);
						}
						MainDh.Grid.Columns[i + MainDh.FixCol - 1].HeaderCell.Style.BackColor = Color.Red;
						MainDh.Grid.Columns[i + MainDh.FixCol - 1].Width = HdyWidth;
                        if (AppStartup.Opt.Heijyun)
						{
							SubDh.Grid.Columns[i + SubDh.FixCol - 1].HeaderCell.Style.BackColor = Color.Red;
							SubDh.Grid.Columns[i + SubDh.FixCol - 1].Width = HdyWidth;
						}
					}
					else
					{
						// Other days reset to the default header colour and WdyWidth, undoing any
						// earlier off-day styling.
						MainDh.Grid.Columns[i + MainDh.FixCol - 1].HeaderCell.Style.BackColor = Color.Empty;
						MainDh.Grid.Columns[i + MainDh.FixCol - 1].Width = WdyWidth;
                        if (AppStartup.Opt.Heijyun)
						{
							SubDh.Grid.Columns[i + SubDh.FixCol - 1].HeaderCell.Style.BackColor = Color.Empty;
							SubDh.Grid.Columns[i + SubDh.FixCol - 1].Width = WdyWidth;
						}
					}

					MainDh.Grid.Columns[i + MainDh.FixCol - 1].HeaderText = s;
                    if (AppStartup.Opt.Heijyun)
					{
						SubDh.Grid.Columns[i + SubDh.FixCol - 1].HeaderText = s;
					}
				}
				// Redisplay runs while events are still off, before the finally block restores
				// them.
				Redisplay(0);
			}
			catch (Exception Exc)
			{
				// Errors are shown under message 45719 and not rethrown.
				AppStartup.Err.Show(MessageTranslator.TransMsg(45719), Exc, 0);
			}
			finally
			{
				MainDh.StartEvent = offMainEvent;
				if (AppStartup.Opt.Heijyun)
				{
					SubDh.StartEvent = offSubEvent;
				}
			}
		}

        /// <summary>
        /// Targets items whose head DOSEIBAN is 2 or 4 and whose FIXLEVEL is above 0, and which
        /// lack a category-15 row for the same CODE and BUMO. The lock uses the same filter, so the
        /// locked set matches the inserted set.
        /// </summary>
        void AddSkubu15ForFixedItems(object sender, EventArgs e)
        {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45785))) return;

            try
            {
                // ・トランザクション開始
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(45786), true);

                // ・対象品目をロック
                SqlHelper.LockWithAllHead("where CODE in(select i.CODE from " + AppStartup.ItemTbl + " i left join " + AppStartup.HeadTbl + " h on i.CODE=h.CODE where h.DOSEIBAN in(2,4) and i.FIXLEVEL>0 and not exists(select * from " + AppStartup.SeikTbl + " s where s.CODE=i.CODE and s.BUMO=i.BUMO and s.SKUBU=15))", true, "", false);

                // After CODE, BUMO, NEXTBUMO and the literal 15, DateUserVal must supply the two
                // values for INPUTDATE and INPUTUSER in the insert column list.
                string SqlInsert = "select i.CODE,i.BUMO,i.NEXTBUMO,15"+SqlHelper.DateUserVal(false)
                    + " from " + AppStartup.ItemTbl+" i"
                    + " left join "+AppStartup.HeadTbl+" h on i.CODE=h.CODE"
                    + " where h.DOSEIBAN in(2,4) and i.FIXLEVEL>0"
                    + " and not exists(select * from "+AppStartup.SeikTbl+" s where s.CODE=i.CODE and s.BUMO=i.BUMO and s.SKUBU=15)"
                    ;

                int RecCnt = SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.SeikTbl + " (CODE,BUMO,NEXTBUMO,SKUBU,INPUTDATE,INPUTUSER) " + SqlInsert,true);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(45786));
                UiMessages.MsgEnd(RecCnt, null);
            }
            catch (DbOperationException Exc)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(45786), Exc);
            }
        }

        /// <summary>
        /// Same flow as the fixed-item handler, but it selects DOSEIBAN 2 with OYAK 0, or DOSEIBAN
        /// 4, with no FIXLEVEL test.
        /// </summary>
        void AddSkubu15ForSingleItems(object sender, EventArgs e)
        {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45787))) return;

            try
            {
                // ・トランザクション開始
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(45786), true);

                // ・対象品目をロック
                SqlHelper.LockWithAllHead("where CODE in(select i.CODE from " + AppStartup.ItemTbl + " i left join " + AppStartup.HeadTbl + " h on i.CODE=h.CODE where ((h.DOSEIBAN=2 and h.OYAK=0) or h.DOSEIBAN=4) and not exists(select * from " + AppStartup.SeikTbl + " s where s.CODE=i.CODE and s.BUMO=i.BUMO and s.SKUBU=15))", true, "", false);

                string SqlInsert = "select i.CODE,i.BUMO,i.NEXTBUMO,15" + SqlHelper.DateUserVal(false)
                   + " from " + AppStartup.ItemTbl + " i"
                   + " left join " + AppStartup.HeadTbl + " h on i.CODE=h.CODE"
                   + " where ((h.DOSEIBAN=2 and h.OYAK=0) or h.DOSEIBAN=4)"
                   + " and not exists(select * from " + AppStartup.SeikTbl + " s where s.CODE=i.CODE and s.BUMO=i.BUMO and s.SKUBU=15)"
                   ;

                int RecCnt = SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.SeikTbl + " (CODE,BUMO,NEXTBUMO,SKUBU,INPUTDATE,INPUTUSER) " + SqlInsert, true);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(45786));
                UiMessages.MsgEnd(RecCnt, null);
            }
            catch (DbOperationException Exc)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(45786), Exc);
            }
        }

        void AddSkubu15ForCurrentItem(object sender, EventArgs e)
        {
            // The DoSeiban check applies only when a current row exists. Otherwise the flow
            // continues to the confirmation.
            if (MainData.CurrentExist() && TextExtensions.NotIn(MainData.DoSeiban, new int[] { 2, 4 })) {
                UiMessages.MsgS(MessageTranslator.TransMsg(45788) + "\r\n" + MessageTranslator.TransMsg(1612) + MainData.Code);
                return;
            }

            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45789) + "\r\n" + MessageTranslator.TransMsg(1612) + MainData.Code + "  " + MessageTranslator.TransMsg(5433) + MainData.Bumo))
                return;

            try
            {
                // ・トランザクション開始
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(45786), true);

                // ・品目コードをロック
                SqlHelper.LockWithCode(MainData.Code,true);

                // Returns one row, or none when a category-15 row already exists for this pair, so
                // RecCnt is 0 or 1.
                string SqlInsert = "select i.CODE,i.BUMO,i.NEXTBUMO,15" + SqlHelper.DateUserVal(false)
                    + " from " + AppStartup.ItemTbl + " i"
                    + " where i.CODE=" + SqlHelper.MojiIns(MainData.Code) + " and i.BUMO=" + SqlHelper.MojiIns(MainData.Bumo)
                    + " and not exists(select * from " + AppStartup.SeikTbl + " s where s.CODE=i.CODE and s.BUMO=i.BUMO and s.SKUBU=15)"
                    ;

                int RecCnt = SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.SeikTbl + " (CODE,BUMO,NEXTBUMO,SKUBU,INPUTDATE,INPUTUSER) " + SqlInsert,true);

                SqlHelper.EndTrans(MessageTranslator.TransMsg(45786));

                // The grid is redrawn only when a row was inserted, after the transaction has
                // ended.
                if (RecCnt > 0)
                    Redisplay(0);
                UiMessages.MsgEnd(RecCnt, null);
            }
            catch (DbOperationException Exc)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(45786), Exc);
            }
        }

		void WriteSeibanRecords(object sender, EventArgs e)
		{
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45861))) return;

			AccountingFormatter DSS = new AccountingFormatter(SystemSettings);
            AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(45790));
            // Writes seiban records from Today19S up to the date of the last period. With Maxb 60,
            // that is the date of column "PV60".
            DSS.WriteSeibRecord("", AppGlobals.Today19S, UiMessages.GetDateFromPV("PV"+AppGlobals.Maxb.ToString()));
            AppStartup.Counter.StopAbs();

            UiMessages.MsgEnd((string)null, null, null);

			// Reloads the main grid so the newly written records appear.
			MainDh.GetData();
		}

		#region Windows フォーム デザイナで生成されたコード

		protected override void Dispose( bool disposing )
		{
			// componentContainer is disposed only on an explicit dispose, while the base Dispose
			// runs in both cases.
			if( disposing && componentContainer != null)
			{
				componentContainer.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
