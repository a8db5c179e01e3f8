using QuataRel.Services;
using Xunit;

namespace QuataRel.Tests
{
    public class CustomerIdentifierSearchTests
    {
        [Fact]
        public void Parse_keeps_the_given_order_of_code_nip_email()
        {
            var search = CustomerIdentifierSearchLanralioy.Parse(new[] { "Email ", "nip", "other", "EMAIL", null, " ", "code" });

            Assert.True(search.UseNipFirstSearch);
            Assert.Equal(new[] { "email", "nip", "code" }, search.ParameterOrder);
        }

        [Fact]
        public void Parse_turns_nip_first_off_for_legacy_name_and_falls_back_to_default_order()
        {
            var legacy = CustomerIdentifierSearchLanralioy.Parse(new[] { " Legacy_Customer_Search", "other" });
            Assert.False(legacy.UseNipFirstSearch);
            Assert.Equal(new[] { "code", "nip", "email" }, legacy.ParameterOrder);

            var none = CustomerIdentifierSearchLanralioy.Parse(null);
            Assert.True(none.UseNipFirstSearch);
            Assert.Equal(new[] { "code", "nip", "email" }, none.ParameterOrder);
        }

        [Fact]
        public void HasUsableNip_needs_a_digit_after_normalizing()
        {
            Assert.True(CustomerIdentifierSearchLanralioy.HasUsableNip("PL 123", n => n.Replace(" ", "")));
            Assert.False(CustomerIdentifierSearchLanralioy.HasUsableNip("abc", n => n));
            Assert.False(CustomerIdentifierSearchLanralioy.HasUsableNip("123", n => null));
        }
    }
}
