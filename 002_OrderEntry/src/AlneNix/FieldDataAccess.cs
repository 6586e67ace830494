/*
 * Reads, writes and deletes rows of the AppStartup.EfldTbl table as TEfldRc records. These
 * describe how one field appears per user, group level, language and form: caption, default,
 * order, display and read-only flags, font, IME, colours, dropdown, type, hint, width and a user
 * SQL string. GetAll reads every column from a DataRowEditor row. Put writes the current row
 * through named properties. Insert and Delete run their own SQL through DbControl. Add and AddSumi
 * load the column layout before Put.
 */
using System.Data;
using System.Windows.Forms;

// TEfldTblBU
namespace AlneNix {
  public class FieldDataAccess : DataRowEditor {
    /// <summary>
    /// Each overload sets tName to the field table and calls SetDefValInTeigi. The SqlBuilder
    /// overloads also replace DbControl.
    /// </summary>
    public FieldDataAccess() {tName = AppStartup.EfldTbl;SetDefValInTeigi();}                //シート名
    public FieldDataAccess(SqlBuilder _DBL) {DbControl = _DBL;tName = AppStartup.EfldTbl;SetDefValInTeigi();}    //シート名
    public FieldDataAccess(bool _AutoCommit):base(_AutoCommit){tName = AppStartup.EfldTbl;SetDefValInTeigi();}
    public FieldDataAccess(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){DbControl = _DBL;tName = AppStartup.EfldTbl;SetDefValInTeigi();}
    public bool Add(TEfldRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        // Loads columns without rows, so Put has a layout to write into.
        GetSQL("select * from "+ AppStartup.EfldTbl + " where 1=2");  //開いておくだけ
      }
      // Sends translated message 31790, tagged with the data name, to ExitEmg and then shows
      // message 31791.
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TMngeData");//開発バグ
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));	//他のレコードの新規追加結果保留中
      return (Put(rc,true));
    }
    public bool AddSumi(TEfldRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        GetSQL("select * from "+ AppStartup.EfldTbl + " where 1=2");  //開いておくだけ
      }
      return (Put(rc,true));
    }
    //Add
    public bool Put(TEfldRc rc) {return(Put(rc,false));}
    public bool Insert(TEfldRc rc) {
      FStr = "";VStr = "";	//追加用変数
      // Text columns go through QuoteValue and numeric ones are written with ToString, so a
      // GroupLevel of 2 becomes the literal 2.
      FStr += ",USERID";VStr += ","+DbControl.QuoteValue(rc.UserID);
      FStr += ",GROUPLEVEL";VStr += ","+rc.GroupLevel.ToString();
      FStr += ",LANG";VStr += ","+DbControl.QuoteValue(rc.Lang);
      FStr += ",FORM";VStr += ","+DbControl.QuoteValue(rc.Form);
      FStr += ",DATANUM";VStr += ","+rc.DataNum.ToString();
      FStr += ",FIELD";VStr += ","+DbControl.QuoteValue(rc.Field);
      FStr += ",CAPTION";VStr += ","+DbControl.QuoteValue(rc.Caption);
      FStr += ",DEFVAL";VStr += ","+DbControl.QuoteValue(rc.DefVal);
      FStr += ",SEQ";VStr += ","+rc.Seq.ToString();
      FStr += ",TABORDER";VStr += ","+rc.TabOrder.ToString();
      FStr += ",DODISP";VStr += ","+rc.DoDisp.ToString();
      FStr += ",RONLY";VStr += ","+rc.ROnly.ToString();
      FStr += ",FONTSIZE";VStr += ","+rc.FontSize.ToString();
      FStr += ",IMEMODE";VStr += ","+rc.ImeMode.ToString();
      FStr += ",LINECOUNT";VStr += ","+rc.LineCount.ToString();
      FStr += ",GRDPULLDOWN";VStr += ","+rc.GrdPullDown.ToString();
      FStr += ",LABELUPPER";VStr += ","+rc.LabelUpper.ToString();
      FStr += ",HALFSIZE";VStr += ","+rc.HalfSize.ToString();
      FStr += ",BCOLOR";VStr += ","+DbControl.QuoteValue(rc.BColor);
      FStr += ",FCOLOR";VStr += ","+DbControl.QuoteValue(rc.FColor);
      FStr += ",DROPDOWN";VStr += ","+DbControl.QuoteValue(rc.DropDown);
      FStr += ",FIELDTYPE";VStr += ","+rc.FieldType.ToString();
      FStr += ",BTNTYPE";VStr += ","+rc.BtnType.ToString();
      FStr += ",REQUIRED";VStr += ","+rc.Required.ToString();
      FStr += ",HINT";VStr += ","+DbControl.QuoteValue(rc.Hint);
      FStr += ",WIDTH";VStr += ","+rc.Width.ToString();
      FStr += ",USERSQL";VStr += ","+DbControl.QuoteValue(rc.UserSql);
      // The date comes from DbControl.TodayInputDate with its second argument true. It is appended
      // with no quotes of its own, so that call's output must already be valid SQL.
      FStr += ",INPUTDATE";VStr += ","+DbControl.TodayInputDate(false,true).ToString();
      FStr += ",INPUTUSER";VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
      // Strips the comma that leads each list, for example ",USERID,GROUPLEVEL" becomes
      // "USERID,GROUPLEVEL".
      FStr = FStr.Remove(0,1);VStr = VStr.Remove(0,1);	//カンマ抜き
      // Targets AppStartup.EfldTbl by name, which is the same table the constructors put in tName.
      return (DbControl.ExeSQLNoCheck("insert into "+ AppStartup.EfldTbl + " ("+FStr+")\r\n values \r\n("+VStr+")") >= 1);
    }
    /// <summary>
    /// Matches on USERID, GROUPLEVEL, LANG, DATANUM and FIELD. FORM is not in the filter, so rows
    /// that differ only by form are removed together. Returns true when at least one row is
    /// deleted.
    /// </summary>
    public bool Delete(TEfldRc rc) {
      FStr = "";	//追加用変数
      FStr += ("USERID = "+DbControl.QuoteValue(rc.UserID));
      FStr += (" and ");
      // GROUPLEVEL is compared against a quoted text value, while DATANUM below is compared as a
      // bare number.
      FStr += ("GROUPLEVEL = '"+rc.GroupLevel.ToString()+"'");
      FStr += (" and ");
      FStr += ("LANG = "+DbControl.QuoteValue(rc.Lang));
      FStr += (" and ");
      FStr += ("DATANUM = "+rc.DataNum.ToString());
      FStr += (" and ");
      FStr += ("FIELD = "+DbControl.QuoteValue(rc.Field));
      return (DbControl.ExeSQLNoCheck("delete "+ " from "+ AppStartup.EfldTbl + " where "+FStr) >= 1);
    }
    /// <summary>
    /// Org is passed to every getter; All uses false and AllOrg uses true.
    /// </summary>
    public static TEfldRc GetAll(DataRowEditor ad,bool Org){
      //BUBe全項目のレコードを取得する
      TEfldRc rc = new TEfldRc();

      rc.UserID  = ad.GetStr("USERID",Org);
      rc.GroupLevel  = ad.GetInt("GROUPLEVEL",Org);
      rc.Lang  = ad.GetStr("LANG",Org);
      rc.Form  = ad.GetStr("FORM",Org);
      rc.DataNum  = ad.GetInt("DATANUM",Org);
      rc.Field  = ad.GetStr("FIELD",Org);
      rc.Caption  = ad.GetStr("CAPTION",Org);
      rc.DefVal  = ad.GetStr("DEFVAL",Org);
      rc.Seq  = ad.GetInt("SEQ",Org);
      rc.TabOrder  = ad.GetInt("TABORDER",Org);
      rc.DoDisp  = ad.GetInt("DODISP",Org);
      rc.ROnly  = ad.GetInt("RONLY",Org);
      rc.FontSize  = ad.GetInt("FONTSIZE",Org);
      rc.ImeMode  = ad.GetInt("IMEMODE",Org);
      rc.LineCount  = ad.GetInt("LINECOUNT",Org);
      rc.GrdPullDown  = ad.GetInt("GRDPULLDOWN",Org);
      rc.LabelUpper  = ad.GetInt("LABELUPPER",Org);
      rc.HalfSize  = ad.GetInt("HALFSIZE",Org);
      rc.BColor  = ad.GetStr("BCOLOR",Org);
      rc.FColor  = ad.GetStr("FCOLOR",Org);
      rc.DropDown  = ad.GetStr("DROPDOWN",Org);
      rc.FieldType  = ad.GetInt("FIELDTYPE",Org);
      rc.BtnType  = ad.GetInt("BTNTYPE",Org);
      rc.Required  = ad.GetInt("REQUIRED",Org);
      rc.Hint  = ad.GetStr("HINT",Org);
      rc.Width  = ad.GetInt("WIDTH",Org);
      rc.UserSql  = ad.GetStr("USERSQL",Org);
      rc.InputDate  = ad.GetDcm("INPUTDATE",Org);
      rc.InputUser  = ad.GetStr("INPUTUSER",Org);

      return(rc);}
    /// <summary>
    /// Every column is set through a named base property. rc.ImeMode goes to IMEMode, and the
    /// record's own InputDate and InputUser are ignored.
    /// </summary>
    bool Put(TEfldRc rc,bool AddMode){
      //BUBe記入
      this.AddMode = AddMode;

      UserID	= rc.UserID;;
      GroupLevel	= rc.GroupLevel;;
      Lang	= rc.Lang;;
      Form	= rc.Form;;
      DataNum	= rc.DataNum;;
      Field	= rc.Field;;
      Caption	= rc.Caption;;
      DefVal	= rc.DefVal;;
      Seq	= rc.Seq;;
      TabOrder	= rc.TabOrder;;
      DoDisp	= rc.DoDisp;;
      ROnly	= rc.ROnly;;
      FontSize	= rc.FontSize;;
      IMEMode	= rc.ImeMode;;
      LineCount	= rc.LineCount;;
      GrdPullDown	= rc.GrdPullDown;;
      LabelUpper	= rc.LabelUpper;;
      HalfSize	= rc.HalfSize;;
      BColor	= rc.BColor;;
      FColor	= rc.FColor;;
      DropDown	= rc.DropDown;;
      FieldType	= rc.FieldType;;
      BtnType	= rc.BtnType;;
      Required	= rc.Required;;
      Hint	= rc.Hint;;
      Width	= rc.Width;;
      UserSql	= rc.UserSql;;
      // Unlike Insert, this uses false as the second argument to TodayInputDate.
      InputDate	= DbControl.TodayInputDate(false,false);;	//入力日
      InputUser	= AppGlobals.MyUserID;	//入力者
      // Posts under AutoCommit or add mode, then clears AddMode so the next Put defaults to edit.
      if(this.AutoCommit || AddMode) {
        this.Post();		//閉じる前に反映を済ましておく
      }

      this.AddMode = false;
      return(true);
    }
    /// <summary>
    /// The setter always posts after Put.
    /// </summary>
    public TEfldRc All{get{return(GetAll(this,false));}set{Put(value,false);this.Post();}}
    public TEfldRc AllOrg{get{return(GetAll(this,true));}}
  }//public class FieldDataAccess : DataRowEditor 
}
