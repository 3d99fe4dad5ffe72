// Stand-in for the car-physics asset's controller: the scripts only switch it on and off.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}
