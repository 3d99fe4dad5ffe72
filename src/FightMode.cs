using UnityEngine;

/// <summary>
/// The soldier's fight status. It has no behaviour of its own.
/// </summary>
public class FightMode : MonoBehaviour 
{
}
