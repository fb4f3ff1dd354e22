/*
 * When enabled, hides needdis and starts AutoFade.LoadLevel into the "Game" scene with 0.5, 0.2
 * and a clear colour.
 */
using UnityEngine;

public class OfflineLowAILoadingControl : MonoBehaviour {
	
	public GameObject needdis;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		needdis.SetActive(false);
		AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
