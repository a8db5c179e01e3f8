/*
 * Turns an object type into a document type number by looking it up in a fixed table, with two
 * fallbacks for types the table does not list. The int overload casts the number to the enum and
 * passes it to the enum overload.
 */
using System.Collections.Generic;
using Optima.Common.Enums;

namespace Optima.Common.Logic
{
    public class DocumentTypeForOptimaType
    {
        private static readonly Dictionary<OptimaType, int> Mapping =
            new Dictionary<OptimaType, int>
            {
            	{OptimaType.ACK2, 1},
				{OptimaType.LPO, 1},
				{OptimaType.LPO2, 1},
				{OptimaType.PRO, 1},
				{OptimaType.UPO, 1},
				{OptimaType.CIA, 11},
				{OptimaType.KK, 1},
				{OptimaType.RMP, 1},
				{OptimaType.CIO, 9},
				{OptimaType.FS, 13},
				{OptimaType.ROZ, 43},
				{OptimaType.ZS2, 50},
				{OptimaType.ZS3, 13},
				{OptimaType.WNT, 13},
				{OptimaType.WNT2, 11},
				{OptimaType.RHZ, 43},
				{OptimaType.FSK, 43},
				{OptimaType.SFV, 50},
                {OptimaType.LA, 8},
            };

		public static int DocumentType(int _objTypeInt)
		{
			OptimaType _objType;

			try
			{
				_objType = (OptimaType)_objTypeInt;
			}
			catch
			{
				_objType = 0;
			}

			return DocumentType(_objType);
		}

        public static int DocumentType(OptimaType _objType)
        {           
			int _docType = 0;
            if (!Mapping.TryGetValue(_objType, out _docType))
			{
				if (ViewIdForOptimaType.IsDeklar(_objType))
					return 6;
				_docType = 0;
			}

        	// Every table value is nonzero, so a type's own number comes back only when the type
        	// is missing from the table and is not a declaration. For example, FS gives 13, and an
        	// unlisted type with value 20 that is not a declaration gives 20.
        	return (_docType != 0) ? _docType : (int)_objType;
        }
    }
}
