using UnityEngine;

/// <summary>
/// Game-wide state, reached through Instance.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public int adcount;

	void Awake()
	{
		Instance = this;
	}
}
