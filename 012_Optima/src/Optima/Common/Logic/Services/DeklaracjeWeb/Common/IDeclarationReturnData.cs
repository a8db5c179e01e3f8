/*
 * Holds a declaration's identity, form version, the From and To period, owner, filled form as JSON
 * and XML, and details of the last operation on it.
 */
using System;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class IDeclarationReturnData
    {
        public int DeclarationId { get; set; }
        public DocumentType DocumentType { get; set; }
        public string Document { get; set; }
        public int FormVersion { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string Owner { get; set; }
        public string FilledFormJson { get; set; }
        public string EDeclarationCompliantXmlForm { get; set; }
        public OperationType OperationType { get; set; }
        public string Operator { get; set; }
        public DateTime OperationTime { get; set; }
        public bool DocumentChangesAccepted { get; set; }
    }
}
