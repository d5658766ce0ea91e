/*
 * Checks the small extension methods and the Helper random generators: time-ago texts,
 * enum-to-dictionary, character checks, URI query parsing, StringBuilder clearing, random strings
 * and GUIDs. Each test works on its own values, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tallalix.Foundation.Utility;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// The small extensions and the random helpers.
    /// </summary>
    public class ExtensionTests
    {
        [Fact]
        public void AgoTellsTheGapInWords()
        {
            DateTime now = DateTime.Now;
            // The extra ten seconds keep the gap safely above the whole minute while the test
            // runs; only whole units appear in the text, and a future time gives Nothing.
            Assert.Equal("5 Minutes ago", now.AddMinutes(-5).AddSeconds(-10).Ago());
            Assert.Equal("2 Hours, 3 Minutes ago", now.AddHours(-2).AddMinutes(-3).AddSeconds(-10).Ago());
            Assert.Equal("3 Days ago", now.AddDays(-3).Ago());
            Assert.Equal("Long time ago", now.AddDays(-200).Ago());
            Assert.Equal("Nothing", now.AddMinutes(10).Ago());
        }

        /// <summary>
        /// Low and Minimum share the value 1, so the dictionary test can show that aliases each
        /// keep their own key.
        /// </summary>
        private enum Level { Low = 1, Minimum = 1, High = 2 }

        [Fact]
        public void EnumToDictionaryListsNamesAndValues()
        {
            // The calling value only supplies the type; every name of the enum becomes a key with
            // its underlying value.
            Dictionary<string, object> days = DayOfWeek.Monday.ToDictionary<DayOfWeek>();
            Assert.Equal(7, days.Count);
            Assert.Equal(1, days["Monday"]);

            Dictionary<string, object> levels = Level.Low.ToDictionary<Level>();
            Assert.Equal(new[] { "High", "Low", "Minimum" }, levels.Keys.OrderBy(k => k));
            Assert.Equal(1, levels["Minimum"]);
        }

        [Fact]
        public void CharExtensionsCheckAllowedCharacters()
        {
            Assert.False('a'.IsForbiddenCharacter());
            Assert.False('-'.IsForbiddenCharacter());
            Assert.True('#'.IsForbiddenCharacter());
            Assert.True(new[] { 'a', 'b' }.Contains('b'));
            Assert.False(new[] { 'a', 'b' }.Contains('c'));
            Assert.Equal(new List<string> { "a", "b" }, new[] { 'a', 'b' }.ToStringList());
        }

        [Fact]
        public void UriParametersFromTheQuery()
        {
            // A parameter without = gets an empty value, and the list keeps query order.
            Uri uri = new Uri("http://example.com/page?id=7&name=max&flag");
            IList<UriParameter> parameters = uri.Parameters();
            Assert.Equal(new[] { "id", "name", "flag" }, parameters.Select(p => p.Key));
            Assert.Equal(new[] { "7", "max", "" }, parameters.Select(p => p.Value));
            Assert.Equal("max", uri.ParameterList()["name"]);
            // With a repeated key the dictionary form keeps the later value.
            Assert.Equal("2", new Uri("http://example.com/?a=1&a=2").ParameterList()["a"]);
        }

        [Fact]
        public void StringBuilderClearEmptiesTheGivenBuilder()
        {
            StringBuilder first = new StringBuilder("abc");
            StringBuilder second = new StringBuilder("def");
            // The static call clears its argument; as an extension, first.Clear(second) clears
            // second and leaves first's x in place.
            StringBuilderExtensions.Clear(first);
            first.Append("x");
            first.Clear(second);
            Assert.Equal("x", first.ToString());
            Assert.Equal("", second.ToString());
        }

        [Fact]
        public void HelperGeneratesRandomStringsAndGuids()
        {
            const string plain = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvw";
            string text = Helper.GenerateRandomString(200, false);
            Assert.Equal(200, text.Length);
            Assert.True(text.All(c => plain.IndexOf(c) >= 0));
            // With special characters allowed, 500 characters are expected to include at least one
            // outside the plain set; a length of 0 gives an empty string.
            Assert.True(Helper.GenerateRandomString(500, true).Any(c => plain.IndexOf(c) < 0));
            Assert.Equal("", Helper.GenerateRandomString(0, true));
            Assert.NotEqual(Helper.GenerateRandomString(20, false), Helper.GenerateRandomString(20, false));

            Guid guid;
            // NewGuid is a property that yields a fresh, parseable GUID text on every read.
            Assert.True(Guid.TryParse(Helper.NewGuid, out guid));
            Assert.NotEqual(Helper.NewGuid, Helper.NewGuid);
        }
    }
}
