/*
 * Declares the operations that add one condition to a filter under construction: equality,
 * ordering, true/false tests, pattern matches, ranges, set membership, nested conditions and a few
 * domain-specific conditions. Every method returns an IFilterBuilder. Fields are named by string.
 * Values are passed as object, except for the pattern operators and the
 * IfNotEmpty/IfNotZero/IfPositive variants, which take string or int. Every operator except Cancel
 * and the parameterless Condition() also has an overload that takes an AppendIf value, and most of
 * those come with a form that adds an object param.
 */
using System;
using System.ComponentModel;

namespace Optima.Common.DataAccess.Querying
{
    /// <summary>
    /// LocalizableAttribute(false) from System.ComponentModel tells designer and analysis tooling
    /// that string members of this type are not meant for translation.
    /// </summary>
    [Localizable(false)]
    public interface IFilterCondition
    {
        #region Equals

        IFilterBuilder Equals(string fieldName, object value);
        /// <summary>
        /// These variants differ from the plain form only by their parameter type: a string for
        /// IfNotEmpty, and an int for IfNotZero and IfPositive. The same pattern repeats for each
        /// comparison operator below.
        /// </summary>
        IFilterBuilder EqualsIfNotEmpty(string fieldName, string value);
        IFilterBuilder EqualsIfNotZero(string fieldName, int value);
        IFilterBuilder EqualsIfPositive(string fieldName, int value);
        /// <summary>
        /// AppendIf is a separate type taken by value, and param is an untyped object passed
        /// alongside it. Both are handed to the implementation as given, and the interface places
        /// no constraint on either.
        /// </summary>
        IFilterBuilder Equals(string fieldName, object value, AppendIf appendCondition);
        IFilterBuilder Equals(string fieldName, object value, AppendIf appendCondition, object param);

        #endregion Equals

        #region NotEquals

        IFilterBuilder NotEquals(string fieldName, object value);
        IFilterBuilder NotEquals(string fieldName, object value, AppendIf appendCondition);
        IFilterBuilder NotEquals(string fieldName, object value, AppendIf appendCondition, object param);

        #endregion NotEquals

        #region IsTrue

        /// <summary>
        /// IsTrue and IsFalse take only a field name and no comparison value. They have no overload
        /// taking AppendIf without param.
        /// </summary>
        IFilterBuilder IsTrue(string fieldName);
        IFilterBuilder IsTrue(string fieldName, AppendIf appendCondition, object param);

        #endregion IsTrue

        #region IsFalse

        IFilterBuilder IsFalse(string fieldName);
        IFilterBuilder IsFalse(string fieldName, AppendIf appendCondition, object param);

        #endregion IsFalse

        #region LesserThan

        IFilterBuilder LesserThan(string fieldName, object value);
        IFilterBuilder LesserThanIfNotEmpty(string fieldName, string value);
        IFilterBuilder LesserThanIfNotZero(string fieldName, int value);
        IFilterBuilder LesserThanIfPositive(string fieldName, int value);
        IFilterBuilder LesserThan(string fieldName, object value, AppendIf appendCondition);
        IFilterBuilder LesserThan(string fieldName, object value, AppendIf appendCondition, object param);

        #endregion LesserThan

        #region LesserOrEqual

        IFilterBuilder LesserOrEqual(string fieldName, object value);
        IFilterBuilder LesserOrEqualIfNotEmpty(string fieldName, string value);
        IFilterBuilder LesserOrEqualIfNotZero(string fieldName, int value);
        IFilterBuilder LesserOrEqualIfPositive(string fieldName, int value);
        IFilterBuilder LesserOrEqual(string fieldName, object value, AppendIf appendCondition);
        IFilterBuilder LesserOrEqual(string fieldName, object value, AppendIf appendCondition, object param);

        #endregion LesserOrEqual

        #region GreaterThan

        IFilterBuilder GreaterThan(string fieldName, object value);
        IFilterBuilder GreaterThanIfNotEmpty(string fieldName, string value);
        IFilterBuilder GreaterThanIfNotZero(string fieldName, int value);
        IFilterBuilder GreaterThanIfPositive(string fieldName, int value);
        IFilterBuilder GreaterThan(string fieldName, object value, AppendIf appendCondition);
        IFilterBuilder GreaterThan(string fieldName, object value, AppendIf appendCondition, object param);

        #endregion GreaterThan

        #region GreaterOrEqual

        IFilterBuilder GreaterOrEqual(string fieldName, object value);
        IFilterBuilder GreaterOrEqualIfNotEmpty(string fieldName, string value);
        IFilterBuilder GreaterOrEqualIfNotZero(string fieldName, int value);
        IFilterBuilder GreaterOrEqualIfPositive(string fieldName, int value);
        IFilterBuilder GreaterOrEqual(string fieldName, object value, AppendIf appendCondition);
        IFilterBuilder GreaterOrEqual(string fieldName, object value, AppendIf appendCondition, object param);

        #endregion GreaterOrEqual

        #region LikeBeginsWith

        /// <summary>
        /// BeginsWith, Contains and NotContains accept only string values, unlike the ordering
        /// operators, which accept object.
        /// </summary>
        IFilterBuilder BeginsWith(string fieldName, string value);
        IFilterBuilder BeginsWith(string fieldName, string value, AppendIf appendCondition);
        IFilterBuilder BeginsWith(string fieldName, string value, AppendIf appendCondition, object param);

        #endregion LikeBeginsWith

        #region LikeContains

        IFilterBuilder Contains(string fieldName, string value);
        IFilterBuilder Contains(string fieldName, string value, AppendIf appendCondition);
        IFilterBuilder Contains(string fieldName, string value, AppendIf appendCondition, object param);

        #endregion LikeContains

        #region NotLikeContains

        IFilterBuilder NotContains(string fieldName, string value);
        IFilterBuilder NotContains(string fieldName, string value, AppendIf appendCondition);
        IFilterBuilder NotContains(string fieldName, string value, AppendIf appendCondition, object param);

        #endregion NotLikeContains

        #region Between

        IFilterBuilder Between(string fieldName, object beginValue, object endValue);
        /// <summary>
        /// The tuple form carries both bounds as a single (begin, end) value. For example,
        /// Between("X", (1, 5)) passes the same bounds as Between("X", 1, 5).
        /// </summary>
        IFilterBuilder Between(string fieldName, (object begin, object end) dataRage);
        IFilterBuilder Between(string fieldName, (object begin, object end) dataRage, AppendIf appendCondition, object param);
        IFilterBuilder Between(string fieldName, object beginValue, object endValue, AppendIf appendCondition, object param);

        #endregion Between

        #region BetweenFields

        /// <summary>
        /// BetweenFields reverses the shape of Between: it takes two field names and one value.
        /// </summary>
        IFilterBuilder BetweenFields(string beginFieldName, string endFieldName, object value);
        IFilterBuilder BetweenFields(string beginFieldName, string endFieldName, object value, AppendIf appendCondition, object param);

        #endregion BetweenFields

        #region NotBetween

        IFilterBuilder NotBetween(string fieldName, object beginValue, object endValue);
        IFilterBuilder NotBetween(string fieldName, object beginValue, object endValue, AppendIf appendCondition, object param);

        #endregion NotBetween

        #region In

        /// <summary>
        /// In has three forms: a value array, a raw expression string, and an IQueryBuilder. A call
        /// like In(name, null) matches all three, so the C# compiler reports it as ambiguous, and a
        /// cast is needed to choose one.
        /// </summary>
        IFilterBuilder In(string fieldName, object[] values);
        IFilterBuilder In(string fieldName, object[] values, AppendIf appendCondition, object param);

        IFilterBuilder In(string fieldName, string sqlExpression);
        IFilterBuilder In(string fieldName, string sqlExpression, AppendIf appendCondition, object param);

        IFilterBuilder In(string fieldName, IQueryBuilder queryBuilder);
        IFilterBuilder In(string fieldName, IQueryBuilder queryBuilder, AppendIf appendCondition, object param);

        #endregion In

        #region NotIn

        IFilterBuilder NotIn(string fieldName, object[] values);
        IFilterBuilder NotIn(string fieldName, object[] values, AppendIf appendCondition, object param);

       /// <summary>
       /// ObsoleteAttribute makes the compiler warn at every call site of this overload and show
       /// the message, which points to the IQueryBuilder form.
       /// </summary>
       [Obsolete("Metod NotIn(string fieldName, string sqlExpression) is deprecated, please use NotIn(string fieldName, IQueryBuilder queryBuilder) instead.")]
        IFilterBuilder NotIn(string fieldName, string sqlExpression);

        [Obsolete("Metod NotIn(string fieldName, string sqlExpression, AppendIf appendCondition, object param) is deprecated, please use NotIn(string fieldName, IQueryBuilder queryBuilder, AppendIf appendCondition, object p) instead.")]
        IFilterBuilder NotIn(string fieldName, string sqlExpression, AppendIf appendCondition, object param);

        IFilterBuilder NotIn(string fieldName, IQueryBuilder queryBuilder);
        IFilterBuilder NotIn(string fieldName, IQueryBuilder queryBuilder, AppendIf appendCondition, object param);

        #endregion NotIn

        #region Condition (Is, NotIs)

        [Obsolete("Metod Condition(string sqlExpression) is deprecated, please use Condition(IFilterBuilder filterBuilder) instead.")]
        IFilterBuilder Condition(string sqlExpression);
        /// <summary>
        /// The parameterless Condition() is the only Condition overload with no argument.
        /// </summary>
        IFilterBuilder Condition();

        [Obsolete("Metod Condition(string sqlExpression, AppendIf appendCondition, object param) is deprecated, please use Condition(IFilterBuilder filterBuilder, AppendIf appendCondition, object param) instead.")]
        IFilterBuilder Condition(string sqlExpression, AppendIf appendCondition, object param);

        IFilterBuilder Condition(IFilterBuilder filterBuilder);
        IFilterBuilder Condition(IFilterBuilder filterBuilder, AppendIf appendCondition, object param);
        /// <summary>
        /// NotCondition accepts only an IFilterBuilder and has no string-expression form.
        /// </summary>
        IFilterBuilder NotCondition(IFilterBuilder filterBuilder);
        IFilterBuilder NotCondition(IFilterBuilder filterBuilder, AppendIf appendCondition, object param);

        #endregion Condition (Is, NotIs)

        /// <summary>
        /// The first argument is an expression string, not a field name, and the bounds are typed
        /// decimal.
        /// </summary>
        IFilterBuilder AppendDecimalRangeCondition(string _sqlExpression, decimal _min, decimal _max);
        IFilterBuilder AppendDecimalRangeCondition(string _sqlExpression, decimal _min, decimal _max, AppendIf appendCondition, object param);
        IFilterBuilder AppendCustomerCondition(CDNHeal.IPodmiot _podmiot, string _tablePrefix);
        IFilterBuilder AppendCustomerCondition(CDNHeal.IPodmiot _podmiot, string _tablePrefix, AppendIf appendCondition, object param);
        /// <summary>
        /// The optional _tablePrefix defaults to null when omitted. AppendCurrencyCondition(null)
        /// matches both the IWaluta and the string overload, so it does not compile without a cast.
        /// </summary>
        IFilterBuilder AppendCurrencyCondition(CDNHeal.IWaluta _waluta, string _tablePrefix = null);
        IFilterBuilder AppendCurrencyCondition(CDNHeal.IWaluta _waluta, string _tablePrefix, AppendIf appendCondition, object param);
        IFilterBuilder AppendCurrencyCondition(string _walutaSymbol, string _tablePrefix = null);
        IFilterBuilder AppendCurrencyCondition(string _walutaSymbol, string _tablePrefix, AppendIf appendCondition, object param);
        IFilterBuilder AppendNotEmployeeCondition(string _tablePrefix);
        IFilterBuilder AppendNotEmployeeCondition(string _tablePrefix, AppendIf appendCondition, object param);

        /// <summary>
        /// Cancel takes no arguments and, like every other member, returns an IFilterBuilder.
        /// </summary>
        IFilterBuilder Cancel();
    }
}
