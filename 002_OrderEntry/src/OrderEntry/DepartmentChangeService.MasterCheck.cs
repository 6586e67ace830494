/*
 * Checks one value typed on a form against master data and, when it is accepted, copies the master
 * record's values into FieldWriter and pushes the stored field values into the grids of linked
 * controls. CheckAllMaster upper-cases the field name and cleans the value. It runs ValChk, then
 * passes the value and any still-empty key fields from the current row to SetFld. It then decides
 * the flag for registering a new master and calls CheckAll. On success WriteMasterValues writes
 * MasterRc, and FieldValueStore.FVList is copied into every grid tied to the same or alternate
 * control. State is shared through MasterRc, the cached key fields, EmptyValue and DhList, so
 * values set by earlier calls stay until Clear runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
  public partial class DepartmentChangeService {

    /// <summary>
    /// Copies the filled members of MasterRc into FieldWriter under their column names. Strings are
    /// written only when isNull is false, and bumo-type codes only when isNullBumo is false. Most
    /// numeric members are written when zero or above, so a negative value leaves the column
    /// untouched. tTbl only decides the BNAME and HOKAN columns.
    /// </summary>
    private void WriteMasterValues(string tTbl) {
      if (!TextExtensions.isNull(MasterRc.Code)) { FieldWriter.SetVal("CODE", MasterRc.Code); }
      if (!TextExtensions.isNull(MasterRc.Name)) { FieldWriter.SetVal("NAME", MasterRc.Name); }
      if (!TextExtensions.isNullBumo(MasterRc.MainBumo)) { FieldWriter.SetVal("MAINBUMO", MasterRc.MainBumo); }
      if (!TextExtensions.isNull(MasterRc.MainBumoName)) { FieldWriter.SetVal("MAINBUMONAME", MasterRc.MainBumoName); }
      if (MasterRc.HasMultiple >= 0) { FieldWriter.SetVal("DOFUKUSUU", MasterRc.HasMultiple); }
      if (MasterRc.DoSeiban >= 0) { FieldWriter.SetVal("DOSEIBAN", MasterRc.DoSeiban); }
      if (MasterRc.DoRirekiOya >= 0) { FieldWriter.SetVal("DORIREKIOYA", MasterRc.DoRirekiOya); }
      if (MasterRc.DoRirekiKo >= 0) { FieldWriter.SetVal("DORIREKIKO", MasterRc.DoRirekiKo); }
      if (MasterRc.HasLot >= 0) { FieldWriter.SetVal("DOLOT", MasterRc.HasLot); }
      if (MasterRc.ProjOnly >= 0) { FieldWriter.SetVal("PROJONLY", MasterRc.ProjOnly); }
      if (!TextExtensions.isNullBumo(MasterRc.Bumo)) { FieldWriter.SetVal("BUMO", MasterRc.Bumo); }
      // BUMONAME is also written when empty if Bumo passes isDefaultAllBumo, so an empty name can
      // replace an old one in that case; for the Togo table the same name also goes to BNAME.
      if (!TextExtensions.isNull(MasterRc.BumoName) || (TextExtensions.isDefaultAllBumo(MasterRc.Bumo) && MasterRc.BumoName == "")) {
         FieldWriter.SetVal("BUMONAME", MasterRc.BumoName);
         if (tTbl == AppStartup.TogoTbl) { FieldWriter.SetVal("BNAME", MasterRc.BumoName); }
      }
      if (MasterRc.CaleN >= 0) { FieldWriter.SetVal("CALEN", MasterRc.CaleN); }
      if (MasterRc.Furyou >= 0) { FieldWriter.SetVal("FURYOU", MasterRc.Furyou); }
      if (MasterRc.LotSize >= 0) { FieldWriter.SetVal("LOTS", MasterRc.LotSize); }
      if (MasterRc.PickKu >= 0) { FieldWriter.SetVal("PICKKU", MasterRc.PickKu); }
      if (MasterRc.PCapa >= 0) { FieldWriter.SetVal("PCAPA", MasterRc.PCapa); }
      if (!TextExtensions.isNull(MasterRc.Tani)) { FieldWriter.SetVal("TANI", MasterRc.Tani); }
      if (!TextExtensions.isNull(MasterRc.JCode)) { FieldWriter.SetVal("JCODE", MasterRc.JCode); }
      if (!TextExtensions.isNullBumo(MasterRc.Vendor)) { FieldWriter.SetVal("VENDOR", MasterRc.Vendor); }
      if (!TextExtensions.isNull(MasterRc.VendorName)) { FieldWriter.SetVal("VENDORNAME", MasterRc.VendorName); }
      if (MasterRc.Amount >= 0) { FieldWriter.SetVal("GKU", MasterRc.Amount); }
      if (!TextExtensions.isNull(MasterRc.DesName)) { FieldWriter.SetVal("DESNAME", MasterRc.DesName); }
      if (!TextExtensions.isNull(MasterRc.DesNameGenp)) { FieldWriter.SetVal("DESNAMEGENP", MasterRc.DesNameGenp); }
      if (!TextExtensions.isNull(MasterRc.Zip)) { FieldWriter.SetVal("ZIP", MasterRc.Zip); }
      if (!TextExtensions.isNull(MasterRc.Busho)) { FieldWriter.SetVal("BUSHO", MasterRc.Busho); }
      if (!TextExtensions.isNull(MasterRc.Address1)) { FieldWriter.SetVal("ADR1", MasterRc.Address1); }
      if (!TextExtensions.isNull(MasterRc.Address2)) { FieldWriter.SetVal("ADR2", MasterRc.Address2); }
      if (!TextExtensions.isNull(MasterRc.VCode)) { FieldWriter.SetVal("VCODE", MasterRc.VCode); }
      // PRICE and TAX need a value strictly above zero, unlike the other numeric members, so a
      // zero price or tax never overwrites the column.
      if (MasterRc.Price > 0) { FieldWriter.SetVal("PRICE", MasterRc.Price); }
      if (MasterRc.Tax > 0) { FieldWriter.SetVal("TAX", MasterRc.Tax); }
      if (MasterRc.STime >= 0) { FieldWriter.SetVal("STIME", MasterRc.STime); }
      if (MasterRc.DTime >= 0) { FieldWriter.SetVal("DTIME", MasterRc.DTime); }
      // HOKAN and HOKANNAME are not written when the target table is the Hiki table, even if
      // MasterRc has values for them.
      if (!TextExtensions.isNullBumo(MasterRc.Hokan) && TextExtensions.NotIn(tTbl, new string[] { AppStartup.HikiTbl })) { FieldWriter.SetVal("HOKAN", MasterRc.Hokan); }
      if (!TextExtensions.isNull(MasterRc.HokanName) && TextExtensions.NotIn(tTbl, new string[] { AppStartup.HikiTbl })) { FieldWriter.SetVal("HOKANNAME", MasterRc.HokanName); }
      if (!TextExtensions.isNull(MasterRc.Moto)) { FieldWriter.SetVal("MOTO", MasterRc.Moto); }
      if (!TextExtensions.isNull(MasterRc.MotoName)) { FieldWriter.SetVal("MOTONAME", MasterRc.MotoName); }
      if (!TextExtensions.isNullBumo(MasterRc.NextBumo)) { FieldWriter.SetVal("NEXTBUMO", MasterRc.NextBumo); }
      if (!TextExtensions.isNull(MasterRc.NextBumoName)) { FieldWriter.SetVal("NEXTBUMONAME", MasterRc.NextBumoName); }
      if (!TextExtensions.isNullBumo(MasterRc.Nouba)) { FieldWriter.SetVal("NOUBA", MasterRc.Nouba); }
      if (!TextExtensions.isNull(MasterRc.NoubaName)) { FieldWriter.SetVal("NOUBANAME", MasterRc.NoubaName); }
      if (!TextExtensions.isNull(MasterRc.KCode)) { FieldWriter.SetVal("KCODE", MasterRc.KCode); }
      if (!TextExtensions.isNull(MasterRc.OyaName)) { FieldWriter.SetVal("OYANAME", MasterRc.OyaName); }
      if (!TextExtensions.isNull(MasterRc.KoName)) { FieldWriter.SetVal("KONAME", MasterRc.KoName); }
      if (!TextExtensions.isNull(MasterRc.NewCode)) { FieldWriter.SetVal("NEWCODE", MasterRc.NewCode); }
      if (!TextExtensions.isNull(MasterRc.NewName)) { FieldWriter.SetVal("NEWNAME", MasterRc.NewName); }
      if (!TextExtensions.isNull(MasterRc.WCode)) { FieldWriter.SetVal("WCODE", MasterRc.WCode); }
      // WNAME is written even when empty if WCODE is the literal "NONE", so choosing NONE clears
      // the name instead of keeping the old one.
      if (!TextExtensions.isNull(MasterRc.WName) || MasterRc.WCode == "NONE") { FieldWriter.SetVal("WNAME", MasterRc.WName); }
      if (!TextExtensions.isNullBumo(MasterRc.Cust)) { FieldWriter.SetVal("CUST", MasterRc.Cust); }
      if (!TextExtensions.isNull(MasterRc.CustName)) { FieldWriter.SetVal("CUSTNAME", MasterRc.CustName); }
      if (!TextExtensions.isNull(MasterRc.MName)) { FieldWriter.SetVal("MNAME", MasterRc.MName); }
      if (!TextExtensions.isNull(MasterRc.PayeeCode)) { FieldWriter.SetVal("PAYEECODE", MasterRc.PayeeCode); }
      if (!TextExtensions.isNull(MasterRc.PName)) { FieldWriter.SetVal("PNAME", MasterRc.PName); }
    }


    //フォームから渡されたValueのフラグチェック
    //ErrStrはメッセージ表示を呼び出し側に渡したい場合に使用
    //MsgShowFlgはメッセージをクラス内で表示したい場合に設定する
    //追加入力の場合フォームの変数は更新するので、フォームの変数を参照してない掃除でエラーにしてしまう。
    public bool CheckAllMaster(DataHouseControl Dh, string fld, object val, out string ErrStr, bool MsgShowFlg = true) {
      //追加入力を行ったフォームを記録し、違うフォームに移動した場合はClearする
      if (EmptyValue != Dh.FrmName) { Clear(); EmptyValue = Dh.FrmName; }

      // Every comparison below uses the upper-case name, so "code" from a form reaches the same
      // SetFld branch as "CODE".
      fld = fld.ToUpper(); //小文字はすべて大文字に変換して設定するように

      //フィールドによってはVALに設定する値を補正する
      if (TextExtensions.In(fld, AppGlobals.MojiChkFldList)) {
        // For fields in MojiChkFldList, the result of RemoveValueSpace replaces val, so
        // FieldWriter and ValChk both see the adjusted text rather than the raw input.
        string repstr = Convert.ToString(val);
        formatHelper.RemoveValueSpace(ref repstr);
        val = repstr;
      }

      string value = Convert.ToString(val);
      // FieldWriter records the input before validation; if ValChk fails, the method returns false
      // with ValChk's ErrStr and shows no message, even when MsgShowFlg is true.
      FieldWriter.InpVal(fld, val);

      ErrStr = "";
      if (formatHelper.ValChk(fld, value, ref ErrStr) == false) { return false; }

      //フォームからValueのflg更新を行う場合getterに指定する
      if (fld == "CODE") {
        // Changing CODE to a different value clears the cached state first, except for the four
        // listed tables, where the values looked up earlier are kept.
        if (value != MasterRc.Code && TextExtensions.NotIn(Dh.Database.tName, new string[] { AppStartup.EPBMTbl, AppStartup.TogoTbl, AppStartup.TOrgTbl, AppStartup.TmplTbl })) { Clear(); } //品番をhenkouしてから編集しようとした場合はクリアする
        SetFld(value);
      }
      // Each key field goes into its own position of SetFld with every earlier position null; the
      // positions follow SetFld, not the order of these lines (NEXTBUMO is the 9th, NOUBA the
      // 10th, MOTO the 11th).
      if (fld == "KCODE") { SetFld(null, value); }
      if (fld == "NEWCODE") { SetFld(null, null, value); }
      if (fld == "VCODE") { SetFld(null, null, null, value); }
      if (fld == "BUMO") { SetFld(null, null, null, null, value); }
      if (fld == "MAINBUMO") { SetFld(null, null, null, null, null, value); }
      if (fld == "VENDOR") { SetFld(null, null, null, null, null, null, value); }
      if (fld == "HOKAN") { SetFld(null, null, null, null, null, null, null, value); }
      if (fld == "MOTO") { SetFld(null, null, null, null, null, null, null, null, null, null, value); }
      if (fld == "NEXTBUMO") { SetFld(null, null, null, null, null, null, null, null, value); }
      if (fld == "NOUBA") { SetFld(null, null, null, null, null, null, null, null, null, value); }
      if (fld == "NDATE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, value); }
      if (fld == "PDATE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, value); }
      if (fld == "YDATE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, value); }
      if (fld == "WCODE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, value); }
      if (fld == "JCODE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, value); }
      if (fld == "WMAN") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, value); }
      // Text that is not a number, including an empty string, makes these Convert calls throw
      // instead of returning false.
      if (fld == "KVOL") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Convert.ToDecimal(value)); }
      if (fld == "KBAN") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Convert.ToInt32(value)); }
      if (fld == "CUST") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, value); }

      if (fld == "PRICE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Convert.ToDecimal(value)); }
      if (fld == "DTIME") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Convert.ToDecimal(value)); }
      if (fld == "STIME") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Convert.ToDecimal(value)); }

      if (fld == "PAYEECODE") { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, value); }

      //空でフォームから渡された場合、フォームから引数としてワザワザ渡されるフィールドのチェック用設定
      if (TextExtensions.isNull(dCode) && Dh.Database.FieldExist("CODE")) { SetFld(Dh.Database.Code); }
      // A key position with no cached value yet is filled from the current row when the table has
      // that column, so the master check sees the whole key even though only one field changed;
      // -999 marks unset numeric positions.
      if (TextExtensions.isNull(dWCode) && Dh.Database.FieldExist("WCODE")) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.WCode); }
      if (TextExtensions.isNull(CachedWMan) && Dh.Database.FieldExist("WMAN")) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.WMan); }
      if (TextExtensions.isNull(dVendor) && Dh.Database.FieldExist("VENDOR")) { SetFld(null, null, null, null, null, null, Dh.Database.Vendor); }
      if (TextExtensions.isNull(dCust) && Dh.Database.FieldExist("CUST")) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.Cust); }
      if (CachedKBan == -999 && Dh.Database.FieldExist("KBAN")) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.BatchNumber); }
      if (CachedKVol == -999 && Dh.Database.FieldExist("KVOL")) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.KeyVolume); }

      // PRICE, DTIME and STIME are taken from the row only when the row is not in the Added state,
      // so a new row's blank numbers are not fed into the check.
      if (dPrice == -999 && Dh.Database.FieldExist("PRICE") && Dh.Database.DbState != DataRowState.Added) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.Price); }
      if (dDTime == -999 && Dh.Database.FieldExist("DTIME") && Dh.Database.DbState != DataRowState.Added) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.DTime); }
      if (dSTime == -999 && Dh.Database.FieldExist("STIME") && Dh.Database.DbState != DataRowState.Added) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.STime); }

      if (TextExtensions.isNull(dPayeeCode) && Dh.Database.FieldExist("PAYEECODE")) { SetFld(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Dh.Database.PayeeCode); }

      // ret is passed to CheckAll as the flag for treating an unknown code as new; it is forced to
      // false when ProjectEditForm or TeikiTreeForm edits CODE or BUMO.
      bool ret;
      //登録モードで未終了案件以外からは新規登録を認めない
      if (TextExtensions.NotIn(Dh.OwnerFrm, new Form[] { ProjectEditForm.Instance, TeikiTreeForm.Current }) || TextExtensions.NotIn(fld, new string[] { "CODE", "BUMO" })) {

        // ItemMasterForm2 editing CODE in the item table gets false when the row's original CODE
        // starts with the network's UDCode; for example, with a three-character UDCode, the first
        // three characters of the original code are compared.
        if (TextExtensions.In(Dh.OwnerFrm, new Form[] { ItemMasterForm2.Instance })
          && Dh.Database.tName == AppStartup.ItemTbl && TextExtensions.In(fld, new string[] { "CODE" }) && TextExtensions.isNotNull(Dh.Database.GetOrgVal("CODE")) && TextExtensions.Substr(Dh.Database.GetOrgVal("CODE").ToString(), 0, AppStartup.Network.UDCode.Length) == AppStartup.Network.UDCode) {
          ret = false; //未確認も含め実働以外認めない
        } else {
          //ユーザー権限で新しい品番の登録を許可するか
          ret = (AppStartup.Network.CanMakeMaster == false || TextExtensions.NotIn(Dh.OwnerFrm, new Form[] { ReceOrderForm.Frm }));
        }


      } else {
        //このフォームからの登録は新品扱いにしない
        ret = false;
      }

      // vendorCheck is false only when all three hold: the owner is ProjectEditForm, the field is
      // VENDOR and the row is Added.
      bool vendorCheck = TextExtensions.NotIn(Dh.OwnerFrm, new Form[] { ProjectEditForm.Instance }) || TextExtensions.NotIn(fld, new string[] { "VENDOR" }) || Dh.Database.DbState != DataRowState.Added;
      // CheckAll writes ErrStr again, so the message shown below is always CheckAll's.
      var blnFlg = CheckAll(Dh.Database.tName, out ErrStr, fld, ret, vendorCheck);

      // For ProjectEditForm or TeikiTreeForm editing CODE, a failed CheckAll still counts as
      // success. The next line then stores the typed value as MasterRc.Code, so the entered code
      // is written out.
      if (blnFlg || (TextExtensions.In(Dh.OwnerFrm, new Form[] { ProjectEditForm.Instance, TeikiTreeForm.Current }) && fld == "CODE") /*手配登録の場合(fldを更新するのをCODEに限定しないとエラーになりDlgを出してしまう)*/) {
        if (!blnFlg) { MasterRc.Code = val.ToString(); }

        // Values go to the columns of Dh.MainTblStr, which can differ from the Dh.Database.tName
        // that CheckAll was given.
        WriteMasterValues(Dh.MainTblStr);

        //下流で上書きしてあるとそちらが優先される(追加入力画面で入力した品番を更新)
        DataHouseControl pDh;
        // When Dh has an AlterDh, that control decides which grids get the values, so input on the
        // add-entry screen updates the screen it stands in for.
        if (Dh.AlterDh == null) {
          pDh = Dh;
        } else {
          pDh = Dh.AlterDh;
        }

        // The stored field values are read in key order from a copy of FVList.
        var sltVal = new SortedList<string, AlneNix.TValsRc>(FieldValueStore.FVList);
        // A control in DhList is updated when it is pDh itself or has pDh as its AlterDh.
        foreach (DataHouseControl otherDh in DhList) {
          //Bumoなど設定された品目を他の画面に反映
          if (pDh == otherDh || pDh == otherDh.AlterDh) {
            foreach (KeyValuePair<string, AlneNix.TValsRc> item in sltVal) {
              //ETC側のFOCUSチェンジで確定したBuMOをDateGridのものを更新してしまうバグ対応。ETC側からの場合はスルー
              if (TextExtensions.In(Dh.OwnerFrm, new Form[] { TranReadForm.MainForm }) && fld != item.Key) { continue; }

              string fldName = item.Key;
              // Only columns the grid actually has are set, each to the stored entry's InpVal.
              if (otherDh.Grid.Columns.Contains(fldName)) { otherDh.Grid.SetGrid(fldName, item.Value.InpVal); }
            }
          }
        }


        return true;
      } else {
        // The error from CheckAll is shown here only when MsgShowFlg is true; otherwise the caller
        // must show ErrStr itself.
        if (MsgShowFlg) { formatHelper.MsgS(ErrStr); }
        return false;
      }
    }

    /// <summary>
    /// Runs CheckAll with only the table name and the current cached state, without the field
    /// handling, row lookups or grid updates of CheckAllMaster.
    /// </summary>
    public bool Check(string Tbl, out string ErrStr) {
      return CheckAll(Tbl, out ErrStr);
    }

  }
}
