/*
 * A shootable button carrying a SciFiButtonEnum type; its death ends in the base ShootableObject
 * death.
 */
using UnityEngine;

public class ButtonSciFi : ShootableObject 
{
	public SciFiButtonEnum ButtonType;

	public override void Die()
	{
		switch (ButtonType)
		{
		case SciFiButtonEnum.HOLE:
			break;

		case SciFiButtonEnum.R2D2:
			break;

		case SciFiButtonEnum.TROLL:
			break;
		}


		base.Die();


	}
}
