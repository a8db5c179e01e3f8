namespace DocumentObjectMapping;

internal partial class DocumentObjectTypes
{
	/// <summary>
	/// Document objects that GetMappings can open through session CreateObject.
	/// </summary>
	public enum DocumentObjectKind
	{
		RejestrVat,
		KontoKsiegowe,
		DekretKsiegowy,
		EwidencjaDodatkowa
	}
}
