// Stand-in of the Twitter plug-in: SocialManager (on the object tagged SocialManager) signs in;
// SocialManagerLocalize (on the tweet popup) posts the tweet, printed, and closes the popup.
using UnityEngine;

public class SocialManager : MonoBehaviour {
	public bool signedIn;

	public bool TwitterIsLogedIn () {
		return signedIn;
	}

	public void TwitterLogin () {
		signedIn = true;
		EngineHost.Print ("twitter: signed in");
	}
}

public class SocialManagerLocalize : MonoBehaviour {
	public string message = "Playing a badger in the wild!";

	public void postTweet () {
		EngineHost.Print ("tweet: " + message);
		hideTwitterDialogue ();
	}

	public void hideTwitterDialogue () {
		Destroy (gameObject);
	}
}
