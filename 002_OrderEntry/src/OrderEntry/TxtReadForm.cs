using System;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 転送取込 (fcETranTxtRead): the text read in transfer mode. TextReadForm does the work and
    /// switches to transfer mode where it finds itself to be this class (transfer folder, "Trn"
    /// prefix), as TextExportForm does for TextWriteForm.
    /// </summary>
    public class TxtReadForm : TextReadForm
    {
        public new static TxtReadForm Instance;
        public static Type FormType = typeof(TxtReadForm);

        public TxtReadForm()
        {
            this.Name = "ETranTxtRead";
        }
    }
}
