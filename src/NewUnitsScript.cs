/*
 * Shows a panel announcing a new unit. It points a bouncing arrow left or right according to
 * Constants.NEW_UNIT_DIRECTION, slides the camera in and pauses the game. Confirming resumes play
 * and slides the camera back out, then deactivates the panel. The tweens use estimated (real)
 * time, so they run regardless of Time.timeScale.
 */
using UnityEngine;

public class NewUnitsScript : MonoBehaviour {

	public TextMesh newUnitName;

	public GameObject cam;
	public GameObject leftArrow;
	public GameObject rightArrow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		// A value of 2 shows the left arrow and 1 the right. Any other value leaves both arrows as
		// they were.
		if(Constants.NEW_UNIT_DIRECTION==2){
			leftArrow.SetActive(true);
			rightArrow.SetActive(false);
			LeanTween.moveLocalX(leftArrow,-230f,0.3f).setLoopPingPong().setUseEstimatedTime(true);
		}else if(Constants.NEW_UNIT_DIRECTION==1){
			leftArrow.SetActive(false);
			rightArrow.SetActive(true);
			LeanTween.moveLocalX(rightArrow,-570f,0.3f).setLoopPingPong().setUseEstimatedTime(true);
		}
		newUnitName.text = Constants.NEW_UNIT_NAME;
		LeanTween.moveLocalY (cam, 273f, 1.5f).setUseEstimatedTime(true);
		Methods.pauseGame ();
	}

	void onYes()
	{	
		Methods.resumeGame ();
		LeanTween.moveLocalY (cam, -500f, 1.5f).setUseEstimatedTime(true).setOnComplete(ontweenDone);
	}

	void ontweenDone()
	{
		this.gameObject.SetActive(false);
	}

	

}
