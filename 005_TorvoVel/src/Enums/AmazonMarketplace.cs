/*
 * Names Amazon marketplaces and tags each with a StringValue attribute holding its marketplace id
 * and two-letter country code. The enum's numbers are set by member order.
 */
namespace TorvoVel.Enums
{
    /// <summary>
    /// Amazon marketplaces: [StringValue(marketplace id, country code)].
    /// </summary>
    public enum AmazonMarketplace
    {
        /// <summary>
        /// Spain is pinned to 1 and each later member adds one: UnitedKingdom is 2, Poland 9 and
        /// Ireland 22. No member is 0, so default(AmazonMarketplace) has no name.
        /// </summary>
        [StringValue("A1RKKUPIHCS9HS", "ES")]
        Spain = 1,
        [StringValue("A1F83G8C2ARO7P", "GB")]
        UnitedKingdom,
        [StringValue("A13V1IB3VIYZZH", "FR")]
        France,
        [StringValue("AMEN7PMS3EDWL", "BE")]
        Belgium,
        [StringValue("A1805IZSGTT6HS", "NL")]
        Netherlands,
        [StringValue("A1PA6795UKMFR9", "DE")]
        Germany,
        [StringValue("APJ6JRA9NG5V4", "IT")]
        Italy,
        [StringValue("A2NODRKZP88ZB9", "SE")]
        Sweden,
        [StringValue("A1C3SOZRARQ6R3", "PL")]
        Poland,
        [StringValue("ARBP9OOSHTCHU", "EG")]
        Egypt,
        [StringValue("A33AVAJ2PDY3EV", "TR")]
        Turkey,
        [StringValue("A17E79C6D8DWNP", "SA")]
        SaudiArabia,
        [StringValue("A2VIGQ35RCS4UG", "AE")]
        UnitedArabEmirates,
        [StringValue("A21TJRUUN4KGV", "IN")]
        India,
        [StringValue("A2EUQ1WTGCTBG2", "CA")]
        Canada,
        [StringValue("ATVPDKIKX0DER", "US")]
        UnitedStatesOfAmerica,
        [StringValue("A1AM78C64UM0Y8", "MX")]
        Mexico,
        [StringValue("A2Q3Y263D00KWC", "BR")]
        Brazil,
        [StringValue("A19VAU5U5O7RUS", "SG")]
        Singapore,
        [StringValue("A39IBJ37TRP1C6", "AU")]
        Australia,
        [StringValue("A1VC38T7YXB528", "JP")]
        Japan,
        /// <summary>
        /// Ireland is last at 22; inserting members above it would change the number of every
        /// member after the insertion point.
        /// </summary>
        [StringValue("A28R8C7NBKEWEA", "IE")]
        Ireland
    }
}
