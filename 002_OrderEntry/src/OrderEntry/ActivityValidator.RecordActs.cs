/*
 * Validates and records activity entries against the instance's NewRc (new values) and OrgRc
 * (original values). ChoufukuCheck finds a duplicate order key and, once the user confirms, moves
 * the entry to a new order number, branch and portion. NewAct checks the item and the remaining
 * quantities, then runs stock maintenance, unit pricing, process cost and deduction in that order
 * before it inserts or updates the row. DelAct checks date windows and allocation states, reverses
 * stock and pricing with sign -1, removes the deduction and deletes the row. SetAkaData fills a
 * record that mirrors an original with negated quantities and amounts. The methods share NewRc,
 * OrgRc, Footer, IkkatuBtnClick and the AppStartup.Err pool, and their successful paths end with
 * SharedState.ErrF.Return(null).
 */
namespace OrderEntry
{
	using System.Windows.Forms;
	using OrderEntry;
    using AlneNix;

	public partial class ActivityValidator
	{
        /// <summary>
        /// Every order-numbering helper call in this class gets its kind from this fixed value, so
        /// the duplicate lookup, the last-order lookup, the max-branch lookup and the rollback all
        /// work on the same order kind.
        /// </summary>
        public int FormNumToOrderKind()
        {
            return 12;
        }
        //-------------------------------------------------------
        //重複チェック
        public bool ChoufukuCheck(DataRowEditor Data, int sw)
        {
            // The result starts true and turns false in three cases: a duplicate B record with
            // DoRirekiKo 1 (processing still goes on to offer renumbering), no last order found,
            // or the user cancelling the renumbering. Any sw other than 1 skips every check and
            // returns true.
            bool ret;
            string s;
            string ss = "";
            int U;
            int i = 0, j;

            ret = true;
            // U defaults to the current branch, so when the order number is kept and IncrementEda
            // does not apply, only the portion changes.
            U = NewRc.PEda;
            if (sw == 1)
            {
                if (AppGlobals.TextReadWrite)
                {
                    // The prefix gives the source row number when entries are read from a text
                    // file, and only the DoRirekiKo message below uses it.
                    s = MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum + MessageTranslator.TransMsg(29672) + ": ";
                }
                else
                {
                    s = "";
                }
                //重複チェック
                if (NewRc.AKubu != "A" && Helper.IsDuplicatedOrder(FormNumToOrderKind(), NewRc.POrder, NewRc.PEda, NewRc.Bun, NewRc.KBan))
                {
                    if (NewRc.DoRirekiKo == 1 && NewRc.AKubu == "B")
                    {
                        AppStartup.Err.Pool(s + MessageTranslator.TransMsg(30492));
                        ret = false;
                    }
                    // If the order converts to an order number for this kind, a fresh last order
                    // is taken from the table, and the entry moves to that order's highest branch
                    // plus one with portion 1.
                    if (Helper.OrderToOrderNum(FormNumToOrderKind(), NewRc.POrder, out j))
                    {
                        if (Helper.GetTableLastOrder(FormNumToOrderKind(), out ss, true))
                        {
                            U = Helper.GetMaxEdaPlusOne(FormNumToOrderKind(), ss);
                            i = 1;
                        }
                        else
                        {
                            // If no last order can be obtained, the duplicate is reported with
                            // code and date and the method returns false before anything is
                            // updated.
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(42) + NewRc.POrder + MessageTranslator.TransMsg(43) + NewRc.PEda + MessageTranslator.TransMsg(44) + NewRc.Bun + ">\r\n" + MessageTranslator.TransMsg(45) + 
                                "\r\n" + MessageTranslator.TransMsg(20552) + "\r\n" + MessageTranslator.TransMsg(20553) + "\r\n" + MessageTranslator.TransMsg(20554) + NewRc.Code + MessageTranslator.TransMsg(8750) + NewRc.FDate);
                            ret = false;
                            SharedState.ErrF.Return(null);
                            return ret;
                        }
                    }
                    else
                    {
                        // The order number is kept. With IncrementEda and an AKubu of T or Z, the
                        // branch moves to max plus one and the portion resets to 1. Otherwise the
                        // branch stays the same and only the portion is recomputed.
                        ss = NewRc.POrder;
                        if (Options.IncrementEda && TextExtensions.In(NewRc.AKubu, new string[] { "T", "Z" }))
                        {
                            U = Helper.GetMaxEdaPlusOne(FormNumToOrderKind(), ss);
                            i = 1;
                        }
                        else
                        {
                            // Finds the highest BUN on the same order, branch and batch, leaving
                            // out AKUBU "A" rows and portions at or above BDefBun. The query reads
                            // its key from Data rather than NewRc. For example, existing portions
                            // 1, 2 and 3 give i = 4.
                            string sS1 = "select max(BUN) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(Data.POrder) + " and PEDA=" + Data.ProcessBranch + " and KBAN=" + Data.BatchNumber + " and (" + AppStartup.LedgerDb.NotEqOrNull("AKUBU", Database.MojiIns("A")) + ")and(BUN<" + Options.BDefBun + ")";
                            i = 1 + Database.GetInt(sS1);
                        }
                    }

                    // Shows the proposed order ss, branch U and portion i. The first argument is
                    // false while the bulk button is being processed.
                    if (Helper.MsgDlgSW(!IkkatuBtnClick, MessageTranslator.TransMsg(42) + NewRc.POrder + MessageTranslator.TransMsg(43) + NewRc.PEda + MessageTranslator.TransMsg(44) + NewRc.Bun + ">\r\n" + MessageTranslator.TransMsg(45) + "\r\n" + MessageTranslator.TransMsg(20555) + "\r\n" 
                        + MessageTranslator.TransMsg(20556) + ss + MessageTranslator.TransMsg(18763) + U + MessageTranslator.TransMsg(10607) + i + "\r\n" + MessageTranslator.TransMsg(47) + "\r\n" + MessageTranslator.TransMsg(20554) + NewRc.Code + MessageTranslator.TransMsg(8750) + NewRc.FDate))
                    {
                        // Renumbers only the matching HActTbl rows whose IDATE is null and whose
                        // WCODE matches, and stamps the input date through SetInputDate.
                        Database.ExeSQL("update " + AppStartup.HActTbl + " set PORDER=" + Database.MojiIns(ss) + ",PEDA=" + U + ",BUN=" + i
                            + Database.SetInputDate(false) + " where PORDER=" + Database.MojiIns(NewRc.POrder) + " and PEDA=" + NewRc.PEda + " and BUN=" + NewRc.Bun + " and " + Database.IsNull("IDATE", false) + " and WCODE=" + Database.MojiIns(NewRc.WCode));
                        //仮テーブルの更新だけではデータが一致しないので、ここで受注番号を変更したデータを更新用テーブルにも反映する
                        Data.POrder = ss;
                        Data.ProcessBranch = U;
                        Data.Portion = i;
                        // NewRc is moved to the new key as well, so the later steps work with the
                        // renumbered order.
                        NewRc.POrder = ss;
                        NewRc.PEda = U;
                        NewRc.Bun = i;
                    }
                    else
                    {
                        //振り直しのキャンセルのときは最終オーダーNoをロールバック
                        Helper.SetCancelLastOrder(FormNumToOrderKind(), ss, true);
                        // The last order was rolled back on the line above, so the cancel message
                        // is raised and false is returned with no row renumbered.
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(17729));  //処理中止
                        ret = false;
                        return ret;
                    }
                }
            }
            // This point is reached for sw other than 1, when there is no duplicate, or after a
            // confirmed renumbering. ret can still be false from the DoRirekiKo check.
            SharedState.ErrF.Return(null);
            return ret;
        }
        /// <summary>
        /// NewRcで新規の実績処理を行う
        /// </summary>
        public bool NewAct(DataRowEditor dDataset, TDMode DMode, bool DoHikiBtnClick)
        {
            // Returns true only after the row is inserted or updated at the end. A failed item
            // lookup, stock maintenance or deduction returns false early. Check messages are
            // pooled and do not stop the flow here.
            bool ret;
            int i, j;
            bool CancelHikiotosi;
            int BOKigen = 0;

            ret = false;
            // Looks up the item by code and Bumo. On failure, RirekiOyaMode is reset to 0 before
            // returning. On success it is copied from the item.
            if (!Actions.UAct_ItemData.FindCodeBumoH(NewRc.Code, NewRc.Bumo, false))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(41) + NewRc.Code + " in NewAct");
                Actions.RirekiOyaMode = 0;
                return ret;
            }
            else
            {
                Actions.RirekiOyaMode = Actions.UAct_ItemData.DoRirekiOya;
            }
            // j takes the item's DoRirekiKo. Only a value of 1 turns on the remaining-quantity
            // check below.
            j = Actions.UAct_ItemData.DoRirekiKo;
            // BOKigen is read only when the Rireki option is on and NewRc.DoRirekiOya is 1 or 2.
            // Only the value 3 later changes GDate.
            if (AppStartup.Opt.Rireki && TextExtensions.In(NewRc.DoRirekiOya, new int[] { 1, 2 }))
            {
                BOKigen = Actions.UAct_ItemData.KigenKubu;
            }
            // The missing VCode is filled in on the dataset from Code. NewRc.VCode stays empty.
            if (TextExtensions.isNull(NewRc.VCode))
            {
                dDataset.VCode = NewRc.Code;
            }

            //指定が廃止になっている場合
            if (TextExtensions.In(NewRc.DoSeiban, AppGlobals.temp_fbs_SeibanSet) && TextExtensions.NotIn(NewRc.AKubu, AppGlobals.SeibanExceptKubuSet))
            {
                // The message is pooled, so processing goes on.
                AppStartup.Err.Pool(MessageTranslator.TransMsg(38740));
            }

            if (j == 1)
            {
                //引当は受注マスタをチェック
                if (NewRc.AKubu == "B" || NewRc.AKubu == "A" && NewRc.AKubu2 == "B")
                {
                    // Recovers the source portion: BDefBun is subtracted, and for an A record
                    // AkaDefBun is subtracted as well. With BDefBun 100 and AkaDefBun 50, an A
                    // record at portion 152 looks up portion 2.
                    i = NewRc.Bun - Options.BDefBun;
                    if (NewRc.AKubu == "A")
                    {
                        i -= Options.AkaDefBun;
                    }
                    if (dSActData.FindPOrderPEdaKBanBunA(NewRc.POrder, NewRc.PEda, NewRc.KBan, i))
                    {
                        // Remaining = OriginalUnitPrice − TotalVolume − KariUVol, and Jitu0 may
                        // exceed it by at most Gosa. For example, 10 − 6 − 1 = 3, so a Jitu0 of
                        // 3.5 with Gosa 0.001 pools the message.
                        if (!(NewRc.Jitu0 - (dSActData.OriginalUnitPrice - dSActData.TotalVolume - dSActData.KariUVol) <= Options.Gosa))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(14337) + "\r\n" + MessageTranslator.TransMsg(14338) + NewRc.POrder + "/" + NewRc.PEda + "\r\n" + MessageTranslator.TransMsg(49) + Helper.ConvS(dSActData.OriginalUnitPrice) + MessageTranslator.TransMsg(14339) + Helper.ConvS(dSActData.TotalVolume + dSActData.KariUVol) + MessageTranslator.TransMsg(6664) + Helper.ConvS(dSActData.OriginalUnitPrice - dSActData.TotalVolume - dSActData.KariUVol));
                        }
                    }
                    else if (PActData.FindCOrderA(NewRc.POrder, NewRc.PEda, NewRc.Bun, NewRc.Code))
                    {
                        // The fallback source is checked without the Gosa tolerance: any Jitu0
                        // above the remaining quantity pools the message.
                        if (!(PActData.UnitPrice - PActData.TotalVolume - PActData.KariUVol >= NewRc.Jitu0))
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(21698) + "\r\n" + MessageTranslator.TransMsg(14338) + NewRc.POrder + "\r\n" + MessageTranslator.TransMsg(49) + Helper.ConvS(PActData.UnitPrice) + MessageTranslator.TransMsg(14339) + Helper.ConvS(PActData.TotalVolume + PActData.KariUVol) + MessageTranslator.TransMsg(6664) + Helper.ConvS(PActData.UnitPrice - PActData.TotalVolume - PActData.KariUVol));
                        }
                    }
                    else if (IkkatuBtnClick)
                    {
                        // No source row was found. Bulk processing names the order and branch,
                        // while interactive entry gets a second explanatory line instead.
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(14331) + NewRc.POrder + "/" + NewRc.PEda);
                    }
                    else
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(14331) + "\r\n" + MessageTranslator.TransMsg(34040));
                    }
                }
            }
            Helper.GetAKubu(NewRc.AKubu, NewRc.AKubu2);
            // Applies stock maintenance with sign 1. The flag after IkkatuBtnClick is true when
            // KBan is nonzero. A failure returns false before pricing or any write.
            if (!Actions.ZaikMent_New(ref NewRc, 1, Footer, true, IkkatuBtnClick, NewRc.KBan != 0, true, OrgRc, NewRc, DMode))
            {
                return ret;
            }

            // Applies only when modifying a Q record in the designated set with KBan 0. The slip's
            // held quantity is then reduced to fit the change.
            if (TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet) && OrgRc.AKubu == "Q" && OrgRc.KBan == 0 && DMode == AlneNix.TDMode.Modi)
            {
                //数不足区分が修正の場合は指定の処理を考慮する
                var BUQRc = new AlneNix.SlipTable();
                if (BUQRc.GetSQL("Select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(OrgRc.POrder, OrgRc.PEda, OrgRc.KBan), false))
                {
                    var d = new decimal();
                    // When the storage location changes and its JYOGAI value differs from the
                    // original's, the whole held quantity is released. Otherwise only the excess
                    // over KeyVolumeOriginal is released. For example, HVolume 8 with
                    // KeyVolumeOriginal 5 gives d = 3 and leaves HVolume at 5.
                    if (BUQRc.HVolume > 0 && NewRc.Hokan != OrgRc.Hokan && Database.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(NewRc.Code) + " and HOKAN=" + Database.MojiIns(NewRc.Hokan)) != Database.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(OrgRc.Code) + " and HOKAN=" + Database.MojiIns(OrgRc.Hokan)))
                    {
                        d = BUQRc.HVolume;
                    }
                    else if (BUQRc.HVolume > BUQRc.KeyVolumeOriginal)
                    {
                        d = BUQRc.HVolume - BUQRc.KeyVolumeOriginal;  //指定数量
                    }
                    if (d > 0)
                    {
                        // The linked plan serial and the designation are released for d before
                        // HVolume drops. At zero the slip's designation is cleared, and Post
                        // writes the slip.
                        ReleaseLinkedPlanSerial(d, BUQRc, OrgRc);
                        HikiSeibanKaijyo(d, BUQRc, OrgRc);
                        BUQRc.HVolume = BUQRc.HVolume - d;
                        if (BUQRc.HVolume == 0)
                        {
                            BUQRc.ClearSeib();
                        }
                        BUQRc.Post(true, false, true);
                    }
                }
            }

            // && binds tighter than ||, so this applies to MinusJitu, or to Modi when AkaMotoRc
            // has an order number.
            if (DMode == AlneNix.TDMode.MinusJitu || DMode == AlneNix.TDMode.Modi && TextExtensions.isNotNull(AkaMotoRc.POrder))
            {
                //マイナス登録の場合と赤元データがある場合、赤オーダーを入力するとき、元出荷、元得意、取置はそのままにしておく必要がある
                if (NewRc.KBan == 0)
                {
                    //赤子番データの繰返調整
                    if (TextExtensions.In(NewRc.DoSeiban, AppGlobals.fbs_SeibanSet) || NewRc.DoRirekiKo == 1)
                    {
                        // Adds −Jitu0 to TUVOL on the AkaMotoRc row, so a Jitu0 of −4 raises it by
                        // 4.
                        Database.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL=TUVOL+" + Helper.ConvD(-NewRc.Jitu0) + Database.SetInputDate(false)
                            + " where " + Database.MakePOrderEKBStr(AkaMotoRc.POrder, AkaMotoRc.PEda, AkaMotoRc.KBan, AkaMotoRc.Bun));
                    }
                }
            }
            //単価処理
            Actions.CalcTankaMent(NewRc, default(TSlipRc), Actions.UAct_ItemData.Vendor, Database.GetGku(dDataset.Vendor, true), Actions.UAct_ItemData.DoMultiplicity, 1, Footer, IkkatuBtnClick, 0, DMode);
            //工程実績作成処理
            if (Options.SonotaHanei && (TextExtensions.In(Helper.Character(NewRc.AKubu), new string[] { "T", "Z", "G", "F" })))
            {
                // Runs only with SonotaHanei and when the first character of AKubu is T, Z, G or
                // F.
                Actions.KouteiJikaMent(NewRc, JikaMentRc, true, DMode);
            }

            //引落し処理
            if (DoHikiBtnClick)
            {
                // With DoHikiBtnClick, the deduction uses the stored Hiki order key. The NewRc
                // path below passes AKubu != "A" for the same parameter, where this path passes
                // false.
                CancelHikiotosi = Actions.DoHikiotosi(Footer, HikiOrder, HikiEda, HikiBun, HikiWCode, parentForm, true, IkkatuBtnClick, false, false, OrgRc, NewRc, DMode); //Shorihinchk=False
                DoHikiotosi_AtoShori(HikiOrder, HikiEda, HikiBun, HikiWCode, HikiKBan, HikiAKubu, NewRc.DoSeiban, NewRc.DoRirekiOya, parentForm, Actions.NeedShowHiki_on_DoHikiotosi);   //ここにいれないとキャンセルしたときに考慮されない
            }
            else
            {
                CancelHikiotosi = Actions.DoHikiotosi(Footer, NewRc.POrder, NewRc.PEda, NewRc.Bun, NewRc.WCode, parentForm, true, IkkatuBtnClick, NewRc.AKubu != "A", false, OrgRc, NewRc, DMode); //Shorihinchk=True
                DoHikiotosi_AtoShori(NewRc.POrder, NewRc.PEda, NewRc.Bun, NewRc.WCode, NewRc.KBan, NewRc.AKubu, NewRc.DoSeiban, NewRc.DoRirekiOya, parentForm, Actions.NeedShowHiki_on_DoHikiotosi);   //ここにいれないとキャンセルしたときに考慮されない
            }

            // The after-processing has already run. A false deduction result still stops before
            // GDate, SysNote or the row is written.
            if (!CancelHikiotosi)
            {
                return ret;
            }

            //基準手配期限日
            if (BOKigen == 3)
            {
                // Runs for New and MinusJitu, and for modifications unless DoKigenFixedOnModi is
                // set.
                if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.MinusJitu }) || !Options.DoKigenFixedOnModi)
                {
                    //PActデータがなくSActデータだけになる場合があるのでUNION ALLで結合する
                    string s = Database.GetStr("Select Min(s.GDATE) from (select GDATE,PORDER,PEDA,BUN from "+AppStartup.SActTbl+" union all select GDATE,PORDER,PEDA,BUN from "+AppStartup.PActTbl+") s," + AppStartup.HActTbl + " h where h.PORDER=" + Database.MojiIns(NewRc.POrder) + " and h.PEDA=" + NewRc.PEda+ " and h.BUN=" + NewRc.Bun + " and h.AKUBU=" + Database.MojiIns(NewRc.AKubu) + " and " + Database.IsNotNull("h.IPORDER", false)
                        + " and h.IPORDER=s.PORDER and h.IEDA=s.PEDA and h.IBUN=s.BUN and "+Database.IsNotNull("s.GDATE",false));
                    // The earliest non-null GDATE among the rows linked through IPORDER, IEDA and
                    // IBUN replaces GDate only when it sorts lexically before the current value,
                    // so GDate can only move earlier.
                    if (TextExtensions.isNotNull(s) && string.Compare(s, NewRc.GDate) < 0)
                    {
                        NewRc.GDate = s;
                        dDataset.GDate = s;
                    }
                }
            }
            if (DMode == TDMode.MinusJitu)
            {
                // Appends a note naming the AkaMotoRc order, branch and portion to SysNote,
                // separated by a line break.
                dDataset.SysNote = Helper.BetweenAddStr("\r\n", dDataset.SysNote, MessageTranslator.TransMsg(41230) + AkaMotoRc.POrder + " " + MessageTranslator.TransMsg(56) + Helper.ConvS(AkaMotoRc.PEda) + " " + MessageTranslator.TransMsg(8773) + Helper.ConvS(AkaMotoRc.Bun));  //赤元
            }

            // The full record is read before MakeUserFldList and passed to Insert. Every other
            // mode updates the existing row instead.
            var AllRc = ((ActTable2)dDataset).All;
            if (TextExtensions.In(DMode, new object[] { TDMode.New, TDMode.MinusJitu }))
            {
                dDataset.MakeUserFldList(dDataset);
                ((ActTable2)dDataset).Insert(AllRc, DMode, true, true, false);
            }
            else
            {
                dDataset.Update(true, "", true, true);
            }

            // This is the only place that sets the result to true.
            ret = true;
            SharedState.ErrF.Return(null);
            return ret;
        }

		public bool DelAct(DataRowEditor Db, TDMode DMode)
		{
			// Checks run in order. Err.Pool collects a message and goes on, while Err.Exit stops.
			// The result stays false unless the very end is reached.
			bool ret = false;

			// Dates are compared as strings. Entries before ZengetuStartDate are always flagged,
			// and the two options add limits for the last month and the next month.
			if (string.Compare(OrgRc.FDate, Options.ZengetuStartDate) < 0)
			{
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780) + OrgRc.FDate);
			}
			if (Options.NoInputLastMonthJitu && string.Compare(OrgRc.FDate, Options.TogetuStartDate) < 0)
			{
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelPriorMonth + "\r\n" + MessageTranslator.TransMsg(8780) + OrgRc.FDate);
			}
			if (Options.NoInputNextMonthJitu && string.Compare(OrgRc.FDate, Options.TogetuEndDate) > 0)
			{
				AppStartup.Err.Pool(AppGlobals.MsgDoNotDelNextMonth + "\r\n" + MessageTranslator.TransMsg(8780) + OrgRc.FDate);
			}
			//指定が廃止になっている場合
			if (TextExtensions.In(OrgRc.DoSeiban, AppGlobals.temp_fbs_SeibanSet) && TextExtensions.NotIn(OrgRc.AKubu, AppGlobals.SeibanExceptKubuSet))
			{
				// A discontinued designation on the original record stops the deletion outright
				// instead of being pooled.
				AppStartup.Err.Exit(MessageTranslator.TransMsg(38780));
			}

			//貸処理の場合
			if (OrgRc.AKubu == "Q")
			{
				// A Q record that is neither designated nor has DoRirekiKo 1 cannot be deleted,
				// but it can still be modified.
				if (TextExtensions.NotIn(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet) && TextExtensions.NotIn(OrgRc.DoRirekiKo, new int[] { 1 })) //貸出庫案件を割当×のとき
				{
                    if (DMode == AlneNix.TDMode.Del)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(38781));
                    }
                }
                else
                {
                    if (DMode == AlneNix.TDMode.Modi)
                    {
                        //修正でプラスマイナスが変わった場合はエラー
                        if (OrgRc.Jitu0 * NewRc.Jitu0 < 0)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(46653) + "\r\n" + MessageTranslator.TransMsg(46654));
                        }
                    }

                    //入庫で未確定の場合、移動手配している場合
                    if (OrgRc.Jitu0 > 0 && OrgRc.TUVol > 0)
                    {
                        if (DMode == AlneNix.TDMode.Del)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(46655));
                        }
                        else
                        {
                            if (NewRc.Jitu0 < OrgRc.TUVol)
                            {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(46656));
                            }
                        }
                    }
                }
			}
            //出庫で未確定の場合、移動手配している場合、手配不要の場合
            if (OrgRc.DoRirekiKo == 1 || TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                // A modification may not move the storage location while the new record still has
                // TUVol or KariUVol.
                if (DMode == AlneNix.TDMode.Modi)
                {
                    if (NewRc.TUVol > 0 || NewRc.KariUVol > 0)
                    {
                        if (NewRc.Hokan != OrgRc.Hokan)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(39227) + "\r\n" + MessageTranslator.TransMsg(39228) + "\r\n" + MessageTranslator.TransMsg(36613) + Helper.ConvS(OrgRc.TUVol) + "  " + MessageTranslator.TransMsg(36614) + Helper.ConvS(OrgRc.KariUVol));
                        }
                    }
                }
                // Runs for both delete and modify once the checks above pass.
                MentAkaMotoTUVol_OnDelAct(OrgRc, DMode);
            }

            // The first character of the derived account class must be one of the input-allowed
            // classes.
            string SActAKubu = Helper.GetAKubu(OrgRc.AKubu, OrgRc.AKubu2);
			if (!TextExtensions.In(Helper.Character(SActAKubu), ssCanInputAKubu))
			{
				AppStartup.Err.Pool(MessageTranslator.TransMsg(30453)+ "\r\n"+MessageTranslator.TransMsg(6) + OrgRc.POrder+ MessageTranslator.TransMsg(2)+OrgRc.PEda.ToString()+ MessageTranslator.TransMsg(3)+OrgRc.Bun.ToString()+"\r\n" + MessageTranslator.TransMsg(30454) + TextExtensions.CommaText(ssCanInputAKubu));
				ret = false;
			}
            //指定の手配不要指定の処理済の場合
            if (TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet))
            {
                // Looks for a B row at portion Bun + BDefBun on the same order and branch. If one
                // exists, the message is pooled.
                if (0 < Database.GetInt("Select Count( * ) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(OrgRc.POrder) + " and PEDA=" + OrgRc.PEda + " and BUN=" + (OrgRc.Bun + Options.BDefBun) + " and AKUBU=" + Database.MojiIns("B")))
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(25683) + "\r\n" + MessageTranslator.TransMsg(25684) + "\r\n" + MessageTranslator.TransMsg(25685));
                    ret = false;
                }
            }

            // Both the reversal and the pricing need the stock row. If it is missing, the method
            // stops at the else branch.
            if (Actions.UAct_ZaikData.FindZaik(OrgRc.Code,OrgRc.Hokan, 9)) //9は削除いらないで読む
            {
                //単価計算
                if (OrgRc.KBan > 0 && TextExtensions.In(SActAKubu, new string[] { "T", "Z", "G" }) && Options.SonotaHanei && TextExtensions.In(Options.JituTankaH, new int[] { 0, 1, 2, 3 }))
                {
                    var p = OrgRc.Jitu0;
                    //工数追加分.Gは　部課工数は加算しない
                    var DebittaU = 0m;
                    // Class G adds no departmental debit, so 0 is passed instead of the quantity.
                    if (SActAKubu == "G")
                    {
                        DebittaU = 0;
                    }
                    else
                    {
                        DebittaU = p;
                    }
                    // Process amount = (ADTime + VMTime) × Rate. For example, (2 + 1) × 3000 =
                    // 9000 is taken off SOUKINGAKU. SOUTUMIKINGAKU loses that amount plus TM, the
                    // sum of HPRICE×JITU0 on the same order, branch and portion.
                    var KouteiKingaku = (KouteiRc.ADTime + KouteiRc.VMTime) * KouteiRc.Rate;
                    var A = Actions.UAct_ZaikData.SouKingaku - KouteiKingaku;
                    Database.PutZaikKingaku(OrgRc.Code, OrgRc.Hokan, "SOUKINGAKU", A, A, OrgRc.FDate);
                    var TM = Database.GetDcm("Select sum(HPRICE*JITU0) from " + AppStartup.HActTbl + " where PORDER=" + Database.MojiIns(OrgRc.POrder) + " and PEDA=" + OrgRc.PEda + " and BUN=" + OrgRc.Bun);
                    var B = Actions.UAct_ZaikData.SouTumiKingaku - KouteiKingaku - TM;
                    Database.PutZaikKingaku(OrgRc.Code, OrgRc.Hokan, "SOUTUMIKINGAKU", B, B, OrgRc.FDate);

                    // The quantity and the debit are passed negated, so the stock unit price is
                    // recomputed as a removal.
                    Actions.CalcZaikTankaMent_New(ref Actions.UAct_ZaikData, ref Actions.UAct_ZOldData, OrgRc, true, false, Options.TumiageHanei, Actions.UAct_ZaikData.StockQuantity2, -p, -DebittaU, KouteiKingaku, TM, 0, DMode);
                }
                //指定の処理がされていて削除の場合
                if (TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet) && OrgRc.AKubu == "Q" && OrgRc.KBan == 0)
                {
                    //数不足区分が修正の場合は指定の処理を考慮する
                    var BUQRc = new AlneNix.SlipTable();
                    if (BUQRc.GetSQL("Select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(OrgRc.POrder, OrgRc.PEda, OrgRc.KBan), false))
                    {
                        // On deletion, any held quantity asks for confirmation, and a refusal
                        // cancels. The release only runs when HVolume exceeds Gosa.
                        if (DMode == AlneNix.TDMode.Del)
                        {
                            if (BUQRc.HVolume > 0)
                            {
                                if (!Helper.MsgDlg(MessageTranslator.TransMsg(42399)))//すでに指定がかかっています。それでも解除して取消しますか。
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42370)); //処理をキャンセルしました。
                                }
                            }
                            if (BUQRc.HVolume > Options.Gosa)
                            {
                                ReleaseLinkedPlanSerial(BUQRc.HVolume, BUQRc, OrgRc);
                                HikiSeibanKaijyo(BUQRc.HVolume, BUQRc, OrgRc);
                            }
                        }
                        else if (NewRc.Jitu0 > 0)
                        {
                            // On a positive modification, confirmation is required when the new
                            // quantity falls below the held quantity, or when the storage location
                            // changes and its JYOGAI differs from the original's.
                            if (NewRc.Jitu0 < BUQRc.HVolume || BUQRc.HVolume > 0 && NewRc.Hokan != OrgRc.Hokan && Database.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(NewRc.Code) + " and HOKAN=" + Database.MojiIns(NewRc.Hokan)) != Database.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(OrgRc.Code) + " and HOKAN=" + Database.MojiIns(OrgRc.Hokan)))
                            {
                                if (!Helper.MsgDlg(MessageTranslator.TransMsg(42400)))
                                {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42370)); //処理をキャンセルしました。
                                }
                            }
                        }
                    }
                }
                // Reverses stock with sign -1. The deletion flag is true only in Del mode.
                if (!Actions.ZaikMent_New(ref OrgRc, -1, Footer, true, false, OrgRc.KBan > 0, DMode == AlneNix.TDMode.Del, OrgRc, NewRc, DMode))
                {
                    return ret;
                }
                // The item is reloaded only when the cached item has another code, so pricing uses
                // the original item's Vendor and DoMultiplicity.
                if (Actions.UAct_ItemData.Code != OrgRc.Code)
                {
                    Actions.UAct_ItemData.FindCodeBumoH(OrgRc.Code, OrgRc.Bumo, true);
                }
                Actions.CalcTankaMent(OrgRc, default(TSlipRc), Actions.UAct_ItemData.Vendor, Database.GetGku(OrgRc.Vendor,true), Actions.UAct_ItemData.DoMultiplicity, -1, Footer, IkkatuBtnClick, 0, DMode);
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(8742) + MessageTranslator.TransMsg(1612) + OrgRc.Code + MessageTranslator.TransMsg(18) + OrgRc.Hokan);
                return ret;
            }
            //引落し処理
            if (!Actions.DeleteHikiotosi(Footer, OrgRc.POrder, OrgRc.FDate, OrgRc.FTime, OrgRc.PEda, OrgRc.Bun, OrgRc.WCode, OrgRc.Jitu, 0, OrgRc.Code, OrgRc.AKubu, true, OrgRc, NewRc, DMode, OrgRc.FDate))
            {
                // A failed deduction removal returns false before the process cost and before the
                // row is deleted.
                return ret;
            }

            // For portions above BDefBun, the source row is reloaded into dSActData, or else into
            // PActData. The results are not checked.
            if (OrgRc.Bun > Options.BDefBun)
            {
                if (!dSActData.FindPOrderPEdaKBanBunA(OrgRc.POrder, OrgRc.PEda, OrgRc.KBan, OrgRc.Bun - Options.BDefBun))
                {
                    PActData.FindCOrderA(OrgRc.POrder, OrgRc.PEda, OrgRc.Bun, OrgRc.Code);
                }
            }
            //工程実績作成処理
            if (Options.SonotaHanei && (TextExtensions.In(Helper.Character(OrgRc.AKubu), new string[] { "T", "Z", "G", "F" })))
            {
                // On deletion, JikaMentRc is refreshed from JikaData when a match is found.
                // Otherwise it keeps its current value.
                if (DMode == AlneNix.TDMode.Del)
                {
                    if (JikaData.FindJika(OrgRc.Code, OrgRc.Vendor, OrgRc.WCode))
                    {
                        JikaMentRc = JikaData.All;
                    }
                }
                //工程実績作成処理
                Actions.KouteiJikaMent(OrgRc, JikaMentRc, false, DMode);
            }

            // The dataset row must match OrgRc. If it does not, the method stops without deleting.
            if (Actions.SameOrder(OrgRc, Db))
            {
                Db.MakeUserFldList(Db);
                // The row is deleted when TUVol and KariUVol are both zero, or on modification
                // when their sum minus the new Jitu0 is within Gosa. For example, 3 + 1 − 4 = 0
                // deletes.
                if (OrgRc.TUVol == 0 && OrgRc.KariUVol == 0)
                {
                    Db.Delete(true, DMode == AlneNix.TDMode.Del, DMode == AlneNix.TDMode.Del);
                }
                else
                {
                    if (DMode == TDMode.Modi)
                    {
                        if (OrgRc.TUVol + OrgRc.KariUVol - NewRc.Jitu0 <= Options.Gosa)
                        {
                            Db.Delete(true, DMode == AlneNix.TDMode.Del, DMode == AlneNix.TDMode.Del);
                        }
                        else
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(8357) + "\r\n"
                                + MessageTranslator.TransMsg(5862) + Helper.FormatDbl(Options.FormatVol, OrgRc.TUVol) + " "
                                + MessageTranslator.TransMsg(5863) + Helper.FormatDbl(Options.FormatVol, OrgRc.KariUVol) + " \r\n"
                                + MessageTranslator.TransMsg(5864) + Helper.FormatDbl(Options.FormatVol, NewRc.Jitu0));
                        }
                    }
                    else
                    {
                        // A deletion with TUVol or KariUVol still outstanding is pooled, and the
                        // row is kept.
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(13931) + MessageTranslator.TransMsg(10444));
                    }
                }
            }
            else
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(61));
                return ret;
            }

            if (DMode == AlneNix.TDMode.Del)
            {
                //締日記録チェック
                if (Actions.UAct_SectData.FindBumoR(Db.Vendor))
                {
                    // Only a closing day between 1 and 31 counts. The message is pooled when the
                    // department's LASTSIMEDATE sorts at or after the row's FDate.
                    if (Actions.UAct_SectData.Sime > 0 && Actions.UAct_SectData.Sime <= 31 && string.Compare(Database.GetStr("select LASTSIMEDATE from " + AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(Db.Vendor)), Db.FDate) >= 0)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(44140));
                    }
                }
            }

            SharedState.ErrF.Return(null);
            // The result is true only when every step up to here succeeded.
            ret = true;
            return ret;
		}
        //-------------------------------------------------------
        //赤実績データの入力
        public void SetAkaData(DataRowEditor AkaData, TSActRc Orgrc)
        {
            // Copies the original's key and shifts the portion by AkaDefBun. AccountClass becomes
            // "A", and the original class moves to AccountClass2.
            AkaData.POrder = Orgrc.POrder;
            AkaData.ProcessBranch = Orgrc.PEda;
            AkaData.Portion = Orgrc.Bun + Options.AkaDefBun;
            AkaData.Code = Orgrc.Code;
            AkaData.Bumo = Orgrc.Bumo;
            AkaData.AccountClass = "A";
            AkaData.AccountClass2 = Orgrc.AKubu;
            //99.09.13
            if (!AppGlobals.TextReadWrite)
            {
                // The quantities are negated only when entries are not being read from a text
                // file.
                AkaData.UnitPrice = -Orgrc.Jitu;
                AkaData.OriginalUnitPrice = -Orgrc.Jitu0;
            }
            // FDate is kept when it falls inside the current month window, both ends included.
            // Otherwise today's value is used.
            if (string.Compare(Orgrc.FDate, Options.TogetuStartDate) >= 0 && string.Compare(Orgrc.FDate, Options.TogetuEndDate) <= 0)
            {
                AkaData.FDate = Orgrc.FDate;
            }
            else
            {
                AkaData.FDate = AppGlobals.Today19S;
            }
            AkaData.IDate = AppGlobals.Today19S; //06.04.05
            AkaData.BDate = Orgrc.BDate;
            AkaData.BTime = Orgrc.BTime;
            AkaData.FTime = Orgrc.FTime;
            // ADTime, VMTime, KounyuuGaku and Tax are negated, while ATime, Rate, CRate and APrice
            // are copied as they are.
            AkaData.ADTime = -Orgrc.ADTime;
            AkaData.ATime = Orgrc.ATime;
            AkaData.VMTime = -Orgrc.VMTime; //01.05.15
            AkaData.LotName = Orgrc.LotName;
            // Keiri is reset to 0 rather than copied.
            AkaData.Keiri = 0;
            AkaData.Vendor = Orgrc.Vendor;
            AkaData.Note = Orgrc.Note;
            AkaData.APrice = Orgrc.APrice;
            AkaData.KounyuuGaku = -Orgrc.KounyuuGaku; //01.05.15
            AkaData.Hokan = Orgrc.Hokan;
            AkaData.VCode = Orgrc.VCode;
            AkaData.GDate = Orgrc.GDate;
            AkaData.DoRirekiKo = Orgrc.DoRirekiKo;  //13.08.30
            AkaData.Tax = -Orgrc.Tax; //15.10.22
            AkaData.Rate = Orgrc.Rate; //15.10.22
            AkaData.CRate = Orgrc.CRate; //15.10.22
            // The helper receives the filled record last, after every copied and negated field has
            // been set.
            Helper.SetAkaData_WATRN(AkaData);
        }
	}
}
