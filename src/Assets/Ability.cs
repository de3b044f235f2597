using UnityEngine;
using System;

// A program that levels up with ability points and sits in an AbilitySlot
[Serializable]
[SerializeAll]
public class Ability
{
    protected string _name = "Unnamed Ability";
    protected int _level = 0;
    protected IconIndex _icon = IconIndex.Mine;

    public virtual void addLevels(int levels)
    {
        _level += levels;
    }

    public virtual Texture2D getIcon()
    {
        return PrefabContainer.instance.getIcon((int)_icon);
    }

    public virtual string Tooltip()
    {
        return _name + "\nLevel " + _level;
    }

    public virtual void Main()
    {
    }
}
