using System;
using System.Configuration;
using System.Web.Script.Serialization;
using Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Starts stubs/ApiServer on the ApiPath of App.config, the address that Service posts to.
    /// </summary>
    public class ApiFixture : IDisposable
    {
        private readonly ApiServer.Server server;

        public ApiFixture()
        {
            // HttpListener prefixes must end in "/", so one is added to ApiPath. The server reads
            // data.json and oss/ from the test output folder.
            server = new ApiServer.Server(ConfigurationManager.AppSettings["ApiPath"] + "/", AppDomain.CurrentDomain.BaseDirectory);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Logs in as Login.LoginIn does and reads the answer the way it does.
        /// </summary>
        public static LoginInfo Login(string username, string password)
        {
            baseinfo data = Service.Post_LoginIn(username, password, Service.G_Sub_Id);
            // A failed login fails the test here instead of giving an empty LoginInfo.
            Assert.Equal("1", data.Status);
            return new JavaScriptSerializer().Deserialize<LoginInfo>(data.Msg);
        }
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }
}
