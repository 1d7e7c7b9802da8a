/// <summary>
/// Enemy kinds; the orc prefab built for Map1 uses ORC.
/// </summary>
public enum EnemyType
{
    ORC,
    BOAR,
    GOLEM,
    SHAMAN,
    BOSS,
    DUMMY,
    MAGIC_BALL,
    ORC_DUMMY
}
