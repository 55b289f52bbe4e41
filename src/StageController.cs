/*
 * Saves and restores one sbyte per shootable object in the stage, matched to GameData.ObjectsLife
 * by array index.
 */
using UnityEngine;

public class StageController : SerializableSingleton<StageController>, IStateSerializable {

    public ShootableObject[] Objects;

    public override void OnEnable()
    {
        if (GameController.Instance.IsTutorial) return;
        base.OnEnable();
    }

    public void DumpDataFromSave(GameData data)
    {
        if (ProgressSaveLoad.Instance.Continue && data._currentSceneName == LoadingMenu.ParseLevelName(Application.loadedLevelName) && data.ObjectsLife != null)
        {
            int objectsCount = Objects.Length;
            int dataCount = data.ObjectsLife.Length;
            if (dataCount > 0)
            {
                // Entries pair up by position. With 5 objects and 3 saved values, objects 0 to 2
                // are restored and objects 3 and 4 keep their current state.
                for (int i = 0; i < objectsCount; ++i)
                {
                    if (i < dataCount)
                        Objects[i].SetSaveValue(data.ObjectsLife[i]);
                }
            }
        }

    }

    public void DumpDataToSave(GameData data)
    {
        int objectsCount = Objects.Length;
        data.ObjectsLife = new sbyte[objectsCount];
        for (int i = 0; i < objectsCount; ++i)
        {
            data.ObjectsLife[i] = Objects[i].GetSaveValue();
        }
    }

    public void InitSaveData(GameData data, LoadingMenu.LevelNames levelname, bool roundEnd)
    {
        // A null array makes the next DumpDataFromSave restore nothing, because it requires
        // ObjectsLife to be non-null.
        data.ObjectsLife = null;
    }
}
