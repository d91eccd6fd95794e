/*
 * Runs end-to-end NUnit checks: each test drives the site's pages with GET or form POST requests,
 * then queries the rows those requests left behind with direct SQL. Send chooses GET or POST from
 * whether field pairs are given, Page adds the 200 check and returns the body, and Scalar opens a
 * fresh connection per query. Each test tags its rows with a new GUID, so repeated runs on the
 * same file don't disturb its counts. The fixture's single HttpClient keeps cookies in its default
 * handler, so a login or anti-forgery cookie holds for the requests that follow.
 */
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
        /// <summary>
        /// With PORT unset the port is 8080; the trailing slash makes a relative path such as
        /// "Contact/Add" append to the base rather than replace its last segment.
        /// </summary>
        private readonly HttpClient client = new HttpClient
        {
            BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/")
        };

        private HttpResponseMessage Send(string path, params string[] form)
        {
            if (form.Length == 0)
                return client.GetAsync(path).Result;
            // The form holds name/value pairs in turn: for ("Name","x","Email","y"), Range(0,2)
            // pairs form[0] with form[1] and form[2] with form[3]; an odd last item is dropped by
            // the integer division.
            var fields = Enumerable.Range(0, form.Length / 2).Select(i => new KeyValuePair<string, string>(form[2 * i], form[2 * i + 1]));
            return client.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
        }

        private string Page(string path, params string[] form)
        {
            var response = Send(path, form);
            // The path is the assertion message, so a failure names the page that didn't answer
            // 200.
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, path);
            return response.Content.ReadAsStringAsync().Result;
        }

        private static object Scalar(string sql, params object[] values)
        {
            // The path climbs two levels from the test output directory, so the tests must run
            // from a folder two below the one holding src, such as tests/bin.
            using (var connection = new SqliteConnection("Data Source=" + TestContext.CurrentContext.TestDirectory + "/../../src/App_Data/Database1.sqlite"))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                // Values bind in order as @p0, @p1 and so on, the names the SQL strings use.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                // Returns the first column of the first row; SQLite's COUNT(*) comes back as a
                // long, which NUnit's AreEqual compares numerically with an int. For an UPDATE the
                // statement still runs and null is returned.
                return command.ExecuteScalar();
            }
        }

        private static string Unique()
        {
            // The "N" format gives 32 hex digits without dashes, a value no earlier run will have
            // stored.
            return Guid.NewGuid().ToString("N");
        }

        [Test]
        public void EveryPageOfTheLayoutOpens()
        {
            // The capture drops the leading slash of each root-relative link, so Page resolves it
            // against the base address.
            var links = Regex.Matches(Page(""), "href=\"/([^\"]+)\"");
            // Pins the home page at exactly 25 such links, so adding or removing one fails here
            // before each link is required to answer 200.
            Assert.AreEqual(25, links.Count);
            foreach (Match link in links)
                Page(link.Groups[1].Value);
        }

        [Test]
        public void ContactMessageIsStoredAndTheFormComesBack()
        {
            var name = Unique();
            // The reply must again contain a form posting to Contact/Add, and the stored row is
            // found by the unique name with every other field matching.
            StringAssert.Contains("action=\"/Contact/Add\"", Page("Contact/Add", "Name", name, "Email", "a@b.c", "Phone", "12", "Text", "Hi"));
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM ContactU WHERE Name = @p0 AND Email = 'a@b.c' AND Phone = '12' AND Text = 'Hi'", name));
        }

        private string SignUp()
        {
            var user = Unique();
            // The Sign up heading in the reply shows the form comes back after the post; the query
            // in the next test then checks every posted field except Password.
            StringAssert.Contains("<h2>Sign up</h2>", Page("Login_SignUp/Add", "FullName", "Ann", "Username", user, "Email", "a@b.c",
                "Password", "pw", "ConformPassword", "pw", "CardType", "Visa", "CardNumber", "41"));
            return user;
        }

        [Test]
        public void SignedUpUserLogsInButNotAsAdminUntilGivenTheAdminRole()
        {
            var user = SignUp();
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM RegUser WHERE Username = @p0 AND FullName = 'Ann' AND Email = 'a@b.c' "
                + "AND ConformPassword = 'pw' AND CardType = 'Visa' AND CardNumber = '41'", user));
            // The same credentials pass ordinary login, fail with a wrong password, and fail admin
            // login until the Role column is set to Admin directly in the database.
            StringAssert.Contains("<h2>Success</h2>", Page("Login_SignUp/Verify", "Username", user, "Password", "pw"));
            StringAssert.Contains("<h2>error</h2>", Page("Login_SignUp/Verify", "Username", user, "Password", "wrong"));
            StringAssert.Contains("<h2>error</h2>", Page("Login_SignUp/VerifyAdmin", "Username", user, "Password", "pw"));
            Scalar("UPDATE RegUser SET Role = 'Admin' WHERE Username = @p0", user);
            StringAssert.Contains("<h2>SuccessAdmin</h2>", Page("Login_SignUp/VerifyAdmin", "Username", user, "Password", "pw"));
        }

        [Test]
        public void OnlyTheLoggedInUserEditsTheirProfile()
        {
            var user = SignUp();
            var id = Scalar("SELECT Id FROM RegUser WHERE Username = @p0", user).ToString();
            // Before any login, both Edit/{id} and EditOk?Id={id} must answer with the login page
            // rather than the profile.
            foreach (var path in new[] { "Edit/", "EditOk?Id=" })
                StringAssert.Contains("<h2>Log in</h2>", Page("Login_SignUp/" + path + id));
            // The client's cookies carry this login, which is why the following Edit request shows
            // the stored FullName.
            Page("Login_SignUp/Verify", "Username", user, "Password", "pw");
            StringAssert.Contains("value=\"Ann\"", Page("Login_SignUp/Edit/" + id));
            Page("Login_SignUp/EditOk", "Id", id, "FullName", "Bo", "Username", user, "Email", "b@c.d", "Password", "pw2", "ConformPassword", "pw2", "CardType", "Amex", "CardNumber", "34");
            // Id and Username must be unchanged while FullName and ConformPassword hold the edited
            // values.
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM RegUser WHERE Id = @p0 AND Username = @p1 AND FullName = 'Bo' AND ConformPassword = 'pw2'", id, user));
        }

        private string Token(string path)
        {
            // Reads the hidden anti-forgery field from the form page; the same client then posts
            // it, so the field and the cookie issued with it travel together. With no such field,
            // the result is an empty string.
            return Regex.Match(Page(path), "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
        }

        [Test]
        public void VoucherSentFromTheHomePageIsStoredAndListedOnlyWithABookName()
        {
            var book = Unique();
            // A voucher posted from the home page must then appear in the Gift list by its unique
            // book name.
            Page("Home/GiftIndex", "BookName", book, "RecepientAddress", "Street", "Your_Email", "a@b.c");
            StringAssert.Contains(book, Page("Gift/Index"));
            var address = Unique();
            // With an empty BookName the form returns the required message, and the fresh address
            // proves no row was written.
            StringAssert.Contains("Book Name is required", Page("Home/GiftIndex", "BookName", "", "RecepientAddress", address, "Your_Email", "a@b.c"));
            Assert.AreEqual(0, Scalar("SELECT COUNT(*) FROM GiftVoucher WHERE RecepientAddress = @p0", address));
        }

        [Test]
        public void VouchersAreCreatedEditedAndDeletedOnlyWithTheAntiForgeryToken()
        {
            var book = Unique();
            // Each POST below first fetches its own token with a GET of the same path.
            Page("Gift/Create", "__RequestVerificationToken", Token("Gift/Create"), "BookName", book, "RecepientAddress", "Street", "Your_Email", "a@b.c");
            var id = Scalar("SELECT Id FROM GiftVoucher WHERE BookName = @p0", book).ToString();
            StringAssert.Contains(book, Page("Gift/Details/" + id));
            Page("Gift/Edit/" + id, "__RequestVerificationToken", Token("Gift/Edit/" + id), "Id", id, "BookName", book, "RecepientAddress", "Road", "Your_Email", "a@b.c");
            Assert.AreEqual("Road", Scalar("SELECT RecepientAddress FROM GiftVoucher WHERE Id = @p0", id));
            // A delete posted without the token must not get 200, and the row must remain.
            Assert.AreNotEqual(HttpStatusCode.OK, Send("Gift/Delete/" + id, "id", id).StatusCode);
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM GiftVoucher WHERE Id = @p0", id));
            Page("Gift/Delete/" + id, "__RequestVerificationToken", Token("Gift/Delete/" + id));
            Assert.AreEqual(0, Scalar("SELECT COUNT(*) FROM GiftVoucher WHERE Id = @p0", id));
            // Once the row is deleted, Edit on that id must answer 404.
            Assert.AreEqual(HttpStatusCode.NotFound, Send("Gift/Edit/" + id).StatusCode);
        }

        [Test]
        public void BookIsAddedToACategoryOnlyWithEveryField()
        {
            var name = Unique();
            // A full set of fields stores exactly one row, with Price compared as the number 9.5.
            Page("Categories/AddCategoryIndex", "Writer", "W", "Publisher", "P", "Price", "9.5", "Edition", "2", "Name", name);
            Assert.AreEqual(1, Scalar("SELECT COUNT(*) FROM BookCategory WHERE Name = @p0 AND Writer = 'W' AND Publisher = 'P' AND Price = 9.5 AND Edition = '2'", name));
            name = Unique();
            // Leaving out Writer returns its required-field message, and the fresh name shows
            // nothing was stored.
            StringAssert.Contains("The Writer field is required.", Page("Categories/AddCategoryIndex", "Publisher", "P", "Price", "9.5", "Edition", "2", "Name", name));
            Assert.AreEqual(0, Scalar("SELECT COUNT(*) FROM BookCategory WHERE Name = @p0", name));
        }
    }
}
