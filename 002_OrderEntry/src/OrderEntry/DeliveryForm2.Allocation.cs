/*
 * Keeps the form's delivery-line list and its pending per-period records in step with each other
 * and with two grids. The grid refreshes copy filter inputs into fields shared with the static
 * filter and sort callbacks, then bind or fill sorted rows. AllocateStock books a demand line into
 * a period, first trying to cover it from the SKubu 90 stock record and splitting it when only
 * part fits. AllocateDelivery moves a booked line between dates and, when the move drops stock
 * under a minimum, re-dates other lines of the same Code and Bumo. ReallocateDelivery re-dates
 * child lines against their parent by calling AllocateDelivery, so the two recurse through the
 * line tree.
 */
using System;
using System.Data.OracleClient;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;

using AlneNix;


namespace OrderEntry
{
  public partial class DeliveryForm2 : DataEntryForm
  {
		#region "メソッド_基本イベント&関数"

		/// <summary>
		/// The filter inputs are stored in the shared fields first because the FindAll predicate
		/// reads them. Filtering happens only when both field and value are set; otherwise every
		/// record is copied. Either way a new list is sorted, so AllRcList keeps its order.
		/// </summary>
		void RefreshDelvGrid(bool useFilter)
		{
			filterField 	= delvGrid.GetFieldName( EditFieldDelv.Text );
			filterValue	= EditValDelv.Text;
			filterMode	= ComboOpeDelv.Text;

			if( useFilter && TextExtensions.isNotNull(filterField) && TextExtensions.isNotNull(filterValue) )
			{ filteredRows = delvMemory.AllRcList.FindAll( MatchFilterRow ); filteredRows.Sort(CompareDelvLines); delvBinding.DataSource = filteredRows; }
	    else
			{ filteredRows = new List<object>(delvMemory.AllRcList); filteredRows.Sort(CompareDelvLines); delvBinding.DataSource = filteredRows; }
		}

		/// <summary>
		/// Static FindAll predicate, so it reads the shared filter fields. A Code, Bumo or SKubu
		/// field with a value tests that column. Any other case, including one of those fields with
		/// no value, keeps a row only when at least one of the six Kaku flags is on and
		/// IsExcludedCode accepts its SKubu, so with no flag on every row is dropped.
		/// </summary>
		static bool MatchesFilter(object row) 
		{
			if( filterField=="Code" && TextExtensions.isNotNull(filterValue) )
				return MatchStringFilter( ((TSeikRc)row).Code,  filterValue, filterMode );
      else if( filterField=="Bumo" && TextExtensions.isNotNull(filterValue) )
				return MatchStringFilter( ((TSeikRc)row).Bumo,  filterValue, filterMode );
			else if( filterField=="SKubu" && TextExtensions.isNotNull(filterValue) )
				return MatchIntFilter( ((TSeikRc)row).SKubu,  filterValue, filterMode );
	    else
				return ( filterKaku0 || filterKaku3 || filterKaku6 || filterKaku9 || filterKakuT || filterKakuR )
					&& IsExcludedCode( ((TSeikRc)row).SKubu,  filterKaku0, filterKaku3, filterKaku6, filterKaku9, filterKakuT, filterKakuR );
		}

		/// <summary>
		/// Orders by Code, then SKubu, Bumo, NextBumo through weighted comparisons. With results of
		/// -1, 0 or 1 an earlier key outweighs all later ones: equal Codes, SKubu -1, Bumo +1,
		/// NextBumo +1 gives -100+10+1 = -89. A null on either side counts as equal.
		/// </summary>
		static int CompareRows( object left, object right ) 
		{
			if( left==null || right==null ) return 0;
			TSeikRc	first = (TSeikRc)left;
			TSeikRc	second = (TSeikRc)right;
			return string.Compare(first.Code, second.Code)*1000 + CompareInt(first.SKubu,second.SKubu)*100 + string.Compare(first.Bumo, second.Bumo)*10 + string.Compare(first.NextBumo, second.NextBumo);
		}


		/// <summary>
		/// The grid stays hidden while filling. The counter is started only for more than 1000
		/// records when none is showing, and counterStarted ensures only a counter started here is
		/// stopped, on both the empty return and the normal end.
		/// </summary>
		void RefreshKekkaGrid(bool useFilter)
		{
			kekkaGrid.Visible=false;	kekkaGrid.Rows.Clear();
			bool	counterStarted=false;
			if( !AppStartup.Counter.Visible && pendingList.AllRcList.Count>1000 ) 	{ counterStarted=true; AppStartup.Counter.Start(MessageTranslator.TransMsg(42193), 0, "", true); }
			
			int			count;
			// Six fixed columns come first, so PV[i] goes to column 6+i: PV[1] lands in column 7
			// and PV[0] is never shown.
			int			pvColumnBase = 6;

			// Only the filtered path copies the filter controls, including the six Kaku toggles,
			// into the fields MatchesFilter reads.
			if( useFilter )
			{
				filterField 	= kekkaGrid.GetFieldName( EditFieldKekka.Text );
				filterValue	= EditValKekka.Text;
				filterMode	= ComboOpeKekka.Text;
				filterKaku0	= BtnKu0.Checked;
				filterKaku3	= BtnKu3.Checked;
				filterKaku6	= BtnKu6.Checked;
				filterKaku9	= BtnKu9.Checked;
				filterKakuT	= BtnKuT.Checked;
				filterKakuR	= BtnKuR.Checked;

				List<object> rows = pendingList.AllRcList.FindAll( MatchesFilter );
				// With no rows the grid is shown empty and GridKekka_CalcField and ApplyDispColumn
				// are skipped.
				count = rows.Count; if( count<=0 ) { kekkaGrid.Visible=true; if( counterStarted ) AppStartup.Counter.Stop(); return; }
		    if( AppStartup.Counter.Visible )	AppStartup.Counter.ResetMax(count);
				rows.Sort(CompareRows);
				
				kekkaGrid.Rows.Add(count);
				for( int j=0; j<count; j++ )
				{
			    if( AppStartup.Counter.Visible ) AppStartup.Counter.Count_CancelExit();
					kekkaGrid["Code"    ,j].Value = ((TSeikRc)rows[j]).Code;
					kekkaGrid["Bumo"   ,j].Value = ((TSeikRc)rows[j]).Bumo;
					kekkaGrid["SKubu"   ,j].Value = ((TSeikRc)rows[j]).SKubu;
					kekkaGrid["NextBumo",j].Value = ((TSeikRc)rows[j]).NextBumo;
					kekkaGrid["SDKaku"  ,j].Value = ((TSeikRc)rows[j]).SDKaku;
					kekkaGrid["SKaku"   ,j].Value = ((TSeikRc)rows[j]).SKaku;
					
					for( int i=1; i<=AppGlobals.MaxNoukiP; i++ ) kekkaGrid[pvColumnBase+i,j].Value = ((TSeikRc)rows[j]).PV[i];
				}
			}
			else
			{
				count = pendingList.AllRcList.Count; if( count<=0 ) { kekkaGrid.Visible=true; if( counterStarted ) AppStartup.Counter.Stop(); return; }
		    if( AppStartup.Counter.Visible )	AppStartup.Counter.ResetMax(count);
				// A copy is sorted so pendingList's own order is left unchanged.
				List<object> rows = new List<object>(pendingList.AllRcList);
				rows.Sort(CompareRows);
				
				kekkaGrid.Rows.Add(count);
				for( int j=0; j<count; j++ )
				{
			    if( AppStartup.Counter.Visible ) AppStartup.Counter.Count_CancelExit();
					kekkaGrid["Code"    ,j].Value = ((TSeikRc)rows[j]).Code;
					kekkaGrid["Bumo"   ,j].Value = ((TSeikRc)rows[j]).Bumo;
					kekkaGrid["SKubu"   ,j].Value = ((TSeikRc)rows[j]).SKubu;
					kekkaGrid["NextBumo",j].Value = ((TSeikRc)rows[j]).NextBumo;
					kekkaGrid["SDKaku"  ,j].Value = ((TSeikRc)rows[j]).SDKaku;
					kekkaGrid["SKaku"   ,j].Value = ((TSeikRc)rows[j]).SKaku;
					
					for( int i=1; i<=AppGlobals.MaxNoukiP; i++ ) kekkaGrid[pvColumnBase+i,j].Value = ((TSeikRc)rows[j]).PV[i];
				}
			}

			GridKekka_CalcField();
			ApplyDispColumn();
			
			kekkaGrid.Visible=true;	if( counterStarted ) AppStartup.Counter.Stop();
		}

		#endregion

    /// <summary>
    /// After the base redisplay, re-queries whichever of MainDh and SubDh is not active, then
    /// rebuilds both grids unfiltered.
    /// </summary>
    public override void Redisplay(int i=0) 
		{ 
			base.Redisplay(i);
			if	   ( ActiveDh==MainDh )	DoSQL(SubDh, null);
			else if( ActiveDh==SubDh )	DoSQL(MainDh, null);	
			
			RefreshDelvGrid(false); RefreshKekkaGrid(false);
		}


		#region "イベント_更新指示"
		/// <summary>
		/// Each apply button rebuilds its own grid with the current filter inputs. The delivery one
		/// also unchecks checkButton, and MainDh.BtnAll is unchecked for either sender.
		/// </summary>
		void OnDoButtonClick(object sender, EventArgs e)
		{
			if( sender==BtnDoKekka )
				RefreshKekkaGrid(true);
			else if( sender==BtnDoDelv )
			{
				RefreshDelvGrid(true);
				checkButton.Checked=false;
			}
				
			MainDh.BtnAll.Checked = false;
		}

		/// <summary>
		/// Tab Two rebuilds the result grid unfiltered and clears its apply button and every
		/// check-on-click MacroButton in BarSKubu. Tab Three does the same for the delivery grid.
		/// Tabs Zero and One use the base handler, and other tabs do nothing.
		/// </summary>
		public override void On_BtnAll_Click(object sender, EventArgs e)
		{
			if( ActiveTab==ActiveTabKind.Two )
			{
				RefreshKekkaGrid(false);
				BtnDoKekka.Checked = false;
				foreach(object item in BarSKubu.Items)
				{
					if( item is MacroButton )
					{
						MacroButton	button=(MacroButton)item;
						if( button.CheckOnClick ) button.Checked=false;
					}
				}
			}
			else if( ActiveTab==ActiveTabKind.Three )
			{ 
				RefreshDelvGrid(false);
				BtnDoDelv.Checked = false;
			}
			else if( TextExtensions.In(ActiveTab, ActiveTabKind.Zero, ActiveTabKind.One) )	base.On_BtnAll_Click(sender, e);
		}	
		/// <summary>
		/// Moves a line's booked quantities from fromDate's period to toDate's. Without fromDate,
		/// fromIndex stays -1 and the line is booked at toDate only. Stock changes cover
		/// [fromIndex, toIndex) for a move and [toIndex, MaxNoukiP) for a fresh booking, and apply
		/// only when the seiban value is in f0_SeibanSet.
		/// </summary>
		private void AllocateDelivery(WorkOrderItem line, bool skipCompleted, string fromDate, string toDate, decimal minStock)
		{
			bool	found;
      bool	shortageFound=false;
			int		fromIndex=-1;
			if( TextExtensions.isNotNull(fromDate) )	fromIndex=AppStartup.Ui.CaleFind(fromDate,-1, out found);
			int		toIndex=AppStartup.Ui.CaleFind(toDate,-1, out found);
			toIndex=AppStartup.Ui.Small( toIndex, AppGlobals.MaxNoukiP );
			int		startIndex, endIndex;
      string	shortageDate="";
			if( fromIndex>=0 )		{ startIndex=fromIndex; endIndex=toIndex; }
			else						{ startIndex=toIndex; endIndex=AppGlobals.MaxNoukiP; }
			TSeikRc			record = new TSeikRc(0);
			TSeikRc			stockRec = new TSeikRc(0);
			int seiban = SqlHelper.GetDoSeiban(line.Code);
			if( TextExtensions.In(seiban, AppGlobals.f0_SeibanSet) )
      {
				if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, DefaultLimit, out record) )	{ record.Code=line.Code; record.Bumo=line.Bumo; record.NextBumo=line.NextBumo; record.SKubu=DefaultLimit; }
				if( fromIndex>=0 )	record.PV[fromIndex]	-= line.AHVol;
				record.PV[toIndex]	+= line.AHVol;
				pendingList.PutSeikMemory(record);
				if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, 90, out stockRec) ) { stockRec.Code=line.Code; stockRec.Bumo=line.Bumo; stockRec.NextBumo=line.NextBumo; stockRec.SKubu=90; }
				// Delaying demand frees stock in the periods between: with fromIndex 3, toIndex 6
				// and AHVol 10, PV[3..5] gains 10. A fresh booking lowers stock from toIndex on
				// instead. stockRec is stored only after the AKVol step.
				for( int i=startIndex; i<endIndex; i++ ) 
				{
					if( fromIndex>=0 )
					{ 
						stockRec.PV[i]	+= line.AHVol; 
					}
					else		
					{ 
						stockRec.PV[i]	-= line.AHVol; 
					}

				}
			}

			// Planned supply on the DefaultCapacity record moves the same way; a missing record is
			// cleared and keyed first.
			if( line.AKVol > 0 )
			{
				if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, DefaultCapacity, out record) ) 
        { 
					record.Clear(0);
          record.Code=line.Code; record.Bumo=line.Bumo; record.NextBumo=line.NextBumo; record.SKubu=DefaultCapacity; 
        }
				if( fromIndex>=0 )	record.PV[fromIndex]	-= line.AKVol;
				record.PV[toIndex]	+= line.AKVol;
				pendingList.PutSeikMemory(record);
				if( TextExtensions.In(seiban, AppGlobals.f0_SeibanSet) )
        {
          // Delayed supply leaves PV[startIndex..endIndex-1] lower by AKVol, cancelling the gain
          // above when AHVol equals AKVol. The first such period under minStock gives
          // shortageDate. A fresh booking adds AKVol here and checks nothing.
          for( int i=startIndex; i<=AppGlobals.MaxNoukiP; i++ )
          {
            if( fromIndex>=0 && i<endIndex )
            { 
              stockRec.PV[i]	-= line.AKVol; 

				    	if( stockRec.PV[i]<minStock && !shortageFound ) { shortageDate=AppStartup.Ui.GetDate(i); shortageFound=true; }
            }
            else if( i<endIndex )		
            { 
              stockRec.PV[i]	+= line.AKVol; 
            }
          }
        }
			}
			if( TextExtensions.In(seiban, AppGlobals.f0_SeibanSet) ) pendingList.PutSeikMemory(stockRec);
			
			// A shortage is met by delaying other lines of the same Code and Bumo to toDate.
			// Skipped are this line itself (same SOrder, IraiEda, JEda), lines with their own
			// AKVol, and lines arriving before shortageDate or on or after toDate, with dates
			// compared as strings.
			if( shortageFound )
			{
				WorkOrderItem	other	= new WorkOrderItem();
				int cursor=0;
				// The lookup's result is not checked; the empty-SOrder test inside the loop passes
				// over a blank entry.
				delvMemory.GetDelvMemory4( line.Code, line.Bumo, out other);
				do
				{
					if( !TextExtensions.isNull(other.SOrder) )
					{
						if(    (line.SOrder == other.SOrder && line.IraiEda==other.IraiEda && line.JEda==other.JEda )
							|| ( other.AKVol > 0 )
							|| ( other.ANDate.CompareTo(shortageDate) < 0 ) 
							|| ( other.ANDate.CompareTo(toDate) >= 0 )
							) {}
						else
						{
							// The huge negative minStock keeps this nested move from reporting a
							// shortage of its own. The moved line's children are then re-dated
							// from its new date.
							AllocateDelivery(other, skipCompleted, other.ANDate, toDate, -999999999999m);
							other.ANDate = toDate;
							ReallocateDelivery(other, skipCompleted);
						}
					}
				} while( delvMemory.NextDelvMemory4(ref other, ref cursor) );
			}
		}
		/// <summary>
		/// Walks the children of parent, matched by its SOrder, IraiEda and NextEda. dueShift is
		/// the IdouNissuu offset between child and parent NDate on the child's calendar, and
		/// arrivalShift is the same for ANDate. A child with the smaller arrivalShift is moved to
		/// OiageDate of parent.ANDate shifted by -dueShift.
		/// </summary>
		private void ReallocateDelivery(WorkOrderItem parent, bool skipCompleted)
		{
			WorkOrderItem	child;
			TItemMemoryRc	item = new TItemMemoryRc();
			if( delvMemory.GetDelvMemory1( parent.SOrder, parent.IraiEda, parent.NextEda, out child) )
			{
				int cursor=0;
				do
				{
					// continue inside a do-while still evaluates NextDelvMemory1, so the cursor
					// advances past a skipped completed child.
					if( skipCompleted && TextExtensions.isNotNull(child.CDate) ) continue;
					int calendar = SqlHelper.GetCaleNo(child.Bumo);
          int dueShift=(int)AppStartup.Ui.IdouNissuu( child.NDate,  parent.NDate, calendar);
          int arrivalShift=(int)AppStartup.Ui.IdouNissuu(	child.ANDate, parent.ANDate, calendar);
          // A child that already arrives early enough is skipped, and the walk moves on to the
          // remaining children of this parent.
          if( arrivalShift>=dueShift )	continue;
          string	newDate = AppStartup.Ui.OiageDate( parent.ANDate , -dueShift, calendar );	
					
					SqlHelper.GetItemRc(child.Code, child.Bumo, ref item );
					// The item's MinZaik serves as the shortage threshold, so this move can start
					// the cascade in AllocateDelivery.
					AllocateDelivery(child, skipCompleted, child.ANDate , newDate, item.MinZaik);

					// Only a child whose date changed has its own children re-dated.
					if( child.ANDate != newDate )	{ child.ANDate = newDate; ReallocateDelivery(child, skipCompleted);	}
	      } while( delvMemory.NextDelvMemory1(ref child, ref cursor) );
			}
		}


		/// <summary>
		/// Returns the date the line is booked at. For f0 items, unless skipStock is set, it first
		/// scans periods for stock above MinZaik: a full cover sets coveredByStock and returns at
		/// once, and a partial cover splits the line. Otherwise it picks a target period, sets KVol
		/// for what stock cannot cover, and books planned, reserved and stock changes there.
		/// </summary>
		private string AllocateStock(WorkOrderItem line, bool startToday, bool skipStock, out bool coveredByStock)
		{
			TSeikRc 	baseRec, stockRec, plannedRec, reservedRec, shippedRec;
			if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, 0, out baseRec) )	{ baseRec.Code=line.Code; baseRec.Bumo=line.Bumo; baseRec.NextBumo=line.NextBumo; baseRec.SKubu=0; }
			if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, 90, out stockRec) )	{ stockRec.Code=line.Code; stockRec.Bumo=line.Bumo; stockRec.NextBumo=line.NextBumo; stockRec.SKubu=90; }
			if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, DefaultCapacity, out plannedRec) )	{ plannedRec.Code=line.Code; plannedRec.Bumo=line.Bumo; plannedRec.NextBumo=line.NextBumo; plannedRec.SKubu=DefaultCapacity; }
			if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, DefaultLimit, out reservedRec) )	{ reservedRec.Code=line.Code; reservedRec.Bumo=line.Bumo; reservedRec.NextBumo=line.NextBumo; reservedRec.SKubu=DefaultLimit; }
			if( !pendingList.GetSeikMemory0(line.Code, line.Bumo, line.NextBumo, 3, out shippedRec) )	{ shippedRec.Code=line.Code; shippedRec.Bumo=line.Bumo; shippedRec.NextBumo=line.NextBumo; shippedRec.SKubu=3; }

			bool	found;
			int		today = AppStartup.Ui.CaleFindNr(AppGlobals.Today19S, -1, out found);
			int		leadEnd;
			int		branchInc = 0;
			int		completeIndex = -1;
			int		confirmIndex = -1;
			bool	lotShortage = false;
			TItemMemoryRc	item = new TItemMemoryRc();
			SqlHelper.GetItemRc(line.Code, line.Bumo, ref item, "", true);
			if( !skipStock && TextExtensions.In(item.DoSeiban,AppGlobals.f0_SeibanSet) )
			{
				// Example: today 10, NDate at 12, SelectKaku 15 gives leadEnd 15, startIndex 12
				// and checkEnd and endIndex 15, so periods 12 to 15 are tried. With startToday
				// only 12 is tried and leadEnd becomes 9, so the later target is the later of
				// today and the arrival period.
				leadEnd=AppStartup.Ui.Large(today-1, baseRec.SelectKaku(SqlHelper.GetKoteiM(line.Code,line.Bumo)));
				int startIndex=AppStartup.Ui.Large(today, AppStartup.Ui.CaleFindNr(line.NDate, -1, out found));
				leadEnd=AppStartup.Ui.Large(startIndex-1, leadEnd);
				int checkEnd=AppStartup.Ui.Large(startIndex, leadEnd);
				int endIndex;
				if( startToday )
				{
					endIndex=startIndex;
					leadEnd=today-1;
				}
				else
					endIndex=AppStartup.Ui.Large(startIndex, leadEnd);

				startIndex=AppStartup.Ui.Small(startIndex,AppGlobals.MaxNoukiP);
				checkEnd=AppStartup.Ui.Small(checkEnd,AppGlobals.MaxNoukiP);
				endIndex=AppStartup.Ui.Small(endIndex,AppGlobals.MaxNoukiP);

				decimal	allocQty = 0;
				decimal	requiredQty;
				// In InventoryClass.Zero mode a period must hold all of HVol above MinZaik, so
				// only a full cover occurs. Other modes take what lies above MinZaik, up to HVol.
				if( seibanMode != InventoryClass.Zero )	requiredQty=0;
				else 												{ requiredQty=line.HVol; allocQty=line.HVol; }

				DeliveryTable delivery = new DeliveryTable();
        // Both indexes stay -1 when GetSQL returns false.
        if( delivery.GetSQL("select * from " + AppStartup.DelvTbl + " where " + "SORDER=" + SqlHelper.MojiIns(line.SOrder) + " and " + "IRAIEDA=" + line.IraiEda + " and " + "CODE=" + SqlHelper.MojiIns(line.Code), false, null) )
        {
            completeIndex = AppStartup.Ui.CaleFindNr(delivery.CDate, -1, out found);
            confirmIndex = AppStartup.Ui.CaleFindNr(delivery.CNDate, -1, out found);
        }

				for( int period=startIndex; period<=endIndex; period++ )
				{
          if( stockRec.PV[period] > 0 && stockRec.PV[period] >= item.MinZaik + requiredQty )
          {
						if( seibanMode != InventoryClass.Zero )	allocQty= AppStartup.Ui.Small( line.HVol, stockRec.PV[period]-item.MinZaik);

						if( allocQty > 0m)
						{
							// Between the confirmation and completion periods, stock net of the
							// shipped quantity must still cover MinZaik plus the allocation.
							// Otherwise lotShortage is set, the period is passed over, and the
							// target-period check later becomes stricter.
							if( confirmIndex>=0 && confirmIndex<=period && completeIndex>=0 && period<=completeIndex 
                && shippedRec.PV[completeIndex]>0 && stockRec.PV[period]-shippedRec.PV[completeIndex] < item.MinZaik + requiredQty + allocQty )	lotShortage=true; 
							else
							{
								bool enough = true;
								// With ZaikKakunin on, stock must stay at or above allocQty +
								// MinZaik through checkEnd.
								if( period<=checkEnd && AppStartup.Network.ZaikKakunin )
								{ 
									for( int check=period; check<=checkEnd; check++ )
										if( stockRec.PV[check] < allocQty + item.MinZaik ) { enough=false; break; }
								}
								if( !enough ) continue;

								reservedRec.PV[period]	+= allocQty;  
								pendingList.PutSeikMemory(reservedRec);    
								// Stock taken at a period is gone from then on, so every later
								// period is lowered too.
								for( int rest=period; rest<=AppGlobals.MaxNoukiP; rest++ ) stockRec.PV[rest] -= allocQty;  
								pendingList.PutSeikMemory(stockRec);

								// A partial cover stores a copy holding allocQty at this period
								// under a bumped JEda, and the original keeps the remainder. A
								// JEda that is a multiple of edaStep logs, raises JEdaIncNum by 10
								// and ends through Err.Exit.
								if( line.HVol != allocQty ) 
								{
									WorkOrderItem	splitLine	= line.All;
									splitLine.OyaZaikoAri	= true;
									splitLine.HVol				=allocQty;
									splitLine.AHVol				=allocQty;
									splitLine.KVol				=allocQty;
									splitLine.ANDate			= AppStartup.Ui.GetDate(period);
									branchInc++;
									splitLine.JEda+=branchInc;
									if( splitLine.JEda%edaStep==0 ) 
									{
										AppStartup.Network.JEdaIncNum = AppStartup.Network.JEdaIncNum+10;
										AppStartup.Log.Write(1, string.Format(MessageTranslator.TransMsg(42116), AppStartup.Network.JEdaIncNum, AppStartup.Pipeline.JEdaIncNum.Title), MessageTranslator.TransMsg(1612)+line.Code, true);
										Err.Exit( MessageTranslator.TransMsg(42117)+"\r\n"+MessageTranslator.TransMsg(42118) );
									}
									StoreDelvLine(splitLine);
									UpdateDelvVolume(line, line.HVol - allocQty);
								} else { coveredByStock=true; return AppStartup.Ui.GetDate(period); }
							}
						}
					}
				}
			}
			else
			{
				leadEnd=AppStartup.Ui.CaleOiage(today, -item.Rate, SqlHelper.GetCaleNo(line.Bumo), true, false, false);
			}

      int targetIndex;
      int arrivalIndex=AppStartup.Ui.CaleFindNr(line.ANDate, -1, out found );
			// The target is the arrival period under skipStock; otherwise it is the later of
			// leadEnd+1 and arrival, capped at MaxNoukiP.
			if( skipStock )	targetIndex=arrivalIndex;
			else
			{
				targetIndex=leadEnd+1;
				targetIndex=AppStartup.Ui.Large(targetIndex,arrivalIndex);
				targetIndex=AppStartup.Ui.Small(targetIndex,AppGlobals.MaxNoukiP);
			}
			// Skips forward past periods where GetCDays is 0 on the line's calendar, stopping at
			// MaxNoukiP.
			for(	int calendar=SqlHelper.GetCaleNo(line.Bumo); AppStartup.Ui.GetCDays(calendar,targetIndex)==0 && targetIndex<AppGlobals.MaxNoukiP; targetIndex++ );  

			if(TextExtensions.In(item.DoSeiban,AppGlobals.f0_SeibanSet) && stockRec.PV[targetIndex] > 0)
			{
				// KVol becomes what stock cannot cover: AHVol 100 against stock 30 passes 70 to
				// LotMatomeMemory, while AHVol 30 gives 0. After a lot shortage this applies only
				// if stock net of shipping still covers AHVol before completion; otherwise KVol
				// keeps its value.
				if( !lotShortage || (completeIndex>=0 && targetIndex<completeIndex && stockRec.PV[targetIndex] - shippedRec.PV[completeIndex] >= line.AHVol) )
				{
					if( line.AHVol <= stockRec.PV[targetIndex] ) { line.KVol = 0; }
					else
					{
						decimal shortage	= line.AHVol - stockRec.PV[targetIndex];	
            line.KVol = SqlHelper.LotMatomeMemory(shortage, item, false);
					}
				}
			}
			// Planned supply KVol is added at the target. For f0 items, AHVol is reserved there
			// and stock from the target on shifts by KVol - AHVol; for example, KVol 0 and AHVol
			// 40 lowers it by 40.
			plannedRec.PV[targetIndex]	+= line.KVol;
			pendingList.PutSeikMemory(plannedRec);
			if( TextExtensions.In(item.DoSeiban,AppGlobals.f0_SeibanSet) )
			{
				reservedRec.PV[targetIndex]	+= line.AHVol;
				pendingList.PutSeikMemory(reservedRec);
				if(line.KVol != line.AHVol)
				{
					for( int period=targetIndex; period<=AppGlobals.MaxNoukiP; period++ )
						stockRec.PV[period] += (line.KVol - line.AHVol);
				}
				pendingList.PutSeikMemory(stockRec);
			}
			coveredByStock=false; return AppStartup.Ui.GetDate(targetIndex);
		}
		#endregion
	}
}
