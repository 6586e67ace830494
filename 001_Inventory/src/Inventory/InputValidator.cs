/*
 * Checks a raw input value against a ConfigItem's numeric limits. The parse type comes from the
 * runtime type of the item's DefVal: int, double or decimal, or decimal when DefVal is a string
 * and Entry is "Gosa". Results come back only through the MinError, MaxError and NumError flags,
 * and the method returns true on every path. An InpMax of zero means no upper limit, while InpMin
 * is always checked.
 */
using System;
using System.Windows.Forms;
using AlneNix;


using DD = System.Double;

namespace Inventory {
    class InputValidator {

	/// <summary>
	/// These four are taken from AppGlobals when the validator is created.
	/// </summary>
	public InventoryCalculator LabelSet = AppGlobals.LL;
	public AppUtilities Converter = AppGlobals.UL;
	public ContStore CodeLabels = AppGlobals.CL;
	private MemoryCache ModuleList = AppGlobals.ML;
	private AppSettings BaseClass;

	public InputValidator(AppSettings Base) {
		BaseClass = Base;
	}

	/// <summary>
	/// Example for an int item with InpMin 1 and InpMax 0: "5" sets no flag, "0" sets MinError and
	/// "x" sets NumError. A parse failure skips the limit checks, so NumError never comes with the
	/// other flags.
	/// </summary>
	public bool ValidateInput(ConfigItem InputControl, object value, out bool MinError, out bool MaxError, out bool NumError, ref string[] strTrigData) {
		bool ret = true;
		MinError = false;
		MaxError = false;
		NumError = false;


		if (InputControl.DefVal is int) {

			int tmpValue;
			if (int.TryParse(Converter.ConvS(value, false), out tmpValue)) {

				//--  min val
				if (InputControl.InpMin > Converter.ConvI(value)) {

					MinError = true;
				}

				//-- max val
				if (InputControl.InpMax != 0 && Converter.ConvI(value) > InputControl.InpMax) {

					MaxError = true;
					return ret;
				}
			} else {
				NumError = true;
				return ret;
			}

		} else if (InputControl.DefVal is DD) {

			DD tmpValue;
			if (DD.TryParse(Converter.ConvS(value, false), out tmpValue)) {

				//--  min val
				if (InputControl.InpMin > Converter.ConvDbl(value)) {

					MinError = true;
				}

				//-- max val
				if (InputControl.InpMax != 0 && Converter.ConvDbl(value) > InputControl.InpMax) {

					MaxError = true;
					return ret;
				}
			} else {
				NumError = true;
				return ret;
			}

		} else if (InputControl.DefVal is decimal) {
			decimal tmpValue;
			if (decimal.TryParse(Converter.ConvS(value, false), out tmpValue)) {

				//--  min val
				if (((decimal) InputControl.InpMin) > Converter.ConvD(value)) {

					MinError = true;
				}

				//-- max val
				if (InputControl.InpMax != 0 && Converter.ConvD(value) > ((decimal) InputControl.InpMax)) {

					MaxError = true;
					return ret;
				}
			} else {
				NumError = true;
				return ret;
			}

		} else if (InputControl.DefVal is string) {
			if (InputControl.Entry == "Gosa") {

				decimal tmpValue;
				if (decimal.TryParse(Converter.ConvS(value, false), out tmpValue)) {

					//--  min val
					if (((decimal) InputControl.InpMin) > tmpValue) {

						MinError = true;
					}

					//-- max val
					if (InputControl.InpMax != 0 && tmpValue > ((decimal) InputControl.InpMax)) {

						MaxError = true;
						return ret;
					}
				} else {
					NumError = true;
				}

			}

		}



		return ret;


	}

    }

}
