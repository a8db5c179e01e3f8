/*
 * Holds one sub-printout of a cascade (display name, print condition, definition id and definition
 * type) and converts it to and from CascadeSubPrintoutDto. FromCascadeSubPrintoutDto flattens the
 * dto's DefinitionInfo into the id and type fields, and ToCascadeSubPrintoutDto rebuilds it. All
 * four values are fixed at construction.
 */
using Optima.Printing.Cascade;
using Optima.Printing.Enums;
using Optima.Printing.Parameters;

namespace Optima.Common.View.Wydruki
{
    public class CombinedPrintoutRecord
    {
        private readonly string name;
        private readonly string printCondition;
        private readonly int printoutId;
        private readonly PrintoutDefinitionType printoutType;

        public CombinedPrintoutRecord(
      string name,
      string printCondition,
      int printoutId,
      PrintoutDefinitionType printoutType)
        {
            this.name = name;
            this.printCondition = printCondition;
            this.printoutId = printoutId;
            this.printoutType = printoutType;
        }

        public string Name => this.name;

        public string PrintCondition => this.printCondition;

        public int PrintoutId => this.printoutId;

        public PrintoutDefinitionType PrintoutType => this.printoutType;

        /// <summary>
        /// Builds a new three-slot array on each read, in the order Name, PrintCondition,
        /// PrintoutId. PrintoutType is left out.
        /// </summary>
        public object[] AsAnonymous => new object[3]
        {
      this.Name,
      this.PrintCondition,
      this.PrintoutId
        };

        /// <summary>
        /// DisplayName becomes Name. Id and Type are read through DefinitionInfo, so a dto without
        /// DefinitionInfo cannot be converted.
        /// </summary>
        public static CombinedPrintoutRecord FromCascadeSubPrintoutDto(
      CascadeSubPrintoutDto cascadeSubPrintoutDto)
        {
            return new CombinedPrintoutRecord(cascadeSubPrintoutDto.DisplayName, cascadeSubPrintoutDto.PrintCondition,
        cascadeSubPrintoutDto.DefinitionInfo.Id, cascadeSubPrintoutDto.DefinitionInfo.Type);
        }

        public CascadeSubPrintoutDto ToCascadeSubPrintoutDto()
        {
            // PrintoutDefinitionInfo takes the type first and then the id, the reverse of this
            // class's constructor order.
            return new CascadeSubPrintoutDto(this.Name, this.PrintCondition, new PrintoutDefinitionInfo(this.PrintoutType, this.PrintoutId));
        }
    }
}
