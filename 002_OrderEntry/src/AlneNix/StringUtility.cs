/*
 * Helpers for detecting installed OLE DB providers, splitting delimited text piece by piece, DES
 * encryption of short strings, and swapping runs of one character at both ends of a string.
 * CheckChengeFileType calls ExistOLEProvider for the Jet and ACE providers to choose a file type.
 * CutStr_static relies on the Pos_dct and Substr_dct extensions and consumes its ref argument, so
 * repeated calls walk through a list. EncryptString and DecryptString share chgfixlen to turn one
 * key text into the DES key and IV, so each undoes the other only when both get the same key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace AlneNix
{
    public class StringUtility
    {
        public const string Empty = "";

        /// <summary>
        /// 文字列ユーティリティ。指定したOle(Ace/ Jet)プロバイダーがあるか調べます
        /// </summary>
        /// <param name="checkProvider"></param>
        /// <returns></returns>
        public static bool ExistOLEProvider(string checkProvider)
        {
            bool pExist = false;
            // The enumerator lists the OLE DB providers registered on this machine; names compare
            // case-insensitively and the loop keeps scanning after a match, so the result only
            // says whether any row matched.
            OleDbEnumerator myEnumerator = new OleDbEnumerator();

            foreach (DataRow dr in myEnumerator.GetElements().Rows)
            {
                if (dr["SOURCES_NAME"].ToString().ToUpper() == checkProvider.ToUpper())
                {
                    pExist = true;
                }
            }

            return pExist;
        }

        /// <summary>
        /// 文字列ユーティリティ。OleDB4.0があれば、mdb、なければaccdbに結果を入れて返します。OLEのプロバイダがなければfalseを返します。
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static bool CheckChengeFileType(ref TFileType fileType)
        {
            bool pchecked = true;

            bool ExistJet = ExistOLEProvider("Microsoft.Jet.OLEDB.4.0");
            bool ExistAce = ExistOLEProvider("Microsoft.ACE.OLEDB.12.0");

            // With neither provider present the method returns false and fileType keeps the
            // caller's value.
            if (ExistJet == false && ExistAce == false)
            {
                return false;
            }

            // Once either provider exists the result is true; when both exist the ACE accdb type
            // is preferred over Jet mdb.
            if (ExistJet == true && ExistAce == false)
            {
                //Jetだけある場合
                fileType = TFileType.olejet_mdb;
            }
            else if ((ExistJet == false && ExistAce == true))
            {
                //Ace2007だけがある場合
                fileType = TFileType.oleace_accdb;
            }
            else if ((ExistJet == true && ExistAce == true))
            {
                //どちらもある場合
                fileType = TFileType.oleace_accdb;
            }

            return pchecked;

        }

        /// <summary>
        /// テキストから前半を切り分けて、テキストを切ったあまりのテキストにします。取り出し小テキストにて返します。
        /// 取り出し小Textが元大Textの最終Textならば大Textは""ブランクにします。
        /// </summary>
        /// <param name="TrimResult">取り出した小テキストを前後ブランクカットしたものとします</param>
        /// <param name="Delim">分割時に使用する文字列</param>
        /// <param name="str">元に使われた文字列(クリアされます)</param>
        /// <param name="UpLw">大文字小文字を考慮するか</param>
        /// <returns></returns>
        public static string CutStr_static(bool TrimResult, string Delim, ref string str, bool UpLw = false)
        {
            // Splits at the first delimiter: str "a, b,c" with "," returns "a" and leaves " b,c";
            // a call with TrimResult then returns "b" and leaves "c", and a last call finds no
            // delimiter, returns "c" and leaves "".
            string result = "";
            // Null or empty str returns "" and leaves str as it was.
            if (str.isNull_dct()) { return result; }
            // Pos_dct returns -1 for an empty Delim, so an empty delimiter takes the no-delimiter
            // branch and consumes the whole string.
            int IndexOfStr = str.Pos_dct(Delim, UpLw);
            if (IndexOfStr < 0)
            {
                //Delimが含まれない場合、
                result = str;
                str = "";
            }
            else if (IndexOfStr == 0)
            {
                //戻す文字列なし。削るだけです。
                result = "";
                // A delimiter at the very start returns nothing and only drops the delimiter from
                // str.
                str = str.Substr_dct(Delim.Length);
            }
            else
            {
                result = str.Substr_dct(0, IndexOfStr);
                str = str.Substr_dct(IndexOfStr + Delim.Length);
            }

            //TrimResultが真なら、取り出した小テキストを前後ブランクカットしたものとします
            if (TrimResult) { result = result.Trim(); }

            return result;
        }

        /// <summary>
        /// テキストから前半を切り分けて、テキストを切ったあまりのテキストにします。取り出し小テキストにて返します。
        /// 取り出し小Textが元大Textの最終Textならば大Textは""ブランクにします。
        /// </summary>
        /// <param name="Delim">分割時に使用する文字列</param>
        /// <param name="str">元に使われた文字列(クリアされます)</param>
        /// <returns></returns>
        public static string CutStr_static(string Delim, ref string str, bool UpLw = false)
        {
            return CutStr_static(false, Delim, ref str, UpLw);
        }

        /// <summary>
        /// カンマまでを切り出す。str は残りになる
        /// </summary>
        public static string CutStr_static(ref string str)
        {
            // Comma-only shorthand with no trimming and a case-sensitive search.
            return CutStr_static(false, ",", ref str);
        }

        /// <summary>
        /// Fits a byte array to newlen bytes: shorter input is copied and zero-padded, longer input
        /// is XOR-folded with wrap-around. With newlen 8 and 10 input bytes, bytes 0 to 7 fill the
        /// result and bytes 8 and 9 are XORed into positions 0 and 1.
        /// </summary>
        static byte[] chgfixlen(byte[] base64a, int newlen)
        {
            byte[] work = new byte[newlen];

            //代入元が短い場合そのまま代入
            if (base64a.Length <= newlen)
            {
                for (int i = 0; i < base64a.Length; i++)
                {
                    work[i] = base64a[i];
                }
                return work;
            }

            //長い場合XOR演算
            int n = 0;
            for (int i = 0; i < base64a.Length; i++)
            {
                work[n++] ^= base64a[i];
                if (n >= work.Length) { n = 0; }
            }
            return work;
        }

        /// <summary>
        /// DESCryptoServiceProviderで暗号化された文字列を復号化します。復号できない場合は元の文字列を返します。
        /// </summary>
        /// <param name="str"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string DecryptString(string str, string key)
        {
            try
            {
                // Empty or null input returns "" before any cryptographic work.
                if (str == "" || str == null) { return ""; }

                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

                byte[] byteKey = System.Text.Encoding.UTF8.GetBytes(key);
                // The DES key and block are both 8 bytes, so Key and IV come out identical from
                // the same key bytes.
                des.Key = chgfixlen(byteKey, des.Key.Length);
                des.IV = chgfixlen(byteKey, des.IV.Length);

                // Any exception from here on, such as invalid Base64 or a padding mismatch, is
                // caught and the input is returned unchanged, which lets a value that was never
                // encrypted pass through as is.
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
                System.Security.Cryptography.ICryptoTransform ft = des.CreateDecryptor();
                System.Security.Cryptography.CryptoStream cs =
                    new System.Security.Cryptography.CryptoStream(ms, ft, System.Security.Cryptography.CryptoStreamMode.Read);

                System.IO.StreamReader sr =
                    new System.IO.StreamReader(cs, System.Text.Encoding.UTF8);
                // Decrypted bytes are read back as UTF-8, matching how EncryptString encodes its
                // input.
                string result = sr.ReadToEnd();

                sr.Close();
                cs.Close();
                ms.Close();
                return result;
            }
            catch (Exception) { return str; }
        }

        /// <summary>
        /// DecryptString で戻せるように、DESCryptoServiceProvider で暗号化し Base64 にします。
        /// </summary>
        public static string EncryptString(string str, string key)
        {
            // Empty or null input returns "", which DecryptString also maps back to "".
            if (str == "" || str == null) { return ""; }

            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

            byte[] byteKey = System.Text.Encoding.UTF8.GetBytes(key);
            des.Key = chgfixlen(byteKey, des.Key.Length);
            des.IV = chgfixlen(byteKey, des.IV.Length);

            byte[] bytesIn = System.Text.Encoding.UTF8.GetBytes(str);
            using (MemoryStream ms = new MemoryStream())
            {
                using (System.Security.Cryptography.CryptoStream cs =
                    new System.Security.Cryptography.CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    // Disposing the CryptoStream at the end of this block writes the final padded
                    // block, so ms.ToArray has to come after it; reading the array inside the
                    // block would miss that last block.
                    cs.Write(bytesIn, 0, bytesIn.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Replaces leading and trailing runs of the single character OrgStr with NewStr one for
        /// one, leaving the middle untouched; if either argument is not exactly one character, str
        /// comes back as is. For example ("00120", "0", " ") becomes "  12 ".
        /// </summary>
        public static string ChngZengoMojiToNew(string str, string OrgStr, string NewStr)
        {
            if (OrgStr.Length != 1 || NewStr.Length != 1) { return str; }

            int n = 0;

            //先頭側から同じ文字が連続していたら新しい文字に置き換える
            if (str.StartsWith(OrgStr))
            {
                // Substr_dct returns "" past the end, so the loop stops at the first other
                // character or at the end; a string made only of OrgStr is fully replaced here,
                // and the trailing pass then finds nothing left to change.
                while (str.Substr_dct(n, 1) == OrgStr)
                {
                    str = str.Remove(n, 1);
                    str = str.Insert(n, NewStr);
                    n++;
                    if (n > str.Length) { break; }
                }
            }

            //後ろ側から同じ文字が連続していたら新しい文字に置き換える
            if (str.EndsWith(OrgStr))
            {
                n = str.Length - 1;
                // Walks backward from the last character in the same way, stopping before the
                // index drops below 0.
                while (str.Substr_dct(n, 1) == OrgStr)
                {
                    str = str.Remove(n, 1);
                    str = str.Insert(n, NewStr);
                    n--;
                    if (0 > n) { break; }
                }
            }
            return str;
        }


    }
}
