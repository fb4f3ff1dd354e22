/*
 * Fills the friends panel's header labels with text from LanguageScene when the component starts.
 * The onfriend label is not touched here.
 */
using UnityEngine;
using UnityPluginForWindowsPhone; 
public class FriendsPublic : MonoBehaviour
{
    public UILabel onfriend;
    public UILabel numberhoa;
    public UILabel playernamehoa;
    public UILabel levelhoa;
    public UILabel achievementhoa;
    public UILabel inviteplayhoa;
    // Use this for initialization
    void Start()
    {
        // Each label is set once in Start, so text changed in LanguageScene afterwards does not
        // show here.
        numberhoa.text = LanguageScene.numberhoa;
        playernamehoa.text = LanguageScene.playernamehoa;
        levelhoa.text = LanguageScene.levelhoa;
        achievementhoa.text = LanguageScene.achievementhoa;
        inviteplayhoa.text = LanguageScene.inviteplayhoa;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
