using System;

namespace Telnetia.Ms.Units.UnitConverter
{
    // Class <UnitConvertException>
    /// <summary>
    /// 单位转换的错误信息类
    /// </summary>
    public class UnitConvertException : ApplicationException
    {
        #region Constructor

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public UnitConvertException()
        {
        }

        /// <summary>
        /// 用指定的错误信息构造一个对象
        /// </summary>
        /// <param name="strMessage">错误信息</param>
        public UnitConvertException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// 用指定的错误信息和一个引用内部异常的引用构造一个对象
        /// </summary>
        /// <param name="strMessage">指定的错误信息</param>
        /// <param name="inner">内部异常的引用</param>
        public UnitConvertException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
        }
        #endregion
    }
}
