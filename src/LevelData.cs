/*
 * ScriptableObject asset holding the LevelDataData question rows that GameCtrl reads through its
 * levelData field.
 */
using System;
using UnityEngine;


[Serializable]
public class LevelData : ScriptableObject
{
	public LevelDataData[] dataArray;
	void OnEnable() {
		if (dataArray == null) {
			dataArray = new LevelDataData[0];
		}
	}
	[HideInInspector]
	[SerializeField]
	public string SheetName = "";
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = "";

}
