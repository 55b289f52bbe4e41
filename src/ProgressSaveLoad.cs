/*
 * Keeps the whole saved game in one GameData object and writes it to a binary file under the
 * persistent data path, with a PlayerPrefs flag that marks whether a save exists. Save gathers
 * state from GameController, Player and StageController through PrepareSave, while OnRoundEnd has
 * them reset the data for the next level instead; both end in SerializeToFile. Loading runs on
 * awake or lazily through Data, reading accepts only types the nested binder allows, and a file
 * that fails to load is deleted.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Game data container for properly game saving and loading. 
/// Everything that should be saved and loaded must be stored here!
/// Fields in this class must be serializable!
/// </summary>
[Serializable]
public class GameData
{
    [SerializeField]
    public bool _roundEnd;    
    [SerializeField]
    public bool _isPaused;
    [SerializeField]
    public int _level;
    [SerializeField]
    public Mission[] _missions;
    [SerializeField]
    public LoadingMenu.LevelNames _currentSceneName;
    [SerializeField]
    public float _roundTimeLeft;
    [SerializeField]
    public float _roundTotalTime;
    [SerializeField]
    public float _totalTime;
    [SerializeField]
    public bool _timeShot;
    [SerializeField]
    public int _rewardVideosWatched;

    [SerializeField]
    public int _shotsHitRound;
    [SerializeField]
    public int _shotsTotalRound;
    [SerializeField]
    public int _shotsHitGame;
    [SerializeField]
    public int _shotsTotalGame;
    [SerializeField]
    public int _score;
    [SerializeField]
    public int _scoreBonus;
    [SerializeField]
    public int _magazine;
    [SerializeField]
    public bool _reloading;
    [SerializeField]
    public int _hitsInRow;

    [SerializeField]
    public bool _adCanShow;

    [SerializeField]
    public sbyte[] ObjectsLife;
}

public class ProgressSaveLoad : SingletonSolid<ProgressSaveLoad>
{
    #region Properties

    private bool _isSaved;
    public bool IsSaved
    {
        get
        {
            return _isSaved;
        }
        set
        {
            // PlayerPrefs is written only when the value changes; PrefsEditing.SaveChanges holds
            // back the flush while an editing scope is open.
            if (_isSaved != value)
            {
                PlayerPrefs.SetInt("GameSaved", value ? 1 : 0);
                PrefsEditing.SaveChanges();
            }

            _isSaved = value;
        }
    }

    private bool _isLoaded;

    private GameData _data;
    public GameData Data
    {
        get
        {
            // The lazy load runs once after a save is known to exist; OnRoundEnd and a successful
            // write set _isLoaded, so newer data in memory is not replaced from disk.
            if (_isSaved && !_isLoaded)
            {
                Load();
            }
                    
            return _data;
        }
    }

    private string SaveFilePath
    {
       get
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }
    }

    #endregion

    #region Loading Dependences
    public bool Continue;
    public string FileName;
    #endregion

    public override void InternalAwake()
    {
        base.InternalAwake();

        _data = new GameData();
            
        // A save counts only when both the flag and the file exist, and the flag is rewritten to
        // match, so a flag without a file, or a file without a flag, is ignored.
        _isSaved = PlayerPrefs.GetInt("GameSaved", 0) > 0 && File.Exists(SaveFilePath);
        PlayerPrefs.SetInt("GameSaved", _isSaved ? 1 : 0);

        if (_isSaved)
        {
            Load();	
        }
    }

    public void Save()
    {
        PrepareSave();

        SerializeToFile();
    }

    private void SerializeToFile()
    {
        var persistantPath = SaveFilePath;
        var writePath = persistantPath;

        // An existing save stays intact until the new data is fully written to a .temp file, which
        // then replaces it by delete and move.
        if(File.Exists(persistantPath))
        {
            writePath = Path.Combine(Application.persistentDataPath, FileName + ".temp");
        }

        Stream stream = null;

        try
        {
            stream = File.Open(writePath, FileMode.Create);
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(stream, Data);
            stream.Close();
            stream = null;

            if(writePath != persistantPath)
            {
                File.Delete(persistantPath);
                File.Move(writePath, persistantPath);
            }

            // Reached only after a complete write, so a failure leaves IsSaved and _isLoaded as
            // they were.
            _isLoaded = true;
            IsSaved = true;
        }
        catch(Exception ex)
        {
            Debug.LogErrorFormat("Error occured during  game saving!\nMessage: {0}", ex.Message);
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }

            // Removes a temp file left behind by a failed write or a failed move.
            if(writePath != persistantPath && File.Exists(writePath))
            {
                File.Delete(writePath);
            }
        }
    }

    public bool Load()
    {
        Stream stream = null;
        var saveFilePath = SaveFilePath;

        if (File.Exists(saveFilePath))
        {
            try
            {
                stream = File.Open(saveFilePath, FileMode.Open);
                BinaryFormatter bformatter = new BinaryFormatter();
                // The binder limits which types the file may name; any other type throws and ends
                // in the catch below.
                bformatter.Binder = new SaveDataBinder();
                _data = bformatter.Deserialize(stream) as GameData;
                stream.Close();

                _isLoaded = true;

                return true;
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("Error occurred during loading save data from file. File may be corruppted or in old version, deleting it.\nMessage: {0}", ex.Message);

                if (stream != null)
                {
                    stream.Close();
                }

                // A failed load deletes the file and clears the flag, so the next start behaves as
                // if there were no save.
                if (File.Exists(saveFilePath))
                {
                    File.Delete(saveFilePath);
                }

                IsSaved = false;
            }
        }
        else
        {
            IsSaved = false;
            Debug.Log("No save data file found!");
        }

        return false;
    }
		
    public void PrepareSave()
    {
        // All three controllers copy their live state into the same GameData; Player may also
        // write the final bonus once the game has ended.
        Singleton<GameController>.Instance.DumpDataToSave(Data);
        Singleton<Chick.Player>.Instance.DumpDataToSave (Data);
        Singleton<StageController>.Instance.DumpDataToSave(Data);
    }

    public void DeleteStored(string key)
    {
        if(PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

    internal void OnRoundEnd(LoadingMenu.LevelNames nextLevel)
    {
        // Each controller resets its round fields and carries the game totals into the data for
        // the next level.
        Singleton<GameController>.Instance.InitSaveData(Data, nextLevel, true);
        Singleton<Chick.Player>.Instance.InitSaveData(Data, nextLevel, true);
        Singleton<StageController>.Instance.InitSaveData(Data, nextLevel, true);

        _data._currentSceneName = nextLevel;

        LoadingMenu.NextLevel = nextLevel;

        // Marks the data as current, so the Data getter does not reload the older file over the
        // reset values.
        _isLoaded = true;

        SerializeToFile();
    }

    public void SaveChanges()
    {
			
    }

    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the type by its assembly-qualified name; a name that does not resolve is
            // rejected like a disallowed type.
            var type = Type.GetType(typeName + ", " + assemblyName);

            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }

            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, e.g. sbyte[] passes because sbyte is
            // primitive.
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }

            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }

            if (type.IsGenericType)
            {
                foreach (var argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
                        return false;
                    }
                }

                var definition = type.GetGenericTypeDefinition();

                // A generic type needs every argument allowed and a definition from the game's own
                // assembly or from System.Collections.Generic in the core library, e.g. List<int>.
                return definition.Assembly == typeof(GameData).Assembly
                    || (definition.Assembly == typeof(object).Assembly && definition.Namespace == "System.Collections.Generic");
            }

            // Any other type must come from the assembly that holds GameData.
            return type.Assembly == typeof(GameData).Assembly;
        }
    }
}
