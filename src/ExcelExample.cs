/*
 * ScriptableObject asset storing ExcelExampleData rows along with hidden sheet and worksheet
 * names.
 */
using System;
using UnityEngine;


[Serializable]
public class ExcelExample : ScriptableObject
{
	public ExcelExampleData[] dataArray;
	void OnEnable() {
		// A null array is replaced with an empty one, so callers can read Length without a null
		// check.
		if (dataArray == null) {
			dataArray = new ExcelExampleData[0];
		}
	}
	[HideInInspector]
	[SerializeField]
	public string SheetName = "";
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = "";

}
