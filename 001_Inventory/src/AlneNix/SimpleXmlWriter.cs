/*
 * Writes an XML file line by line: a declaration naming the encoding, comments, start and end
 * tags, and text elements indented by two spaces. WriteEndElement closes the latest open start
 * tag, and Close closes the stream.
 */
using System.Text;
using System.IO;

namespace AlneNix
{
	public class SimpleXmlWriter
	{
    	/// <summary>
    	/// Holds the names of open elements. It has three slots, so at most three elements may be
    	/// open at once.
    	/// </summary>
    	private string[] elementStack = new string[3];
    	private int depth;
    	private System.Text.Encoding encoding;
    	private System.IO.StreamWriter writer;

    	public SimpleXmlWriter(string FileName, Encoding _EncodeType)
    	{
	    	encoding = _EncodeType;
	    	writer = new System.IO.StreamWriter(FileName, false, _EncodeType);
    	}
    	public void WriteStartDocument()
    	{
	    	writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + encoding.WebName + "\"?>");
    	}
    	public void WriteEndDocument()
    	{

    	}
    	public void WriteComment(string str)
    	{
	    	writer.WriteLine("<!--" + str + "-->");
    	}
    	public void WriteStartElement(string str)
    	{
	    	writer.WriteLine("<" + str + ">");
	    	elementStack[depth] = str;
	    	depth++;
    	}
    	public void WriteEndElement()
    	{
	    	depth--;
	    	writer.WriteLine("</" + elementStack[depth] + ">");
    	}
    	public void WriteElementString(string TagStr, string str)
    	{
	    	writer.WriteLine("  <" + TagStr + ">" + str + "</" + TagStr + ">");
    	}
    	public void Close()
    	{
	    	writer.Close();
    	}
	}
}
