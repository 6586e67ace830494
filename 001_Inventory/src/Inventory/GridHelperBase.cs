using System;
using AlneNix;

namespace Inventory
{
    public partial class GridHelperBase : BindingFormC
    {
        /// <summary>
        /// Exposed as a Type value so callers can refer to this form class without creating an
        /// instance.
        /// </summary>
        public static Type OwnerType = typeof(GridHelperBase);

        #region DELCMD 表格列数组
        // DELCMD 表格列数组
        public struct TTblGNum
        {
            /// <summary> 表格序列号 
            /// </summary>
            public int gnum;
            /// <summary> Txl对应列开始列对应 
            /// </summary>
            public AlneNix.FuncItem gridColumn;
            /// <summary> 是否是用户行
            /// </summary>
            public bool IsUserForm;
        }
        #endregion

    }
}
