/*
 * Pairs a name fragment with up to two Meaning values and a plural flag. Every constructor skips
 * Meaning.nothing, so the meanings list can hold zero, one or two entries. The flag stays false
 * unless a constructor is given one. For example, (name, big, nothing, true) holds only big and is
 * plural.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class NameMeaning
{
	public string text;
	public UnityScript.Lang.Array meanings;
	public bool plural;
	public NameMeaning(string name, Meaning what1)
	{
		text = name;
		meanings = new UnityScript.Lang.Array();
		if (what1 != Meaning.nothing)
		{
			meanings.Add((object)what1);
		}
	}
	public NameMeaning(string name, Meaning what1, Meaning what2)
	{
		text = name;
		meanings = new UnityScript.Lang.Array();
		if (what1 != Meaning.nothing)
		{
			meanings.Add((object)what1);
		}
		if (what2 != Meaning.nothing)
		{
			meanings.Add((object)what2);
		}
	}
	public NameMeaning(string name, Meaning what1, bool isPlural)
	{
		text = name;
		meanings = new UnityScript.Lang.Array();
		if (what1 != Meaning.nothing)
		{
			meanings.Add((object)what1);
		}
		plural = isPlural;
	}
	public NameMeaning(string name, Meaning what1, Meaning what2, bool isPlural)
	{
		text = name;
		meanings = new UnityScript.Lang.Array();
		if (what1 != Meaning.nothing)
		{
			meanings.Add((object)what1);
		}
		if (what2 != Meaning.nothing)
		{
			meanings.Add((object)what2);
		}
		plural = isPlural;
	}
}
