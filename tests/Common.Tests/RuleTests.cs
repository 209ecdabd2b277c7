using System.Collections.Generic;
using Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The rules of Service that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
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
            Assert.Equal(expected, Service.getCheckCode(new List<parabase> { Para("token", "abc"), Para("key", "YOUR_API_KEY") }));
            Assert.Equal(expected, Service.getCheckCode(new List<parabase> { Para("key", "YOUR_API_KEY"), Para("token", "abc") }));
            Assert.Equal("", Service.getCheckCode(new List<parabase>()));
        }

        [Fact]
        public void UnicodeToString_DecodesWholeEscapesAndDropsACutOne()
        {
            Assert.Equal("签名错误", Service.UnicodeToString("\\u7b7e\\u540d\\u9519\\u8bef"));
            Assert.Equal("中", Service.UnicodeToString("\\u4e2d\\u65"));
        }

        [Fact]
        public void NeedUpdate_ComparesEachPartAndStaysRightWhenCalledAgain()
        {
            for (int i = 0; i < 2; i++)
            {
                Assert.True(Service.NeedUpdate("v3.0.0.0"));
                Assert.True(Service.NeedUpdate("v2.1.0.0"));
                Assert.True(Service.NeedUpdate("v2.0.1.0"));
                Assert.True(Service.NeedUpdate("v2.0.0.1"));
                Assert.False(Service.NeedUpdate("v2.0.0.0"));
                Assert.False(Service.NeedUpdate("v1.9.9.9"));
                Assert.False(Service.NeedUpdate("v2.0.x.0"));
                Assert.False(Service.NeedUpdate("v2.1"));
            }
            Assert.Equal("v2.0.0.0", Service.gVesion);
        }

        [Fact]
        public void PubService_UnreachableApi_Msg9001()
        {
            baseinfo result = Service.pubService("http://127.0.0.1:1/api/front/login", "{}");
            Assert.Equal("0", result.Status);
            Assert.Equal(MessageInfo.msg9001, result.Msg);
        }
    }
}
