/*
 * Describes an app.config section, named by Tag, that lists senders. Each sender is keyed by a
 * required name and holds a nested collection of recipients, and each recipient is also keyed by a
 * required name. Senders sit directly inside the section element as its default collection and are
 * written with "sender" tags.
 */
using System.Configuration;

namespace Optima.Common.Logic.AppConfig;

public class AllowedBankAccountsConfigurationSection : ConfigurationSection
{
    public const string Tag = "allowedBankAccounts";

    /// <summary>
    /// The empty property name makes the sender entries direct children of the section element.
    /// </summary>
    [ConfigurationProperty("", IsDefaultCollection = true)]
    public SenderElementCollection Senders => (SenderElementCollection) this[""];
}

[ConfigurationCollection(typeof(SenderElement), AddItemName = "sender")]
public class SenderElementCollection : ConfigurationElementCollection
{
    protected override ConfigurationElement CreateNewElement()
    {
        return new SenderElement();
    }

    /// <summary>
    /// Senders are identified by their name attribute.
    /// </summary>
    protected override object GetElementKey(ConfigurationElement element)
    {
        return ((SenderElement)element).Name;
    }
}

public class SenderElement : ConfigurationElement
{
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name => (string) this["name"];

    [ConfigurationProperty("recipients")]
    public RecipientElementCollection Recipients => (RecipientElementCollection) this["recipients"];
}

/// <summary>
/// No AddItemName is given, so recipient entries use the default "add" tag.
/// </summary>
[ConfigurationCollection(typeof(RecipientElement))]
public class RecipientElementCollection : ConfigurationElementCollection
{
    protected override ConfigurationElement CreateNewElement()
    {
        return new RecipientElement();
    }

    protected override object GetElementKey(ConfigurationElement element)
    {
        return ((RecipientElement)element).Name;
    }
}

public class RecipientElement : ConfigurationElement
{
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name => (string)this["name"];
}
