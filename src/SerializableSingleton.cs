/*
 * On enable, a new game first seeds the shared save data for the next level. Then the singleton
 * reads its state back from that data.
 */
using UnityEngine;

public class SerializableSingleton<T> : Singleton<T> where T : MonoBehaviour, IStateSerializable {
    public virtual void OnEnable() {
        IStateSerializable stateSerializable = this as IStateSerializable;
        if(!Singleton<ProgressSaveLoad>.Instance.Continue) {
            stateSerializable.InitSaveData(Singleton<ProgressSaveLoad>.Instance.Data, LoadingMenu.NextLevel, false);
        }
        stateSerializable.DumpDataFromSave(Singleton<ProgressSaveLoad>.Instance.Data);
    }
}
