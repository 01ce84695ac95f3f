/// <summary>
/// Cannot be instantiated from outside, since its one constructor is private.
/// </summary>
public class HatchUtils
{
    private HatchUtils() { }
}
