using System;

namespace AlneNix
{
    
    public partial class DataRowEditor
    {
        #region Properties

        public decimal SouTime
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["SOUTIME"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["SOUTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SouTime", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["SOUTIME"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["SOUTIME"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SouTime", e, false,false);
                }
            }
        }

        public decimal ATime
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["ATIME"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["ATIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ATime", e,false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["ATIME"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["ATIME"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
        errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ATime", e, false,false);
                }
            }
        }

        public Int32 TradeId
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TID"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["TID"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TID", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["TID"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["TID"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TID", e,false,false);
                }
            }
        }

        public String VCode
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["VCODE"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["VCODE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "VCode", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["VCODE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["VCODE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "VCode", e, false,false);
                }
            }
        }

        public String MakerName
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["MAKERNAME"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["MAKERNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "MakerName", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["MAKERNAME"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["MAKERNAME"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "MakerName", e, false,false);
                }
            }
        }

        public String TDate
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TDATE"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["TDATE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TDate", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["TDATE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["TDATE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TDate", e, false,false);
                }
            }
        }

        public decimal TradeVolume
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TVOL"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["TVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TVol", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["TVOL"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["TVOL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
        errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TVol", e, false,false);
                }
            }
        }

        public Int32 TEMA
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TEMA"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["TEMA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TEMA", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["TEMA"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["TEMA"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TEMA", e, false,false);
                }
            }
        }

        public decimal SPrice
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["SPRICE"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["SPRICE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SPrice", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["SPRICE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["SPRICE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SPrice", e, false,false);
                }
            }
        }

        public decimal Price
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["PRICE"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["PRICE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Price", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["PRICE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["PRICE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Price", e, false,false);
                }
            }
        }

        public decimal TaxRate
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TAXRATE"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["TAXRATE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TaxRate", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["TAXRATE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["TAXRATE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TaxRate", e, false,false);
                }
            }
        }

        public Int32 TaxClass
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TAXKUBU"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["TAXKUBU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TaxKubu", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["TAXKUBU"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["TAXKUBU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TaxKubu", e, false,false);
                }
            }
        }

        public decimal APrice
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["APRICE"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["APRICE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "APrice", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["APRICE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["APRICE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "APrice", e, false,false);
                }
            }
        }

        public String DivisionClass
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["DKUBU"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["DKUBU"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "DKubu", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["DKUBU"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["DKUBU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "DKubu", e, false,false);
                }
            }
        }

        public String POrder
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["PORDER"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["PORDER"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "POrder", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["PORDER"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["PORDER"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "POrder", e, false,false);
                }
            }
        }

        public Int32 Portion
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BUN"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["BUN"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Bun", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["BUN"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["BUN"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Bun", e, false,false);
                }
            }
        }

        public String SkyOrder
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["SKYORDER"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["SKYORDER"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SKYORDER", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["SKYORDER"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["SKYORDER"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SKYORDER", e, false,false);
                }
            }
        }

        public Int32 SkyEdition
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["SKYEDA"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["SKYEDA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SKYEDA", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["SKYEDA"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["SKYEDA"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SKYEDA", e, false,false);
                }
            }
        }

        public String AccountClass
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["AKUBU"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["AKUBU"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "AKubu", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["AKUBU"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["AKUBU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "AKubu", e, false,false);
                }
            }
        }

        public String AccountClass2
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["AKUBU2"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["AKUBU2"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "AKubu2", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["AKUBU2"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["AKUBU2"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "AKubu2", e, false,false);
                }
            }
        }

        public decimal UnitPrice
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["JITU"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["JITU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Jitu", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["JITU"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["JITU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Jitu", e, false,false);
                }
            }
        }

        public decimal OriginalUnitPrice
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["JITU0"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["JITU0"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Jitu0", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["JITU0"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["JITU0"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Jitu0", e, false,false);
                }
            }
        }

        public decimal FuryouVol
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["FURYOUVOL"] is DBNull)
                        return 0;
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["FURYOUVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "FuryouVol", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["FURYOUVOL"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["FURYOUVOL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "FuryouVol", e, false,false);
                }
            }
        }

        public String Moto
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["MOTO"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["MOTO"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Moto", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["MOTO"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["MOTO"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Moto", e, false,false);
                }
            }
        }

        public Int32 MovingAverage
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["EMA"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["EMA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Ema", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["EMA"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["EMA"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Ema", e, false,false);
                }
            }
        }

        public Int32 MovingAverage2
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["Ema2"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["Ema2"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Ema2", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["Ema2"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["Ema2"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Ema2", e, false,false);
                }
            }
        }

        public Int32 BunkatuH
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BunkatuH"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["BunkatuH"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BunkatuH", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["BunkatuH"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["BunkatuH"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BunkatuH", e, false,false);
                }
            }
        }

        public String PDate
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["PDATE"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["PDATE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "PDate", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["PDATE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["PDATE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "PDate", e, false,false);
                }
            }
        }

        public Int32 Hand
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HAND"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["HAND"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Hand", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["HAND"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["HAND"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Hand", e, false,false);
                }
            }
        }

        public String ODate
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["ODATE"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["ODATE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ODate", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["ODATE"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["ODATE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ODate", e, false,false);
                }
            }
        }

        public Int32 WAtrn
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["WATRN"] is DBNull)
                        return 0;
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["WATRN"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WAtrn", e, false,false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["WATRN"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["WATRN"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WAtrn", e, false,false);
                }
            }
        }

        public String ApproveKey
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["APPROVEKEY"] is DBNull)
                        return "";
                    return this.Table.Rows[this.CurrentIndex]["APPROVEKEY"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ApproveKey", e, false,false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode) this.NewAddRow["APPROVEKEY"] = value;
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["APPROVEKEY"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ApproveKey", e, false,false);
                }
            }
        }



        #endregion Properties 
    }
}
