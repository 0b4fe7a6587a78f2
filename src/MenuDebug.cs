/*
 * Each frame writes the local social user's authentication state, id and name and the chosen
 * character ID into a label, separated by colons.
 */
using UnityEngine;

public class MenuDebug : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_label;


    private void Update()
    {
        UnityEngine.SocialPlatforms.ILocalUser user = Social.localUser;

        
        m_label.text = Social.localUser.authenticated + " : " + user.id + " : " + user.userName + " : " + UserInfo.characterID;
    }
    
}
