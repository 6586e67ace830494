// Stand-in for VS2005Theme of the DockPanelSuite.ThemeVS2005 package (not served). DockPanelSuite
// 3.x shows a DockContent only when DockPanel.Theme has a colour palette, and the library itself
// holds just its plain default theme, which has none. Drawing the Visual Studio look is a
// renderer's work, so this theme is that plain one made usable: the library's own default parts
// (panes, splitters, dock windows, float windows, indicators; tab strips and captions draw
// nothing) and a palette left at its empty colours.
namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2005Theme : ThemeBase
    {
        public VS2005Theme()
        {
            ColorPalette = new DockPanelColorPalette(new EmptyPalette());
            // A new dock panel carries the library's default theme: its parts are taken over.
            using (DockPanel panel = new DockPanel())
            {
                DockPanelExtender plain = panel.Theme.Extender;
                Extender.AutoHideStripFactory = plain.AutoHideStripFactory;
                Extender.AutoHideWindowFactory = plain.AutoHideWindowFactory;
                Extender.WindowSplitterControlFactory = plain.WindowSplitterControlFactory;
                Extender.DockWindowFactory = plain.DockWindowFactory;
                Extender.DockPaneSplitterControlFactory = plain.DockPaneSplitterControlFactory;
                Extender.DockPaneCaptionFactory = plain.DockPaneCaptionFactory;
                Extender.DockPaneStripFactory = plain.DockPaneStripFactory;
                Extender.PaneIndicatorFactory = plain.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = plain.PanelIndicatorFactory;
                Extender.DockOutlineFactory = plain.DockOutlineFactory;
                Extender.DockIndicatorFactory = plain.DockIndicatorFactory;
            }
        }

        private class EmptyPalette : IPaletteFactory
        {
            public void Initialize(DockPanelColorPalette palette)
            {
            }
        }
    }
}
