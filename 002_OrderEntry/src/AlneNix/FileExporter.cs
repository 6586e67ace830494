/*
 * Writes a DataTable or DataGridView to a file in a format chosen by TFileType2.
 * FileExporter.SaveTo gets a converter from FileConverterFactory and calls SaveFromTable or
 * SaveFromGrid, and both of these go into the virtual Save that each converter subclass overrides.
 * Delimited text is built in memory and then written with a StreamWriter, and XML is written
 * through DataTable.WriteXml. The OLE DB text converter builds an ACE text-driver connection
 * string from its settings. File path, file name and encoding are kept in FileConverterBase state,
 * which Save sets before it writes.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AlneNix
{
	public class FileExporter : IDisposable
	{
		public FileExporter()
		{
		}

		public void Dispose()
		{
		}

		public void SaveTo(TFileType2 fileType, DataTable dataTable, string filePath)
		{
			FileConverterFactory(fileType).SaveFromTable(dataTable, filePath);
		}

		public void SaveTo(TFileType2 fileType, DataGridView dataTable, string filePath)
		{
			FileConverterFactory(fileType).SaveFromGrid(dataTable, filePath);
		}

		/// <summary>
		/// A fresh converter is returned on each call, so settings on one converter never carry
		/// over to the next call. The accdb value and any value with no case of its own, such as
		/// mdb or html, get the plain base converter, whose Save only runs the column check.
		/// </summary>
		public FileConverterBase FileConverterFactory(TFileType2 ft)
		{
			switch (ft)
			{
				case TFileType2.csv:
					return new TToCsvConverter();
				case TFileType2.txt:
					return new OleDbTextConverter();
				case TFileType2.xls:
					return new XlsFileConverter();
				case TFileType2.xlsx:
					return new XlsxFileConverter();
				case TFileType2.xml:
					return new XmlFileConverter();
				case TFileType2.xmlWithSchma:
					return new XmlSchemaFileConverter();
				case TFileType2.accdb:
				default:
					return new FileConverterBase();
			}
		}

		/// <summary>
		/// Compares each SOURCES_NAME from the OLE DB enumerator with the argument, ignoring case.
		/// The loop does not stop at the first match, and the result is true if any row matches.
		/// </summary>
		public bool ExistOLEProvider(string checkProvider)
		{
			bool result = false;
			OleDbEnumerator enumerator = new OleDbEnumerator();
			foreach (DataRow row in enumerator.GetElements().Rows)
			{
				if (row["SOURCES_NAME"].ToString().ToUpper() == checkProvider.ToUpper())
				{
					result = true;
				}
			}
			return result;
		}

		public class FileConverterBase
		{
			public TCsvFormat2 CsvFormat;
			public TFileType2 FileType;
			public TFileDuplicate FileDuplicate;
			public bool WriteHearderRow = true;
			private string _filePath = "";
			private string _fileName = "";
			private string _fileNameWithoutExt = "";
			public string DelmitorChar = "\t";
			public string _EncodingName = "";

			public FileConverterBase()
			{
			}

			public void SaveFromTable(DataTable dt, string filepath)
			{
				Save(dt, filepath);
			}

			public void SaveFromGrid(DataGridView dt, string filepath)
			{
				Save(dt, filepath);
			}

			/// <summary>
			/// The base Save checks only the input's shape. The delimited and XML overrides do not
			/// call it, so they skip this check.
			/// </summary>
			protected virtual void Save(object dataTable, string filepath)
			{
				if (!CheckDataCount(dataTable))
				{
					// Reached when the input has no columns or is neither a DataTable nor a
					// DataGridView.
					AppStartup.Err.Exit(AppGlobals.cNoMsg);
				}
			}

			/// <summary>
			/// Only columns are counted. A table with columns but zero rows passes, and any other
			/// object type fails.
			/// </summary>
			protected bool CheckDataCount(object dataTable)
			{
				bool result = true;
				if (dataTable is DataTable)
				{
					if (((DataTable)dataTable).Columns.Count == 0)
					{
						result = false;
					}
				}
				else if (dataTable is DataGridView)
				{
					if (((DataGridView)dataTable).Columns.Count == 0)
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}
				return result;
			}

			public void Read<T>(ref T dataTable, string filepath)
			{
			}

			/// <summary>
			/// Setting the path also fills in the file-name fields through FileName. For example,
			/// setting "dir\a.txt" gives FileNameWithoutExt "a" and FileName "a.txt".
			/// </summary>
			public string FilePath
			{
				get
				{
					return _filePath;
				}
				set
				{
					FileName = Path.GetFileName(value);
					_filePath = value;
				}
			}

			public string FileExt
			{
				get
				{
					return TFileTypeToExt(FileType);
				}
			}

			public string FileName
			{
				// When no explicit name with an extension has been stored, the name is rebuilt
				// from its base and the FileType extension. For example, with FileType csv, the
				// base "out" gives "out.csv".
				get
				{
					string result = _fileName;
					if (TextExtensions.isNull(_fileName))
					{
						result = FileNameWithoutExt + "." + FileExt;
					}
					return result;
				}
				set
				{
					// The extension-less part is always updated, but _fileName changes only when
					// the value has an extension, so an earlier name with an extension is kept
					// otherwise.
					FileNameWithoutExt = value;
					if (TextExtensions.isNotNull(Path.GetExtension(value)))
					{
						_fileName = Path.GetFileName(value);
					}
				}
			}

			public string FileNameWithoutExt
			{
				get
				{
					return _fileNameWithoutExt;
				}
				set
				{
					_fileNameWithoutExt = Path.GetFileNameWithoutExtension(value);
				}
			}

			public virtual string EncodingName
			{
				get
				{
					return _EncodingName;
				}
				// Stores the resolved code page number as text, not the name given. For example,
				// "UTF-8" is stored as "65001". A name that matches no installed encoding leaves
				// the previous value in place.
				set
				{
					string name = value;
					Encoding encoding = GetEncodingFromName(name);
					if (encoding != null)
					{
						_EncodingName = encoding.CodePage.ToString();
					}
				}
			}

			/// <summary>
			/// A name matches on the encoding's Name, its DisplayName (both ignoring case) or its
			/// code page number as text. The loop keeps the last match, and the result is null when
			/// nothing matches. The code page form is what lets Save resolve the number that the
			/// EncodingName setter stored.
			/// </summary>
			protected Encoding GetEncodingFromName(string EncodingName)
			{
				Encoding result = null;
				foreach (EncodingInfo info in Encoding.GetEncodings())
				{
					if (EncodingName.ToUpper() == info.Name.ToUpper() || EncodingName.ToUpper() == info.DisplayName.ToUpper() || EncodingName == info.CodePage.ToString())
					{
						result = info.GetEncoding();
					}
				}
				return result;
			}

			protected string TFileTypeToExt(TFileType2 fileType)
			{
				string result = "";
				switch (fileType)
				{
					case TFileType2.csv:
						result = "csv";
						break;
					case TFileType2.txt:
						result = "txt";
						break;
					case TFileType2.xls:
						result = "xls";
						break;
					case TFileType2.xlsx:
						result = "xlsx";
						break;
					case TFileType2.mdb:
						result = "mdb";
						break;
					case TFileType2.html:
						result = "html";
						break;
					case TFileType2.xml:
					case TFileType2.xmlWithSchma:
						result = "xml";
						break;
					case TFileType2.accdb:
						result = "accdb";
						break;
				}
				return result;
			}
		}

		public class XmlConverterBase : FileConverterBase
		{
			public XmlConverterBase()
			{
			}
		}

		public class DelimitedTextConverter : XmlConverterBase
		{
			public DelimitedTextConverter()
			{
				// This goes through the virtual setter, so the stored value is the code page
				// "65001", which Save later turns back into an Encoding.
				EncodingName = "UTF-8";
				CsvFormat = TCsvFormat2.TabDelimited;
				DelmitorChar = "\t";
			}

			/// <summary>
			/// Writes a header line of column names first, then one line per row, with fields
			/// joined by DelmitorChar and each line ended by AppendLine. With no columns, the
			/// header is a blank line.
			/// </summary>
			protected StringBuilder ConvertToStringBuilder(object dataTable)
			{
				StringBuilder text = new StringBuilder();
				StringBuilder line = new StringBuilder();
				if (dataTable is DataTable)
				{
					DataTable table = (DataTable)dataTable;
					line.Clear();
					foreach (DataColumn column in table.Columns)
					{
						if (line.Length == 0)
						{
							line.Append(column.ColumnName);
						}
						else
						{
							line.Append(DelmitorChar);
							line.Append(column.ColumnName);
						}
					}
					text.AppendLine(line.ToString());
					foreach (DataRow row in table.Rows)
					{
						line.Clear();
						foreach (DataColumn column in table.Columns)
						{
							if (line.Length == 0)
							{
								line.Append(AppStartup.Ui.ConvS(row[column.ColumnName], false));
							}
							else
							{
								line.Append(DelmitorChar);
								line.Append(AppStartup.Ui.ConvS(row[column.ColumnName], false));
							}
						}
						text.AppendLine(line.ToString());
					}
				}
				else if (dataTable is DataGridView)
				{
					DataGridView grid = (DataGridView)dataTable;
					line.Clear();
					// Grid headers use each column's Name, not its header text, and every value
					// comes through AppStartup.Ui.ConvS.
					foreach (DataGridViewColumn column in grid.Columns)
					{
						if (line.Length == 0)
						{
							line.Append(column.Name);
						}
						else
						{
							line.Append(DelmitorChar);
							line.Append(column.Name);
						}
					}
					text.AppendLine(line.ToString());
					foreach (DataGridViewRow row in grid.Rows)
					{
						line.Clear();
						foreach (DataGridViewColumn column in grid.Columns)
						{
							if (line.Length == 0)
							{
								line.Append(AppStartup.Ui.ConvS(row.Cells[column.Name], false));
							}
							else
							{
								line.Append(DelmitorChar);
								line.Append(AppStartup.Ui.ConvS(row.Cells[column.Name], false));
							}
						}
						text.AppendLine(line.ToString());
					}
				}
				return text;
			}

			/// <summary>
			/// Setting FilePath comes first because the writer opens FilePath. The StreamWriter is
			/// opened with append set to false, so an existing file is overwritten.
			/// </summary>
			protected override void Save(object dataTable, string filepath)
			{
				FilePath = filepath;
				StringBuilder text = ConvertToStringBuilder(dataTable);
				using (StreamWriter writer = new StreamWriter(FilePath, false, GetEncodingFromName(EncodingName)))
				{
					writer.Write(text.ToString());
				}
			}
		}

		public class TToCsvConverter : DelimitedTextConverter
		{
			public TToCsvConverter()
			{
				// This only changes the separator and format tag, and the UTF-8 encoding set by
				// the base constructor is kept.
				CsvFormat = TCsvFormat2.CSVDelimited;
				DelmitorChar = ",";
			}
		}

		public class XmlFileConverter : XmlConverterBase
		{
			public XmlFileConverter()
			{
			}

			/// <summary>
			/// Only a DataTable is written, as XML without its schema. A DataGridView sets FilePath
			/// and writes nothing.
			/// </summary>
			protected override void Save(object dataTable, string filepath)
			{
				FilePath = filepath;
				if (dataTable is DataTable)
				{
					(dataTable as DataTable).WriteXml(FilePath, XmlWriteMode.IgnoreSchema);
				}
			}
		}

		public class XmlSchemaFileConverter : XmlConverterBase
		{
			public XmlSchemaFileConverter()
			{
			}

			protected override void Save(object dataTable, string filepath)
			{
				// The same as the plain XML converter, except that WriteSchema puts the table's
				// schema inline ahead of the data.
				FilePath = filepath;
				if (dataTable is DataTable)
				{
					(dataTable as DataTable).WriteXml(FilePath, XmlWriteMode.WriteSchema);
				}
			}
		}

		public class TToFileConverter_OleDB : FileConverterBase
		{
			public TToFileConverter_OleDB()
			{
			}

			protected override void Save(object DataTable, string filepath)
			{
				new OleDbConnection().ConnectionString = ConnectionString;
			}

			public string ConnectionString
			{
				get
				{
					return "";
				}
			}

			/// <summary>
			/// Builds the header-row flag for the Extended Properties string. For example, true
			/// gives "HDR=YES;".
			/// </summary>
			protected string MakeOleHeaderRowParam(bool writeHearderRow)
			{
				string result = "";
				if (writeHearderRow)
				{
					result = "HDR=YES;";
				}
				else
				{
					result = "HDR=NO;";
				}
				return result;
			}
		}

		public class XlsFileConverter : FileConverterBase
		{
			public XlsFileConverter()
			{
			}
		}

		public class XlsxFileConverter : FileConverterBase
		{
			public XlsxFileConverter()
			{
			}
		}

		public class OleDbTextConverter : TToFileConverter_OleDB
		{
			public OleDbTextConverter()
			{
			}

			public override string EncodingName
			{
				get
				{
					return _EncodingName;
				}
				// The name "Unicode", in any casing, is kept as the literal word and skips the
				// code page lookup. Any other name goes through the base setter and becomes a
				// number such as "65001".
				set
				{
					string name = value;
					if (name.ToUpper() == "Unicode".ToUpper())
					{
						_EncodingName = "Unicode";
						return;
					}
					base.EncodingName = name;
				}
			}

			private string MakeCharacterSetParam(string characterSet)
			{
				string result = "";
				if (characterSet != "")
				{
					result = "CharacterSet=" + characterSet + ";";
				}
				return result;
			}

			/// <summary>
			/// Picks the FMT option from the format enum. For Delimited, only the first character
			/// of the delimiter is used, so ";;" gives "FMT=Delmited(;);". A null delimiter gives
			/// empty parentheses. A value with no case of its own produces no FMT part at all.
			/// </summary>
			private string MakeFormatParam(TCsvFormat2 csvFormat, string delimiter)
			{
				string result = "";
				string format = "";
				switch (csvFormat)
				{
					case TCsvFormat2.TabDelimited:
						format = TCsvFormat2.TabDelimited.ToString();
						break;
					case TCsvFormat2.CSVDelimited:
						format = TCsvFormat2.CSVDelimited.ToString();
						break;
					case TCsvFormat2.Delimited:
						if (TextExtensions.isNull(delimiter))
						{
							delimiter = "";
						}
						else if (1 < delimiter.Length)
						{
							delimiter = TextExtensions.Substr(delimiter, 0, 1);
						}
						format = "Delmited(" + delimiter + ")";
						break;
					case TCsvFormat2.FixedLength:
						format = TCsvFormat2.FixedLength.ToString();
						break;
				}
				if (format != "")
				{
					result = "FMT=" + format + ";";
				}
				return result;
			}

			/// <summary>
			/// DataSource is the directory of FilePath, not the file itself, so FilePath must be
			/// set before this is read.
			/// </summary>
			public string ConectionString
			{
				get
				{
					OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
					builder.Provider = "Microsoft.ACE.OLEDB.12.0";
					builder.DataSource = Path.GetDirectoryName(FilePath);
					// With the defaults that apply here (header on, CsvFormat TabDelimited because
					// nothing in this chain sets it, and EncodingName empty), the extended
					// properties are "text;HDR=YES;FMT=TabDelimited;" with no CharacterSet part.
					builder["Extended Properties"] = "text;" + MakeOleHeaderRowParam(WriteHearderRow) + MakeFormatParam(CsvFormat, DelmitorChar) + MakeCharacterSetParam(EncodingName);
					return builder.ConnectionString;
				}
			}
		}

		/// <summary>
		/// The numeric values matter because an unset CsvFormat field defaults to 0, which is
		/// TabDelimited.
		/// </summary>
		public enum TCsvFormat2
		{
			TabDelimited = 0,
			CSVDelimited = 1,
			Delimited = 2,
			FixedLength = 3,
		}

		public enum TFileDuplicate
		{
			Overwrite = 0,
			Stop = 1,
			Delete = 2,
			Append = 3,
		}
	}

	public class ExportContext
	{
		public ExportContext()
		{
		}
	}
}
