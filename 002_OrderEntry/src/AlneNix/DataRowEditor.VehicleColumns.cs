/*
 * Exposes the columns of the row at CurrentIndex in Table as typed properties, each a getter and
 * setter bound to one named column. Getters read Table.Rows[CurrentIndex] and turn DBNull or an
 * index past the end into "" or 0. Setters write to NewAddRow while AddMode is true; otherwise
 * they write to the current table row and then call Post(true,false,true) when AutoCommit is set.
 * Any exception in either accessor is passed to errorHandler.InCatch with a message built from
 * translated text, tName and a column label, and is not rethrown. All properties share the state
 * CurrentIndex, Table, AddMode, NewAddRow and AutoCommit.
 */
using System;

namespace AlneNix
{	 
	 public partial class  DataRowEditor
	{
	
		#region プロパティ

		/// <summary>
		/// VOrder maps to a column of the same name and is the first of the string-valued pairs.
		/// Every string property below follows the same read and write pattern, so a change to that
		/// pattern has to be repeated in each one.
		/// </summary>
		public string VOrder
		{
			// Reads always come from Table.Rows[CurrentIndex], even while AddMode is true. A value
			// just assigned to NewAddRow is therefore not returned by this getter.
			get 
			{
				// The try turns any failure in the lookup into a reported error and an empty
				// result, so callers never see an exception from this getter.
				try
				{
					// The bound test guards only the upper end. With 3 rows, CurrentIndex 3
					// returns "" without touching a row. CurrentIndex -1 passes the test, makes
					// the row indexer throw, and reaches the catch, which reports it and also
					// returns "". DBNull and an absent row both give "", the same as a stored
					// empty string.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VOrder"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["VOrder"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VOrder",e,false,false); return "";}
			}
		    // The setter picks its target from AddMode. A pending new row takes the value with no
		    // posting; an existing row takes it and is posted at once if AutoCommit is set.
		    set
				{
					// In edit mode there is no bound test, so a CurrentIndex at or past Rows.Count
					// throws on the indexer; the catch reports it and the value is dropped. When
					// AutoCommit is on, Post runs once per assignment, so setting five properties
					// in sequence posts five times.
					try{if(AddMode){NewAddRow["VOrder"] = value;}
                    else{ Table.Rows[CurrentIndex]["VOrder"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VOrder",e,false,false);}
				}
		}
		/// <summary>
		/// VehicleEdaDays reads and writes the column VEda and is the first of the int-valued
		/// pairs.
		/// </summary>
		public int VehicleEdaDays
		{
			get 
			{
				try
				{
					// Convert.ToInt32 accepts any convertible column value. Under banker's
					// rounding a decimal 2.5 becomes 2 and 3.5 becomes 4. A numeric string such as
					// "12" becomes 12, while a non-numeric string throws FormatException, which
					// the catch turns into 0.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VEda"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["VEda"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VEda",e,false,false); return 0;}
			}
		    // The boxed int is handed to the DataRow. If the column's type cannot take it, the
		    // assignment throws, the catch reports it, and the row keeps its old value.
		    set
				{
					try{if(AddMode){NewAddRow["VEda"] = value;}
                    else{ Table.Rows[CurrentIndex]["VEda"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VEda",e,false,false);}
				}
		}
		/// <summary>
		/// Vehicle maps to the column Vehicle, and the label passed to the error report matches the
		/// column name.
		/// </summary>
		public string Vehicle
		{
			get 
			{
				try
				{
					// Non-string column values come back through ToString, so a numeric code
					// stored as 7 is returned as "7".
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Vehicle"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["Vehicle"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Vehicle",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["Vehicle"] = value;}
                    else{ Table.Rows[CurrentIndex]["Vehicle"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Vehicle",e,false,false);}
				}
		}
		/// <summary>
		/// Carrier maps to the column Carrier and behaves like the other string pairs, including
		/// the "" result for an out-of-range index.
		/// </summary>
		public string Carrier
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Carrier"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["Carrier"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Carrier",e,false,false); return "";}
			}
		    // An assignment in AddMode changes only NewAddRow and never calls Post, so AutoCommit
		    // has no effect on this branch.
		    set
				{
					try{if(AddMode){NewAddRow["Carrier"] = value;}
                    else{ Table.Rows[CurrentIndex]["Carrier"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Carrier",e,false,false);}
				}
		}
		/// <summary>
		/// Capacity is the first decimal-valued pair and maps to the column Capacity. A null value
		/// or a missing row reads as 0, the same as a stored zero.
		/// </summary>
		public decimal Capacity
		{
			get 
			{
				try
				{
					// Convert.ToDecimal takes int, double and numeric-string values. A string such
					// as "1.5" is parsed with the current culture, so the same text can read
					// differently where a comma is the decimal separator. A failed parse yields 0
					// through the catch.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Capacity"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["Capacity"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Capacity",e,false,false); return 0;}
			}
		    // If the column type differs from decimal, the DataRow converts the value. A failed
		    // conversion ends in the catch with the row unchanged.
		    set
				{
					try{if(AddMode){NewAddRow["Capacity"] = value;}
                    else{ Table.Rows[CurrentIndex]["Capacity"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Capacity",e,false,false);}
				}
		}
		/// <summary>
		/// Payload maps to the column Payload with the same decimal read and write rules as
		/// Capacity.
		/// </summary>
		public decimal Payload
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Payload"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["Payload"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Payload",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["Payload"] = value;}
                    else{ Table.Rows[CurrentIndex]["Payload"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Payload",e,false,false);}
				}
		}
		/// <summary>
		/// PackedVolume maps to the abbreviated column PVol, and its error reports use the label
		/// PVol rather than the property name.
		/// </summary>
		public decimal PackedVolume
		{
			get 
			{
				try
				{
					// Only the string literals tie this property to the table. Renaming the column
					// means changing every occurrence of PVol in both accessors.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PVol"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["PVol"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PVol",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["PVol"] = value;}
                    else{ Table.Rows[CurrentIndex]["PVol"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PVol",e,false,false);}
				}
		}
		/// <summary>
		/// Bara maps to the column Bara and is decimal-valued, unlike CanBara below, which reads
		/// its own column as an int.
		/// </summary>
		public decimal Bara
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Bara"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["Bara"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Bara",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["Bara"] = value;}
                    else{ Table.Rows[CurrentIndex]["Bara"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Bara",e,false,false);}
				}
		}
		/// <summary>
		/// VRate maps to the column VRate. A value beyond the decimal range, such as a double of
		/// 1e30, throws OverflowException in Convert.ToDecimal and reads as 0 through the catch.
		/// </summary>
		public decimal VRate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VRate"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["VRate"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VRate",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["VRate"] = value;}
                    else{ Table.Rows[CurrentIndex]["VRate"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VRate",e,false,false);}
				}
		}
		/// <summary>
		/// Area maps to the column Area and returns "" for DBNull or an index past the last row.
		/// </summary>
		public string Area
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Area"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["Area"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Area",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["Area"] = value;}
                    else{ Table.Rows[CurrentIndex]["Area"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Area",e,false,false);}
				}
		}
		/// <summary>
		/// AName maps to the column AName, and its setter follows the same AddMode and AutoCommit
		/// branching as every other setter here.
		/// </summary>
		public string AName
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["AName"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["AName"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AName",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["AName"] = value;}
                    else{ Table.Rows[CurrentIndex]["AName"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AName",e,false,false);}
				}
		}
		/// <summary>
		/// VehicleClass reads the column VKubu as an int, and its error reports use the column name
		/// VKubu, not the property name.
		/// </summary>
		public int VehicleClass
		{
			get 
			{
				try
				{
					// A value past the Int32 range, such as a long 3000000000, throws
					// OverflowException in Convert.ToInt32 and comes back as 0.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VKubu"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["VKubu"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VKubu",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["VKubu"] = value;}
                    else{ Table.Rows[CurrentIndex]["VKubu"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VKubu",e,false,false);}
				}
		}
		/// <summary>
		/// CanBara maps to the column CanBara as an int. If that column were boolean, the value
		/// would read as 1 or 0, since Convert.ToInt32 maps true to 1 and false to 0.
		/// </summary>
		public int CanBara
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CanBara"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["CanBara"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CanBara",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["CanBara"] = value;}
                    else{ Table.Rows[CurrentIndex]["CanBara"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CanBara",e,false,false);}
				}
		}
		/// <summary>
		/// NKey maps to the column NKey as a string, so an unset key and an empty key both read as
		/// "".
		/// </summary>
		public string NKey
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NKey"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["NKey"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NKey",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["NKey"] = value;}
                    else{ Table.Rows[CurrentIndex]["NKey"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NKey",e,false,false);}
				}
		}
		/// <summary>
		/// TaiyouCode reads the column Taiyou. The property name and the column name differ, and
		/// both error reports use Taiyou.
		/// </summary>
		public int TaiyouCode
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Taiyou"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["Taiyou"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Taiyou",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["Taiyou"] = value;}
                    else{ Table.Rows[CurrentIndex]["Taiyou"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Taiyou",e,false,false);}
				}
		}
		/// <summary>
		/// TehaiLead maps to the column TehaiLead as an int. A stored zero, a null value and a
		/// missing row all return 0, so callers cannot tell them apart through this property.
		/// </summary>
		public int TehaiLead
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TehaiLead"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["TehaiLead"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TehaiLead",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["TehaiLead"] = value;}
                    else{ Table.Rows[CurrentIndex]["TehaiLead"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TehaiLead",e,false,false);}
				}
		}
		/// <summary>
		/// ContactPerson reads the column Cntct, the name also used in its error reports.
		/// </summary>
		public string ContactPerson
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Cntct"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["Cntct"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Cntct",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["Cntct"] = value;}
                    else{ Table.Rows[CurrentIndex]["Cntct"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Cntct",e,false,false);}
				}
		}
		/// <summary>
		/// dAPDate reads the column DAPDATE, while its error reports use the label dAPDate, so the
		/// text in a report does not match the column name letter for letter.
		/// </summary>
		public string dAPDate
		{
			get 
			{
				try
				{
					// Values are returned through ToString with no format. If the column holds a
					// DateTime, the text follows the current culture's date and time format; if it
					// holds a string, the string is returned unchanged.
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DAPDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["DAPDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dAPDate",e,false,false); return "";}
			}
		    // The string is stored as given. A column of another type has to convert the text, and
		    // a failed conversion goes to the catch with nothing stored.
		    set
				{
					try{if(AddMode){NewAddRow["DAPDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["DAPDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dAPDate",e,false,false);}
				}
		}
		/// <summary>
		/// dANDate reads DANDATE and reports under the label dANDate, following the same
		/// date-as-string rules as dAPDate.
		/// </summary>
		public string dANDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DANDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["DANDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dANDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["DANDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["DANDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dANDate",e,false,false);}
				}
		}
		/// <summary>
		/// dCDate reads DCDATE and reports under the label dCDate.
		/// </summary>
		public string dCDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DCDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["DCDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dCDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["DCDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["DCDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dCDate",e,false,false);}
				}
		}
		/// <summary>
		/// ArrivalHandledVolume reads the column AHVOL as a decimal, but its error reports use the
		/// label AHVol with different capitalization.
		/// </summary>
		public decimal ArrivalHandledVolume
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["AHVOL"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["AHVOL"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AHVol",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["AHVOL"] = value;}
                    else{ Table.Rows[CurrentIndex]["AHVOL"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AHVol",e,false,false);}
				}
		}
		/// <summary>
		/// dPDate reads DPDATE and reports under the label dPDate.
		/// </summary>
		public string dPDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DPDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["DPDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dPDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["DPDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["DPDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dPDate",e,false,false);}
				}
		}
		/// <summary>
		/// dNDate reads DNDATE and reports under the label dNDate.
		/// </summary>
		public string dNDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DNDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["DNDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dNDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["DNDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["DNDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "dNDate",e,false,false);}
				}
		}
		/// <summary>
		/// ProcDate reads the column PROCDATE and reports under ProcDate. Like the other date
		/// properties, it is typed as string in both directions.
		/// </summary>
		public string ProcDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PROCDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["PROCDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ProcDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["PROCDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["PROCDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ProcDate",e,false,false);}
				}
		}
		/// <summary>
		/// BakVolume reads the column BAKVOL as a decimal and reports under the label BAKVol.
		/// </summary>
		public decimal BakVolume
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BAKVOL"] is System.DBNull){return 0;}
					else{return Convert.ToDecimal (Table.Rows[CurrentIndex]["BAKVOL"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BAKVol",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["BAKVOL"] = value;}
                    else{ Table.Rows[CurrentIndex]["BAKVOL"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BAKVol",e,false,false);}
				}
		}
		/// <summary>
		/// BANDate reads BANDATE as text, returning "" for null or a missing row.
		/// </summary>
		public string BANDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BANDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["BANDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BANDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["BANDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["BANDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BANDate",e,false,false);}
				}
		}
		/// <summary>
		/// BAHDate reads BAHDATE as text under the same rules as BANDate.
		/// </summary>
		public string BAHDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BAHDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["BAHDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BAHDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["BAHDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["BAHDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BAHDate",e,false,false);}
				}
		}
		/// <summary>
		/// BAADate reads BAADATE as text. The three BA date properties differ only in column and
		/// label.
		/// </summary>
		public string BAADate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BAADATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["BAADATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BAADate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["BAADATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["BAADATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BAADate",e,false,false);}
				}
		}
		/// <summary>
		/// Judge reads the column JUDGE as an int and reports under the label Judge.
		/// </summary>
		public int Judge
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["JUDGE"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["JUDGE"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Judge",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["JUDGE"] = value;}
                    else{ Table.Rows[CurrentIndex]["JUDGE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Judge",e,false,false);}
				}
		}
		/// <summary>
		/// SSumi reads the column SSUMI as an int. Because getter errors also return 0, a read of 0
		/// does not show whether the column held 0, was null, or failed to convert.
		/// </summary>
		public int SSumi
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SSUMI"] is System.DBNull){return 0;}
					else{return Convert.ToInt32 (Table.Rows[CurrentIndex]["SSUMI"]);}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SSumi",e,false,false); return 0;}
			}
		    set
				{
					try{if(AddMode){NewAddRow["SSUMI"] = value;}
                    else{ Table.Rows[CurrentIndex]["SSUMI"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SSumi",e,false,false);}
				}
		}
		/// <summary>
		/// CNDate reads CNDATE as text and reports under the label CNDate.
		/// </summary>
		public string CNDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CNDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["CNDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CNDate",e,false,false); return "";}
			}
		    set
				{
					try{if(AddMode){NewAddRow["CNDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["CNDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CNDate",e,false,false);}
				}
		}
		/// <summary>
		/// CHDate reads CHDATE, the last pair in the region, with the same rules as the other date
		/// strings.
		/// </summary>
		public string CHDate
		{
			get 
			{
				try
				{
					if(CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CHDATE"] is System.DBNull){return "";}
					else{return Table.Rows[CurrentIndex]["CHDATE"].ToString();}
					
				}
				catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CHDate",e,false,false); return "";}
			}
		    // Post runs inside the same try as the assignment, so a failure while posting is also
		    // caught here and reported under this column's label.
		    set
				{
					try{if(AddMode){NewAddRow["CHDATE"] = value;}
                    else{ Table.Rows[CurrentIndex]["CHDATE"] = value;if(AutoCommit){Post(true,false,true);}}}
					catch(Exception e){errorHandler.InCatch(MessageTranslator.TransMsg(34619)+MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CHDate",e,false,false);}
				}
		}
		#endregion
		


	}
}
