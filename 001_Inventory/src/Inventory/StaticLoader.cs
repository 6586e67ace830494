/*
 * Holds shared static state: wrappers built from AppGlobals tables, an ErrorTracker and a
 * FormHelpers instance. Each construction creates a new FormHelpers and sets IsLoaded. While
 * IsSclambled is true, it also replaces every entry of the three FormHelpers lists with the result
 * of AppUtilities.MakeNewWord.
 */
using System;
using AlneNix;
using DD = System.Double;

namespace Inventory
{
    public class StaticLoader {

	public static bool IsLoaded = false;
	public static bool IsSclambled = true;
	public static ErrorTracker ErrF = new ErrorTracker();

	public static TransactionWrapper GlobalLabels = new TransactionWrapper(AppGlobals.GL);

	public static TransactionWrapper ReleaseLabels = new TransactionWrapper(AppGlobals.RLX);

	public static TransactionWrapper ControlLabels = new TransactionWrapper(AppGlobals.CL);

	public static TransactionWrapper LongLabels = new TransactionWrapper(AppGlobals.LL);
	public static FormHelpers MainLibrary;

	public StaticLoader() {
		// Each step has its own try with an empty catch, so a failure is dropped and the next step
		// still runs.
		try {
			MainLibrary = new FormHelpers();
		} catch (Exception ErrEx) {

		}

		try {
			IsLoaded = true;
		} catch (Exception ErrEx) {

		}

		try {
		    // IsSclambled is never cleared here, so building another StaticLoader sends the
		    // already converted entries through MakeNewWord again.
		    if (IsSclambled) {
			for (Int32 intI = 0; intI < FormHelpers.X00KeishouMotoList.Count; intI++) {
			    FormHelpers.X00KeishouMotoList[intI] = AppUtilities.MakeNewWord(FormHelpers.X00KeishouMotoList[intI], null);
			}
			for (Int32 intI = 0; intI < FormHelpers.M00KeishouMotoList.Count; intI++) {
			    FormHelpers.M00KeishouMotoList[intI] = AppUtilities.MakeNewWord(FormHelpers.M00KeishouMotoList[intI], null);
			}
			for (Int32 intI = 0; intI < FormHelpers.E00KeishouMotoList.Count; intI++) {
			    FormHelpers.E00KeishouMotoList[intI] = AppUtilities.MakeNewWord(FormHelpers.E00KeishouMotoList[intI], null);
			}
		    }
		} catch (Exception ErrEx) {

		}

	}

    }

}
