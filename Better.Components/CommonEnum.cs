using System;


namespace Better.Components
{
    /// <summary>
    /// 日期条件类型
    /// </summary>
    public enum DateCondType
    {
        /// <summary>
        /// 全部
        /// </summary>
        All,
        /// <summary>
        /// 日期为空
        /// </summary>
        DateNull,
        /// <summary>
        /// 日期不为空
        /// </summary>
        DateNotNull
    }

    /// <summary>
    /// 条码格式
    /// </summary>
    public enum BarCodeFormat
    {
        /// <summary>
        /// CODE_39格式
        /// </summary>
        CODE_39 = 1,

        /// <summary>
        /// EAN_13格式,适用于商品条码
        /// </summary>
        EAN_13 = 0
    }

    /// <summary>
    /// 日期输入框的类型
    /// </summary>
    public enum DateTimeInputType
    {
        /// <summary>
        /// 长日期 2011年2月12日
        /// </summary>
        LongDate,
        /// <summary>
        /// 长日期 时间 2012年5月28日 8:45
        /// </summary>
        LongDateTime
    }

    /// <summary>
    /// 文本框的输入类型
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// 未作限制
        /// </summary>
        Normal,
        /// <summary>
        ///整数
        /// </summary>
        Integer,
        /// <summary>
        ///自然数，包括0
        /// </summary>
        PositiveInt,
        /// <summary>
        ///负整数，包括0
        /// </summary>
        NegativeInt,
        /// <summary>
        ///数字（带小数）
        /// </summary>
        Double,
        /// <summary>
        ///正数（带小数），包括0
        /// </summary>
        PositiveDouble,
        /// <summary>
        ///负数（带小数），包括0
        /// </summary>
        NegativeDouble
    }

    /// <summary>
    /// 字符串匹配方式
    /// </summary>
    public enum StringMatchingMethod
    {
        /// <summary>
        /// 所输入字符串精性匹配
        /// </summary>
        NoWildcards,
        /// <summary>
        /// 所输入字符用通配符
        /// </summary>
        UseWildcards,
        /// <summary>
        /// 所输入字符用正则符
        /// </summary>
        UseRegexs
    }
}
