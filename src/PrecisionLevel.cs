/// <summary>
/// One precision level read from the levels XML.
/// </summary>
public struct PrecisionLevel
{
    public int targetDistance;
    public int numberOfAmmo;
    public int reqScore;
    public bool useTimer;
    public int time;
    public float breathMultiplier;
}
