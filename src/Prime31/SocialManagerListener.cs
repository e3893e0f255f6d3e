/*
 * Handles the Twitter buttons, chosen by object name. btnTwitter logs in if needed. Otherwise it
 * opens a single TweetPopup from Resources and mutes the enabled audio channels. btnPostTweet and
 * btnCancelTweet act on that popup and then unmute the same channels.
 */
using UnityEngine;

namespace Prime31
{
	public class SocialManagerListener : MonoBehaviour
	{
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

        void OnClick()
        {
            if (this.name.Equals("btnTwitter"))
            {
                Debug.Log("btnTweet Clicked");

                // Needs an object tagged SocialManager in the scene, or this line throws.
                SocialManager socialManager = GameObject.FindGameObjectWithTag("SocialManager").GetComponent<SocialManager>();
                // If not logged in, this click only starts the login. The user must click again to
                // get the popup.
                if (socialManager.TwitterIsLogedIn())
                {
                    // The null check stops a second popup from opening when the button is clicked
                    // again.
                    if(GameObject.FindGameObjectWithTag("TweetPopup") == null)
                    {
                        GameObject.Instantiate(Resources.Load("SubMenus/TweetPopup"));
                    }
                    
                    // Audio is muted while the popup is open, but only the channels enabled in
                    // UserPrefs. The post and cancel branches restore them by the same unchanged flags.
                    if(UserPrefs.isSound)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);

                    }
                    if(UserPrefs.isMusic)
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);

                    }
                }
                else
                {
                    socialManager.TwitterLogin();
                }

            }
            else if (this.name.Equals("btnPostTweet"))
            {
                Debug.Log("btnPostTweet Clicked");
                // The popup must still exist and carry SocialManagerLocalize, or this lookup
                // throws before anything is unmuted.
                SocialManagerLocalize socialManager = GameObject.FindGameObjectWithTag("TweetPopup").GetComponent<SocialManagerLocalize>();
                socialManager.postTweet();
                if (UserPrefs.isSound)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);

                }
                if (UserPrefs.isMusic)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);

                }
            }
            else if (this.name.Equals("btnCancelTweet"))
            {
                Debug.Log("btnCancelTweet Clicked");
                // Cancel follows the same steps as post but hides the dialogue instead of posting.
                SocialManagerLocalize socialManager = GameObject.FindGameObjectWithTag("TweetPopup").GetComponent<SocialManagerLocalize>();
                socialManager.hideTwitterDialogue();
                if (UserPrefs.isSound)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);

                }
                if (UserPrefs.isMusic)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);

                }

            }
        }
	}
}
