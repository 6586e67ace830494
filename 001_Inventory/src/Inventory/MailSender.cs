/*
 * Sends files from the mailer's mail folder by mail and records sent rows in the database.
 * InitMail prepares the shared Mailer and, when confirmation is on, builds tMailCheck, which
 * SendMail and EndMailMsg then reuse, so InitMail must run before a confirmed send. SendMailSCM
 * walks the partners found by a query, mails each file and updates COMSTATE per row. SendFiles
 * scans the folder, parses each name with isTenpFiletype into type, partner, address and date, and
 * sends in up to three passes. MergePDF groups PDFs by type and partner into merged files, and
 * mMergeMadePdfList keeps GetGenpFile from attaching one GENP file twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    public class MailSender
    {
        /// <summary>
        /// Public and replaceable; InitMail, SendMail, the folder scans and the wait loop all act
        /// on this one instance.
        /// </summary>
        public AlneNix.MailSender Mailer;
        private AppSettings tNN;
        private InventoryCalculator tLL;
        private AppUtilities tUL;
        /// <summary>
        /// Set only by InitMail when Mailer.DoKakuninBeforeSend is on; SendMail and EndMailMsg use
        /// it in that mode, so it must exist before they run.
        /// </summary>
        private ConfirmForm tMailCheck;
        private PdfMerger mMergePdf = new PdfMerger();
        //マージ済みのpdfファイルリスト
        private List<string> mMergeMadePdfList = new List<string>();
        /// <summary>
        /// Grows by one OR-joined condition per sent file in SendFiles through tLL.BetweenOr.
        /// SendFiles never clears it, so conditions from earlier calls stay until it is set again.
        /// </summary>
        public string MailSumiKousinWhereStr = "";

        /// <summary>
        /// With no mailer passed, a new one is built for TMailServerInfo.Other.
        /// </summary>
        public MailSender(AlneNix.MailSender _ML = null)
        {
            if (_ML == null)
            {
                Mailer = new AlneNix.MailSender(TMailServerInfo.Other);
            }
            else
            {
                Mailer = _ML;
            }
            tLL = AppGlobals.LL;//DBLのショートカット
            tUL = AppGlobals.UL;//ULLのショートカット
            tNN = AppGlobals.NN;//NNのショートカット
        }


        /// <summary>
        /// 送信準備
        /// </summary>
        /// <param name="Msg"></param>
        /// <param name="fnc"></param>
        /// <param name="domsg"></param>
        /// <returns></returns>
        public bool InitMail(string Msg, FuncItem fnc, bool domsg)
        {
            // Waits first so that a send still running does not see DoMsg or the settings check
            // change under it.
            WaitSendingMail();
            Mailer.DoMsg = domsg;
            // A failed settings check ends here with false, before any form or dialog is created.
            if (!Mailer.MailSetteiCheck(Msg.isNotNull()))
            {
                return false;
            }

            if (Mailer.DoKakuninBeforeSend)//送信前にチェック画面表示
            {
                // A fresh confirmation form per call; it is bound to the current Mailer, and fnc
                // is attached only when given.
                tMailCheck = new ConfirmForm(Mailer);
                if (fnc != null)
                {
                    tMailCheck.ThisFunc = fnc;
                }

                // With ViewStyle 0 the form is taken out of every MdiClient among
                // FormSizeHolder.Frm's controls, so it is not a child there when SendMail shows it
                // as a dialog.
                if (tNN.ViewStyle == 0)
                {
                    foreach (Control Ctr in FormSizeHolder.Frm.Controls)
                    {
                        if (Ctr is MdiClient)
                        {
                            ((MdiClient)Ctr).Controls.Remove(tMailCheck);
                        }
                    }
                }
            }

            //メール送信開始を知らせるメッセージボックス
            if (!Msg.isNull() && Mailer.DoMsg)
            {
                string Tt = "";//Title
                if (Mailer.DoKakuninBeforeSend)
                {
                    Tt = MessageTranslator.TransMsg(36452);//(送信前に内容をチェックして送信します)
                }
                else
                {
                    Tt = MessageTranslator.TransMsg(36453);//(送信します)
                }
                if (!AppGlobals.UL.MsgDlg(Msg + "\r\n\r\n" + Tt))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ファイル送信
        /// </summary>
        /// <param name="Atesaki"></param>
        /// <param name="Title"></param>
        /// <param name="Honbun"></param>
        /// <param name="FileName"></param>
        /// <param name="domsg"></param>
        /// <param name="DenpMailMode">伝票の添付メールの場合はtrue</param>
        /// <returns></returns>
        public bool SendMail(string Atesaki, string Title, string Honbun, List<string> FileName, bool domsg = true, bool DenpMailMode = false)
        {
            // Canceled is reset on each call, so only a cancel made in this call's dialog counts
            // below.
            Mailer.Canceled = false;
            Mailer.DoMsg = domsg;
            //件名の末尾に送信者の名前を付ける
            if (Title.Pos(Mailer.SMTPRc.MsgSendFromName, false) < 0)
            {
                Title = Title + "(" + Mailer.SMTPRc.MsgSendFromName + ")";
            }

            // The check screen needs confirmation mode, messages on and no earlier skip-all. Since
            // DoMsg is reset from domsg on each call, it is skipAll that sends later calls
            // straight to the else branch once the user chooses it.
            if (Mailer.DoKakuninBeforeSend && Mailer.DoMsg && Mailer.skipAll == false)//送信前にチェック画面表示
            {
                tMailCheck.SetMailAdr(Atesaki, Title, Honbun, FileName, DenpMailMode);
                tMailCheck.TopLevel = true;
                tMailCheck.ShowDialog();
                if (Mailer.skipAll)
                {
                    Mailer.DoMsg = false;
                }
                if (Mailer.Canceled)
                {
                    // A cancel in the dialog is handed to AppGlobals.Err.CancelProc with a
                    // translated message.
                    AppGlobals.Err.CancelProc(MessageTranslator.TransMsg(42266));
                }
            }
            else//チェック表示しない場合
            {
                // Without the check screen the mail record is built and sent at once through
                // Mailer.
                TMailRc MailRc = new TMailRc(Mailer, Atesaki, Title, Honbun, FileName);
                Mailer.SendMailRc(MailRc);
            }
            // Both paths report Mailer.Success; on the dialog path it is whatever the confirmed
            // send left there.
            return Mailer.Success;
        }

        /// <summary>
        /// 発注書、受取書、請求書のファイル送信
        /// </summary>
        /// <param name="WL"></param>
        /// <param name="ByHostOrTrmnl">ホストor取引先コード</param>
        /// <param name="DataOrTran">データ（PDFファイル）orトラン</param>
        /// <param name="ShowMsg"></param>
        public bool SendMailSCM(OrderDataExchange WL, TByHostOrTrmnl ByHostOrTrmnl, TDataOrTran DataOrTran, bool ShowMsg)
        {
            // Returned as false only on the early exit when there is nothing to send.
            bool msg = false;
            DataRowEditor RR;
            string Tbl = "", TSectbl = "", FileName = "", SentStatus = "",
                MSg2 = "", TextTo = "", Vendor, hLocalAdrSQL, FTbl;
            string CustVenCol = "";//Custコード(VENDOR or CUST)格納テーブルの列名
            string CustVenName = "";//マスタ側のCustコード(VENDOR or CUST)の列名
            string NameCol = "";//マスタ側の名称の列名
            string SendFolder = "";//送信元のフォルダー
            string AttachFile;//添付ファイル名
            string MsgSubject = "";//件名
            int numrest = 0,//処理ファイル残数
                numall = 0;//処理ファイル総数
            bool OkFlg;//送信成功フラグ
            bool isOk = true;//全送信が完了したフラグ

            // Sets the table pair and join columns. Host and HostYotei join their table to SectTbl
            // on VENDOR = BUMO and read the name from BNAME; Trmnl and TrmnlYotei join to CustTbl
            // on CUST = CUST and read CNAME. Any other value leaves these strings empty.
            switch (ByHostOrTrmnl)
            {
                case TByHostOrTrmnl.Host:
                    Tbl = AppGlobals.HostTbl;
                    TSectbl = AppGlobals.SectTbl;
                    CustVenCol = "VENDOR";
                    CustVenName = "BUMO";
                    NameCol = "BNAME";
                    MSg2 = MessageTranslator.TransMsg(41339);
                    SendFolder = tNN.SendDataFolder_Host;
                    break;
                case TByHostOrTrmnl.HostYotei:
                    Tbl = AppGlobals.HsFcTbl;
                    TSectbl = AppGlobals.SectTbl;
                    CustVenCol = "VENDOR";
                    CustVenName = "BUMO";
                    NameCol = "BNAME";
                    MSg2 = MessageTranslator.TransMsg(40948);
                    SendFolder = tNN.SendDataFolder_Host;
                    break;
                case TByHostOrTrmnl.Trmnl:
                    Tbl = AppGlobals.TrmlTbl;
                    TSectbl = AppGlobals.CustTbl;
                    CustVenCol = "CUST";
                    CustVenName = "CUST";//取引先
                    NameCol = "CNAME";
                    MSg2 = MessageTranslator.TransMsg(41008);
                    SendFolder = tNN.SendDataFolder_Trml;
                    break;
                case TByHostOrTrmnl.TrmnlYotei:
                    Tbl = AppGlobals.TmFcTbl;
                    TSectbl = AppGlobals.CustTbl;
                    CustVenCol = "CUST";
                    CustVenName = "CUST";//取引先
                    NameCol = "CNAME";
                    MSg2 = MessageTranslator.TransMsg(40950);
                    SendFolder = tNN.SendDataFolder_Trml;
                    break;
            }

            // Data sends the ATTACHFILE column and marks rows Sent; Tran sends TRANFILE, marks
            // TrSt and adds a suffix to the log caption.
            switch (DataOrTran)
            {
                case TDataOrTran.Data:
                    FileName = "ATTACHFILE";
                    SentStatus = "Sent";
                    break;
                case TDataOrTran.Tran:
                    FileName = "TRANFILE";
                    SentStatus = "TrSt";
                    MSg2 = MSg2 + " " + MessageTranslator.TransMsg(41198);
                    break;
            }

            // SendFolder is passed by ref, so attachment paths below use whatever WebMakeDir
            // leaves in it.
            WL.WebMakeDir(ref SendFolder);

            //送信対象の件数
            FTbl = " From " + Tbl + " m," + TSectbl + " s " +
                " Where " + tLL.IsNotNull("m." + FileName) +
                " and COMSTATE in ('Wrot','TrWt') and m." + CustVenCol + "=s." + CustVenName
                + " and " + OrderDataExchange.RefStateNotInAMotSQL.Replace("REFSTATE", "m.REFSTATE");

            // numall counts distinct partners, not files; it is the total shown in the progress
            // log lines.
            numall = tLL.GetInt("Select Count(Distinct(m." + CustVenCol + ")) " + FTbl);

            // With nothing to send, the message is shown depending on ShowMsg and false is
            // returned before any logging or ErrF.Return.
            if (numall == 0)
            {
                tUL.MsgSW(ShowMsg, MSg2 + "\r\n" + MessageTranslator.TransMsg(40801));
                return msg;
            }

            if (!tNN.CommunicationByFolder)
            {
                AppGlobals.Log.Write(tNN.WebSupplyLogLevel, MSg2 + MessageTranslator.TransMsg(40951));
            }

            if (isOk)
            {
                RR = new DataRowEditor();

                try
                {
                    if (Mailer.isNotNull())
                    {
                        // skipAll is cleared once per batch, so a skip-all from an earlier batch
                        // does not carry over.
                        Mailer.skipAll = false;//事前確認中止フラグを初期化
                    }

                    // DISTINCT covers the partner, the file and the contact columns, so a partner
                    // with two files gives two rows, each sent as its own mail; ORDER BY keeps one
                    // partner's rows together.
                    if (RR.GetSQL("Select Distinct(m." + CustVenCol + ") as " + CustVenCol + ",m." + FileName + ",s." + NameCol + ",s.BUSHO,s.HITO,s.TEL,s.FAX,s.ZIP,s.ADR1,s.ADR2,s.MAIL " + FTbl + " Order by m." + CustVenCol, false))
                    {
                        do
                        {
                            // Cleared per row so a value from the previous row is never reused.
                            Vendor = "";
                            AttachFile = "";

                            switch (DataOrTran)
                            {
                                case TDataOrTran.Data:
                                    AttachFile = RR.AttachFile;
                                    break;
                                case TDataOrTran.Tran:
                                    AttachFile = RR.TranFile;
                                    break;
                            }

                            // The body is name, department and person plus a translated suffix,
                            // then the configured body text; subject and body come from settings
                            // chosen by direction and by Data or Tran.
                            switch (ByHostOrTrmnl)
                            {
                                case TByHostOrTrmnl.Host:
                                case TByHostOrTrmnl.HostYotei:
                                    Vendor = RR.Vendor;

                                    switch (DataOrTran)
                                    {
                                        case TDataOrTran.Data:
                                            TextTo = RR.GetStr(NameCol) + "\r\n" + RR.Busho + "\r\n" + RR.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + tNN.MsgSendBodyText_Host;
                                            MsgSubject = tNN.MsgSendSubject_Host;
                                            break;
                                        case TDataOrTran.Tran:
                                            TextTo = RR.GetStr(NameCol) + "\r\n" + RR.Busho + "\r\n" + RR.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + tNN.MsgTranBodyText_Host;
                                            MsgSubject = tNN.MsgTranSubject_Host;
                                            break;
                                    }
                                    break;

                                case TByHostOrTrmnl.Trmnl:
                                case TByHostOrTrmnl.TrmnlYotei:
                                    Vendor = RR.Cust;

                                    switch (DataOrTran)
                                    {
                                        case TDataOrTran.Data:
                                            TextTo = RR.GetStr(NameCol) + "\r\n" + RR.Busho + "\r\n" + RR.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + tNN.MsgSendBodyText_Trml;
                                            MsgSubject = tNN.MsgSendSubject_Trml;
                                            break;
                                        case TDataOrTran.Tran:
                                            TextTo = RR.GetStr(NameCol) + "\r\n" + RR.Busho + "\r\n" + RR.Hito + MessageTranslator.TransMsg(36483) + "\r\n" + tNN.MsgTranBodyText_Trml;
                                            MsgSubject = tNN.MsgTranSubject_Trml;
                                            break;
                                    }
                                    break;
                            }

                            // With CommunicationByFolder on, nothing is mailed and the row counts
                            // as sent, so the COMSTATE update below still runs.
                            if (!tNN.CommunicationByFolder)
                            {
                                // No separator is inserted, so SendFolder has to end with one for
                                // the path to be valid.
                                string FilePath = SendFolder + AttachFile;

                                switch (DataOrTran)
                                {
                                    case TDataOrTran.Data:
                                        // Data files go through SendMail, so the check screen can
                                        // appear; the result is then taken from WL.ML.Success.
                                        if (SendMail(RR.Mail, MsgSubject, TextTo, new List<string> { FilePath }))
                                        {
                                            OkFlg = WL.ML.Success;
                                        }
                                        else
                                        {
                                            OkFlg = false;
                                        }
                                        break;
                                    case TDataOrTran.Tran:
                                        // Tran files skip the check screen: the record is built
                                        // from this Mailer but sent through WL.ML.SendMailRc with
                                        // false.
                                        TMailRc MailFile = new TMailRc(Mailer, RR.Mail, MsgSubject, TextTo, new List<string> { FilePath });
                                        WL.ML.SendMailRc(MailFile, false);
                                        OkFlg = WL.ML.Success;
                                        break;
                                    default:
                                        OkFlg = false;
                                        break;
                                }

                                if (OkFlg)
                                {
                                    AppGlobals.Log.Write(tNN.WebSupplyLogLevel, MessageTranslator.TransMsg(40952) + numrest.ToString() + "/" + numall.ToString() + MessageTranslator.TransMsg(247) + Vendor + MessageTranslator.TransMsg(40953) + RR.Mail + MessageTranslator.TransMsg(40954) + AttachFile);
                                }
                                else
                                {
                                    // Failures are always logged at level 1, whatever
                                    // WebSupplyLogLevel is.
                                    AppGlobals.Log.Write(1, MessageTranslator.TransMsg(40955) + Vendor + MessageTranslator.TransMsg(40953) + RR.Mail + MessageTranslator.TransMsg(40954) + AttachFile);
                                }
                            }
                            else
                            {
                                OkFlg = true;
                            }

                            if (OkFlg)
                            {
                                // hLocalAdrSQL stays empty, so it adds nothing to the SET clause.
                                hLocalAdrSQL = "";

                                // Marks only this partner's rows for this file. It runs on the
                                // single table, so the columns and the REFSTATE filter need no m.
                                // prefix.
                                tLL.ExeSQLNoInputDate("update " + Tbl + " Set COMSTATE=" + tLL.MojiIns(SentStatus) + hLocalAdrSQL +
                                " where " + CustVenCol + "=" + tLL.MojiIns(Vendor) + " and " + FileName + "=" + tLL.MojiIns(AttachFile)
                                + " and " + OrderDataExchange.RefStateNotInAMotSQL);

                                // Runs after the update above, so for Host with Tran any row with
                                // ANSERR set ends as Err with REFSTATE and CMMD emptied instead of
                                // TrSt.
                                if (DataOrTran == TDataOrTran.Tran && ByHostOrTrmnl == TByHostOrTrmnl.Host)
                                {
                                    tLL.ExeSQLNoInputDate("update " + Tbl + " Set COMSTATE=" + tLL.MojiIns("Err") + " , REFSTATE=" + tLL.MojiIns("") + ", CMMD=" + tLL.MojiIns("")
                                    + " where " + CustVenCol + "=" + tLL.MojiIns(Vendor) + " and " + FileName + "=" + tLL.MojiIns(AttachFile) + " and " + tLL.IsNotNull("ANSERR") + " and " + OrderDataExchange.RefStateNotInAMotSQL);
                                }
                            }
                            else
                            {
                                // The first failed row stops the loop; the rows after it keep
                                // their COMSTATE and the method returns false.
                                isOk = false;
                                break;
                            }
                        } while (RR.Next());

                        if (!tNN.CommunicationByFolder)
                        {
                            AppGlobals.Log.Write(tNN.WebSupplyLogLevel, MessageTranslator.TransMsg(40956) + numrest + MessageTranslator.TransMsg(40957) + numall.ToString());
                        }

                    }
                }
                finally
                {
                    // Frees the row reader even when sending or an update throws.
                    RR.Free();
                }
            }

            if (!tNN.CommunicationByFolder)
            {
                AppGlobals.Log.Write(tNN.WebSupplyLogLevel, MSg2 + MessageTranslator.TransMsg(40958));
            }

            // ErrF.Return runs on both the success and the failure path, but not on the early
            // numall == 0 exit.
            StaticLoader.ErrF.Return();
            return isOk;
        }

        /// <summary>
        /// ファイル名（添付ファイルフィルの場合はパス付）から添付ファイルタイプ、ベンダー、納入日を取得します。
        /// mailadrにメールアドレスを返します
        /// </summary>
        /// <param name="fname"></param>
        /// <param name="ftype">添付ファイルタイプ</param>
        /// <param name="vendor">発注先、取引先</param>
        /// <param name="mailadr">メールアドレス</param>
        /// <param name="date">納入日</param>
        /// <param name="isMerge">マージファイル(複数枚、物件1、物件2が存在する）の場合はtrue</param>
        /// <returns></returns>
        public bool isTenpFiletype(string fname, out string ftype, out string vendor, out string mailadr, out string date, bool isMerge=false)
        {
            // All outputs start empty, so a false return can still leave ftype or vendor filled
            // from the steps already done.
            ftype = "";
            vendor = "";
            mailadr = "";
            date = "";
            string wAtch = Path.GetFileName(fname);

            // ftype is what CutStr gives for "_"; it must be non-empty and its upper case must be
            // in AppGlobals.MailHeaderList.
            ftype = AppGlobals.UL.CutStr("_", ref wAtch);
            if(ftype.isNull())
            {
                return false;
            }
            if (ftype.ToUpper().NotIn(AppGlobals.MailHeaderList))
            {
                return false;
            }

            string wstr = wAtch;
            // CutStr on "." works on a copy, and its result becomes the working name for the
            // vendor and date steps.
            wAtch = AppGlobals.UL.CutStr(".", ref wstr);

            // For merge sources one more CutStrEnd on "_" is applied before the vendor is taken,
            // so their names may carry one more "_"-separated part.
            if(isMerge)
            {
                wstr = wAtch;
                wAtch = AppGlobals.UL.CutStrEnd("_", ref wstr);
            }

            vendor = AppGlobals.UL.CutStrEnd("_", ref wAtch);

            if (vendor.isNull())
            {
                return false;
            }

            // SRVC, SCMT and SCMTY read the address from the customer record and every other type
            // from the section record; an empty address makes the name fail.
            if (ftype.ToUpper().In(new string[] { "SRVC", "SCMT", "SCMTY" }))
            {
                TCustRc wc = new TCustRc();
                AppGlobals.LL.GetCustRc(vendor, ref wc, true, true);
                if(wc.Mail.isNull())
                {
                    return false;
                }
                mailadr = wc.Mail;
            }
            else
            {
                TSectRc ws = new TSectRc();
                AppGlobals.LL.GetSectRc(vendor, ref ws, true, true);
                if (ws.Mail.isNull())
                {
                    return false;
                }
                mailadr = ws.Mail;
            }
            // The date is what remains after the vendor is cut; an empty remainder also fails.
            date = wAtch;
            if(date.isNull())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// メールファイルフォルダーにファイルがあるか
        /// </summary>
        /// <returns></returns>
        public bool ExistFile()
        {
            // Stops at the first top-level file that passes isTenpFiletype, address lookup
            // included.
            string ftype, vendor,mailadr,date;

            foreach (var item in Directory.GetFiles(Mailer.GetMailFolder(), "*.*", SearchOption.TopDirectoryOnly))
            {
                if(isTenpFiletype(item, out ftype, out vendor, out mailadr, out date))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// ファイルを送信
        /// </summary>
        /// <param name="Frm"></param>
        /// <param name="ext"></param>
        public void SendFiles(Form Frm,  string Subject, string Message, string ext)
        {
            try
            {
                // The wait cursor set here is restored in finally, even after an exception or the
                // early return.
                StaticLoader.MainLibrary.MouseHG(Frm);
                string ff = "";
                mMergeMadePdfList.Clear();
                if (ext.isNotNull())
                {
                    // From the delivery-note and slip forms in DenpAttachMode 1, a PDF filter
                    // turns into CSV. For example, "pdf" becomes "CSV", then ".CSV", and the
                    // pattern is "*.CSV"; an empty ext gives "*.*".
                    if ((Frm.In(DeliveryNoteForm.Frm, SlipForm.Frm)) && tNN.DenpAttachMode == 1 && ext.ToUpper().EndsWith("PDF"))
                    {
                        ext = ext.ToUpper().Replace("PDF", "CSV");
                    }
                    if (!ext.StartsWith("."))
                    {
                        ext = "." + ext;
                    }
                    ff = "*" + ext;
                }
                else
                {
                    ff = "*.*";
                }
                List<string> tmpext;
                string sfolder = Mailer.GetMailFolder();
                //件名、本文が空白の場合はそれぞれ←ｐｄｆの場合はｐｄｆ用を使用して中身を書き換える
                bool fsubject = Subject.isNotNull();

                string[] files = Directory.GetFiles(sfolder, ff, SearchOption.TopDirectoryOnly);
                // Sorting gives a stable name order for sending.
                Array.Sort(files);
                foreach (var fitem in files)
                {
                    bool pdfsendflg = true;
                    bool csvsendflg = true;
                    string wfile = Path.GetFileName(fitem);
                    string ftype, vendor, mailadr, date;
                    if (isTenpFiletype(wfile, out ftype, out vendor, out mailadr, out date))
                    {
                        // GENP files are not sent alone in this pass; they go with their main PDF
                        // through GetGenpFile or in the second pass.
                        if (ftype.ToUpper() == "GENP")
                        {
                            continue;
                        }

                        //ワーニング対象タイプかつ、ファイルが最大容量を超えていれば送信しない。
                        if (AppGlobals.NN.Maxtempfilesize != 0 && ftype.ToUpper().In(new string[] { "CONS", "GAIC", "SLIP", "WORK" }))
                        {
                            string gfil = "";
                            long gsize = 0;
                            long fsize = 0;
                            long cfsize = 0;

                            //納品書のpdfファイルサイズ取得
                            if (File.Exists(fitem))
                            {
                                FileInfo fi = new System.IO.FileInfo(fitem);
                                fsize = fi.Length;
                            }

                            if (tNN.DenpAttachMode == 2)
                            {
                                //対象ファイルに存在するcsvファイルのサイズ取得
                                string csvf = GetCsvFileName(fitem);
                                if (File.Exists(csvf))
                                {
                                    FileInfo fi = new System.IO.FileInfo(csvf);
                                    cfsize = fi.Length;
                                }
                            }

                            // The matching GENP file is found by putting GENP in place of the type
                            // in the full path.
                            if (ftype == "CONS")
                            {
                                gfil = fitem.Replace("CONS", "GENP");
                            }
                            if (ftype == "GAIC")
                            {
                                gfil = fitem.Replace("GAIC", "GENP");
                            }
                            if (ftype == "SLIP")
                            {
                                gfil = fitem.Replace("SLIP", "GENP");
                            }
                            if (ftype == "WORK")
                            {
                                gfil = fitem.Replace("WORK", "GENP");
                            }

                            //源泉で仕込んだ内訳書ファイルのサイズ取得
                            if (File.Exists(gfil))
                            {
                                FileInfo fi = new System.IO.FileInfo(gfil);
                                gsize = fi.Length;
                            }

                            //pdfファイル+内訳書が規定サイズ超え不可能
                            if ((gsize + fsize) >= AppGlobals.NN.Maxtempfilesize * (1024 * 1024))
                            {
                                pdfsendflg = false;
                            }

                            //添付ファイル作成モードが 2 Pdf+Csvの時に、pdfファイル、内訳書、csvを送信できるかどうか
                            if (AppGlobals.NN.DenpAttachMode == 2)
                            {
                                //pdfと内訳書が送信できるかあらかじめ確認してある場合
                                if ((pdfsendflg && (gsize + fsize + cfsize) >= AppGlobals.NN.Maxtempfilesize * (1024 * 1024))
                                    || (!pdfsendflg && (fsize + cfsize) >= AppGlobals.NN.Maxtempfilesize * (1024 * 1024)))
                                {
                                    csvsendflg = false;
                                }
                            }

                        }

                        tmpext = new List<string>();

                        // The file itself is always the first attachment; the size flags only
                        // decide what is added to it.
                        tmpext.Add(fitem);
                        //件名、本文をカスタムしていない場合（前提条件　源泉の内訳書CSVはWSSP生成しない。）
                        if (!fsubject)
                        {
                            ftype = ftype.ToUpper();
                            if (ftype == "YoteiKanri".ToUpper())
                            {
                                Subject = tNN.MailSubjectPlanList;
                                Message = tNN.MailMessagePlanList;
                            }
                            if (ftype == "Naiji".ToUpper())
                            {
                                Subject = tNN.MailSubjectSeikNaiji;
                                Message = tNN.MailMessageSeikNaiji;
                            }
                            if (ftype == "Slip".ToUpper())
                            {
                                Subject = tNN.MailSubjectOrder;
                                Message = tNN.MailMessageOrder;
                            }
                            if (ftype == "Work".ToUpper())
                            {
                                Subject = tNN.MailSubjectWork;
                                Message = tNN.MailMessageWork;
                            }
                            if (ftype == "Gaic".ToUpper())
                            {
                                Subject = tNN.MailSubjectGaic;
                                Message = tNN.MailMessageGaic;
                            }
                            if (ftype == "Cons".ToUpper())
                            {
                                Subject = tNN.MailSubjectCons;
                                Message = tNN.MailMessageCons;
                            }
                        }

                        // The list is replaced by GetGenpFile's result, which still starts with
                        // fitem and adds the matching GENP PDFs.
                        if ((fitem.ToUpper().EndsWith(".PDF")) && (pdfsendflg))
                        {
                            tmpext = GetGenpFile(fitem);
                        }

                        // A same-named CSV is added only from the slip and delivery-note forms in
                        // DenpAttachMode 2, and only if it passed the size check.
                        if (((Frm.In(SlipForm.Frm, DeliveryNoteForm.Frm) && tNN.DenpAttachMode.In(2))) && (csvsendflg))
                        {
                            string csvmpath = GetCsvFileName(fitem);
                            if (csvmpath.isNotNull())
                            {
                                tmpext.Add(csvmpath);
                            }
                        }

                        //メール送信処理
                        if (SendMail(mailadr, Subject, Message, tmpext, domsg: true, DenpMailMode: Frm.In(SlipForm.Frm, DeliveryNoteForm.Frm, CustomerStockForm.Frm)))
                        {
                            // Doubling quotes keeps the vendor a valid SQL literal; for example,
                            // O'N becomes O''N.
                            string sqlvendor = vendor.Replace("'", "''");
                            if (Frm.In(DeliveryNoteForm.Frm, SlipForm.Frm))//納品書、伝票の場合
                            {
                                // Matches rows whose DESNAME starts with the upper-cased type. The
                                // vendor is compared with VENDOR when DOFUKUSUU is 0 to 4 and with
                                // BUMO when it is 5.
                                MailSumiKousinWhereStr = tLL.BetweenOr(MailSumiKousinWhereStr,
                                    " ((DOFUKUSUU in(0,1,2,3,4) and DESNAME LIKE '" + ftype.ToUpper() + "%' and VENDOR='" + sqlvendor +
                                    "') or (DOFUKUSUU = 5 and DESNAME LIKE '" + ftype.ToUpper() + "%' and BUMO='" + sqlvendor + "'))");
                            }
                            else if (Frm == CustomerStockForm.Frm)//取引先在庫連携
                            {
                                MailSumiKousinWhereStr = tLL.BetweenOr(MailSumiKousinWhereStr,
                                    " (CUST='" + sqlvendor + "')");
                            }

                        }
                        else
                        {
                            // A failed or cancelled send ends this pass only; the GENP and CSV
                            // passes still run.
                            break;
                        }
                    }
                }
                //最後のファイル後処理
                Mailer.EndMailMsg();

                //フォルダーに残った"GENP"タイプのファイルをすべて送信 個別送信なし
                foreach (var fitem in Directory.GetFiles(sfolder, ff, SearchOption.TopDirectoryOnly))
                {
                    string wfile = Path.GetFileName(fitem);
                    string ftype, vendor, mailadr, date;
                    if (isTenpFiletype(wfile, out ftype, out vendor, out mailadr, out date))
                    {
                        if (ftype.ToUpper() != "GENP")
                        {
                            continue;
                        }

                        tmpext = new List<string>();
                        tmpext.Add(fitem);

                        //件名、本文をカスタムしていない場合（前提条件　源泉の内訳書CSVはWSSP生成しない。）
                        if (!fsubject)
                        {
                            ftype = ftype.ToUpper();
                            if (ftype == "Genp".ToUpper())
                            {
                                Subject = tNN.MailSubjectGenp;
                                Message = tNN.MailMessageGenp;
                            }
                        }

                        //メール送信処理
                        if (SendMail(mailadr, Subject, Message, tmpext, domsg: true, DenpMailMode: Frm.In(SlipForm.Frm, DeliveryNoteForm.Frm)))
                        {
                            //nop
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // The CSV pass runs only in DenpAttachMode 2 or from the slip and delivery-note
                // forms; the return still passes through finally.
                if (tNN.DenpAttachMode != 2 && Frm.NotIn(DeliveryNoteForm.Frm, SlipForm.Frm))
                {
                    return;
                }
                //最後のファイル後処理
                Mailer.EndMailMsg();

                //画面指定のcsvファイルを送信
                foreach (var fitem in Directory.GetFiles(sfolder, "*.csv", SearchOption.TopDirectoryOnly))
                {
                    string wfile = Path.GetFileName(fitem);
                    string ftype, vendor, mailadr, date;
                    if (isTenpFiletype(wfile, out ftype, out vendor, out mailadr, out date))
                    {
                        if (ftype.NotIn(new string[] { "SLIP", "GAIC", "CONS", "WORK" }))
                        {
                            continue;
                        }

                        tmpext = new List<string>();
                        tmpext.Add(fitem);
                        //件名、本文が空白の場合はそれぞれ←ｐｄｆの場合はｐｄｆ用を使用して中身を書き換える
                        if (!fsubject)
                        {
                            ftype = ftype.ToUpper();
                            if (ftype == "Slip".ToUpper())
                            {
                                Subject = tNN.MailSubjectOrder;
                                Message = tNN.MailMessageOrder;
                            }
                            if (ftype == "Work".ToUpper())
                            {
                                Subject = tNN.MailSubjectWork;
                                Message = tNN.MailMessageWork;
                            }
                            if (ftype == "Gaic".ToUpper())
                            {
                                Subject = tNN.MailSubjectGaic;
                                Message = tNN.MailMessageGaic;
                            }
                            if (ftype == "Cons".ToUpper())
                            {
                                Subject = tNN.MailSubjectCons;
                                Message = tNN.MailMessageCons;
                            }
                        }

                        //メール送信処理
                        if (SendMail(mailadr, Subject, Message, tmpext, domsg: true, DenpMailMode: Frm.In(SlipForm.Frm, DeliveryNoteForm.Frm)))
                        {
                            //nop
                        }
                        else
                        {
                            break;
                        }
                    }
                }


            }
            catch (Exception e)
            {
                // Any exception from the passes is shown through Err.Show instead of reaching the
                // caller.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(36463), e);
            }
            finally
            {
                StaticLoader.MainLibrary.MouseDef(Frm);
            }
        }

        /// <summary>
        /// ファイル名から同ファイル名csvのフルパスを返します。存在しない場合は空文字を返します。
        /// </summary>
        /// <param name="fName"></param>
        /// <returns></returns>
        public string GetCsvFileName(string fName)
        {
            if (fName.isNull())
            {
                return "";
            }
            // The CSV is looked for next to the file under the same base name; for example,
            // C:\m\SLIP_A_1.pdf gives C:\m\SLIP_A_1.csv. A missing file or an empty name gives "".
            string csvpath = Path.GetDirectoryName(fName) + @"\" + Path.GetFileNameWithoutExtension(fName) + @".csv";
            if (File.Exists(csvpath))
            {
                return csvpath;
            }
            return "";
        }
        /// <summary>
        /// ファイル名からメール送信ファイルフォルダー内の同じベンダーコード、同じ納期でGENPタイプに該当するファイルのリストを返します。
        /// </summary>
        /// <param name="fName"></param>
        /// <returns></returns>
        public List<string> GetGenpFile(string fName)
        {
            List<string> retFile = new List<string>();
            retFile.Add(fName);
            // Subfolders are searched as well, and on Windows the "*.PDF" pattern matches any
            // case.
            string[] fnames = Directory.GetFiles(Mailer.GetMailFolder(), "*.PDF", SearchOption.AllDirectories);

            string wfile = Path.GetFileName(fName);

            // CutStr's return value is not used; only what it leaves in wfile serves as the text
            // to match.
            AppGlobals.UL.CutStr("_", ref wfile);
            foreach (var item in fnames)
            {
                string wf = Path.GetFileName(item);
                // A candidate must be a different, existing file whose name starts with GENP and
                // contains that text, and it must not have been taken already in this run.
                if (item != fName && wf.ToUpper().StartsWith("GENP") && wf.Contains(wfile) && File.Exists(item) && !mMergeMadePdfList.Contains(item))
                {
                    retFile.Add(item);
                    mMergeMadePdfList.Add(item);
                }
            }
            return retFile;
        }

        /// <summary>
        /// メール送信後の処理　表示、確認事項のクリア
        /// </summary>
        public void EndMailMsg()
        {
            // With messages on, Mailer finishes its message and the confirmation form is closed,
            // which needs tMailCheck to exist from InitMail. With messages off, this only waits
            // for a send still in progress.
            if (Mailer.DoMsg)
            {
                Mailer.EndMailMsg();
                if (Mailer.DoKakuninBeforeSend)
                {
                    tMailCheck.Close();
                }
            }
            else
            {
                WaitSendingMail();
            }
        }

        /// <summary>
        /// メール送信が終わるまで待つ
        /// </summary>
        public void WaitSendingMail()
        {
            // Polls every 100 ms and pumps the UI message loop with DoEvents so the window stays
            // responsive; it loops for as long as SendingMail stays true.
            while (Mailer.SendingMail)
            {
                //メール送信中なら待つ
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
        }
        /// <summary>
        /// PDFタイプの送信ファイルをマージする
        /// </summary>
        /// <param name="DoDelete">ファイル作成後に使用したてんぷファイルを削除する場合はTrue</param>
        public void MergePDF(bool DoDelete, string NowTimeStr = "")
        {
            //キー　PDfファイルのドライブパス付きフルパス、　バリュー　マージ元のフルパス付きPDFファイルのリスト
            MultiValueDictionary mergelst = new MultiValueDictionary();
            // mergelst maps each output path to the source files added under it; sources come from
            // all subfolders.
            string[] files = Directory.GetFiles(Mailer.GetMailFolder(), "*.pdf", SearchOption.AllDirectories);
            //現在の日時を年月日時分秒で取得　0で埋める。
            string Now = tUL.FormatDateTime("yyMMddHHmmss", DateTime.Now);
            if (NowTimeStr.isNotNull())
            {
                Now = NowTimeStr;
            }

            //取得したファイル順番に並び替え
            Array.Sort(files);
            long FileSize = 0;
            //分割するかどうか
            int pcnt = 0;
            string wftype = "";
            string wvendor = "";
            //マージするファイルサイズ
            long mSize = 0;

            // Without a size limit, all parsed files of one type and vendor go into a single
            // output named type_vendor_Now.pdf.
            if (AppGlobals.NN.Maxtempfilesize == 0)
            {
                string ftype, vendor, mailadr, date;
                foreach (var item in files)
                {
                    string wfile = Path.GetFileName(item);
                    
                    if (isTenpFiletype(wfile, out ftype, out vendor, out mailadr, out date, isMerge :true))
                    {
                        mergelst.Add(Mailer.GetMailFolder() + @"\" + ftype + @"_" + vendor + @"_" + Now + @".pdf", item);
                    }
                }
            }
            else
            {
                //tempファイルの最大容量(MB)
                mSize = Convert.ToInt32(AppGlobals.NN.Maxtempfilesize * 1024 * 1024);
                string ftype, vendor, mailadr, date;
                //ディレクトリのファイルを順次処理
                foreach (var item in files)
                {
                    FileInfo fi = new System.IO.FileInfo(item);
                    long fSize = fi.Length;
                    string wfile = Path.GetFileName(item);
                    if (isTenpFiletype(wfile, out ftype, out vendor, out mailadr, out date, isMerge :true))
                    {

                        // When the type or vendor changes, the part number and running size start
                        // over from this file.
                        if (wftype != ftype || wvendor != vendor)
                        {
                            pcnt = 0;
                            FileSize = fi.Length;
                            if (wftype != ftype)
                            {
                                wftype = ftype;
                            }
                            if (wvendor != vendor)
                            {
                                wvendor = vendor;
                            }
                        }
                        else
                        {
                            FileSize += fSize;
                        }
                        //指定のファイルサイズを超えた場合は番号を採番
                        if (FileSize >= mSize)
                        {
                            pcnt += 1;
                            //超えたたら自分のファイルサイズでリセット
                            FileSize = fi.Length;
                        }
                        if (pcnt == 0)
                        {
                            mergelst.Add(Mailer.GetMailFolder() + @"\" + ftype + @"_" + vendor + @"_" + Now + @".pdf", item);
                        }
                        else
                        {
                            mergelst.Add(Mailer.GetMailFolder() + @"\" + ftype + @"_" + vendor + @"_" + Now + "-" + pcnt.ToString() + @".pdf", item);
                        }

                    }
                }
            }


            // Each output is merged from its source list; DoDelete is passed through unchanged.
            foreach (var item in mergelst.Dct)
            {
                var val = item.Value;
                mMergePdf.Merge(val, item.Key, DoDelete);
            }
        }

    }
}
