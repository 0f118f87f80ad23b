using UnityEngine;

// A button's message target, as a 2D Toolkit button holds it in a scene file.
public class ButtonTarget : MonoBehaviour
{
	public GameObject target;
}
