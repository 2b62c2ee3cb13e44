/*
 * Serializable record holding three float coordinates and a type string.
 */
using System;

[Serializable]
public class DemoData
{
	public float x = 0.0f;
	public float y = 0.0f;
	public float z = 0.0f;

	public string type;
}
