// Stand-in for the Standard Assets image effect Blur, which BeerWeapon turns on and off on the Main
// Camera: a behaviour and nothing else.
using UnityEngine;

public class Blur : MonoBehaviour
{
}
