//格的类型
public enum GridType
{
    /// <summary>
    /// Normal is 0, the value an unset GridType holds.
    /// </summary>
    Normal,
    Obstacle,
    Start,
    End,
}
