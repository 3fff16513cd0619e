/// <summary>
/// Three device quality tiers, from Low up to HighEnd.
/// </summary>
public enum eDEVICEQUALITY
{
    Low,
    Medium,
    HighEnd
}
