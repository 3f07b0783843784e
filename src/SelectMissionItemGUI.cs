using UnityEngine;

/// <summary>
/// A mission on the mission select screen; selecting one names it.
/// </summary>
public class SelectMissionItemGUI : MonoBehaviour
{
}
