/*
 * NormalizeText sets text to a fixed value, then may overwrite it twice: first after checking text
 * and otherText, then after checking text and code against listed values.
 */
using System;
using System.Drawing.Printing;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Windows.Forms;

using Oracle.ManagedDataAccess.Client;

using WeifenLuo.WinFormsUI.Docking;

namespace AlneNix
{
	class ValueChecker
	{
		string text;
		int code;

		public void NormalizeText()
		{
			text = "abc";

			if (TextExtensions.isNotNull(text) || TextExtensions.isNotNull(otherText))
			{
				text = "";
			}

			if(TextExtensions.NotIn(text, "", "") && TextExtensions.NotIn(code, 2, 4, 5)) {
				text = "kkk";
			}
		}

		/// <summary>
		/// Field initializers run at construction, so otherText is already empty text when
		/// NormalizeText reads it.
		/// </summary>
		String otherText = "";
	}
}
