/*
 * Enums for how a scene is left and whether scores are online or offline.
 */
using UnityEngine;

public enum SceneExitEnum {
	NextStage,
	GameOver,
	NextStageExit,
	BackToMenu,
	Restart,
	TutorialOver,
}

public enum EScoresType {
	Online,
	Offline,
}
