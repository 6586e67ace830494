/*
 * Derives a run mode from the prefix of the lower-cased executable file name: "raldavel" gives
 * "DB", "tx4" gives "TX", "txservicetool4" or "txservice4" gives "SV", and anything else an empty
 * string. AppEnvironment.ExeMode holds the result, computed once before it is first read, so a
 * renamed executable changes the mode.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// モードごとに処理内容を変えるためのプロジェクトタイプ判別クラス。
    /// 実行ファイル名からモード("DB","TX","SV")を判別します。
    /// </summary>
    public static class ExecutableMode
    {
        public static string GetExeMode()
        {
            string exeMode = "";
            string exeName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            exeName = exeName.ToLower();
            if (exeName.StartsWith("raldavel"))
            {
                exeMode = "DB";
            }
            if (exeName.StartsWith("tx4"))
            {
                exeMode = "TX";
            }
            // Checks run in order and a later match overwrites an earlier one; for example
            // "TX4Main.exe" becomes "tx4main" and yields "TX".
            if (exeName.StartsWith("txservicetool4") || exeName.StartsWith("txservice4"))
            {
                exeMode = "SV";
            }
            return exeMode;
        }
    }

    public class AppEnvironment
    {
        public static string ExeMode = ExecutableMode.GetExeMode();
    }
}
