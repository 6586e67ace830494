/*
 * Forwards error-tracking calls to the shared AppGlobals.Err object. Return, End and EndF first
 * call StaticLoader.MainLibrary.ShowLogVw_ShiboriErr. BeginF and EndF bracket a run: BeginF zeroes
 * AppGlobals.Log.ErrLogCount and sets Err.IsRenzoku, and EndF clears it again, so they are called
 * in that order.
 */
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    public class ErrorTracker 
    {
        public void Return(ErrorHandler ERR=null)
        {
            // With no handler passed, the shared AppGlobals.Err is the one that gets returned.
            if(ERR==null)
            {
                ERR = AppGlobals.Err;
            }
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            ERR.Return();
        }

        public void Begin(string PName)
        {
            AppGlobals.Err.Begin(PName);
        }

        public void End(string PName)
        {
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
            AppGlobals.Err.End(PName);
        }

        public void BeginF()
        {
            // A count left above zero from earlier work is reported in a message box first; the
            // reset on the next lines happens either way.
            if (AppGlobals.Log.ErrLogCount > 0)
            {
                AppGlobals.UL.MsgS("ttf.ErrF.Begin de ErrLogCount ga nokottemasita\r\nErrLogCount>0 ni natta syori no saigo de ttf.ULF.ShowLogVw_ShiboriErr() wo yobu youni site kudasai");

            }
            AppGlobals.Log.ErrLogCount = 0;
            AppGlobals.Err.IsRenzoku = true;
        }

        public void EndF()
        {
            AppGlobals.Err.IsRenzoku = false;
            StaticLoader.MainLibrary.ShowLogVw_ShiboriErr();
        }

        public void BeginLoop()
        {
            AppGlobals.Err.BeginLoop();
        }

        public void EndLoop(string msg="")
        {
            AppGlobals.Err.EndLoop(msg);
        }
    }
}
