/*
 * An empty component type for bullets, with no fields or behaviour.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
}
