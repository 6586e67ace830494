/*
 * Gives typed read and write access, by column name, to one row of the editor's Table, the row
 * selected by CurrentRow. Each getter returns 0 (or "" for text) when CurrentRow is past the last
 * row or the cell holds DBNull. Each setter writes into NewAddRow while AddMode is on. Otherwise
 * it writes into the current row and then calls Post when AutoCommit is set. Any exception in a
 * getter or setter is passed to errorLogger with tName and the property's name, so no accessor
 * throws to its caller. The getters never look at AddMode, so a value set during add mode cannot
 * be read back through the same property until that row is reached through CurrentRow.
 */
using System;

namespace AlneNix {
    public partial class RecordEditor {

		#region データレイヤーフィールド定義  
		/// <summary>
		/// Decimal accessor for the OLDZAIKM column. Its getter and setter are the template that
		/// every other property in this region repeats, with only the column key, the logged name
		/// and the conversion changed.
		/// </summary>
		public decimal OldZaikM		{//旧在庫
			get{
				try{
					// The || short-circuits, so the row is indexed only after the range test
					// passes. With 5 rows and CurrentRow 5, 5 >= 5 is true and 0 comes back
					// without touching the table. A negative CurrentRow passes the test and fails
					// on indexing instead.
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OLDZAIKM"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["OLDZAIKM"]);
				}catch(Exception caught){
					// The log text is built from three translated message fragments, the table
					// name tName and a literal property name. Renaming the property without
					// changing this literal makes the log point at the old name.
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldZaikM" ,caught, false, false);
					// Returning 0 on failure means a caller cannot tell a real stored zero, a
					// DBNull cell, an out-of-range row and a failed conversion apart.
					return 0;
				}
			}
			set{
				try{
					// In add mode only the pending NewAddRow changes and Post is not called, so an
					// insert is completed elsewhere.
					if(this.AddMode)
						this.NewAddRow["OLDZAIKM"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["OLDZAIKM"]=value ;
						// Post runs after the assignment, so it sees the new value. Swapping the
						// two lines would post the previous value.
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldZaikM" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NEWZAIKM. It is stored independently of OldZaikM, and nothing here
		/// keeps the two related.
		/// </summary>
		public decimal NewZaikM		{//新在庫
			get{
				try{
					// Example: with CurrentRow -1, the test -1 >= Rows.Count is false, so Rows[-1]
					// throws. The catch below logs it and the getter returns 0.
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NEWZAIKM"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NEWZAIKM"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewZaikM" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NEWZAIKM"]=value ;
					else{
						// The setter does no range check of its own. An out-of-range CurrentRow
						// throws here, is logged, and skips the Post call.
						this.Table.Rows[this.CurrentRow]["NEWZAIKM"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					// This catch also receives exceptions thrown by Post. In that case the value
					// is already in the row even though the log reports the property.
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewZaikM" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for OLDNOUBA. Both DBNull and an out-of-range row give "", never null.
		/// </summary>
		public string OldNouba		{
			get{
				try{
					// ToString is called on the stored object, so a non-string column comes back
					// as that value's default text form.
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OLDNOUBA"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["OLDNOUBA"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldNouba" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["OLDNOUBA"]=value ;
					else{
						// Assigning "" stores an empty string rather than DBNull, yet the getter
						// reports both cases the same way.
						this.Table.Rows[this.CurrentRow]["OLDNOUBA"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldNouba" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for NEWNOUBA, following the same empty-string rule as OldNouba.
		/// </summary>
		public string NewNouba		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NEWNOUBA"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["NEWNOUBA"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewNouba" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NEWNOUBA"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NEWNOUBA"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewNouba" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for OLDSOUSUUIN.
		/// </summary>
		public decimal OldSousuuIn		{//旧総数入り
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OLDSOUSUUIN"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["OLDSOUSUUIN"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldSousuuIn" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["OLDSOUSUUIN"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["OLDSOUSUUIN"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldSousuuIn" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NEWSOUSUUIN. It is a separate column from OldSousuuIn, and nothing
		/// here copies a value between the two.
		/// </summary>
		public decimal NewSousuuIn		{//新総数入り
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NEWSOUSUUIN"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NEWSOUSUUIN"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewSousuuIn" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NEWSOUSUUIN"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NEWSOUSUUIN"]=value ;
						// Every setter that runs outside add mode with AutoCommit on calls Post.
						// Setting three fields in a row therefore calls Post three times.
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewSousuuIn" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for OLDSOUSUUOUT.
		/// </summary>
		public decimal OldSousuuOut		{//旧総数出
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OLDSOUSUUOUT"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["OLDSOUSUUOUT"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldSousuuOut" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["OLDSOUSUUOUT"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["OLDSOUSUUOUT"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldSousuuOut" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NEWSOUSUUOUT. Like the other New/Old pairs, it is read and written
		/// with no cross-check.
		/// </summary>
		public decimal NewSousuuOut		{//新総数出
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NEWSOUSUUOUT"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NEWSOUSUUOUT"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewSousuuOut" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NEWSOUSUUOUT"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NEWSOUSUUOUT"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewSousuuOut" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for OLDATUMIPRICE. Because the value is a decimal, fractional amounts
		/// survive the round trip through this property.
		/// </summary>
		public decimal OldATumiPrice		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OLDATUMIPRICE"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["OLDATUMIPRICE"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldATumiPrice" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["OLDATUMIPRICE"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["OLDATUMIPRICE"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldATumiPrice" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NEWATUMIPRICE. No difference between old and new price is computed
		/// here.
		/// </summary>
		public decimal NewATumiPrice		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NEWATUMIPRICE"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NEWATUMIPRICE"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewATumiPrice" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NEWATUMIPRICE"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NEWATUMIPRICE"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewATumiPrice" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for OLDHVOL.
		/// </summary>
		public decimal OldHVol		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OLDHVOL"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["OLDHVOL"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldHVol" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["OLDHVOL"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["OLDHVOL"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"OldHVol" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NEWHVOL.
		/// </summary>
		public decimal NewHVol		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NEWHVOL"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NEWHVOL"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewHVol" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NEWHVOL"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NEWHVOL"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NewHVol" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for SIKAVOL. It is a stored value, not derived from the HVol pair in
		/// this code.
		/// </summary>
		public decimal SikaVol		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["SIKAVOL"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["SIKAVOL"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"SikaVol" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["SIKAVOL"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["SIKAVOL"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"SikaVol" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for WMAN. Whatever text the column holds is returned unchanged, including
		/// surrounding spaces.
		/// </summary>
		public string WMan		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["WMAN"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["WMAN"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"WMan" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["WMAN"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["WMAN"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"WMan" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NUM. Fractions are kept, so 2.5 reads back as 2.5 rather than being
		/// truncated.
		/// </summary>
		public decimal Num		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NUM"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NUM"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Num" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NUM"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NUM"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Num" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for YMD. No date parsing or validation happens here, so any string is
		/// stored and returned as given.
		/// </summary>
		public string YMD		{//年月日
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["YMD"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["YMD"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"YMD" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["YMD"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["YMD"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"YMD" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for STARTTIME, held as a plain string with no time parsing.
		/// </summary>
		public string StartTime		{//開始時間
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["STARTTIME"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["STARTTIME"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"StartTime" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["STARTTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["STARTTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"StartTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for LASTTIME. Nothing here compares it with StartTime or checks their
		/// order.
		/// </summary>
		public string LastTime		{//終了時間
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["LASTTIME"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["LASTTIME"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"LastTime" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["LASTTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["LASTTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"LastTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for RECESS.
		/// </summary>
		public decimal Recess		{//休憩
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["RECESS"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["RECESS"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Recess" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["RECESS"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["RECESS"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Recess" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for NOTIME.
		/// </summary>
		public decimal NoTime		{//非稼働時間
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["NOTIME"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["NOTIME"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NoTime" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["NOTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["NOTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"NoTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for WORKTIME. This code does not derive it from the start and end
		/// times, Recess or NoTime; it only reads and writes the stored cell.
		/// </summary>
		public decimal WorkTime		{//稼働時間
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["WORKTIME"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["WORKTIME"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"WorkTime" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["WORKTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["WORKTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"WorkTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for SDTIME.
		/// </summary>
		public decimal SdTime		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["SDTIME"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["SDTIME"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"SdTime" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["SDTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["SDTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"SdTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// The only integer accessor in this region. Reads go through Convert.ToInt32, and writes
		/// box an int into the cell.
		/// </summary>
		public int SetTAct		{
			get{
				try{
					// The key is spelled in mixed case, unlike the other column keys. DataRow name
					// lookup still finds a column that differs only in case when no exact match
					// exists.
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["SetTAct"]== DBNull.Value )
						return 0;
					else
						return Convert.ToInt32(this.Table.Rows[this.CurrentRow]["SetTAct"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"SetTAct" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["SetTAct"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["SetTAct"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"SetTAct" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for SA. It returns the stored cell and is not computed here from any
		/// Old/New pair.
		/// </summary>
		public decimal Sa		{//差異値
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["SA"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["SA"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Sa" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["SA"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["SA"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Sa" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for RATIO. No division is done here, so a zero divisor elsewhere cannot
		/// surface through this getter.
		/// </summary>
		public decimal Ratio		{//比率
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["RATIO"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["RATIO"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Ratio" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["RATIO"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["RATIO"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Ratio" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for HAN, using the same "" rule for DBNull and out-of-range rows.
		/// </summary>
		public string Han		{//班
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["HAN"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["HAN"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Han" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["HAN"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["HAN"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Han" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Text accessor for OCC.
		/// </summary>
		public string Occ		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["OCC"]== DBNull.Value )return "";
					else return this.Table.Rows[this.CurrentRow]["OCC"].ToString();
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Occ" ,caught, false, false);
					return "";
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["OCC"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["OCC"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"Occ" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for TNOTIME. It is a different column from NoTime, and neither property
		/// updates the other.
		/// </summary>
		public decimal TNoTime		{//非稼働時間
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["TNOTIME"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["TNOTIME"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"TNoTime" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["TNOTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["TNOTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"TNoTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for TWORKTIME. It is stored separately from WorkTime, with no sum or
		/// copy between them in this code.
		/// </summary>
		public decimal TWorkTime		{//稼働時間
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["TWORKTIME"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["TWORKTIME"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"TWorkTime" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["TWORKTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["TWORKTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"TWorkTime" ,caught, false, false);
				}
			}
		}
		/// <summary>
		/// Decimal accessor for TSDTIME, independent of SdTime.
		/// </summary>
		public decimal TSdTime		{
			get{
				try{
					if(this.CurrentRow >= this.Table.Rows.Count || this.Table.Rows[this.CurrentRow]["TSDTIME"]== DBNull.Value )
						return 0;
					else
						return Convert.ToDecimal(this.Table.Rows[this.CurrentRow]["TSDTIME"]);
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"TSdTime" ,caught, false, false);
					return 0;
				}
			}
			set{
				try{
					if(this.AddMode)
						this.NewAddRow["TSDTIME"]=value ;
					else{
						this.Table.Rows[this.CurrentRow]["TSDTIME"]=value ;
						if(this.AutoCommit) this.Post(true,false,true);
					}
				}catch(Exception caught){
					this.errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +"TSdTime" ,caught, false, false);
				}
			}
		}
		#endregion


	}
}
