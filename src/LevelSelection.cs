/*
 * Shows an interstitial on entry and enables level buttons up to the saved progress, capped at
 * totalLevels; the button handlers play a click, save the picked level and load the next or
 * previous scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection: MonoBehaviour
{

	public GameObject loading;
	public int totalLevels;
	private int lockedlevels;
	public Button[] levels;
	private int unlockedlevels;
	public AudioSource aud;
	public AudioClip clp;

	void Start ()
	{
	GameManager.Instance.adcount = 0;
    ShowAds.Instance.ShowAdmobInterstitial();

		if(PlayerPrefs.GetInt("unlockLevel") <= totalLevels)
		{

			unlockedlevels = PlayerPrefs.GetInt("unlockLevel");

		}
		else
		{
			unlockedlevels = totalLevels;

		}

		for(int a = 0; a < levels.Length ; a++)
		{
			// The <= enables one button more than the stored value: a saved 2 unlocks buttons 0 to
			// 2, and with no saved key only button 0 is unlocked.
			if(a<= unlockedlevels)
			{
				levels[a].interactable = true;

				Destroy(levels[a].transform.GetChild(0).GetComponent<Image>());

			}

		}
	}

	

	void Update()
	{
	}

	public void OpenLevel(int a)
	{
		aud.PlayOneShot(clp);
		loading.SetActive(true);
		PlayerPrefs.SetInt ("Level", a);
       ShowAds.Instance.InitializeAdmobInterstitial();
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void Back()
	{
		aud.PlayOneShot(clp);
		ShowAds.Instance.InitializeAdmobInterstitial();
		Application.LoadLevel(Application.loadedLevel - 1);
	}
}
