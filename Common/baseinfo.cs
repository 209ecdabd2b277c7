/*
 * Status fields inherited by the reply classes in these files, plus the parabase key/value pair
 * and statusChangeinfo, which carries nothing beyond the base fields.
 */
namespace Common
{
    /// <summary>
    /// 接口返回的基础信息：状态、提示信息、错误码
    /// </summary>
    public class baseinfo
    {
        /// <summary>
        /// When checking the version, App treats "1" as success; any other value, or a null reply,
        /// skips the update.
        /// </summary>
        private string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// For the version reply, App parses this text again as JSON into versionData.
        /// </summary>
        private string msg;
        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }
        private string error_code;
        public string Error_Code
        {
            get { return error_code; }
            set { error_code = value; }
        }
    }

    /// <summary>
    /// 生成验证码的参数
    /// </summary>
    public class parabase
    {
        private string parakey;
        public string Parakey
        {
            get { return parakey; }
            set { parakey = value; }
        }
        private string paravalue;
        public string ParaValue
        {
            get { return paravalue; }
            set { paravalue = value; }
        }
    }

    /// <summary>
    /// 状态变更的返回信息
    /// </summary>
    public class statusChangeinfo : baseinfo
    {
    }
}
