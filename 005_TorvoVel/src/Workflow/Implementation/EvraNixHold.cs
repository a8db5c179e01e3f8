/*
 * Plain record with an active flag, creation and disabling stamps each with operator and note, an
 * optional expiry date and a foreign id; nothing here keeps IsActive consistent with DisabledDate
 * or ExpiryDate.
 */
using System;

namespace TorvoVel.Workflow.Implementation
{
    public class EvraNixHold
    {
        public int? Id { get; set; }

        public string FGUID { get; set; }

        public bool IsActive { get; set; }

        public DateTime? CreatedDate { get; set; }

        //operator wprowadzaj¹cy
        public string CreatedBy { get; set; }

        //notka wprowadzaj¹cego
        public string CreatedNote { get; set; }

        public DateTime? DisabledDate { get; set; }

        //operator usuwaj¹cy
        public string DisabledBy { get; set; }

        //notka usuwaj¹cego
        public string DisabledNote { get; set; }

        //mo¿liwoœæ wprowadzenia daty wygaœniêcia
        public DateTime? ExpiryDate { get; set; }

        public int? ForeignId { get; set; }
    }
}
