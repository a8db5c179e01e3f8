/*
 * Answers regex start condition requests for order events of one external system by loading the
 * address fields of the event's orders. CanHandle and GetValues both take up to two order ids from
 * the event's two object slots. GetValues then runs one parameterized query that joins each order
 * to its buyer, recipient and payer address rows, and turns each row into a values object keyed by
 * the catalog field keys. CreateMatchSql renders the ids that matched into an IN filter on the
 * order table. Column list, aliases and read-back keys all come from the same static bindings, so
 * they stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using EvraNix.Extenstions;
using EvraNix.Service;

namespace EvraNix.Integrations.TorbeTra.Regex
{
    /// <summary>
    /// Supplies the buyer, recipient and payer address fields of at most two orders in an event,
    /// for regex start conditions in the torbeTra system.
    /// </summary>
    public sealed class TorbeTraOrderRegexStartConditionValueProvider : IRegexStartConditionValueProvider
    {
        /// <summary>
        /// Events count only when ExternalSystemId equals this value, and an object slot counts as
        /// an order only when its type equals OrderObjectTypeId.
        /// </summary>
        internal const int TorbeTraExternalSystemId = 22;
        internal const int OrderObjectTypeId = 3;

        public TorbeTraOrderRegexStartConditionValueProvider()
            : this((query, parameters) => EvraNixDatabaseService.GetDataTable(query, parameters))
        {
        }

        /// <summary>
        /// The public constructor supplies the database service; this one accepts any delegate of
        /// the same shape. A null delegate is rejected before the catalog fields are registered.
        /// </summary>
        internal TorbeTraOrderRegexStartConditionValueProvider(
            Func<string, List<SqlParameter>, System.Data.DataTable> executeQuery)
        {
            this.executeQuery = executeQuery
                ?? throw new ArgumentNullException(nameof(executeQuery));
            TorbeTraOrderRegexFieldBindings.RegisterFields();
        }

        internal static IReadOnlyCollection<string> BoundFieldKeys
        {
            get { return BoundFieldKeyCollection; }
        }

        /// <summary>
        /// Returns true only when the system id matches and at least one object slot holds an
        /// order.
        /// </summary>
        public bool CanHandle(RegexStartConditionEventContext eventContext)
        {
            if (eventContext == null)
                throw new ArgumentNullException(nameof(eventContext));

            return eventContext.ExternalSystemId == TorbeTraExternalSystemId
                && ResolveOrderIds(eventContext).Any();
        }

        public IReadOnlyCollection<RegexStartConditionObjectValues> GetValues(
            RegexStartConditionEventContext eventContext)
        {
            if (eventContext == null)
                throw new ArgumentNullException(nameof(eventContext));

            if (eventContext.ExternalSystemId != TorbeTraExternalSystemId)
                return Array.Empty<RegexStartConditionObjectValues>();

            // ResolveOrderIds yields at most two ids, which map onto the two query parameters; the
            // second stays null when there is only one order.
            int[] orderIds = ResolveOrderIds(eventContext).ToArray();
            int? firstOrderId = orderIds.Length > 0 ? orderIds[0] : (int?)null;
            int? secondOrderId = orderIds.Length > 1 ? orderIds[1] : (int?)null;
            if (firstOrderId == null)
                return Array.Empty<RegexStartConditionObjectValues>();

            // Each binding becomes, for example, '[PayerAddress].[Email] AS [adresPlatnikMail]'.
            // Column names and aliases come only from the static table, while the order ids go in
            // as parameters. The separator only formats the query text.
            string selectedFields = string.Join(
                "," + Environment.NewLine + "                       ",
                FieldBindings.Select(binding =>
                    binding.SelectExpression + " AS [" + binding.FieldKey + "]"));

            // The LEFT JOINs keep an order row even when an address reference has no match,
            // leaving NULL in those columns; an id that matches no order produces no row at all.
            string query = $@"
                SELECT [Order].Id AS ObjectId,
                       {selectedFields}
                FROM [AXN].[Order] AS [Order]
                LEFT JOIN [AXN].[Address] AS [BuyerAddress]
                    ON [Order].CustomerAddressId_Buyer = [BuyerAddress].Id
                LEFT JOIN [AXN].[Address] AS [RecipientAddress]
                    ON [Order].CustomerAddressId_Recipient = [RecipientAddress].Id
                LEFT JOIN [AXN].[Address] AS [PayerAddress]
                    ON [Order].CustomerAddressId_Payer = [PayerAddress].Id
                WHERE [Order].Id = @FirstOrderId OR [Order].Id = @SecondOrderId";

            List<SqlParameter> parameters = new List<SqlParameter>
            {
                new SqlParameter("@FirstOrderId", firstOrderId.GetObjectOrDBNull()),
                new SqlParameter("@SecondOrderId", secondOrderId.GetObjectOrDBNull())
            };

            System.Data.DataTable dataTable = this.executeQuery(query, parameters);
            // A null table is treated the same as an empty result.
            if (dataTable == null)
                return Array.Empty<RegexStartConditionObjectValues>();

            return dataTable.Rows.Cast<System.Data.DataRow>().Select(CreateValues).ToArray();
        }

        /// <summary>
        /// Ids are deduplicated, sorted and formatted with the invariant culture, so {7, 3, 7}
        /// gives '([AXN].[Order].[Id] IN (3, 7))'. An empty collection throws because it would
        /// produce 'IN ()', which SQL Server rejects.
        /// </summary>
        public string CreateMatchSql(IReadOnlyCollection<int> matchingObjectIds)
        {
            if (matchingObjectIds == null)
                throw new ArgumentNullException(nameof(matchingObjectIds));
            if (matchingObjectIds.Count == 0)
                throw new ArgumentException(
                    "At least one matching order id is required.",
                    nameof(matchingObjectIds));

            string orderIdList = string.Join(
                ", ",
                matchingObjectIds.Distinct()
                    .OrderBy(id => id)
                    .Select(id => id.ToString(CultureInfo.InvariantCulture)));

            return "([AXN].[Order].[Id] IN ("
                + orderIdList
                + "))";
        }

        /// <summary>
        /// If both slots hold order 15, the result is one id. A second slot of another type, or one
        /// with no Object2Id, is ignored.
        /// </summary>
        private static IReadOnlyCollection<int> ResolveOrderIds(RegexStartConditionEventContext eventContext)
        {
            List<int> ids = new List<int>();
            if (eventContext.ObjectType == OrderObjectTypeId)
                ids.Add(eventContext.ObjectId);
            if (eventContext.ObjectType2 == OrderObjectTypeId && eventContext.Object2Id.HasValue)
                ids.Add(eventContext.Object2Id.Value);

            return ids.Distinct().ToArray();
        }

        /// <summary>
        /// Reads columns by the same keys used as aliases in GetValues. Every binding key is
        /// therefore set on each object, with null where the address column or the whole address is
        /// missing.
        /// </summary>
        private static RegexStartConditionObjectValues CreateValues(System.Data.DataRow row)
        {
            RegexStartConditionObjectValues values = new RegexStartConditionObjectValues
            {
                ObjectId = Convert.ToInt32(row["ObjectId"])
            };

            foreach (string fieldKey in FieldBindings.Select(binding => binding.FieldKey))
                values.SetValue(fieldKey, GetNullableString(row, fieldKey));

            return values;
        }

        /// <summary>
        /// DBNull maps to null; any other value passes through ToString.
        /// </summary>
        private static string GetNullableString(System.Data.DataRow row, string columnName)
        {
            return row[columnName] == DBNull.Value
                ? null
                : row[columnName].ToString();
        }

        /// <summary>
        /// These aliases must match the join aliases written into the GetValues query text.
        /// </summary>
        private static string ResolveAddressAlias(TorbeTraOrderAddressRole role)
        {
            switch (role)
            {
                case TorbeTraOrderAddressRole.Buyer:
                    return "BuyerAddress";
                case TorbeTraOrderAddressRole.Recipient:
                    return "RecipientAddress";
                case TorbeTraOrderAddressRole.Payer:
                    return "PayerAddress";
                default:
                    throw new ArgumentOutOfRangeException(nameof(role), role, "Unsupported torbeTra address role.");
            }
        }

        private sealed class FieldBinding
        {
            internal FieldBinding(string fieldKey, string selectExpression)
            {
                this.FieldKey = fieldKey;
                this.SelectExpression = selectExpression;
            }

            internal string FieldKey { get; }

            internal string SelectExpression { get; }
        }

        /// <summary>
        /// Built from the bindings table during type initialization. It has to stay above
        /// BoundFieldKeyCollection, which reads it, because static fields initialize in textual
        /// order.
        /// </summary>
        private static readonly IReadOnlyList<FieldBinding> FieldBindings =
            TorbeTraOrderRegexFieldBindings.All
                .Select(binding => new FieldBinding(
                    binding.Descriptor.Key,
                    "[" + ResolveAddressAlias(binding.Role) + "].["
                        + binding.AddressColumnName + "]"))
                .ToArray();
        private static readonly IReadOnlyCollection<string> BoundFieldKeyCollection =
            Array.AsReadOnly(FieldBindings.Select(binding => binding.FieldKey).ToArray());
        private readonly Func<string, List<SqlParameter>, System.Data.DataTable> executeQuery;
    }
}
