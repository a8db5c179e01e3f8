/*
 * Builds one credit transfer and sends it to the bank service, with one transfer in each request.
 * SendTransfer calls BuildPaymentInstruction, which turns a ZdarzenieCDC (optionally backed by a
 * collective ZdarzenieZbiorcze) into a single payment instruction. SendTransfer then picks a
 * message identifier, wraps the instruction in a customer credit transfer initiation document, and
 * sends it through the domestic, SEPA or foreign channel. The instruction's layout depends on the
 * CDCWariant held in cdcVariant, on the export settings expPaymentsType and expSplitPay, and on
 * whether the counterparty is flagged as an authority. Both methods write back into the event
 * passed by ref: the builder rewrites its ElixirO1 to ElixirO4 texts, and the sender stores the
 * message id, the bank transfer id, the send date and the status.
 */
using Optima.Common;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers.CashAndBank;
using Optima.Common.Logic.Resources;
using System;
using System.Globalization;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public partial class CDCService
    {
        /// <summary>
        /// Derives the category flags first, then fills the debtor, tax, account, agent, payment
        /// type, amount, creditor and remittance sections in that order. Later sections read flags,
        /// strings and objects set by earlier ones, so the steps cannot be freely reordered.
        /// NbOfTxs is fixed at "1" and CdtTrfTxInf always has exactly one element. The event is
        /// passed by ref because its Elixir texts are rewritten here, and the caller keeps the
        /// rewritten values.
        /// </summary>
        private global::CDCService.CDC.PaymentInstructionInformation3 BuildPaymentInstruction(ZdarzenieZbiorcze collectiveEvent, ref ZdarzenieCDC transferEvent, string title)
        {
            bool isSepa = transferEvent.PrzelewSEPA;
            // A transfer counts as domestic only when its currency equals the system currency
            // symbol. SEPA status comes only from the event's flag, so one transfer can be both
            // domestic and SEPA, which is why many branches below test both flags.
            bool isDomestic = (transferEvent.Waluta == Context.OptimaAccess.SystemCurrencySymbol);
            // Also true for a system-currency transfer whose counterparty country is filled and is
            // not exactly "Polska"; this is a case-sensitive comparison. The flag is used only in
            // negated form as the RemoveDiacritics argument for the creditor name and the title.
            bool foreignRecipient = !isDomestic || (!string.IsNullOrEmpty(transferEvent.PodmiotKraj) && transferEvent.PodmiotKraj != "Polska");
            bool toAuthority = transferEvent.podmiotToUS || transferEvent.podmiotToZUS || transferEvent.podmiotToIC || transferEvent.podmiotToUC;
            // For a collective event, the collective event's split payment flag wins over the flag
            // of the individual transfer.
            bool splitPay = collectiveEvent != null ? collectiveEvent.SplitPay : transferEvent.SplitPay;
            // All of these must hold: split pay requested, domestic, not SEPA, not to an
            // authority, normal payments covered by the export, and split pay export not disabled.
            // Example: a domestic split pay transfer to an authority gives false here, so the
            // authority category below is used instead of a split pay category.
            bool splitPayTransfer = (splitPay && isDomestic && !isSepa && !toAuthority && (expPaymentsType == PaymentType.NormalOnly || expPaymentsType == PaymentType.All) && expSplitPay != SplitPayMode.Disabled);
            CDCWariant variant = cdcVariant;
            // Tax records and the TAXS or SSBE category apply only in the system currency; a
            // foreign-currency payment to an authority is built like an ordinary transfer.
            bool authorityTransfer = toAuthority && isDomestic;
            global::CDCService.CDC.PaymentInstructionInformation3 instruction = new global::CDCService.CDC.PaymentInstructionInformation3();
            instruction.PmtMtd = global::CDCService.CDC.PaymentMethod3Code.TRF;
            instruction.NbOfTxs = "1";
            // The Specified flag must be true so the serializer writes BtchBookg at all; without
            // it the explicit false value would be omitted.
            instruction.BtchBookgSpecified = true;
            instruction.BtchBookg = false;
            instruction.ReqdExctnDt = transferEvent.Data;
            instruction.Dbtr = new global::CDCService.CDC.PartyIdentification324();
            instruction.Dbtr.Nm = NormString(nazwaFirmy.RemoveDiacritics(isDomestic));
            // The company address is fetched with a limit argument of 35 and a flag that is true
            // for foreign or SEPA transfers. The country code is taken from the debtor bank's
            // address, not from the company.
            string companyAddress = NormString(BnkServicesCommonTools.AdresFirmy(Context, 35, !isDomestic || isSepa));
            string countryCode = NormString(BnkServicesCommonTools.KodKraju(BankAccount.Bank.Adres.Kraj, Context));
            instruction.Dbtr.PstlAdr = new global::CDCService.CDC.PostalAddress63();
            instruction.Dbtr.PstlAdr.AdrLine = new string[2];
            // Addresses shorter than 70 characters go whole into the first line, and the second
            // line is an empty string. From 70 characters on, PodzielStringNaDwa fills both lines
            // using a limit of 70, with an extra flag that is true only for CDC2021.
            if (companyAddress.Length < 70)
            {
                instruction.Dbtr.PstlAdr.AdrLine[0] = companyAddress;
                instruction.Dbtr.PstlAdr.AdrLine[1] = string.Empty;
            }
            else
            {
                PodzielStringNaDwa(companyAddress, ref instruction.Dbtr.PstlAdr.AdrLine[0], ref instruction.Dbtr.PstlAdr.AdrLine[1], 70, variant == CDCWariant.CDC2021);
            }
            // Double quotes are removed from each non-empty line only after the length test and
            // the split, so both still count the quote characters.
            if (!string.IsNullOrEmpty(instruction.Dbtr.PstlAdr.AdrLine[0]))
            {
                instruction.Dbtr.PstlAdr.AdrLine[0] = instruction.Dbtr.PstlAdr.AdrLine[0].Replace("\"", "");
            }
            if (!string.IsNullOrEmpty(instruction.Dbtr.PstlAdr.AdrLine[1]))
            {
                instruction.Dbtr.PstlAdr.AdrLine[1] = instruction.Dbtr.PstlAdr.AdrLine[1].Replace("\"", "");
            }
            instruction.Dbtr.PstlAdr.Ctry = countryCode;
            // The four Elixir texts are rewritten on the caller's event before anything reads
            // them. The tax parsing, the structured document number (ElixirO3) and the split pay
            // description (ElixirO1) below all see the rewritten values. The RemoveDiacritics flag
            // here is isDomestic && !isSepa.
            transferEvent.ElixirO1 = transferEvent.ElixirO1.RemoveDiacritics(isDomestic && !isSepa);
            transferEvent.ElixirO2 = transferEvent.ElixirO2.RemoveDiacritics(isDomestic && !isSepa);
            transferEvent.ElixirO3 = transferEvent.ElixirO3.RemoveDiacritics(isDomestic && !isSepa);
            transferEvent.ElixirO4 = transferEvent.ElixirO4.RemoveDiacritics(isDomestic && !isSepa);
            // The single transaction entry must exist before the SEPA block below, because that
            // block can attach the ultimate debtor, creditor and ultimate creditor to it.
            instruction.CdtTrfTxInf = new global::CDCService.CDC.CreditTransferTransactionInformation10[1];
            instruction.CdtTrfTxInf[0] = new global::CDCService.CDC.CreditTransferTransactionInformation10();
            BnkServicesCommonTools.RachunekNrKodKrajuAkcja debtorAccountAction;
            // Runs only for SEPA transfers in CDC2008. BZdCDCSEPAInfo2XmlTag is called with
            // selectors 1 to 4, and each non-null result becomes the Id of the debtor, ultimate
            // debtor, creditor and ultimate creditor respectively. A null result leaves that party
            // untouched, and the two ultimate parties get their names only when their id exists.
            if (isSepa && variant == CDCWariant.CDC2008)
            {
                global::CDCService.CDC.Party6Choice3 sepaDebtorId = BZdCDCSEPAInfo2XmlTag(transferEvent, 1, isSepa, false);
                if (sepaDebtorId != null)
                {
                    if (instruction.Dbtr == null)
                    {
                        instruction.Dbtr = new global::CDCService.CDC.PartyIdentification324();
                    }
                    instruction.Dbtr.Id = sepaDebtorId;
                }
                global::CDCService.CDC.Party6Choice3 sepaUltimateDebtorId = BZdCDCSEPAInfo2XmlTag(transferEvent, 2, isSepa, false);
                if (sepaUltimateDebtorId != null)
                {
                    if (instruction.CdtTrfTxInf[0].UltmtDbtr == null)
                    {
                        instruction.CdtTrfTxInf[0].UltmtDbtr = new global::CDCService.CDC.PartyIdentification324();
                    }
                    instruction.CdtTrfTxInf[0].UltmtDbtr.Nm = NormString(transferEvent.CDCSEPAInfoPierwZlec.Nazwa.RemoveDiacritics(false));
                    instruction.CdtTrfTxInf[0].UltmtDbtr.Id = sepaUltimateDebtorId;
                }
                global::CDCService.CDC.Party6Choice3 sepaCreditorId = BZdCDCSEPAInfo2XmlTag(transferEvent, 3, isSepa, false);
                if (sepaCreditorId != null)
                {
                    if (instruction.CdtTrfTxInf[0].Cdtr == null)
                    {
                        instruction.CdtTrfTxInf[0].Cdtr = new global::CDCService.CDC.PartyIdentification324();
                    }
                    instruction.CdtTrfTxInf[0].Cdtr.Id = sepaCreditorId;
                }
                global::CDCService.CDC.Party6Choice3 sepaUltimateCreditorId = BZdCDCSEPAInfo2XmlTag(transferEvent, 4, isSepa, false);
                if (sepaUltimateCreditorId != null)
                {
                    if (instruction.CdtTrfTxInf[0].UltmtCdtr == null)
                    {
                        instruction.CdtTrfTxInf[0].UltmtCdtr = new global::CDCService.CDC.PartyIdentification324();
                    }
                    instruction.CdtTrfTxInf[0].UltmtCdtr.Nm = NormString(transferEvent.CDCSEPAInfoFinalOdb.Nazwa.RemoveDiacritics(false));
                    instruction.CdtTrfTxInf[0].UltmtCdtr.Id = sepaUltimateCreditorId;
                }
            }
            // Tax information is built only for non-SEPA domestic transfers to an authority. For
            // podmiotToUS, podmiotToIC and podmiotToUC the values are parsed out of ElixirO1 and
            // ElixirO2, while ZUS gets three Elixir texts copied whole.
            if (!isSepa && authorityTransfer)
            {
                instruction.CdtTrfTxInf[0].Tax = new global::CDCService.CDC.TaxInformation32();
                instruction.CdtTrfTxInf[0].Tax.Dbtr = new global::CDCService.CDC.TaxParty22();
                instruction.CdtTrfTxInf[0].Tax.Rcrd = new global::CDCService.CDC.TaxRecord12[1];
                instruction.CdtTrfTxInf[0].Tax.Rcrd[0] = new global::CDCService.CDC.TaxRecord12();
                if (transferEvent.podmiotToUS || transferEvent.podmiotToIC || transferEvent.podmiotToUC)
                {
                    string taxId = string.Empty;
                    string taxPeriod = string.Empty;
                    string formCode = string.Empty;
                    int firstSlash = -1;
                    int secondSlash = -1;
                    int thirdSlash = -1;
                    // The tax id is the text from offset 4 up to the first slash at or after
                    // offset 4, and the period is everything after the next slash, prefixed with
                    // "20". Example: for "/AB/1234567890/X/24M05" the first slash from offset 4 is
                    // at 14, giving taxId "1234567890"; the next slash is at 16, so taxPeriod
                    // becomes "2024M05". Texts of 4 characters or fewer, or with no slash after
                    // offset 4, leave both values empty.
                    if (transferEvent.ElixirO1.Length > 4)
                    {
                        firstSlash = transferEvent.ElixirO1.IndexOf("/", 4);
                    }
                    if (firstSlash >= 0)
                    {
                        taxId = transferEvent.ElixirO1.Substring(4, firstSlash - 4);
                        secondSlash = transferEvent.ElixirO1.IndexOf("/", firstSlash + 1);
                        if (secondSlash >= 0)
                        {
                            taxPeriod = transferEvent.ElixirO1.Substring(secondSlash + 1);
                            taxPeriod = "20" + taxPeriod;
                        }
                    }
                    // The slash positions are reset and reused to scan ElixirO2 one character at a
                    // time. Only the first three slashes are recorded; later ones are ignored for
                    // the form code.
                    firstSlash = -1;
                    secondSlash = -1;
                    thirdSlash = -1;
                    string additionalInfo = string.Empty;
                    bool textFound = false;
                    for (int index = 0; index < transferEvent.ElixirO2.Length; index++)
                    {
                        if (transferEvent.ElixirO2.Sub(index, 1) == "/")
                        {
                            if (firstSlash == -1)
                            {
                                firstSlash = index;
                            }
                            else
                                if (secondSlash == -1)
                            {
                                secondSlash = index;
                            }
                            else
                                    if (thirdSlash == -1)
                            {
                                thirdSlash = index;
                            }
                            // For podmiotToIC or podmiotToUC, additionalInfo holds the text after
                            // a slash. A slash preceded by "TXT" and followed by at least three
                            // characters sets the text and locks it through textFound. Before such
                            // a slash appears, every slash overwrites the text, so without "TXT"
                            // it ends as the text after the last slash.
                            if (transferEvent.podmiotToIC || transferEvent.podmiotToUC)
                            {
                                if (transferEvent.ElixirO2.Length > index + "TXT".Length && transferEvent.ElixirO2.Sub(index - 3, 3) == "TXT")
                                {
                                    additionalInfo = transferEvent.ElixirO2.Sub(index + 1);
                                    textFound = true;
                                }
                                else
                                        if (!textFound)
                                {
                                    additionalInfo = transferEvent.ElixirO2.Sub(index + 1);
                                }
                            }
                        }
                    }
                    // The form code is the text between the second and third slash, or everything
                    // after the second slash when there is no third. Example: "P1/P2/FORM/REST"
                    // has slashes at 2, 5 and 10, so formCode is Sub(6, 4) = "FORM". With fewer
                    // than two slashes it stays empty.
                    if (secondSlash >= 0)
                    {
                        if (thirdSlash >= 0)
                        {
                            formCode = transferEvent.ElixirO2.Sub(secondSlash + 1, thirdSlash - secondSlash - 1);
                        }
                        else
                        {
                            formCode = transferEvent.ElixirO2.Sub(secondSlash + 1);
                        }
                    }
                    instruction.CdtTrfTxInf[0].Tax.Dbtr.RegnId = NormString(taxId);
                    instruction.CdtTrfTxInf[0].Tax.Rcrd[0].Tp = NormString(taxPeriod);
                    instruction.CdtTrfTxInf[0].Tax.Rcrd[0].FrmsCd = NormString(formCode);
                    // AddtlInf is written only for podmiotToIC or podmiotToUC and only when
                    // non-empty, so podmiotToUS records never carry it.
                    if ((transferEvent.podmiotToIC || transferEvent.podmiotToUC) && !string.IsNullOrEmpty(additionalInfo))
                    {
                        instruction.CdtTrfTxInf[0].Tax.Rcrd[0].AddtlInf = NormString(additionalInfo);
                    }
                }
                else
                        if (transferEvent.podmiotToZUS)
                {
                    // ZUS values are taken without parsing: ElixirO1 as tax id, ElixirO2 as
                    // registration id and ElixirO3 as record type.
                    string contributorTaxId = transferEvent.ElixirO1;
                    string contributorId = transferEvent.ElixirO2;
                    string declarationType = transferEvent.ElixirO3;
                    instruction.CdtTrfTxInf[0].Tax.Dbtr.TaxId = NormString(contributorTaxId);
                    instruction.CdtTrfTxInf[0].Tax.Dbtr.RegnId = NormString(contributorId);
                    instruction.CdtTrfTxInf[0].Tax.Rcrd[0].Tp = NormString(declarationType);
                }
            }
            instruction.DbtrAcct = new global::CDCService.CDC.CashAccount163();
            instruction.DbtrAcct.Id = new global::CDCService.CDC.AccountIdentification4Choice3();
            instruction.CdtTrfTxInf[0].PmtId = new global::CDCService.CDC.PaymentIdentification1();
            // SendTransfer passes the same ExpImpID to ApplyStatusFromDocument when reading the
            // response.
            instruction.CdtTrfTxInf[0].PmtId.EndToEndId = transferEvent.ExpImpID;
            // Chooses how BnkRachunekNr treats the country prefix of the debtor account. Domestic
            // non-SEPA transfers get UsunPL. Otherwise DopiszPL applies when the bank's country is
            // empty or "POLSKA" in any letter case, and NicNieRob applies in all other cases.
            // Example: a SEPA transfer from a bank with country "Polska" gets DopiszPL.
            debtorAccountAction = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.NicNieRob;
            if (isDomestic && !isSepa)
            {
                debtorAccountAction = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.UsunPL;
            }
            else
                    if (string.IsNullOrEmpty(BankAccount.Bank.Adres.Kraj) || BankAccount.Bank.Adres.Kraj.ToUpper() == "POLSKA")
            {
                debtorAccountAction = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.DopiszPL;
            }
            // Domestic transfers wrap the debtor account in a generic account identification. Both
            // agents are identified by clearing system member id under "PLKNR", using the bank's
            // Numer for the debtor agent and the event's NRBBanku for the creditor agent. CDC2021
            // adds "SEND" as the instruction for the debtor agent.
            if (isDomestic)
            {
                global::CDCService.CDC.GenericAccountIdentification13 debtorAccountId = new global::CDCService.CDC.GenericAccountIdentification13();
                debtorAccountId.Id = NormString(BnkServicesCommonTools.BnkRachunekNr(BankAccount.RachunekNr, debtorAccountAction, BankAccount.Bank.Adres.Kraj, Context));
                instruction.DbtrAcct.Id.Item = debtorAccountId;
                instruction.DbtrAgt = new global::CDCService.CDC.BranchAndFinancialInstitutionIdentification43();
                instruction.DbtrAgt.FinInstnId = new global::CDCService.CDC.FinancialInstitutionIdentification73();
                instruction.DbtrAgt.FinInstnId.ClrSysMmbId = new global::CDCService.CDC.ClearingSystemMemberIdentification23();
                instruction.DbtrAgt.FinInstnId.ClrSysMmbId.MmbId = NormString(BankAccount.Bank.Numer);
                instruction.DbtrAgt.FinInstnId.ClrSysMmbId.ClrSysId = new global::CDCService.CDC.ClearingSystemIdentification2Choice3();
                instruction.DbtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.Item = "PLKNR";
                instruction.CdtTrfTxInf[0].CdtrAgt = new global::CDCService.CDC.BranchAndFinancialInstitutionIdentification43();
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId = new global::CDCService.CDC.FinancialInstitutionIdentification73();
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId = new global::CDCService.CDC.ClearingSystemMemberIdentification23();
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId.MmbId = NormString(transferEvent.NRBBanku);
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId = new global::CDCService.CDC.ClearingSystemIdentification2Choice3();
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.ClrSysMmbId.ClrSysId.Item = "PLKNR";
                if (variant == CDCWariant.CDC2021)
                {
                    instruction.CdtTrfTxInf[0].InstrForDbtrAgt = "SEND";
                }
            }
            else
            {
                // Non-domestic transfers put the account number string directly into the account
                // choice and identify the debtor agent by the bank's SWIFT code.
                instruction.DbtrAcct.Id.Item = NormString(BnkServicesCommonTools.BnkRachunekNr(BankAccount.RachunekNr, debtorAccountAction, BankAccount.Bank.Adres.Kraj, Context));
                instruction.DbtrAgt = new global::CDCService.CDC.BranchAndFinancialInstitutionIdentification43();
                instruction.DbtrAgt.FinInstnId = new global::CDCService.CDC.FinancialInstitutionIdentification73();
                instruction.DbtrAgt.FinInstnId.BIC = NormString(BankAccount.Bank.Swift);
                instruction.CdtTrfTxInf[0].PmtTpInf = new global::CDCService.CDC.PaymentTypeInformation19();
                bool expressBank = false;
                // Only in CDC2019, expressBank is set when the recipient account, after
                // CashAndBankHelper normalises it, has "105" at a fixed offset: 4 for 28
                // characters, or 2 for 26. Example: a 26-character number starting "12105" gives
                // Sub(2, 3) = "105". Any other length leaves the flag false.
                if (variant == CDCWariant.CDC2019)
                {
                    string accountNumber = CashAndBankHelper.RachunekNrBezKresekSpacjiIKoduKrajuPL(transferEvent.RachunekNr);
                    if (accountNumber.Length == 28)
                    {
                        expressBank = accountNumber.Sub(4, 3) == "105";
                    }
                    else
                        if (accountNumber.Length == 26)
                        {
                            expressBank = accountNumber.Sub(2, 3) == "105";
                        }
                }
                // SEPA keeps NORM with "SEPA", and an expressBank account gets HIGH with "SDVA".
                // Otherwise the priority is HIGH for F or E, and the service level is "SDVA" for F
                // only in CDC2020 and "PRPT" in every other case. Example: a CDC2021 transfer with
                // priority F gets HIGH and "PRPT".
                global::CDCService.CDC.Priority2Code1 priority = global::CDCService.CDC.Priority2Code1.NORM;
                string serviceLevel = "PRPT";
                if (isSepa)
                {
                    serviceLevel = "SEPA";
                }
                else
                if (expressBank)
                {
                    priority = global::CDCService.CDC.Priority2Code1.HIGH;
                    serviceLevel = "SDVA";
                }
                else
                {
                    priority = transferEvent.priorytet == PriorytetPlatnosci.F || transferEvent.priorytet == PriorytetPlatnosci.E ? global::CDCService.CDC.Priority2Code1.HIGH : global::CDCService.CDC.Priority2Code1.NORM;
                    if (variant == CDCWariant.CDC2020)
                    {
                        if (transferEvent.priorytet == PriorytetPlatnosci.F)
                        {
                            serviceLevel = "SDVA";
                        }
                        else
                        if (transferEvent.priorytet == PriorytetPlatnosci.E)
                        {
                            serviceLevel = "PRPT";
                        }
                    }
                    else
                    {
                        serviceLevel = "PRPT";
                    }
                }
                // Priority always goes on the transaction. The service level goes on the
                // instruction for CDC2020 and CDC2021 and on the transaction for every other
                // variant.
                instruction.CdtTrfTxInf[0].PmtTpInf.InstrPrtySpecified = true;
                instruction.CdtTrfTxInf[0].PmtTpInf.InstrPrty = priority;
                if (variant == CDCWariant.CDC2020 || variant == CDCWariant.CDC2021)
                {
                    instruction.PmtTpInf = new global::CDCService.CDC.PaymentTypeInformation19();
                    instruction.PmtTpInf.SvcLvl = new global::CDCService.CDC.ServiceLevel8Choice1();
                    instruction.PmtTpInf.SvcLvl.Item = NormString(serviceLevel);
                }
                else
                {
                    instruction.CdtTrfTxInf[0].PmtTpInf.SvcLvl = new global::CDCService.CDC.ServiceLevel8Choice1();
                    instruction.CdtTrfTxInf[0].PmtTpInf.SvcLvl.Item = NormString(serviceLevel);
                }
                instruction.CdtTrfTxInf[0].CdtrAgt = new global::CDCService.CDC.BranchAndFinancialInstitutionIdentification43();
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId = new global::CDCService.CDC.FinancialInstitutionIdentification73();
                // A BIC element is written for every non-SEPA foreign transfer, even when
                // swiftBanku is empty. For SEPA it is written only when a SWIFT code is present;
                // the Othr id always carries NRBBanku.
                if (!isSepa || !string.IsNullOrEmpty(transferEvent.swiftBanku))
                {
                    instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.BIC = NormString(transferEvent.swiftBanku);
                }
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.Othr = new global::CDCService.CDC.GenericFinancialIdentification13();
                instruction.CdtTrfTxInf[0].CdtrAgt.FinInstnId.Othr.Id = NormString(transferEvent.NRBBanku);
                // The creditor may already exist from the CDC2008 SEPA block, so it is created
                // only when still null, which keeps any Id set there.
                if (instruction.CdtTrfTxInf[0].Cdtr == null)
                {
                    instruction.CdtTrfTxInf[0].Cdtr = new global::CDCService.CDC.PartyIdentification324();
                }
                // Non-SEPA foreign transfers send the bank's CDC contact person and contact as the
                // debtor agent instruction. CDC2024 uses ":" and "," where other variants use "="
                // and ";". Example for person A and contact B in CDC2024: CONTACT_TELECOM:"A","B",
                if (!isSepa)
                {
                    string valueSeparator = (cdcVariant == CDCWariant.CDC2024) ? ":" : "=";
                    string itemSeparator = (cdcVariant == CDCWariant.CDC2024) ? "," : ";";
                    instruction.CdtTrfTxInf[0].InstrForDbtrAgt = NormString("CONTACT_TELECOM" + valueSeparator + "\"" + BankAccount.Bank.CDCKontaktOsoba + "\"" + itemSeparator + "\"" + BankAccount.Bank.CDCKontakt + "\"" + itemSeparator);
                }
                else if (variant == CDCWariant.CDC2021)
                {
                    instruction.CdtTrfTxInf[0].InstrForDbtrAgt = "SEND";
                }
            }
            // Both branches need isDomestic, because authorityTransfer and splitPayTransfer
            // include it. They therefore run only after the domestic branch and never replace the
            // priority set for foreign transfers. ZUS gets "SSBE"; the other three authority flags
            // get "TAXS".
            if (!isSepa & authorityTransfer)
            {
                instruction.CdtTrfTxInf[0].PmtTpInf = new global::CDCService.CDC.PaymentTypeInformation19();
                instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp = new global::CDCService.CDC.CategoryPurpose1Choice1();
                if (transferEvent.podmiotToUS || transferEvent.podmiotToIC || transferEvent.podmiotToUC)
                {
                    instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "TAXS";
                }
                else
                {
                    instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "SSBE";
                }
            }
            else
            if (splitPayTransfer)
            {
                // The split pay category depends on the variant: CDC2021 uses "SPLI" plus the
                // proprietary local instrument "53", CDC2019 uses the proprietary category "SPLT",
                // and every other variant uses "VATX".
                instruction.CdtTrfTxInf[0].PmtTpInf = new global::CDCService.CDC.PaymentTypeInformation19();
                instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp = new global::CDCService.CDC.CategoryPurpose1Choice1();
                if (variant == CDCWariant.CDC2021)
                {
                    instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "SPLI";
                    instruction.CdtTrfTxInf[0].PmtTpInf.LclInstrm = new global::CDCService.CDC.LocalInstrument2Choice1();
                    instruction.CdtTrfTxInf[0].PmtTpInf.LclInstrm.ItemElementName = global::CDCService.CDC.ItemChoiceType51.Prtry;
                    instruction.CdtTrfTxInf[0].PmtTpInf.LclInstrm.Item = "53";
                }
                else if (variant == CDCWariant.CDC2019)
                {
                    instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.ItemElementName = global::CDCService.CDC.ItemChoiceType52.Prtry;
                    instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "SPLT";
                }
                else
                {
                    instruction.CdtTrfTxInf[0].PmtTpInf.CtgyPurp.Item = "VATX";
                }
            }
            instruction.CdtTrfTxInf[0].Amt = new global::CDCService.CDC.AmountType3Choice1();
            global::CDCService.CDC.ActiveOrHistoricCurrencyAndAmount3 amount = new global::CDCService.CDC.ActiveOrHistoricCurrencyAndAmount3();
            // The amount is converted and printed with the en-US culture and two decimals, so the
            // separator is a dot whatever the machine culture. For example, 1234.5 becomes
            // "1234.50".
            CultureInfo culture = new CultureInfo("en-US");
            amount.Value = System.Convert.ToDecimal(transferEvent.Kwota, culture).ToString("F2", culture);
            amount.Ccy = NormString(transferEvent.Waluta);
            instruction.CdtTrfTxInf[0].Amt.Item = amount;
            // Covers the cases where neither the CDC2008 SEPA block nor the non-domestic branch
            // created the creditor.
            if (instruction.CdtTrfTxInf[0].Cdtr == null)
            {
                instruction.CdtTrfTxInf[0].Cdtr = new global::CDCService.CDC.PartyIdentification324();
            }
            // The name is passed through TruncStr with 70 and then loses double quotes.
            // Non-domestic transfers also drop & @ ' # $ % ^ * \ / and |. In CDC2021 the result is
            // then cut to at most 66 characters.
            string creditorName = transferEvent.PodmiotNazwa.RemoveDiacritics(!foreignRecipient);
            creditorName = NormString(BnkServicesCommonTools.TruncStr(creditorName, 70)).Replace("\"", "");
            if (!isDomestic)
            {
                creditorName = creditorName.Replace("&", "")
                        .Replace("@", "")
                        .Replace("'", "")
                        .Replace("#", "")
                        .Replace("$", "")
                        .Replace("%", "")
                        .Replace("^", "")
                        .Replace("*", "")
                        .Replace("\\", "")
                        .Replace("/", "")
                        .Replace("|", "");
            }
            instruction.CdtTrfTxInf[0].Cdtr.Nm = creditorName;
            if (variant == CDCWariant.CDC2021 && instruction.CdtTrfTxInf[0].Cdtr.Nm.Length > 66)
            {
                instruction.CdtTrfTxInf[0].Cdtr.Nm = instruction.CdtTrfTxInf[0].Cdtr.Nm.Substring(0, 66);
            }
            // The creditor address is trimmed and passed to RemoveDiacritics with false for every
            // transfer type. countryCode is overwritten with the code for the recipient bank's
            // krajBanku, replacing the debtor value used earlier.
            string creditorAddress = NormString(transferEvent.PodmiotAdres).Trim();
            creditorAddress = creditorAddress.RemoveDiacritics(false);
            countryCode = NormString(BnkServicesCommonTools.KodKraju(transferEvent.krajBanku, Context));
            instruction.CdtTrfTxInf[0].Cdtr.PstlAdr = new global::CDCService.CDC.PostalAddress63();
            // Domestic addresses of up to 33 characters fill one line, and longer domestic ones
            // are split over two lines with a limit of 33. Non-domestic addresses always get a
            // single line holding Sub(0, 33) of the text, so anything beyond it is not placed
            // anywhere.
            if (creditorAddress.Length <= 33 || !isDomestic)
            {
                if (isDomestic)
                {
                    instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine = new string[1];
                    instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[0] = creditorAddress;
                }
                else
                {
                    instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine = new string[1];
                    instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[0] = creditorAddress.Sub(0, 33);
                }
            }
            else
            {
                instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine = new string[2];
                PodzielStringNaDwa(creditorAddress, ref instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[0], ref instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.AdrLine[1], 33, variant == CDCWariant.CDC2021);
            }
            instruction.CdtTrfTxInf[0].Cdtr.PstlAdr.Ctry = countryCode;
            // For SEPA in CDC2020 the creditor gets a fixed generic id: "INDIVIDUAL" when
            // podmiotOsFiz is set, otherwise "ORGANIZATION". This replaces any Id already on the
            // creditor.
            if (isSepa && variant == CDCWariant.CDC2020)
            {
                {
                    instruction.CdtTrfTxInf[0].Cdtr.Id = new global::CDCService.CDC.Party6Choice3();
                    if (transferEvent.podmiotOsFiz)
                    {
                        instruction.CdtTrfTxInf[0].Cdtr.Id.Item = new global::CDCService.CDC.PersonIdentification53();
                        ((global::CDCService.CDC.PersonIdentification53)instruction.CdtTrfTxInf[0].Cdtr.Id.Item).Othr = new global::CDCService.CDC.GenericPersonIdentification13[1];
                        global::CDCService.CDC.GenericPersonIdentification13[] personIds = ((global::CDCService.CDC.PersonIdentification53)instruction.CdtTrfTxInf[0].Cdtr.Id.Item).Othr;
                        personIds[0] = new global::CDCService.CDC.GenericPersonIdentification13();
                        personIds[0].Id = "INDIVIDUAL";
                    }
                    else
                    {
                        instruction.CdtTrfTxInf[0].Cdtr.Id.Item = new global::CDCService.CDC.OrganisationIdentification43();
                        ((global::CDCService.CDC.OrganisationIdentification43)instruction.CdtTrfTxInf[0].Cdtr.Id.Item).Othr = new global::CDCService.CDC.GenericOrganisationIdentification13[1];
                        global::CDCService.CDC.GenericOrganisationIdentification13[] organisationIds = ((global::CDCService.CDC.OrganisationIdentification43)instruction.CdtTrfTxInf[0].Cdtr.Id.Item).Othr;
                        organisationIds[0] = new global::CDCService.CDC.GenericOrganisationIdentification13();
                        organisationIds[0].Id = "ORGANIZATION";
                    }
                }
            }
            instruction.CdtTrfTxInf[0].CdtrAcct = new global::CDCService.CDC.CashAccount163();
            // Uses the same country prefix rule as the debtor account, but based on the recipient
            // bank's krajBanku.
            BnkServicesCommonTools.RachunekNrKodKrajuAkcja creditorAccountAction = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.NicNieRob;
            if (isDomestic && !isSepa)
            {
                creditorAccountAction = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.UsunPL;
            }
            else
            {
                if (string.IsNullOrEmpty(transferEvent.krajBanku) || transferEvent.krajBanku.ToUpper() == "POLSKA")
                {
                    creditorAccountAction = BnkServicesCommonTools.RachunekNrKodKrajuAkcja.DopiszPL;
                }
            }
            // SEPA transfers put the account number straight into the account choice, while all
            // others wrap it in a generic account identification. A domestic SEPA transfer
            // therefore has a direct creditor account but a wrapped debtor account.
            if (isSepa)
            {
                string creditorAccountNumber = BnkServicesCommonTools.BnkRachunekNr(transferEvent.RachunekNr, creditorAccountAction, transferEvent.krajBanku, Context);
                instruction.CdtTrfTxInf[0].CdtrAcct.Id = new global::CDCService.CDC.AccountIdentification4Choice3();
                instruction.CdtTrfTxInf[0].CdtrAcct.Id.Item = NormString(creditorAccountNumber);
            }
            else
            {
                global::CDCService.CDC.GenericAccountIdentification13 creditorAccountId = new global::CDCService.CDC.GenericAccountIdentification13();
                creditorAccountId = new global::CDCService.CDC.GenericAccountIdentification13();
                creditorAccountId.Id = NormString(BnkServicesCommonTools.BnkRachunekNr(transferEvent.RachunekNr, creditorAccountAction, transferEvent.krajBanku, Context));
                instruction.CdtTrfTxInf[0].CdtrAcct.Id = new global::CDCService.CDC.AccountIdentification4Choice3();
                instruction.CdtTrfTxInf[0].CdtrAcct.Id.Item = creditorAccountId;
            }
            // The charge bearer is set only for non-domestic transfers. SEPA uses SLEV on the
            // whole instruction; other foreign transfers take the code from the bank's
            // CDCOplatyPonosi setting and place it on the transaction.
            if (!isDomestic)
            {
                if (isSepa)
                {
                    instruction.ChrgBrSpecified = true;
                    instruction.ChrgBr = global::CDCService.CDC.ChargeBearerType1Code2.SLEV;
                }
                else
                {
                    instruction.CdtTrfTxInf[0].ChrgBrSpecified = true;
                    instruction.CdtTrfTxInf[0].ChrgBr = CDCSymbolOplatyPonosi((Optima.Common.Enums.CDCOplatyPonosi)BankAccount.Bank.CDCOplatyPonosi);
                }
            }
            instruction.CdtTrfTxInf[0].RmtInf = new global::CDCService.CDC.RemittanceInformation53();
            // The structured part, holding ElixirO3 as document number and one empty additional
            // line, is left out only when split pay export is enabled, the transfer is split pay
            // and the variant is CDC2020. Split pay transfers in CDC2021 or CDC2024 keep it.
            if (expSplitPay == SplitPayMode.Disabled || !splitPay || variant != CDCWariant.CDC2020)
            {
                instruction.CdtTrfTxInf[0].RmtInf.Strd = new global::CDCService.CDC.StructuredRemittanceInformation73[1];
                instruction.CdtTrfTxInf[0].RmtInf.Strd[0] = new global::CDCService.CDC.StructuredRemittanceInformation73();
                instruction.CdtTrfTxInf[0].RmtInf.Strd[0].RfrdDocInf = new global::CDCService.CDC.ReferredDocumentInformation33[1];
                instruction.CdtTrfTxInf[0].RmtInf.Strd[0].RfrdDocInf[0] = new global::CDCService.CDC.ReferredDocumentInformation33();
                instruction.CdtTrfTxInf[0].RmtInf.Strd[0].RfrdDocInf[0].Nb = NormString(transferEvent.ElixirO3);
                instruction.CdtTrfTxInf[0].RmtInf.Strd[0].AddtlRmtInf = new string[1];
                instruction.CdtTrfTxInf[0].RmtInf.Strd[0].AddtlRmtInf[0] = string.Empty;
            }
            instruction.CdtTrfTxInf[0].RmtInf.Ustrd = new string[1];
            string remittanceText = "";
            // The split pay description is used when normal payments are exported, split pay
            // export is enabled, and the transfer is domestic and split pay. Unlike
            // splitPayTransfer, this test does not exclude SEPA or authority transfers.
            if ((expPaymentsType == PaymentType.NormalOnly || expPaymentsType == PaymentType.All) && expSplitPay != SplitPayMode.Disabled && splitPay && isDomestic)
            {
                {
                    // A collective event supplies its own SplitPay fields and collective Elixir
                    // text. Otherwise a counterparty of ZUS type gets the title, and any other
                    // counterparty gets a description built from the transfer's fields. CDC2024
                    // passes "." as the last SplitPayOpis argument, and other variants pass ",".
                    if (collectiveEvent != null)
                    {
                        remittanceText = BnkServicesCommonTools.SplitPayOpis(collectiveEvent.SplitPaySumaKwotVAT, collectiveEvent.SplitPayNipE, collectiveEvent.SplitPayNrDok, collectiveEvent.ElixirOZbiorczy, cdcVariant == CDCWariant.CDC2024 ? "." : ",");
                    }
                    else
                    if (transferEvent.typPodmiotuToZUS)
                    {
                        remittanceText = title.RemoveDiacritics(!foreignRecipient);
                    }
                    else
                    {
                        remittanceText = BnkServicesCommonTools.SplitPayOpis(transferEvent.SplitPayKwotaVAT, transferEvent.SplitPayNipE, transferEvent.SplitPayNrDok, transferEvent.ElixirO1, cdcVariant == CDCWariant.CDC2024 ? "." : ",");
                    }
                }
            }
            else
            {
                // Outside split pay the title is used, passed to RemoveDiacritics with the inverse
                // of foreignRecipient.
                remittanceText = title.RemoveDiacritics(!foreignRecipient);
            }
            instruction.CdtTrfTxInf[0].RmtInf.Ustrd[0] = NormString(remittanceText);
            return instruction;
        }

        /// <summary>
        /// Returns true once a response was received and applied. Returns false when the chosen
        /// send method returns null, in which case no status is stored on the event. Any exception
        /// records a failed status on the event and is then thrown again to the caller.
        /// </summary>
        private bool SendTransfer(ZdarzenieZbiorcze collectiveEvent, ref ZdarzenieCDC transferEvent, string title)
        {
            bool isCollective = (collectiveEvent != null);
            CDCStatusPrzelewu status = new CDCStatusPrzelewu();
            bool isDomestic = false;
            bool isSepa = false;
            string messageId = string.Empty;
            // Uses the same rules as BuildPaymentInstruction. The values are set before the try
            // block so the catch block can name the request kind even when building the
            // instruction fails.
            isDomestic = (transferEvent.Waluta == Context.OptimaAccess.SystemCurrencySymbol);
            isSepa = transferEvent.PrzelewSEPA;
            try
            {
                // The instruction is built before the message id is chosen. Building rewrites the
                // event's Elixir texts, and any failure during building lands in the catch block.
                global::CDCService.CDC.PaymentInstructionInformation3 instruction = BuildPaymentInstruction(collectiveEvent, ref transferEvent, title);
                // The first matching rule wins. Collective events always get a new id, and so does
                // a transfer whose previous message code is RJCT or CANC. A transfer without a
                // message id reuses ShortenMessageId of its ImportWierszID. Otherwise
                // ResendRejected forces a new id, and any other option reuses the shortened import
                // row id. Example: a transfer with an existing id, a previous code other than RJCT
                // or CANC, and another resend option gets the shortened import row id again.
                if (isCollective)
                {
                    messageId = NewMessageId();
                }
                else
                if (transferEvent.CDCPoprzedniKodKomunikatu == System.Convert.ToString(global::CDCService.CDC.TransactionIndividualStatus3Code.RJCT) || transferEvent.CDCPoprzedniKodKomunikatu == System.Convert.ToString(global::CDCService.CDC.TransactionIndividualStatus3Code.CANC))
                {
                    messageId = NewMessageId();
                }
                else
                        if (string.IsNullOrEmpty(transferEvent.CDCIdentKomunikatu))
                {
                    messageId = ShortenMessageId(transferEvent.ImportWierszID);
                }
                else
                            if (ResendOption == PaymentResendOptions.ResendRejected)
                {
                    messageId = NewMessageId();
                }
                else
                {
                    messageId = ShortenMessageId(transferEvent.ImportWierszID);
                }

                // The id is stored on the event before sending, so it stays there even when the
                // send returns null or throws.
                transferEvent.CDCIdentKomunikatu = messageId;
                global::CDCService.CDC.TransferRequestType request = new global::CDCService.CDC.TransferRequestType();
                request.Document = new global::CDCService.CDC.Document16();
                request.Document.CstmrCdtTrfInitn = new global::CDCService.CDC.CustomerCreditTransferInitiationV03();
                // The header gets the same message id and a transaction count of 1, matching
                // NbOfTxs. The third argument is true for transfers outside the system currency.
                request.Document.CstmrCdtTrfInitn.GrpHdr = BuildGroupHeader(messageId, 1, !isDomestic);
                request.Document.CstmrCdtTrfInitn.PmtInf = new global::CDCService.CDC.PaymentInstructionInformation3[1];
                request.Document.CstmrCdtTrfInitn.PmtInf[0] = instruction;
                global::CDCService.CDC.GetPaymentStatusReportResponseType response = null;
                // Currency decides first: any system-currency transfer goes to the domestic
                // service, even when flagged SEPA, and only the rest are divided into SEPA and
                // foreign. The domestic call gets a split pay flag that is true when normal
                // payments are exported and the mode is SplitPayOnly, or the mode is All and the
                // transfer's own SplitPay is set.
                if (isDomestic)
                {
                    response = SendDomesticTransfer(request, ((expPaymentsType == PaymentType.NormalOnly || expPaymentsType == PaymentType.All) && (expSplitPay == SplitPayMode.SplitPayOnly || (expSplitPay == SplitPayMode.All && transferEvent.SplitPay))));
                }
                else
                if (isSepa)
                {
                    response = SendSepaTransfer(request);
                }
                else
                {
                    response = SendForeignTransfer(request);
                }
                if (response == null)
                {
                    return false;
                }
                status.operacjaOK = true;
                // Status is read from the response document for one transaction, using the message
                // id and ExpImpID. operacjaOK is set first, and uwagi is then set to the request
                // kind.
                ApplyStatusFromDocument(response.Document, messageId, transferEvent.ExpImpID, 1, ref status);
                transferEvent.CDCIdentPrzelewuBank = status.IdentPrzelewuBank;
                status.uwagi = (isDomestic ? "DomesticTransferRequest" : isSepa ? "SEPATransferRequest" : "ForeignTransferRequest");
                transferEvent.dataWyslania = status.dataKomunikatu;
                transferEvent.CDCStatus = status;
            }
            catch (System.Exception ex)
            {
                // On failure the status is marked not OK, stamped with the current time, and given
                // a resource message built from the request kind and ClientIdentifier. It is
                // stored on the event before the exception is thrown again.
                status.operacjaOK = false;
                status.dataKomunikatu = System.DateTime.Now;
                status.uwagi = string.Format(CashAndBankResources.cdcBladWysylaniaZadania, (isDomestic ? "Domestic" : isSepa ? "SEPA" : "Foreign") + "TransferRequest", ClientIdentifier);
                transferEvent.CDCStatus = status;
                throw ex;
            }
            return true;
        }
    }
}
