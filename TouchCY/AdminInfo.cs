/*
 * Holds the logged-in employee's code and name in the static adminInfo, which FrmLogin fills after
 * a match and frmMain reads; it is null until a login succeeds.
 */
namespace TouchCY
{
    /// <summary>
    /// 当前登录的员工
    /// </summary>
    public class AdminInfo
    {
        public static AdminInfo adminInfo;

        private string _empCode;
        private string _empName;
        /// <summary>
        /// 工号
        /// </summary>
        public string EmpCode
        {
            set { _empCode = value; }
            get { return _empCode; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string EmpName
        {
            set { _empName = value; }
            get { return _empName; }
        }
    }
}
