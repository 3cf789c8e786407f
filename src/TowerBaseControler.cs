using UnityEngine;

/// <summary>
/// A tower slot on the map (tag "Tower"). hurtObject is the slot marker, inactive until
/// PlayingGUIManager lights it for an armed tower build; TowerObject is the tower built on it, null
/// while the slot is empty.
/// </summary>
public class TowerBaseControler : MonoBehaviour
{
	public GameObject hurtObject;
	public GameObject TowerObject;
}
