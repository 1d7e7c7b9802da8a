/// <summary>
/// Barrel kinds: normal, poison, fire and ice.
/// </summary>
public enum BarrelType
{
    NORMAL,
    POISON,
    FIRE,
    ICE
}
