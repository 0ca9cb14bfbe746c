using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parking level's HUD: driving controls, diamond score and success dialog.
/// </summary>
public class InGameUI : MonoBehaviour
{
	public GameObject controls, success;
	public Text scoretext;
	private int score;

	public void DeActiveAll(bool active)
	{
		controls.SetActive(active);
	}

	public void ScorePlus()
	{
		score += 1;
		scoretext.text = score.ToString();
	}

	// Opens the next level, unless an earlier one was replayed.
	public void DiaLogSuccess()
	{
		success.SetActive(true);
		if(PlayerPrefs.GetInt("Level") >= PlayerPrefs.GetInt("unlockLevel"))
		{
			PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("Level") + 1);
		}
	}
}
