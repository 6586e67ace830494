/*
 * Adds to FieldDefinitionForm a Type handle for the class and a struct that pairs an integer, a
 * FuncItem and a flag.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
namespace OrderEntry
{
    public partial class FieldDefinitionForm : BaseDockForm2
    {
        public static Type ClassType = typeof(OrderEntry.FieldDefinitionForm);
        public struct TTblGNum
        {
            public int gnum;
            public AlneNix.FuncItem FieldConfig;
            public bool IsUserForm;
        }
    }
}
