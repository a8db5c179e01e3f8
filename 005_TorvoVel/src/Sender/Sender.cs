/*
 * Holds a sender's contact and address fields. Three read-only properties compose the street line
 * from them: street parts joined by a space, then the building and flat joined by "/". Each part
 * is left out when its trailing piece is null or empty.
 */
namespace TorvoVel.Sender;

public class Sender : ISender
{
    public int? Id { get; set; }
    public string Email { get; set; }
    public string Name1 { get; set; }
    public string Name2 { get; set; }
    public string PhoneNumber { get; set; }
    public string ZipCode { get; set; }
    public string Street1 { get; set; }
    public string Street2 { get; set; }
    public string BuildingNo { get; set; }
    public string FlatNo { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string Contact { get; set; }
    public string VATNumber { get; set; }

    /// <summary>
    /// Example: BuildingNo "12" with FlatNo "3" gives "12/3", and with FlatNo empty gives "12".
    /// string.Join treats a null BuildingNo as empty, so FlatNo "3" alone gives "/3".
    /// </summary>
    public string GetBuildingNoFlatNo
    {
        get
        {
            if (string.IsNullOrEmpty(FlatNo))
                return BuildingNo;
            
            return string.Join("/", BuildingNo, FlatNo);
        }
    }

    public string GetStreet1Street2
    {
        get
        {
            // Example: Street1 "Long Street" with Street2 null gives "Long Street"; with Street2
            // "B" it gives "Long Street B".
            if (string.IsNullOrEmpty(Street2))
                return Street1;

            return string.Join(" ", Street1, Street2);
        }
    }

    public string GetStreetNameAndNumber
    {
        // Builds on the two properties above. Example: "Long Street" with building "12/3" gives
        // "Long Street 12/3". With no building or flat it returns the street alone, with no
        // trailing space.
        get
        {
            if (string.IsNullOrEmpty(GetBuildingNoFlatNo))
                return GetStreet1Street2;
            
            return string.Join(" ", GetStreet1Street2, GetBuildingNoFlatNo);
        }
    }
}
