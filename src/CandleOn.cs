/*
 * When shot, plays the fire sound and notifies achievements. If every other listed candle is
 * already dead, it raises PointsTier by one before the base hit runs.
 */
using UnityEngine;
using Chick;

public class CandleOn : ShootableObject
{
	public CandleOn[] OtherCandles;

	#region ShootableObject implementation

	public override void Hit ()
	{
		CheckCandles();
		Singleton<AchievementsController>.Instance.HandleCandles();
		Singleton<AudioController>.Instance.PlayFireSound();
		base.Hit ();
	}

	void CheckCandles()
	{
		if (OtherCandles != null && OtherCandles.Length > 0)
		{
			foreach (var item in OtherCandles)
			{
				// Skipping this candle lets it appear in its own OtherCandles list.
				if(item != this && !item.Dead)
					return;
			}
			PointsTier++;
		}
	}

	#endregion
}
