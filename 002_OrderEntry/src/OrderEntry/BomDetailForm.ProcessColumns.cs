using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Management;
using ClosedXML.Excel;
using System.Diagnostics.Eventing;
using HtmlAgilityPack;

namespace OrderEntry
{
	public partial class BomDetailForm : DataEntryForm
	{
		public static Type PivotQueryType = typeof(BomDetailForm);

		/// <summary>
		/// Each call returns one SELECT-list fragment with a leading comma and a trailing CRLF, so
		/// fragments can be appended one after another.
		/// </summary>
		string BuildCaseColumn(int index, string code, string prefix)
		{
			// The alias joins "KOUT", the code and the index with no separator, so code "A1" at
			// index 2 and code "A" at index 12 both yield KOUTA12.
			return "," + SqlHelper.SQL.Case("",
                    new global::AlneNix.WhenThenPair(SqlHelper.IsNull0(prefix + code), "0"),
                    prefix + code) + " as KOUT" + code + index.ToString() + "\r\n";
		}
		
		string BuildCaseColumnAlt(int index, string code, string prefix)
		{
			return "," + SqlHelper.SQL.Case("",
                    new global::AlneNix.WhenThenPair(SqlHelper.IsNull0(prefix + code), "0"),
                    prefix + code) + " as KOUT" + code + index.ToString() + "\r\n";
		}

		/// <summary>
		/// The string counterpart of BuildCaseColumn: a string column of process kouteinum is
		/// selected as it is, nulls included, e.g. ",k2.WCODE as KOUTWCODE2" (as BomMasterForm does).
		/// </summary>
		string 工程番号文字列付加(ref int kouteinum, ref string betumei, string hyoumei)
		{
			return "," + hyoumei + betumei + " as KOUT" + betumei + kouteinum.ToString() + "\r\n";
		}
		
	}
	
	public class PivotQueryBuilderWrapper : SharedServices
	{
		public PivotQueryBuilderWrapper()
		{
		}		
	}

//end of namespace
}
