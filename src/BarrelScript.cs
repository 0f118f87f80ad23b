/*
 * An empty component type for barrels, with no fields or behaviour.
 */
using UnityEngine;

public class BarrelScript : MonoBehaviour {
}
