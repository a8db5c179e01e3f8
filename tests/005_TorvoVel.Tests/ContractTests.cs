/*
 * Pins down the domain helpers that the rest of the program relies on, using objects built in
 * memory, so no database or service is involved. The round-trip test sends one warehouse document
 * through two serializers and then holds both copies to the same expectations. SampleDocument
 * returns a new document on every call, so a test may change it without affecting the others. The
 * remaining tests each call one helper directly and trace a small worked case: unit conversion,
 * stock subtraction, VAT parsing, configuration lookup, attribute parsing, retry timing and
 * validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TorvoVel.Article.Extensions;
using TorvoVel.Article.Implementation;
using TorvoVel.Configuration.Extensions;
using TorvoVel.Country.Implementation;
using TorvoVel.Customer.Extensions;
using TorvoVel.Customer.Implementation;
using TorvoVel.Document.DocumentOrder.Extensions;
using TorvoVel.Document.DocumentStorage;
using TorvoVel.Document.DocumentStorage.Implementation;
using TorvoVel.Document.Order;
using TorvoVel.Enums;
using TorvoVel.Enums.Extensions;
using TorvoVel.Exception;
using TorvoVel.Extensions;
using TorvoVel.Integration.Baselinker.Implementation;
using TorvoVel.Main.Implementation;
using TorvoVel.Shipment.Mapper;
using TorvoVel.Stocks.Extensions;
using TorvoVel.Stocks.Implementation.Warehouse;
using Xunit;
using WeightUnit = TorvoVel.Article.WeightUnit;
using Config = TorvoVel.Configuration.Implementation.Configuration;

namespace TorvoVel.Tests
{
    public class ContractTests
    {
        /// <summary>
        /// Builds a relocation (MP) document with one item. The item moves from a high-rack field
        /// to a destination flagged both as an assembling and a delivery field. The tests assert
        /// the values 3, 12 and A-1, so changing any of them here means changing those assertions
        /// too.
        /// </summary>
        private static DocumentStorage SampleDocument()
        {
            var document = new DocumentStorage { DocumentStorageType = DocumentStorageTypes.MP, Description = "Przesunięcie" };
            document.DocumentItems.Add(new DocumentStorageItem
            {
                ArticleCode = "A-1", Quantity = 3, SourceWarehouseLocation = "H-01", DestinationWarehouseLocationId = 7,
                SourceWarehouseLocalizationMask = LocalizationFieldType.HighRackField,
                DestinationWarehouseLocalizationMask = LocalizationFieldType.AssemblingField | LocalizationFieldType.DeliveryField
            });
            // The source is a virtual warehouse with a parent. The document then reports its
            // parent (3) as SourceWarehouseId and the virtual warehouse itself (12) as
            // SourceVirtualWarehouseId.
            document.SetSourceWarehouse(new Warehouse { Id = 12, IsVirtual = true, ParentWarehouseId = 3 });
            return document;
        }

        [Fact]
        public void WarehouseDocumentSurvivesBinaryAndDataContractRoundTrip()
        {
            var document = SampleDocument();

            // Both copies come from the same in-memory document, so the loop below checks the two
            // serializers against one set of expectations.
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, document);
            // Rewinding is required because Serialize leaves the stream at its end, where
            // Deserialize would find nothing to read.
            stream.Position = 0;
            var binary = (DocumentStorage)formatter.Deserialize(stream);

            var serializer = new DataContractSerializer(typeof(DocumentStorage));
            var xml = new MemoryStream();
            serializer.WriteObject(xml, document);
            xml.Position = 0;
            var contract = (DocumentStorage)serializer.ReadObject(xml);

            foreach (var copy in new[] { binary, contract })
            {
                // The derived warehouse ids must survive either serializer, so whatever stores
                // them has to be serialized as well.
                Assert.Equal(3, copy.SourceWarehouseId);
                Assert.Equal(12, copy.SourceVirtualWarehouseId);
                Assert.Equal("A-1", copy.DocumentItems[0].ArticleCode);
                Assert.True(copy.IsHighRackAssemblingMP());
                // Both copies must still report the item as Modified. This shows that the
                // change-tracking state travels with the data and is not reset when the copy is
                // loaded.
                Assert.Equal(WelbelioBusinessObject.EntityStateType.Modified, ((DocumentStorageItem)copy.DocumentItems[0]).EntityState);
            }
        }

        [Fact]
        public void WarehouseDocumentHelpersTellTheKindOfMove()
        {
            var document = SampleDocument();
            Assert.True(document.IsHighRackAssemblingMP());
            // The destination mask carries two flags, yet only the high-rack assembling check is
            // expected to hold.
            Assert.False(document.IsSupplyAssemblingMP());
            // GetOperationType is an extension on the enum, so it works on a bare value such as PM
            // without any document: MP gives Relocation and PM gives Inbound.
            Assert.Equal(DocumentStorageOperationTypes.Relocation, document.DocumentStorageType.GetOperationType());
            Assert.Equal(DocumentStorageOperationTypes.Inbound, DocumentStorageTypes.PM.GetOperationType());

            // A process type, when set, decides alone.
            document.DocumentProcessTypeId = 2;
            Assert.False(document.IsHighRackAssemblingMP());

            // Switching to a non-virtual warehouse also clears the virtual id. SetSourceWarehouse
            // therefore rewrites both ids, not only the one it is given.
            document.SetSourceWarehouse(new Warehouse { Id = 5 });
            Assert.Equal(5, document.SourceWarehouseId);
            Assert.Null(document.SourceVirtualWarehouseId);
        }

        [Fact]
        public void TrackedSettersMarkOnlyRealChanges()
        {
            var map = new IntegrationDocumentTriggerMap();
            map.TriggerName = null;
            // Assigning null to a property that is already null leaves the entity Unchanged, so
            // the setter compares the old and new values before marking anything.
            Assert.Equal(WelbelioBusinessObject.EntityStateType.Unchanged, map.EntityState);
            map.TriggerName = "Nowe";
            Assert.Equal(WelbelioBusinessObject.EntityStateType.Modified, map.EntityState);
            // Tracking is kept per property: only TriggerName is recorded as modified, and
            // TriggerId is not reported.
            Assert.True(map.IsPropertyModified(nameof(map.TriggerName)));
            Assert.False(map.IsPropertyModified(nameof(map.TriggerId)));
        }

        [Fact]
        public void ArticleWeightConvertsBetweenUnits()
        {
            // The unit text is trimmed before it is matched, so " kg " is read as kilograms, while
            // "funt" is not a recognised unit.
            var article = new TorvoVel.Article.Implementation.Article { WeightGross = 2.5m, WeightGrossUnit = " kg ", WeightNet = 1, WeightNetUnit = "funt", ArticleGroupPath = "Dom/Kuchnia" };
            // 2.5 kg is 2500 g, which at 10 g per dkg gives 250. The same weight at 1000 kg per
            // tonne gives 0.0025.
            Assert.Equal(250m, article.GetWeightGrossInUnit(WeightUnit.dkg));
            Assert.Equal(0.0025m, article.GetWeightGrossInUnit(WeightUnit.t));
            // An unrecognised stored unit yields null rather than zero or an exception.
            Assert.Null(article.GetWeightNetInUnit(WeightUnit.g));
            // The slash-separated group path is split and rejoined with the separator passed in.
            Assert.Equal("Dom > Kuchnia", article.GetFormattedGroupPath(" > "));
        }

        [Fact]
        public void StockIsTakenInListOrderForTheArticle()
        {
            var stock = new List<ArticleIdentificationStock>
            {
                new ArticleIdentificationStock { ArticleId = 1, Quantity = 3, WarehouseLocalization = "A-01", ParentLocalization = "A" },
                new ArticleIdentificationStock { ArticleId = 2, Quantity = 9 },
                new ArticleIdentificationStock { ArticleId = 1, Quantity = 5 },
            };
            // Takes 4 units of article 1 in list order. The first entry gives all 3 of its units,
            // the third entry gives the remaining 1 (5 becomes 4), and article 2's 9 units are
            // untouched.
            stock.SubstractStock(4, 1);
            Assert.Equal(new[] { 0m, 9m, 4m }, stock.ConvertAll(s => s.Quantity));
            // ToString writes the localization, then the parent in brackets, then the quantity
            // left.
            Assert.Equal("A-01 (A): 0", stock[0].ToString());

            var main = new Warehouse { Id = 1 };
            // A warehouse counts as part of another only when it is virtual and its parent id
            // matches; the same parent id without the virtual flag is not enough.
            Assert.True(new Warehouse { Id = 4, IsVirtual = true, ParentWarehouseId = 1 }.IsPartOf(main));
            Assert.False(new Warehouse { Id = 4, ParentWarehouseId = 1 }.IsPartOf(main));
        }

        [Fact]
        public void CustomerVatNumberAndOriginAreWorkedOut()
        {
            var customer = new TorvoVel.Customer.Customer { AddressMain = new CustomerAddress { CountryISO = "DE" } };
            // Spaces and dashes are dropped and PL is split off as the prefix. The call also marks
            // the customer as a business entity and a VAT payer.
            customer.SetVatNumberAuto2("PL 123-456-32-18");
            Assert.Equal("PL", customer.VatNumberPrefix);
            Assert.Equal("1234563218", customer.VatNumber);
            Assert.Equal(CustomerStatuses.PodmiotGospodarczy, customer.Status);
            Assert.True(customer.VatPayer);

            // Letters no country uses stay part of the number.
            customer.SetVatNumberAuto("QQ123");
            Assert.Equal("", customer.VatNumberPrefix);
            Assert.Equal("QQ123", customer.VatNumber);

            var countries = new CountryService();
            // Origin is computed from the main address country through CountryService: DE gives UE
            // and US gives NonUE. Calling again after the country changes recomputes the origin
            // rather than keeping the first result.
            customer.FixCustomerOrigin(countries);
            Assert.Equal(CustomerOrigins.UE, customer.CustomerOrigin);
            customer.AddressMain.CountryISO = "US";
            customer.FixCustomerOrigin(countries);
            Assert.Equal(CustomerOrigins.NonUE, customer.CustomerOrigin);
        }

        [Fact]
        public void OrderDescriptionCollectsErrors()
        {
            var order = new DocumentOrder { Description = " opis " };
            order.AddDescriptionError(new InvalidOperationException("brak towaru"));
            // The final text puts the collected errors first under the BŁĘDY header, then the full
            // exception text after ST:, and ends with the original description trimmed.
            var text = order.DescriptionFinal();
            Assert.StartsWith("BŁĘDY: brak towaru", text);
            Assert.Contains("ST: System.InvalidOperationException: brak towaru", text);
            Assert.EndsWith("opis", text);
        }

        [Fact]
        public void ConfigurationMapsValuesWithDefault()
        {
            var list = new List<Config>
            {
                new Config { Code = "MAP", StringValue = "PL", StringValue2 = "Polska", IntValue2 = 1 },
                new Config { Code = "MAP", StringValue = "*", StringValue2 = "Inny", IntValue2 = 1000 },
            };
            // An exact StringValue match returns the entry's IntValue2 as Id and its StringValue2
            // as Code. An unmatched value such as CZ falls back to the "*" entry (Id 1000). With
            // the last flag set to true, a blank value gives null instead of the "*" entry.
            var mapped = list.ConfigurationList_GetMappedConfigurationIAVByValue1("MAP", "PL", null, false);
            Assert.Equal(1, mapped.Id);
            Assert.Equal("Polska", mapped.Code);
            Assert.Equal(1000, list.ConfigurationList_GetMappedConfigurationIAVByValue1("MAP", "CZ", null, false).Id);
            Assert.Null(list.ConfigurationList_GetMappedConfigurationIAVByValue1("MAP", " ", null, true));
        }

        [Fact]
        public void ConfigurationSkipsEntriesWithoutStringValue()
        {
            var list = new List<Config>
            {
                new Config { Code = "MAP", IntValue = 5, StringValue2 = "Pięć", IntValue2 = 5 },
                new Config { Code = "MAP", StringValue = "PL", StringValue2 = "Polska", IntValue2 = 1 },
            };
            // The entry without a StringValue is passed over, neither matched nor used as a
            // wildcard, so the PL entry is still found.
            Assert.Equal("Polska", list.ConfigurationList_GetMappedConfigurationIAVByValue1("MAP", "PL", null, false).Code);
        }

        [Fact]
        public void AmazonMarketplaceGivesIdCountryAndShop()
        {
            // The marketplace helpers are extensions on the enum and can also be called on a raw
            // int. An int that names no marketplace gives an empty string rather than an
            // exception.
            Assert.Equal("A1C3SOZRARQ6R3", AmazonMarketplace.Poland.GetMarketplaceId());
            Assert.Equal("GB", AmazonMarketplace.UnitedKingdom.CountryCode());
            Assert.Equal("amazon.co.jp", AmazonMarketplace.Japan.MarketplaceName());
            Assert.Equal(string.Empty, 999.GetMarketplaceId());
        }

        [Fact]
        public void CourierSubParcelsAndInsuranceSettingAreFound()
        {
            var selector = new CourierParameterValuesSelector(new List<TorvoVel.Attribute.IAttribute>
            {
                new TorvoVel.Attribute.Implementation.Attribute { Code = "2#WEIGHT", Value = "1.5" },
                new TorvoVel.Attribute.Implementation.Attribute { Code = "1#WEIGHT", Value = "2" },
                new TorvoVel.Attribute.Implementation.Attribute { Code = "2#LENGTH", Value = "30" },
            });
            // Each attribute code carries a sub-parcel index before the '#'. Indexes come back
            // once each in first-seen order, so 2, which appears twice, comes before 1.
            Assert.Equal(new[] { 2, 1 }, selector.GetSubParcelIndexes());
            // The insurance mapper turns a courier service id into an attribute code and maps a
            // null id to null.
            Assert.Equal("FedexInsurance", new CourierInsuranceAmountCodeMapper().Map((int)TorvoVel.Context.CourierServiceIds.FEDEX_WB));
            Assert.Null(new CourierInsuranceAmountCodeMapper().Map(null));
        }

        /// <summary>
        /// A minimal model with a three-character limit, so that validation has exactly one rule to
        /// break.
        /// </summary>
        private class Person
        {
            [MaxLength(3)]
            public string Name { get; set; }
        }

        [Fact]
        public void ErrorsAndRetriesFollowTheirRules()
        {
            // A fixed reference time lets the retry moments be compared exactly.
            var now = new DateTimeOffset(2024, 1, 1, 12, 0, 0, TimeSpan.Zero);
            // A positive number is read as seconds. A negative one is read as minutes by its
            // absolute value (-5 gives five minutes). An HTTP date is taken as an absolute moment,
            // here one hour after the reference time.
            Assert.Equal(now.AddSeconds(30), RateLimitRetryAfterParser.GetRetryAt("30", now));
            Assert.Equal(now.AddMinutes(5), RateLimitRetryAfterParser.GetRetryAt("-5", now));
            Assert.Equal(now.AddHours(1), RateLimitRetryAfterParser.GetRetryAt("Mon, 01 Jan 2024 13:00:00 GMT", now));

            // Validate checks the data annotations and throws a plain System.Exception whose
            // message names the failing property together with its value.
            var error = Assert.Throws<System.Exception>(() => WelbelioExceptionService.Validate(new Person { Name = "Anna" }));
            Assert.Contains("(Name='Anna')", error.Message);

            int calls = 0;
            // With 2 retries, calls 1 and 2 throw and call 3 returns 3, so two retries mean three
            // attempts in total.
            Assert.Equal(3, FunctionInvoker.TryRunFunction(() => ++calls < 3 ? throw new IOException() : calls, 2));
            calls = 0;
            // A predicate that returns false stops retrying at the first failure and rethrows the
            // original IOException, so five allowed retries still produce only one call.
            Assert.Throws<IOException>(() => FunctionInvoker.TryRunMethod(() => { calls++; throw new IOException(); }, 5, 0, ex => false));
            Assert.Equal(1, calls);
        }
    }
}
