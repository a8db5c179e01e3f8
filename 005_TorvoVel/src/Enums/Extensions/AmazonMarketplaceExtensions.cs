/*
 * Maps Amazon marketplace enum values to strings. Most mappings read a StringValueAttribute placed
 * on the enum member, whose three slots hold the id, the country code and the URL. The int
 * overloads search every defined value and give an empty string when none matches. The enum
 * overloads read the attribute directly, so an undefined value or a member without the attribute
 * throws rather than returning empty. ShopUrl builds the shop address from a fixed switch instead
 * of the attributes, and MarketplaceName derives from it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace TorvoVel.Enums.Extensions
{
    public static class AmazonMarketplaceExtensions
    {
        /// <summary>
        /// A linear search over all enum values; the third string slot of the matching member is
        /// returned.
        /// </summary>
        public static string GetUrl(this int enumId)
        {
            foreach (AmazonMarketplace _enum in EnumExtensions.GetValues<AmazonMarketplace>())
            {
                if (enumId == (int)_enum)
                    return _enum.GetStringValue3();
            }
            return string.Empty;
        }

        /// <summary>
        /// Same search as GetUrl, but returns the first string slot.
        /// </summary>
        public static string GetMarketplaceId(this int enumId)
        {
            foreach (AmazonMarketplace _enum in EnumExtensions.GetValues<AmazonMarketplace>())
            {
                if (enumId == (int)_enum)
                    return _enum.GetStringValue();
            }
            return string.Empty;
        }

        public static string GetMarketplaceId(this AmazonMarketplace marketplace)
        {
            // The cast and search make an undefined enum value give an empty string, unlike
            // ForeignId.
            return ((int)marketplace).GetMarketplaceId();
        }

        public static string CountryCode(this AmazonMarketplace marketplace)
        {
            AmazonMarketplace country = marketplace;
            // Reflection finds the member by its name. An undefined value has no member, so First
            // throws, and a member without the attribute makes the cast null and the property
            // access throws.
            return (country.GetType().GetMember(country.ToString()).First().GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() as StringValueAttribute).StringValue2;
        }

        public static string ForeignId(this AmazonMarketplace marketplace)
        {
            AmazonMarketplace country = marketplace;
            // Reads the same first slot as GetMarketplaceId, but without its empty-string
            // fallback.
            return (country.GetType().GetMember(country.ToString()).First().GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() as StringValueAttribute).StringValue;
        }

        public static string Url(this AmazonMarketplace marketplace)
        {
            AmazonMarketplace country = marketplace;
            // Reads the same third slot as GetUrl, but without its empty-string fallback.
            return (country.GetType().GetMember(country.ToString()).First().GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() as StringValueAttribute).StringValue3;
        }

        public static string ShopUrl(this AmazonMarketplace AmazonMarketplace)
        {
            string str = "https://amazon";
            // Each marketplace gets its country domain suffix; any value not listed falls back to
            // the same ".com" suffix as the United States.
            switch (AmazonMarketplace)
            {
                case AmazonMarketplace.Spain:
                    return str + ".es";
                case AmazonMarketplace.UnitedKingdom:
                    return str + ".co.uk";
                case AmazonMarketplace.France:
                    return str + ".fr";
                case AmazonMarketplace.Belgium:
                    return str + ".com.be";
                case AmazonMarketplace.Netherlands:
                    return str + ".nl";
                case AmazonMarketplace.Germany:
                    return str + ".de";
                case AmazonMarketplace.Italy:
                    return str + ".it";
                case AmazonMarketplace.Sweden:
                    return str + ".se";
                case AmazonMarketplace.Poland:
                    return str + ".pl";
                case AmazonMarketplace.Egypt:
                    return str + ".eg";
                case AmazonMarketplace.Turkey:
                    return str + ".com.tr";
                case AmazonMarketplace.SaudiArabia:
                    return str + ".sa";
                case AmazonMarketplace.UnitedArabEmirates:
                    return str + ".ae";
                case AmazonMarketplace.India:
                    return str + ".in";
                case AmazonMarketplace.Canada:
                    return str + ".ca";
                case AmazonMarketplace.UnitedStatesOfAmerica:
                    return str + ".com";
                case AmazonMarketplace.Mexico:
                    return str + ".com.mx";
                case AmazonMarketplace.Brazil:
                    return str + ".com.br";
                case AmazonMarketplace.Singapore:
                    return str + ".sg";
                case AmazonMarketplace.Australia:
                    return str + ".com.au";
                case AmazonMarketplace.Japan:
                    return str + ".co.jp";
                case AmazonMarketplace.Ireland:
                    return str + ".ie";
                default:
                    return str + ".com";
            }
        }

        public static string MarketplaceName(this AmazonMarketplace marketplace)
        {
            // Removes the scheme prefix, leaving the host name built by ShopUrl.
            return marketplace.ShopUrl().Replace("https://", string.Empty);
        }
    }
}
