namespace EVBEVO.Common
{
    /// <summary>
    /// 输入控制帮助类
    /// </summary>
    public class InputControlHelper
    {
        /// <summary>
        /// 按位数补零生成编码，如 GetCodeByEndCode(12, 5) 得 "00012"
        /// </summary>
        /// <param name="code">编码数值</param>
        /// <param name="length">编码长度</param>
        public static string GetCodeByEndCode(int code, int length)
        {
            return code.ToString().PadLeft(length, '0');
        }
    }
}
