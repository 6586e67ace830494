/*
 * Holds one choice: a value of any type, paired with display text and a description.
 */
namespace AlneNix
{
    public class ChoiceItem
    {
        public object InpuVal;
        public string ShowVal;
        public string Description;
        /// <summary>
        /// Leaves all three fields null.
        /// </summary>
        public ChoiceItem()
        {
        }
        public ChoiceItem(object inputVal, string showVal = "", string description = "")
        {
            InpuVal = inputVal;
            ShowVal = showVal;
            Description = description;
        }
    }
}
