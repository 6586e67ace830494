/*
 * Holds one boolean per purchasable option. Each flag is filled by asking
 * AppStartup.Sessions.Bought about its matching AppStartup.FileLib option code, when an instance
 * is built and again whenever Reset is called.
 */
namespace AlneNix {
    /// <summary>
    /// オプションの状態の表現クラス
    /// クラスに持たせた方が統合しやすい
    /// </summary>
    public class OptionFlags {
        /// <summary>
        /// These false initializers are overwritten by the constructor's call to Reset.
        /// </summary>
        public bool FMRP = false;
        public bool SetSeisan = false;
        public bool Heijyun = false;
        public bool MultiLocation = false;
        public bool BumoGant = false;
        public bool Haraidasi = false;
        public bool Koutei = false;
        public bool Pull = false;
        public bool Singouki = false;
        public bool SCM = false;
        public bool Jyuchuu = false;
        public bool Seiban = false;
        public bool Proj = false;
        public bool BMInfo = false;
        public bool Rireki = false;
        public bool Hinsitu = false;
        public bool Transaction = false;
        public bool NaibuTou = false;
        public bool Delv = false;
        public bool Sai = false;
        public bool MultiPlant = false;
        public bool PTJBi = false;
        public bool Srvc = false;
        public bool Daitai = false;

        /// <summary>
        /// Calls Reset so that a new instance reflects current purchases immediately.
        /// </summary>
        public OptionFlags() {
            Reset();
        }

        /// <summary>
        /// 購入済みオプションの状態を読み直す
        /// </summary>
        public void Reset() {
            // Re-queries every flag on each call with no caching; a purchase made after
            // construction appears only after Reset runs again.
            FMRP = AppStartup.Sessions.Bought(AppStartup.FileLib.OptFMRP);
            SetSeisan = AppStartup.Sessions.Bought(AppStartup.FileLib.OptSetSeisan);
            Heijyun = AppStartup.Sessions.Bought(AppStartup.FileLib.OptHeijyun);
            MultiLocation = AppStartup.Sessions.Bought(AppStartup.FileLib.OptMultiLocation);
            BumoGant = AppStartup.Sessions.Bought(AppStartup.FileLib.OptBumoGant);
            Haraidasi = AppStartup.Sessions.Bought(AppStartup.FileLib.OptHaraidasi);
            Koutei = AppStartup.Sessions.Bought(AppStartup.FileLib.OptKoutei);
            Pull = AppStartup.Sessions.Bought(AppStartup.FileLib.OptPull);
            Singouki = AppStartup.Sessions.Bought(AppStartup.FileLib.OptSingouki);
            SCM = AppStartup.Sessions.Bought(AppStartup.FileLib.OptSCM);
            Jyuchuu = AppStartup.Sessions.Bought(AppStartup.FileLib.OptJyuchuu);
            Seiban = AppStartup.Sessions.Bought(AppStartup.FileLib.OptSeiban);
            Proj = AppStartup.Sessions.Bought(AppStartup.FileLib.OptProj);
            // The field BMInfo reads OptMInfo, so the field and code names differ here.
            BMInfo = AppStartup.Sessions.Bought(AppStartup.FileLib.OptMInfo);
            Rireki = AppStartup.Sessions.Bought(AppStartup.FileLib.OptRireki);
            Hinsitu = AppStartup.Sessions.Bought(AppStartup.FileLib.OptHinsitu);
            Transaction = AppStartup.Sessions.Bought(AppStartup.FileLib.OptTransaction);
            NaibuTou = AppStartup.Sessions.Bought(AppStartup.FileLib.OptNaibuTou);
            Delv = AppStartup.Sessions.Bought(AppStartup.FileLib.OptDelv);
            Sai = AppStartup.Sessions.Bought(AppStartup.FileLib.OptSai);
            MultiPlant = AppStartup.Sessions.Bought(AppStartup.FileLib.OptMultiPlant);
            // The field PTJBi reads OptHaiso; match the pairs by this list, not by name, when
            // adding options.
            PTJBi = AppStartup.Sessions.Bought(AppStartup.FileLib.OptHaiso);
            Srvc = AppStartup.Sessions.Bought(AppStartup.FileLib.OptSrvc);
            Daitai = AppStartup.Sessions.Bought(AppStartup.FileLib.OptDaitai);
        }
    }
}
