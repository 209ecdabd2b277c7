/*
 * Runs each client job end to end against the API server that the "api" collection fixture starts
 * once and shares across these tests. State a test changes (read marks, the SMS mobile, new
 * feedback, the password) therefore stays in memory for the tests after it. Each test calls
 * Service and then either deserializes the JSON carried in the returned baseinfo's Msg into the
 * answer classes, or downloads files from the served oss address. Logins rely on data.json holding
 * the user teacher with password 123456, which the password test puts back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// One test a job, through Service and the answer classes, read the way the windows read them.
    /// </summary>
    [Collection("api")]
    public class JobTests
    {
        /// <summary>
        /// One serializer shared by every test and helper, used to turn the answer JSON in Msg into
        /// the answer classes.
        /// </summary>
        private static readonly JavaScriptSerializer js = new JavaScriptSerializer();

        /// <summary>
        /// The key that StudyDaYuWen.ComMethod encrypts and decrypts lesson files with.
        /// </summary>
        private const string DesKey = "<DES_FILE_KEY>";

        /// <summary>
        /// Logs in afresh on each call, so every caller gets a new token. The server keeps all
        /// earlier tokens, mapped to the same user object.
        /// </summary>
        private static string Token()
        {
            return ApiFixture.Login("teacher", "123456").Data.Token;
        }

        /// <summary>
        /// A GUID-named folder under the temp path, new on each call, so downloads from different
        /// tests never share a file name.
        /// </summary>
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The message list carries both the messages with their read state and the mobile number
        /// set for SMS notice, so tests use it to check both.
        /// </summary>
        private static sysMessagedata Messages(string token)
        {
            return js.Deserialize<sysMessageinfo>(Service.Post_SysMessageList(token).Msg).Data;
        }

        /// <summary>
        /// Page "1" with page size "15" gives the user's newest fifteen feedback entries. The
        /// server reverses the user's list, so index 0 is the most recent one saved.
        /// </summary>
        private static List<question> History(string token)
        {
            return js.Deserialize<questionInfo>(Service.Post_HistoryList("1", token, "15").Msg).Data;
        }

        /// <summary>
        /// Opening a detail makes the server set that feedback's is_read to "0", which History then
        /// shows.
        /// </summary>
        private static questionreturn Detail(string token, string id)
        {
            return js.Deserialize<questionreturnInfo>(Service.Post_ReturnDetail(token, id).Msg).Data;
        }

        [Fact]
        public void Start_ServedVersionIsThisOne_NoUpdate()
        {
            // Passes only if the version in data.json equals Service.gVesion, so NeedUpdate sees
            // the served version as not newer.
            baseinfo result = Service.GetVersion(Service.G_Sub_Id);
            versionData version = js.Deserialize<versionData>(result.Msg);
            Assert.Equal(Service.gVesion, version.Data.version);
            Assert.False(Service.NeedUpdate(version.Data.version));
        }

        [Fact]
        public void Login_LoadsCategoriesPagesCoversAndQrCode()
        {
            LoginInfo login = ApiFixture.Login("teacher", "123456");
            globalData all = login.Data.SubInfo;
            Assert.Equal(new[] { "楷书", "行书" }, all.Sub_Info.Select(c => c.LC_NAME).ToArray());
            // Books and lessons come in pages of ten, so the first category's 11 books give pages
            // of 10 and 1, and the first book's 11 lessons give the same.
            Assert.Equal(new[] { 10, 1 }, all.Sub_Info[0].Lib_Arr.Select(page => page.Count).ToArray());
            teachbookall book = all.Sub_Info[0].Lib_Arr[0][0];
            Assert.Equal(new[] { 10, 1 }, book.Les_Arr.Select(page => page.Count).ToArray());

            string cover = Path.Combine(TempDir(), book.Img_Name);
            using (WebClient wc = new WebClient())
            {
                // Img_Url is joined straight to Img_Name with no separator. The server maps the
                // path after /oss/ onto its oss folder.
                wc.DownloadFile(all.Oss_Url + "/" + book.Img_Url + book.Img_Name, cover);
                Assert.NotEmpty(wc.DownloadData(login.Data.QrCodeUrl));
            }
            Assert.True(new FileInfo(cover).Length > 0);
        }

        [Fact]
        public void Login_WrongPassword_DecodedMessage()
        {
            baseinfo data = Service.Post_LoginIn("teacher", "wrong", Service.G_Sub_Id);
            Assert.Equal("0", data.Status);
            Assert.Equal("1001", data.Error_Code);
            Assert.Equal("账号或密码错误", data.Msg);
        }

        [Fact]
        public void Login_StoppedAccount_OfficePhone()
        {
            baseinfo data = Service.Post_LoginIn("stopped", "123456", Service.G_Sub_Id);
            Assert.Equal("1007", data.Error_Code);
            Assert.Equal("账号已停用", data.Msg);
            // After a refused login the window shows the office phone, fetched with the same
            // signed-project id.
            projectPhone phone = js.Deserialize<projectPhone>(Service.get_ProjectPhone(Service.G_Sub_Id).Msg);
            Assert.Equal("400-800-1234", phone.Data.Sub_Tel);
        }

        [Fact]
        public void Lesson_PptDownloadedEncryptedAndOpenedDecrypted()
        {
            LoginInfo login = ApiFixture.Login("teacher", "123456");
            lesall lesson = login.Data.SubInfo.Sub_Info[0].Lib_Arr[0][0].Les_Arr[0][0];
            string dir = TempDir();
            string local = Path.Combine(dir, lesson.Ppt_Name);
            using (WebClient wc = new WebClient())
                wc.DownloadFile(login.Data.SubInfo.Oss_Url + "/" + lesson.Ppt_Downurl + lesson.Ppt_Name, local);
            DESFile.DecryptFile(local, Path.Combine(dir, "open.ppt"), DesKey);
            Assert.Equal("placeholder lesson PPT k10101\n", File.ReadAllText(Path.Combine(dir, "open.ppt")));
        }

        [Fact]
        public void TeacherTraining_VideoKeptEncryptedPlaysDecrypted_PdfDownloaded()
        {
            LoginInfo login = ApiFixture.Login("teacher", "123456");
            string oss = login.Data.SubInfo.Oss_Url;
            lesall lesson = login.Data.SubInfo.Sub_Info[0].Lib_Arr[0][0].Les_Arr[0][1];
            string dir = TempDir();
            string vedioinit = Path.Combine(dir, "init.mp4");
            string pdf = Path.Combine(dir, lesson.Pdf_Name);
            using (WebClient wc = new WebClient())
            {
                // The video arrives as plain bytes. It is encrypted locally under Vedio_Name and
                // only decrypted to play.mp4 when played, so both asserts check a full round trip.
                wc.DownloadFile(oss + "/" + lesson.Vedio_Downurl + lesson.Vedio_Name, vedioinit);
                wc.DownloadFile(oss + "/" + lesson.Pdf_Downurl + lesson.Pdf_Name, pdf);
            }
            DESFile.EncryptFile(vedioinit, Path.Combine(dir, lesson.Vedio_Name), DesKey);
            Assert.NotEqual(File.ReadAllBytes(vedioinit), File.ReadAllBytes(Path.Combine(dir, lesson.Vedio_Name)));
            DESFile.DecryptFile(Path.Combine(dir, lesson.Vedio_Name), Path.Combine(dir, "play.mp4"), DesKey);
            Assert.Equal(File.ReadAllBytes(vedioinit), File.ReadAllBytes(Path.Combine(dir, "play.mp4")));
            Assert.Equal("placeholder PDF lesson plan p10102\n", File.ReadAllText(pdf));
        }

        [Fact]
        public void Resources_IndexListSearchAndDownload()
        {
            string token = Token();
            resourcedata index = js.Deserialize<resourcereturn>(Service.get_ResourceIndex(token).Msg).Data;
            Assert.Equal(new[] { "教案", "课件", "素材" }, index.Resou_List.Select(r => r.Resou_Name).ToArray());
            string pid = index.Resou_List[0].ID;
            // An empty search matches every entry, because Contains("") is always true, so both
            // children of the first top-level entry are listed. The server's resouList handler
            // reads only pid and search, so the page arguments do not change this answer.
            resourcedetaildata list = js.Deserialize<resourcedetailreturn>(Service.get_ResourceList(token, pid, "", "1", "1").Msg).Data;
            Assert.Equal(pid, list.Pid);
            Assert.Equal(2, list.Resou_List.Count);
            resourcedetaildata found = js.Deserialize<resourcedetailreturn>(Service.get_ResourceList(token, pid, "行书", "1", "1").Msg).Data;
            studyresource file = Assert.Single(found.Resou_List);
            // A search wrapped in quote marks finds nothing. This shows the quotes reach the
            // server as literal characters of the search text and are not stripped or broken by
            // escaping.
            Assert.Empty(js.Deserialize<resourcedetailreturn>(Service.get_ResourceList(token, pid, "\"行书\"", "1", "1").Msg).Data.Resou_List);

            string path = Path.Combine(TempDir(), file.Resou_Name + "." + file.File_Ext);
            Assert.True(Service.HttpDownload(index.Oss_Url + "/" + file.File_Url + file.File_Name, path));
            Assert.Equal("placeholder teaching resource jiaoan2.pdf\n", File.ReadAllText(path));
        }

        [Fact]
        public void Messages_DetailMarksUnreadAsRead()
        {
            string token = Token();
            // Takes the first unread message. The read mark it sets persists for the fixture's
            // lifetime, so this relies on data.json having at least one unread message.
            sysMessage unread = Messages(token).Data.First(m => m.ReadStatus == "0");
            Assert.Equal("1", Service.Post_ChangeStatus(token, unread.ID).Status);
            Assert.Equal("1", Messages(token).Data.Single(m => m.ID == unread.ID).ReadStatus);
        }

        [Fact]
        public void SmsNotice_SetThenCancel()
        {
            string token = Token();
            // Type "1" sets an 11-digit mobile, and a number of any other form is refused with
            // 1120. Type "2" clears the mobile to an empty string, whatever mobile is passed.
            baseinfo set = Service.Post_Phone("1", token, "13912345678");
            Assert.Equal("1", js.Deserialize<statusChangeinfo>(set.Msg).Status);
            Assert.Equal("13912345678", Messages(token).GetSystemMobile);
            Assert.Equal("1", Service.Post_Phone("2", token, string.Empty).Status);
            Assert.Equal("", Messages(token).GetSystemMobile);
        }

        [Fact]
        public void Feedback_NewReplyMarkDetailNewAndReply()
        {
            string token = Token();
            // The seeded feedback starts with is_read "1" and one reply with status "1". Opening
            // its detail turns is_read to "0".
            question old = History(token).Single(q => q.Title == "课件打不开");
            Assert.Equal("1", old.Is_Read);
            Assert.Equal("1", Detail(token, old.ID).Get_Has_Many.Single().Status);
            Assert.Equal("0", History(token).Single(q => q.ID == old.ID).Is_Read);

            // Type "1" creates a new entry whose id is the feedback count plus one. Any other type
            // adds a reply with status "2" to the entry named by the id.
            baseinfo saved = Service.Post_SaveReturnDetail("1", "", "视频卡顿", token, "13800000000", "师训视频播放卡顿。");
            Assert.Equal("1", js.Deserialize<statusChangeinfo>(saved.Msg).Status);
            question mine = History(token)[0];
            Assert.Equal("视频卡顿", mine.Title);
            Service.Post_SaveReturnDetail("2", mine.ID, "", token, "", "换了网络仍然\"卡顿\"\\");
            historyreturn reply = Detail(token, mine.ID).Get_Has_Many.Single();
            Assert.Equal("2", reply.Status);
            // Quotes and a backslash in the reply must come back unchanged, which checks the
            // escaping in both directions.
            Assert.Equal("换了网络仍然\"卡顿\"\\", reply.Rec_content);
        }

        [Fact]
        public void ChangePassword_WrongOldRefusedThenNewOneLogsIn()
        {
            string token = Token();
            // The second argument is the new password and the third is the old one, which the
            // server compares with the stored password; a wrong old one gives 1110.
            Assert.Equal("1110", Service.EditPassWord(token, "65\"43\\21", "wrong").Error_Code);
            try
            {
                baseinfo changed = Service.EditPassWord(token, "65\"43\\21", "123456");
                Assert.Equal("1", js.Deserialize<baseinfo>(changed.Msg).Status);
                Assert.Equal("1", Service.Post_LoginIn("teacher", "65\"43\\21", Service.G_Sub_Id).Status);
            }
            finally
            {
                // Restores 123456 so that later logins in the shared server still work. The token
                // stays valid after the change because it maps to the user object, not to the
                // password.
                Service.EditPassWord(token, "123456", "65\"43\\21");
            }
        }

        [Fact]
        public void RemainingCalls_BookPageLessonListSayingUserInfo()
        {
            string token = Token();
            // This answer's data is a flat list of books, because the server merges the selected
            // page into one list. So it is lifted out of a dictionary and converted. Page 2 of a
            // category with 11 books holds only the eleventh.
            object page = js.Deserialize<Dictionary<string, object>>(Service.Post_TeachingBook(token, "1", "1", "2").Msg)["data"];
            Assert.Equal("楷书第十一册", js.ConvertToType<List<teachingbook>>(page).Single().Lib_Name);
            // An empty page is not a number, so the server returns all lesson pages, 10 and 1.
            lessonInfo lessons = js.Deserialize<lessonInfo>(Service.Post_Lesson(token, "1", "101", "").Msg);
            Assert.Equal(new[] { 10, 1 }, lessons.Data.Select(p => p.Count).ToArray());
            Assert.Equal("1", Service.Post_MingYan(token).Status);
            Assert.Equal("1", Service.Post_UserProject(token).Status);
        }

        [Fact]
        public void HttpDownload_MissingFile_FalseAndNothingSaved()
        {
            string path = Path.Combine(TempDir(), "missing.pdf");
            // The server answers a missing file with 404. HttpDownload then returns false, and the
            // assert after it checks that no file is left at the target path.
            Assert.False(Service.HttpDownload(ApiFixture.Login("teacher", "123456").Data.SubInfo.Oss_Url + "/res/missing.pdf", path));
            Assert.False(File.Exists(path));
        }
    }
}
