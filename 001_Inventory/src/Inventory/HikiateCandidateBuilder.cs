/*
 * Walks a tree of item nodes to build an OR-joined SQL filter of Hikiate candidates, highlights
 * grid rows, and writes Hikiate records. CandidateCollector keeps ItemCount and CandidateSql
 * across calls and descends through its OnChildNode callback, so one collector spans a whole
 * traversal. HikiateRecordWriter fills one reused Record from Slip and TargetSlip, passes it
 * through SetNaiyouHiki, gives it an HID and inserts it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    public partial class HikiateCandidateBuilder : TemplatePage
    {
	    public static Type ThisType = typeof(HikiateCandidateBuilder);

	    /// <summary>
	    /// Returns true only if some ancestor of jeo, other than the tree root, has DoSeiban 4; a
	    /// node directly under the root returns false.
	    /// </summary>
	    bool bx(TreeNode jeo)
	    {
		    bool cc=false;
		    while(cc==false && jeo.Parent!=null){
			    jeo=jeo.Parent;
			    string cf=MTV.GetCodeFromNode(jeo);
			    int bb=MTV.GetDoSeibanFromNode(jeo);
			    cc=new int[]{4}.Contains(bb) && jeo.Parent!=null;
		    }
		    return cc;
	    }

	    private sealed class CandidateCollector
	    {
		    public HikiateCandidateBuilder Owner;
		    public int ItemCount;
		    public int CaleNo;
		    public string HikiateDate;
		    public string BaseDate;
		    public string NDateFilter;
		    public string CandidateSql;
		    /// <summary>
		    /// Collect calls this for each child, passing the current node's kouki, so it must be
		    /// set before a node with children is visited.
		    /// </summary>
		    public Action<TreeNode, decimal> OnChildNode;

		    internal void Collect(TreeNode node, decimal kouki)
		    {
			    // Only nodes whose DoSeiban value is in fbs_SeibanSet count toward the limit and
			    // add a clause.
			    if(TextExtensions.In(Owner.MTV.GetDoSeibanFromNode(node), AppGlobals.fbs_SeibanSet)){
				    ItemCount++;
				    CaleNo=Owner.LL.GetCaleNo(Owner.LL.GetMainBumo(Owner.MTV.GetCodeFromNode(node)));
				    HikiateDate=Owner.Utility.OiageDate(BaseDate, kouki, CaleNo);
				    // With HikiateAfterNDate on, no NDATE bound is added, so slips due after
				    // HikiateDate also qualify.
				    if(Owner.NN.HikiateAfterNDate){
					    NDateFilter="";
				    }else{
					    NDateFilter=" and s.NDATE<=" + Owner.LL.MojiIns(HikiateDate);
				    }
				    string code=Owner.MTV.GetCodeFromNode(node);
				    // A non-root DoSeiban 4 node requires a non-null lp.SEIBAN and
				    // se.KVOL>se.HVOL; other nodes compare s.KVOL0 with s.HVOL.
				    if(TextExtensions.In(Owner.MTV.GetDoSeibanFromNode(node), new int[]{4}) && node.Parent!=null){
					    CandidateSql=CandidateSql + " or " + Owner.LL.SetKakko("s.CODE=" + Owner.LL.MojiIns(code) + NDateFilter + " and " + Owner.LL.IsNotNull("lp.SEIBAN", false) + " and se.KVOL>se.HVOL ");
				    }else{
					    CandidateSql+=Owner.LL.OrPlus(Owner.LL.SetKakko(" s.CODE=" + Owner.LL.MojiIns(code) + NDateFilter + " and s.KVOL0>s.HVOL"));
				    }
			    }
			    // The call that reaches the limit shows the message; enclosing child loops then
			    // stop silently at the check inside the loop.
			    if(ItemCount>=Owner.NN.MaxHikiateKouhoItem){
				    string msg=Owner.Utility.MakeSetteiMsg(MessageTranslator.TransMsg(37971), AppGlobals.PP.MaxHikiateKouhoItem, true, true) + "\r\n" + MessageTranslator.TransMsg(37972);
				    Owner.Utility.MsgS(msg, null, null);
				    return;
			    }
			    // A non-root DoSeiban 4 node adds only its own clause, and its children are not
			    // visited.
			    if(TextExtensions.NotIn(Owner.MTV.GetDoSeibanFromNode(node), new int[]{4}) || node.Parent==null){
				    foreach(TreeNode child in node.Nodes){
					    if(ItemCount>=Owner.NN.MaxHikiateKouhoItem){
						    return;
					    }
					    OnChildNode(child, Owner.MTV.GetKoukiFromNode(node));
				    }
			    }
		    }
	    }

	    private sealed class RowHighlighter
	    {
		    public ItemGrid Grid;

		    /// <summary>
		    /// rowIndex must be a valid index into Grid.Rows.
		    /// </summary>
		    internal void HighlightRow(int rowIndex)
		    {
			    Grid.Rows[rowIndex].DefaultCellStyle.BackColor=AppGlobals.BGray1;
		    }
	    }

	    private sealed class HikiateRecordWriter
	    {
		    public THikiRc Record;
		    public HikiateCandidateBuilder Owner;
		    public TSlipRc Slip;
		    public TSlipRc TargetSlip;
		    public HikiTable HikiateTable;
		    public TItemMemoryRc ItemMemory;

		    internal void WriteRecordWithFmrp(TPrtsMemoryRc parts, TItemMemoryRc item)
		    {
			    // Record is reused between writes, so clearing it keeps earlier field values from
			    // carrying over.
			    Record.Clear();
			    Owner.LL.GetOyak(Slip.Code);
			    Record.OyaCode=Slip.Code;
			    // Unlike WriteRecord, AddFMRPSlip makes KVol come from TargetSlip.HVol instead of
			    // KVol.
			    if(Owner.NN.AddFMRPSlip){
				    Record.KVol=TargetSlip.HVol;
			    }else{
				    Record.KVol=TargetSlip.KVol;
			    }
			    Record.WCode=Slip.WCode;
			    Record.POrder=Slip.POrder;
			    Record.PEda=Slip.PEda;
			    Record.Hand=0;
			    Record.NDate=Slip.NDate;
			    Record.Code=TargetSlip.Code;
			    // The Seiban is copied before SetNaiyouHiki only when the item's DoSeiban is 0 and
			    // the slip's DoSeiban is in fbs_SeibanSet.
			    if(item.DoSeiban==0 && TextExtensions.In(Slip.DoSeiban, AppGlobals.fbs_SeibanSet)){
				    Record.Seiban=Slip.Seiban;
				    Record.BEda=Slip.BEda;
			    }
			    // Record is replaced by the returned value, and item is passed by ref.
			    Record=Owner.mqc.SetNaiyouHiki(TargetSlip.Code, TargetSlip.Bumo, false, false, parts, Slip, Slip.Note, "", Record, ref item, false, -1m, -1m, 0);
			    // These assignments run after SetNaiyouHiki, so they take precedence over whatever
			    // it set in these fields.
			    if(Owner.NN.AddFMRPSlip){
				    Record.Seiban=Slip.Seiban;
				    Record.BEda=Slip.BEda;
				    Record.iPOrder=TargetSlip.POrder;
				    Record.iEda=TargetSlip.PEda;
			    }
			    // The HID is taken just before the insert.
			    Record.HID=Owner.CL.GetMaxID(AppGlobals.HikiTbl);
			    HikiateTable.Insert(Record, TDMode.New, true, true, false);
			    Owner.mqc.SetHikiWCode(Slip, ItemMemory);
		    }

		    internal void WriteRecord(TPrtsMemoryRc parts, TItemMemoryRc item)
		    {
			    Record.Clear();
			    Owner.LL.GetOyak(Slip.Code);
			    Record.OyaCode=Slip.Code;
			    Record.KVol=TargetSlip.KVol;
			    Record.WCode=Slip.WCode;
			    Record.POrder=Slip.POrder;
			    Record.PEda=Slip.PEda;
			    Record.Hand=0;
			    Record.NDate=Slip.NDate;
			    Record.Code=TargetSlip.Code;
			    Record=Owner.mqc.SetNaiyouHiki(TargetSlip.Code, TargetSlip.Bumo, false, false, parts, Slip, Slip.Note, "", Record, ref item, false, -1m, -1m, 0);
			    Record.HID=Owner.CL.GetMaxID(AppGlobals.HikiTbl);
			    HikiateTable.Insert(Record, TDMode.New, true, true, false);
			    Owner.mqc.SetHikiWCode(Slip, ItemMemory);
		    }
	    }
    }
}
