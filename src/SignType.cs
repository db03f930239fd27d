/// <summary>
/// Two sign types; by default numbering, Tourist is 0 and LocalUser is 1.
/// </summary>
public enum SignType
{
	Tourist,
	LocalUser
}
