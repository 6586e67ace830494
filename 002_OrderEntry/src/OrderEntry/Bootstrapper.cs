/*
 * Constructing a Bootstrapper creates a SharedState, whose constructor fills shared static fields:
 * it creates the FormManager, sets IsLoaded, and, while IsSclambled is true, replaces every entry
 * of three static FormManager lists with the result of AppUtilities.MakeNewWord. ErrF and the four
 * TransactionGuard fields are static initializers, so each is built before the first constructor
 * body runs, wrapping one AppStartup store. Each constructor step sits in its own try with an
 * empty catch, so a failure is swallowed and the next step still runs.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class Bootstrapper
    {
        public Bootstrapper()
        {
            // The instance is discarded; only its constructor's effects on the static fields are
            // kept.
            new SharedState();
        }
    }

    public class SharedState
    {
        public static bool IsLoaded = false;
        public static bool IsSclambled = true;
        public static FormManager Vocabulary;
        public static ErrorGuard ErrF = new ErrorGuard();
        
        public static TransactionGuard GeneralLabels = new TransactionGuard(AppStartup.GeneralDb);
        public static TransactionGuard RegionLabels = new TransactionGuard(AppStartup.ReportDb);
        public static TransactionGuard CommonLabels = new TransactionGuard(AppStartup.ClientDb);
        public static TransactionGuard LocalLabels = new TransactionGuard(AppStartup.LedgerDb);
        public SharedState()
        {
            try
            {
                Vocabulary = new FormManager();
            }
            catch (Exception)
            {
            }

            try
            {
                IsLoaded = true;
            }
            catch (Exception)
            {
            }

            try
            {
                // The lists are rewritten in place, each entry passed with a null second argument;
                // each new SharedState repeats this pass on the lists' current contents.
                if (IsSclambled)
                {
                    for (int i = 0; i < FormManager.X00KeishouMotoList.Count; i++)
                    {
                        FormManager.X00KeishouMotoList[i] = AppUtilities.MakeNewWord(FormManager.X00KeishouMotoList[i], null);
                    }
                    for (int i = 0; i < FormManager.M00KeishouMotoList.Count; i++)
                    {
                        FormManager.M00KeishouMotoList[i] = AppUtilities.MakeNewWord(FormManager.M00KeishouMotoList[i], null);
                    }
                    for (int i = 0; i < FormManager.E00KeishouMotoList.Count; i++)
                    {
                        FormManager.E00KeishouMotoList[i] = AppUtilities.MakeNewWord(FormManager.E00KeishouMotoList[i], null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
