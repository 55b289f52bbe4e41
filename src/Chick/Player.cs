/*
 * Keeps the player's shooting state: shot counters per round and per game, score and bonus, a
 * magazine of up to 8 bullets, reload state and the hit streak. Shoot turns a screen point into a
 * 2D ray, picks the frontmost sprite it crosses, sends it "Hit" and counts the shot; AmmoShot
 * spends a bullet and starts the Reload coroutine when the magazine empties. ObjectShot turns a
 * target's points into score, or into a time bonus for ammo targets. State moves to and from
 * GameData through the DumpData methods, InitSaveData prepares a new round or game, and GameEnd
 * folds in the bonus and submits the score. Tutorial mode skips score and achievements and starts
 * from fresh data.
 */
using UnityEngine;
using System.Collections;

namespace Chick
{

/// <summary>
/// Other classes reach the one player through Singleton&lt;Chick.Player&gt;.Instance.
/// </summary>
public class Player : SerializableSingleton<Player>, IStateSerializable
{
		public Viewfinder MyViewfinder;
		public PuffSpawner puffSpawner;
		public PuffSpawner sparkleSpawner;
		public TextSpawner textSpawner;

        int _shotsTotalGame;
        public int ShotsTotalGame
        {
            get { return _shotsTotalGame; }
            set { _shotsTotalGame = value; }
        }

        int _shotsHitGame;
        public int ShotsHitGame
        {
            get { return _shotsHitGame; }
            set { _shotsHitGame = value; }
        }

        int _shotsTotalRound;
        public int ShotsTotalRound
        {
            get { return _shotsTotalRound; }
            set { _shotsTotalRound = value; }
        }

        int _shotsHitRound;
        public int ShotsHitRound
        {
            get { return _shotsHitRound; }
            set { _shotsHitRound = value; }
        }

        int score;
        public int Score {
            get { return score; }
            set { score = value; } }

        int scoreBonus;
        public int ScoreBonus {
            get { return scoreBonus; }
            set { scoreBonus = value; }
        
        }

        int ammo;
        public int Ammo {
            get { return ammo ; }
            set { ammo = value; } }

        /// <summary>
        /// Starts full at 8, goes down in AmmoShot and back up in Reload; its value is also the
        /// slot index passed to the HUD bullet calls.
        /// </summary>
        int magazine = 8;
        public int Magazine {
            get { return magazine; }
            set { magazine = value; } 
        }

        bool _reloading;
        public bool Reloading
        {
            get { return _reloading; }
            set { _reloading = value; }
        }

        int _hitInRow;
        public int HitInRow
        {
            get { return _hitInRow; }
            set { _hitInRow = value; }
        }

		/// <summary>
		/// World-space origin of the last Shoot ray, reused for the viewfinder, the sparkles and
		/// SpawnPuff with useShotPosition.
		/// </summary>
		Vector3 lastShot = new Vector3 ();

		LayerMask _shootable;
        public float ShootRadius;
        bool _scoreCalculated;
        public bool ScoreCalculated { get { return _scoreCalculated; } set { _scoreCalculated = value; } }

        /// <summary>
        /// Maps a sorting layer's id to its value, so Shoot can rank hits by drawing order.
        /// </summary>
        System.Collections.Generic.Dictionary<int, int> _layerOrder = new System.Collections.Generic.Dictionary<int, int>();

		void Start()
        {
            foreach (var layer in SortingLayer.layers)
            {
                _layerOrder[layer.id] = layer.value;
            }

            // The HUD builds the ammo bar full; a continued game hides the bullets it doesn't hold.
            for (int i = magazine; i < 8; i++)
            {
                Singleton<GUIBehavior>.Instance.Shot(i);
            }
            // A game saved mid-reload goes on reloading.
            if (_reloading)
            {
                AddReload();
            }
		}

        public override void OnEnable()
        {
			var interactiveMask = 1<<8;
			var flashingMask = 1<<9;
			var projectileMask = 1<<12;

			_shootable = (LayerMask) (interactiveMask|flashingMask|projectileMask);

            // Cleared on each enable, so DumpDataToSave may compute the final bonus again in this
            // scene.
            _scoreCalculated = false;

            if (!Singleton<GameController>.Instance.IsTutorial)
            {
                base.OnEnable();
                Singleton<GameController>.Instance.CheckMissionsState();
            }
            else
            {
                // The tutorial does not use base.OnEnable; it builds zeroed data with a full
                // magazine through InitSaveData(roundEnd false) and loads it straight in.
                var gameData = new GameData();
                InitSaveData(gameData, LoadingMenu.LevelNames.Tut, false);
                DumpDataFromSave(gameData);
            }

            Singleton<GUIBehavior>.Instance.Score.text = Score.ToString();
        }

        public void ObjectShot (GameObject source, int points, bool ammo) 
		{
            // Zero points give neither a popup nor any score or time effect.
            if (points == 0)
            {
                return;
            }

            if (null != textSpawner)
            {
			    // The popup still appears in the tutorial; only the score and time effects below
			    // are skipped there.
			    textSpawner.Spawn ( 
				    points.ToString(), 
				    source.transform.position, ammo);
            }

            if (Singleton<GameController>.Instance.IsTutorial)
            {
                return;
            }

            // Ammo targets apply the time-shot bonus instead of adding points.
            if (ammo) 
			{
                Singleton<GameController>.Instance.TimeShotApply();
                Singleton<AchievementsController>.Instance.HandleAmmoFinder();

			} else {
				Score = Score +points;
                // Grouped format, e.g. 12345 shows as "12 345"; OnEnable writes the plain number.
                Singleton<GUIBehavior>.Instance.Score.text = score.ToString("### ###");
                Singleton<AchievementsController>.Instance.HandleEarnedScore(points);
			}
		}

		/// <summary>
		/// Same steps AmmoShot takes on an empty magazine, used by Start to resume a reload
		/// restored from a save.
		/// </summary>
		public void AddReload() {
			_reloading = true;
            MyViewfinder.ChangeOnReload();
            StartCoroutine (Reload ());
		}

        internal void AmmoShot()
        {
            // Shots during a reload spend nothing; Shoot plays the empty sound for them.
            if (_reloading)
            {
                return;
            }

            magazine--;
            // Called after the decrement, so firing from a full magazine passes 7, the slot of the
            // bullet just spent.
            Singleton<GUIBehavior>.Instance.Shot(magazine);
            Singleton<AudioController>.Instance.PlayShotSound();

            if (Singleton<GameController>.Instance.IsTutorial)
            {
                if (magazine == 0)
                {
                    // In tutorial stage 2 the first emptied magazine advances the stage once;
                    // Reloaded blocks later repeats.
                    if (Singleton<TutorialController>.Instance.Stage == 2 && !Singleton<TutorialController>.Instance.Reloaded)
                    {
                        Singleton<TutorialController>.Instance.Reloaded = true;
                        Singleton<TutorialController>.Instance.IncrementStage();
                    }

                    _reloading = true;
                    MyViewfinder.ChangeOnReload();
                    StartCoroutine(Reload());
                }
            }
            else
            {
                if (magazine == 0)
                {
                    _reloading = true;
                    MyViewfinder.ChangeOnReload();
                    StartCoroutine(Reload());
                }
            }
        }

        IEnumerator Reload()
        {
            Singleton<AudioController>.Instance.PlayReloadSound();

            float timer = 0;

            while (true)
            {
                timer += Time.deltaTime;
                // One bullet comes back each time more than 0.125 s has built up; refilling from 0
                // takes eight steps, at least one second.
                if (timer > 0.125f)
                {
                    timer = 0;
                    // The HUD slot is refilled before the increment, so slot 0 comes back first
                    // when starting from empty.
                    Singleton<GUIBehavior>.Instance.Reload(magazine);
                    magazine++;
                    if (magazine == 8)
                    {
                        break;
                    }
                }

                yield return null;
            }

            // The viewfinder and the flag come back only once the magazine reaches 8.
            MyViewfinder.ChangeOnViewfinder();
            _reloading = false;
        }

        public void SpawnPuff(GameObject source, bool useShotPosition)
        {
            if (useShotPosition)
            {
                puffSpawner.Spawn(new Vector3(lastShot.x, lastShot.y, 0));
            }
            else
            {
                puffSpawner.Spawn(source.transform.position);
            }
        }

        public bool Shoot(Vector3 position) 
		{
            bool hit = false;

			// While reloading a shot only clicks: nothing is counted, cast or spawned.
			if (_reloading) {
                Singleton<AudioController>.Instance.PlayEmptySound();
                return hit;
			}

            // A paused shot is ignored without sound and without counting.
            if (Singleton<GameController>.Instance.Paused)
            {
                return hit;
            }

            if (!Singleton<GameController>.Instance.IsTutorial)
            {
                Singleton<AchievementsController>.Instance.HandleAllShoots();
            }

			var ray = Camera.main.ScreenPointToRay (position);

			lastShot = ray.origin;

			// No layer mask is passed, so every 2D collider along the ray is returned.
			var hits = Physics2D.RaycastAll (ray.origin, ray.direction);

            if (hits != null && hits.Length > 0)
            {
                GameObject topObject = null;
                int topLayer = int.MinValue;
                int topOrder = int.MinValue;

                foreach (var raycastHit in hits)
                {
                    // Hits on objects without a SpriteRenderer are ignored, even if they are the
                    // only ones.
                    var renderer = raycastHit.transform.GetComponent<SpriteRenderer>();
                    
                    if(renderer != null)
                    {
                        int layer = _layerOrder[renderer.sortingLayerID];
                        int order = renderer.sortingOrder;
                        
                        // Higher sorting layer value wins; within a layer the higher sortingOrder
                        // wins, e.g. order 5 beats 3; on a full tie the collider whose center
                        // (position plus offset) is nearer the ray origin wins.
                        if(layer > topLayer)
                        {
                            topLayer = layer;
                            topOrder = order;
                            topObject = raycastHit.transform.gameObject;
                        }
                        else if(layer == topLayer && order > topOrder)
                        {
                            topLayer = layer;
                            topOrder = order;
                            topObject = raycastHit.transform.gameObject;
                        }
                        else if(layer == topLayer && order == topOrder && Vector3.Distance(ray.origin, raycastHit.transform.position+(Vector3)raycastHit.collider.offset) < Vector3.Distance(ray.origin, topObject.transform.position + (Vector3)topObject.GetComponent<Collider2D>().offset))
                        {
                            topObject = raycastHit.transform.gameObject;
                        }
                    }
                }
                
                // Hitting nothing ranked, or a Background-tagged sprite, counts as a miss and
                // breaks both hit streaks.
                if (topObject != null && topObject.tag!="Background")
                    
                {
                    // Every component on the target with a Hit method receives it; a target with
                    // none is not an error.
                    topObject.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
                    _shotsHitRound ++;
                    hit = true;
                }
                else
                {
                    Singleton<AchievementsController>.Instance.InRow = false;
                    HitInRow = 0;
                }
            }
            else
            {

                Singleton<AchievementsController>.Instance.InRow = false;
                HitInRow = 0;
            }


            // Every shot that got past the reload and pause checks counts here, hit or miss.
            _shotsTotalRound++;

            MyViewfinder.gameObject.transform.position = new Vector3(this.lastShot.x, this.lastShot.y, 0f);
		    sparkleSpawner.Spawn (new Vector3 (lastShot.x, lastShot.y, 0f));


            return hit;
        }

        int CompareHits(RaycastHit2D h1, RaycastHit2D h2)
        {
            var r1 = h1.collider.gameObject.GetComponent<SpriteRenderer>();
            var r2 = h2.collider.gameObject.GetComponent<SpriteRenderer>();

            if(r1 == null || r2 == null)
            {
                if(r1 == r2)
                {
                    return 0;
                }
                else
                {
                    return r1 != null ? -1 : 1;
                }
            }

            var layerComparison = -r1.sortingLayerID.CompareTo(r2.sortingLayerID);

            if(layerComparison == 0)
            {
                return -r1.sortingOrder.CompareTo(r2.sortingOrder);
            }

            return layerComparison;
        }

        #region GameSave
        public void DumpDataToSave(GameData data)
        {
            data._shotsHitRound = this.ShotsHitRound;
            data._shotsTotalRound = this.ShotsTotalRound;
            data._shotsHitGame = this.ShotsHitGame;
            data._shotsTotalGame = this.ShotsTotalGame;
            data._score = this.Score;
            data._scoreBonus = this.ScoreBonus;

            // Once the game has ended and the score is not marked calculated, the save gets the
            // computed final bonus instead of the current one; the stars and this player's own
            // ScoreBonus are left untouched.
            if (!ScoreCalculated && Singleton<GameController>.Instance.End)
            {
                int[] stars;
                data._scoreBonus = Singleton<GameController>.Instance.CalucualteFinalScore(out stars);
            }

            data._magazine = this.Magazine;
            data._reloading = this.Reloading;
            data._hitsInRow = this.HitInRow;
        }

        public void DumpDataFromSave(GameData data)
        {
            // Only the fields are restored; the HUD is brought in line by Start and OnEnable.
            _shotsHitRound = data._shotsHitRound;
            _shotsTotalRound = data._shotsTotalRound;
            _shotsHitGame = data._shotsHitGame;
            _shotsTotalGame = data._shotsTotalGame;
            magazine = data._magazine;
            Reloading = data._reloading;
            Score = data._score;
            ScoreBonus = data._scoreBonus;
            HitInRow = data._hitsInRow;
        }

        public void InitSaveData(GameData data, LoadingMenu.LevelNames levelname, bool roundEnd)
        {
            // At a round end the finished round is folded into the game totals, e.g. 10 game hits
            // plus 4 round hits gives 14.
            if (roundEnd)
            {
                data._shotsHitGame = _shotsHitGame + ShotsHitRound;
                data._shotsTotalGame = _shotsTotalGame + ShotsTotalRound;
                data._scoreBonus = ScoreBonus;
            }
            else
            {
                data._shotsHitGame = 0;
                data._shotsTotalGame = 0;
                data._scoreBonus = 0;
            }

            // Round counters, score, magazine, reload state and streak always reset, so each level
            // starts at zero score with a full magazine while the bonus carries over.
            data._shotsHitRound = 0;
            data._shotsTotalRound = 0;
            data._score = 0;
            data._magazine = 8;
            data._reloading = false;
            data._hitsInRow = 0;
        }

        #endregion

        internal int GameEnd()
        {
            // The bonus is added into the score, e.g. 1200 plus 300 gives 1500, which is stored,
            // checked and returned.
            Score += scoreBonus;
            Singleton<ProgressSaveLoad>.Instance.Data._score = Score;

            Singleton<HighscoresManager>.Instance.CheckResultForOffline(Score);

            if (Score > Singleton<HighscoresManager>.Instance.PlayerHighscore)
            {
                // Uploads only when the result beats the stored personal high score.
                Singleton<HighscoresManager>.Instance.UploadScore(Score);
            }

            // Clearing the saved-game flag stops the Data getter and the next startup from loading
            // this finished game.
            Singleton<ProgressSaveLoad>.Instance.IsSaved = false;
            return Score;
        }
    }
}
