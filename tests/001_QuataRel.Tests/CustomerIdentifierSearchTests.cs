/*
 * Checks CustomerIdentifierSearchStrategy. Parse turns configured names into a nip-first switch
 * and an order of the code, nip and email lookups, and HasUsableNip accepts a number only when the
 * given normalizer leaves a digit in it.
 */
using QuataRel.Services;
using Xunit;

namespace QuataRel.Tests
{
    public class CustomerIdentifierSearchTests
    {
        [Fact]
        public void Parse_keeps_the_given_order_of_code_nip_email()
        {
            // Names are trimmed and matched without regard to case. The unknown "other", the null,
            // the blank and the repeated EMAIL are all dropped, so the order follows the first
            // mentions: email, nip, code.
            var search = CustomerIdentifierSearchStrategy.Parse(new[] { "Email ", "nip", "other", "EMAIL", null, " ", "code" });

            Assert.True(search.UseNipFirstSearch);
            Assert.Equal(new[] { "email", "nip", "code" }, search.ParameterOrder);
        }

        [Fact]
        public void Parse_turns_nip_first_off_for_legacy_name_and_falls_back_to_default_order()
        {
            // The legacy name is recognised despite its leading space. With no lookup named, the
            // order falls back to code, nip, email.
            var legacy = CustomerIdentifierSearchStrategy.Parse(new[] { " Legacy_Customer_Search", "other" });
            Assert.False(legacy.UseNipFirstSearch);
            Assert.Equal(new[] { "code", "nip", "email" }, legacy.ParameterOrder);

            var none = CustomerIdentifierSearchStrategy.Parse(null);
            Assert.True(none.UseNipFirstSearch);
            Assert.Equal(new[] { "code", "nip", "email" }, none.ParameterOrder);
        }

        [Fact]
        public void HasUsableNip_needs_a_digit_after_normalizing()
        {
            Assert.True(CustomerIdentifierSearchStrategy.HasUsableNip("PL 123", n => n.Replace(" ", "")));
            Assert.False(CustomerIdentifierSearchStrategy.HasUsableNip("abc", n => n));
            Assert.False(CustomerIdentifierSearchStrategy.HasUsableNip("123", n => null));
        }
    }
}
