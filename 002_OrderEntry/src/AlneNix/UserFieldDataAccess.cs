/*
 * Reads and writes rows of the AppStartup.UfldTbl table as TUfldRc records holding a table name, a
 * field and a user SQL string. GetAll copies the columns from a DataRowEditor row. Put writes the
 * current row and may post it. Insert runs its own INSERT statement. Add and AddSumi load the
 * column layout before Put when Table has none.
 */
using System.Data;
using System.Windows.Forms;

// TUFldTblBU
namespace AlneNix {
  public class UserFieldDataAccess : DataRowEditor {
    /// <summary>
    /// Every overload sets tName to the user field table and calls SetDefValInTeigi.
    /// </summary>
    public UserFieldDataAccess() {tName = AppStartup.UfldTbl;SetDefValInTeigi();}                //シート名
    public UserFieldDataAccess(SqlBuilder _DBL) {DbControl = _DBL;tName = AppStartup.UfldTbl;SetDefValInTeigi();}    //シート名
    public UserFieldDataAccess(bool _AutoCommit):base(_AutoCommit){tName = AppStartup.UfldTbl;SetDefValInTeigi();}
    public UserFieldDataAccess(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){DbControl = _DBL;tName = AppStartup.UfldTbl;SetDefValInTeigi();}
    public bool Add(TUfldRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        // Loads only the column layout, with no rows, for Put to write into.
        GetSQL("select * from "+ AppStartup.UfldTbl + " where 1=2");  //開いておくだけ
      }
      // Reports message 31790, tagged with the data name, through ExitEmg and shows message 31791.
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TUFldData");//開発バグ
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));	//他のレコードの新規追加結果保留中
      return (Put(rc,true));
    }
    public bool AddSumi(TUfldRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        GetSQL("select * from "+ AppStartup.UfldTbl + " where 1=2");  //開いておくだけ
      }
      return (Put(rc,true));
    }
    //Add
    public bool Put(TUfldRc rc) {return(Put(rc,false));}
    public bool Insert(TUfldRc rc) {
      FStr = "";VStr = "";	//追加用変数
      FStr += ",TNAME";VStr += ","+DbControl.QuoteValue(rc.TName);
      FStr += ",FIELD";VStr += ","+DbControl.QuoteValue(rc.Field);
      FStr += ",USERSQL";VStr += ","+DbControl.QuoteValue(rc.UserSql);
      // The date is quoted by hand; the user is the session user, not rc.InputUser.
      FStr += ",INPUTDATE";VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
      FStr += ",INPUTUSER";VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
      FStr = FStr.Remove(0,1);VStr = VStr.Remove(0,1);	//カンマ抜き
      // Succeeds when at least one row is inserted; the leading commas were stripped just above.
      return (DbControl.ExeSQLNoCheck("insert into "+ tName + " ("+FStr+")\r\n values \r\n("+VStr+")") >= 1);
    }
    /// <summary>
    /// Org goes to every getter, so All and AllOrg differ only in that flag.
    /// </summary>
    public static TUfldRc GetAll(DataRowEditor ad,bool Org){
      //BUBe全項目のレコードを取得する
      TUfldRc rc = new TUfldRc();
      rc.TName  = ad.GetStr("TNAME",Org);
      rc.Field  = ad.GetStr("FIELD",Org);
      rc.UserSql  = ad.GetStr("USERSQL",Org);
      rc.InputDate  = ad.GetDcm("INPUTDATE",Org);
      rc.InputUser  = ad.GetStr("INPUTUSER",Org);
      return(rc);}
    bool Put(TUfldRc rc,bool AddMode){
      //BUBe記入
      this.AddMode = AddMode;
      TName	= rc.TName;;
      Field	= rc.Field;;
      UserSql	= rc.UserSql;;
      InputDate	= LL_DBLib.TodayInputDate(false,false);;	//入力日
      InputUser	= AppGlobals.MyUserID;	//入力者
      // Posts immediately under AutoCommit or add mode; otherwise the caller must post.
      if(this.AutoCommit || AddMode) {
        this.Post();		//閉じる前に反映を済ましておく
      }
      this.AddMode = false;
      return(true);
    }
    /// <summary>
    /// Assigning All always posts.
    /// </summary>
    public TUfldRc All{get{return(GetAll(this,false));}set{Put(value,false);this.Post();}}
    public TUfldRc AllOrg{get{return(GetAll(this,true));}}
  }//public class UserFieldDataAccess : DataRowEditor 
}
