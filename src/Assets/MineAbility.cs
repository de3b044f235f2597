/*
 * An Ability subclass whose constructor and Main override are both empty.
 */
using UnityEngine;
using System;

[Serializable]
[SerializeAll]
public class MineAbility : Ability
{
    public MineAbility()
    {

    }

    public override void Main()
    {

    }
}
