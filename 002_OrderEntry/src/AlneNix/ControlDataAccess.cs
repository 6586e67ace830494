/*
 * Reads and writes rows of the AppStartup.GameTbl table as TGameRc records: form, user and
 * designer names, object, caption, bound field, position, size, font size, colour, tab order and
 * note. GetAll copies every column out of a DataRowEditor row. Put fills the editor's current row
 * and may post it. Insert skips the row buffer and runs its own INSERT statement. Both write paths
 * stamp the input date and user themselves.
 */
using System.Windows.Forms;
using System.Drawing;

// TGameTblBU
namespace AlneNix {
  public class ControlDataAccess : DataRowEditor {
    /// <summary>
    /// Every constructor sets tName to the game table and calls SetDefValInTeigi. The SqlBuilder
    /// overloads replace DbControl, and the bool overloads pass AutoCommit to the base.
    /// </summary>
    public ControlDataAccess() {tName = AppStartup.GameTbl;SetDefValInTeigi();}
    public ControlDataAccess(SqlBuilder _DBL) {DbControl = _DBL;tName = AppStartup.GameTbl;SetDefValInTeigi();}
    public ControlDataAccess(bool _AutoCommit):base(_AutoCommit){tName = AppStartup.GameTbl;SetDefValInTeigi();}
    public ControlDataAccess(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){DbControl = _DBL;tName = AppStartup.GameTbl;SetDefValInTeigi();}
    public bool Add(TGameRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        // The always-false condition returns no rows but fills Table with the column layout, which
        // Put needs before it can write values.
        GetSQL("select * from "+ AppStartup.GameTbl + " where 1=2");  //開いておくだけ
      }
      // Reports translated message 31790 through ExitEmg, tagged with the data name, and shows
      // message 31791 before writing in add mode.
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TGameData");//開発バグ
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));	//他のレコードの新規追加結果保留中
      return (Put(rc,true));
    }
    public bool AddSumi(TGameRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        GetSQL("select * from "+ AppStartup.GameTbl + " where 1=2");  //開いておくだけ
      }
      return (Put(rc,true));
    }
    //Add
    public bool Put(TGameRc rc) {return(Put(rc,false));}
    public bool Insert(TGameRc rc) {
      FStr = "";VStr = "";	//追加用変数
      FStr += ",FORMNAME";VStr += ","+DbControl.QuoteValue(rc.FormName);
      FStr += ",USERNAME";VStr += ","+DbControl.QuoteValue(rc.UserName);
      FStr += ",DESNAME";VStr += ","+DbControl.QuoteValue(rc.DesName);
      FStr += ",OBJ";VStr += ","+DbControl.QuoteValue(rc.Obj);
      FStr += ",CAPT";VStr += ","+DbControl.QuoteValue(rc.Capt);
      FStr += ",PFIELD";VStr += ","+DbControl.QuoteValue(rc.PField);
      FStr += ",XPOS";VStr += ","+rc.XPos.ToString();
      FStr += ",YPOS";VStr += ","+rc.YPos.ToString();
      FStr += ",WID";VStr += ","+rc.Wid.ToString();
      FStr += ",HEI";VStr += ","+rc.Hei.ToString();
      FStr += ",FSIZE";VStr += ","+rc.FSize.ToString();
      FStr += ",COLOR";VStr += ","+rc.Color.ToString();
      FStr += ",NOTE";VStr += ","+DbControl.QuoteValue(rc.Note);
      FStr += ",TABO";VStr += ","+rc.TabO.ToString();
      // The date is quoted by hand and, like the user below, comes from the session; rc.InputDate
      // and rc.InputUser are not used.
      FStr += ",INPUTDATE";VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
      FStr += ",INPUTUSER";VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
      // Every pair was appended with a leading comma, so removing the first character turns
      // ",FORMNAME,USERNAME" into "FORMNAME,USERNAME".
      FStr = FStr.Remove(0,1);VStr = VStr.Remove(0,1);	//カンマ抜き
      // Succeeds when one or more rows are affected; Table is left as it was.
      return (DbControl.ExeSQLNoCheck("insert into "+ tName + " ("+FStr+")\r\n values \r\n("+VStr+")") >= 1);
    }
    /// <summary>
    /// Org goes unchanged to every getter, so All (false) and AllOrg (true) differ only in that
    /// flag.
    /// </summary>
    public static TGameRc GetAll(DataRowEditor ad,bool Org){
      //BUBe全項目のレコードを取得する
      TGameRc rc = new TGameRc();
      rc.FormName  = ad.GetStr("FORMNAME",Org);
      rc.UserName  = ad.GetStr("USERNAME",Org);
      rc.DesName  = ad.GetStr("DESNAME",Org);
      rc.Obj  = ad.GetStr("OBJ",Org);
      rc.Capt  = ad.GetStr("CAPT",Org);
      rc.PField  = ad.GetStr("PFIELD",Org);
      rc.XPos  = ad.GetInt("XPOS",Org);
      rc.YPos  = ad.GetInt("YPOS",Org);
      rc.Wid  = ad.GetInt("WID",Org);
      rc.Hei  = ad.GetInt("HEI",Org);
      rc.FSize  = ad.GetInt("FSIZE",Org);
      rc.Color  = ad.GetInt("COLOR",Org);
      rc.Note  = ad.GetStr("NOTE",Org);
      rc.TabO  = ad.GetInt("TABO",Org);
      rc.InputDate  = ad.GetDcm("INPUTDATE",Org);
      rc.InputUser  = ad.GetStr("INPUTUSER",Org);
      return(rc);}
    /// <summary>
    /// Some columns are set through named base properties and the rest through SetVal by column
    /// name; the (object) casts box the ints for SetVal.
    /// </summary>
    bool Put(TGameRc rc,bool AddMode){
      //BUBe記入
      this.AddMode = AddMode;
      FormName	= rc.FormName;;
      UserName	= rc.UserName;;
      DesName	= rc.DesName;;
      SetVal("OBJ",rc.Obj);
      SetVal("CAPT",rc.Capt);
      SetVal("PFIELD",rc.PField);
      SetVal("XPOS",(object)rc.XPos);
      SetVal("YPOS",(object)rc.YPos);
      SetVal("WID",(object)rc.Wid);
      SetVal("HEI",(object)rc.Hei);
      SetVal("FSIZE",(object)rc.FSize);
      Color	= rc.Color;;
      Note	= rc.Note;;
      SetVal("TABO",(object)rc.TabO);
      InputDate	= LL_DBLib.TodayInputDate(false,false);;	//入力日
      InputUser	= AppGlobals.MyUserID;	//入力者
      // Posts at once under AutoCommit or when called from Add or AddSumi; otherwise the values
      // wait for the caller's Post. AddMode is cleared afterwards so later writes default to edit.
      if(this.AutoCommit || AddMode) {
        this.Post();		//閉じる前に反映を済ましておく
      }
      this.AddMode = false;
      return(true);
    }
    /// <summary>
    /// The setter posts after Put whatever AutoCommit is.
    /// </summary>
    public TGameRc All{get{return(GetAll(this,false));}set{Put(value,false);this.Post();}}
    public TGameRc AllOrg{get{return(GetAll(this,true));}}
  }//public class ControlDataAccess : DataRowEditor 
}
