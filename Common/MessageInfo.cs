/*
 * Holds the user-facing Chinese prompt texts as public static string fields. They are grouped by
 * screen: API errors, the teaching center, login and password change. The fields are not readonly,
 * so any code can replace a text at run time.
 */
namespace Common
{
    public class MessageInfo
    {
        /// <summary>
        /// 接口返回异常的提示信息
        /// </summary>
     public static string msg9001="数据异常，请检查网络连接！";
     public static string msg9002="资源持续上传中，敬请期待！";
     public static string msg9003 = "书籍分类资源持续上传中，敬请期待！";
     public static string msg9004 = "当书籍资源持续上传中，敬请期待！";
    
       /// <summary>
       ///教学中心提示信息
       /// </summary>
     public static string msg0001 = "课件未下载，请您先点击下方的下载按钮！";
     public static string msg0002 = "当前网络不好 请稍后试试~";
     public static string msg0003 = "文件下载完成，点击课时名称即可进入教学！";
     public static string msg0004 = "文件下载完成，点击播放图标即可进入教学！";
     public static string msg0005 = "文件已经下载到您所选择的目录！";
     public static string msg0006 = "资源已下载，不需要重复下载！";


        /// <summary>
        /// 登录界面提示信息
        /// </summary>
     public static string msg1001 = "账号不能为空！";
     public static string msg1002 = "密码不能为空！";
     public static string msg1003 = "签约项目不符！";
     public static string msg1004 = "该用户没有开通数据权限！";

        /// <summary>
        /// 修改密码界面提示信息
        /// </summary>
     public static string msg1005 = "手机号码不能为空！";
     public static string msg1006 = "手机号码应该为11位数字！";
     public static string msg1007 = "手机号码只能为数字！";
     public static string msg1008 = "原密码输入错误，请重新输入！";
     public static string msg1009 = "新密码不足6位，请重新输入！";
     public static string msg1010 = "两次密码输入不相同，请重新输入！";
     public static string msg1011 = "密码修改成功！";
     public static string msg1012 = "请输入原密码！";
    }
}
