/*
 * Reads and writes rows of the AppStartup.EFrmTbl table as EditorFormDefinition records holding a
 * form's name, title, type, container, sequence and id. GetAll copies columns out of a
 * DataRowEditor row. Put writes the current row and may post it. Insert issues its own INSERT
 * statement. Add and AddSumi load the column layout before Put when Table has no columns.
 */
using System.Windows.Forms;

// TEFrmTblBU
namespace AlneNix {
  public class FormDataAccess : DataRowEditor {
    /// <summary>
    /// Every overload sets tName to the form table and calls SetDefValInTeigi.
    /// </summary>
    public FormDataAccess() {tName = AppStartup.EFrmTbl;SetDefValInTeigi();}
    public FormDataAccess(SqlBuilder _DBL) {DbControl = _DBL;tName = AppStartup.EFrmTbl;SetDefValInTeigi();}
    public FormDataAccess(bool _AutoCommit):base(_AutoCommit){tName = AppStartup.EFrmTbl;SetDefValInTeigi();}
    public FormDataAccess(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){DbControl = _DBL;tName = AppStartup.EFrmTbl;SetDefValInTeigi();}
    public bool Add(EditorFormDefinition rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        // Returns no rows but supplies the columns that Put writes into.
        GetSQL("select * from "+ AppStartup.EFrmTbl + " where 1=2");  //開いておくだけ
      }
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TEFrmData");//開発バグ
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));	//他のレコードの新規追加結果保留中
      return (Put(rc,true));
    }
    public bool AddSumi(EditorFormDefinition rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        GetSQL("select * from "+ AppStartup.EFrmTbl + " where 1=2");  //開いておくだけ
      }
      return (Put(rc,true));
    }
    //Add
    public bool Put(EditorFormDefinition rc) {return(Put(rc,false));}
    public bool Insert(EditorFormDefinition rc) {
      FStr = "";VStr = "";	//追加用変数
      FStr += ",FORMNAME";VStr += ","+DbControl.QuoteValue(rc.FormName);
      FStr += ",FORMTITLE";VStr += ","+DbControl.QuoteValue(rc.FormTitle);
      // FormType, Seq and FormID are written as bare numbers; the text columns are quoted by
      // DbControl.
      FStr += ",FORMTYPE";VStr += ","+rc.FormType.ToString();
      FStr += ",CONTAINER";VStr += ","+DbControl.QuoteValue(rc.Container);
      FStr += ",SEQ";VStr += ","+rc.Seq.ToString();
      FStr += ",FORMID";VStr += ","+rc.FormID.ToString();
      FStr += ",INPUTDATE";VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
      FStr += ",INPUTUSER";VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
      FStr = FStr.Remove(0,1);VStr = VStr.Remove(0,1);	//カンマ抜き
      // The comma-stripped lists become one INSERT, which succeeds when at least one row is
      // affected.
      return (DbControl.ExeSQLNoCheck("insert into "+ tName + " ("+FStr+")\r\n values \r\n("+VStr+")") >= 1);
    }
    /// <summary>
    /// INPUTDATE is read as a decimal; Org is passed to every getter.
    /// </summary>
    public static EditorFormDefinition GetAll(DataRowEditor ad,bool Org){
      //BUBe全項目のレコードを取得する
      EditorFormDefinition rc = new EditorFormDefinition();
      rc.FormName  = ad.GetStr("FORMNAME",Org);
      rc.FormTitle  = ad.GetStr("FORMTITLE",Org);
      rc.FormType  = ad.GetInt("FORMTYPE",Org);
      rc.Container  = ad.GetStr("CONTAINER",Org);
      rc.Seq  = ad.GetInt("SEQ",Org);
      rc.FormID  = ad.GetInt("FORMID",Org);
      rc.InputDate  = ad.GetDcm("INPUTDATE",Org);
      rc.InputUser  = ad.GetStr("INPUTUSER",Org);
      return(rc);}
    /// <summary>
    /// Here the AddMode argument only decides whether Post runs; this.AddMode is not set from it,
    /// only reset to false at the end.
    /// </summary>
    bool Put(EditorFormDefinition rc,bool AddMode){
      //BUBe記入
      FormName	= rc.FormName;;
      FormTitle	= rc.FormTitle;;
      FormType	= rc.FormType;;
      Container	= rc.Container;;
      Seq	= rc.Seq;;
      FormID	= rc.FormID;;
      // The record's InputDate and InputUser are replaced by today's date and the session user.
      InputDate	= LL_DBLib.TodayInputDate(false,false);;	//入力日
      InputUser	= AppGlobals.MyUserID;	//入力者
      if(this.AutoCommit || AddMode) {
        this.Post();		//閉じる前に反映を済ましておく
      }
      this.AddMode = false;
      return(true);
    }
    /// <summary>
    /// Assigning All posts even when AutoCommit is off.
    /// </summary>
    public EditorFormDefinition All{get{return(GetAll(this,false));}set{Put(value,false);this.Post();}}
    public EditorFormDefinition AllOrg{get{return(GetAll(this,true));}}
  }//public class FormDataAccess : DataRowEditor 
}
