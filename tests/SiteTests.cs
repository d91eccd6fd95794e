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
    }
}
