/*
 * Keeps a fixed, index-based list of achievements in step with gameplay events and with the Play
 * Games service. On awake each entry resolves its service ID and then loads saved progress.
 * Gameplay code calls the Handle methods, which advance fixed index ranges through LocalProgress
 * or LocalBonusProgress; the Reset methods clear per-level or per-game counters.
 * HandleAchievementsTotalOnline later pushes anything not yet uploaded. On destroy all entries are
 * saved.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using Chick;

public class AchievementsController : SingletonSolid<AchievementsController>
{
    /// <summary>
    /// Position in this list decides which event drives an entry, so it needs at least 40 entries
    /// in the order the index ranges below assume; otherwise indexing throws.
    /// </summary>
    public List<Achievement> Achievements;
    
    public override void InternalAwake()
    {
        base.InternalAwake ();
        // IDs must be resolved before anything is sent online; loading restores Progress and
        // Uploaded and may mark entries unlocked.
        foreach (var a in Achievements)
        {
            a.GetID();
            a.Load();
        }
    }

    public bool InRow
    {
        get { return _inRow;}
        set
        {
            _inRow = value;
            // Breaking a streak clears only the running count of the locked streak achievements
            // (5–8); the best streak kept in Progress stays.
            if (!value)
            {
                for (int i = 5; i < 9; i++)
                {
                    if (!Achievements[i].Unlocked)
                    {
                        Achievements[i].CurrentProgress = 0;
                    }
                }
            }
        }
    }

    private bool _inRow;
    /// <summary>
    /// Starts at -1 so the first forced send is never throttled.
    /// </summary>
    private float lastSendTime = -1;

    public void HandleAchievementsTotalOnline(bool forced = false)
    {
        if (forced)
        {
            // A forced resend is allowed at most once per 300 real seconds. Within that window it
            // silently becomes a normal send, which skips entries already uploaded.
            if (lastSendTime > 0 && Time.realtimeSinceStartup - lastSendTime < 300)
            {
                Debug.Log("Omitting forced parametr");
                forced = false;
            }
            else
            {
                lastSendTime = Time.realtimeSinceStartup;
            }
        }

        foreach (var achievement in Achievements)
        {
            // Entries whose ID is still empty cannot be reported and are skipped.
            if(achievement.ID == string.Empty)  continue;
            if(achievement.Uploaded && !forced) continue;

            if (achievement.Unlocked)
            {
                //Handle unlocked;
                achievement.GooglePlayUnlock();
            }
            else
            {
                // A locked entry is reported only if it is incremental; locked one-shot entries
                // are sent only once they unlock.
                if(!achievement.Incremental) continue;
                //Handle incremental;
                achievement.GooglePlayProgress();
            }
        }
    }

    public void HandleShootChickens()
    {
        for (int i = 0; i < 5; i++)
        {
            Achievements[i].LocalProgress();
        }
    }

    public void HandleChickensRow()
    {
        for (int i = 5; i < 9; i++)
        {
            // When InRow is false nothing is added; the call only copies a higher running count
            // into Progress.
            Achievements[i].LocalProgress(InRow);
        }
    }

    public void HandleActionsTake()
    {
        for (int i = 9; i < 13; i++)
        {
            Achievements[i].LocalProgress();
        }
    }

    public void HandleEarnedScore(int score)
    {
        for (int i = 13; i < 18; i++)
        {
            // Adds the score to a running total across the round, e.g. 300 then 200 gives 500.
            Achievements[i].LocalProgress(true, score);
        }
    }
	
    public void HandleEarnedScoreEndRound(int score)
    {
        for (int i = 13; i < 18; i++)
        {
            // Uses the round's final score as the value instead of adding it, so 500 after a
            // running total of 500 stays 500.
            Achievements[i].LocalBonusProgress(true, score);
        }
    }

    public void HandleTotalClips()
    {
        for (int i = 18; i < 20; i++)
        {
            Achievements[i].LocalProgress();
        }
    }

    public void HandleAllShoots()
    {
        for (int i = 20; i < 23; i++)
        {
            Achievements[i].LocalProgress();
        }
    }

    public void HandleFrankie()
    {
        Achievements[23].LocalProgress();
    }

    public void HandleDracula()
    {
        // Each call adds 10 steps rather than 1.
        Achievements[24].LocalProgress(true, 10);
    }

    public void HandleExorcist()
    {
        Achievements[25].LocalProgress();
    }

    public void HandleGemsShot()
    {
        Achievements[26].LocalProgress();
    }

    public void HandleR2D2()
    {
        Achievements[27].LocalProgress();
    }

    public void HandleMech()
    {
        Achievements[28].LocalProgress();
    }

    public void HandleStargate()
    {
        Achievements[29].LocalProgress();
    }

    public void HandleMIB()
    {
        Achievements[30].LocalProgress();
    }

    public void HandleDeepThought()
    {
        Achievements[31].LocalProgress();
    }

    public void HandleHatTrick()
    {
        Achievements[32].LocalProgress();
    }

    public void HandleAmmoFinder()
    {
        Achievements[33].LocalProgress();
    }

    public void HandleCrewShot()
    {
        Achievements[34].LocalProgress();
    }

    public void HandleCandles()
    {
        Achievements[35].LocalProgress();
    }

    public void HandlePills()
    {
        Achievements[36].LocalProgress();
    }

    public void HandleComputer()
    {
        Achievements[37].LocalProgress();
    }

    public void HandleApes()
    {
        Achievements[38].LocalProgress();
    }

    public void HandleKitchen()
    {
        Achievements[39].LocalProgress();
    }
    
    public void ResetAchievementsOnLvl()
    {
        for (int i = 5; i < 9; i++)
        {
            if (!Achievements[i].Unlocked)
            {
                Achievements[i].CurrentProgress = 0;
            }    
        }

        // For these single-event entries the recorded Progress is zeroed, while CurrentProgress is
        // left unchanged.
        if (!Achievements[26].Unlocked)
        {
            Achievements[26].Progress = 0;
        }
        if (!Achievements[32].Unlocked)
        {
            Achievements[32].Progress = 0;
        }
        if (!Achievements[34].Unlocked)
        {
            Achievements[34].Progress = 0;
        }
        if (!Achievements[38].Unlocked)
        {
            Achievements[38].Progress = 0;
        }
        if (!Achievements[39].Unlocked)
        {
            Achievements[39].Progress = 0;
        }
    }

    public void ResetAchievementsOnNewGame()
    {
        // New game clears the running totals of the action (9–12) and score (13–17) groups,
        // skipping unlocked entries.
        for (int i = 9; i < 13; i++)
        {
            if (!Achievements[i].Unlocked)
            {
                Achievements[i].CurrentProgress = 0;
            }
        }
        
        for (int i = 13; i < 18; i++)
        {
            if (!Achievements[i].Unlocked)
            {
                Achievements[i].CurrentProgress = 0;
            }
        }
    }

    protected override void InternalOnDestroy()
    {
        StoreLocalState();
    }

    public void StoreLocalState()
    {
        foreach (var ac in Achievements)
        {
            ac.Save();
        }
        // Commits all the PlayerPrefs writes made by Save in one step.
        PrefsEditing.SaveChanges();
    }
}
