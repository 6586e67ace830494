/*
 * A check box whose Checked value is data-bound to the field named in _PropertyName, and whose
 * clicks are recorded through the shared form manager's WriteMacro. ReadPos is the entry point: it
 * skips names that lack the separator and calls Do_UseBinding while AppGlobals.SkipWriteingMacro
 * is set. Do_UseBinding picks the binding source: the network binding if it holds the name,
 * otherwise the host form's own source. Reading _PropertyName paints the box red while the
 * separator is missing. Ticking the box sets every sibling check box with the same AccessibleName
 * to the opposite state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry;

public class BindingCheckBox : CheckBox
{
  /// <summary>
  /// Assigned only by Do_UseBinding, from whichever source claims the property name.
  /// </summary>
  private BindingSource bindingSource;

  /// <summary>
  /// Records that the _PropertyName getter itself turned the box red, so the getter only undoes its
  /// own red and not a red set elsewhere.
  /// </summary>
  private bool isMarkedRed;

  private IContainer components;

  protected AppUtilities Messages = AppStartup.Ui;

  private string propertyName = "";

  private string separator = "/";

  private bool useSSBinding = true;

  public BindingCheckBox()
  {
    InitializeComponent();
    Click += BindingCheckBox_Click;
  }

  private void BindingCheckBox_Click(object sender, EventArgs e)
  {
    SharedState.Vocabulary.WriteMacro(this, true);
  }

  /// <summary>
  /// True when TextExtensions.Pos finds no match for the separator in the property name.
  /// </summary>
  private bool LacksSeparator
  {
    get
    {
      return TextExtensions.Pos(propertyName, separator) == 0;
    }
  }

  [DefaultValue("/")]
  public string _PropertyName
  {
    // Every read also updates the warning colour, so the box turns red as soon as a name without
    // the separator is read.
    get
    {
      if (LacksSeparator)
      {
        if (!isMarkedRed)
        {
          BackColor = Color.Red;
          isMarkedRed = true;
        }
      }
      else if (BackColor == Color.Red && isMarkedRed)
      {
        BackColor = Color.Transparent;
        isMarkedRed = false;
      }
      return propertyName;
    }
    set
    {
      propertyName = value;
    }
  }

  public string _Text
  {
    get
    {
      return Text;
    }
    set
    {
      Text = value;
    }
  }

  public void WritePos()
  {
  }

  /// <summary>
  /// Returns at once if a binding exists, so repeated calls never add a second "Checked" binding.
  /// </summary>
  public void Do_UseBinding()
  {
    if (DataBindings.Count != 0)
    {
      return;
    }
    if (AppStartup.Network.Contains(_PropertyName))
    {
      bindingSource = AppStartup.NetworkBinding;
    }
    else if (FindForm() is DataEntryForm)
    {
      bindingSource = ((DataEntryForm)(object)FindForm()).SourceBinding;
    }
    else if (FindForm() is BaseDockForm)
    {
      bindingSource = ((BaseDockForm)(object)FindForm()).DataBinder;
    }
    else if (FindForm() is BaseDockForm2)
    {
      bindingSource = ((BaseDockForm2)(object)FindForm()).DataBinder;
    }
    else
    {
      // The rewritten name is stored back into the property, so later reads and the binding below
      // use it.
      _PropertyName = AppUtilities.MakeNewWord(_PropertyName, null);
      if (AppStartup.Network.Contains(_PropertyName))
      {
        bindingSource = AppStartup.NetworkBinding;
      }
    }
    // OnPropertyChanged pushes each toggle to the source at once rather than on validation.
    DataBindings.Add("Checked", bindingSource, _PropertyName, formattingEnabled: true, DataSourceUpdateMode.OnPropertyChanged);
  }

  public void ReadPos()
  {
    try
    {
      if (DataBindings.Count > 0)
      {
        return;
      }
      if (TextExtensions.isNull(_PropertyName) && _UseSSBinding)
      {
        Messages.MsgS(MessageTranslator.TransMsg(29052) + "\r\nFormName=" + FindForm().Name + " PearentName=" + Parent.Name + " Name=" + Name);
      }
      else
      {
        if (LacksSeparator)
        {
          return;
        }
        if (_UseSSBinding)
        {
          // The finally block clears the flag even if binding throws.
          AppGlobals.SkipWriteingMacro = true;
          try
          {
            Do_UseBinding();
          }
          finally
          {
            AppGlobals.SkipWriteingMacro = false;
          }
        }
      }
    }
    catch (Exception ex)
    {
      // Any failure is shown in the error dialog rather than thrown to the caller.
      AppStartup.Err.Show(MessageTranslator.TransMsg(29053), ex);
    }
  }

  [DefaultValue(true)]
  public bool _UseSSBinding
  {
    get
    {
      // With no property name, binding is reported off whatever the stored flag says.
      if (TextExtensions.isNull(_PropertyName))
      {
        return false;
      }
      return useSSBinding;
    }
    set
    {
      useSSBinding = value;
    }
  }

  /// <summary>
  /// Example: A and B share an AccessibleName and A is ticked, so B is set unchecked. If B is also
  /// a BindingCheckBox, its handler sets A to true, which A already is, so no further event fires.
  /// </summary>
  private void BindingCheckBox_CheckedChanged(object sender, EventArgs e)
  {
    if (DesignMode || TextExtensions.isNull(AccessibleName))
    {
      return;
    }
    foreach (Control control in Parent.Controls)
    {
      if (control == this || !(control.AccessibleName == AccessibleName) || !(control is CheckBox checkBox))
      {
        continue;
      }
      ((CheckBox)checkBox).Checked = !Checked;
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    components = new System.ComponentModel.Container();
    SuspendLayout();
    CheckedChanged += BindingCheckBox_CheckedChanged;
    ResumeLayout(performLayout: false);
  }
}
