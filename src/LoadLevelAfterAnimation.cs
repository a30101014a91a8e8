/*
 * Plays the loading screen's outro animation and disables its button, and asks the LevelManager
 * found on CanvasLevelSelect to load the level after the transition.
 */
using UnityEngine;

public class LoadLevelAfterAnimation : MonoBehaviour {

	private LevelManager levelManager;

	public UnityEngine.UI.Button loadScreenButton;

	private bool hasPlayedIntroAnimation = false;
	private float delayTimer = 0f;

	private void Start () {
		

		levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();	

	}

	public void RemoveLoadScreen () {
		GetComponent<Animator>().Play("Loading_Outro");
		loadScreenButton.interactable = false;

	}

	public void SetLoadLevel () {
		levelManager.LoadLevelAfterTransition();

	}
}
