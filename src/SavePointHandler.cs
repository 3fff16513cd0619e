using UnityEngine;

/// <summary>
/// On each level object: the last save point reached, the level's start point until then.
/// </summary>
public class SavePointHandler : MonoBehaviour
{
    public GameObject mg_CurrentSavePoint;
}
