/*
 * Seeds the saved defaults on first launch. INAPPSLOCKED is set true straight away, so later
 * launches skip this block and keep the player's progress.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour {
    

    // Use this for initialization
    void  Start () {
        
        if (PlayerPrefsX.GetBool("INAPPSLOCKED") == false)
        {
            PlayerPrefsX.SetBool("INAPPSLOCKED", true);

            PlayerPrefsX.SetBool("IS_SOUND_EFFECTS_ACTIVE", true);

            PlayerPrefs.SetInt("STARS_EARNED", 0);
            PlayerPrefs.SetInt("CURRENT_LEVEL", 1);
            PlayerPrefsX.SetBool("REMOVEADS_PURCHASED", false);
        }
    }
	
}
