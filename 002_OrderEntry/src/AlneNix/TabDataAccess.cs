/*
 * Reads and writes rows of the AppStartup.ETabTbl table as TETabRc records. Each record holds one
 * tab of a form: its number, title, main table and the SELECT, FROM, WHERE, GROUP BY, ORDER BY and
 * UNION fragments of its query. GetAll copies columns from a DataRowEditor row. Put writes the
 * current row and may post it. Insert runs a direct INSERT. Add and AddSumi load the column layout
 * first, because Put writes into existing columns.
 */
using System.Windows.Forms;

// TETabTblBU
namespace AlneNix {
  public class TabDataAccess : DataRowEditor {
    /// <summary>
    /// tName is fixed to the tab table, and SetDefValInTeigi runs in every overload.
    /// </summary>
    public TabDataAccess() {tName = AppStartup.ETabTbl;SetDefValInTeigi();}
    public TabDataAccess(SqlBuilder _DBL) {DbControl = _DBL;tName = AppStartup.ETabTbl;SetDefValInTeigi();}
    public TabDataAccess(bool _AutoCommit):base(_AutoCommit){tName = AppStartup.ETabTbl;SetDefValInTeigi();}
    public TabDataAccess(SqlBuilder _DBL,bool _AutoCommit):base(_AutoCommit){DbControl = _DBL;tName = AppStartup.ETabTbl;SetDefValInTeigi();}
    public bool Add(TETabRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        // No rows come back; only Table's column layout is needed.
        GetSQL("select * from "+ AppStartup.ETabTbl + " where 1=2");  //開いておくだけ
      }
      // Message 31790, tagged with the data name, goes to ExitEmg, and message 31791 is shown
      // before the add-mode write.
      AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TETabData");//開発バグ
      AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));	//他のレコードの新規追加結果保留中
      return (Put(rc,true));
    }
    public bool AddSumi(TETabRc rc) {
      if(Table.Columns.Count == 0) {    //テーブルレイアウトが必要
        GetSQL("select * from "+ AppStartup.ETabTbl + " where 1=2");  //開いておくだけ
      }
      return (Put(rc,true));
    }
    //Add
    public bool Put(TETabRc rc) {return(Put(rc,false));}
    public bool Insert(TETabRc rc) {
      FStr = "";VStr = "";	//追加用変数
      FStr += ",FORMNAME";VStr += ","+DbControl.QuoteValue(rc.FormName);
      FStr += ",TABNUM";VStr += ","+rc.TabNum.ToString();
      FStr += ",TABTITLE";VStr += ","+DbControl.QuoteValue(rc.TabTitle);
      FStr += ",MAINTABLE";VStr += ","+DbControl.QuoteValue(rc.MainTable);
      // The query fragments are stored as quoted text values and are not run here.
      FStr += ",SELECTSTR";VStr += ","+DbControl.QuoteValue(rc.SelectStr);
      FStr += ",FROMSTR";VStr += ","+DbControl.QuoteValue(rc.FromStr);
      FStr += ",WHERESTR";VStr += ","+DbControl.QuoteValue(rc.WhereStr);
      FStr += ",GROUPBYSTR";VStr += ","+DbControl.QuoteValue(rc.GroupByStr);
      FStr += ",ORDERBYSTR";VStr += ","+DbControl.QuoteValue(rc.OrderByStr);
      FStr += ",UNIONSTR";VStr += ","+DbControl.QuoteValue(rc.UnionStr);
      FStr += ",INPUTDATE";VStr += ",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
      FStr += ",INPUTUSER";VStr += ","+DbControl.QuoteValue(AppGlobals.MyUserID);
      // Removing the first character drops the leading comma, so ",FORMNAME,TABNUM" becomes
      // "FORMNAME,TABNUM".
      FStr = FStr.Remove(0,1);VStr = VStr.Remove(0,1);	//カンマ抜き
      // Returns true when at least one row is affected.
      return (DbControl.ExeSQLNoCheck("insert into "+ tName + " ("+FStr+")\r\n values \r\n("+VStr+")") >= 1);
    }
    /// <summary>
    /// All passes Org as false and AllOrg as true; every column is read with that same flag.
    /// </summary>
    public static TETabRc GetAll(DataRowEditor ad,bool Org){
      //BUBe全項目のレコードを取得する
      TETabRc rc = new TETabRc();
      rc.FormName  = ad.GetStr("FORMNAME",Org);
      rc.TabNum  = ad.GetInt("TABNUM",Org);
      rc.TabTitle  = ad.GetStr("TABTITLE",Org);
      rc.MainTable  = ad.GetStr("MAINTABLE",Org);
      rc.SelectStr  = ad.GetStr("SELECTSTR",Org);
      rc.FromStr  = ad.GetStr("FROMSTR",Org);
      rc.WhereStr  = ad.GetStr("WHERESTR",Org);
      rc.GroupByStr  = ad.GetStr("GROUPBYSTR",Org);
      rc.OrderByStr  = ad.GetStr("ORDERBYSTR",Org);
      rc.UnionStr  = ad.GetStr("UNIONSTR",Org);
      rc.InputDate  = ad.GetDcm("INPUTDATE",Org);
      rc.InputUser  = ad.GetStr("INPUTUSER",Org);
      return(rc);}
    /// <summary>
    /// The AddMode argument only decides whether Post runs; this.AddMode is never assigned from it
    /// here.
    /// </summary>
    bool Put(TETabRc rc,bool AddMode){
      //BUBe記入
      FormName	= rc.FormName;;
      TabNum	= rc.TabNum;;
      TabTitle	= rc.TabTitle;;
      MainTable	= rc.MainTable;;
      SelectStr	= rc.SelectStr;;
      FromStr	= rc.FromStr;;
      WhereStr	= rc.WhereStr;;
      GroupByStr	= rc.GroupByStr;;
      OrderByStr	= rc.OrderByStr;;
      UnionStr	= rc.UnionStr;;
      // The input date and user come from the session, so any InputDate and InputUser in rc are
      // ignored.
      InputDate	= LL_DBLib.TodayInputDate(false,false);;	//入力日
      InputUser	= AppGlobals.MyUserID;	//入力者
      // Without AutoCommit or add mode, the values stay unposted until the caller posts.
      if(this.AutoCommit || AddMode) {
        this.Post();		//閉じる前に反映を済ましておく
      }
      this.AddMode = false;
      return(true);
    }
    /// <summary>
    /// The setter always posts after Put.
    /// </summary>
    public TETabRc All{get{return(GetAll(this,false));}set{Put(value,false);this.Post();}}
    public TETabRc AllOrg{get{return(GetAll(this,true));}}
  }//public class TabDataAccess : DataRowEditor 
}
