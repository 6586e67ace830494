/*
 * Gives one form persistent per-user settings, with each property bound to a named entry in the
 * shared store taken from AppGlobals.CL. Each entry is keyed by the owning form's name, the
 * setting name and a section string ("Local", or "NONE" for the search setting). Most getters load
 * the value once into a nullable backing field and then serve it from that cache, so later changes
 * made in the store through other instances are not seen by this one. Setters update the cache and
 * then write through the store, tagging the write with AppGlobals.MyUserID. Reads do not pass that
 * ID. The fallback for CanInputAKubu depends on which known form owns these settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;

using AlneNix;

namespace Inventory
{
    public class FormUserSettings
    {
        private AlneNix.AppUtilities messageHelper = AlneNix.AppGlobals.UL;
        private AlneNix.FunctionCatalog flHelper = AlneNix.AppGlobals.FL;
        /// <summary>
        /// dbConnection is the store that every property reads and writes; the other two helper
        /// fields are not used by the code shown here.
        /// </summary>
        private AlneNix.ContStore dbConnection = AlneNix.AppGlobals.CL;
        /// <summary>
        /// First part of every setting key; the constructor fixes it, so one instance always
        /// addresses one form's settings.
        /// </summary>
        private string formName = "";
        public AlneNix.ConfigManager Backend;
        /// <summary>
        /// Passing null keys everything under "Unit". Otherwise the control must already sit on a
        /// form, because the Name of the result of FindForm() is read without a null check.
        /// </summary>
        public FormUserSettings(System.Windows.Forms.Control me)
        {
            if (me == null)
            {
                this.formName = "Unit";
            }
            else
            {
                this.formName = me.FindForm().Name;
            }

            // Backend is only assigned here and is exposed for callers; nothing in this class
            // reads it.
            this.Backend = AlneNix.AppGlobals.PP;
        }

        /// <summary>
        /// Lazy read-through, write-through pattern repeated by most properties below. The first
        /// get queries the store and caches the result, and later gets return the cache without a
        /// store call. A set replaces the cache and persists at once.
        /// </summary>
        public string UserOpe1
        {
            get
            {
                // A null backing field means "not loaded yet". If the store itself returns null,
                // the field stays null and the next get queries the store again. The fallback
                // argument here is AppGlobals.cNasiStr rather than the empty string used by the
                // caption, content and field settings.
                if (userOpe1 == null) userOpe1 = dbConnection.GetTxtPP(formName, "UserOpe1", "Local", AlneNix.AppGlobals.cNasiStr, AlneNix.AppGlobals.AttribType.prv);
                return userOpe1;
            }
            set
            {
                // The cache is assigned before the store write, so if SetTxt throws, this instance
                // still reports the new value while the store keeps the old one.
                userOpe1 = value;
                dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserOpe1", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        } private string userOpe1 = null;
        /// <summary>
        /// Same pattern and fallback as UserOpe1, under key "UserOpe2".
        /// </summary>
        public string UserOpe2
        {
            get
            {
                if (userOpe2 == null) userOpe2 = dbConnection.GetTxtPP(formName, "UserOpe2", "Local", AlneNix.AppGlobals.cNasiStr, AlneNix.AppGlobals.AttribType.prv);
                return userOpe2;
            }
            set
            {
                userOpe2 = value;
                dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserOpe2", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        } private string userOpe2 = null;
        /// <summary>
        /// Same pattern and fallback as UserOpe1, under key "UserOpe3".
        /// </summary>
        public string UserOpe3
        {
            get
            {
                if (userOpe3 == null) userOpe3 = dbConnection.GetTxtPP(formName, "UserOpe3", "Local", AlneNix.AppGlobals.cNasiStr, AlneNix.AppGlobals.AttribType.prv);
                return userOpe3;
            }
            set
            {
                userOpe3 = value;
                dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserOpe3", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        } private string userOpe3 = null;
        /// <summary>
        /// The caption, content and field settings below pass "" as the fallback argument and
        /// otherwise follow the same caching rules.
        /// </summary>
        public string UserCapt1
        {
            get { if (userCapt1 == null) userCapt1 = dbConnection.GetTxtPP(formName, "UserCapt1", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userCapt1; }
            set { userCapt1 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserCapt1", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userCapt1 = null;
        public string UserCapt2
        {
            get { if (userCapt2 == null) userCapt2 = dbConnection.GetTxtPP(formName, "UserCapt2", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userCapt2; }
            set { userCapt2 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserCapt2", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userCapt2 = null;
        public string UserCapt3
        {
            get { if (userCapt3 == null) userCapt3 = dbConnection.GetTxtPP(formName, "UserCapt3", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userCapt3; }
            set { userCapt3 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserCapt3", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userCapt3 = null;
        public string UserCont1
        {
            get { if (userCont1 == null) userCont1 = dbConnection.GetTxtPP(formName, "UserCont1", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userCont1; }
            set { userCont1 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserCont1", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userCont1 = null;
        public string UserCont2
        {
            get { if (userCont2 == null) userCont2 = dbConnection.GetTxtPP(formName, "UserCont2", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userCont2; }
            set { userCont2 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserCont2", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userCont2 = null;
        public string UserCont3
        {
            get { if (userCont3 == null) userCont3 = dbConnection.GetTxtPP(formName, "UserCont3", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userCont3; }
            set { userCont3 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserCont3", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userCont3 = null;
        public string UserField1
        {
            get { if (userField1 == null) userField1 = dbConnection.GetTxtPP(formName, "UserField1", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userField1; }
            set { userField1 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserField1", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userField1 = null;
        public string UserField2
        {
            get { if (userField2 == null) userField2 = dbConnection.GetTxtPP(formName, "UserField2", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userField2; }
            set { userField2 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserField2", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userField2 = null;
        public string UserField3
        {
            get { if (userField3 == null) userField3 = dbConnection.GetTxtPP(formName, "UserField3", "Local", "", AlneNix.AppGlobals.AttribType.prv); return userField3; }
            set { userField3 = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "UserField3", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string userField3 = null;
        /// <summary>
        /// Boolean settings use bool? backing fields so that null can mean "not loaded". The cast
        /// to bool runs after the load, so it throws only if GetBoolPP's result cannot fill the
        /// field. The fallback here is true.
        /// </summary>
        public bool CanTextRead
        {
            get { if (canTextRead == null) canTextRead = dbConnection.GetBoolPP(formName, "CanTextRead", "Local", true, AlneNix.AppGlobals.AttribType.prv); return (bool)canTextRead; }
            set { canTextRead = value; dbConnection.SetBool(AlneNix.AppGlobals.MyUserID, formName, "CanTextRead", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private bool? canTextRead = null;
        /// <summary>
        /// Fallback true, the same as CanTextRead.
        /// </summary>
        public bool CanTextWrite
        {
            get { if (canTextWrite == null) canTextWrite = dbConnection.GetBoolPP(formName, "CanTextWrite", "Local", true, AlneNix.AppGlobals.AttribType.prv); return (bool)canTextWrite; }
            set { canTextWrite = value; dbConnection.SetBool(AlneNix.AppGlobals.MyUserID, formName, "CanTextWrite", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private bool? canTextWrite = null;
        /// <summary>
        /// Unlike the two flags above, this one falls back to false.
        /// </summary>
        public bool GridSubReadOnly
        {
            get { if (gridSubReadOnly == null) gridSubReadOnly = dbConnection.GetBoolPP(formName, "GridSubReadOnly", "Local", false, AlneNix.AppGlobals.AttribType.prv); return (bool)gridSubReadOnly; }
            set { gridSubReadOnly = value; dbConnection.SetBool(AlneNix.AppGlobals.MyUserID, formName, "GridSubReadOnly", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private bool? gridSubReadOnly = null;
        /// <summary>
        /// This string holds a comma-separated list of single-letter kinds such as "I,J,K,L,M,N".
        /// </summary>
        public string CanInputAKubu
        {
            get {
                // A delegate is built on every get, but it is only invoked inside the cache-miss
                // branch, so the form lookup runs only when the value is loaded.
                Func<string> defaultKinds = new Func<string>(GetDefaultInputKinds);
                if (canInputAKubu == null) canInputAKubu = dbConnection.GetTxtPP(formName, "CanInputAKubu", "Local", defaultKinds.Invoke(), AlneNix.AppGlobals.AttribType.prv); return canInputAKubu; }
            set { canInputAKubu = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "CanInputAKubu", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string canInputAKubu = null;
        /// <summary>
        /// The three LastInput settings fall back to "".
        /// </summary>
        public string LastInputData
        {
            get { if (lastInputData == null) lastInputData = dbConnection.GetTxtPP(formName, "LastInputData", "Local", "", AlneNix.AppGlobals.AttribType.prv); return lastInputData; }
            set { lastInputData = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "LastInputData", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string lastInputData = null;
        public string LastInputAKubu
        {
            get { if (lastInputAKubu == null) lastInputAKubu = dbConnection.GetTxtPP(formName, "LastInputAKubu", "Local", "", AlneNix.AppGlobals.AttribType.prv); return lastInputAKubu; }
            set { lastInputAKubu = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "LastInputAKubu", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string lastInputAKubu = null;
        /// <summary>
        /// The store key keeps the underscore while the backing field drops it, so renaming either
        /// side does not affect the other.
        /// </summary>
        public string LastInputAKubu_AExpt
        {
            get { if (lastInputAKubuAExpt == null) lastInputAKubuAExpt = dbConnection.GetTxtPP(formName, "LastInputAKubu_AExpt", "Local", "", AlneNix.AppGlobals.AttribType.prv); return lastInputAKubuAExpt; }
            set { lastInputAKubuAExpt = value; dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "LastInputAKubu_AExpt", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private string lastInputAKubuAExpt = null;
        /// <summary>
        /// Fallback true.
        /// </summary>
        public bool DoRefresh
        {
            get { if (doRefresh == null) doRefresh = dbConnection.GetBoolPP(formName, "DoRefresh", "Local", true, AlneNix.AppGlobals.AttribType.prv); return (bool)doRefresh; }
            set { doRefresh = value; dbConnection.SetBool(AlneNix.AppGlobals.MyUserID, formName, "DoRefresh", "Local", value, AlneNix.AppGlobals.AttribType.prv); }
        } private bool? doRefresh = null;
        /// <summary>
        /// This property is not cached: every get queries the store, and set writes only to the
        /// store. It uses section "NONE", and its fallback is "1,1,FIELD," followed by
        /// AppGlobals.cPEQStr.
        /// </summary>
        public string SeachFormSettei { get { return dbConnection.GetTxtPP(formName, "SeachFormSettei", "NONE", "1,1,FIELD," + AlneNix.AppGlobals.cPEQStr, AlneNix.AppGlobals.AttribType.prv); }
            set { dbConnection.SetTxt(AlneNix.AppGlobals.MyUserID, formName, "SeachFormSettei", "NONE", value, AlneNix.AppGlobals.AttribType.prv); } }

        /// <summary>
        /// Matches formName against the Name of each form's static Frm instance, skipping any that
        /// are null, and the first match wins. For example, if formName equals
        /// ReceiptEntryForm.Frm.Name and none of the earlier forms match, the result is "S,V,X".
        /// </summary>
        private string GetDefaultInputKinds()
        {
            // InputForm, InputMainForm and ASingForm all yield the same list "I,J,K,L,M,N", so
            // their order among themselves does not change the result.
            if (InputForm.Frm != null && this.formName == InputForm.Frm.Name)
            {
                return "I,J,K,L,M,N";
            }
            if (InputMainForm.Frm != null && this.formName == InputMainForm.Frm.Name)
            {
                return "I,J,K,L,M,N";
            }
            if (ASingForm.Frm != null && this.formName == ASingForm.Frm.Name)
            {
                return "I,J,K,L,M,N";
            }
            // TabbedListForm is the only form shown that yields "C,H".
            if (TabbedListForm.Frm != null && this.formName == TabbedListForm.Frm.Name)
            {
                return "C,H";
            }
            if (ReceiptEntryForm.Frm != null && this.formName == ReceiptEntryForm.Frm.Name)
            {
                return "S,V,X";
            }
            // Reached for "Unit", for unlisted forms, and whenever the matching form's Frm is
            // null. The cached default then becomes an empty list.
            return "";
        }
    }
}
