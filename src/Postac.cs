/// <summary>
/// Value type with a single public integer field, id, and nothing else.
/// </summary>
public struct Postac {
	public int id;
}
