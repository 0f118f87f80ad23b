using UnityEngine;

/// <summary>
/// Slides the level-up panel in when enabled; OnYes resumes the game and slides it out,
/// deactivating it at the end.
/// </summary>
public class LevelUpScript : MonoBehaviour {

	AnimateTweenUsingPositionArray tweenObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		tweenObject = this.gameObject.GetComponent<AnimateTweenUsingPositionArray>();
		tweenObject.MoveToPostion (0,false,0.0f);
	}

	void OnYes()
	{
		Methods.resumeGame ();
		tweenObject.MoveToPostion (1,true,0.0f);
	}

}
