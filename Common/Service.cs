/*
 * Wraps the app's HTTP JSON API, INI file access, file download and version checking in static
 * methods, and holds process-wide session state in public static fields. Each endpoint method puts
 * its parameters plus a fixed key entry into a parabase list and passes that list to getCheckCode
 * for an MD5 sign. It then writes the same values, without the key, and the sign into a hand-built
 * JSON string and sends it through pubService. pubService returns a baseinfo: Status "1" with the
 * raw body in Msg, or Status "0" with a message and code that getErrorMsg and getErrorCode cut out
 * of the body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using Microsoft.Win32;

namespace Common
{
    public class Service
    {
        #region setini内部方法
        /// <summary>
        /// Win32 profile API imports behind IniWriteValue and IniReadValue; section, key and file
        /// path are passed straight through.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
        string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
        string key, string def, StringBuilder retVal,
        int size, string filePath);
        #endregion
        #region IniClass
        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        /// <param name="path">路径</param>
        public static void IniWriteValue(string Section, string Key, string Value, string path)
        {
            // The result of the Win32 call is discarded, so the caller gets no indication whether
            // the value was written.
            WritePrivateProfileString(Section, Key, Value, path);
        }
        /// <summary>
        /// 读取INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="path">路径</param>
        public static string IniReadValue(string Section, string Key, string path)
        {
            // The 500-character buffer caps the value: GetPrivateProfileString truncates longer
            // values to fit, null terminator included.
            StringBuilder temp = new StringBuilder(500);
            // When the file is missing the API is not called and the empty buffer yields an empty
            // string, the same result as a missing key with the "" default.
            if (File.Exists(path))
            {
                GetPrivateProfileString(Section, Key, "", temp, 500, path);
            }
            return temp.ToString();
        }
        #endregion

        /// <summary>
        /// Base address for every endpoint below; it comes from the ApiPath appSetting and falls
        /// back to a built-in address only when that setting is absent.
        /// </summary>
        private static readonly string baseApiPath = System.Configuration.ConfigurationManager.AppSettings["ApiPath"] ?? "http://api.example";
        private const string keyValue = "&key=YOUR_API_KEY";

        public static string G_Sub_Id = "17";
        public static string ProjectName = "兴墨书法2.0";
        public static string m_ProjectName = "兴墨书法";
        /// <summary>
        /// NeedUpdate compares the server version against this value, so it must stay one leading
        /// character followed by four dot-separated integers.
        /// </summary>
        public static string gVesion = "v2.0.0.0";

        public static int G_Type = 0;

        public static int G_ReturnType = 0;

        public static string G_QrCodeUrl= string.Empty;

        public static bool IsExit = false;
        public static int optype = 1;
        public static string G_SystemMobile = string.Empty;

        #region 校验参数，生成验证码
        /// <summary>
        /// Session state shared by every user of the class; these are plain public static fields
        /// with no locking, so readers see whatever was last assigned.
        /// </summary>
        public static string G_token = string.Empty;
        public static string G_UserName = string.Empty;
 
        public static string G_Oss_Url = string.Empty;

        public static int G_PageNum = 1;

        public static string G_TabType = "1";
 
        public static globalData G_DataALL = new globalData();
 
        public static List<licateall> G_Licateall = new List<licateall>();
 
        public static string G_pptbasepath = string.Empty;

        public static string G_videobasepath = string.Empty;
 
        public static licateall G_Teachinfo = new licateall();

        public static lessonInfo G_lessonInfo = new lessonInfo();

        public static List<licate> G_LicateList = new List<licate>();
 
        public static List<teachingbook> G_TeachingBookList = new List<teachingbook>();
        public static string G_Phone=string.Empty;
        public static string g_phonereturndata=string.Empty;
 
        public static sysMessagedata G_sysMessagedata = new sysMessagedata();
        /// <summary>
        /// 参数进行升序
        /// </summary>
        public static string getCheckCode(List<parabase> paralist)
        {
            string tempStr=string.Empty;
            // A null or empty list returns an empty sign without hashing; every caller in this
            // class adds at least the key entry, so they always get a hash.
            if (paralist == null || paralist.Count == 0)
            {
                return tempStr;
            }
            else
            {
                // Sorting by Parakey makes the sign independent of the order in which entries were
                // added; OrderBy is stable, so duplicate keys keep their insertion order.
                paralist = paralist.OrderBy(p => p.Parakey).ToList();

                // Builds key=value pairs joined by & with no trailing &, and values are not
                // escaped. Example: entries key, token=abc and page=2 become
                // key=…&page=2&token=abc.
                for (int i = 0; i < paralist.Count; i++)
                {
                    tempStr += paralist[i].Parakey + "=" + paralist[i].ParaValue;
                    if (i != paralist.Count-1)
                    {
                        tempStr += "&";
                    }
                }
                // MD5 over the UTF-8 bytes gives 16 bytes written as 32 hex digits; the lower-case
                // formatting is then upper-cased, so a non-empty list always yields 32 upper-case
                // hex characters.
                MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
                byte[] bs = Encoding.UTF8.GetBytes(tempStr);
                byte[] h = x.ComputeHash(bs);
                StringBuilder sb = new StringBuilder(); foreach (byte b in h) { sb.Append(b.ToString("x2").ToLower()); }
                return sb.ToString().ToUpper();
            }
        }
        #endregion

   
        #region 公共方法WebService调用
        public static baseinfo pubService(string serviceAddress, string strContent)
        {
            baseinfo resultInfo = new baseinfo();

            String retString = string.Empty;
            // Sends strContent as a JSON POST body; no timeout is set here, so the HttpWebRequest
            // default applies.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceAddress);
            request.Method = "POST";
            request.ContentType = "application/json";
         
            try
            {
                // The writer is disposed before GetResponse so that the whole body has been
                // written before the response is requested.
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(strContent);
                    streamWriter.Close();
                }
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                // ContentEncoding is the response's Content-Encoding header. When it is empty the
                // body is decoded as UTF-8; otherwise the header value is handed to
                // Encoding.GetEncoding.
                string encoding = response.ContentEncoding;
                if (encoding == null || encoding.Length < 1)
                {
                    encoding = "UTF-8"; //默认编码 
                }
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding));
                retString = reader.ReadToEnd();
                response.Close();

            }
            catch (System.Exception)
            {
                // Any exception lands here with Status "0", the generic network message and no
                // Error_Code. That covers a failed connection, a WebException for a non-success
                // HTTP status and an unknown encoding name.
                resultInfo.Status = "0";
                resultInfo.Msg = MessageInfo.msg9001;
                return resultInfo;
            }
            finally
            {
                // Runs on every call, success or failure, forcing a full garbage collection after
                // each request.
                GC.Collect();
            }

            // Success requires the exact text "status":1 to start at index 1, right after the
            // opening brace with no space. {"status":1,...} passes, while { "status":1} or a body
            // with another field first is treated as a failure.
            if (retString.IndexOf("\"status\":1")==1)
            {
                resultInfo.Status = "1";
                // On success Msg carries the whole raw JSON body for the caller to parse, not a
                // display message.
                resultInfo.Msg = retString;

            }
            else
            {
                resultInfo.Status = "0";
                // Both helpers parse the same body by position: the message must be the third
                // comma-separated field and the code the second.
                resultInfo.Msg =getErrorMsg(retString);
                resultInfo.Error_Code =getErrorCode(retString);
            }


            return resultInfo;
        }

        /// <summary>
        /// 根据接口返回信息，截取其中的提示信息
        /// </summary>
        private static string getErrorMsg(string str)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                // Bodies longer than 100 characters are cut to the 100 characters after the
                // opening brace. Fields beyond that window are lost, and a message cut in the
                // middle of an escape is handled by the regex below.
                if (str.Length > 100)//增加判断
                {
                    str = str.Substring(1, 100);//截取的长度最好略大于编码后的长度
                }
                // Splitting on every comma cuts a message that itself contains a comma. Example:
                // {"status":0,"code":"40001","msg":"bad sign"} gives array[2] = "msg":"bad sign"}.
                // The text after the first colon, with quotes and braces removed, is bad sign.
                string[] array = str.Split(',');
                // Fewer than three fields yields an empty string.
                if (array.Count() >= 3)
                {
                    // Without a colon IndexOf returns -1, so the whole field is kept before quotes
                    // and braces are stripped.
                    string suff = array[2].Substring(array[2].IndexOf(':') + 1);
                    suff = suff.Replace("\"", "");
                    suff = suff.Replace("}", "");
                    if (Regex.IsMatch(suff, @"^(\\u[0-9a-fA-F]{4})*(\\(u[0-9a-fA-F]{0,3})?)?$"))//整段\uXXXX编码，末尾可能被截断
                    {
                        return UnicodeToString(suff);
                    }
                    return uncode(suff);//明文或部分编码的提示信息
                }
             
            }
            return result;
        }

        private static string getErrorCode(string str)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Length > 100)//增加判断
                {
                    str = str.Substring(1, 100);//截取的长度最好略大于编码后的长度
                }
                string[] array = str.Split(',');
                // Takes the second comma-separated field with the same truncation, colon handling
                // and cleanup as getErrorMsg. The example above returns 40001, and fewer than two
                // fields gives an empty string.
                if (array.Count() >= 2)
                {
                    string suff = array[1].Substring(array[1].IndexOf(':') + 1);
                    suff = suff.Replace("\"", "");
                    suff = suff.Replace("}", "");
                    return suff;
                }
               
            }
            return result;
        }

        /// <summary>
        /// 将Unicode编码转换为汉字字符串
        /// </summary>
        /// <param name="srcText">Unicode编码字符串</param>
        /// <returns>汉字字符串</returns>
        public static string UnicodeToString(string srcText)
        {
            string dst = "";
            string src = srcText;
            int len = srcText.Length / 6;
            for (int i = 0; i <= len - 1; i++)
            {
                string str = src.Substring(0, 6).Substring(2);
                src = src.Substring(6);
                byte[] bytes = new byte[2];
                bytes[1] = byte.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                bytes[0] = byte.Parse(str.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                dst += Encoding.Unicode.GetString(bytes);
            }
            return dst;
        }

        /// <summary>

        /// 正则替换解码

        /// </summary>
        public static string uncode(string  str)
        {
            Regex reg = new Regex("(?i)\\\\u([0-9a-f]{4})");
            string outstr = reg.Replace(str, delegate(Match m1)
            {
                return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
            });
            return outstr;
        }


        /// <summary>
        /// Sends a GET to a fixed address and returns the body decoded as UTF-8. It has no sign and
        /// no try/catch, unlike pubService, so network and HTTP errors reach the caller.
        /// </summary>
        public static string GetFunction()
        {

            string sPostURL = "http://203.0.113.10:8687/tttr/usercrd/12/b7e50cb45a?userid=9999";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sPostURL);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream s = response.GetResponseStream();
            StreamReader sRead = new StreamReader(s, Encoding.UTF8);
            string postContent = sRead.ReadToEnd();
            sRead.Close();
            s.Close();

            return postContent;

        }
        #endregion

        #region 登录模块
        public static baseinfo Post_LoginIn(string username, string password, string sub_id)
        {
            string sPostURL = baseApiPath + "/api/front/login";
            //准备参数
            List<parabase> lst = new List<parabase>();
            // The key entry enters only the signed string; it is never written into the JSON body.
            parabase obj = new parabase(); obj.Parakey="key"; obj.ParaValue="YOUR_API_KEY"; 
            parabase obj2 = new parabase(); obj2.Parakey="sub_id"; obj2.ParaValue=sub_id; 

            parabase obj3 = new parabase(); obj3.Parakey="username"; obj3.ParaValue=username; 
            parabase obj4 = new parabase(); obj4.Parakey="password"; obj4.ParaValue=password; 

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4); 
            // The sign is computed over the raw values before any JSON escaping. For input
            // containing quotes or backslashes, the signed text and the body text therefore
            // differ.
            string sign = getCheckCode(lst);
            // Only username and password pass through JavaScriptStringEncode. sub_id is
            // concatenated as it is and must not contain quotes or backslashes for the body to
            // stay valid JSON.
            string postData = "{\"sub_id\": \"" + sub_id + "\",\"username\": \"" + HttpUtility.JavaScriptStringEncode(username) + "\",\"password\": \"" + HttpUtility.JavaScriptStringEncode(password) + "\",\"sign\": \"" + sign + "\"}";
          
            return pubService(sPostURL, postData);
        }

        #endregion

        #region 修改密码
        public static baseinfo EditPassWord(string token, string newpass, string password)
        {
            string sPostURL = baseApiPath + "/api/front/editPass";
            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey="key"; obj.ParaValue="YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey="token"; obj2.ParaValue=token;

            parabase obj3 = new parabase(); obj3.Parakey = "newpass"; obj3.ParaValue = newpass;
            parabase obj4 = new parabase(); obj4.Parakey = "password"; obj4.ParaValue = password;

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4); 
            string sign = getCheckCode(lst);
            // Both passwords are escaped in the body, token is not, and the signed list uses the
            // raw strings.
            string postData = "{\"token\": \"" + token + "\",\"newpass\": \"" + HttpUtility.JavaScriptStringEncode(newpass) + "\",\"password\": \"" + HttpUtility.JavaScriptStringEncode(password) + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
        #endregion
      
        #region 教学中心模块
        /// <summary>
        /// 获取书法教材分类列表
        /// </summary>
        public static baseinfo Post_TeachingBook(string token, string type,string li_cate_id, string page)
        {
            string sPostURL = baseApiPath + "/api/front/index/index";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey="key"; obj.ParaValue="YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "page"; obj2.ParaValue = page; 
            parabase obj3 = new parabase(); obj3.Parakey = "type"; obj3.ParaValue = type;
            parabase obj4 = new parabase(); obj4.Parakey = "token"; obj4.ParaValue = token; 
            parabase obj5 = new parabase(); obj5.Parakey = "li_cate_id"; obj5.ParaValue = li_cate_id; 

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4); lst.Add(obj5); 
            string sign = getCheckCode(lst);
            // All values go into the body unescaped and as JSON strings, page included.
            string postData = "{\"token\": \"" + token + "\",\"type\": \"" + type + "\",\"li_cate_id\": \"" + li_cate_id + "\",\"page\": \"" + page + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
     
        /// <summary>
        /// 根据授课对象Id查询课时
        /// </summary>
        public static baseinfo Post_Lesson(string token, string type, string lib_id, string page)
        {
            string sPostURL = baseApiPath + "/api/front/index/lessonList";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "page"; obj2.ParaValue = page; 
            parabase obj3 = new parabase(); obj3.Parakey = "type"; obj3.ParaValue = type; 
            parabase obj4 = new parabase(); obj4.Parakey = "token"; obj4.ParaValue = token; 
            parabase obj5 = new parabase(); obj5.Parakey = "lib_id"; obj5.ParaValue = lib_id; 

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4); lst.Add(obj5);
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"type\": \"" + type + "\",\"lib_id\": \"" + lib_id + "\",\"page\": \"" + page + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }

        public static baseinfo Post_MingYan(string token)
        {
            string sPostURL = baseApiPath + "/api/front/index/randSaying";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;

            lst.Add(obj); lst.Add(obj2); 
            // With only key and token in the list, the signed string is key=…&token=<token>, since
            // key sorts before token.
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }

        public static baseinfo Post_UserProject(string token)
        {
            string sPostURL = baseApiPath + "/api/front/index/userInfo";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;

            lst.Add(obj); lst.Add(obj2);
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
        #endregion

        #region 消息中心
        public static baseinfo Post_Phone(string type, string token,string mobile)
        {
            string sPostURL = baseApiPath + "/api/front/changeMobile";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;
            parabase obj3 = new parabase(); obj3.Parakey = "mobile"; obj3.ParaValue = mobile;
            parabase obj4 = new parabase(); obj4.Parakey = "type"; obj4.ParaValue = type;
            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4);
            string sign = getCheckCode(lst);
            // mobile is concatenated without escaping here, while Post_SaveReturnDetail escapes
            // it.
            string postData = "{\"token\": \"" + token + "\",\"mobile\": \"" + mobile + "\",\"type\": \"" + type + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }

        /// <summary>
        /// 消息中心
        /// </summary>
        public static baseinfo Post_SysMessageList(string token)
        {
            string sPostURL = baseApiPath + "/api/front/message";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;

            lst.Add(obj); lst.Add(obj2);
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }

        public static baseinfo Post_ChangeStatus(string token,string msg_id)
        {
            string sPostURL = baseApiPath + "/api/front/changeStatus";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;
            parabase obj3 = new parabase(); obj3.Parakey = "msg_id"; obj3.ParaValue = msg_id;

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3);
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"msg_id\": \"" + msg_id + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
       
        /// <summary>
        /// 获取项目回访信息
        /// </summary>
        public static baseinfo Post_ReturnDetail(string token,string msgId)
        {
            string sPostURL = baseApiPath+ "/api/front/getBackDetail";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;
            // The entry and the JSON field are both named msgId here, whereas Post_ChangeStatus
            // uses msg_id for both.
            parabase obj3 = new parabase(); obj3.Parakey = "msgId"; obj3.ParaValue = msgId;

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3);
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"msgId\": \"" + msgId + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }

        /// <summary>
        /// 保存回访记录
        /// </summary>
        public static baseinfo Post_SaveReturnDetail(string type,string msgId,string title,string token, string mobile, string content)
        {
            string sPostURL = baseApiPath+ "/api/front/saveFeedBack";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";

            parabase obj2 = new parabase(); obj2.Parakey = "msgId"; obj2.ParaValue = msgId;
            parabase obj2_1 = new parabase(); obj2_1.Parakey = "type"; obj2_1.ParaValue = type;

            parabase obj3 = new parabase(); obj3.Parakey = "token"; obj3.ParaValue = token;
            parabase obj4 = new parabase(); obj4.Parakey = "title"; obj4.ParaValue = title;
            
            parabase obj5 = new parabase(); obj5.Parakey = "mobile"; obj5.ParaValue = mobile;
            parabase obj6 = new parabase(); obj6.Parakey = "content"; obj6.ParaValue = content;
          

            // Seven entries are signed. After sorting their order is content, key, mobile, msgId,
            // title, token, type, regardless of the order added here.
            lst.Add(obj); lst.Add(obj2); lst.Add(obj2_1); lst.Add(obj3); lst.Add(obj4); lst.Add(obj5); lst.Add(obj6);
            string sign = getCheckCode(lst);
            // title, mobile and content are escaped as free text; type, msgId and token are
            // inserted as they are.
            string postData = "{\"type\": \"" + type + "\",\"msgId\": \"" + msgId + "\",\"title\": \"" + HttpUtility.JavaScriptStringEncode(title) + "\",\"token\": \"" + token + "\",\"mobile\": \"" + HttpUtility.JavaScriptStringEncode(mobile) + "\",\"content\": \"" + HttpUtility.JavaScriptStringEncode(content) + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }

        /// <summary>
        /// 获取回访历史信息
        /// </summary>
        public static baseinfo Post_HistoryList(string page,string token,string pagesize)
        {
            string sPostURL = baseApiPath + "/api/front/historyList";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "page"; obj2.ParaValue = page;
            parabase obj3 = new parabase(); obj3.Parakey = "pagesize"; obj3.ParaValue = pagesize;
            parabase obj4 = new parabase(); obj4.Parakey = "token"; obj4.ParaValue = token;

            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4);

            // Sorted order of the signed entries is key, page, pagesize, token.
            string sign = getCheckCode(lst);
            string postData = "{\"page\": \"" + page + "\",\"token\": \"" + token + "\",\"pagesize\": \"" + pagesize + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }



        #endregion

        #region 书房
        public static baseinfo get_ResourceIndex(string token)
        {
            string sPostURL = baseApiPath + "/api/front/resource/index";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "token"; obj2.ParaValue = token;
            
            lst.Add(obj); lst.Add(obj2);

            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
        public static baseinfo get_ResourceList(string token , string pid, string search, string requment, string sort)
        {
            string sPostURL = baseApiPath + "/api/front/resource/resouList";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "pid"; obj2.ParaValue = pid;
            parabase obj3 = new parabase(); obj3.Parakey = "search"; obj3.ParaValue = search;
            parabase obj4 = new parabase(); obj4.Parakey = "token"; obj4.ParaValue = token;
            parabase obj5 = new parabase(); obj5.Parakey = "requment"; obj5.ParaValue = requment;
            parabase obj6 = new parabase(); obj6.Parakey = "sort"; obj6.ParaValue = sort;
           
            lst.Add(obj); lst.Add(obj2); lst.Add(obj3); lst.Add(obj4); lst.Add(obj5); lst.Add(obj6);
            // Sorted order is key, pid, requment, search, sort, token. Only search is escaped in
            // the body, and an empty search still adds search= to the signed string.
            string sign = getCheckCode(lst);
            string postData = "{\"token\": \"" + token + "\",\"pid\": \"" + pid + "\",\"search\": \"" + HttpUtility.JavaScriptStringEncode(search) + "\",\"requment\": \"" + requment + "\",\"sort\": \"" + sort + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }


        public static bool HttpDownload(string url, string path)
        {


            // The partial file lives in a temp subfolder beside the target, named after it with
            // .temp appended, so the target path appears only when the download has finished.
            // Example: a target D:\res\a.mp4 downloads into D:\res\temp\a.mp4.temp.
            string tempPath = Path.GetDirectoryName(path) + @"\temp";
            Directory.CreateDirectory(tempPath); //创建临时文件目录
            string tempFile = tempPath + @"\" + Path.GetFileName(path) + ".temp"; //临时文件
            // A leftover temp file from an earlier attempt is deleted first; otherwise
            // FileMode.Append would add the new bytes after the old ones.
            if (File.Exists(tempFile))
            {
                File.Delete(tempFile); //存在则删除
            }
            FileStream fs = null;
            HttpWebResponse response = null;
            try
            {
                fs = new FileStream(tempFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                response = request.GetResponse() as HttpWebResponse;
                Stream stream = response.GetResponseStream();
                byte[] buffer = new byte[1024];

                // Copies the response in reads of up to 1024 bytes until Read returns 0.
                int length = stream.Read(buffer, 0, buffer.Length); //读取数据流
                while (length > 0)
                {
                    fs.Write(buffer, 0, length); //写文件流
                    length = stream.Read(buffer, 0, buffer.Length); //继续读取数据流
                }
                // The FileStream is closed before File.Move, because the temp file cannot be
                // renamed while it is still open.
                fs.Close();
                stream.Close();
                // File.Move throws when the target already exists. The catch turns that into
                // false, and the completed temp file stays until the next attempt deletes it.
                File.Move(tempFile, path); //下载完成后 改名
                return true;
            }
            catch (System.Exception) { return false; }
            finally
            {
                // Closing fs again after the success path has no effect; this finally releases the
                // file and the response when a read or the move throws.
                if (fs != null) fs.Close();
                if (response != null) response.Close();
            }
        }
        #endregion

        #region 获取企业电话
        public static baseinfo get_ProjectPhone(string sub_id)
        {
            string sPostURL = baseApiPath + "/api/front/subTel";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "sub_id"; obj2.ParaValue = sub_id;
         
            lst.Add(obj); lst.Add(obj2 );

            string sign = getCheckCode(lst);
            // Signs key and sub_id; the body carries only sub_id and the sign, and GetVersion
            // below builds the same request for another endpoint.
            string postData = "{\"sub_id\": \"" + sub_id + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
        #endregion

        #region 获取版本号
        public static baseinfo GetVersion(string sub_id)
        {
            string sPostURL = baseApiPath + "/api/front/checkVersion";

            //准备参数
            List<parabase> lst = new List<parabase>();
            parabase obj = new parabase(); obj.Parakey = "key"; obj.ParaValue = "YOUR_API_KEY";
            parabase obj2 = new parabase(); obj2.Parakey = "sub_id"; obj2.ParaValue = sub_id;
 
            lst.Add(obj); lst.Add(obj2); 
            string sign = getCheckCode(lst);
            string postData = "{\"sub_id\": \"" + sub_id + "\",\"sign\": \"" + sign + "\"}";

            return pubService(sPostURL, postData);
        }
        //比较 false不需要升级  true需要升级
        public static bool NeedUpdate(string web)
        {
            //表示当前更新或者启动程序的版本
            //表示用于检测网络端的程序的版本
            int g1 = 0;
            int h1 = 0;
            int i1 = 0;
            int j1 = 0;

            int g2 = 0;
            int h2 = 0;
            int i2 = 0;
            int j2 = 0;

            // Both strings lose their first character before splitting, so the server value must
            // follow gVesion's form of one prefix character and four dot-separated numbers.
            web = web.Substring(1);
            string[] bbh1 = web.Split('.');
            string[] bbh2 = gVesion.Substring(1).Split('.');

            // Anything other than exactly four parts on either side returns false.
            if ((bbh1 != null && bbh2 != null) && (bbh1.Length == 4 && bbh2.Length == 4))
            {
                //系统自定义的版本方式是：1.2.3.4
                //将版本对应的数字部分分解到下面几个变量中，主要是为了方便比较
                //具体请查看Version Class
                try
                {

                    // Any part that Convert.ToInt32 cannot parse makes the method return false.
                    g1 = System.Convert.ToInt32(bbh1[0]);
                    h1 = System.Convert.ToInt32(bbh1[1]);
                    i1 = System.Convert.ToInt32(bbh1[2]);
                    j1 = System.Convert.ToInt32(bbh1[3]);

                    g2 = System.Convert.ToInt32(bbh2[0]);
                    h2 = System.Convert.ToInt32(bbh2[1]);
                    i2 = System.Convert.ToInt32(bbh2[2]);
                    j2 = System.Convert.ToInt32(bbh2[3]);
                }
                catch
                {
                    //版本信息转换的时候发生异常，有可能版本信息中含有非数字的信息
                    return false;
                }

                //更加详细的比较方法可以通过Version ckass查看MSDN
                if (g1 > g2)
                {
                    return true;
                }
                else
                {
                    if (g1 == g2)
                    {
                        if (h1 > h2)
                        {
                            return true;
                        }
                        else
                        {
                            if (h1 == h2)
                            {
                                if (i1 > i2)
                                {
                                    return true;
                                }
                                else
                                {
                                    if (i1 == i2)
                                    {
                                        if (j1 > j2)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

            }

            // Reached for equal versions, a lower server version and any format mismatch.
            return false;

        }
        #endregion
    }
}
