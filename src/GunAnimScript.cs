/*
 * Plays gun recoil by tweening a local Z position out and then back: each GunNCall starts a tween
 * whose completion callback starts the return tween. Gun1 and Gun2 move their assigned parents,
 * and Gun4 moves this object. For example, Gun2 goes to 1.85 in 0.13 s, then back to 1.9 in 0.15
 * s.
 */
using UnityEngine;

public class GunAnimScript : MonoBehaviour {

    public GameObject Gun1Parent;
    public GameObject Gun2Parent;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Gun1Call()
    {
        LeanTween.moveLocalZ(Gun1Parent, -0.0377f, 0.35f).setOnComplete(Gun1Done);
    }

    private void Gun1Done()
    {
        LeanTween.moveLocalZ(Gun1Parent, 0.000f, 0.15f);
    }

    public void Gun2Call()
    {
        LeanTween.moveLocalZ(Gun2Parent, 1.85f, 0.13f).setOnComplete(Gun2Done);
    }

    private void Gun2Done()
    {
        LeanTween.moveLocalZ(Gun2Parent, 1.9f, 0.15f);
    }

    public void Gun4Call()
    {
        LeanTween.moveLocalZ(gameObject, -0.07259f, 0.35f).setOnComplete(Gun4Done);
    }

    private void Gun4Done()
    {
        LeanTween.moveLocalZ(gameObject, -0.07119f, 0.15f);
    }

}
