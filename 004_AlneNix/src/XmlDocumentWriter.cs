/*
 * Writes an XML file line by line through one StreamWriter, stacking open element names so each
 * WriteEndElement closes the most recent one. Call the constructor, then WriteStartDocument, then
 * balanced start and end pairs, then Close to release the file.
 */
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.Serialization;
using NonMailNet;

namespace AlneNix
{
	//XMLの生成用のクラス
	//引数はOpen関数のみ必要で、後の親子関係、タグ分けは各Write関数を順に実行するだけで書いていけるように作ってある。
	public class XmlDocumentWriter
	{
		/// <summary>
		/// Stack of open tag names: iCnt is the next free slot, so nesting may go at most three
		/// levels deep.
		/// </summary>
		string[] tagNames = new string[3];
		int iCnt;
		System.Text.Encoding encoding;
		System.IO.StreamWriter writer;

		public XmlDocumentWriter(string FileName,System.Text.Encoding _EncodeType)
		{
            this.encoding = _EncodeType;
            // false overwrites any existing file; the same encoding is named in the XML
            // declaration.
            writer = new System.IO.StreamWriter(FileName, false, _EncodeType);
		}
		//XML宣言を文書の先頭に書く。
		public void WriteStartDocument()
		{
			writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + encoding.WebName + "\"?>");
		}
		public void WriteEndDocument()
		{
			//止める必要がない
		}
		//コメントを書く
		public void WriteComment(string str)
		{
			writer.WriteLine("<!--" + str + "-->");
		}
		//始めのタグを作る
		public void WriteStartElement(string str)
		{
			writer.WriteLine("<" + str + ">");
			tagNames[iCnt] = str;
			iCnt++;
		}
		//終わりのタグを作る
		public void WriteEndElement()
		{
			iCnt--;
			writer.WriteLine("</" + this.tagNames[iCnt] + ">");
		}
		//タグ付きの要素を１行で書く
		public void WriteElementString(string TagStr, string str)
		{
			// The two-space indent is fixed whatever the depth, and str is written without
			// escaping.
			writer.WriteLine("  <" + TagStr + ">" + str + "</" + TagStr + ">");
		}
		//ファイル解放
		public void Close()
		{
			writer.Close();
		}
	};

}//end of namespace
