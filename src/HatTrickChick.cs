using UnityEngine;

public class HatTrickChick : ShootableObject
{
    public bool AchivActive;
	public HatTrickChick OtherChick1;
	public HatTrickChick OtherChick2;
    public bool AchivAvailable = true;

	public override void Die()
	{
        // Needs OtherChick1 and OtherChick2 to be set. All three chicks must still have the
        // achievement available; it is granted when the last of the three dies.
        if (AchivAvailable && OtherChick1.AchivAvailable && OtherChick2.AchivAvailable)
        {
            if (OtherChick1.Dead && OtherChick2.Dead)
            {
                Singleton<AchievementsController>.Instance.HandleHatTrick();
            }
            else
            {
                AchivActive = true;
                OtherChick1.AchivActive = true;
                OtherChick2.AchivActive = true;

            }


        }
		base.Die();
	}

    public void AchivementDisabler()
    {
        // Once any of the three has the achievement active, this turns it off for the whole trio.
        if (AchivActive || OtherChick1.AchivActive || OtherChick2.AchivActive)
        {
            AchivAvailable = false;
            OtherChick1.AchivAvailable = false;
            OtherChick2.AchivAvailable = false;
            AchivActive = false;
            OtherChick1.AchivActive = false;
            OtherChick2.AchivActive = false;
        }
    }

}
