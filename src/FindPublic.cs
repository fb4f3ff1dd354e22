/*
 * Shows the find object and its camera on start, sizes that camera's orthographic view from the
 * screen aspect, and hides the camera when disabled.
 */
using UnityEngine;

public class FindPublic : MonoBehaviour
{
    public GameObject FindObject;

    public UIRoot uigame;

    public GameObject camFindPlayer;

    // Use this for initialization
    void Start()
    {
        float f = (float)Screen.width / Screen.height - (960.0f / 640.0f);

        // At 960x640, f is 0, so w is 676 and the size is about 4.22; wider screens make f
        // positive and shrink both.
        int w = (int)(676 - (f * 100) / 0.27f);

        camFindPlayer.GetComponent<Camera>().orthographicSize = w * 3.83f / 614;

        FindObject.SetActive(true);
        camFindPlayer.SetActive(true);
    }

    void OnDisable()
    {
        if (camFindPlayer != null)
        {
            camFindPlayer.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
