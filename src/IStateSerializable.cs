/*
 * Contract for writing state into GameData, reading it back, and initializing per-level save data.
 */
using UnityEngine;

public interface IStateSerializable
{
	void DumpDataToSave(GameData data);
	void DumpDataFromSave(GameData data);
	void InitSaveData(GameData data, LoadingMenu.LevelNames levelname, bool roundEnd);
}
