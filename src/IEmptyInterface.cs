/// <summary>
/// Marker with no members.
/// </summary>
public interface IEmptyInterface
{
}
