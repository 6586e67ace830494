/*
 * Holds one field's description for an entry form or grid layout: its database name, caption,
 * default value, styling, editor kind, button kind, requirement code, hint and user SQL. The one
 * constructor sets every value, and public setters can change any of them later. No member
 * validates, converts or cross-checks anything, so whatever codes, nulls or out-of-range numbers a
 * caller passes are stored and returned exactly as given. What each number means is decided by the
 * code that reads it.
 */
using System.Drawing;
using AlneNix;

namespace Inventory
{
    /// <summary> 商品マスター　入力数据元素
    /// </summary>
    public class FieldDefinition
    {
        /// <summary>
        /// Backing store for the caption. Null or empty is kept as passed, so any code that draws
        /// the caption has to handle those cases itself.
        /// </summary>
        private string _Caption;
        /// <summary> 显示并非编码的标题
        /// </summary>
        public string Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                _Caption = value;
            }
        }

        /// <summary>
        /// Backing store for the database field name. Nothing here ties it to a real column, so a
        /// wrong name only fails where it is used in a query or binding.
        /// </summary>
        private string _Field;
        /// <summary> 在数据库里的正式名称
        /// </summary>
        public string Field
        {
            get
            {
                return _Field;
            }
            set
            {
                _Field = value;
            }
        }

        /// <summary>
        /// Typed as object so any default fits, such as a string, a boxed number or null. Readers
        /// must cast it back to the column's type, and a value type stored here is boxed.
        /// </summary>
        private object _DefVal;
        /// <summary> 读入数据库的缺省值
        /// </summary>
        public object DefVal
        {
            get
            {
                return _DefVal;
            }
            set
            {
                _DefVal = value;
            }
        }


        /// <summary>
        /// Plain integer with no uniqueness or range check, so two definitions may carry the same
        /// tab order value.
        /// </summary>
        private int _TabOrder;
        /// <summary> 原来的数据库里的控制值（实际并没有什么大用，设计时实际需要显示的时候，首先应配制一下显示区域
        /// </summary>
        public int TabOrder
        {
            get
            {
                return this._TabOrder;
            }
            set
            {
                this._TabOrder = value;
            }
        }

        /// <summary>
        /// DoDisp and ROnly are independent flags, and setting one never changes the other.
        /// </summary>
        private bool _DoDisp;
        /// <summary> 是否参与表格显示（没用，直接采用不显示主键的列即可）用户最后一列入力作为备注添加，不会产生影响 
        /// </summary>
        public bool DoDisp
        {
            get
            {
                return _DoDisp;
            }
            set
            {
                _DoDisp = value;
            }
        }

        /// <summary>
        /// Stored separately from IsReadOnly, and nothing here combines the two. A consumer must
        /// decide which flag, or both, governs editing.
        /// </summary>
        private bool _ROnly;
        /// <summary> 是否是只读列，不再管主键，全部转含 
        /// </summary>
        public bool ROnly
        {
            get
            {
                return _ROnly;
            }
            set
            {
                _ROnly = value;
            }
        }


        /// <summary>
        /// Stored as float with no lower bound. Zero or a negative size is accepted here and would
        /// only fail where a font is built from it.
        /// </summary>
        private float _FontSize;
        /// <summary> 文字字号
        /// </summary>
        public float FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }

        /// <summary>
        /// Kept as a raw int rather than an enum, so any number is accepted. Only a consumer that
        /// maps it to an IME setting gives it meaning.
        /// </summary>
        private int _IMEMode;
        /// <summary> IMEMode的设定
        /// </summary>
        public int IMEMode
        {
            get
            {
                return _IMEMode;
            }
            set
            {
                _IMEMode = value;
            }
        }

        /// <summary>
        /// Zero or a negative row count passes through unchecked.
        /// </summary>
        private int _RowCount;
        /// <summary> 是几行录入小窗用的的WINDOOW KEY使用
        /// </summary>
        public int RowCount
        {
            get
            {
                return _RowCount;
            }
            set
            {
                _RowCount = value;
            }
        }

        private bool _GrdPullDown;
        /// <summary> 弹出的下拉窗口
        /// </summary>
        public bool GrdPullDown
        {
            get
            {
                return this._GrdPullDown;
            }
            set
            {
                this._GrdPullDown = value;
            }
        }

        private bool _LabelUpper;
        /// <summary> 是否填写大写，配合 hint 提示的使用 
        /// </summary>
        public bool LabelUpper
        {
            get
            {
                return this._LabelUpper;
            }
            set
            {
                this._LabelUpper = value;
            }
        }

        /// <summary>
        /// Only a true/false flag; it holds no count of characters or columns.
        /// </summary>
        private bool _HalfSize;
        /// <summary> 留多少个文字宽度，TabOrder 属性与 AddCol属性均不参与判定和计算，完全是一行行读取进来，调用完全是方法；
        /// VGridCtrl无所谓，DefCols方法不参与提取了；一个Item中填满了3 ，因而剩余的HalfSizeColCount0的位置要将本行中的全部添加完成之后计算差值后再填充 
        /// </summary>
        public bool HalfSize
        {
            get
            {
                return this._HalfSize;
            }
            set
            {
                this._HalfSize = value;
            }
        }

        /// <summary>
        /// Color is a value type, so the getter returns a copy. Changing a returned Color does not
        /// alter the stored one.
        /// </summary>
        private Color _BColor;
        /// <summary> 背景颜色
        /// </summary>
        public Color BColor
        {
            get
            {
                return this._BColor;
            }
            set
            {
                this._BColor = value;
            }
        }

        private Color _FColor;

        /// <summary> 前景颜色
        /// </summary>
        public Color FColor
        {
            get
            {
                return this._FColor;
            }
            set
            {
                this._FColor = value;
            }
        }

        /// <summary>
        /// Kept as one string. Any splitting into separate items happens in the code that reads it.
        /// </summary>
        private string _DropDown;
        /// <summary> 在DropDown的项目
        /// </summary>
        public string DropDown
        {
            get
            {
                return this._DropDown;
            }
            set
            {
                this._DropDown = value;
            }
        }

        /// <summary>
        /// Codes outside the listed 1 to 5 are not rejected; what an unlisted code does depends on
        /// the consumer.
        /// </summary>
        private int _FieldType;
        /// <summary> 列类型：
        /// 1）普通文本框；2）下拉列表；3）可收缩文本框换行输出；4）复选框；5）生成按钮 
        /// </summary>
        public int FieldType
        {
            get
            {
                return this._FieldType;
            }
            set
            {
                this._FieldType = value;
            }
        }

        /// <summary>
        /// Button codes outside the listed 1 to 6 are stored unchanged as well.
        /// </summary>
        private int _BtnType;
        /// <summary> 显示按钮的类型 
        /// 类型1）无按钮；2）打开子windows页面；3）弹出消息框确认处理方案；4）是广告号修改窗口右侧的大蓝色修改按钮
        /// 5）日语翻译；6）罗马字翻译 
        /// </summary>
        public int BtnType
        {
            get
            {
                return this._BtnType;
            }
            set
            {
                this._BtnType = value;
            }
        }

        /// <summary>
        /// Zero, or any number not among the listed types, is stored unchanged.
        /// </summary>
        private int _Required;
        /// <summary> 是否必须填写，如果必须，整表检查不通过无法提交；不准备使用，而是在个数据库表格式定义窗口添加一个项目的条件的
        /// 逻辑표達式；2019/07/16 当前情报测试出一个（必须选择一项的），就显示检查没通过；等实装后再采用；需要前置项目、后置项目
        /// 类型（类型1）必须填写项目；类型2）必填选择项目，含前置(可有可无的条件)和后置；类型3）必选选择项目（没有前置，有后置）；
        /// 类型4）条件连动，来实现条件列的启用或者禁用效果，只有必要信息项条件满足时，传递一个非0指定的数字，（列）条件列才可以填写
        /// 必须不能为空，其它情况全部可以不填写；特殊情况可以出于某行的某种影响，特别照顾一下初始化状态下的只读设置（数据完全另存，使用真实数据
        /// 临时活动的障眼法手法即可）；这些信息可以设置为特定类型；
        /// </summary>
        public int Required
        {
            get
            {
                return _Required;
            }
            set
            {
                _Required = value;
            }
        }

        private string _Hint;
        /// <summary> WMS表格中和ToolStrip中都没有使用；但是里面是一种辅助信息的文字说明窗口 
        /// 当女BtnType为　６　时表示是大括号，相关信息的跳转结果存储块 
        /// </summary>
        public string Hint
        {
            get
            {
                return _Hint;
            }
            set
            {
                _Hint = value;
            }
        }

        /// <summary>
        /// The SQL text is kept verbatim. Nothing in this class substitutes parameters into it or
        /// runs it.
        /// </summary>
        private string _UserSQL;
        /// <summary> 根据用户的SQL,当有此触发的时候，根据users里的参数动态替换这个SQL然后显示，最应用的例子是商品选择时把輔助货号显示
        /// 出来，第1字段是选择的内容，第2个字段是显示的内容；这个不显示，存储起来用。
        /// </summary>
        public string UserSQL
        {
            get
            {
                return this._UserSQL;
            }
            set
            {
                this._UserSQL = value;
            }
        }

        private bool _IsReadOnly;
        /// <summary> 是否必须是只读，与Readonly不同，此项是表格设置时进行的设置，Readonly是读取期间然后显示时设置的
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this._IsReadOnly;
            }
            set
            {
                this._IsReadOnly = value;
            }
        }

        /// <summary>
        /// Zero and negative widths are accepted.
        /// </summary>
        private int _Width;
        /// <summary> 列宽，它也提供一种参考，但是此方法调用后一切都被add进去的，因此这个完全没有用了
        /// </summary>
        public int Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                this._Width = value;
            }
        }


        /// <summary> 实例化方法是传入的参数都同时给变量赋值
        /// </summary>
        public FieldDefinition(string field,  // 领域（用哪个字段传参）
            string capt,  // 标题（叫什么）
            object defval,  //缺省值(显示默认值，现在没有用了用不上)
            bool dodisp,  //是否显示（不用，不显示的列就不加了，参照子窗口）
            bool ronly,  //只读（原来的，改为强制是否只截全部强制全是备注）
            int taborder,  //显示次序
            float fontsize,  //文字字体大小
            int rowcount,  //行数
            bool grdpulldown,  //表格收放
            bool lblupper,  //标题是否大写
            bool halfsize,  //是否要留半个空间
            Color bcolor,  //背景色
            Color fcolor,  //前景色
            string dropdown,  //下拉对象（注意中间用逗号隔开条件名称需要自动计算
            int fieldtype,  // 列类型：
                            // 1）普通文本框；2）下拉列表；3）可收缩文本框换行输出；4）复选框；5）生成按钮 
            int btntype,  // 1）无按钮；2）打开子windows页面；3）弹出消息框确认处理方案；4）是广告号修改窗口右侧的大蓝色修改按钮
                          // 5）日语翻译；6）罗马字翻译 
            int required,  // 类型1）必须填写项目；类型2）必填选择项目，含前置(可有可无的条件)和后置；类型3）必选选择项目（没有前置，有后置）；
                           // 类型4）条件连动，来实现条件列的启用或者禁用效果，只有必要信息项条件满足时，传递一个非0指定的数字，（列）条件列才可以填写
                           // 必须不能为空，其它情况全部可以不填写；特殊情况可以出于某行的某种影响，特别照顾一下初始化状态下的只读设置（数据完全另存，使用真实数据
                           // 临时活动的障眼法手法即可）；这些信息可以设置为特定类型；
            string hint,   // 是显示的hint 
            string usersql,   // 用户SQL 
            bool isreadonly,   // 是否只读 
            int imemode,   // IME模式 
            int width   // 设置的列宽 
        )
        {
            // Each assignment goes through a setter that only copies the value, so this order,
            // which differs from the parameter order, has no effect. Because field and capt are
            // adjacent strings, and so are hint and usersql, swapping them in a positional call
            // compiles without error and silently stores the wrong values.
            this.Field    = field;
            this.Caption  = capt;
            this.DefVal   = defval;
            this.DoDisp   = dodisp;
            this.ROnly    = ronly;
            this.TabOrder = taborder;
            this.FontSize = fontsize;
            this.RowCount = rowcount;
            this.GrdPullDown  = grdpulldown;
            this.LabelUpper   = lblupper;
            this.HalfSize     = halfsize;
            this.BColor       = bcolor;
            this.FColor       = fcolor;
            this.DropDown     = dropdown;
            this.UserSQL      = usersql;

            this.FieldType    = fieldtype;
            this.IsReadOnly   = isreadonly;
            this.IMEMode      = imemode;
            this.Width        = width;
            this.BtnType      = btntype;
            this.Required     = required;
            // After this line each of the 22 parameters has been stored in its matching property,
            // and none is left at its default.
            this.Hint         = hint;
        }

    }
}
