using UnityEngine;

/// <summary>
/// The escape map's zone that owns its interactable props (InteractableProp.m_maincontroller).
/// </summary>
public class Escape_ZoneController : MonoBehaviour {
}
