/*
 * Service for article attribute classes. It lists classes, optionally limited to given categories
 * and changes since a date, both defaulting so a parameterless call is valid. It saves classes
 * under a category start path and optional integration id. It also fetches shop-specific
 * attributes, service conditions as attributes, attributes mapped to an object and shop sales
 * parameters.
 */
using System;
using System.Collections.Generic;
using TorvoVel.Attribute;
using TorvoVel.Main;
using TorvoVel.SalesParameter;

namespace TorvoVel.Article
{
    public interface IArticleAttriubteService
    {
        string GetArticleAttributeClassListCurrentVersion();

        List<IArticleAttributeClass> GetArticleAttributeClassList(List<IArticleGroup> pagedCategories = null, DateTime? syncFromDate = default);

        List<object> GetArticleAttributeClassListV2();

        void Save(List<IArticleAttributeClass> articleAttriubteClassList, string CategoryStartPath, int? CategoryIntegrationId = null);

        List<IArticleAttributeClass> GetServiceConditionsListAsAttribute(string AccountName, int? AccountId);

        List<IArticleAttributeClass> GetSpecyficAttributesFromShop();

        List<IAttribute> GetMappedAttributes(int ObjectId, int ObjectTypeId, int AccountId);

        List<ISalesParameter> GetSalesParametersFromShop();
    }
}
