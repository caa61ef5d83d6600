/*
 * Serializable question row with an id, question text and arrays of right and wrong answer
 * options. Each property reads or writes its private field, and the arrays start empty rather than
 * null.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelDataData
{
	#region Column name and data type

	[SerializeField]
	private int id;
	[SerializeField]
	private string question;
	[SerializeField]
	private string[] rightoptions = new string[0];
	[SerializeField]
	private string[] wrongoptions = new string[0];

	#endregion
	public int Id {get{return this.id;} set{this.id=value;}}

	public string Question {get{return this.question;} set{this.question=value;}}

	public string[] Rightoptions {get{return this.rightoptions;} set{this.rightoptions=value;}}

	public string[] Wrongoptions {get{return this.wrongoptions;} set{this.wrongoptions=value;}}


}
