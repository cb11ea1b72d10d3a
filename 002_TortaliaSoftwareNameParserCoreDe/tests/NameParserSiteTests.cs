/*
 * Runs the site in memory through WebApplicationFactory and checks the HTML it returns. A GET of /
 * must render a form posting to / with the UserName, LicenseKey and Name fields. A POST with a
 * name must show the licence refusal as the FirstName value, with no validation error. A POST with
 * an empty name must bring back the Required message and keep the posted user name.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using TortaliaSoftware.NameParserCoreDemo.Controllers;
using Xunit;

namespace TortaliaSoftware.NameParserCoreDemo.Tests
{
    public class NameParserSiteTests : IClassFixture<WebApplicationFactory<NameParserController>>
    {
        private readonly HttpClient _client;

        public NameParserSiteTests(WebApplicationFactory<NameParserController> factory)
        {
            _client = factory.CreateClient();
        }

        /// <summary>
        /// Posts the fixed user name and licence key with the given name to /, insists on status
        /// 200, and returns the page.
        /// </summary>
        private async Task<string> Post(string name)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "UserName", "someone" }, { "LicenseKey", "ABCD-1234" }, { "Name", name }
            });
            var response = await _client.PostAsync("/", form);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task GetShowsTheForm()
        {
            string page = await _client.GetStringAsync("/");
            Assert.Contains("<form action=\"/\" method=\"post\"", page);
            Assert.Contains("name=\"UserName\"", page);
            Assert.Contains("name=\"LicenseKey\"", page);
            Assert.Contains("name=\"Name\"", page);
        }

        [Fact]
        public async Task ParseShowsTheLicenceRefusalInFirstName()
        {
            // NameParserLogic refuses every key, so its refusal message stands where the first
            // name would.
            string page = await Post("Mr John Smith");
            Assert.Contains("id=\"FirstName\" name=\"FirstName\" type=\"text\" value=\"The license key is not valid", page);
            Assert.DoesNotContain("field-validation-error", page);
        }

        [Fact]
        public async Task EmptyNameShowsTheRequiredMessage()
        {
            // An empty Name fails the Required attribute, so the form comes back with that message
            // and the posted values.
            string page = await Post("");
            Assert.Contains("class=\"field-validation-error\" data-valmsg-for=\"Name\" data-valmsg-replace=\"true\">Please enter a name to parse</span>", page);
            Assert.Contains("value=\"someone\"", page);
        }
    }
}
