/*
 * Serializable wrapper holding a single DemoData record in its block field.
 */
using System;

[Serializable]
public class UserData
{
	public DemoData block;
}
