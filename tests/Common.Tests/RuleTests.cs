using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The rules of Service that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Builds one parameter entry so the check code tests can list parameters in any order.
        /// </summary>
        private static parabase Para(string key, string value)
        {
            parabase p = new parabase();
            p.Parakey = key;
            p.ParaValue = value;
            return p;
        }

        [Fact]
        public void CheckCode_SortedParametersHashedUpperCase()
        {
            //MD5("key=YOUR_API_KEY&token=abc")
            string expected = "76A41754DECC076F2721B233E450B0D5";
            // The same two parameters in either order give the same hash, so getCheckCode sorts
            // them before hashing.
            Assert.Equal(expected, Service.getCheckCode(new List<parabase> { Para("token", "abc"), Para("key", "YOUR_API_KEY") }));
            Assert.Equal(expected, Service.getCheckCode(new List<parabase> { Para("key", "YOUR_API_KEY"), Para("token", "abc") }));
            // An empty parameter list gives an empty string, not the hash of empty input.
            Assert.Equal("", Service.getCheckCode(new List<parabase>()));
        }

        [Fact]
        public void UnicodeToString_DecodesWholeEscapesAndDropsACutOne()
        {
            Assert.Equal("签名错误", Service.UnicodeToString("\\u7b7e\\u540d\\u9519\\u8bef"));
            Assert.Equal("中", Service.UnicodeToString("\\u4e2d\\u65"));
        }

        /// <summary>
        /// Posts through pubService to a listener that answers the given body.
        /// </summary>
        private static baseinfo Answer(string body)
        {
            // Each call binds the fixed port 18082 and answers exactly one request, so calls must
            // run one after another.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18082/");
            listener.Start();
            listener.BeginGetContext(ar =>
            {
                HttpListenerContext context = listener.EndGetContext(ar);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }, null);
            try
            {
                return Service.pubService("http://127.0.0.1:18082/api/front/login", "{}");
            }
            finally
            {
                // Closing in finally frees the port even when pubService throws, so the next
                // Answer call can bind it again.
                listener.Close();
            }
        }

        [Fact]
        public void PubService_ErrorMessageEscapedCutPlainOrMixed()
        {
            Assert.Equal("账号或密码错误", Answer("{\"status\":0,\"error_code\":\"1001\",\"msg\":\"账号或密码错误\"}").Msg);
            Assert.Equal("sign错误", Answer("{\"status\":0,\"error_code\":\"1002\",\"msg\":\"sign\\u9519\\u8bef\"}").Msg);
            // Twelve escaped characters come back as ten, while Error_Code is still read from the
            // reply.
            baseinfo cut = Answer("{\"status\":0,\"error_code\":\"1007\",\"msg\":\"" + string.Concat(Enumerable.Repeat("\\u8d26", 12)) + "\"}");
            Assert.Equal("1007", cut.Error_Code);
            Assert.Equal(new string('账', 10), cut.Msg);
            // The keys come in a different order and msg contains a comma, yet Status is still
            // read correctly.
            Assert.Equal("0", Answer("{\"status\":0,\"msg\":\"账号,密码错误\",\"error_code\":\"1001\"}").Status);
        }

        [Fact]
        public void NeedUpdate_ComparesEachPartAndStaysRightWhenCalledAgain()
        {
            // The checks run twice to show that NeedUpdate gives the same answers on repeated
            // calls.
            for (int i = 0; i < 2; i++)
            {
                Assert.True(Service.NeedUpdate("v3.0.0.0"));
                Assert.True(Service.NeedUpdate("v2.1.0.0"));
                Assert.True(Service.NeedUpdate("v2.0.1.0"));
                Assert.True(Service.NeedUpdate("v2.0.0.1"));
                Assert.False(Service.NeedUpdate("v2.0.0.0"));
                Assert.False(Service.NeedUpdate("v1.9.9.9"));
                // A part that is not a number, or a version with fewer than four parts, counts as
                // no update.
                Assert.False(Service.NeedUpdate("v2.0.x.0"));
                Assert.False(Service.NeedUpdate("v2.1"));
            }
            Assert.Equal("v2.0.0.0", Service.gVesion);
        }

        [Fact]
        public void PubService_UnreachableApi_Msg9001()
        {
            // Nothing is expected to listen on loopback port 1, so the request fails and
            // pubService reports status "0" with msg9001.
            baseinfo result = Service.pubService("http://127.0.0.1:1/api/front/login", "{}");
            Assert.Equal("0", result.Status);
            Assert.Equal(MessageInfo.msg9001, result.Msg);
        }
    }
}
