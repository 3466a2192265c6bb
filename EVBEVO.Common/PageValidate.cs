/*
 * Converts loose values such as DataRow cells to decimal, defaulting to zero instead of throwing.
 */
using System;

namespace EVBEVO.Common
{
    /// <summary>
    /// 数据校验类
    /// </summary>
    public class PageValidate
    {
        /// <summary>
        /// 对象转换为decimal，null、DBNull或非数字返回0
        /// </summary>
        public static decimal ObjToDec(object obj)
        {
            decimal result;
            // Parsing uses the current culture: "12.5" gives 12.5, and "abc" gives 0.
            if (obj == null || obj == DBNull.Value || !decimal.TryParse(obj.ToString(), out result))
            {
                return 0;
            }
            return result;
        }
    }
}
