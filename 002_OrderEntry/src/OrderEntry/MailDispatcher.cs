/*
 * Sends order documents by mail and marks them as sent. SendMailSCM mails one file per row it
 * finds in the ledger database and updates each row's COMSTATE. SendFiles scans the mail folder
 * for files whose names give a type, a code and a date, and sends them in up to three passes.
 * MergePDF first gathers those PDFs into one or more merged files per type and code. When the
 * confirm-before-send option is on, InitMail must run before SendMail, because SendMail shows the
 * MailBoxForm that InitMail creates and EndMailMsg closes it. ErrorGuard and TransactionGuard pass
 * error-scope and transaction calls on to AppStartup.Err and a static SqlBuilder, and most of
 * their methods call ShowLogVw_ShiboriErr first.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using global::AlneNix;
    using System.IO;
    using System.Threading;

    public class MailDispatcher
    {
        /// <summary>
        /// SendMail, SendMailSCM, SendFiles and MergePDF all work through this one MailSender.
        /// InitMail also hands it to the MailBoxForm, so flags such as Canceled, skipAll, DoMsg and
        /// Success set by the form can be read here afterwards.
        /// </summary>
        public MailSender Mailer;

        private PdfMerger pdfMerger = new PdfMerger();

        /// <summary>
        /// Holds the GENP PDF paths that GetGenpFile has already attached during the current
        /// SendFiles run. SendFiles clears it at its start, so within one run each GENP file is
        /// added to at most one first-pass attachment list.
        /// </summary>
        private List<string> processedPaths = new List<string>();

        /// <summary>
        /// These three references are copied from AppStartup in the constructor. If those static
        /// members are replaced later, this instance keeps using the ones it got at construction.
        /// </summary>
        private InventoryCalculator database;
        private AppUtilities utilities;
        private AppSettings settings;
        /// <summary>
        /// Only InitMail creates this form, and only when DoKakuninBeforeSend is true. SendMail and
        /// EndMailMsg use it without a null check on that same path, so InitMail has to be called
        /// before them.
        /// </summary>
        MailBoxForm mailBoxForm;


        /// <summary>
        /// SendFiles adds one SQL condition here for each mail it sends from MainForm, PrinSagyForm
        /// or ReservationForm, joined to the existing text with BetweenOr. This class never resets
        /// it, so conditions keep adding up across SendFiles calls on the same instance.
        /// </summary>
        public string MailSumiKousinWhereStr = "";

        /// <summary>
        /// _ML=nullの場合はMailSenderを新規作成し、そうでない場合は_MLをMailerに代入する
        /// </summary>
        /// <param name="_ML">利用するMailSenderクラスのインスタンス</param>
        public MailDispatcher(MailSender _ML = null)
        {
            // With no MailSender passed in, a new one is built for TMailServerInfo.Other.
            // Otherwise the caller's instance is shared.
            if (_ML == null)
            {
                Mailer = new MailSender(TMailServerInfo.Other);
            }
            else
            {
                Mailer = _ML;
            }
            database = AppStartup.LedgerDb;
            utilities = AppStartup.Ui;
            settings = AppStartup.Network;
        }

        /// <summary> 
        /// <para>MailerのSMTPの設定等が正しいかどうかをチェックし、</para>
        /// <para>Mailer.DoKakuninBeforeSendがTrueの場合は</para>
        /// <para>MailBoxFormのインスタンスが作成される。</para>
        /// </summary>
        /// <param name="Msg">送信前に表示する確認メッセージ</param> 
        /// <param name="fnc">MailBoxFormで呼ぶメソッド</param>
        /// <param name="domsg">メッセージを表示するか否か</param> 
        /// <returns>
        /// <para>設定チェックに失敗した際や、確認メッセージでキャンセルした際はFalseを、</para>
        /// <para>それ以外はTrueを返す</para>
        /// </returns>
        public bool InitMail(string Msg, FuncItem fnc, bool domsg)
        {
            // Blocks while Mailer.SendingMail is true, still pumping UI messages, so DoMsg and the
            // form below are only changed once no send is in progress.
            WaitSendingMail();
            
            this.Mailer.DoMsg = domsg;
            // The check is told whether a confirm message was supplied. A failed check returns
            // false before any form is created, which leaves mailBoxForm as it was.
            if (!this.Mailer.MailSetteiCheck(Msg.isNotNull()))
            {
                return false;
            }
            
            if (this.Mailer.DoKakuninBeforeSend)
            {
                // Each call creates a new form and replaces the reference. Any previous form is
                // not closed here.
                this.mailBoxForm = new MailBoxForm(this.Mailer);
                // If fnc is null, the form keeps its own default ThisFunc.
                if (fnc != null)
                {
                    this.mailBoxForm.ThisFunc = fnc;
                }
                // When ViewStyle is 0, the form is removed from any MDI client of MainForm2.
                // SendMail later sets TopLevel to true and shows it modally.
                if (this.settings.ViewStyle == 0)
                {
                    foreach(Control C in MainForm2.Instance.Controls)
                    {
                        if (C is MdiClient)
                        {
                            ((MdiClient)C).Controls.Remove(this.mailBoxForm);
                        }
                    }
                }

            }

            // The confirm dialog appears only when a message was given and DoMsg is still true
            // after the settings check. The text added below the message depends on whether the
            // confirm-before-send form will be used.
            if( (Msg.isNotNull()) && (this.Mailer.DoMsg) )
            {
                string LogTxt = "";
                if (this.Mailer.DoKakuninBeforeSend)
                {
                    LogTxt = MessageTranslator.TransMsg(36452);
                }
                else
                {
                    LogTxt = MessageTranslator.TransMsg(36453);
                }
                // If the dialog returns false, InitMail returns false so the caller can skip
                // sending. With no message, InitMail returns true without asking.
                if (!AppStartup.Ui.MsgDlg(
                        Msg + "\r\n\r\n" + LogTxt, null))
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// メールの送信先と件名と本文と添付ファイルを指定してメールを送信する
        /// 送信前確認が有効な場合は確認画面を表示する
        /// </summary>
        /// <param name="Atesaki">メールの送信先</param>
        /// <param name="Title">メールの件名</param>
        /// <param name="Honbun">メールの本文</param>
        /// <param name="FileName">メールに添付するファイルのパスのリスト</param>
        /// <param name="domsg">メッセージを表示するかどうか</param> 
        /// <param name="DenpMailMode">伝票をメール送信するときはTrueで他の際はFalseを指定してください</param>
        /// <returns>正しくメールを送信できた際はTrue、失敗した際はFalseを返す</returns>
        public bool SendMail(string Atesaki, string Title, string Honbun, List<string> FileName, bool domsg = true, bool DenpMailMode = false)
        {
            // Canceled and DoMsg are reset on every call. Both the form and SendMailRc report back
            // through Mailer's own state, and Mailer.Success is returned at the end.
            Mailer.Canceled = false;
            Mailer.DoMsg = domsg;
            // Appends the sender name in brackets only when it is not already in the title. For
            // example, "Order" with sender name "ABC" becomes "Order(ABC)", and passing
            // "Order(ABC)" again leaves it unchanged.
            if (Title.Pos(Mailer.Smtp.MsgSendFromName) < 0)
            {
                Title = Title + "(" + Mailer.Smtp.MsgSendFromName + ")";
            }
            // The form is shown only when confirm-before-send is on, messages are enabled, and
            // skip-all has not been chosen. Otherwise the mail is built and sent directly with no
            // dialog.
            if (Mailer.DoKakuninBeforeSend && Mailer.DoMsg && !Mailer.skipAll)
            {
                mailBoxForm.SetMailAdr(Atesaki, Title, Honbun, FileName, DenpMailMode);
                mailBoxForm.TopLevel = true;
                mailBoxForm.ShowDialog();

                // メール種類全部送信なしのチェックチェック時の処理
                if (Mailer.skipAll)
                {
                    // 'メールを送信したかどうか'の確認メッセージを非表示にする
                    Mailer.DoMsg = false;
                }
                // A cancel in the form is passed to CancelProc, and the method still returns
                // whatever Mailer.Success holds.
                if (Mailer.Canceled)
                {
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42266));
                }
            }
            else
            {
                // The direct path sends with a second argument of true. The Tran branch of
                // SendMailSCM passes false instead.
                TMailRc rc = new TMailRc(Mailer, Atesaki, Title, Honbun, FileName);
                Mailer.SendMailRc(rc, true);
            }
            return Mailer.Success;
        }

        /// <summary>
        /// SCMファイルをメール送信するメソッド
        /// </summary>
        /// <param name="WL">OrderDataExchangeのインスタンス</param>
        /// <param name="ByHostOrTrmnl">ホストファイルか端末ファイルか</param>
        /// <param name="DataOrTran">データかトランか</param>
        /// <param name="ShowMsg">対象がない場合にMsg表示するかどうか</param>
        /// <returns>送信に成功した際はTrue、それ以外はFalseを返す</returns>
        public bool SendMailSCM(OrderDataExchange WL, TByHostOrTrmnl ByHostOrTrmnl, TDataOrTran DataOrTran, bool ShowMsg)
        {
            // Each row gets its recipient from the joined master table, and a row counts as done
            // once its mail is sent, or at once in folder mode. On success its COMSTATE becomes
            // "Sent" or "TrSt", so it no longer matches the Wrot/TrWt filter on the next run.
            bool result = false;
            DataRowEditor mbdr;
            string VendorTableName = "";
            string TabFile = "";
            string TabSumi = "";
            string oBumo = "";
            string oTName = "";
            string oVendor = "";
            string oCust = "";
            string Msg = "";
            string sCustKey = "";
            string sFileName = "";
            string AttachFile = "";
            string Subject = "";
            string Body = "";
            string BasePath = "";
            int TotalCount = 0;
            int FileAddCnt = 0;
            bool bOK;
            bool Success = true;

            // Host and HostYotei join oTName.VENDOR to SectTbl.BUMO, read the name from BNAME and
            // use the host send folder. Trmnl and TrmnlYotei join CUST to CustTbl.CUST and read
            // CNAME. Any other value leaves the table and column names empty.
            switch (ByHostOrTrmnl)
            {
                case TByHostOrTrmnl.Host:
                case TByHostOrTrmnl.HostYotei:
                    switch (ByHostOrTrmnl)
                    {
                        case TByHostOrTrmnl.Host:
                            {
                                oTName = AppStartup.HostTbl;
                                Msg = MessageTranslator.TransMsg(41339);
                                break;
                            }
                        case TByHostOrTrmnl.HostYotei:
                            {
                                oTName = AppStartup.HsFcTbl;
                                Msg = MessageTranslator.TransMsg(40948);
                                break;
                            }
                    }

                    VendorTableName = AppStartup.SectTbl;
                    oBumo = "VENDOR";
                    oVendor = "BUMO";
                    sCustKey = "BNAME";
                    BasePath = settings.SendDataFolder_Host;
                    break;
                case TByHostOrTrmnl.Trmnl:
                case TByHostOrTrmnl.TrmnlYotei:
                    switch (ByHostOrTrmnl)
                    {
                        case TByHostOrTrmnl.Trmnl:
                            {
                                oTName = AppStartup.TrmlTbl;
                                Msg = MessageTranslator.TransMsg(41008);
                                break;
                            }
                        case TByHostOrTrmnl.TrmnlYotei:
                            {
                                oTName = AppStartup.TmFcTbl;
                                Msg = MessageTranslator.TransMsg(40950);
                                break;
                            }
                    }

                    VendorTableName = AppStartup.CustTbl;
                    oBumo = "CUST";
                    oVendor = "CUST";
                    sCustKey = "CNAME";
                    BasePath = settings.SendDataFolder_Trml;
                    break;
            }

            // Picks the file column to read and the COMSTATE value written after a successful
            // send: ATTACHFILE/"Sent" for Data, TRANFILE/"TrSt" for Tran.
            switch (DataOrTran)
            {
                case TDataOrTran.Data:
                    {
                        AttachFile = "ATTACHFILE";
                        TabFile = "Sent";
                        break;
                    }

                case TDataOrTran.Tran:
                    {
                        AttachFile = "TRANFILE";
                        TabFile = "TrSt";
                        Msg = Msg + " " + MessageTranslator.TransMsg(41198);
                        break;
                    }
            }


            // BasePath is passed by reference and used afterwards as given back. The attachment
            // path below is made by plain concatenation, BasePath + file name.
            WL.WebMakeDir(ref BasePath);

            // This FROM/WHERE text is shared by the count and the row query, so both see the same
            // rows. A row qualifies when its file column is not null, its COMSTATE is Wrot or
            // TrWt, it joins to the master, and it passes the REFSTATE filter rewritten with the
            // "m." prefix.
            TabSumi = " From " + oTName + " m," + VendorTableName + " s " + " Where " + database.IsNotNull("m." + AttachFile, false) + " and COMSTATE in ('Wrot','TrWt') and m." + oBumo + "=s." + oVendor + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "m.REFSTATE");
            // Counts distinct codes only. The loop visits one row per distinct code-and-file
            // combination, so a code with two files gives a count of 1 but two rows. The progress
            // log's "n/total" can therefore go past the total.
            TotalCount = database.GetInt("Select Count(Distinct(m." + oBumo + ")) " + TabSumi);

            // With nothing to send, MsgSW shows the message depending on ShowMsg, and the method
            // returns false without logging the start.
            if (TotalCount == 0)
            {
				utilities.MsgSW(ShowMsg, Msg + "\r\n" + MessageTranslator.TransMsg(40801));
                return result;
            }

            if (!(settings.CommunicationByFolder))
            {
                AppStartup.Log.Write(settings.WebSupplyLogLevel, Msg + MessageTranslator.TransMsg(40951), true);
            }

            if (Success)
            {
                mbdr = new DataRowEditor();
                try
                {
                    // Clears any earlier skip-all choice, so SendMail can show the confirm form
                    // again for this batch.
                    if (Mailer.isNotNull())
                    {
                        Mailer.skipAll = false;
                    }

                    // A do/while loop is used because GetSQL leaves the reader on the first row
                    // when it returns true. Next() then moves on until no rows are left.
                    if (mbdr.GetSQL("Select Distinct(m." + oBumo + ") as " + oBumo + ",m." + AttachFile + ",s." + sCustKey + ",s.BUSHO,s.HITO,s.TEL,s.FAX,s.ZIP,s.ADR1,s.ADR2,s.MAIL " + TabSumi + " Order by m." + oBumo))
                    {
                        do
                        {
                            oCust = "";
                            sFileName = "";
                            switch (DataOrTran)
                            {
                                case TDataOrTran.Data:
                                    {
                                        sFileName = mbdr.AttachFile;
                                        break;
                                    }

                                case TDataOrTran.Tran:
                                    {
                                        sFileName = mbdr.TranFile;
                                        break;
                                    }
                            }

                            // The row's code comes from Vendor for host tables and from Cust for
                            // terminal tables. The body is the name column, BUSHO, HITO plus a
                            // translated suffix, and the configured body text. The subject comes
                            // from settings, chosen by host or terminal and Data or Tran.
                            switch (ByHostOrTrmnl)
                            {
                                case TByHostOrTrmnl.Host:
                                case TByHostOrTrmnl.HostYotei:
                                    {
                                        oCust = mbdr.Vendor;
                                        switch (DataOrTran)
                                        {
                                            case TDataOrTran.Data:
                                                {
                                                    Body = mbdr.GetStr(sCustKey) + "\r\n" + mbdr.Busho + "\r\n" + mbdr.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + settings.MsgSendBodyText_Host;
                                                    Subject = settings.MsgSendSubject_Host;
                                                    break;
                                                }
                                            case TDataOrTran.Tran:
                                                {
                                                    Body = mbdr.GetStr(sCustKey) + "\r\n" + mbdr.Busho + "\r\n" + mbdr.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + settings.MsgTranBodyText_Host;
                                                    Subject = settings.MsgTranSubject_Host;
                                                    break;
                                                }
                                        }

                                        break;
                                    }
                                case TByHostOrTrmnl.Trmnl:
                                case TByHostOrTrmnl.TrmnlYotei:
                                    {
                                        oCust = mbdr.Cust;
                                        switch (DataOrTran)
                                        {
                                            case TDataOrTran.Data:
                                                {
                                                    Body = mbdr.GetStr(sCustKey) + "\r\n" + mbdr.Busho + "\r\n" + mbdr.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + settings.MsgSendBodyText_Trml;
                                                    Subject = settings.MsgSendSubject_Trml;
                                                    break;
                                                }
                                            case TDataOrTran.Tran:
                                                {
                                                    Body = mbdr.GetStr(sCustKey) + "\r\n" + mbdr.Busho + "\r\n" + mbdr.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + settings.MsgTranBodyText_Trml;
                                                    Subject = settings.MsgTranSubject_Trml;
                                                    break;
                                                }
                                        }

                                        break;
                                    }
                            }

                            // In folder mode no mail is sent and every row counts as a success, so
                            // COMSTATE is still updated below.
                            if (!(settings.CommunicationByFolder))
                            {
                                string fpath = BasePath + sFileName;
                                bOK = false;
                                switch (DataOrTran)
                                {
                                    case TDataOrTran.Data:
                                        {
                                            // The Data path goes through SendMail and may show the
                                            // confirm form. It succeeds only when SendMail returns
                                            // true and WL.mailer.Success is also true.
                                            bOK = SendMail(mbdr.Mail, Subject, Body, new List<string>() { fpath }, true, false)
                                            ? WL.mailer.Success : false;
                                            break;
                                        }
                                    case TDataOrTran.Tran:
                                        {
                                            // The Tran path skips SendMail entirely, so no confirm
                                            // form and no sender-name suffix on the subject. The
                                            // record is built with this.Mailer but sent with
                                            // WL.mailer, and the result is read from WL.mailer.
                                            TMailRc rc = new TMailRc(Mailer, mbdr.Mail, Subject, Body, new List<string>() { fpath });
                                            WL.mailer.SendMailRc(rc, false);
                                            bOK = WL.mailer.Success;
                                            break;
                                        }
                                }

                                if (bOK)
                                {
                                    // FileAddCnt is raised only after the row is handled, so the
                                    // first row logs "0/total".
                                    AppStartup.Log.Write(settings.WebSupplyLogLevel, MessageTranslator.TransMsg(40952)
                                    + FileAddCnt.ToString() + "/" + TotalCount.ToString() + MessageTranslator.TransMsg(247) + oCust + MessageTranslator.TransMsg(40953) + mbdr.Mail + MessageTranslator.TransMsg(40954) + sFileName, true);
                                    Success = true;
                                }
                                else
                                {
                                    // Failures are always written at log level 1, whatever
                                    // WebSupplyLogLevel is.
                                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(40955) + oCust + MessageTranslator.TransMsg(40953) + mbdr.Mail + MessageTranslator.TransMsg(40954) + sFileName, true);
                                    Success = false;
                                }
                            }
                            else
                            {
                                Success = true;
                            }

                            if (Success)
                            {
                                // Marks every row with this code and file that passes the REFSTATE
                                // filter, which may include rows beyond the one read from the
                                // join.
                                database.ExeSQLNoInputDate("update " + oTName + " Set COMSTATE=" + database.QuoteValue(TabFile) + " where " + oBumo + "=" + database.QuoteValue(oCust) + " and " + AttachFile + "=" + database.QuoteValue(sFileName) + " and " + OrderDataExchange.RefStateNotInAMotSQL);
                                // Only for Tran with Host, not HostYotei. This second update runs
                                // after the first, so rows with a non-null ANSERR end up as "Err"
                                // with REFSTATE and CMMD cleared, instead of "TrSt".
                                if ((DataOrTran == TDataOrTran.Tran) && (ByHostOrTrmnl == TByHostOrTrmnl.Host))
                                {
                                    database.ExeSQLNoInputDate("update " + oTName + " Set COMSTATE=" + database.QuoteValue("Err") + " , REFSTATE=" + database.QuoteValue("") + ", CMMD=" + database.QuoteValue("") + " where " + oBumo + "=" + database.QuoteValue(oCust) + " and " + AttachFile + "=" + database.QuoteValue(sFileName) + " and " + database.IsNotNull("ANSERR", false) + " and " + OrderDataExchange.RefStateNotInAMotSQL);
                                }
                            }
                            else
                            {
                                // The first failed send stops the loop. Rows not yet reached keep
                                // their old COMSTATE and are picked up again on the next call.
                                Success = false;
                                break;
                            }

                            FileAddCnt += 1;
                        }
                        while (mbdr.Next());
                        if (!(settings.CommunicationByFolder))
                        {
                            AppStartup.Log.Write(settings.WebSupplyLogLevel, MessageTranslator.TransMsg(40956) + FileAddCnt.ToString() + MessageTranslator.TransMsg(40957) + TotalCount.ToString(), true);
                        }
                    }
                }
                finally
                {
					// Free runs even when a send or an update throws.
					mbdr.Free();
                }
            }

            if (!(settings.CommunicationByFolder))
            {
                AppStartup.Log.Write(settings.WebSupplyLogLevel, Msg + MessageTranslator.TransMsg(40958), true);
            }

            // Reached on every path except the early return for a zero count.
            SharedState.ErrF.Return();
            // True only when no row failed. A failure breaks the loop with Success left false.
            result = Success;
            return result;
        }

        /// <summary>
        /// メール添付ファイルのファイル名を分解して、
        /// <para>送信対象のファイルかどうかを判定する</para>
        /// </summary>
        /// <param name="fname">確認したいファイルのファイル名</param>
        /// <param name="ftype">ファイル名の先頭部分のファイル種類</param>
        /// <param name="vendor">ファイル名に含まれる送信先のコード</param>
        /// <param name="mailadr">送信先メールアドレス</param>
        /// <param name="date">ファイル名の日時部分</param>
        /// <param name="isMerge">統合前のファイル名の場合はTrue</param>
        /// <returns>送信対象のファイルの場合はTrue、それ以外はFalseを返す</returns>
        public bool isTenpFiletype(string fname, out string ftype, out string vendor, out string mailadr, out string date, bool isMerge = false)
        {
            // Out values are cleared first. On a false return, the ones already parsed keep what
            // they got.
            ftype = "";
            vendor = "";
            mailadr = "";
            date = "";
            string fn = Path.GetFileName(fname);
            // The name is split into type, code and date parts. For example,
            // "SLIP_V001_240101.pdf" gives type SLIP, code V001 and date 240101. With isMerge set,
            // an extra trailing "_" segment is removed first, so "SLIP_V001_240101_2.pdf" gives
            // the same three parts.
            ftype = AppStartup.Ui.CutStr("_", ref fn, false);
            if (ftype.isNull())
            {
                return false;
            }
            // The type is compared in upper case against AppGlobals.MailHeaderList. Any other
            // prefix makes the file not sendable.
            if (ftype.ToUpper().NotIn(AppGlobals.MailHeaderList))
            {
                return false;
            }
            string fn2 = fn;
            fn = AppStartup.Ui.CutStr(".", ref fn2, false);
            if (isMerge)
            {
                fn2 = fn;
                fn = AppStartup.Ui.CutStrEnd("_", ref fn2);
            }
            vendor = AppStartup.Ui.CutStrEnd("_", ref fn);
            if (vendor.isNull())
            {
                return false;
            }
            // SRVC, SCMT and SCMTY codes are looked up in the customer master, and every other
            // type in the section master. A record with no mail address makes the file not
            // sendable.
            if (ftype.ToUpper().In("SRVC", "SCMT", "SCMTY"))
            {
                TCustRc cmRc = new TCustRc();
                AppStartup.LedgerDb.GetCustRc(vendor, ref cmRc, true, true);
                if (cmRc.Mail.isNull())
                {
                    return false;
                }
                mailadr = cmRc.Mail;
            }
            else
            {
                TSectRc smRc = new TSectRc();
                AppStartup.LedgerDb.GetSectRc(vendor, ref smRc, true, true);
                if (smRc.Mail.isNull())
                {
                    return false;
                }

                mailadr = smRc.Mail;
            }
            date = fn;
            // A name with no part after the code's underscore gives an empty date and returns
            // false.
            if (date.isNull())
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// ExistFileメソッド
		/// <para>メールフォルダに送信対象のファイルが存在するかを返す処理</para>
		/// </summary>
		/// <returns>送信対象のファイルが1つ以上存在する場合はTrue、それ以外はFalseを返す</returns>
		public bool ExistFile()
		{
			string ftype;
			string vendor;
			string mailadr;
			string date;

			// Searches only the top level of the mail folder, without the isMerge handling, and
			// stops at the first file that qualifies.
			string[] files = Directory.GetFiles(Mailer.GetMailFolder(),"*.*", SearchOption.TopDirectoryOnly);
			foreach (string f in files)
			{
				if (isTenpFiletype(f, out ftype, out vendor, out mailadr, out date))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// SendFilesメソッド
		/// <para>送信フォルダ内のファイルを送信する</para>
		/// </summary>
		/// <param name="Frm">呼び出し元のフォーム</param>
		/// <param name="Subject">メールの件名</param>
		/// <param name="Message">メールの本文</param>
		/// <param name="ext">指定された拡張子</param>
        public void SendFiles(Form Frm, string Subject, string Message, string ext)
        {
            try
            {

                // Shows the busy cursor. The finally block restores it on every exit, including
                // exceptions.
                SharedState.Vocabulary.MouseHG(Frm);

				string wk = "";

				// Lets GetGenpFile attach each GENP file again in this new run.
				this.processedPaths.Clear();

				if (ext.isNotNull())
				{
					// For MainForm and PrinSagyForm with DenpAttachMode 1, a PDF filter is
					// switched to CSV. For example, "pdf" becomes "CSV" and then the pattern
					// "*.CSV".
					if (Frm.In(PrinSagyForm.Instance, MainForm.Instance) && settings.DenpAttachMode == 1
						&& ext.ToUpper().EndsWith("PDF"))
					{
						ext = ext.ToUpper().Replace("PDF", "CSV");
					}
                    // Adds the dot if missing, so "csv" becomes the pattern "*.csv". An empty
                    // extension matches every file.
                    if (!ext.StartsWith("."))
                    {
                        ext = "." + ext;
					}
					wk = "*" + ext;
				}
				else
				{
					wk = "*.*";
				}

				List<string> Dlst;
				string workdir = Mailer.GetMailFolder();
				// A caller-supplied subject is used for every mail. Otherwise the subject and body
				// are picked per file type, and a type with no match keeps the previous file's
				// text.
				bool isSubExistsAlready = Subject.isNotNull();

				var files = Directory.GetFiles(workdir, wk, SearchOption.TopDirectoryOnly);
				// Sorting sends the files in path order.
				Array.Sort(files);

				foreach (string fnamePath in files)
				{
					bool b1 = true;
					bool b2 = true;
					string fnameonly = Path.GetFileName(fnamePath);
					// First pass: every sendable type except GENP, each file as the start of its
					// own mail.
					if (isTenpFiletype(fnameonly, out string ftypeNow, out string vendor, out string mailadr, out string date) && ftypeNow.ToUpper() != "GENP")
					{

						// Size limits apply only when Maxtempfilesize is not 0 and the type is
						// CONS, GAIC, SLIP or WORK. The GENP size comes from the one file whose
						// path has the type replaced by GENP, and the CSV size counts only in
						// DenpAttachMode 2.
						if (AppStartup.Network.Maxtempfilesize != 0 && ftypeNow.ToUpper().In("CONS", "GAIC", "SLIP", "WORK"))
						{
							string genpf = "";
							long genpfsize = 0, pdfsize = 0, csvfsize = 0;

							if (File.Exists(fnamePath))
							{
								FileInfo gfi = new FileInfo(fnamePath);
								pdfsize = gfi.Length;
							}
							if (settings.DenpAttachMode == 2)
							{
								string genpfc = GetCsvFileName(fnamePath);
								if (File.Exists(genpfc))
								{
									FileInfo gfi = new FileInfo(genpfc);
									csvfsize = gfi.Length;
								}
							}
							if (ftypeNow == "CONS") { genpf = fnamePath.Replace("CONS", "GENP"); }
							if (ftypeNow == "GAIC") { genpf = fnamePath.Replace("GAIC", "GENP"); }
							if (ftypeNow == "SLIP") { genpf = fnamePath.Replace("SLIP", "GENP"); }
							if (ftypeNow == "WORK") { genpf = fnamePath.Replace("WORK", "GENP"); }
							if (File.Exists(genpf))
							{
								FileInfo gfi = new FileInfo(genpf);
								genpfsize = gfi.Length;
							}

							// The limit is in MB. For example, with a limit of 5, a 3 MB file plus
							// a 3 MB GENP file reaches 5242880 bytes, so b1 is false and no GENP
							// files are attached. A 1 MB CSV then checks 3+1 MB without the GENP
							// size, which is under the limit, so b2 stays true.
							if ((genpfsize + pdfsize) >= AppStartup.Network.Maxtempfilesize * 1048576)
							{
								b1 = false;
							}
							if (AppStartup.Network.DenpAttachMode == 2)
							{
								if (b1)
								{
									if ((genpfsize + pdfsize + csvfsize) >= AppStartup.Network.Maxtempfilesize * 1048576)
									{
										b2 = false;
									}
								}
								else
								{
									if ((pdfsize + csvfsize) >= AppStartup.Network.Maxtempfilesize * 1048576)
									{
										b2 = false;
									}
								}
							}
						}

						Dlst = new List<string>();
						Dlst.Add(fnamePath);

						if (isSubExistsAlready == false)
						{
							if (ftypeNow.ToUpper() == "YoteiKanri".ToUpper())
							{
								Subject = settings.MailSubjectPlanList;
								Message = settings.MailMessagePlanList;
							}
							if (ftypeNow.ToUpper() == "Naiji".ToUpper())
							{
								Subject = settings.MailSubjectSeikNaiji;
								Message = settings.MailMessageSeikNaiji;
							}
							if (ftypeNow.ToUpper() == "Slip".ToUpper())
							{
								Subject = settings.MailSubjectOrder;
								Message = settings.MailMessageOrder;
							}
							if (ftypeNow.ToUpper() == "Work".ToUpper())
							{
								Subject = settings.MailSubjectWork;
								Message = settings.MailMessageWork;
							}
							if (ftypeNow.ToUpper() == "Gaic".ToUpper())
							{
								Subject = settings.MailSubjectGaic;
								Message = settings.MailMessageGaic;
							}
							if (ftypeNow.ToUpper() == "Cons".ToUpper())
							{
								Subject = settings.MailSubjectCons;
								Message = settings.MailMessageCons;
							}
						}

						// Only PDFs under the size limit get their GENP companions. GetGenpFile
						// returns the file itself first, followed by the companions.
						if (fnamePath.ToUpper().EndsWith(".PDF") & b1)
						{
							Dlst = GetGenpFile(fnamePath);
						}
                        
						// The matching CSV is attached only from MainForm or PrinSagyForm, in
						// DenpAttachMode 2, and when b2 allows it.
						if (Frm.In(MainForm.Instance, PrinSagyForm.Instance) && ((int)settings.DenpAttachMode).In(2) & b2)
						{
							string filenameone = GetCsvFileName(fnamePath);
							if (filenameone.isNotNull())
							{
								Dlst.Add(filenameone);
							}
						}

						// A failed or cancelled send ends only this pass, and the GENP and CSV
						// passes below still run. DenpMailMode is true for MainForm, PrinSagyForm
						// and ReservationForm.
						if (SendMail(mailadr, Subject, Message, Dlst, true, Frm.In(MainForm.Instance, PrinSagyForm.Instance, ReservationForm.Instance)) == false)
						{
							break;
						}
						if (Frm.In(MainForm.Instance, PrinSagyForm.Instance))
						{
							// For each mail sent, adds a condition matching rows whose DESNAME
							// starts with the upper-case type and whose VENDOR, or BUMO when
							// DOFUKUSUU is 5, equals the code. ReservationForm adds a CUST
							// condition instead.
							MailSumiKousinWhereStr = database.BetweenOr(MailSumiKousinWhereStr, " ((DOFUKUSUU in(0,1,2,3,4) and DESNAME LIKE '"
								+ ftypeNow.ToUpper() + "%' and VENDOR=" + database.QuoteValue(vendor) + ") or (DOFUKUSUU = 5 and DESNAME LIKE '"
								+ ftypeNow.ToUpper() + "%' and BUMO=" + database.QuoteValue(vendor) + "))");
						}
						else
						{
							if (Frm == ReservationForm.Instance)
							{
								MailSumiKousinWhereStr = database.BetweenOr(MailSumiKousinWhereStr, " (CUST=" + database.QuoteValue(vendor) + ")");
							}
						}
					}
				}
				// Calls the sender's EndMailMsg directly, so the confirm form stays open for the
				// later passes.
				Mailer.EndMailMsg();

				// Second pass: the folder is listed again, and every GENP file found is sent as
				// its own mail. processedPaths is not checked here.
				string[] files2 = Directory.GetFiles(workdir, wk, SearchOption.TopDirectoryOnly);

				foreach (string fnamePath in files2)
				{
					string fnameonly = Path.GetFileName(fnamePath);
					if (isTenpFiletype(fnameonly, out string ftypeNow, out string vendor, out string mailadr, out string date) && ftypeNow.ToUpper() == "GENP")
					{
						Dlst = new List<string>();
						Dlst.Add(fnamePath);

						if (isSubExistsAlready == false)
						{
							if (ftypeNow.ToUpper() == "Genp".ToUpper())
							{
								Subject = settings.MailSubjectGenp;
								Message = settings.MailMessageGenp;
							}
						}

						if (SendMail(mailadr, Subject, Message, Dlst, true, Frm.In(MainForm.Instance, PrinSagyForm.Instance)) == false)
						{
							break;
						}
					}
				}

				// The CSV pass runs when DenpAttachMode is 2 or the caller is PrinSagyForm or
				// MainForm. Otherwise the method returns here.
				if (AppStartup.Network.DenpAttachMode != 2 && !Frm.In(PrinSagyForm.Instance, MainForm.Instance))
                {                   
					return;
				}
                Mailer.EndMailMsg();

                // Uses a fixed "*.csv" pattern, whatever the ext filter was. The type check here
                // is case-sensitive against upper-case names.
                string[] csvfile = Directory.GetFiles(workdir, "*.csv", SearchOption.TopDirectoryOnly);
                
                foreach (string fnamePath in csvfile)
                {
                    string fnameonly = Path.GetFileName(fnamePath);
                    if (isTenpFiletype(fnameonly, out string ftypeNow, out string vendor, out string mailadr, out string date) && ftypeNow.In("SLIP", "GAIC", "CONS", "WORK"))
                    {                       
                        Dlst = new List<string>();
                        Dlst.Add(fnamePath);

                        if (isSubExistsAlready == false)
                        {
                            if (ftypeNow.ToUpper() == "Slip".ToUpper())
                            {
                                Subject = settings.MailSubjectOrder;
                                Message = settings.MailMessageOrder;
                            }
                            if (ftypeNow.ToUpper() == "Work".ToUpper())
                            {
                                Subject = settings.MailSubjectWork;
                                Message = settings.MailMessageWork;
                            }
                            if (ftypeNow.ToUpper() == "Gaic".ToUpper())
                            {
                                Subject = settings.MailSubjectGaic;
                                Message = settings.MailMessageGaic;
                            }
                            if (ftypeNow.ToUpper() == "Cons".ToUpper())
                            {
                                Subject = settings.MailSubjectCons;
                                Message = settings.MailMessageCons;
                            }
                        }
                        
                        if (SendMail(mailadr, Subject, Message, Dlst, true, Frm.In(MainForm.Instance, PrinSagyForm.Instance)) == false)
                        {
                            break;
                        }
                    }
                }

                return;
			}
			catch (Exception e)
			{
				// Any exception is shown and then swallowed. Mails already sent stay sent, and the
				// cursor is restored in finally.
				AppStartup.Err.Show(MessageTranslator.TransMsg(36463), e);
				return;
			}
			finally
			{
				SharedState.Vocabulary.MouseDef(Frm);
			}
		}

		/// <summary>
		/// PDFファイルと同名のCSVファイルを見つける
		/// </summary>
		/// <param name="fName">PDFファイルのフルパス</param>
		/// <returns>CSVファイルが存在する場合はそのパス、それ以外は空文字を返す</returns>
		public string GetCsvFileName(string fName)
        {
           
            // A null or empty path gives an empty string.
            if (fName.isNull())
            {
                return "";
            }
          
            // Keeps the directory and base name and swaps the extension, so
            // "C:\m\SLIP_V001_240101.pdf" is checked as "C:\m\SLIP_V001_240101.csv".
            string f1 = System.IO.Path.GetDirectoryName(fName)
                + "\\" + System.IO.Path.GetFileNameWithoutExtension(fName)
                + ".csv";
         
            if (File.Exists(f1))
            {
                return f1;
            }
            return "";
        }

		/// <summary>
		/// 該当ファイルのGENPパスを取得する
		/// </summary>
		/// <param name="fName">フルパスのファイル名</param>
		/// <returns>該当ファイルと対応するGENPファイルのパスのリスト</returns>
		public List<string> GetGenpFile(string fName)
		{
			// The given file is always the first entry, even when no companion is found.
			List<string> ret = new List<string>();
			ret.Add(fName);
			// Unlike the other folder scans in SendFiles, this one also searches subfolders.
			string[] in_dir = Directory.GetFiles(Mailer.GetMailFolder(), "*.PDF", SearchOption.AllDirectories);

			string withoutLocalT = Path.GetFileName(fName);
            // Removes the type prefix from the file name. For "SLIP_V001_240101.pdf" the remainder
            // "V001_240101.pdf" must appear in a companion's name, such as "GENP_V001_240101.pdf".
            AppStartup.Ui.CutStr("_", ref withoutLocalT, false);
			foreach (string fnamePath in in_dir)
			{
				string fnameonly = Path.GetFileName(fnamePath);
				// A companion must be a different path, start with GENP in any case, contain the
				// remainder, still exist, and not be claimed already in this run.
				if (fnamePath != fName && fnameonly.ToUpper().StartsWith("GENP") && fnameonly.Contains(withoutLocalT)
					&& File.Exists(fnamePath) && !this.processedPaths.Contains(fnamePath))
				{
					ret.Add(fnamePath);
					// Claiming the path stops a later PDF with a matching remainder from attaching
					// the same GENP file again.
					this.processedPaths.Add(fnamePath);
				}
			}
			return ret;
		}

		/// <summary>
		/// EndMailMsgメソッド
		/// </summary>
		public void EndMailMsg()
        {
            // When messages are on, the sender's end message runs and the confirm form is closed,
            // which assumes InitMail created it. When messages are off, this only waits for any
            // send still running.
            if (Mailer.DoMsg)
            {
                Mailer.EndMailMsg();
                if (Mailer.DoKakuninBeforeSend)
                {
                    this.mailBoxForm.Close();
                }
            }
            else
            {
                WaitSendingMail();
            }
        }

        /// <summary>
        /// 送信中の間送らせないようにする処理
        /// </summary>
        public void WaitSendingMail()
        {
            // Checks every 100 ms. DoEvents keeps the UI responsive, so other UI events can run
            // while this waits.
            while (Mailer.SendingMail)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Builds target names of the form "folder\TYPE_CODE_timestamp.pdf" and gives each one its
        /// list of source PDFs, then merges each list. NowTimeStr lets several calls share one
        /// timestamp.
        /// </summary>
        public void MergePDF(bool DoDelete, string NowTimeStr = "")
        {
            var dct = new MultiValueMap();

            string[] in_dir = Directory.GetFiles(Mailer.GetMailFolder(), "*.pdf", SearchOption.AllDirectories);
            string timestamp = utilities.FormatDateTime("yyMMddHHmmss", DateTime.Now);
            if (NowTimeStr.isNotNull())
            {
                timestamp = NowTimeStr;
            }
            Array.Sort(in_dir);
            long info = 0;
            int num = 0;
            string fTypePre = "";
            string fvenderPre = "";
            long threshold = 0;

			// With no size limit, every sendable PDF with the same type and code goes into a
			// single target.
			if (AppStartup.Network.Maxtempfilesize == 0)
			{
				foreach (var fnamePath in in_dir)
				{
					string fnameonly = Path.GetFileName(fnamePath);
					if (isTenpFiletype(fnameonly, out string ftypeNow, out string vendor, out string mailadr, out string date, true))
					{
						dct.Add(Mailer.GetMailFolder() + "\\" + ftypeNow + "_" + vendor + "_" + timestamp + ".pdf", fnamePath);
					}
				}
			}
			else
			{

				// Splits each run of consecutive same type-and-code files into parts. For example,
				// with a 1 MB limit and files of 600 KB, 600 KB and 300 KB: the first stays in the
				// base name, the second brings the total to 1200 KB and starts part "-1" at 600
				// KB, and the third joins "-1" at 900 KB.
				threshold = Convert.ToInt32(AppStartup.Network.Maxtempfilesize * 1048576);
				foreach (var fnamePath in in_dir)
				{
					FileInfo fi = new FileInfo(fnamePath);
					var length = fi.Length;
					string fnameonly = Path.GetFileName(fnamePath);
					if (isTenpFiletype(fnameonly, out string ftypeNow, out string vendor, out string mailadr, out string date, true))
					{
						if (fTypePre != ftypeNow || fvenderPre != vendor)
						{
							num = 0;
							info = fi.Length;
							if (fTypePre != ftypeNow)
							{
								fTypePre = ftypeNow;
							}
							if (fvenderPre != vendor)
							{
								fvenderPre = vendor;
							}
						}
						else
						{
							info += length;
						}
						// A first file that alone reaches the limit also raises num, so its part
						// is named "-1" and no base-name file is made for that group.
						if (info >= threshold)
						{
							num++;
							info = fi.Length;
						}
						if (num == 0)
						{
							dct.Add(Mailer.GetMailFolder() + "\\" + ftypeNow + "_" + vendor + "_" + timestamp + ".pdf", fnamePath);
						}
						else
						{
							dct.Add(Mailer.GetMailFolder() + "\\" + ftypeNow + "_" + vendor + "_" + timestamp + "-" + num + ".pdf", fnamePath);
						}
					}
				}
			}

			// Sources are passed in the order they were added, which is sorted path order.
			// DoDelete is passed through to the merger unchanged.
			foreach (KeyValuePair<string, List<object>> fileset in dct.Entries)
            {
                List<object> files = fileset.Value;
                pdfMerger.Merge(files, fileset.Key, DoDelete); //ファイル統合処理
            }
        }
    }

    public class ErrorGuard
    {
        // エラー時の行番号出力ありで、最初に出たエラーのみセット
        public void Return(ErrorHandler ERR = null)
        {
            // Falls back to AppStartup.Err when no handler is given, and calls
            // ShowLogVw_ShiboriErr before ERR.Return.
            if (ERR == null)
            {
                ERR = AppStartup.Err;
            }
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            ERR.Return();
        }

        // エラー処理宣言
        public void Begin(string PName)
        {
            AppStartup.Err.Begin(PName);
        }

        // エラー処理終了
        public void End(string PName)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            AppStartup.Err.End(PName);
        }

        /// <summary>
        /// 開始
        /// </summary>
        public void BeginF()
        {
            // A non-zero ErrLogCount means an earlier run did not clear it, so a developer message
            // is shown before the count is reset.
            if (AppStartup.Log.ErrLogCount > 0)
            {
                AppStartup.Ui.MsgS("ttf.ErrF.Begin de ErrLogCount ga nokottemasita\r\n" +
                "ErrLogCount>0 ni natta syori no saigo de ttf.ULF.ShowLogVw_ShiboriErr() wo yobu youni site kudasai");
            }

            // BeginF and EndF are meant to be called as a pair: BeginF resets the count and sets
            // IsRenzoku, and EndF clears IsRenzoku and calls ShowLogVw_ShiboriErr.
            AppStartup.Log.ErrLogCount = 0;
            AppStartup.Err.IsRenzoku = true;
        }

		/// <summary>
		/// 終了
		/// </summary>
		public void EndF()
		{
			AppStartup.Err.IsRenzoku = false;
			SharedState.Vocabulary.ShowLogVw_ShiboriErr();
		}

		/// <summary>
		/// ループ開始
		/// </summary>
		public void BeginLoop()
        {
            AppStartup.Err.BeginLoop();
        }

        /// <summary>
        /// ループ終了
        /// </summary>
        public void EndLoop(string msg = "")
        {
            AppStartup.Err.EndLoop(msg);
        }
    }
    public class TransactionGuard
    {
        /// <summary>
        /// Static, so each new TransactionGuard replaces the SqlBuilder used by every instance, and
        /// the last one constructed wins.
        /// </summary>
        public static SqlBuilder DataLayer;
        public TransactionGuard(SqlBuilder dDBL)
        {
            DataLayer = dDBL;
        }

        // トランザクション開始処理
        public bool BeginTrans(System.Data.Common.DbConnection _dbConn, ref System.Data.Common.DbTransaction _dbTran, System.Data.IsolationLevel _isolationLvl, string _transName, bool _DoCheckLockWith = true)
        {
            // The BeginTrans overloads forward directly, without calling ShowLogVw_ShiboriErr.
            return DataLayer.BeginTrans(_dbConn, ref _dbTran, _isolationLvl, _transName, _DoCheckLockWith);
        }
        public bool BeginTrans(string _transName, bool _DoCheckLockWith = true)
        {
            return DataLayer.BeginTrans(_transName, _DoCheckLockWith);
        }

        // トランザクション終了処理
        public bool EndTrans(ref System.Data.Common.DbTransaction _dbTran, string _transName, bool _ShowEndMsg)
        {
            // Every EndTrans and rollback overload calls ShowLogVw_ShiboriErr first and then
            // returns the SqlBuilder result unchanged.
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.EndTrans(ref _dbTran, _transName, _ShowEndMsg);
        }
        public bool EndTrans(string _transName)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.EndTrans(_transName);
        }
        public bool EndTransWithMsg(string _transName)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.EndTransWithMsg(_transName);
        }
        public bool EndTrans(string _transName, bool _ShowEndMsg)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.EndTrans(_transName, _ShowEndMsg);
        }

        // トランザクションRollBack処理
        public bool RBTrans(ref System.Data.Common.DbTransaction _dbTran, string _transName, Exception e)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.RBTrans(ref _dbTran, _transName, e);
        }
        public bool RBTrans(string _transName, Exception ex = null)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.RBTrans(_transName, ex);
        }
        public bool RBTrans(string _transName, string ErrMsg)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.RBTrans(_transName, ErrMsg);
        }
        public bool RBTransInLoop(string _transName, Exception ex)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.RBTransInLoop(_transName, ex);
        }
        public bool RBTransShowErrOldStyle(string ErrTitle, Exception e, string _transName)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.RBTransShowErrOldStyle(ErrTitle, e, _transName);
        }
        public bool RBTransErr(string _transName, Exception e)
        {
            SharedState.Vocabulary.ShowLogVw_ShiboriErr();
            return DataLayer.RBTransErr(_transName, e);
        }
    }
}
