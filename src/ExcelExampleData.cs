/*
 * Serializable data row with an id, name, strength and Difficulty value. Unity serializes the
 * private fields, and each property reads or writes its field directly.
 */
using System;
using UnityEngine;

[Serializable]
public class ExcelExampleData
{
	#region Column name and data type

	[SerializeField]
	private int id;
	[SerializeField]
	private string name;
	[SerializeField]
	private float strength;
	[SerializeField]
	private Difficulty difficulty;

	#endregion
	public int Id {get{return this.id;} set{this.id=value;}}

	public string Name {get{return this.name;} set{this.name=value;}}

	public float Strength {get{return this.strength;} set{this.strength=value;}}

	public Difficulty DIFFICULTY {get{return this.difficulty;} set{this.difficulty=value;}}


}
