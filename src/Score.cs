using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's score in endless, event and tournament play, shown on txtScore.
/// </summary>
public class Score : MonoBehaviour
{
	public static Score Instance;
	public Text txtScore;
	public int score;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		txtScore.text = score + string.Empty;
	}

	public void AddPoint(int point)
	{
		score += point;
		txtScore.text = score + string.Empty;
	}
}
