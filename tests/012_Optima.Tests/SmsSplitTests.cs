/*
 * Tests SMS splitting by calling SmsSplit's non-public SplitMessages by reflection. Non-ASCII text
 * is cut after spaces into parts of at most 140 characters. ASCII text of up to 160 characters
 * stays whole. Every part keeps the original phone number, local id and sensitive flag, and
 * joining the parts gives back the text. The last test asks SmsSendingService to send by a record
 * id that has no CDN.Sms row.
 */
using System;
using System.Linq;
using System.Reflection;
using Optima.Common.Logic.Sms;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// Messages over one SMS are cut into parts before sending (SmsSvcClientWrapper uses SmsSplit).
    /// </summary>
    public class SmsSplitTests
    {
        private static SmsData[] Split(params SmsData[] messages)
        {
            // GetMethod returns null if the method is renamed, and the Invoke below then throws,
            // failing every test that uses Split.
            var method = typeof(SmsSplit).GetMethod("SplitMessages", BindingFlags.Instance | BindingFlags.NonPublic);
            return (SmsData[])method.Invoke(new SmsSplit(), new object[] { messages });
        }

        [Fact]
        public void LongPolishTextIsCutAtWordsIntoPartsOf140()
        {
            string word = "zażółć ";
            string text = string.Concat(Enumerable.Repeat(word, 50)).TrimEnd();   // 349 characters, not ASCII
            var parts = Split(new SmsData("600100200", text, 7, true));

            // Parts of at most 140 characters give 140 + 140 = 280, which is below 349, so three
            // parts are needed.
            Assert.Equal(3, parts.Length);
            Assert.All(parts, p => Assert.True(p.MessageText.Length <= 140));
            // Every part except the last ends in a space, so cuts fall after a word, never inside
            // one.
            Assert.All(parts.Take(parts.Length - 1), p => Assert.EndsWith(" ", p.MessageText));
            Assert.Equal(text, string.Concat(parts.Select(p => p.MessageText)));
            Assert.All(parts, p => { Assert.Equal("600100200", p.PhoneNumber); Assert.Equal(7, p.LocalId); Assert.True(p.SensitiveData); });
        }

        [Fact]
        public void AsciiTextOf160StaysWholeAnd161IsCut()
        {
            var one = Split(new SmsData("1", new string('a', 160), 1, false));
            Assert.Single(one);

            var two = Split(new SmsData("1", new string('a', 161), 1, false));
            // 161 letters give 160 in the first part and the 1 remaining letter in the second.
            Assert.Equal(new[] { 160, 1 }, two.Select(p => p.MessageText.Length).ToArray());
        }

        [Fact]
        public void MessageOfAnIdWithNoRecordIsSkipped()
        {
            // Emptying CDN.Sms makes sure id 999 has no record.
            LoginServiceTests.Execute("DELETE FROM CDN.Sms");
            var service = LoginServiceTests.Start(out Optima.Common.Logic.OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Optima.Common.Module.Faktury);

            // SendMessagesFromDB returns false when its only id has no record.
            Assert.False(new SmsSendingService(context).SendMessagesFromDB(new object[] { 999 }));
        }
    }
}
