/*
 * Holds one achievement's configuration and its local progress, and reports that progress to Play
 * Games. LocalProgress and LocalBonusProgress change a running count, CurrentProgress; the best
 * value reached is kept in Progress, and the achievement unlocks when the running count reaches
 * Goal. Only Progress and Uploaded are stored in PlayerPrefs, keyed by Name, so CurrentProgress
 * starts at zero each session. Uploaded is cleared on every local change and set again only by a
 * successful online report.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace Chick
{
    [Serializable]
    public class Achievement
    {
        public string Name;
        public string GPGConstName;
        public string ID;
        public bool Incremental;
        public int LockitID;
        public bool Unlocked;
        public int Goal;
        [HideInInspector]
        public int Progress;
        [HideInInspector]
        public int CurrentProgress;
        [HideInInspector]
        public bool Uploaded;
        [HideInInspector]
        public bool InRow;
        
        [HideInInspector]
        public string NameKey  
        {
            get { return LockitID + "_achiv_name"; }
        }

        public string DescriptionKey
        {
            get
            {
                return LockitID + "_achiv_desc";
            }
        }
        [HideInInspector]
        public bool Requirenments;

        public Achievement()
        {
            ID = string.Empty;
            Unlocked = false;
            Requirenments = true;
            Uploaded = false;
            Goal = 1;
            Progress = 0;
        }

        public void Unlock()
        {
            GUIBehavior.Instance.ShowAchievement(this);
            // Raises Progress to Goal so the stored value alone will show the entry as unlocked on
            // the next Load.
            Progress = Goal;
            Unlocked = true;
        }

        /// <summary>
        /// Улучшает прогресс достижения, если во время отказа от выстрела не было упущено ни одной курицы
        /// </summary>
        public void LocalProgress(bool inRow = true, int score = 1)
        {
            if(Unlocked) return;
            if (inRow)
            {
                CurrentProgress += score;
                if (CurrentProgress >= Goal)
                {
                    Unlock();
                }
                Uploaded = false;
            }

            // Example with Goal 10 and a running count of 8 plus 3: the count reaches 11 and
            // unlocks, Unlock sets Progress to 10, and this step raises Progress to 11.
            if (CurrentProgress > Progress)
            {
                Progress = CurrentProgress;
                Uploaded = false;
            }
        }
        
        /// <summary>
        /// Улучшает прогресс достижения, если во время отказа от выстрела не было упущено ни одной курицы
        /// </summary>
        public void LocalBonusProgress(bool inRow = true, int score = 1)
        {
            if(Unlocked) return;
            if (inRow)
            {
                // Replaces the running count rather than adding to it.
                CurrentProgress = score;
                if (CurrentProgress >= Goal)
                {
                    Unlock();
                    Uploaded = false;
                }
            }

            if (CurrentProgress > Progress)
            {
                Progress = CurrentProgress;
                Uploaded = false;
            }
        }

        public void GooglePlayProgress()
        {
            if(!Incremental || !UserController.Instance.IsUserActive) return;
            // Sends the stored best Progress as the step count; Uploaded follows the callback's
            // success flag.
            PlayGamesPlatform.Instance.SetStepsAtLeast(ID, Progress, (bool success) =>
            {
                Uploaded = success;
            });
        }   
        
        public void GooglePlayUnlock()
        {
            if (!Unlocked || !UserController.Instance.IsUserActive) return;
            Social.ReportProgress(ID, 100.0, (bool success) => { Uploaded = success; });
        }

        public void Save()
        {
            // Entries need distinct Names, because two entries with the same Name would share
            // these keys.
            PlayerPrefs.SetInt(Name + "progress", Progress);
            PlayerPrefs.SetInt(Name + "uploaded", Uploaded ? 1 : 0);
        }

        public void GetID()
        {
            // Reads a static field of GPGConsts named by GPGConstName by reflection; a name with
            // no such field makes GetField return null and this line throw.
            ID = typeof(GPGConsts).GetField(GPGConstName).GetValue(null).ToString();
        }

        public void Load()
        {
            Progress = PlayerPrefs.GetInt(Name + "progress", 0);
            Uploaded = PlayerPrefs.GetInt(Name + "uploaded", 0) > 0;
            // Unlock state comes back from Progress alone, without showing the achievement UI
            // again.
            if (Progress >= Goal) Unlocked = true;
        }
    }
}
