// Stand-in for the course API server of 兴墨书法2.0, which cannot be had: a small working replacement on HttpListener.
// It answers every path that Common.Service posts to from its own data (data.json, kept in memory while it runs),
// checks each request's sign the way Service.getCheckCode makes it, and serves its file store (oss/) under /oss/.
// Start: ApiServer.exe [address], default http://127.0.0.1:18080/ (on Linux: mono ApiServer.exe).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;

namespace ApiServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18080/";
            new Server(prefix, AppDomain.CurrentDomain.BaseDirectory).Start();
            Console.WriteLine("ApiServer listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class Server
    {
        private const string ApiKey = "YOUR_API_KEY";
        private readonly HttpListener listener = new HttpListener();
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private readonly Dictionary<string, User> tokens = new Dictionary<string, User>();
        private readonly Random random = new Random();
        private readonly string prefix;
        private readonly string oss;
        private readonly Data data;

        /// <param name="prefix">address to listen on, ending in "/"</param>
        /// <param name="folder">folder that holds data.json and oss/</param>
        public Server(string prefix, string folder)
        {
            this.prefix = prefix;
            oss = Path.Combine(folder, "oss");
            data = json.Deserialize<Data>(File.ReadAllText(Path.Combine(folder, "data.json"), Encoding.UTF8));
        }

        public void Start()
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Handle(context); });
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] body;
            if (path.StartsWith("/oss/"))
            {
                string file = Path.Combine(oss, Uri.UnescapeDataString(path.Substring(5)));
                if (!File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                body = File.ReadAllBytes(file);
                context.Response.ContentType = "application/octet-stream";
            }
            else
            {
                string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string answer;
                lock (data)
                {
                    try
                    {
                        answer = Answer(path, Parameters(request));
                    }
                    catch (Exception)
                    {
                        answer = Fail("1000", "参数错误");
                    }
                }
                body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private Dictionary<string, string> Parameters(string request)
        {
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in json.Deserialize<Dictionary<string, object>>(request))
                p[kv.Key] = Convert.ToString(kv.Value);
            return p;
        }

        /// <summary>
        /// The sign of Service.getCheckCode: MD5 of the parameters and the key, sorted by name, as "k=v&amp;k=v".
        /// </summary>
        private static string Sign(Dictionary<string, string> p)
        {
            List<KeyValuePair<string, string>> list = p.Where(kv => kv.Key != "sign").ToList();
            list.Add(new KeyValuePair<string, string>("key", ApiKey));
            string text = string.Join("&", list.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value));
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
        }

        private string Answer(string path, Dictionary<string, string> p)
        {
            string sign;
            if (!p.TryGetValue("sign", out sign) || sign != Sign(p))
                return Fail("1002", "签名错误");
            switch (path)
            {
                case "/api/front/login":
                    return Login(p);
                case "/api/front/subTel":
                    return p["sub_id"] != data.sub_id ? Fail("1003", "签约项目不符") : Ok(new { sub_tel = data.sub_tel });
                case "/api/front/checkVersion":
                    return Ok(new { version = data.version, downurl = prefix + "oss/" + data.downurl, sub_id = data.sub_id, sub_name = data.sub_name });
            }
            User user;
            if (!tokens.TryGetValue(p["token"], out user))
                return Fail("1005", "登录已失效");
            switch (path)
            {
                case "/api/front/editPass":
                    if (p["password"] != user.password)
                        return Fail("1110", "原密码错误");
                    user.password = p["newpass"];
                    return Ok(null);
                case "/api/front/index/index":
                    Category category = data.categories.Find(c => c.id == p["li_cate_id"]);
                    if (category == null)
                        return Fail("1010", "分类不存在");
                    return Ok(Pages(category.books.ConvertAll(BookOut), p["page"]).SelectMany(page => page).ToList());
                case "/api/front/index/lessonList":
                    Book book = data.categories.SelectMany(c => c.books).FirstOrDefault(b => b.id == p["lib_id"]);
                    if (book == null)
                        return Fail("1011", "书籍不存在");
                    return Ok(Pages(book.lessons, p["page"]));
                case "/api/front/index/randSaying":
                    return Ok(new { saying = data.sayings[random.Next(data.sayings.Count)] });
                case "/api/front/index/userInfo":
                    return Ok(new { username = user.username, mobile = user.mobile, sub_id = data.sub_id, sub_name = data.sub_name });
                case "/api/front/changeMobile":
                    return ChangeMobile(user, p);
                case "/api/front/message":
                    return Ok(new
                    {
                        getsystemmobile = user.mobile,
                        data = data.messages.ConvertAll(m => new { id = m.id, msg_title = m.msg_title, msg_content = m.msg_content, readstatus = m.read_by.Contains(user.username) ? "1" : "0", created_at = m.created_at })
                    });
                case "/api/front/changeStatus":
                    Message message = data.messages.Find(m => m.id == p["msg_id"]);
                    if (message == null)
                        return Fail("1130", "消息不存在");
                    if (!message.read_by.Contains(user.username))
                        message.read_by.Add(user.username);
                    return Ok(null);
                case "/api/front/getBackDetail":
                    Feedback feedback = data.feedback.Find(f => f.id == p["msgId"] && f.username == user.username);
                    if (feedback == null)
                        return Fail("1140", "反馈不存在");
                    feedback.is_read = "0";
                    return Ok(new { id = feedback.id, get_has_many = feedback.get_has_many });
                case "/api/front/saveFeedBack":
                    return SaveFeedBack(user, p);
                case "/api/front/historyList":
                    List<Feedback> mine = data.feedback.FindAll(f => f.username == user.username);
                    mine.Reverse();
                    int size = int.Parse(p["pagesize"]);
                    return Ok(mine.Skip((int.Parse(p["page"]) - 1) * size).Take(size)
                        .Select(f => new { id = f.id, title = f.title, content = f.content, is_read = f.is_read }).ToList());
                case "/api/front/resource/index":
                    return Ok(new { oss_url = prefix + "oss", resou_list = data.resources.FindAll(r => r.pid == "0") });
                case "/api/front/resource/resouList":
                    return Ok(new { pid = p["pid"], resou_list = data.resources.FindAll(r => r.pid == p["pid"] && r.resou_name.Contains(p["search"])) });
            }
            return Fail("1000", "接口不存在");
        }

        private string Login(Dictionary<string, string> p)
        {
            if (p["sub_id"] != data.sub_id)
                return Fail("1003", "签约项目不符");
            User user = data.users.Find(u => u.username == p["username"]);
            if (user == null || user.password != p["password"])
                return Fail("1001", "账号或密码错误");
            if (user.stopped)
                return Fail("1007", "账号已停用");
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = user;
            return Ok(new
            {
                token = token,
                qrcodeurl = prefix + "oss/qrcode.png",
                subinfo = new
                {
                    oss_url = prefix + "oss",
                    sub_info = data.categories.ConvertAll(c => new { id = c.id, lc_name = c.lc_name, lib_arr = Pages(c.books.ConvertAll(BookOut), null) })
                }
            });
        }

        private static object BookOut(Book b)
        {
            return new { id = b.id, lib_name = b.lib_name, img_url = b.img_url, img_name = b.img_name, les_arr = Pages(b.lessons, null) };
        }

        /// <summary>
        /// The list in pages of ten: page "n" (from 1) alone, or all pages when page is not a number.
        /// </summary>
        private static List<List<T>> Pages<T>(List<T> list, string page)
        {
            List<List<T>> pages = new List<List<T>>();
            for (int i = 0; i < list.Count; i += 10)
                pages.Add(list.GetRange(i, Math.Min(10, list.Count - i)));
            int n;
            if (!int.TryParse(page, out n))
                return pages;
            return n >= 1 && n <= pages.Count ? pages.GetRange(n - 1, 1) : new List<List<T>>();
        }

        private string ChangeMobile(User user, Dictionary<string, string> p)
        {
            if (p["type"] == "1")
            {
                if (!Regex.IsMatch(p["mobile"], @"^\d{11}$"))
                    return Fail("1120", "手机号格式错误");
                user.mobile = p["mobile"];
            }
            else if (p["type"] == "2")
                user.mobile = string.Empty;
            else
                return Fail("1000", "参数错误");
            return Ok(null);
        }

        private string SaveFeedBack(User user, Dictionary<string, string> p)
        {
            Feedback feedback;
            if (p["type"] == "1")
            {
                feedback = new Feedback
                {
                    id = (data.feedback.Count + 1).ToString(),
                    username = user.username,
                    title = p["title"],
                    content = p["content"],
                    mobile = p["mobile"],
                    is_read = "0",
                    get_has_many = new List<Reply>()
                };
                data.feedback.Add(feedback);
            }
            else
            {
                feedback = data.feedback.Find(f => f.id == p["msgId"] && f.username == user.username);
                if (feedback == null)
                    return Fail("1140", "反馈不存在");
                feedback.get_has_many.Add(new Reply
                {
                    id = (feedback.get_has_many.Count + 1).ToString(),
                    status = "2",
                    created_at = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    rec_content = p["content"]
                });
            }
            return Ok(new { id = feedback.id });
        }

        /// <summary>
        /// Success as Service.pubService reads it: the body starts with {"status":1
        /// </summary>
        private string Ok(object result)
        {
            return "{\"status\":1,\"msg\":\"ok\",\"data\":" + json.Serialize(result) + "}";
        }

        /// <summary>
        /// Failure as Service.getErrorCode and getErrorMsg read it: the message as \uXXXX escapes only.
        /// </summary>
        private static string Fail(string code, string msg)
        {
            return "{\"status\":0,\"error_code\":\"" + code + "\",\"msg\":\"" + string.Concat(msg.Select(c => "\\u" + ((int)c).ToString("x4"))) + "\"}";
        }
    }
}
