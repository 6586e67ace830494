/*
 * Holds eight public DockablePanel fields on TemplatePage, a DockContent from the WeifenLuo
 * docking library; each field stays null until some code assigns it.
 */
namespace Inventory
{
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The movable panels of a template screen.
    /// </summary>
    public partial class TemplatePage : DockContent
    {
        public DockablePanel DPanelSQL;
        public DockablePanel DPnlTrans;
        public DockablePanel DPnlTxMessage;
        public DockablePanel DPnlJyoku;
        public DockablePanel DPnlIkkatu;
        public DockablePanel DPnlCale;
        public DockablePanel DPnl10Key;
        public DockablePanel DPnlSort;
    }
}
