/*
 * Plays a Unity Ads advertisement whenever its public ShowAds method is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Propaganda : MonoBehaviour {

	public void ShowAds(){
		Advertisement.Show();
	}
}
