/*
 * Reads and writes rows of the AppStartup.DictTbl table as TDictRc records holding a language, a
 * numeric DID, a text value and a change code. GetAll reads each column from a DataRowEditor row.
 * Put writes into the current row and may post it. Insert builds a direct INSERT. Add and AddSumi
 * load the column layout first, because Put writes into existing columns.
 */
using System.Windows.Forms;

// TDictTblBU
namespace AlneNix {
  public class DictionaryDataAccess : DataRowEditor {
    /// <summary>
    /// tName is fixed to the dictionary table, and SetDefValInTeigi runs in every overload.
    /// </summary>
    public DictionaryDataAccess() {tName = AppStartup.DictTbl;SetDefValInTeigi();}
    public DictionaryDataAccess(SqlBuilder _DBL) {DbControl = _DBL;tName = AppStartup.DictTbl;SetDefValInTeigi();}
    public DictionaryDataAccess(bool _AutoCommit):base(_AutoCommit){tName = AppStartup.DictTbl;SetDefValInTeigi();}
    public DictionaryDataAccess(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){DbControl = _DBL;tName = AppStartup.DictTbl;SetDefValInTeigi();}
    public bool Add(TDictRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        // Needed only when nothing has been loaded yet; the query brings back columns but no rows.
        GetSQL("select * from "+ AppStartup.DictTbl + " where 1=2");  //開いておくだけ
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TDictData");//開発バグ
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));	//他のレコードの新規追加結果保留中
      return (Put(rc,true));
    }
    public bool AddSumi(TDictRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        GetSQL("select * from "+ AppStartup.DictTbl + " where 1=2");  //開いておくだけ
      }
      return (Put(rc,true));
    }
    //Add
    public bool Put(TDictRc rc) {return(Put(rc,false));}
    public bool Insert(TDictRc rc) {
      FStr = "";VStr = "";	//追加用変数
      FStr += ",LNG";VStr += ","+DbControl.QuoteValue(rc.Lng);
      // DID is written as a bare number; the three text columns go through QuoteValue.
      FStr += ",DID";VStr += ","+rc.DID.ToString();
      FStr += ",TXTVAL";VStr += ","+DbControl.QuoteValue(rc.TxtVal);
      FStr += ",CHNG";VStr += ","+DbControl.QuoteValue(rc.Chng);
      FStr += ",INPUTDATE";VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
      FStr += ",INPUTUSER";VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
      FStr = FStr.Remove(0,1);VStr = VStr.Remove(0,1);	//カンマ抜き
      // True when at least one row is inserted.
      return (DbControl.ExeSQLNoCheck("insert into "+ tName + " ("+FStr+")\r\n values \r\n("+VStr+")") >= 1);
    }
    /// <summary>
    /// Each field maps to one column; INPUTDATE is read as a decimal.
    /// </summary>
    public static TDictRc GetAll(DataRowEditor ad,bool Org){
      //BUBe全項目のレコードを取得する
      TDictRc rc = new TDictRc();
      rc.Lng  = ad.GetStr("LNG",Org);
      rc.DID  = ad.GetInt("DID",Org);
      rc.TxtVal  = ad.GetStr("TXTVAL",Org);
      rc.Chng  = ad.GetStr("CHNG",Org);
      rc.InputDate  = ad.GetDcm("INPUTDATE",Org);
      rc.InputUser  = ad.GetStr("INPUTUSER",Org);
      return(rc);}
    /// <summary>
    /// DID goes into the DetailId property and Chng into ChangeCode. The input date and user are
    /// replaced by today's date and the session user.
    /// </summary>
    bool Put(TDictRc rc,bool AddMode){
      //BUBe記入
      this.AddMode = AddMode;
      Lng	= rc.Lng;;
      DetailId	= rc.DID;;
      TxtVal	= rc.TxtVal;;
      ChangeCode	= rc.Chng;;
      InputDate	= LL_DBLib.TodayInputDate(false,false);;	//入力日
      InputUser	= AppGlobals.MyUserID;	//入力者
      // Posts now under AutoCommit or add mode; otherwise the caller must post.
      if(this.AutoCommit || AddMode) {
        this.Post();		//閉じる前に反映を済ましておく
      }
      this.AddMode = false;
      return(true);
    }
    /// <summary>
    /// Assigning All always posts.
    /// </summary>
    public TDictRc All{get{return(GetAll(this,false));}set{Put(value,false);this.Post();}}
    public TDictRc AllOrg{get{return(GetAll(this,true));}}
  }//public class DictionaryDataAccess : DataRowEditor 
}
