/*
 * Purges allocation rows dated on or before a cutoff day and undoes single pick allocations, using
 * SQL sent through Db. DeletePastDataHikiHAct clears HikiTbl and HActTbl, and
 * DeletePastDataPickPAct clears PickTbl and PActTbl when Opt.Haraidasi is set. Both reject a
 * cutoff that is not before today, and both keep rows still tied to later, open or protected rows
 * elsewhere. The two cancel methods either call their MentKariUVol variant with -1 and lower
 * PICKVOL, or reverse KARIUVOL themselves and merge two rows. No fields are used; state passes
 * between steps only through the database and the optional dHikiData editor.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using ClosedXML.Excel;

namespace AlneNix
{
    /// <summary>
    /// 引当類处理クラス
    /// </summary>
    public partial class SlipProcessor
    {
        /// <summary>
        /// 過去引当データ削除処理
        /// </summary>
        /// <param name="StartDay"></param>
        /// <param name="DelMikan"></param>
        /// <param name="DelSeiban"></param>
        /// <param name="dPOrder"></param>
        /// <param name="dPEda"></param>
        public void DeletePastDataHikiHAct(string StartDay, bool DelMikan = false, bool DelSeiban = false, string dPOrder = "", int dPEda = 0)
        {
            // StartDay is compared to today's date as strings, so both must share the same
            // fixed-width format for the order to follow the calendar. A StartDay equal to today
            // or later raises an error message through Err.Exit, and no delete runs.
            if (String.Compare(StartDay, Calendar.SetYMD19S(AppGlobals.Today19S)) >= 0)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(1325));
                return;
            };
            // The four fragments start empty, so they add nothing to the SQL unless the conditions
            // below fill them.
            string HSliSQL = "";
            string ASliSQL = "";
            string HPOrderSQL = "";
            string APOrderSQL = "";
            // When dPOrder is given, each delete is narrowed to one PORDER and PEDA pair.
            // HPOrderSQL qualifies the columns with HikiTbl and APOrderSQL with HActTbl, to match
            // the table each statement deletes from. For example, dPEda 2 adds PEDA=2 beside the
            // quoted dPOrder. With an empty dPOrder the whole table is in scope and dPEda is
            // ignored.
            if (TextExtensions.isNotNull(dPOrder))
            {
                HPOrderSQL = " and (" + AppStartup.HikiTbl + ".PORDER=" + Db.QuoteValue(dPOrder) + " and " + AppStartup.HikiTbl + ".PEDA=" + dPEda.ToString() + ")";
                APOrderSQL = " and (" + AppStartup.HActTbl + ".PORDER=" + Db.QuoteValue(dPOrder) + " and " + AppStartup.HActTbl + ".PEDA=" + dPEda.ToString() + ")";
            };
            // Unless DelSeiban is set, a SlipTbl or SActTbl row with DOSEIBAN 2 or 4 protects its
            // allocations whatever their dates. The fragment begins with or and lands inside the
            // parenthesized date test of each Slip and SAct subquery, giving
            // and((SlipTbl.NDATE>StartDay) or SlipTbl.DOSEIBAN in(2,4) ).
            if (!DelSeiban)
            {
                HSliSQL = " or " + AppStartup.SlipTbl + ".DOSEIBAN in(2,4) ";
                ASliSQL = " or " + AppStartup.SActTbl + ".DOSEIBAN in(2,4) ";
            };
            // DelMikan removes rows on dates alone. The KVOL and TJITU quantities and the FDATE
            // columns are not consulted, so unfinished allocations are deleted too when their
            // order has no later-dated rows.
            if (DelMikan)
            {
                // Deletes HActTbl rows whose PORDER and PEDA have no HikiTbl row with NDATE after
                // StartDay and no KBAN 0 SlipTbl row that is later-dated or protected by HSliSQL.
                // The HActTbl row's own dates are not tested.
                Db.ExeSQL(
                    "delete from " + AppStartup.HActTbl + " where not Exists(" +
                        "select * from " + AppStartup.HikiTbl +
                        " where (" + AppStartup.HActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)" +
                        "and(" + AppStartup.HActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)" +
                        "and(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.HActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.HActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and(" + AppStartup.SlipTbl + ".KBAN=0)" +
                        "and((" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ")" + APOrderSQL);

                // The alias t self-joins HikiTbl, so a row is deleted only when no row of its
                // PORDER and PEDA, itself included, has NDATE after StartDay. A single later NDATE
                // therefore keeps its whole group. A NULL NDATE does not count as later.
                Db.ExeSQL(
                "delete from " + AppStartup.HikiTbl + " where not Exists (" +
                    "select * from " + AppStartup.HikiTbl +
                    " t where (" + AppStartup.HikiTbl + ".PORDER=t.PORDER)" +
                    "and(" + AppStartup.HikiTbl + ".PEDA=t.PEDA)" +
                    "and(t.NDATE>" + Db.QuoteValue(StartDay) + ")" +
                ") and not Exists (" +
                    "select * from " + AppStartup.SlipTbl +
                    " where (" + AppStartup.HikiTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                    "and(" + AppStartup.HikiTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                    "and(" + AppStartup.SlipTbl + ".KBAN=0)" +
                    "and((" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                ")" + HPOrderSQL);
            }
            else
            {
                // Deletes finished, old HikiTbl rows: the row's own NDATE is on or before StartDay
                // and its KVOL equals TJITU (the unqualified columns refer to HikiTbl). It must
                // also have no HActTbl row of the same PORDER and PEDA with a null or later FDATE,
                // and no KBAN 0 SlipTbl row with KVOL above TJITU, a later NDATE or protection. It
                // must have no KBAN 0 SActTbl row with a null, later or protected FDATE, and no
                // PActTbl row matching PORDER, PEDA, HID and CODE with FDATE after StartDay. A
                // null NDATE fails the date test, so that row stays.
                Db.ExeSQL(
                    "delete from " + AppStartup.HikiTbl + " where not Exists (" +
                        "select * from " + AppStartup.HActTbl +
                        " where (" + AppStartup.HikiTbl + ".PORDER=" + AppStartup.HActTbl + ".PORDER)" +
                        "and(" + AppStartup.HikiTbl + ".PEDA=" + AppStartup.HActTbl + ".PEDA)" +
                        "and((" + Db.IsNull(AppStartup.HActTbl + ".FDATE", false) + ")or(" + AppStartup.HActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists (" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.HikiTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.HikiTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and(" + AppStartup.SlipTbl + ".KBAN=0)" +
                        "and((" + AppStartup.SlipTbl + ".KVOL>" + AppStartup.SlipTbl + ".TJITU)or(" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ") and not Exists (" +
                        "select * from " + AppStartup.SActTbl +
                        " where (" + AppStartup.HikiTbl + ".PORDER=" + AppStartup.SActTbl + ".PORDER)" +
                        "and(" + AppStartup.HikiTbl + ".PEDA=" + AppStartup.SActTbl + ".PEDA)" +
                        "and(" + AppStartup.SActTbl + ".KBAN=0)" +
                        "and((" + Db.IsNull(AppStartup.SActTbl + ".FDATE", false) + ")or(" + AppStartup.SActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")" + ASliSQL + ")" +
                    ") and not Exists (" +
                        "select * from " + AppStartup.PActTbl +
                        " where (" + AppStartup.HikiTbl + ".PORDER=" + AppStartup.PActTbl + ".PORDER " +
                        "and " + AppStartup.HikiTbl + ".PEDA=" + AppStartup.PActTbl + ".PEDA " +
                        "and " + AppStartup.HikiTbl + ".HID=" + AppStartup.PActTbl + ".HID " +
                        "and " + AppStartup.HikiTbl + ".CODE=" + AppStartup.PActTbl + ".CODE " +
                        ")" +
                        "and(" + AppStartup.PActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")" +
                    ") and(NDATE<=" + Db.QuoteValue(StartDay) + ")" +
                    "and(KVOL=TJITU)" + HPOrderSQL);

                // Deletes HActTbl rows whose FDATE is filled and on or before StartDay. The dum
                // self-join keeps a row while any HActTbl row of the same PORDER and PEDA has a
                // null or later FDATE, so a group is cleared only when all its FDATEs have passed.
                // The SlipTbl and SActTbl tests here do not filter on KBAN. HikiTbl rows removed
                // by the statement above had KVOL equal to TJITU and NDATE on or before StartDay,
                // so they would not have blocked this delete either way.
                Db.ExeSQL(
                    "delete from " + AppStartup.HActTbl + " where not Exists(" +
                        "select * from " + AppStartup.HikiTbl +
                        " where (" + AppStartup.HActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)" +
                        "and(" + AppStartup.HActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)" +
                        "and((" + AppStartup.HikiTbl + ".KVOL>" + AppStartup.HikiTbl + ".TJITU)or(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.HActTbl +
                        " dum where (" + AppStartup.HActTbl + ".PORDER=dum.PORDER)" +
                        "and(" + AppStartup.HActTbl + ".PEDA=dum.PEDA)" +
                        "and((" + Db.IsNull("dum.FDATE", false) + ")or(dum.FDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.HActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.HActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and((" + AppStartup.SlipTbl + ".KVOL>" + AppStartup.SlipTbl + ".TJITU)or(" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ") and not Exists(" +
                        "Select * from " + AppStartup.SActTbl +
                        " where (" + AppStartup.HActTbl + ".PORDER=" + AppStartup.SActTbl + ".PORDER)" +
                        "and(" + AppStartup.HActTbl + ".PEDA=" + AppStartup.SActTbl + ".PEDA)" +
                        "and((" + Db.IsNull(AppStartup.SActTbl + ".FDATE", false) + ")or(" + AppStartup.SActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")" + ASliSQL + ")" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.PActTbl +
                        " where (" + AppStartup.HActTbl + ".PORDER=" + AppStartup.PActTbl + ".PORDER " +
                        "and " + AppStartup.HActTbl + ".PEDA=" + AppStartup.PActTbl + ".PEDA " +
                        "and " + AppStartup.HActTbl + ".HID=" + AppStartup.PActTbl + ".HID " +
                        "and " + AppStartup.HActTbl + ".CODE=" + AppStartup.PActTbl + ".CODE " +
                        ")" +
                        "and(" + AppStartup.PActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")" +
                    ") and " + Db.IsNotNull("FDATE", false) +
                    " and(FDATE<=" + Db.QuoteValue(StartDay) + ")" + APOrderSQL);
            }
        }

        /// <summary>
        /// 過去引当データ削除処理（出庫引当）
        /// </summary>
        /// <param name="StartDay"></param>
        /// <param name="DelMikan"></param>
        /// <param name="DelSeiban"></param>
        /// <param name="dPOrder"></param>
        /// <param name="dPEda"></param>
        public void DeletePastDataPickPAct(string StartDay, bool DelMikan = false, bool DelSeiban = false, string dPOrder = "", int dPEda = 0)
        {
            // Without Opt.Haraidasi the method returns before any check or delete, so PickTbl and
            // PActTbl are left untouched.
            if (!AppStartup.Opt.Haraidasi)
            {
                return;
            };
            // The cutoff rule matches DeletePastDataHikiHAct: a StartDay of today or later ends
            // the call through Err.Exit.
            if (String.Compare(StartDay, Calendar.SetYMD19S(AppGlobals.Today19S)) >= 0)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(1325));
                return;
            };
            string HSliSQL = "";
            string ASliSQL = "";
            string HPOrderSQL = "";
            string APOrderSQL = "";
            string RirekiKoSQL = "";
            // HPOrderSQL qualifies with PickTbl and APOrderSQL with PActTbl, and each is appended
            // to the delete on its own table.
            if (TextExtensions.isNotNull(dPOrder))
            {
                HPOrderSQL = " and (" + AppStartup.PickTbl + ".PORDER=" + Db.QuoteValue(dPOrder) + " and " + AppStartup.PickTbl + ".PEDA=" + dPEda.ToString() + ")";
                APOrderSQL = " and (" + AppStartup.PActTbl + ".PORDER=" + Db.QuoteValue(dPOrder) + " and " + AppStartup.PActTbl + ".PEDA=" + dPEda.ToString() + ")";
            };
            // With Opt.Rireki, PActTbl rows with DORIREKIKO 1 and JITU0 above TUVOL are held back.
            // For example, JITU0 10 and TUVOL 4 give 6, which is above 0, so the row is neither
            // deleted nor able to qualify its PickTbl rows for deletion. RirekiKoSQL is applied
            // only in the non-DelMikan branch.
            if (AppStartup.Opt.Rireki)
            {
                RirekiKoSQL = " and not (" + AppStartup.PActTbl + ".DORIREKIKO=1" + " and " + AppStartup.PActTbl + ".JITU0-" + AppStartup.PActTbl + ".TUVOL>0)";
            };
            if (!DelSeiban)
            {
                HSliSQL = " or " + AppStartup.SlipTbl + ".DOSEIBAN in(2,4) ";
                ASliSQL = " or " + AppStartup.SActTbl + ".DOSEIBAN in(2,4) ";
            };
            if (DelMikan)
            {
                // Deletes PActTbl rows with no HikiTbl row matching PORDER, PEDA, HID and CODE
                // that has NDATE after StartDay. The row must also have no later or protected KBAN
                // 0 SlipTbl row for the same PORDER and PEDA. The PActTbl dates are not tested.
                Db.ExeSQL(
                    "delete from " + AppStartup.PActTbl + " where not Exists(" +
                        "select * from " + AppStartup.HikiTbl +
                        " where (" + AppStartup.PActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)" +
                        "and(" + AppStartup.PActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)" +
                        "and(" + AppStartup.PActTbl + ".HID=" + AppStartup.HikiTbl + ".HID)" +
                        "and(" + AppStartup.PActTbl + ".CODE=" + AppStartup.HikiTbl + ".CODE)" +
                        "and(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.PActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.PActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and(" + AppStartup.SlipTbl + ".KBAN=0)" +
                        "and((" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ")" + APOrderSQL);

                // Applies the same test as the PActTbl delete above to PickTbl. Neither statement
                // looks at the other's table, so their order has no effect here.
                Db.ExeSQL(
                    "delete from " + AppStartup.PickTbl + " where not Exists (" +
                        "select * from " + AppStartup.HikiTbl +
                        " where (" + AppStartup.PickTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)" +
                        "and(" + AppStartup.PickTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)" +
                        "and(" + AppStartup.PickTbl + ".HID=" + AppStartup.HikiTbl + ".HID)" +
                        "and(" + AppStartup.PickTbl + ".CODE=" + AppStartup.HikiTbl + ".CODE)" +
                        "and(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" +
                    ") and not Exists (" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.PickTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.PickTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and(" + AppStartup.SlipTbl + ".KBAN=0)" +
                        "and((" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ")" + HPOrderSQL);
            }
            else
            {
                // A PickTbl row is deleted only if it has a PActTbl row on the same HID, PORDER,
                // PEDA and CODE with FDATE on or before StartDay that passes RirekiKoSQL. It must
                // also have no HikiTbl row with KVOL above TJITU or a later NDATE, no HActTbl row
                // with a null or later FDATE, and no open, later or protected SlipTbl or SActTbl
                // row. This must run before the PActTbl delete below, which removes PActTbl rows
                // of that kind and would leave these PickTbl rows without the match they need.
                Db.ExeSQL(
                    "delete from " + AppStartup.PickTbl + " where Exists(" +
                        "select * from " + AppStartup.PActTbl +
                        " where (" + AppStartup.PickTbl + ".HID=" + AppStartup.PActTbl + ".HID " +
                        "and " + AppStartup.PickTbl + ".PORDER=" + AppStartup.PActTbl + ".PORDER " +
                        "and " + AppStartup.PickTbl + ".PEDA=" + AppStartup.PActTbl + ".PEDA " +
                        "and " + AppStartup.PickTbl + ".CODE=" + AppStartup.PActTbl + ".CODE " +
                        ")" +
                        "and(" + AppStartup.PActTbl + ".FDATE<=" + Db.QuoteValue(StartDay) + ")" + RirekiKoSQL +
                    ") and not Exists(" +
                        "select * from " + AppStartup.HikiTbl +
                        " where (" + AppStartup.PickTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)" +
                        "and(" + AppStartup.PickTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)" +
                        "and(" + AppStartup.PickTbl + ".HID=" + AppStartup.HikiTbl + ".HID)" +
                        "and(" + AppStartup.PickTbl + ".CODE=" + AppStartup.HikiTbl + ".CODE)" +
                        "and((" + AppStartup.HikiTbl + ".KVOL>" + AppStartup.HikiTbl + ".TJITU)or(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.HActTbl +
                        " where (" + AppStartup.PickTbl + ".PORDER=" + AppStartup.HActTbl + ".PORDER)" +
                        "and(" + AppStartup.PickTbl + ".PEDA=" + AppStartup.HActTbl + ".PEDA)" +
                        "and(" + AppStartup.PickTbl + ".HID=" + AppStartup.HActTbl + ".HID)" +
                        "and(" + AppStartup.PickTbl + ".CODE=" + AppStartup.HActTbl + ".CODE)" +
                        "and((" + Db.IsNull(AppStartup.HActTbl + ".FDATE", false) + ")or(" + AppStartup.HActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.PickTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.PickTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and((" + AppStartup.SlipTbl + ".KVOL>" + AppStartup.SlipTbl + ".TJITU)or(" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ") and not Exists(" +
                        "Select * from " + AppStartup.SActTbl +
                        " where (" + AppStartup.PickTbl + ".PORDER=" + AppStartup.SActTbl + ".PORDER)" +
                        "and(" + AppStartup.PickTbl + ".PEDA=" + AppStartup.SActTbl + ".PEDA)" +
                        "and((" + Db.IsNull(AppStartup.SActTbl + ".FDATE", false) + ")or(" + AppStartup.SActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")" + ASliSQL + ")" +
                    ")" + HPOrderSQL);

                // Deletes PActTbl rows whose FDATE is on or before StartDay, under the same
                // HikiTbl, HActTbl, SlipTbl and SActTbl tests as the PickTbl delete. A null FDATE
                // fails the date test and keeps the row.
                Db.ExeSQL(
                    "delete from " + AppStartup.PActTbl + " where not Exists(" +
                        "select * from " + AppStartup.HikiTbl +
                        " where (" + AppStartup.PActTbl + ".PORDER=" + AppStartup.HikiTbl + ".PORDER)" +
                        "and(" + AppStartup.PActTbl + ".PEDA=" + AppStartup.HikiTbl + ".PEDA)" +
                        "and(" + AppStartup.PActTbl + ".HID=" + AppStartup.HikiTbl + ".HID)" +
                        "and(" + AppStartup.PActTbl + ".CODE=" + AppStartup.HikiTbl + ".CODE)" +
                        "and((" + AppStartup.HikiTbl + ".KVOL>" + AppStartup.HikiTbl + ".TJITU)or(" + AppStartup.HikiTbl + ".NDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.HActTbl +
                        " where (" + AppStartup.PActTbl + ".PORDER=" + AppStartup.HActTbl + ".PORDER)" +
                        "and(" + AppStartup.PActTbl + ".PEDA=" + AppStartup.HActTbl + ".PEDA)" +
                        "and(" + AppStartup.PActTbl + ".HID=" + AppStartup.HActTbl + ".HID)" +
                        "and(" + AppStartup.PActTbl + ".CODE=" + AppStartup.HActTbl + ".CODE)" +
                        "and((" + Db.IsNull(AppStartup.HActTbl + ".FDATE", false) + ")or(" + AppStartup.HActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + "))" +
                    ") and not Exists(" +
                        "select * from " + AppStartup.SlipTbl +
                        " where (" + AppStartup.PActTbl + ".PORDER=" + AppStartup.SlipTbl + ".PORDER)" +
                        "and(" + AppStartup.PActTbl + ".PEDA=" + AppStartup.SlipTbl + ".PEDA)" +
                        "and((" + AppStartup.SlipTbl + ".KVOL>" + AppStartup.SlipTbl + ".TJITU)or(" + AppStartup.SlipTbl + ".NDATE>" + Db.QuoteValue(StartDay) + ")" + HSliSQL + ")" +
                    ") and not Exists(" +
                        "Select * from " + AppStartup.SActTbl +
                        " where (" + AppStartup.PActTbl + ".PORDER=" + AppStartup.SActTbl + ".PORDER)" +
                        "and(" + AppStartup.PActTbl + ".PEDA=" + AppStartup.SActTbl + ".PEDA)" +
                        "and((" + Db.IsNull(AppStartup.SActTbl + ".FDATE", false) + ")or(" + AppStartup.SActTbl + ".FDATE>" + Db.QuoteValue(StartDay) + ")" + ASliSQL + ")" +
                    ") and (" + AppStartup.PActTbl + ".FDATE<=" + Db.QuoteValue(StartDay) + ")" + RirekiKoSQL + APOrderSQL);
            }
        }

        /// <summary>
        /// 引当削除の履歴書込処理
        /// </summary>
        /// <param name="HID"></param>
        public void WriteATrnHikiDel(int HID)
        {
            // Loads the HikiTbl row for HID and, only if one is found, passes it to WriteATrn with
            // TDMode.Del. It reads the stored row, so it has to run before that row is deleted, as
            // PickHikiateCancel does.
            HikiTable PickData = new HikiTable();
            if (PickData.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + HID.ToString()))
            {
                PickData.WriteATrn(AppStartup.HikiTbl, TDMode.Del, null);
            };
        }

        /// <summary>
        /// 仮引未使用数増減
        /// </summary>
        /// <param name="PickRc"></param>
        /// <param name="pm"></param>
        public void MentKariUVol(TPickRc PickRc, int pm = 1)
        {
            // Nothing is adjusted when both DoRirekiKo and DoSeiban are 0.
            if (PickRc.DoRirekiKo == 0 && PickRc.DoSeiban == 0)
            {
                return;
            };
            // The && chain runs the DORIREKIOYA query only when DoRirekiKo is 1. With DoSeiban 0
            // and that SlipTbl value equal to 2, the counters are left alone.
            if (PickRc.DoRirekiKo == 1 && 2 == Db.GetInt("Select DORIREKIOYA from " + AppStartup.SlipTbl + " where " + Db.MakePOrderEKStr(PickRc.POrder, PickRc.PEda)) && PickRc.DoSeiban == 0)
            {
                return;
            };
            // Only the sign of pm is used: a pm of 0 or more adds and a negative pm subtracts. The
            // amount is always KVol, so pm -3 subtracts KVol once, not three times. For KVol 5 and
            // pm -1, the update reads KARIUVOL=KARIUVOL- followed by 5 as formatted by
            // Db.ParenthesizeNumber.
            string Sig;
            if (pm >= 0)
            {
                Sig = "+";
            }
            else
            {
                Sig = "-";
            };
            // A fromPS of S, SH, SP or empty selects the SActTbl row keyed by iPOrder, iEda, 0 and
            // iBun. Any other value selects the PActTbl row keyed by iPOrder, iEda and iBun.
            if (TextExtensions.In(PickRc.fromPS, new string[] { "S", "SH", "SP", "" }))
            {
                Db.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL" + Sig + Db.ParenthesizeNumber(PickRc.KVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEKB1Str(PickRc.iPOrder, PickRc.iEda, 0, PickRc.iBun));
            }
            else
            {
                Db.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL" + Sig + Db.ParenthesizeNumber(PickRc.KVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun));
            };
        }

        /// <summary>
        /// 引当取消処理
        /// </summary>
        /// <param name="PickData"></param>
        /// <param name="dHikiData"></param>
        public void PickHikiateCancel(DataRowEditor PickData, DataRowEditor dHikiData = null)
        {
            // The DORIREKIOYA lookup runs only when DoSeiban is 0, because || stops at a true
            // first test. If DoSeiban is not 0, or the KBAN 0 SlipTbl row for POrder and
            // ProcessBranch has DORIREKIOYA 2, the pick is undone through MentKariUVol and the
            // HikiTbl row. Otherwise the else branch reverses KARIUVOL directly and merges HikiTbl
            // rows.
            if ((TextExtensions.NotIn(PickData.DoSeiban, new int[] { 0 }) || (2 == Db.GetInt("select s.DORIREKIOYA from " + AppStartup.SlipTbl + " s where s.PORDER=" + Db.QuoteValue(PickData.POrder) + " and s.PEDA=" + PickData.ProcessBranch.ToString() + " and s.KBAN=0"))))
            {
                Db.GetInt("Select i.PICKLOTS from " + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h where i.CODE=h.CODE and i.BUMO=h.BUMO and h.PORDER=" + Db.QuoteValue(PickData.POrder) + " and h.PEDA=" + PickData.ProcessBranch);
                // Reverses the KARIUVOL change with pm -1; MentKariUVol may still skip the update
                // under its own early returns.
                MentKariUVol(PickBusiness.GetAll(PickData, false), -1);
                string FromPS;
                // With DoSeiban 0 the row keeps its fromPS; otherwise FROMPS is cleared to an
                // empty string.
                if (PickData.DoSeiban == 0)
                {
                    FromPS = PickData.fromPS;
                }
                else
                {
                    FromPS = "";
                };
                if (PickData.DoSeiban == 0)
                {
                    // Without dHikiData, the HikiTbl row is updated in SQL and the method returns.
                    // With it, only the editor's fields change and nothing is written here, so the
                    // caller has to save dHikiData.
                    if (TextExtensions.isNull(dHikiData))
                    {
                        Db.ExeSQL("Update " + AppStartup.HikiTbl + " set FROMPS=" + Db.QuoteValue(FromPS) + ",PICKVOL=PICKVOL-" + Db.ParenthesizeNumber(PickData.KeyVolume) + Db.SetInputDate(false) + " where HID=" + PickData.HID);
                        return;
                    };
                    dHikiData.fromPS = FromPS;
                    dHikiData.PickVol -= PickData.KeyVolume;
                }
                else
                {
                    // Looks for another HikiTbl row of the same POrder, ProcessBranch and Code
                    // with the same iPOrder and iEda, IBUN 0 and a null FROMPS. If one is found,
                    // PickData.KeyVolume is added to it (for example, 3 onto 7 gives 10). When no
                    // dHikiData is passed, the pick row is then logged and deleted. With
                    // dHikiData, the pick row and the editor are left as they are.
                    HikiTable HikiData = new HikiTable();
                    if (HikiData.GetSQL("Select * from " + AppStartup.HikiTbl + " where " + Db.MakePOrderECodeStr(PickData.POrder, PickData.ProcessBranch, PickData.Code) + " and " + Db.MakeIPOrderEBStr(PickData.iPOrder, PickData.iEda, 0) + " and " + Db.IsNull("FROMPS", false) + " and HID<>" + PickData.HID))
                    {
                        HikiData.KeyVolume += PickData.KeyVolume;
                        HikiData.Post(true, false);
                        if (TextExtensions.isNull(dHikiData))
                        {
                            WriteATrnHikiDel(PickData.HID);
                            Db.ExeSQL("Delete from " + AppStartup.HikiTbl + " where HID=" + PickData.HID);
                        };
                    }
                    else
                    {
                        // With no row to merge into, the pick row itself is reset: FROMPS is
                        // emptied, IBUN is set to 0 and PICKVOL is lowered by KeyVolume, either in
                        // SQL or on dHikiData.
                        if (TextExtensions.isNull(dHikiData))
                        {
                            Db.ExeSQL("Update " + AppStartup.HikiTbl + " set FROMPS=" + Db.QuoteValue(FromPS) + ",IBUN=0,PICKVOL=PICKVOL-" + Db.ParenthesizeNumber(PickData.KeyVolume) + Db.SetInputDate(false) + " where HID=" + PickData.HID);
                            return;
                        };
                        dHikiData.fromPS = FromPS;
                        dHikiData.iBun = 0;
                        dHikiData.PickVol -= PickData.KeyVolume;
                    };
                }
            }
            else
            {
                // Here KariVol is taken back directly. Only S, SP and SH go to SActTbl; unlike in
                // MentKariUVol, an empty fromPS falls to the PActTbl branch.
                if (TextExtensions.In(PickData.fromPS, new string[] { "S", "SP", "SH" }))
                {
                    Db.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + Db.ParenthesizeNumber(PickData.KariVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEKB1Str(PickData.iPOrder, PickData.iEda, 0, PickData.iBun));
                }
                else
                {
                    Db.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + Db.ParenthesizeNumber(PickData.KariVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEBStr(PickData.iPOrder, PickData.iEda, PickData.iBun));
                };
                // FROMPS is cleared and PICKVOL lowered by KariVol, in SQL when no dHikiData is
                // passed and otherwise on the editor only.
                if (TextExtensions.isNull(dHikiData))
                {
                    Db.ExeSQL("Update " + AppStartup.HikiTbl + " set FROMPS=" + Db.QuoteValue("") + ",PICKVOL=PICKVOL-" + Db.ParenthesizeNumber(PickData.KariVol) + Db.SetInputDate(false) + " where HID=" + PickData.HID);
                }
                else
                {
                    dHikiData.fromPS = "";
                    dHikiData.PickVol -= PickData.KariVol;
                };
                // PActTbl rows of the same POrder, ProcessBranch, Code and HID with KUBU H and
                // DOSEIBAN 0 lose PActVol from KARIUVOL and get KUBU set to
                // AppGlobals.PickDeletedKubu.
                Db.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + Db.ParenthesizeNumber(PickData.PActVol) + ",KUBU=" + Db.QuoteValue(AppGlobals.PickDeletedKubu) + Db.SetInputDate(false) + " where " + Db.MakePOrderECodeHIDStr(PickData.POrder, PickData.ProcessBranch, PickData.Code, PickData.HID) + " and KUBU=" + Db.QuoteValue("H") + " and DOSEIBAN=0");
                // Finds the lowest HID among the other HikiTbl rows of the same POrder,
                // ProcessBranch and Code with PICKVOL 0. A result above 0 is taken as a partner
                // row to merge with the pick row.
                int HID_B = Db.GetInt("select min(HID) from " + AppStartup.HikiTbl + " where " + Db.NotEqOrNull("HID", PickData.HID.ToString()) + " and PORDER=" + Db.QuoteValue(PickData.POrder) + " and PEDA=" + PickData.ProcessBranch + " and CODE=" + Db.QuoteValue(PickData.Code) + " and PICKVOL=0 ");
                if (0 < HID_B)
                {
                    // Calendar.Small and Calendar.Large split the two HIDs into HID_S, which is
                    // kept, and HID_L. The KVOL and KVOL0 of HID_L are read and added to HID_S.
                    int HID_S = Calendar.Small(PickData.HID, HID_B);
                    int HID_L = Calendar.Large(PickData.HID, HID_B);
                    HikiTable HikiData = new HikiTable();
                    HikiData.GetSQL("select KVOL,KVOL0 from " + AppStartup.HikiTbl + " where HID=" + HID_L);
                    decimal KVol = HikiData.KeyVolume;
                    decimal KVol0 = HikiData.KeyVolumeOriginal;
                    // When dHikiData is the HID_S row, the sums are added on the editor instead of
                    // in SQL.
                    if (TextExtensions.isNotNull(dHikiData) && dHikiData.HID == HID_S)
                    {
                        dHikiData.KeyVolume += KVol;
                        dHikiData.KeyVolumeOriginal += KVol0;
                    }
                    else
                    {
                        Db.ExeSQL("update " + AppStartup.HikiTbl + " set KVOL=KVOL+" + Db.ParenthesizeNumber(KVol) + ",KVOL0=KVOL0+" + Db.ParenthesizeNumber(KVol0) + Db.SetInputDate(false) + " where HID=" + HID_S);
                    };
                    // The HID_L row is deleted unless it is the row held in dHikiData, which is
                    // then left for the caller.
                    if (TextExtensions.isNull(dHikiData) || dHikiData.HID != HID_L)
                    {
                        Db.ExeSQL("delete from " + AppStartup.HikiTbl + " where HID=" + HID_L);
                    };
                };
            };
        }

        /// <summary>
        /// 仮引未使用数増減（出庫引当）
        /// </summary>
        /// <param name="PickRc"></param>
        /// <param name="pm"></param>
        public void MentKariUVolJPick(TPickRc PickRc, int pm = 1)
        {
            if (PickRc.DoRirekiKo == 0 && PickRc.DoSeiban == 0)
            {
                return;
            };
            // The second exit differs from MentKariUVol: it checks RHikTbl for a row with REID
            // equal to HID and the same iPOrder, iEda and iBun, and it does not require DoSeiban
            // to be 0.
            if (PickRc.DoRirekiKo == 1 && Db.ExistsSQL("select * from " + AppStartup.RHikTbl + " where " + Db.MakeIPOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun) + " and REID=" + PickRc.HID))
            {
                return;
            };
            // As in MentKariUVol, pm supplies only the sign, and the amount is always KVol.
            string Sig;
            if (pm >= 0)
            {
                Sig = "+";
            }
            else
            {
                Sig = "-";
            };
            if (TextExtensions.In(PickRc.fromPS, new string[] { "S", "SH", "SP", "" }))
            {
                Db.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL" + Sig + Db.ParenthesizeNumber(PickRc.KVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEKB1Str(PickRc.iPOrder, PickRc.iEda, 0, PickRc.iBun));
            }
            else
            {
                // This PActTbl update is also narrowed by CODE, which MentKariUVol does not do.
                Db.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL" + Sig + Db.ParenthesizeNumber(PickRc.KVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEBStr(PickRc.iPOrder, PickRc.iEda, PickRc.iBun) + " and CODE=" + Db.QuoteValue(PickRc.Code));
            };
        }

        /// <summary>
        /// 引当取消処理（出庫引当）
        /// </summary>
        /// <param name="PickData"></param>
        public void PickHikiateCancelJPick(DataRowEditor PickData)
        {
            // The RHikTbl lookup runs only when DoSeiban is 0. A nonzero DoSeiban, or an RHikTbl
            // row with REID equal to HID and the same iPOrder, iEda and iBun, sends the pick
            // through MentKariUVolJPick and the RHikTbl row. Otherwise KARIUVOL is reversed
            // directly and RHikTbl rows are merged.
            if (TextExtensions.NotIn(PickData.DoSeiban, new int[] { 0 }) || Db.ExistsSQL("select * from " + AppStartup.RHikTbl + " where " + Db.MakeIPOrderEBStr(PickData.iPOrder, PickData.iEda, PickData.iBun) + " and REID=" + PickData.HID))
            {
                string Bumo;
                TItemMemoryRc ItemMemoryRc = default(TItemMemoryRc);
                Db.GetBumoFromHokan(PickData.Code, PickData.Hokan, out Bumo, true);
                Db.GetItemRc(PickData.Code, Bumo, ref ItemMemoryRc, "", true);
                Calendar.ConvI(ItemMemoryRc.PickLotS);
                MentKariUVolJPick(PickBusiness.GetAll(PickData, false), -1);
                string FromPS;
                if (PickData.DoSeiban == 0)
                {
                    FromPS = PickData.fromPS;
                }
                else
                {
                    FromPS = "";
                };
                if (PickData.DoSeiban == 0)
                {
                    // With DoSeiban 0, the RHikTbl row whose REID is the pick's HID keeps its
                    // FROMPS and loses KeyVolume from PICKVOL.
                    Db.ExeSQL("Update " + AppStartup.RHikTbl + " set FROMPS=" + Db.QuoteValue(FromPS) + ",PICKVOL=PICKVOL-" + Db.ParenthesizeNumber(PickData.KeyVolume) + Db.SetInputDate(false) + " where REID=" + PickData.HID);
                }
                else
                {
                    RHikTable RHikiData = new RHikTable();
                    // The merge target is another RHikTbl row whose SORDER and SEDA equal POrder
                    // and ProcessBranch, with the same iPOrder and iEda and IBUN 0. Unlike
                    // PickHikiateCancel, Code and FROMPS are not tested and no history record is
                    // written before the delete. If no target is found, the pick row is reset in
                    // place.
                    if (RHikiData.GetSQL("Select l.* from " + AppStartup.RHikTbl + " l where l.SORDER=" + Db.QuoteValue(PickData.POrder) + " and l.SEDA=" + PickData.ProcessBranch + " and " + Db.MakeIPOrderEBStr(PickData.iPOrder, PickData.iEda, 0) + " and REID<>" + PickData.HID))
                    {
                        RHikiData.KeyVolume += PickData.KeyVolume;
                        RHikiData.Post(true, false);
                        Db.ExeSQL("Delete from " + AppStartup.RHikTbl + " where REID=" + PickData.HID);
                    }
                    else
                    {
                        Db.ExeSQL("Update " + AppStartup.RHikTbl + " set FROMPS=" + Db.QuoteValue(FromPS) + ",IBUN=0,PICKVOL=PICKVOL-" + Db.ParenthesizeNumber(PickData.KeyVolume) + Db.SetInputDate(false) + " where REID=" + PickData.HID);
                    };
                }
            }
            else
            {
                // Performs the same KariVol reversal as PickHikiateCancel, with the RHikTbl row
                // addressed by REID instead of HID.
                if (TextExtensions.In(PickData.fromPS, new string[] { "S", "SP", "SH" }))
                {
                    Db.ExeSQL("update " + AppStartup.SActTbl + " set KARIUVOL=KARIUVOL-" + Db.ParenthesizeNumber(PickData.KariVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEKB1Str(PickData.iPOrder, PickData.iEda, 0, PickData.iBun));
                }
                else
                {
                    Db.ExeSQL("update " + AppStartup.PActTbl + " set KARIUVOL=KARIUVOL-" + Db.ParenthesizeNumber(PickData.KariVol) + Db.SetInputDate(false) + " where " + Db.MakePOrderEBStr(PickData.iPOrder, PickData.iEda, PickData.iBun));
                };
                Db.ExeSQL("Update " + AppStartup.RHikTbl + " set FROMPS=" + Db.QuoteValue("") + ",PICKVOL=PICKVOL-" + Db.ParenthesizeNumber(PickData.KariVol) + Db.SetInputDate(false) + " where REID=" + PickData.HID);
                // The partner search adds IBUN 0 and a null FROMPS to the PICKVOL 0 test and
                // matches on SORDER and SEDA without Code. A result above 0 counts as found.
                int HID_B = Db.GetInt("select min(REID) from " + AppStartup.RHikTbl + " where " + Db.NotEqOrNull("REID", PickData.HID.ToString()) + " and SORDER=" + Db.QuoteValue(PickData.POrder) + " and SEDA=" + PickData.ProcessBranch + " and PICKVOL=0 and IBUN=0 and " + Db.IsNull("FROMPS", false));
                if (0 < HID_B)
                {
                    int HID_S = Calendar.Small(PickData.HID, HID_B);
                    int HID_L = Calendar.Large(PickData.HID, HID_B);
                    // Only KVOL is carried from the HID_L row to HID_S here, not KVOL0, and the
                    // HID_L row is then deleted whether or not it is the pick row.
                    decimal KVol = Db.GetDcm("select KVOL from " + AppStartup.RHikTbl + " where REID=" + HID_L);
                    Db.ExeSQL("update " + AppStartup.RHikTbl + " set KVOL=KVOL+" + Db.ParenthesizeNumber(KVol) + Db.SetInputDate(false) + " where REID=" + HID_S);
                    Db.ExeSQL("delete from " + AppStartup.RHikTbl + " where REID=" + HID_L);
                };
            };
        }
    }
}
