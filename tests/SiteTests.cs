using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using NUnit.Framework;

namespace FirstTry.Tests
{
    // Talks HTTP to the site as start.sh serves it, and reads its SQLite file back.
    public class SiteTests
    {
        private readonly HttpClient client = new HttpClient
        {
            BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/")
        };

        private HttpResponseMessage Send(string path, params string[] form)
        {
            if (form.Length == 0)
                return client.GetAsync(path).Result;
            var fields = Enumerable.Range(0, form.Length / 2).Select(i => new KeyValuePair<string, string>(form[2 * i], form[2 * i + 1]));
            return client.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
        }

        private string Page(string path, params string[] form)
        {
            var response = Send(path, form);
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, path);
            return response.Content.ReadAsStringAsync().Result;
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (var connection = new SqliteConnection("Data Source=" + TestContext.CurrentContext.TestDirectory + "/../../src/App_Data/Database1.sqlite"))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        private static string Unique()
        {
            return Guid.NewGuid().ToString("N");
        }

        [Test]
        public void StorePagesOpenFromTheLayout()
        {
            var layout = Page("");
            foreach (var page in new[] { "Home/Index", "Home/Contact", "Home/ReadMore", "Home/Gift", "Home/ThanksForGiftVoucher",
                "NewRelease/NewRelease", "Details/Details", "Details2/Details2", "Details3/Details3", "Details4/Details4", "Cart/Cart", "Buy/Buy",
                "Categories/Religious", "Categories/Fiction", "Categories/Education", "Categories/Health", "Categories/Computer", "Categories/Politics" })
            {
                StringAssert.Contains("href=\"/" + page + "\"", layout);
                StringAssert.Contains("<h2>" + page.Split('/')[1] + "</h2>", Page(page));
            }
        }

        [Test]
        public void ContactMessageIsStoredAndTheFormComesBack()
        {
            var name = Unique();
            StringAssert.Contains("action=\"/Contact/Add\"", Page("Contact/Add", "Name", name, "Email", "a@b.c", "Phone", "12", "Text", "Hi"));
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM ContactU WHERE Name = @p0 AND Email = 'a@b.c' AND Phone = '12' AND Text = 'Hi'", name));
        }

        private string SignUp()
        {
            var user = Unique();
            StringAssert.Contains("<h2>Sign up</h2>", Page("Login_SignUp/Add", "FullName", "Ann", "Username", user, "Email", "a@b.c",
                "Password", "pw", "ConformPassword", "pw", "CardType", "Visa", "CardNumber", "41"));
            return user;
        }

        [Test]
        public void SignedUpUserLogsInAndAWrongPasswordGoesToTheErrorPage()
        {
            var user = SignUp();
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM RegUser WHERE Username = @p0 AND FullName = 'Ann' AND Email = 'a@b.c' "
                + "AND ConformPassword = 'pw' AND CardType = 'Visa' AND CardNumber = '41'", user));
            StringAssert.Contains("<h2>Success</h2>", Page("Login_SignUp/Verify", "Username", user, "Password", "pw"));
            StringAssert.Contains("<h2>error</h2>", Page("Login_SignUp/Verify", "Username", user, "Password", "wrong"));
        }

        [Test]
        public void AdminLogsIn()
        {
            StringAssert.Contains("<h2>SuccessAdmin</h2>", Page("Login_SignUp/VerifyAdmin", "Username", SignUp(), "Password", "pw"));
        }

        [Test]
        public void EditedProfileIsStored()
        {
            var id = Scalar("SELECT Id FROM RegUser WHERE Username = @p0", SignUp()).ToString();
            StringAssert.Contains("value=\"Ann\"", Page("Login_SignUp/Edit/" + id));
            var user = Unique();
            Page("Login_SignUp/EditOk", "Id", id, "FullName", "Bo", "Username", user, "Email", "b@c.d", "Password", "pw2", "ConformPassword", "pw2", "CardType", "Amex", "CardNumber", "34");
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM RegUser WHERE Id = @p0 AND Username = @p1 AND FullName = 'Bo' AND Email = 'b@c.d' "
                + "AND Password = 'pw2' AND ConformPassword = 'pw2' AND CardType = 'Amex' AND CardNumber = '34'", id, user));
        }
    }
}
