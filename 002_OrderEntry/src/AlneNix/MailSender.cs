/*
 * Sends mail with attachments over SMTP for one of three server profiles (Other, Host, Trml), and
 * receives and deletes POP3 messages, saving their attachments into a receive folder. The
 * constructor copies the chosen profile's settings into Smtp, POP3Rc and the flags.
 * MailSetteiCheck validates those settings and folders and resets the send state. SendMailRc then
 * starts one asynchronous send at a time, guarded by SendingMail. Callback_Mail records the
 * outcome and moves the sent attachments to the backup folder, using the index-aligned rcvAttFiles
 * and moveAttFiles lists, and EndMailMsg waits for the send to finish before showing the collected
 * ResultStr. The SCM header methods build and parse the file-name prefixes that decide which
 * backup files are renamed instead of deleted.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
  public class MailSender
  {

    /// <summary>
    /// Created on the first SendMailRc and then reused, so the SendCompleted handler is attached
    /// only once.
    /// </summary>
    public System.Net.Mail.SmtpClient SmtpCliemt_Mail;

    /// <summary>
    /// Backing field for DoMsg. When it is false, Callback_Mail appends outcomes to ResultStr
    /// instead of showing dialogs.
    /// </summary>
    public bool _DoMsg = true;

    /// <summary>
    /// Set true just after SendAsync starts and cleared last in Callback_Mail. SendMailRc and
    /// EndMailMsg poll it while pumping Windows messages, so the completion callback can run on the
    /// UI thread.
    /// </summary>
    public bool SendingMail;

    public bool Canceled;

    public bool skipAll;

    /// <summary>
    /// Counts successful sends since the last Clear, or since EndMailMsg last showed a result.
    /// EndMailMsg prints this count in its header line.
    /// </summary>
    private int SucessCnt;
    /// <summary>
    /// 正常に送信したメールの送信先のリスト、送信先が重複していたらリストには一つしか入らない
    /// </summary>
    public List<string> SuccessList = new List<string>();

    /// <summary>
    /// メール送信結果の文字列、登録されていればEndMailMsgメソッドで表示する
    /// </summary>
    /// <remarks></remarks>
    public string ResultStr = "";

    /// <summary>
    /// Reset to true at the start of each SendMailRc and set false on an early abort. Callback_Mail
    /// then overwrites it with whether the send finished without error or cancellation.
    /// </summary>
    public bool Success = true;

    /// <summary>
    /// Selects which settings group the folder and list getters read. Miteigi, or any value outside
    /// the three profiles, makes them call Err.Exit.
    /// </summary>
    public TMailServerInfo MailServerInfo = TMailServerInfo.Miteigi;

    public SmtpSettings Smtp;

    /// <summary>
    /// POP3 account used by PopBeforeSmtp. For Other it is built from the POP-before-SMTP settings,
    /// with an empty receive address and folder and SSL off.
    /// </summary>
    public TPOP3Rc POP3Rc;

    /// <summary>
    /// Copied from the Other-profile setting, or from the SCM setting for Host and Trml.
    /// </summary>
    public bool DoKakuninBeforeSend;

    /// <summary>
    /// When true, SendMailRc refuses to replace a non-transfer file that already sits in the backup
    /// folder and aborts the send with an explanation.
    /// </summary>
    public bool CanNotMail2Send;

    public bool DeliveryNotification;

    /// <summary>
    /// 0, 1 and 2 map to High, Normal and Low priority in SendMailRc. Any other value leaves the
    /// MailMessage default.
    /// </summary>
    public int Priority;

    public AppSettings Settings;

    /// <summary>
    /// Attachment paths of the message in flight. Each entry pairs by index with moveAttFiles, so
    /// Callback_Mail can move every file to its backup path.
    /// </summary>
    private List<string> rcvAttFiles = new List<string>();

    /// <summary>
    /// Backup destination for each attachment, in the same order as MailRc.FileNames. It stays
    /// empty when the mail and backup folders are the same, so the count check in Callback_Mail
    /// skips the move.
    /// </summary>
    private List<string> moveAttFiles = new List<string>();


    public bool DoMsg
    {
      get
      {
        return _DoMsg;
      }
      set
      {
        _DoMsg = value;
      }
    }



    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MailSender(TMailServerInfo ServerInfo)
    {
      Settings = AppStartup.Network;
      MailServerInfo = ServerInfo;
      // Each case fills Smtp, POP3Rc, the confirmation flag, the notification and priority values
      // and CanNotMail2Send from that profile's own settings group.
      switch (ServerInfo)
      {

        case TMailServerInfo.Other:
          Smtp = new SmtpSettings(Settings.CompanyName, Settings.MsgSendFromName, Settings.MsgSendFromAdr, Settings.MsgSendReplyToAdr, Settings.SMTPServerName, Settings.SMTPPort, Settings.SMTPUseSMTPAuthenticate, Settings.SMTPUsePOPbeforeSMTP, Settings.SMTPUseSSL, Settings.SMTPUserName, Settings.SMTPPassword, Settings.DeliveryNotification, Settings.Priority);
          POP3Rc = new TPOP3Rc(Settings.POPbeforeSMTPServerName, Settings.POPbeforeSMTPPort, Settings.POPbeforeSMTPUserName, "", Settings.POPbeforeSMTPPassword, "", false);

          DoKakuninBeforeSend = AppStartup.Network.DoKakuninBeforeSend;

          DeliveryNotification = Settings.DeliveryNotification;
          Priority = Settings.Priority;

          CanNotMail2Send = AppStartup.Network.CanNotMail2Send;
          break;

        case TMailServerInfo.Host:
          Smtp = new SmtpSettings(Settings.CorpName_Host, Settings.MsgSendFromName_Host, Settings.MsgSendFromAdr_Host, Settings.MsgSendReplyToAdr_Host, Settings.SMTPServerName_Host, Settings.SMTPPort_Host, Settings.SMTPUseSMTPAuthenticate_Host, Settings.SMTPUsePOPbeforeSMTP_Host, Settings.SMTPUseSSL_Host, Settings.SMTPUserName_Host, Settings.SMTPPassword_Host, Settings.DeliveryNotification_Host, Settings.Priority_Host);
          POP3Rc = new TPOP3Rc(Settings.POP3ServerName_Host, Settings.POP3Port_Host, Settings.POP3UserName_Host, Settings.POP3ReceiveAdr_Host, Settings.POP3Password_Host, AppStartup.Network.ReceiveDataFolder_Host, AppStartup.Network.POP3UseSSL_Host);

          DoKakuninBeforeSend = AppStartup.Network.DoKakuninBeforeSendSCM;

          DeliveryNotification = Settings.DeliveryNotification_Host;

          Priority = Settings.Priority_Host;
          CanNotMail2Send = AppStartup.Network.CanNotMail2SendSCM;
          break;

        case TMailServerInfo.Trml:
          Smtp = new SmtpSettings(Settings.CorpName_Trml, Settings.MsgSendFromName_Trml, Settings.MsgSendFromAdr_Trml, Settings.MsgSendReplyToAdr_Trml, Settings.SMTPServerName_Trml, Settings.SMTPPort_Trml, Settings.SMTPUseSMTPAuthenticate_Trml, Settings.SMTPUsePOPbeforeSMTP_Trml, Settings.SMTPUseSSL_Trml, Settings.SMTPUserName_Trml, Settings.SMTPPassword_Trml, Settings.DeliveryNotification_Trml, Settings.Priority_Trml);
          POP3Rc = new TPOP3Rc(Settings.POP3ServerName_Trml, Settings.POP3Port_Trml, Settings.POP3UserName_Trml, Settings.POP3ReceiveAdr_Trml, Settings.POP3Password_Trml, AppStartup.Network.ReceiveDataFolder_Trml, AppStartup.Network.POP3UseSSL_Trml);

          DoKakuninBeforeSend = AppStartup.Network.DoKakuninBeforeSendSCM;

          DeliveryNotification = Settings.DeliveryNotification_Trml;
          Priority = Settings.Priority_Trml;
          CanNotMail2Send = AppStartup.Network.CanNotMail2SendSCM;
          break;

      }

      // A missing POP3 receive address falls back to the profile's sender address. For Other this
      // applies whenever the settings leave the address empty, because it is always built as "".
      if (TextExtensions.isNull(POP3Rc.POPReceivAdr))
      {
        POP3Rc.POPReceivAdr = Smtp.MsgSendFromAdr;
      }
    }


    /// <summary>
    /// 配信成功したメールアドレス記録のクリア
    /// </summary>
    /// <remarks></remarks>
    public void Clear()
    {
      // Only the success count and list are reset here. ResultStr is cleared by EndMailMsg.
      SucessCnt = 0;
      this.SuccessList.Clear();
    }


    /// <summary>
    /// メールＣＣリストアドレス設定
    /// </summary>
    /// <remarks></remarks>
    public string GetCCListAdr()
    {
      string ret = "";
      // Returns the profile's CC list. For an undefined profile Err.Exit is called, and if that
      // call returns, "" is returned.
      switch (this.MailServerInfo)
      {
        case TMailServerInfo.Other:
          ret = AppStartup.Network.MsgSendCCListAdr;
          break;

        case TMailServerInfo.Host:
          ret = AppStartup.Network.MsgSendCCListEMailAdr_Host;
          break;

        case TMailServerInfo.Trml:
          ret = AppStartup.Network.MsgSendCCListEMailAdr_Trml;
          break;

        case TMailServerInfo.Miteigi:
        default:
          AppStartup.Err.Exit("MailServerInfo is TMailServerInfo.Miteigi");
          break;
      }
      return ret;
    }


    /// <summary>
    /// メールＢＣＣリストアドレス設定
    /// </summary>
    /// <remarks></remarks>
    public string GetBCCListAdr()
    {
      string ret = "";
      // Same profile mapping as GetCCListAdr, for the BCC list.
      switch (this.MailServerInfo)
      {
        case TMailServerInfo.Other:
          ret = AppStartup.Network.MsgSendBCCListAdr;
          break;

        case TMailServerInfo.Host:
          ret = AppStartup.Network.MsgSendBccListEMailAdr_Host;
          break;

        case TMailServerInfo.Trml:
          ret = AppStartup.Network.MsgSendBccListEMailAdr_Trml;
          break;

        case TMailServerInfo.Miteigi:
        default:
          AppStartup.Err.Exit("MailServerInfo is TMailServerInfo.Miteigi");
          break;
      }
      return ret;
    }


    /// <summary>
    /// メール保管フォルダ設定
    /// </summary>
    /// <remarks></remarks>
    public string GetMailFolder()
    {
      string ret = "";
      switch (MailServerInfo)
      {

        case TMailServerInfo.Other:
          ret = AppStartup.Network.MailFolder;
          break;

        case TMailServerInfo.Host:
          ret = AppStartup.Network.SendDataFolder_Host;
          break;

        case TMailServerInfo.Trml:
          ret = AppStartup.Network.SendDataFolder_Trml;
          break;

        case TMailServerInfo.Miteigi:
        default:
          AppStartup.Err.Exit("MailServerInfo is TMailServerInfo.Miteigi");
          break;
      }

      // A stored path may be wrapped in double quotes. One leading quote and one trailing quote
      // are stripped independently, so "\"C:\\mail\"" becomes C:\mail, and a value with only a
      // leading quote loses just that quote.
      if (ret.StartsWith("\""))
      {
        ret = TextExtensions.RemoveStart(ret, 1);
      }
      if (ret.EndsWith("\""))
      {
        ret = TextExtensions.RemoveLast(ret, 1);
      }
      return ret;
    }


    /// <summary>
    /// メールバックアップ保管フォルダ設定
    /// </summary>
    /// <remarks></remarks>
    public string GetBackUpMailFolder()
    {
      string ret = "";
      switch (this.MailServerInfo)
      {
        case TMailServerInfo.Other:
          ret = AppStartup.Network.BackUpMailFolder;
          break;

        case TMailServerInfo.Host:
          ret = AppStartup.Network.BackUpMailFolder_Host;
          break;

        case TMailServerInfo.Trml:
          ret = AppStartup.Network.BackUpMailFolder_Trml;
          break;

        case TMailServerInfo.Miteigi:
        default:
          AppStartup.Err.Exit("MailServerInfo is TMailServerInfo.Miteigi");
          break;
      }

      // Same quote stripping as GetMailFolder.
      if (ret.StartsWith("\""))
      {
        ret = TextExtensions.RemoveStart(ret, 1);
      }
      if (ret.EndsWith("\""))
      {
        ret = TextExtensions.RemoveLast(ret, 1);
      }

      return ret;
    }


    public string GetReceiveDataFolder()
    {
      string ret = "";
      // Only Host and Trml have a receive folder. Other is handled the same as an undefined
      // profile.
      switch (this.MailServerInfo)
      {
        case TMailServerInfo.Host:
          ret = AppStartup.Network.ReceiveDataFolder_Host;
          break;

        case TMailServerInfo.Trml:
          ret = AppStartup.Network.ReceiveDataFolder_Trml;
          break;

        case TMailServerInfo.Other:
        case TMailServerInfo.Miteigi:
        default:
          AppStartup.Err.Exit("MailServerInfo is TMailServerInfo.Miteigi");
          break;
      }
      if (ret.StartsWith("\""))
      {
        ret = TextExtensions.RemoveStart(ret, 1);
      }
      if (ret.EndsWith("\""))
      {
        ret = TextExtensions.RemoveLast(ret, 1);
      }

      return ret;
    }


    /// <summary>
    /// メール設定が正しくされているかをチェックする
    /// </summary>
    /// <returns>
    /// メール設定が正しくされていたらTrue
    /// </returns>
    /// <remarks></remarks>
    public bool MailSetteiCheck(bool dosmg)
    {

      // Clears the result text, the busy flag and the pending attachment list before validating,
      // which also drops state left by an earlier send.
      ResultStr = "";
      SendingMail = false;
      rcvAttFiles.Clear();

      bool res;
      // Baseline requirement: sender name, sender address, mail folder, backup folder and SMTP
      // server name are all non-empty.
      res = TextExtensions.isNotNull(Smtp.MsgSendFromName) && TextExtensions.isNotNull(Smtp.MsgSendFromAdr) && TextExtensions.isNotNull(GetMailFolder()) && TextExtensions.isNotNull(GetBackUpMailFolder()) && TextExtensions.isNotNull(Smtp.SMTPServerName) && TextExtensions.isNotNull(Smtp.SMTPServerName);

      if (res)
      {

        // POP-before-SMTP takes precedence over SMTP authentication when both are enabled,
        // matching the order used in SendMailRc.
        if (Smtp.SMTPUsePOPbeforeSMTP)
        {
          res = TextExtensions.isNotNull(POP3Rc.POPServerName) && TextExtensions.isNotNull(POP3Rc.POPUserName) && TextExtensions.isNotNull(POP3Rc.POPPassword);
        }
        else if (Smtp.SMTPUseSMTPAuthenticate)
        {
          res = TextExtensions.isNotNull(Smtp.SMTPUserName) && TextExtensions.isNotNull(Smtp.SMTPPassword);
        }
      }
      // For Host or Trml with folder-based communication, this replaces the earlier result. Only
      // the three folder settings must be non-empty, and if they are, the method returns true at
      // once, without checking that the folders exist or testing a connection.
      if (AppStartup.Network.CommunicationByFolder && TextExtensions.In(MailServerInfo, TMailServerInfo.Host, TMailServerInfo.Trml))
      {
        res = TextExtensions.isNotNull(GetMailFolder()) && TextExtensions.isNotNull(GetBackUpMailFolder()) && TextExtensions.isNotNull(GetReceiveDataFolder());
        if (res)
        {
          return true;
        }
      }

      // Any failed requirement shows one message pointing at the e-mail settings and stops the
      // check.
      if (!res)
      {
        AppStartup.Ui.MsgSW(dosmg, MessageTranslator.TransMsg(36514) + AppStartup.Ui.MakeSetteiMsg_withRoot("", AppStartup.FileLib.envEMail, "", true) + "\r\n" + MessageTranslator.TransMsg(36515), null);
        return false;
      }


      string errMsg1 = "";
      string errMsg2 = "";
      // Missing mail and backup folders are collected and reported together in one dialog. A false
      // answer from MsgDlg fails the check; otherwise the missing folders are created.
      if (!System.IO.Directory.Exists(GetMailFolder()))
      {
        errMsg1 = MessageTranslator.TransMsg(37409) + "\r\n" + MessageTranslator.TransMsg(42701) + GetMailFolder();
      }
      if (!System.IO.Directory.Exists(GetBackUpMailFolder()))
      {
        errMsg2 = MessageTranslator.TransMsg(37410) + "\r\n" + MessageTranslator.TransMsg(42701) + GetBackUpMailFolder();
      }
      if (TextExtensions.isNotNull(errMsg1) || TextExtensions.isNotNull(errMsg2))
      {
        if (!AppStartup.Ui.MsgDlg(AppStartup.Ui.BetweenAddStr("\r\n\r\n", errMsg1, errMsg2) + "\r\n\r\n" + MessageTranslator.TransMsg(42702)))
        {
          return false;
        }

        // フォルダがなければ作成する
        try
        {
          if (!System.IO.Directory.Exists(GetMailFolder()))
          {
            // Each folder is created at this instance's own path; only the Other server type's
            // setting is rewritten with the full path.
            System.IO.DirectoryInfo dir = System.IO.Directory.CreateDirectory(GetMailFolder());
            if (MailServerInfo == TMailServerInfo.Other)
            {
              AppStartup.Network.MailFolder = dir.FullName;
            }
            // DirectoryInfo.Create does nothing when the directory already exists, so this repeats
            // the creation harmlessly.
            dir.Create();
          }


          if (!System.IO.Directory.Exists(GetBackUpMailFolder()))
          {
            System.IO.DirectoryInfo dir = System.IO.Directory.CreateDirectory(GetBackUpMailFolder());
            if (MailServerInfo == TMailServerInfo.Other)
            {
              AppStartup.Network.BackUpMailFolder = dir.FullName;
            }
            dir.Create();
          }

        }
        catch (Exception ex)
        {
          // Any failure while creating either folder shows one generic message and fails the
          // check.
          AppStartup.Ui.MsgS(MessageTranslator.TransMsg(42703));

          return false;
        }
      }

      string msg = "";

      // Unless communication goes through folders, a plain TCP connect to the SMTP host and port
      // must succeed. The exception text from SvSTCP is appended to the error dialog.
      if (!AppStartup.Network.CommunicationByFolder && !SvSTCP(Smtp.SMTPServerName, Smtp.SMTPPort, ref msg))
      {
        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36849) + "\r\n" + MessageTranslator.TransMsg(36850) + "\r\n" + MessageTranslator.TransMsg(36851) + Smtp.SMTPServerName + "\r\n" + MessageTranslator.TransMsg(36852) + Smtp.SMTPPort + "\r\n\r\n" + msg);
        return false;
      }
      // res is always true here, because every false path has already returned.
      return res;
    }


    /// <summary>
    /// 指定したメールを指定したアドレスに送信する
    /// </summary>
    /// <remarks></remarks>
    public void SendMailRc(TMailRc MailRc, bool domsg = true)
    {
      // Waits for the previous asynchronous send to finish. DoEvents lets Callback_Mail run so
      // that SendingMail clears.
      while (SendingMail)
      {
        System.Threading.Thread.Sleep(100);
        System.Windows.Forms.Application.DoEvents();
      }

      Success = true;
      this.DoMsg = domsg;

      // 添付ファイルの有無チェック
      if (TextExtensions.isNull(MailRc.FileNames))
      {
        // A message without attachments is never sent. The user is told, and Success is set false.
        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36516));
        Success = false;
        return;
      }


      // Backup paths are computed only when the backup folder differs from the mail folder. For
      // example, "C:\\m\\SCMHT_1.csv" with backup folder "C:\\b" gives "C:\\b\\SCMHT_1.csv".
      if (MailRc.MailFolder != MailRc.BackUpMailFolder)
      {
        this.moveAttFiles.Clear();
        foreach (string i in MailRc.FileNames)
        {
          string path0 = System.IO.Path.GetFileName(i);
          this.moveAttFiles.Add(MailRc.BackUpMailFolder + "\\" + path0);
        }

        // DeleteAll makes the confirmation appear at most once per send. Once the first deletion
        // is allowed, later clashes are deleted without asking.
        bool DeleteAll = false;
        foreach (string i in this.moveAttFiles)
        {
          if (System.IO.File.Exists(i))
          {
            // A transfer file already in the backup folder is kept by renaming it with a "(n)"
            // suffix; other existing files are deleted unless the user chooses to stop the send.
            if (this.IsTransData(System.IO.Path.GetFileName(i)))
            {
              // The name without extension and the extension are passed separately, so an existing
              // SCMHT_1.csv becomes SCMHT_1(1).csv, or SCMHT_1(2).csv if that name is also taken.
              this.MvFileNoConflict(System.IO.Path.GetDirectoryName(i) + "\\" + System.IO.Path.GetFileNameWithoutExtension(i), System.IO.Path.GetExtension(i));
            }
            else if (!CanNotMail2Send)
            {
              if (!DeleteAll)
              {
                // Here a true result from MsgDlg stops the send, leaving the existing file
                // untouched.
                if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(36517) + "\r\n" + MessageTranslator.TransMsg(36518)))
                {
                  Success = false;
                  return;
                }
              }
              DeleteAll = true;
              System.IO.File.Delete(i);
            }
            else
            {
              // The source file and its backup path are found by the same index in FileNames and
              // moveAttFiles, which relies on the two lists keeping the same order.
              AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36519) + "\r\n\r\n" + MessageTranslator.TransMsg(36520) + "\r\n" + MessageTranslator.TransMsg(36521) + "\r\n" + AppStartup.Ui.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(28257), AppStartup.Pipeline.CanNotMail2Send, false) + "\r\n" + MessageTranslator.TransMsg(36522) + "\r\n\r\n" + MessageTranslator.TransMsg(36523) + MailRc.FileNames[this.moveAttFiles.IndexOf(i)] + "\r\n" + MessageTranslator.TransMsg(36524) + i);
              Success = false;
              return;
            }
          }
        }

      }
      else
      {
        // When the two folders are the same, nothing is moved after sending.
        this.moveAttFiles.Clear();
      }

      System.Net.Mail.MailMessage obj_mail = new System.Net.Mail.MailMessage();

      // MailAddress throws for an empty or malformed address, and nothing in this method catches
      // that.
      obj_mail.From = new System.Net.Mail.MailAddress(Smtp.MsgSendFromAdr);


      obj_mail.Subject = MailRc.Title;
      obj_mail.Body = MailRc.Honbun;
      obj_mail.ReplyToList.Add(new System.Net.Mail.MailAddress(Smtp.MsgSendReplyToAdr));

      // 宛先アドレス
      foreach (string i in SplitMailAddress(MailRc.Atesaki))
      {
        obj_mail.To.Add(new System.Net.Mail.MailAddress(i));
      }

      // ＣＣアドレス
      if (TextExtensions.isNotNull(MailRc.MsgSendCCListAdr))
      {
        foreach (string i in SplitMailAddress(MailRc.MsgSendCCListAdr))
        {
          obj_mail.CC.Add(new System.Net.Mail.MailAddress(i));
        }
      }

      // ＢＣＣアドレス
      if (TextExtensions.isNotNull(MailRc.MsgSendBCCListAdr))
      {
        foreach (string i in SplitMailAddress(MailRc.MsgSendBCCListAdr))
        {
          obj_mail.Bcc.Add(new System.Net.Mail.MailAddress(i));
        }
      }

      // 優先度
      if (TextExtensions.In(this.Priority, 0))
      {
        obj_mail.Priority = System.Net.Mail.MailPriority.High;
      }

      if (TextExtensions.In(this.Priority, 1))
      {
        obj_mail.Priority = System.Net.Mail.MailPriority.Normal;
      }

      if (TextExtensions.In(this.Priority, 2))
      {
        obj_mail.Priority = System.Net.Mail.MailPriority.Low;
      }

      // 発信通知
      if (this.DeliveryNotification)
      {
        // 成功通知、失敗通知
        obj_mail.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnSuccess | System.Net.Mail.DeliveryNotificationOptions.OnFailure | System.Net.Mail.DeliveryNotificationOptions.Delay;
      }

      foreach (string i in MailRc.FileNames)
      {
        // Each Attachment opens its file. Callback_Mail disposes the message, which releases these
        // files, before moving them.
        System.Net.Mail.Attachment data = new System.Net.Mail.Attachment(i);
        obj_mail.Attachments.Add(data);
      }

      // Lazy creation keeps one client and one SendCompleted subscription across sends. Host,
      // port, timeout and SSL are reassigned on every call.
      if (SmtpCliemt_Mail == null)
      {
        SmtpCliemt_Mail = new System.Net.Mail.SmtpClient();
        SmtpCliemt_Mail.SendCompleted += Callback_Mail;
      }

      SmtpCliemt_Mail.Host = this.Smtp.SMTPServerName;
      SmtpCliemt_Mail.Port = this.Smtp.SMTPPort;
      SmtpCliemt_Mail.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;

      SmtpCliemt_Mail.Timeout = 15000;

      // The POP-before-SMTP login runs synchronously before SendAsync, on its own connection.
      if (this.Smtp.SMTPUsePOPbeforeSMTP)
      {
        // POP before SMTP認証する
        this.PopBeforeSmtp();
      }
      else if (this.Smtp.SMTPUseSMTPAuthenticate)
      {
        // SMTP認証する
        SmtpCliemt_Mail.Credentials = new System.Net.NetworkCredential(this.Smtp.SMTPUserName, this.Smtp.SMTPPassword);
      }

      SmtpCliemt_Mail.EnableSsl = this.Smtp.SMTPUseSSL;

      // The message is passed as the user state, so Callback_Mail can read its recipients and
      // dispose it.
      SmtpCliemt_Mail.SendAsync(obj_mail, obj_mail);
      // rcvAttFiles now refers to the caller's FileNames list, so the Clear in Callback_Mail also
      // empties MailRc.FileNames.
      rcvAttFiles = MailRc.FileNames;

      SendingMail = true;
    }


    /// <summary>
    /// mailアドレスをカンマ又はセミコロンで分割し、Mailリストを返す
    /// </summary>
    public List<string> SplitMailAddress(string MailAddress)
    {
      List<string> ret = new List<string>();
      // Semicolons and commas are both treated as separators; an empty entry, such as one from a
      // trailing comma, is skipped.
      MailAddress = MailAddress.Replace(";", ",");
      // Example: "a@x; b@y,,c@z " splits into a@x, b@y and c@z.
      string[] tmp = MailAddress.Split(',');
      for (int i = 0; i < tmp.Length; i++)
      {
        if (tmp[i].Trim() != "")
        {
          ret.Add(tmp[i].Trim());
        }
      }

      return ret;
    }


    /// <summary>
    /// メールが送信できるかチェックするために使用する
    /// </summary>
    public string GetComparisonMailAddress(string MailAddress)
    {
      // Rebuilds the address list in the formatting that MailAddressCollection uses. The result
      // can then be compared with SuccessList entries, which Callback_Mail stores in that same
      // formatting. A malformed entry makes To.Add throw.
      List<string> tmp = SplitMailAddress(MailAddress);
      string ret;

      using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage())
      {
        foreach (string i in tmp)
        {
          mail.To.Add(i);
        }
        ret = mail.To.ToString();
      }

      return ret;
    }


    /// <summary>
    /// Returns false when any reply does not start with "+OK" or any exception occurs. The finally
    /// block closes the stream and the socket on every path, including the early returns.
    /// </summary>
    public bool PopBeforeSmtp()
    {
      string popServer = POP3Rc.POPServerName;
      int popPort = POP3Rc.POPPort;
      string popUser = POP3Rc.POPUserName;
      string popPass = POP3Rc.POPPassword;

      string requiredResponse = "+OK";
      System.Net.Sockets.NetworkStream stream = null;
      System.Net.Sockets.TcpClient sock = null;

      try
      {
        int tryCount = 0;

        // The loop body runs once and tryCount stays 0, so USER and PASS are always sent.
        for (int i = 1; i <= 1; i++)
        {
          sock = new System.Net.Sockets.TcpClient();
          sock.Connect(popServer, popPort);
          stream = sock.GetStream();

          // An empty command writes nothing, so this call only reads the server greeting.
          if (SendCommand(stream, "").IndexOf(requiredResponse) != 0)
          {
            throw new Exception(MessageTranslator.TransMsg(36853));
          }

          if (tryCount == 0)
          {
            if (SendCommand(stream, "USER " + popUser + "\r\n").IndexOf(requiredResponse) != 0)
            {
              return false;
            }

            if (SendCommand(stream, "PASS " + popPass + "\r\n").IndexOf(requiredResponse) != 0)
            {
              return false;
            }

          }

          // STATコマンド送信
          if (SendCommand(stream, "STAT\r\n").IndexOf(requiredResponse) != 0)
          {
            return false;
          }

          SendCommand(stream, "QUIT\r\n");
        }

        return true;
      }
      catch (Exception ex)
      {
        return false;
      }
      finally
      {
        if (stream != null)
        {
          stream.Close();
          stream.Dispose();
        }
        if (sock != null)
        {
          sock.Close();
        }
      }
    }




    /// <summary>
    /// Writes the command in ASCII, waits up to 299 polls of 10 ms (about 3 seconds) for data to
    /// arrive, then reads whatever is already available. If nothing arrives it returns "", which
    /// callers treat as a failure.
    /// </summary>
    private string SendCommand(System.Net.Sockets.NetworkStream stream, string str)
    {
      if (TextExtensions.isNotNull(str))
      {
        byte[] data = System.Text.Encoding.ASCII.GetBytes(str);
        stream.Write(data, 0, data.Length);
      }

      for (int loop = 1; loop < 300; loop++)
      {
        if (stream.DataAvailable)
        {
          break;
        }
        System.Threading.Thread.Sleep(10);
      }

      string returnStr = "";
      byte[] recvBytes = new byte[1024];

      while (stream.DataAvailable)
      {
        int recvBytesSize = stream.Read(recvBytes, 0, recvBytes.Length);
        if (recvBytesSize > 0)
        {
          // Shrinks the buffer to the byte count just read, so GetString decodes only the received
          // bytes.
          Array.Resize(ref recvBytes, recvBytesSize);
          returnStr = returnStr + System.Text.Encoding.ASCII.GetString(recvBytes);
        }
      }
      return returnStr;
    }


    /// <summary>
    /// 指定したポートに対して特定のサーバで接続できるかを検証する
    /// </summary>
    /// <param name="portNO">ポート番号</param>
    /// <param name="svName">サーバ名</param>
    /// <returns>接続できた時Trueを返す。接続できない時Falseを返す。</returns>
    /// <remarks></remarks>
    private bool SvSTCP(string svName, int portNO, ref string err)
    {
      err = "";
      System.Net.Sockets.TcpClient sock = null;
      try
      {
        // This TcpClient constructor connects synchronously. Reaching this return therefore means
        // the server accepted the connection, and finally closes the socket.
        sock = new System.Net.Sockets.TcpClient(svName, portNO);
        return true;

      }
      catch (Exception ex)
      {
        // The exception text is returned through err so MailSetteiCheck can show it.
        err = ex.Message;
        return false;
      }
      finally
      {
        if (sock != null)
        {
          sock.Close();
        }
      }
    }


    /// <summary>
    /// 送信メールの結果を表示する
    /// </summary>
    /// <remarks></remarks>
    public void EndMailMsg()
    {
      // Blocks until the pending send has completed, so ResultStr and SucessCnt include its
      // outcome.
      while (SendingMail)
      {
        System.Threading.Thread.Sleep(100);
        System.Windows.Forms.Application.DoEvents();
      }

      // Nothing is shown, and the counters are not reset, when no outcome text was collected.
      if (TextExtensions.isNotNull(ResultStr))
      {
        string msgFront;
        if (SucessCnt > 0)
        {
          msgFront = MessageTranslator.TransMsg(36530) + "\r\n" + MessageTranslator.TransMsg(37649) + SucessCnt.ToString();
        }
        else
        {
          msgFront = MessageTranslator.TransMsg(37650);
        }


        // In automatic-task mode the summary is discarded silently, but it is still cleared below.
        if (DoMsg && !AppGlobals.AutoTask.On)
        {
          AppStartup.Ui.MsgS(msgFront + "\r\n" + ResultStr);

        }

        ResultStr = "";
        SucessCnt = 0;
      }
    }


    /// <summary>
    /// メール送信用のトップ行を作成する
    /// </summary>
    public string TopLine(string Sub, string Mail, string BName)
    {
      string Topline;
      // Builds eight double-quoted, comma-separated fields: subject, "to", recipients, name,
      // "from", sender address, corporation name and sender name. Commas in Mail become semicolons
      // so that "a@x,b@y" stays one field, "a@x;b@y".
      Topline = AppStartup.Ui.AddDoubleQuotation(Sub) + "," + AppStartup.Ui.AddDoubleQuotation("to") + "," + AppStartup.Ui.AddDoubleQuotation(Mail.Replace(",", ";")) + "," + AppStartup.Ui.AddDoubleQuotation(BName) + "," + AppStartup.Ui.AddDoubleQuotation("from") + "," + AppStartup.Ui.AddDoubleQuotation(Smtp.MsgSendFromAdr) + "," + AppStartup.Ui.AddDoubleQuotation(Smtp.CorpName) + "," + AppStartup.Ui.AddDoubleQuotation(Smtp.MsgSendFromName);

      return Topline;
    }


    public string GetMailAdr(string Buf)
    {
      // to のデータを取得する
      string Res;
      // Buf is passed by ref to each call, and only the value from the third call is returned.
      Res = AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);

      // name のデータを取得する
      Res = AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);
      // from のデータを取得する
      Res = AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);
      return AppStartup.Ui.RemoveDoubleQuotation(Res);
    }


    public string GetCompanyName(string Buf)
    {
      // name のデータを取得する
      AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);
      // from のデータを取得する
      AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);
      // address のデータを取得する
      AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);
      // Takes the value from the fourth call on the by-ref Buf, with the quotes removed.
      string Res = AppStartup.Ui.CutStrOmitDoubleQuotation(ref Buf);
      return AppStartup.Ui.RemoveDoubleQuotation(Res);
    }


    /// <summary>
    /// メール送信の結果を処理する
    /// </summary>
    /// <remarks></remarks>
    private void Callback_Mail(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {

      // This is the MailMessage that SendMailRc passed to SendAsync.
      var UserState = (System.Net.Mail.MailMessage)e.UserState;

      bool normalExit = false;
      // There are three outcomes: cancelled, failed and sent. In each, when TextReadWrite is set
      // or DoMsg is false, the text is appended to ResultStr for EndMailMsg; otherwise a dialog is
      // shown immediately.
      if (e.Cancelled)
      {
        if (AppGlobals.TextReadWrite || !DoMsg)
        {
          ResultStr = ResultStr + MessageTranslator.TransMsg(36525) + UserState.To?.ToString() + "\r\n";
        }
        else
        {
          AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36526) + "\r\n" + MessageTranslator.TransMsg(36527) + UserState.To?.ToString());
        }
      }
      else if (e.Error != null)
      {
        if (AppGlobals.TextReadWrite || !DoMsg)
        {
          ResultStr = ResultStr + MessageTranslator.TransMsg(36528) + UserState.To?.ToString() + "\r\n" + UserState.Subject + "\r\n" + e.Error.Message + "\r\n";
        }
        else
        {
          AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36529) + "\r\n" + MessageTranslator.TransMsg(36527) + UserState.To?.ToString() + "\r\n" + UserState.Subject + "\r\n" + e.Error.Message);
        }
      }
      else
      {
        // On success, a dialog is shown only when messages are on, TextReadWrite is off and
        // AppStartup.Network.DoKakuninBeforeSend is set. Otherwise the recipient is appended to
        // ResultStr.
        if (AppGlobals.TextReadWrite || !DoMsg)
        {
          ResultStr = ResultStr + "\r\n" + MessageTranslator.TransMsg(36527) + UserState.To?.ToString() + "\r\n";
        }
        else if (!AppStartup.Network.DoKakuninBeforeSend)
        {
          ResultStr = ResultStr + "\r\n" + MessageTranslator.TransMsg(36527) + UserState.To?.ToString() + "\r\n";
        }
        else if (AppGlobals.TextReadWrite || !DoMsg)
        {
          ResultStr = ResultStr + MessageTranslator.TransMsg(39319) + UserState.To?.ToString();
        }
        else if (DoMsg)
        {
          AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36530) + "\r\n" + MessageTranslator.TransMsg(36527) + UserState.To?.ToString());
        }

        // Entries are keyed by the formatted To list, so repeated sends to the same recipients are
        // stored once.
        if (!SuccessList.Contains(UserState.To.ToString()))
        {
          SuccessList.Add(UserState.To.ToString());
        }

        normalExit = true;
        SucessCnt++;
      }

      Success = normalExit;

      // Disposing releases the attachment file handles, which lets the File.Move calls below
      // succeed.
      UserState.Dispose();
      if (normalExit)
      {
        // Files are moved only when every attachment has a backup path. An empty moveAttFiles list
        // (same folders) or a failed send leaves the files in place.
        if (rcvAttFiles.Count == moveAttFiles.Count)
        {
          for (int i = 0; i <= rcvAttFiles.Count - 1; i++)
          {
            if (TextExtensions.isNotNull(moveAttFiles[i]))
            {
              System.IO.File.Move(rcvAttFiles[i], moveAttFiles[i]);
            }
          }
        }
      }
      // Both lists are cleared and SendingMail is reset last, so waiting loops resume only after
      // the files have been moved.
      rcvAttFiles.Clear();
      moveAttFiles.Clear();
      SendingMail = false;
    }


    /// <summary>
    /// データ受信
    /// </summary>
    /// <returns>受信したデータ</returns>
    /// <remarks></remarks>
    private string Recv(System.Net.Sockets.NetworkStream stream, bool ChkByteEnd, int MAX_RECV_BYTE, System.Text.Encoding Encoding1)
    {

      byte[] recvBytes = new byte[MAX_RECV_BYTE];
      int recvBytesSize;
      string recvStr = "";

      System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

      do
      {
        recvBytesSize = stream.Read(recvBytes, 0, recvBytes.Length);
        memoryStream.Write(recvBytes, 0, recvBytesSize);
        recvStr = Encoding1.GetString(memoryStream.ToArray());
      }
      while (!(!stream.DataAvailable && ((ChkByteEnd && !recvStr.StartsWith("-ERR")) || recvStr.EndsWith("\r\n")) && (!ChkByteEnd || recvStr.EndsWith("\r\n.\r\n"))));

      memoryStream.Close();

      if (recvStr.StartsWith("-ERR"))
      {
        throw new ApplicationException("Received Error ErrMsg=" + recvStr);
      }
      return recvStr;
    }

    /// <summary>
    /// Done selects the SSL stream. That path makes a single read of at most 1024 bytes and ignores
    /// ChkByteEnd and MAX_RECV_BYTE. Both paths decode with code page 50220.
    /// </summary>
    private string Recv(System.Net.Sockets.NetworkStream stream, System.Net.Security.SslStream sslStream, bool ChkByteEnd, int MAX_RECV_BYTE, bool Done)
    {
      if (Done)
      {
        return this.Recv(sslStream, System.Text.Encoding.GetEncoding(50220));
      }
      else
      {
        return this.Recv(stream, ChkByteEnd, MAX_RECV_BYTE, System.Text.Encoding.GetEncoding(50220));
      }
    }

    private string Recv(System.Net.Sockets.NetworkStream stream, System.Net.Security.SslStream sslStream, bool ChkByteEnd, bool Done)
    {
      // Uses a 1024-byte read buffer.
      return Recv(stream, sslStream, ChkByteEnd, 1024, Done);
    }

    /// <summary>
    /// Done selects the SSL stream. The plain path writes the encoded bytes straight to the network
    /// stream.
    /// </summary>
    private void Send(System.Net.Sockets.NetworkStream stream, System.Net.Security.SslStream sslStream, string str, System.Text.Encoding Encoding1, bool Done)
    {
      if (Done)
      {
        this.Send(sslStream, str, Encoding1);
      }
      else
      {
        byte[] bStr = Encoding1.GetBytes(str);
        stream.Write(bStr, 0, bStr.Length);
      }
    }

    private void Send(System.Net.Sockets.NetworkStream stream, System.Net.Security.SslStream sslStream, string str, bool Done)
    {
      // Commands are sent as ASCII.
      Send(stream, sslStream, str, System.Text.Encoding.ASCII, Done);
    }

    private string Recv(System.Net.Security.SslStream stream, System.Text.Encoding Encoding1)
    {
      // Read
      string recvStr = "";
      byte[] recvBytes = new byte[0];
      Array.Resize(ref recvBytes, 1024);
      // Reads once, so a reply longer than 1024 bytes or split across TLS records is returned only
      // in part. A zero-byte read, meaning the connection was closed, throws.
      int recvBytesSize = stream.Read(recvBytes, 0, recvBytes.Length);
      if (recvBytesSize > 0)
      {
        Array.Resize(ref recvBytes, recvBytesSize);
        recvStr = Encoding1.GetString(recvBytes);
      }
      else
      {
        throw new Exception("Read Error.ErrMsg=" + recvStr);
      }

      return recvStr;
    }

    private string Recv(System.Net.Security.SslStream stream)
    {
      return Recv(stream, System.Text.Encoding.GetEncoding(50220));
    }


    private void Send(System.Net.Security.SslStream stream, string str, System.Text.Encoding Encoding1)
    {
      byte[] bStr = Encoding1.GetBytes(str);
      stream.Write(bStr, 0, bStr.Length);
      // Flush pushes the written bytes through the SSL stream before the caller waits for a reply.
      stream.Flush();
    }

    private void Send(System.Net.Security.SslStream stream, string str)
    {
      Send(stream, str, System.Text.Encoding.ASCII);
    }


    /// <summary>
    /// ファイル名が衝突しないように移動する
    /// </summary>
    private void MvFileNoConflict(string fileName, string extension, int SerialNum = 0)
    {
      // Recurses until a free "(n)" name is found, then renames the original. For example, with
      // report.csv and report(1).csv present, SerialNum 0 and 1 are taken and report.csv is moved
      // to report(2).csv.
      string Ns = "";
      if (SerialNum > 0)
      {
        Ns = "(" + SerialNum.ToString() + ")";
      }

      if (System.IO.File.Exists(fileName + Ns + extension))
      {
        SerialNum++;
        MvFileNoConflict(fileName, extension, SerialNum);
      }
      else
      {
        System.IO.File.Move(fileName + extension, fileName + Ns + extension);
      }
    }


    /// <summary>
    /// Logs in on one connection, reads the message count with STAT, and for each message fetches
    /// its content through NonMailClass.PopRecv, saves the attachment of accepted messages into
    /// popReceiveFolder, then sends DELE on the first connection. It returns the last saved file
    /// path or "", and Subject and Body hold the last accepted message.
    /// </summary>
    public string ReceiveSCM(string hostName, int portNumber, string popUser, string mailAdr, string passWord, string popReceiveFolder, bool UseSSL, out string Subject, out string Body)
    {
      string ok = "";
      string fileName = "";
      Subject = "";
      Body = "";

      string msg, to, from, subject, mailSubject, mailBody, tempName, bodyData;

      msg = "";
      to = "";
      from = "";
      subject = "";
      mailSubject = "";
      mailBody = "";
      tempName = "";
      bodyData = "";


      NonMailNet.NonMailClass mailClass = new NonMailNet.NonMailClass();

      System.Net.Sockets.NetworkStream stream = null;
      System.Net.Security.SslStream sslStream = null;
      System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient();
      // Socket reads and writes time out after 10 seconds each.
      tcpClient.ReceiveTimeout = 10000;
      tcpClient.SendTimeout = 10000;

      try
      {
        if (!System.IO.Directory.Exists(popReceiveFolder))
        {
          // Whether a missing receive folder is created or ends the program depends on
          // AutoMakeFolder.
          if (Settings.AutoMakeFolder)
          {
            // 受信フォルダが無ければ作る
            System.IO.Directory.CreateDirectory(popReceiveFolder);
          }
          else
          {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(43825) + "\r\n" + popReceiveFolder);
          }

        }
        tcpClient.Connect(hostName, portNumber);
        if (UseSSL)
        {
          sslStream = new System.Net.Security.SslStream(tcpClient.GetStream());
          sslStream.AuthenticateAsClient(hostName);
        }
        else
        {
          stream = tcpClient.GetStream();
        }

        // +OKが返ってくるまで待つ
        Recv(stream, sslStream, false, UseSSL);
        Send(stream, sslStream, "USER " + popUser + "\r\n", UseSSL);
        Recv(stream, sslStream, false, UseSSL);
        Send(stream, sslStream, "PASS " + passWord + "\r\n", UseSSL);
        Recv(stream, sslStream, false, UseSSL);

        Send(stream, sslStream, "STAT\r\n", UseSSL);
        // A STAT reply such as "+OK 3 5120" yields 3 from the second token. A malformed reply
        // makes int.Parse throw into the catch below.
        var tmp = Recv(stream, sslStream, false, UseSSL).Split(' ');
        int cnt = int.Parse(tmp[1]);


        // POP3 message numbers start at 1. Each RETR goes through a separate PopRecv call that
        // uses the same host and credentials.
        for (int i = 1; i <= cnt; i++)
        {
          if (UseSSL)
          {
            msg = mailClass.PopRecv(hostName, portNumber, popUser, passWord, "RETR " + i, false, true, "SSL");
          }
          else
          {
            msg = mailClass.PopRecv(hostName, portNumber, popUser, passWord, "RETR " + i, false, false, "AUTO");
          }

          mailClass.PopData(msg, ref to, ref from, ref subject, ref mailSubject, ref mailBody, ref tempName, ref bodyData);

          // Messages that fail this test are not saved, but they are still deleted below.
          if (AppStartup.Ui.Odd(i)
            || (TextExtensions.Pos(mailSubject, "report", StringComparison.OrdinalIgnoreCase) < 0 && TextExtensions.Pos(mailBody, "", StringComparison.OrdinalIgnoreCase) < 0))
          {
            Subject = mailSubject;
            Body = mailBody;
            if (TextExtensions.isNotNull(tempName))
            {
              // Only the file-name part of the attachment name is kept, so the file always lands
              // directly in popReceiveFolder.
              tempName = System.IO.Path.GetFileName(tempName);
              fileName = popReceiveFolder + "\\" + tempName;
            }
            // The bodyData value from PopData is used as the source path of the move below.
            ok = bodyData;

            if (TextExtensions.isNotNull(fileName))
            {
              try
              {
                if (System.IO.File.Exists(fileName))
                {
                  // An existing file with the same name is first renamed with a "(n)" suffix, so
                  // the new attachment can take the plain name.
                  this.MvFileNoConflict(popReceiveFolder + "\\" + System.IO.Path.GetFileNameWithoutExtension(tempName), System.IO.Path.GetExtension(tempName));
                }
                System.IO.File.Move(ok, fileName);

              }
              catch (Exception)
              {
                // A failed move reports the target, and the source when known, then clears
                // fileName so that this path is not returned.
                string exMsg = "\r\n" + MessageTranslator.TransMsg(41251);

                exMsg += fileName;

                if (TextExtensions.isNotNull(ok))
                {
                  exMsg += "\r\n\r\n" + MessageTranslator.TransMsg(41128) + "\r\n\r\n" + ok;
                }

                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(41129) + "\r\n" + MessageTranslator.TransMsg(41130) + exMsg);
                fileName = "";
              }
            }
          }

          //メールを消す
          Send(stream, sslStream, "DELE " + i + "\r\n", UseSSL);
          // Reads the server's acknowledgement before the next message is processed.
          Recv(stream, sslStream, false, UseSSL);
        }
      }
      catch (Exception ex)
      {
        // Any exception stops the remaining messages. It is handed to Err.InCatch, and QUIT is
        // still sent afterwards.
        AppStartup.Err.InCatch(ex);
      }

      Send(stream, sslStream, "QUIT\r\n", UseSSL);
      Recv(stream, sslStream, false, UseSSL);
      return fileName;
    }
    public string GetMailHeader(TByHostOrTrmnl ByHostOrTrmnl, TDataOrTran DataOrTran)
    {
      // Builds a prefix from the side and the kind. For example, (Host, Data) gives "SCMHD_" and
      // (TrmnlYotei, Tran) gives "SCMTYT_". A side outside the four cases gives just "_".
      string ret = "";
      if (DataOrTran == TDataOrTran.Data)
      {
        switch (ByHostOrTrmnl)
        {
          case TByHostOrTrmnl.Host:
            ret = "SCMHD";
            break;
          case TByHostOrTrmnl.Trmnl:
            ret = "SCMTD";
            break;
          case TByHostOrTrmnl.HostYotei:
            ret = "SCMHYD";
            break;
          case TByHostOrTrmnl.TrmnlYotei:
            ret = "SCMTYD";
            break;
        }
      }
      else
      {
        switch (ByHostOrTrmnl)
        {
          case TByHostOrTrmnl.Host:
            ret = "SCMHT";
            break;
          case TByHostOrTrmnl.Trmnl:
            ret = "SCMTT";
            break;
          case TByHostOrTrmnl.HostYotei:
            ret = "SCMHYT";
            break;
          case TByHostOrTrmnl.TrmnlYotei:
            ret = "SCMTYT";
            break;
        }
      }

      return ret + "_";
    }
    public string GetReceiveHeader(TByHostOrTrmnl ByHostOrTrmnl, TDataOrTran DataOrTran)
    {
      // Returns the prefix the other side sends, so Host receives files with the Trmnl prefix:
      // (Host, Data) gives "SCMTD_". An unknown side returns "MITEIGI", with no underscore.
      switch (ByHostOrTrmnl)
      {
        case TByHostOrTrmnl.Host:
          return GetMailHeader(TByHostOrTrmnl.Trmnl, DataOrTran);

        case TByHostOrTrmnl.Trmnl:
          return GetMailHeader(TByHostOrTrmnl.Host, DataOrTran);

        case TByHostOrTrmnl.HostYotei:
          return GetMailHeader(TByHostOrTrmnl.TrmnlYotei, DataOrTran);

        case TByHostOrTrmnl.TrmnlYotei:
          return GetMailHeader(TByHostOrTrmnl.HostYotei, DataOrTran);
      }
      return "MITEIGI";
    }

    /// <summary>
    /// SCMファイルからファイルの種類を取得
    /// </summary>
    public TByHostOrTrmnl GetMailType(string fname)
    {
      // Maps the value CutStr returns for "_" back to a side. Data and Tran prefixes for the same
      // side give the same result, and anything else gives Miteigi.
      switch (AppStartup.Ui.CutStr("_", ref fname))
      {
        case "SCMHD":
        case "SCMHT":
          return TByHostOrTrmnl.Host;
        case "SCMTD":
        case "SCMTT":
          return TByHostOrTrmnl.Trmnl;
        case "SCMHYD":
        case "SCMHYT":
          return TByHostOrTrmnl.HostYotei;
        case "SCMTYD":
        case "SCMTYT":
          return TByHostOrTrmnl.TrmnlYotei;
      }
      return TByHostOrTrmnl.Miteigi;
    }

    /// <summary>
    /// SCMで送信するデータファイルかどうかの判定
    /// </summary>
    public bool IsTransData(string fname)
    {
      // True only for the four prefixes that GetMailHeader produces for non-Data kinds. SendMailRc
      // renames such files in the backup folder instead of deleting them.
      return TextExtensions.In(AppStartup.Ui.CutStr("_", ref fname), new string[] { "SCMHT", "SCMTT", "SCMHYT", "SCMTYT" });
    }
  }

}
