/*
 * When enabled, hides the needdis object and starts a faded load of the "Game" scene through
 * AutoFade.
 */
using UnityEngine;

public class OfflineLoadingControl : MonoBehaviour 
{
    public GameObject needdis;
	void Start () {
	
	}
    void OnEnable()
    {
        needdis.SetActive(false);
        //Loads the Scene
        AutoFade.LoadLevel("Game", .5f, .2f, Color.clear);
    }
	
    void Update()
    {

    }
	
}
