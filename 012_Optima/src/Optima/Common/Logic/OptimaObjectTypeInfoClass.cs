using System;
using CDNBase;
using Optima.Common;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Klasa OptimaObjectTypeInfoClass
    /// 
    /// Jest to klasa, której obiekt opisuje g³ównyobiekt obiektu danych IOptimaObject np. opisuje dokument, kartotekê, decyzjê, itp.
    /// </summary>
    public class OptimaObjectTypeInfoClass : IOptimaObjectTypeInfo
    { 
        /// <summary>
        /// Inicjacja obiektu
        /// </summary>
        /// <param name="optimaObjectTypeInfo"></param>
        public OptimaObjectTypeInfoClass( IOptimaObjectTypeInfo optimaObjectTypeInfo )
        {
            // The constructor accepts null and then yields an object with default values rather
            // than throwing.
            SetFromOptimaObjectTypeInfo( optimaObjectTypeInfo );
        }

        /// <summary>
        /// Ustawia wartoœci atrybutów na podstawie wartoœci w obiekcie interfejsu IOptimaObject
        /// </summary>
        /// <param name="optimaObjectTypeInfo"></param>
        public void SetFromOptimaObjectTypeInfo( IOptimaObjectTypeInfo optimaObjectTypeInfo )
        {
            // A null source leaves every property unchanged, so an object built from null keeps
            // all defaults: Date, DateLimit and BirthDate stay DateTime.MinValue and the strings
            // stay null.
            if ( optimaObjectTypeInfo == null )
                return;

            // This is a shallow field-by-field copy; strings are shared by reference, which is
            // harmless because strings are immutable, and later changes to the source are not
            // reflected here.
            Type = optimaObjectTypeInfo.Type;
            SubType = optimaObjectTypeInfo.SubType;
            ID = optimaObjectTypeInfo.ID;
            FullNumber = optimaObjectTypeInfo.FullNumber;
            Name = optimaObjectTypeInfo.Name;
            Description = optimaObjectTypeInfo.Description;
            SubjectId = optimaObjectTypeInfo.SubjectId;
            SubjectType = optimaObjectTypeInfo.SubjectType;
            // Value is a double, so the amount carries binary floating-point rounding; compare it
            // with a tolerance rather than for exact equality.
            Value = optimaObjectTypeInfo.Value;
            Currency = optimaObjectTypeInfo.Currency;
            Date = optimaObjectTypeInfo.Date;
            DateLimit = optimaObjectTypeInfo.DateLimit;
            // EMailTo and EMailCC are copied verbatim with no parsing or validation of the address
            // lists.
            EMailTo = optimaObjectTypeInfo.EMailTo;
            EMailCC = optimaObjectTypeInfo.EMailCC;
            ModOpeId = optimaObjectTypeInfo.ModOpeId;

            // DefaultFormProcedureID is not copied from the source; every call resets it to the
            // default ProcedureId, so a value set earlier on this object is lost when it is
            // refilled.
            DefaultFormProcedureID = default( ProcedureId );
            
            // Pesel, BirthDate and PasswordForPrintout are copied as they are, so this object
            // holds the personal ID and printout password for as long as it lives.
            Pesel = optimaObjectTypeInfo.Pesel;
            BirthDate = optimaObjectTypeInfo.BirthDate;
            PasswordForPrintout = optimaObjectTypeInfo.PasswordForPrintout;
        }
        #region ICDNObjectTypeInfo Members

        /// <summary>
        /// dot. IOptimaObject.Owner.Type
        /// </summary>
        public int Type {get; set;}

        /// <summary>
        /// dot. IOptimaObject.Owner.SubType
        /// </summary>
        public int SubType {get; set;}

        /// <summary>
        /// dot. IOptimaObject.Owner.ID
        /// </summary>
        public int ID {get; set;}

        /// <summary>
        /// dot. IOptimaObject.Owner.FullNumber
        /// </summary>
        public string FullNumber { get; set; }

        #endregion

        #region IOptimaObjectTypeInfo Members

        /// <summary>
        /// dot. IOptimaObject.Owner.Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.SubjectId
        /// </summary>
        public int SubjectId { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.SubjectType
        /// </summary>
        public int SubjectType { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.Value
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.Currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.Date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.DateLimit
        /// </summary>
        public DateTime DateLimit { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.EMailTo
        /// </summary>
        public string EMailTo { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.EMailCC
        /// </summary>
        public string EMailCC { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.ModOpeId
        /// </summary>
        public int ModOpeId { get; set; }

        /// <summary>
        /// dot. IOptimaObject.GetDocument().GetDocumentDefaultFormProcedure()
        /// </summary>
        public ProcedureId DefaultFormProcedureID;

        

        #region od wersji 2019.2.1.1

        /// <summary>
        /// dot. IOptimaObject.Owner.Pesel
        /// </summary>
        public string Pesel { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.BirthDate
        /// </summary>
        public DateTime BirthDate { get; set; }

        /// <summary>
        /// dot. IOptimaObject.Owner.PasswordForPrintout
        /// </summary>
        public string PasswordForPrintout { get; set; }

        #endregion

        #endregion
    }
}
