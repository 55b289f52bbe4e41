/*
 * Writes one leaderboard row's name and score text into its labels.
 */
using UnityEngine;

public class LeaderboardSlotMenu : MonoBehaviour 
{
	public UILabel NameLabel;
	public UILabel ScoreLabel;
		
	public void SetData(string name, string score)
	{
		NameLabel.text = name;
		ScoreLabel.text = score;
	}
}
