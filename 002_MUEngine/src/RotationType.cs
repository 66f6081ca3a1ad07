/// <summary>
/// Values are explicit, so reordering members keeps each numeric value.
/// </summary>
public enum RotationType
{
    self = 0,
    tangent = 1,
    target = 2,
    lookcurve = 3,
};
