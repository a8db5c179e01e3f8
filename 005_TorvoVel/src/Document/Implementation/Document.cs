/*
 * A base document with number, id, FGUID and waybill. Each setter except ShipmentWaybill reports a
 * change to the inherited SetEntityState, so saving logic can see which fields changed.
 */
using TorvoVel.Main.Implementation;
using System;

namespace TorvoVel.Document.Implementation
{
    [Serializable]
    public class Document : WelbelioBusinessObject, IDocument
    {
        #region Pola prywatne

        private string _documentNumber;
        private int? _id;
        private string _fGUID;
        private string _shipmentWaybill;

        #endregion
        #region Właściwości publiczne


        public string DocumentNumber
        {
            get { return _documentNumber; }
            set { _documentNumber = value; SetEntityState(EntityStateType.Modified, nameof(DocumentNumber)); }
        }

        public string FGUID
        {
            get { return _fGUID; }
            set { _fGUID = value; SetEntityState(EntityStateType.Modified, nameof(FGUID)); }
        }

        public int? Id
        {
            get { return _id; }
            set { _id = value; SetEntityState(EntityStateType.Modified, nameof(Id)); }
        }

        public string ShipmentWaybill
        {
            get { return _shipmentWaybill; }
            // Unlike the other setters, this one does not call SetEntityState, so changing the
            // waybill leaves the entity state untouched.
            set { _shipmentWaybill = value; }
        }

        #endregion
        #region Konstruktory

        public Document()
        {
        }

        #endregion
    }
}
