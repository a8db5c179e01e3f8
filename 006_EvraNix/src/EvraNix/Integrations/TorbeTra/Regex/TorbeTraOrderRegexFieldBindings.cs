/*
 * Builds a fixed table that pairs each order address role with each address column template,
 * giving one regex field descriptor per pair along with the role and source column that the query
 * side needs. The table is computed once during static initialization: every value of
 * TorbeTraOrderAddressRole is crossed with the template list, and each pair gets a key, a display
 * name and the template's maximum length. RegisterFields hands all descriptors to
 * RegexFieldCatalog, and All exposes the full bindings so a provider can turn each one into a
 * column select.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraNix.Service;

namespace EvraNix.Integrations.TorbeTra.Regex
{
    /// <summary>
    /// Immutable pairing of one catalog descriptor with the address role and Address table column
    /// it reads; the provider in this namespace uses the descriptor key as the result column alias.
    /// </summary>
    internal sealed class TorbeTraOrderRegexFieldBinding
    {
        internal TorbeTraOrderRegexFieldBinding(
            RegexFieldDescriptor descriptor,
            TorbeTraOrderAddressRole role,
            string addressColumnName)
        {
            this.Descriptor = descriptor;
            this.Role = role;
            this.AddressColumnName = addressColumnName;
        }

        internal RegexFieldDescriptor Descriptor { get; }

        internal TorbeTraOrderAddressRole Role { get; }

        internal string AddressColumnName { get; }
    }

    internal static class TorbeTraOrderRegexFieldBindings
    {
        /// <summary>
        /// Shared by the e-mail template and the key checks, so both compare against the same
        /// column name; being a const, it is available before any static field initializer runs.
        /// </summary>
        private const string EmailColumnName = "Email";

        internal static IReadOnlyList<TorbeTraOrderRegexFieldBinding> All
        {
            get { return AllBindings; }
        }

        /// <summary>
        /// Registers again on every call; the provider constructor calls this once per instance,
        /// and the same descriptor objects are passed each time because AllBindings is built only
        /// once.
        /// </summary>
        internal static void RegisterFields()
        {
            RegexFieldCatalog.Register(AllBindings.Select(binding => binding.Descriptor));
        }

        /// <summary>
        /// The display name joins the role label and the template label, so Payer with the e-mail
        /// template gives 'Płatnik — e-mail'; the length limit comes straight from the template.
        /// </summary>
        private static TorbeTraOrderRegexFieldBinding CreateBinding(
            TorbeTraOrderAddressRole role,
            AddressFieldTemplate template)
        {
            RegexFieldDescriptor descriptor = new RegexFieldDescriptor(
                ResolveKey(role, template),
                ResolveRoleDisplayName(role) + " — " + template.DisplayName,
                true,
                true,
                template.MaximumLength);

            return new TorbeTraOrderRegexFieldBinding(descriptor, role, template.AddressColumnName);
        }

        /// <summary>
        /// Keys follow 'adres' + role part + template key part, so Recipient with the street
        /// template gives 'adresOdbiorcaUlica'. Only Buyer with the NIP column departs from this,
        /// giving 'kontrahentNip' instead of 'adresNabywcaNip'. The other four checks return
        /// exactly the string the pattern builds, so those four keys stay fixed even if the pattern
        /// changes.
        /// </summary>
        private static string ResolveKey(
            TorbeTraOrderAddressRole role,
            AddressFieldTemplate template)
        {
            if (role == TorbeTraOrderAddressRole.Buyer
                && template.AddressColumnName == "NIP")
                return "kontrahentNip";

            if (role == TorbeTraOrderAddressRole.Buyer
                && template.AddressColumnName == EmailColumnName)
                return "adresNabywcaMail";

            if (role == TorbeTraOrderAddressRole.Recipient
                && template.AddressColumnName == "Phone")
                return "adresOdbiorcaTelefon";

            if (role == TorbeTraOrderAddressRole.Recipient
                && template.AddressColumnName == EmailColumnName)
                return "adresOdbiorcaMail";

            if (role == TorbeTraOrderAddressRole.Payer
                && template.AddressColumnName == EmailColumnName)
                return "adresPlatnikMail";

            return "adres" + ResolveRoleKeyPart(role) + template.KeyPart;
        }

        /// <summary>
        /// Key fragments use plain ASCII ('Platnik'), while the display names use the accented
        /// form. Any role outside the three handled values throws, and because this runs during
        /// static initialization, that would fail the whole type.
        /// </summary>
        private static string ResolveRoleKeyPart(TorbeTraOrderAddressRole role)
        {
            switch (role)
            {
                case TorbeTraOrderAddressRole.Buyer:
                    return "Nabywca";
                case TorbeTraOrderAddressRole.Recipient:
                    return "Odbiorca";
                case TorbeTraOrderAddressRole.Payer:
                    return "Platnik";
                default:
                    throw new ArgumentOutOfRangeException(nameof(role), role, "Unsupported torbeTra address role.");
            }
        }

        private static string ResolveRoleDisplayName(TorbeTraOrderAddressRole role)
        {
            switch (role)
            {
                case TorbeTraOrderAddressRole.Buyer:
                    return "Nabywca";
                case TorbeTraOrderAddressRole.Recipient:
                    return "Odbiorca";
                case TorbeTraOrderAddressRole.Payer:
                    return "Płatnik";
                default:
                    throw new ArgumentOutOfRangeException(nameof(role), role, "Unsupported torbeTra address role.");
            }
        }

        /// <summary>
        /// Role-independent description of one address column: key fragment, label, source column
        /// on the Address table and maximum length.
        /// </summary>
        private sealed class AddressFieldTemplate
        {
            internal AddressFieldTemplate(
                string keyPart,
                string displayName,
                string addressColumnName,
                int maximumLength)
            {
                this.KeyPart = keyPart;
                this.DisplayName = displayName;
                this.AddressColumnName = addressColumnName;
                this.MaximumLength = maximumLength;
            }

            internal string KeyPart { get; }

            internal string DisplayName { get; }

            internal string AddressColumnName { get; }

            internal int MaximumLength { get; }
        }

        /// <summary>
        /// The order here fixes the order of bindings within each role and therefore the column
        /// order of the generated SELECT. This field must stay above AllBindings: static fields
        /// initialize in textual order, so moving it below would leave it null while AllBindings is
        /// being built.
        /// </summary>
        private static readonly IReadOnlyList<AddressFieldTemplate> FieldTemplates =
            new ReadOnlyCollection<AddressFieldTemplate>(new[]
            {
                new AddressFieldTemplate("Nazwa", "nazwa", "Name", 2000),
                new AddressFieldTemplate("Nazwa2", "nazwa 2", "Name2", 250),
                new AddressFieldTemplate("Nazwa3", "nazwa 3", "Name3", 250),
                new AddressFieldTemplate("Ulica", "ulica", "Street", 200),
                new AddressFieldTemplate("NumerDomu", "numer domu", "StreetNumber", 20),
                new AddressFieldTemplate("Miasto", "miasto", "City", 100),
                new AddressFieldTemplate("KodPocztowy", "kod pocztowy", "ZipCode", 30),
                new AddressFieldTemplate("Kraj", "kraj", "Country", 50),
                new AddressFieldTemplate("KrajIso", "kraj ISO", "CountryISO", 2),
                new AddressFieldTemplate("Nip", "NIP", "NIP", 35),
                new AddressFieldTemplate(
                    "TelefonKomorkowy",
                    "telefon komórkowy",
                    "MobilePhone",
                    100),
                new AddressFieldTemplate("Telefon", "telefon", "Phone", 100),
                new AddressFieldTemplate("Mail", "e-mail", EmailColumnName, 150)
            });

        /// <summary>
        /// Enum.GetValues returns roles sorted by underlying value, so bindings are grouped by
        /// role, and each group lists all 13 templates in FieldTemplates order; with the three
        /// handled roles that is 39 bindings. ToArray materializes the query, so CreateBinding runs
        /// only once per pair.
        /// </summary>
        private static readonly IReadOnlyList<TorbeTraOrderRegexFieldBinding> AllBindings =
            new ReadOnlyCollection<TorbeTraOrderRegexFieldBinding>(
                Enum.GetValues(typeof(TorbeTraOrderAddressRole))
                    .Cast<TorbeTraOrderAddressRole>()
                    .SelectMany(role =>
                        FieldTemplates.Select(template => CreateBinding(role, template)))
                    .ToArray());
    }
}
