// Stands in for DevExpress.Data.Filtering: the criteria tree (operators, operands), its visitors, and its text form (Parse/ToString).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    using DevExpress.Data.Filtering.Exceptions;
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum GroupOperatorType { And, Or }
    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum, Single, Custom }
    public enum FunctionOperatorType
    {
        None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Ascii, Char, ToStr,
        Replace, Reverse, Insert, CharIndex, Remove, Abs, Sqr, Cos, Sin, Atn, Exp, Log, Rnd, Tan, Power, Sign, Round, Ceiling, Floor, Max, Min,
        Acos, Asin, Atn2, BigMul, Cosh, Log10, Sinh, Tanh, PadLeft, PadRight, StartsWith, EndsWith, Contains, ToInt, ToLong, ToFloat, ToDouble, ToDecimal,
        LocalDateTimeToday, LocalDateTimeNow, Now, UtcNow, Today, GetDate, GetYear, GetMonth, GetDay, GetHour, GetMinute, GetSecond, GetMilliSecond,
        GetDayOfWeek, GetDayOfYear, GetTimeOfDay, AddDays, AddMonths, AddYears, AddHours, AddMinutes, AddSeconds, AddMilliSeconds, AddTicks, AddTimeSpan,
        DateDiffDay, DateDiffMonth, DateDiffYear, DateDiffHour, DateDiffMinute, DateDiffSecond, DateDiffMilliSecond, DateDiffTick,
        IsOutlookIntervalBeyondThisYear, IsOutlookIntervalLaterThisYear, IsOutlookIntervalLaterThisMonth, IsOutlookIntervalNextWeek,
        IsOutlookIntervalLaterThisWeek, IsOutlookIntervalTomorrow, IsOutlookIntervalToday, IsOutlookIntervalYesterday, IsOutlookIntervalEarlierThisWeek,
        IsOutlookIntervalLastWeek, IsOutlookIntervalEarlierThisMonth, IsOutlookIntervalEarlierThisYear, IsOutlookIntervalPriorThisYear,
        IsThisWeek, IsThisMonth, IsThisYear
    }

    public interface ICriteriaVisitor
    {
        void Visit(BetweenOperator theOperator);
        void Visit(BinaryOperator theOperator);
        void Visit(UnaryOperator theOperator);
        void Visit(InOperator theOperator);
        void Visit(GroupOperator theOperator);
        void Visit(OperandValue theOperand);
        void Visit(FunctionOperator theOperator);
    }
    public interface IClientCriteriaVisitor : ICriteriaVisitor
    {
        void Visit(AggregateOperand theOperand);
        void Visit(OperandProperty theOperand);
        void Visit(JoinOperand theOperand);
    }
    public interface ICriteriaVisitor<T>
    {
        T Visit(BetweenOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(InOperator theOperator);
        T Visit(GroupOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(FunctionOperator theOperator);
    }
    public interface IClientCriteriaVisitor<T> : ICriteriaVisitor<T>
    {
        T Visit(AggregateOperand theOperand);
        T Visit(OperandProperty theOperand);
        T Visit(JoinOperand theOperand);
    }

    [Serializable]
    public abstract partial class CriteriaOperator
    {
        public abstract void Accept(ICriteriaVisitor visitor);
        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);
        protected abstract CriteriaOperator CloneCommon();

        public CriteriaOperator Clone() => CloneCommon();
        public static CriteriaOperator Clone(CriteriaOperator op) => op?.CloneCommon();
        public static T Clone<T>(T op) where T : CriteriaOperator => (T)op?.CloneCommon();

        public static CriteriaOperator Parse(string criteria, params object[] parameters) =>
            string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseCriteria();
        public static CriteriaOperator TryParse(string criteria, params object[] parameters)
        {
            try { return Parse(criteria, parameters); }
            catch (CriteriaParserException) { return null; }
        }
        public static CriteriaOperator[] ParseList(string criteriaList, params object[] parameters) =>
            string.IsNullOrWhiteSpace(criteriaList) ? new CriteriaOperator[0] : new CriteriaParser(criteriaList, parameters).ParseList();

        public static string ToString(CriteriaOperator criteria) => ReferenceEquals(criteria, null) ? string.Empty : CriteriaToStringLegacyProcessor.ToString(criteria);
        public override string ToString() => ToString(this);
        public string LegacyToString() => ToString();
        public static string LegacyToString(CriteriaOperator criteria) => ToString(criteria);
        public static string ToBasicStyleString(CriteriaOperator criteria) => ReferenceEquals(criteria, null) ? string.Empty : Helpers.CriteriaToBasicStyleParameterlessProcessor.ToString(criteria);

        public static bool CriterionEquals(CriteriaOperator a, CriteriaOperator b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.GetType() == b.GetType() && ToString(a) == ToString(b);
        }
        public override bool Equals(object obj) => obj is CriteriaOperator other && CriterionEquals(this, other);
        public override int GetHashCode() => GetType().GetHashCode() ^ ToString(this).GetHashCode();
        public static bool operator ==(CriteriaOperator a, CriteriaOperator b) => CriterionEquals(a, b);
        public static bool operator !=(CriteriaOperator a, CriteriaOperator b) => !CriterionEquals(a, b);

        public static CriteriaOperator And(CriteriaOperator left, CriteriaOperator right) => GroupOperator.And(left, right);
        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.And(operands);
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => GroupOperator.And(operands);
        public static CriteriaOperator Or(CriteriaOperator left, CriteriaOperator right) => GroupOperator.Or(left, right);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Or(operands);
        public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => GroupOperator.Or(operands);
        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) => GroupOperator.And(left, right);
        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right) => GroupOperator.Or(left, right);
        public static CriteriaOperator operator !(CriteriaOperator operand) => ReferenceEquals(operand, null) ? null : new UnaryOperator(UnaryOperatorType.Not, operand);
        public static bool operator true(CriteriaOperator operand) => false;
        public static bool operator false(CriteriaOperator operand) => false;

        public static bool IsNull(CriteriaOperator op) => ReferenceEquals(op, null);
        public UnaryOperator IsNull() => new UnaryOperator(UnaryOperatorType.IsNull, this);
        public FunctionOperator IsNullOrEmpty() => new FunctionOperator(FunctionOperatorType.IsNullOrEmpty, this);
        public FunctionOperator Contains(CriteriaOperator value) => new FunctionOperator(FunctionOperatorType.Contains, this, value);
        public FunctionOperator StartsWith(CriteriaOperator value) => new FunctionOperator(FunctionOperatorType.StartsWith, this, value);
        public InOperator In(params object[] values) => new InOperator(this, values.Select(v => v as CriteriaOperator ?? new OperandValue(v)));
    }

    [Serializable]
    public partial class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(int capacity) : base(capacity) { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> items) : base(items) { }
        public override string ToString() => string.Join(", ", this.Select(o => CriteriaOperator.ToString(o)));
        public override bool Equals(object obj)
        {
            if (!(obj is CriteriaOperatorCollection other) || other.Count != Count) return false;
            for (int i = 0; i < Count; i++) if (!CriteriaOperator.CriterionEquals(this[i], other[i])) return false;
            return true;
        }
        public override int GetHashCode() => Count;
    }

    [Serializable]
    public partial class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public virtual object Value { get; set; }
        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new OperandValue(Value is ICloneable c ? c.Clone() : Value);
    }

    [Serializable]
    public partial class ConstantValue : OperandValue
    {
        public ConstantValue() { }
        public ConstantValue(object value) : base(value) { }
        protected override CriteriaOperator CloneCommon() => new ConstantValue(Value);
    }

    [Serializable]
    public partial class OperandParameter : OperandValue
    {
        public OperandParameter() { }
        public OperandParameter(string parameterName) { ParameterName = parameterName; }
        public OperandParameter(string parameterName, object value) : base(value) { ParameterName = parameterName; }
        public string ParameterName { get; set; }
        protected override CriteriaOperator CloneCommon() => new OperandParameter(ParameterName, Value);
    }

    [Serializable]
    public partial class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override void Accept(ICriteriaVisitor visitor) => ((IClientCriteriaVisitor)visitor).Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => ((IClientCriteriaVisitor<T>)visitor).Visit(this);
        protected override CriteriaOperator CloneCommon() => new OperandProperty(PropertyName);
    }

    [Serializable]
    public partial class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand; RightOperand = rightOperand; OperatorType = type;
        }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : this(new OperandProperty(propertyName), value as CriteriaOperator ?? new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public BinaryOperator(string propertyName, int value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, string value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, DateTime value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, bool value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, decimal value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new BinaryOperator(Clone(LeftOperand), Clone(RightOperand), OperatorType);
    }

    [Serializable]
    public partial class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }
        public UnaryOperator(UnaryOperatorType operatorType, string propertyName) : this(operatorType, new OperandProperty(propertyName)) { }
        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }
        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new UnaryOperator(OperatorType, Clone(Operand));
    }

    [Serializable]
    public partial class NotOperator : UnaryOperator
    {
        public NotOperator() : base(UnaryOperatorType.Not, (CriteriaOperator)null) { }
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    [Serializable]
    public partial class NullOperator : UnaryOperator
    {
        public NullOperator() : base(UnaryOperatorType.IsNull, (CriteriaOperator)null) { }
        public NullOperator(CriteriaOperator operand) : base(UnaryOperatorType.IsNull, operand) { }
        public NullOperator(string propertyName) : base(UnaryOperatorType.IsNull, propertyName) { }
    }

    [Serializable]
    public partial class GroupOperator : CriteriaOperator
    {
        public GroupOperator() : this(GroupOperatorType.And) { }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = new CriteriaOperatorCollection();
            if (operands != null) Operands.AddRange(operands);
        }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; }

        /// <summary>Joins the operands with the group type, leaving out nulls and flattening nested groups of that type.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            var list = new List<CriteriaOperator>();
            foreach (var op in operands ?? Enumerable.Empty<CriteriaOperator>())
            {
                if (ReferenceEquals(op, null)) continue;
                if (op is GroupOperator g && g.OperatorType == type) list.AddRange(g.Operands.Where(o => !ReferenceEquals(o, null)));
                else list.Add(op);
            }
            if (list.Count == 0) return null;
            if (list.Count == 1) return list[0];
            return new GroupOperator(type, list);
        }
        public static CriteriaOperator Combine(GroupOperatorType type, CriteriaOperator left, CriteriaOperator right) => Combine(type, new[] { left, right });
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands) => Combine(type, (IEnumerable<CriteriaOperator>)operands);
        public new static CriteriaOperator And(CriteriaOperator left, CriteriaOperator right) => Combine(GroupOperatorType.And, left, right);
        public new static CriteriaOperator And(params CriteriaOperator[] operands) => Combine(GroupOperatorType.And, operands);
        public new static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => Combine(GroupOperatorType.And, operands);
        public new static CriteriaOperator Or(CriteriaOperator left, CriteriaOperator right) => Combine(GroupOperatorType.Or, left, right);
        public new static CriteriaOperator Or(params CriteriaOperator[] operands) => Combine(GroupOperatorType.Or, operands);
        public new static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => Combine(GroupOperatorType.Or, operands);

        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new GroupOperator(OperatorType, Operands.Select(Clone));
    }

    [Serializable]
    public partial class InOperator : CriteriaOperator
    {
        public InOperator() : this((CriteriaOperator)null) { }
        public InOperator(CriteriaOperator leftOperand, params CriteriaOperator[] operands) : this(leftOperand, (IEnumerable<CriteriaOperator>)operands) { }
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands = new CriteriaOperatorCollection();
            if (operands != null) Operands.AddRange(operands);
        }
        public InOperator(string propertyName, ICollection values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => v as CriteriaOperator ?? new OperandValue(v))) { }
        public InOperator(string propertyName, IEnumerable values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => v as CriteriaOperator ?? new OperandValue(v))) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; }
        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new InOperator(Clone(LeftOperand), Operands.Select(Clone));
    }

    [Serializable]
    public partial class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression; BeginExpression = beginExpression; EndExpression = endExpression;
        }
        public BetweenOperator(string testPropertyName, CriteriaOperator beginExpression, CriteriaOperator endExpression)
            : this(new OperandProperty(testPropertyName), beginExpression, endExpression) { }
        public BetweenOperator(string testPropertyName, object beginValue, object endValue)
            : this(new OperandProperty(testPropertyName), new OperandValue(beginValue), new OperandValue(endValue)) { }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new BetweenOperator(Clone(TestExpression), Clone(BeginExpression), Clone(EndExpression));
    }

    [Serializable]
    public partial class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() : this(FunctionOperatorType.None) { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = new CriteriaOperatorCollection();
            if (operands != null) Operands.AddRange(operands);
        }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
            : this(FunctionOperatorType.Custom, new CriteriaOperator[] { new OperandValue(customFunctionName) }.Concat(operands)) { }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; }
        public override void Accept(ICriteriaVisitor visitor) => visitor.Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        protected override CriteriaOperator CloneCommon() => new FunctionOperator(OperatorType, Operands.Select(Clone));
    }

    [Serializable]
    public partial class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand() { }
        public AggregateOperand(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression, Aggregate type, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty; AggregatedExpression = aggregatedExpression; AggregateType = type; Condition = condition;
        }
        public AggregateOperand(string collectionProperty, Aggregate type) : this(new OperandProperty(collectionProperty), null, type, null) { }
        public AggregateOperand(string collectionProperty, string aggregatedExpression, Aggregate type)
            : this(new OperandProperty(collectionProperty), Parse(aggregatedExpression), type, null) { }
        public OperandProperty CollectionProperty { get; set; }
        public CriteriaOperator AggregatedExpression { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator Condition { get; set; }
        public bool IsTopLevel => ReferenceEquals(CollectionProperty, null) || string.IsNullOrEmpty(CollectionProperty.PropertyName);
        public override void Accept(ICriteriaVisitor visitor) => ((IClientCriteriaVisitor)visitor).Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => ((IClientCriteriaVisitor<T>)visitor).Visit(this);
        protected override CriteriaOperator CloneCommon() => new AggregateOperand(Clone(CollectionProperty), Clone(AggregatedExpression), AggregateType, Clone(Condition));
    }

    [Serializable]
    public partial class JoinOperand : CriteriaOperator
    {
        public JoinOperand() { }
        public JoinOperand(string joinTypeName, CriteriaOperator condition, Aggregate type, CriteriaOperator aggregatedExpression)
        {
            JoinTypeName = joinTypeName; Condition = condition; AggregateType = type; AggregatedExpression = aggregatedExpression;
        }
        public string JoinTypeName { get; set; }
        public CriteriaOperator Condition { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator AggregatedExpression { get; set; }
        public override void Accept(ICriteriaVisitor visitor) => ((IClientCriteriaVisitor)visitor).Visit(this);
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => ((IClientCriteriaVisitor<T>)visitor).Visit(this);
        protected override CriteriaOperator CloneCommon() => new JoinOperand(JoinTypeName, Clone(Condition), AggregateType, Clone(AggregatedExpression));
    }


    /// <summary>The result of one node when a criteria tree is written out as text.</summary>
    public partial class CriteriaToStringVisitResult
    {
        /// <summary>Binding strength of the text: lower values get brackets when they stand inside stronger operators.</summary>
        internal int Level;

        public CriteriaToStringVisitResult(string result) : this(result, 100) { }
        internal CriteriaToStringVisitResult(string result, int priority) { Result = result; Level = priority; }
        public string Result { get; }
        public bool IsNull => Result == null;
        public string GetEnclosedResult() => "(" + Result + ")";
        public string GetEnclosedResultOnGreaterOrEqualPriority(int priority) => Level <= priority ? GetEnclosedResult() : Result;
        public override string ToString() => Result;
    }

    /// <summary>Writes a criteria tree as criteria-language text, e.g. "[Name] = 'x' And [Qty] > 5".</summary>
    public partial class CriteriaToStringBase : IClientCriteriaVisitor<CriteriaToStringVisitResult>
    {
        protected const int PriorityOr = 1, PriorityAnd = 2, PriorityNot = 3, PriorityCompare = 4, PriorityBitwise = 5, PriorityAdd = 6, PriorityMul = 7, PriorityUnary = 8, PriorityAtom = 100;

        public CriteriaToStringVisitResult Process(CriteriaOperator op) =>
            ReferenceEquals(op, null) ? new CriteriaToStringVisitResult(null, PriorityAtom) : op.Accept(this);

        private string Sub(CriteriaOperator op, int priority)
        {
            var r = Process(op);
            if (r.IsNull) return "null";
            return r.Level <= priority ? r.GetEnclosedResult() : r.Result;
        }

        public virtual string GetOperatorString(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return "=";
                case BinaryOperatorType.NotEqual: return "<>";
                case BinaryOperatorType.Greater: return ">";
                case BinaryOperatorType.Less: return "<";
                case BinaryOperatorType.LessOrEqual: return "<=";
                case BinaryOperatorType.GreaterOrEqual: return ">=";
                case BinaryOperatorType.Like: return "Like";
                case BinaryOperatorType.BitwiseAnd: return "&";
                case BinaryOperatorType.BitwiseOr: return "|";
                case BinaryOperatorType.BitwiseXor: return "^";
                case BinaryOperatorType.Divide: return "/";
                case BinaryOperatorType.Modulo: return "%";
                case BinaryOperatorType.Multiply: return "*";
                case BinaryOperatorType.Plus: return "+";
                default: return "-";
            }
        }

        private static int PriorityOf(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.BitwiseAnd: case BinaryOperatorType.BitwiseOr: case BinaryOperatorType.BitwiseXor: return PriorityBitwise;
                case BinaryOperatorType.Plus: case BinaryOperatorType.Minus: return PriorityAdd;
                case BinaryOperatorType.Divide: case BinaryOperatorType.Modulo: case BinaryOperatorType.Multiply: return PriorityMul;
                default: return PriorityCompare;
            }
        }

        public virtual CriteriaToStringVisitResult Visit(BinaryOperator theOperator)
        {
            int p = PriorityOf(theOperator.OperatorType);
            // Left-associative: the right side needs brackets at equal priority, the left only at lower.
            return new CriteriaToStringVisitResult(Sub(theOperator.LeftOperand, p - 1) + " " + GetOperatorString(theOperator.OperatorType) + " " + Sub(theOperator.RightOperand, p), p);
        }

        public virtual CriteriaToStringVisitResult Visit(UnaryOperator theOperator)
        {
            switch (theOperator.OperatorType)
            {
                case UnaryOperatorType.Not: return new CriteriaToStringVisitResult(GetOperatorString(UnaryOperatorType.Not) + " " + Sub(theOperator.Operand, PriorityNot - 1), PriorityNot);
                case UnaryOperatorType.IsNull: return new CriteriaToStringVisitResult(Sub(theOperator.Operand, PriorityCompare) + " Is Null", PriorityCompare);
                case UnaryOperatorType.Minus: return new CriteriaToStringVisitResult("-" + Sub(theOperator.Operand, PriorityUnary - 1), PriorityUnary);
                case UnaryOperatorType.Plus: return new CriteriaToStringVisitResult("+" + Sub(theOperator.Operand, PriorityUnary - 1), PriorityUnary);
                default: return new CriteriaToStringVisitResult("~" + Sub(theOperator.Operand, PriorityUnary - 1), PriorityUnary);
            }
        }

        public virtual CriteriaToStringVisitResult Visit(GroupOperator theOperator)
        {
            int p = theOperator.OperatorType == GroupOperatorType.And ? PriorityAnd : PriorityOr;
            var parts = theOperator.Operands.Where(o => !ReferenceEquals(o, null)).Select(o => Sub(o, p)).ToList();
            if (parts.Count == 0) return new CriteriaToStringVisitResult(null, PriorityAtom);
            if (parts.Count == 1) return Process(theOperator.Operands.First(o => !ReferenceEquals(o, null)));
            return new CriteriaToStringVisitResult(string.Join(" " + GetOperatorString(theOperator.OperatorType) + " ", parts), p);
        }

        public virtual CriteriaToStringVisitResult Visit(InOperator theOperator) =>
            new CriteriaToStringVisitResult(Sub(theOperator.LeftOperand, PriorityCompare) + " In (" + string.Join(", ", theOperator.Operands.Select(o => Sub(o, 0))) + ")", PriorityCompare);

        public virtual CriteriaToStringVisitResult Visit(BetweenOperator theOperator) =>
            new CriteriaToStringVisitResult(Sub(theOperator.TestExpression, PriorityCompare) + " Between(" + Sub(theOperator.BeginExpression, 0) + ", " + Sub(theOperator.EndExpression, 0) + ")", PriorityCompare);

        public virtual CriteriaToStringVisitResult Visit(OperandValue theOperand)
        {
            if (theOperand is OperandParameter p && p.Value == null && !string.IsNullOrEmpty(p.ParameterName)) return new CriteriaToStringVisitResult("?" + p.ParameterName);
            return new CriteriaToStringVisitResult(ValueToString(theOperand.Value));
        }

        public static string ValueToString(object value)
        {
            switch (value)
            {
                case null: return "null";
                case DBNull _: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case char c: return "'" + (c == '\'' ? "''" : c.ToString()) + "'c";
                case bool b: return b ? "True" : "False";
                case DateTime d:
                    return "#" + (d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)) + "#";
                case TimeSpan t: return "#" + t.ToString("c", CultureInfo.InvariantCulture) + "#";
                case Guid g: return "{" + g + "}";
                case Enum e: return Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case decimal m: return m.ToString(CultureInfo.InvariantCulture) + "m";
                case double db: return db.ToString("R", CultureInfo.InvariantCulture) + (Math.Floor(db) == db && !double.IsInfinity(db) ? ".0" : "");
                case float f: return f.ToString("R", CultureInfo.InvariantCulture) + "f";
                case long l: return l.ToString(CultureInfo.InvariantCulture) + "L";
                case IFormattable fm: return fm.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }

        public virtual CriteriaToStringVisitResult Visit(FunctionOperator theOperator)
        {
            var args = theOperator.Operands.ToList();
            string name;
            if (theOperator.OperatorType == FunctionOperatorType.Custom || theOperator.OperatorType == FunctionOperatorType.CustomNonDeterministic)
            {
                name = args.Count > 0 && args[0] is OperandValue v ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : "Custom";
                args = args.Skip(1).ToList();
            }
            else name = theOperator.OperatorType.ToString();
            return new CriteriaToStringVisitResult(name + "(" + string.Join(", ", args.Select(o => Sub(o, 0))) + ")");
        }

        public virtual CriteriaToStringVisitResult Visit(OperandProperty theOperand) => new CriteriaToStringVisitResult("[" + theOperand.PropertyName + "]");

        public virtual CriteriaToStringVisitResult Visit(AggregateOperand theOperand)
        {
            var prefix = theOperand.IsTopLevel ? string.Empty : Process(theOperand.CollectionProperty).Result;
            if (!ReferenceEquals(theOperand.Condition, null)) prefix += "[" + Process(theOperand.Condition).Result + "]";
            else if (!theOperand.IsTopLevel) prefix += "[]";
            var arg = ReferenceEquals(theOperand.AggregatedExpression, null) ? string.Empty : Process(theOperand.AggregatedExpression).Result;
            return new CriteriaToStringVisitResult((prefix.Length > 0 ? prefix + "." : string.Empty) + theOperand.AggregateType + "(" + arg + ")");
        }

        public virtual CriteriaToStringVisitResult Visit(JoinOperand theOperand)
        {
            var cond = ReferenceEquals(theOperand.Condition, null) ? string.Empty : Process(theOperand.Condition).Result;
            var arg = ReferenceEquals(theOperand.AggregatedExpression, null) ? string.Empty : Process(theOperand.AggregatedExpression).Result;
            return new CriteriaToStringVisitResult("[<" + theOperand.JoinTypeName + ">][" + cond + "]." + theOperand.AggregateType + "(" + arg + ")");
        }
    }

    /// <summary>The criteria-language text of a criteria tree.</summary>
    public partial class CriteriaToStringLegacyProcessor : CriteriaToStringBase
    {
        public static string ToString(CriteriaOperator criteria) => new CriteriaToStringLegacyProcessor().Process(criteria).Result ?? string.Empty;
    }

    /// <summary>Reads criteria-language text into a criteria tree.</summary>
    internal class CriteriaParser
    {
        private readonly string text;
        private readonly object[] parameters;
        private int pos, paramIndex;

        public CriteriaParser(string text, object[] parameters) { this.text = text; this.parameters = parameters ?? new object[0]; }

        public CriteriaOperator ParseCriteria()
        {
            var result = ParseOr();
            SkipWs();
            if (pos < text.Length) throw Error("Unexpected '" + text.Substring(pos) + "'");
            return result;
        }

        public CriteriaOperator[] ParseList()
        {
            var list = new List<CriteriaOperator>();
            do { list.Add(ParseOr()); } while (TryChar(';'));
            SkipWs();
            if (pos < text.Length) throw Error("Unexpected '" + text.Substring(pos) + "'");
            return list.ToArray();
        }

        private CriteriaParserException Error(string message) => new CriteriaParserException(message + " at position " + pos + " of \"" + text + "\"", 1, pos + 1);

        private void SkipWs() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }

        private bool TryChar(char c)
        {
            SkipWs();
            if (pos < text.Length && text[pos] == c) { pos++; return true; }
            return false;
        }

        private bool TrySymbol(string s)
        {
            SkipWs();
            if (string.CompareOrdinal(text, pos, s, 0, s.Length) == 0) { pos += s.Length; return true; }
            return false;
        }

        private bool TryWord(string word)
        {
            SkipWs();
            if (pos + word.Length > text.Length) return false;
            if (string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            int end = pos + word.Length;
            if (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) return false;
            pos = end;
            return true;
        }

        private void Expect(char c) { if (!TryChar(c)) throw Error("'" + c + "' expected"); }

        private CriteriaOperator ParseOr()
        {
            var left = ParseAnd();
            var items = new List<CriteriaOperator> { left };
            while (TryWord("Or") || TrySymbol("||")) items.Add(ParseAnd());
            return items.Count == 1 ? left : new GroupOperator(GroupOperatorType.Or, items);
        }

        private CriteriaOperator ParseAnd()
        {
            var left = ParseNot();
            var items = new List<CriteriaOperator> { left };
            while (TryWord("And") || TrySymbol("&&")) items.Add(ParseNot());
            return items.Count == 1 ? left : new GroupOperator(GroupOperatorType.And, items);
        }

        private CriteriaOperator ParseNot()
        {
            if (TryWord("Not")) return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            SkipWs();
            if (pos < text.Length && text[pos] == '!' && (pos + 1 >= text.Length || text[pos + 1] != '='))
            {
                pos++;
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            }
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseBitwise();
            while (true)
            {
                if (TrySymbol("<>") || TrySymbol("!=")) { left = new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.NotEqual); continue; }
                if (TrySymbol("<=")) { left = new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.LessOrEqual); continue; }
                if (TrySymbol(">=")) { left = new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.GreaterOrEqual); continue; }
                if (TrySymbol("==") || TrySymbol("=")) { left = new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.Equal); continue; }
                if (TrySymbol("<")) { left = new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.Less); continue; }
                if (TrySymbol(">")) { left = new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.Greater); continue; }
                int save = pos;
                bool not = TryWord("Not");
                if (TryWord("Like")) { left = Negate(new BinaryOperator(left, ParseBitwise(), BinaryOperatorType.Like), not); continue; }
                if (TryWord("In"))
                {
                    Expect('(');
                    var ops = new List<CriteriaOperator>();
                    if (!TryChar(')'))
                    {
                        do { ops.Add(ParseOr()); } while (TryChar(','));
                        Expect(')');
                    }
                    left = Negate(new InOperator(left, ops), not);
                    continue;
                }
                if (TryWord("Between"))
                {
                    Expect('(');
                    var begin = ParseOr();
                    Expect(',');
                    var end = ParseOr();
                    Expect(')');
                    left = Negate(new BetweenOperator(left, begin, end), not);
                    continue;
                }
                pos = save;
                if (TryWord("Is"))
                {
                    bool isNot = TryWord("Not");
                    if (!TryWord("Null")) throw Error("'Null' expected");
                    left = Negate(new UnaryOperator(UnaryOperatorType.IsNull, left), isNot);
                    continue;
                }
                return left;
            }
        }

        private static CriteriaOperator Negate(CriteriaOperator op, bool not) => not ? new UnaryOperator(UnaryOperatorType.Not, op) : op;

        private CriteriaOperator ParseBitwise()
        {
            var left = ParseAdditive();
            while (true)
            {
                SkipWs();
                if (pos < text.Length && text[pos] == '&' && !(pos + 1 < text.Length && text[pos + 1] == '&')) { pos++; left = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.BitwiseAnd); }
                else if (pos < text.Length && text[pos] == '|' && !(pos + 1 < text.Length && text[pos + 1] == '|')) { pos++; left = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.BitwiseOr); }
                else if (TryChar('^')) left = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.BitwiseXor);
                else return left;
            }
        }

        private CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (TryChar('+')) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (TryChar('-')) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else return left;
            }
        }

        private CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (TryChar('*')) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (TryChar('/')) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else if (TryChar('%')) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Modulo);
                else return left;
            }
        }

        private CriteriaOperator ParseUnary()
        {
            SkipWs();
            if (pos < text.Length)
            {
                char c = text[pos];
                if (c == '-' && !(pos + 1 < text.Length && char.IsDigit(text[pos + 1]))) { pos++; return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary()); }
                if (c == '+') { pos++; return new UnaryOperator(UnaryOperatorType.Plus, ParseUnary()); }
                if (c == '~') { pos++; return new UnaryOperator(UnaryOperatorType.BitwiseNot, ParseUnary()); }
            }
            return ParsePrimary();
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipWs();
            if (pos >= text.Length) throw Error("Operand expected");
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                var inner = ParseOr();
                Expect(')');
                return inner;
            }
            if (c == '[') return ParsePropertyOrAggregate();
            if (c == '\'') return new OperandValue(ReadString());
            if (c == '#') return new OperandValue(ReadDate());
            if (c == '{') return new OperandValue(ReadGuid());
            if (c == '?')
            {
                pos++;
                int start = pos;
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_')) pos++;
                var name = text.Substring(start, pos - start);
                if (name.Length == 0 && paramIndex < parameters.Length) return ParameterValue(parameters[paramIndex++]);
                return new OperandParameter(name);
            }
            if (char.IsDigit(c) || c == '-' || c == '.') return new OperandValue(ReadNumber());
            if (char.IsLetter(c) || c == '_' || c == '^')
            {
                int start = pos;
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.' || text[pos] == '^')) pos++;
                var word = text.Substring(start, pos - start);
                if (word.Equals("null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                if (word.Equals("true", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if (word.Equals("false", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                SkipWs();
                if (pos < text.Length && text[pos] == '(')
                {
                    pos++;
                    var args = new List<CriteriaOperator>();
                    if (!TryChar(')'))
                    {
                        do { args.Add(ParseOr()); } while (TryChar(','));
                        Expect(')');
                    }
                    if (Enum.TryParse(word, true, out Aggregate agg) && (args.Count <= 1))
                        return new AggregateOperand(null, args.Count == 1 ? args[0] : null, agg, null);
                    if (Enum.TryParse(word, true, out FunctionOperatorType fn) && fn != FunctionOperatorType.Custom && fn != FunctionOperatorType.None)
                        return new FunctionOperator(fn, args);
                    return new FunctionOperator(FunctionOperatorType.Custom, new CriteriaOperator[] { new OperandValue(word) }.Concat(args));
                }
                return new OperandProperty(word);
            }
            throw Error("Unexpected '" + c + "'");
        }

        private CriteriaOperator ParameterValue(object value) => value as CriteriaOperator ?? new OperandValue(value);

        private CriteriaOperator ParsePropertyOrAggregate()
        {
            var name = ReadBracketed();
            SkipWs();
            // [Collection][condition].Aggregate(expr) or [Collection].Aggregate(expr)
            CriteriaOperator condition = null;
            bool hasCondition = false;
            int save = pos;
            if (pos < text.Length && text[pos] == '[')
            {
                pos++;
                SkipWs();
                hasCondition = true;
                if (!TryChar(']'))
                {
                    condition = ParseOr();
                    Expect(']');
                }
            }
            SkipWs();
            if (pos < text.Length && text[pos] == '.')
            {
                int dot = pos;
                pos++;
                int start = pos;
                while (pos < text.Length && char.IsLetter(text[pos])) pos++;
                var word = text.Substring(start, pos - start);
                if (Enum.TryParse(word, true, out Aggregate agg) && TryChar('('))
                {
                    CriteriaOperator expr = null;
                    if (!TryChar(')')) { expr = ParseOr(); Expect(')'); }
                    if (name.StartsWith("<") && name.EndsWith(">"))
                        return new JoinOperand(name.Substring(1, name.Length - 2), condition, agg, expr);
                    return new AggregateOperand(new OperandProperty(name), expr, agg, condition);
                }
                pos = dot;
            }
            if (hasCondition)
            {
                if (name.StartsWith("<") && name.EndsWith(">")) return new JoinOperand(name.Substring(1, name.Length - 2), condition, Aggregate.Exists, null);
                return new AggregateOperand(new OperandProperty(name), null, Aggregate.Exists, condition);
            }
            pos = save;
            return new OperandProperty(name);
        }

        private string ReadBracketed()
        {
            pos++;
            var sb = new System.Text.StringBuilder();
            while (true)
            {
                if (pos >= text.Length) throw Error("']' expected");
                char c = text[pos++];
                if (c == '\\' && pos < text.Length) { sb.Append(text[pos++]); continue; }
                if (c == ']') break;
                sb.Append(c);
            }
            return sb.ToString();
        }

        private object ReadString()
        {
            pos++;
            var sb = new System.Text.StringBuilder();
            while (true)
            {
                if (pos >= text.Length) throw Error("Unterminated string");
                char c = text[pos++];
                if (c == '\'')
                {
                    if (pos < text.Length && text[pos] == '\'') { sb.Append('\''); pos++; continue; }
                    break;
                }
                sb.Append(c);
            }
            if (pos < text.Length && (text[pos] == 'c' || text[pos] == 'C') && sb.Length == 1 && !(pos + 1 < text.Length && char.IsLetterOrDigit(text[pos + 1])))
            {
                pos++;
                return sb[0];
            }
            return sb.ToString();
        }

        private object ReadDate()
        {
            int end = text.IndexOf('#', pos + 1);
            if (end < 0) throw Error("Unterminated date");
            var s = text.Substring(pos + 1, end - pos - 1).Trim();
            pos = end + 1;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            if (TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out var t)) return t;
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            throw Error("Invalid date '" + s + "'");
        }

        private object ReadGuid()
        {
            int end = text.IndexOf('}', pos);
            if (end < 0) throw Error("'}' expected");
            var s = text.Substring(pos + 1, end - pos - 1);
            pos = end + 1;
            return Guid.Parse(s);
        }

        private object ReadNumber()
        {
            int start = pos;
            if (text[pos] == '-') pos++;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
            if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
            {
                pos++;
                if (pos < text.Length && (text[pos] == '+' || text[pos] == '-')) pos++;
                while (pos < text.Length && char.IsDigit(text[pos])) pos++;
            }
            var s = text.Substring(start, pos - start);
            char suffix = pos < text.Length ? char.ToLowerInvariant(text[pos]) : '\0';
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (suffix)
                {
                    case 'm': pos++; return decimal.Parse(s, NumberStyles.Float, inv);
                    case 'f': pos++; return float.Parse(s, NumberStyles.Float, inv);
                    case 'd': pos++; return double.Parse(s, NumberStyles.Float, inv);
                    case 'l': pos++; return long.Parse(s, inv);
                    case 'b': pos++; return byte.Parse(s, inv);
                    case 's': pos++; return short.Parse(s, inv);
                }
                if (s.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) return double.Parse(s, NumberStyles.Float, inv);
                if (int.TryParse(s, NumberStyles.Integer, inv, out var i)) return i;
                if (long.TryParse(s, NumberStyles.Integer, inv, out var l)) return l;
                return decimal.Parse(s, NumberStyles.Float, inv);
            }
            catch (FormatException) { throw Error("Invalid number '" + s + "'"); }
            catch (OverflowException) { throw Error("Invalid number '" + s + "'"); }
        }
    }
}

namespace DevExpress.Data.Filtering.Exceptions
{
    using System;
    [Serializable]
    public partial class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message) { }
        public CriteriaParserException(string message, int line, int column) : base(message) { Line = line; Column = column; }
        public int Line { get; }
        public int Column { get; }
    }
}
