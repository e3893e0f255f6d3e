/*
 * Runs the level settings menu, where each button carries this component and its GameObject name
 * decides what it does. Start finds the sound, music and three control buttons by tag. On the
 * cancel button it also shows the background again and sets the sound and music sprites to match
 * UserPrefs. A click either toggles a UserPrefs audio flag, tells GameManager and saves, or closes
 * the menu. SetVeichleControls switches UserPrefs.accelerometerFactor between 1 and 2 and updates
 * the control button sprites.
 */
using UnityEngine;

public class LevelSettingsListener : MonoBehaviour {
    /// <summary>
    /// Every instance fills these in Start. If a tag has no active object the field is null, and
    /// any sprite line that uses it throws.
    /// </summary>
    private GameObject btnControl1, btnControl2, btnControl3, btnMusic, btnSound;
    // Use this for initialization
    void Start()
    {
        btnMusic = GameObject.FindGameObjectWithTag("btnMusic");
        btnSound = GameObject.FindGameObjectWithTag("btnSound");
        btnControl1 = GameObject.FindGameObjectWithTag("btnControl1");
        btnControl2 = GameObject.FindGameObjectWithTag("btnControl2");
        btnControl3 = GameObject.FindGameObjectWithTag("btnControl3");
       
        // Only the btnCancel instance syncs the sprites, so with one cancel button this happens
        // once each time the menu opens.
        if (this.gameObject.name.Equals("btnCancel"))
        {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
            // Each sprite shows the saved flag: isSound false gives "sound-off", true gives
            // "sound-on". Music works the same way.
            if (!UserPrefs.isSound)
            {
                btnSound.GetComponentInChildren<UISprite>().spriteName = "sound-off";
            }
            else
            {
                btnSound.GetComponentInChildren<UISprite>().spriteName = "sound-on";
            }
            if (!UserPrefs.isMusic)
            {
                btnMusic.GetComponentInChildren<UISprite>().spriteName = "music-off";
            }
            else
            {
                btnMusic.GetComponentInChildren<UISprite>().spriteName = "music-on";
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Clicks are matched by exact object name, and a name not listed here does nothing. The
    /// control buttons only log here. The control scheme is changed only through
    /// SetVeichleControls.
    /// </summary>
    void OnClick() {
        Debug.Log(this.name);
        if (this.name.Equals("btnSound"))
        {
            SetSound();
        }
        else if (this.name.Equals("btnMusic"))
        {
            SetMusic();
        }
        else if (this.name.Equals("btnControl1"))
        {
            Debug.LogError("control 1");
        }
        else if (this.name.Equals("btnControl2"))
        {
        }
        else if (this.name.Equals("btnControl3"))
        {
            Debug.LogError("control 3");
        }
        else if (this.name.Equals("btnCancel"))
        {
            Close();
        }
    }
    /// <summary>
    /// Flips the saved flag and sets the sprite under this object, so it is meant to run on the
    /// btnSound object. GameManager gets MUTESOUND or UNMUTESOUND to match the new value.
    /// </summary>
    public void SetSound()
    {
        if (UserPrefs.isSound)
        {
            UserPrefs.isSound = false;
            this.GetComponentInChildren<UISprite>().spriteName = "sound-off";
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
        }
        else
        {
            UserPrefs.isSound = true;
            this.GetComponentInChildren<UISprite>().spriteName = "sound-on";
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }
        // Saving after either branch keeps the new flag across sessions.
        UserPrefs.Save();
    }
    public void SetMusic()
    {
        if (UserPrefs.isMusic)
        {
            UserPrefs.isMusic = false;
            this.GetComponentInChildren<UISprite>().spriteName = "music-off";
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
        }
        else
        {
            UserPrefs.isMusic = true;
            this.GetComponentInChildren<UISprite>().spriteName = "music-on";
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
        }
        UserPrefs.Save();
    }
    /// <summary>
    /// control 0 marks btnControl2 with "select_point" and logs "Settings:Wheel" without changing
    /// accelerometerFactor. Values 1 and 2 both toggle the factor: from 2 it goes to 1, tilt shows
    /// activated and "Settings:Tilt" is logged; from any other value it goes to 2 with touch
    /// activated. Any other control value only saves.
    /// </summary>
    public void SetVeichleControls(int control) {
        if (control == 0)
        {
            btnControl2.GetComponentInChildren<UISprite>().spriteName = "select_point";
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Settings:Wheel");
        }
        else if (control == 2)
        {
            // The check tests for exactly 2, so any starting value other than 2 ends up as 2 here.
            if (UserPrefs.accelerometerFactor == 2)
            {
                UserPrefs.accelerometerFactor = 1;
                btnControl3.GetComponentInChildren<UISprite>().spriteName = "tilt-activated";
                btnControl1.GetComponentInChildren<UISprite>().spriteName = "touch-deactivated";
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Settings:Tilt");
            }
            else
            {
                UserPrefs.accelerometerFactor = 2;
 
                btnControl1.GetComponentInChildren<UISprite>().spriteName = "touch-activated";
                btnControl3.GetComponentInChildren<UISprite>().spriteName = "tilt-deactivated";
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Settings:Buttons");
            }
        }
        else if (control == 1)
        {
            if (UserPrefs.accelerometerFactor == 2)
            {
                UserPrefs.accelerometerFactor = 1;
                btnControl3.GetComponentInChildren<UISprite>().spriteName = "tilt-activated";
                btnControl1.GetComponentInChildren<UISprite>().spriteName = "touch-deactivated";
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Settings:Tilt");
            }
            else
            {
                UserPrefs.accelerometerFactor = 2;

                btnControl1.GetComponentInChildren<UISprite>().spriteName = "touch-activated";
                btnControl3.GetComponentInChildren<UISprite>().spriteName = "tilt-deactivated";
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Settings:Buttons");
            }
        }
        UserPrefs.Save();
    }
    /// <summary>
    /// Removes the whole LevelSettings object, frees assets that are no longer referenced, and
    /// sends GameManager back to the state it reports as previous, with a click sound.
    /// </summary>
    public void Close()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSettings"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
       
    }
}
