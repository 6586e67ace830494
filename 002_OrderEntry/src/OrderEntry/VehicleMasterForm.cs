/*
 * Vehicle master entry form: the constructor switches off optional layout areas, builds its
 * controls and attaches its own library, while two overrides add checks that limit VKUBU 1 to one
 * vehicle and require capacity or payload before saving.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class VehicleMasterForm : DataEntryForm
    {
        public static VehicleMasterForm Current;
        public VehicleMasterFormLib FrmLib;

        public VehicleMasterForm()
        {
            //DataSource,EditRectなどに以下が反映されません。利用時は注意
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh   = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();
            FrmLib = new VehicleMasterFormLib();        // JMライブラリのインスタンス生成
            Lib = FrmLib;                   // JMライブラリに必須(JMの固定文)
        }

        // 各項目ごとの入力チェック追加
        public override Boolean? EachValidatingChk(DataRowEditor AllData,string FName , object FVal , ref String ErrStr)
        {
            Boolean cc = true;

            // Counts other rows with VKUBU 1, leaving out the current vehicle so it can be saved
            // again; for example, if vehicle A holds 1, setting B to 1 gives a count of 1 and
            // fails.
            if (FName == "VKUBU" && AllData.VehicleClass == 1 && SqlHelper.GetInt("select count(*) from " + AppStartup.VhclTbl + " where VKUBU=1 and VEHICLE<>" + SqlHelper.MojiIns(AllData.Vehicle) ) > 0)
            { 
                ErrStr = ErrStr + MessageTranslator.TransMsg("社用車は1つまで登録できます");
                cc = false;
            }
            return cc;
        }

        // 各項目ごとのデータ更新時チェック追加
        public override void EachCheckUpdateRecord(DataHouseControl Dh , bool NewRecord , ref AppGlobals.TKoushinMode KoushinMode )
        {
            // Both values being zero means neither was entered, so an error is pooled.
            if( Dh.Database.Capacity == 0 && Dh.Database.Payload == 0 )
                Err.Pool(MessageTranslator.TransMsg("「最大積載量」か「最大積載容量」のどちらか一方は入力してください")); 
            SharedState.ErrF.Return();
        }

        public static Type MasterFormType = typeof(VehicleMasterForm);
    }

    public class VehicleMasterFormLib : SharedServices
    {
        public VehicleMasterFormLib()
        {
        }
    }

}
