/*
 * A MonoBehaviour component whose constructor and Main method have empty bodies.
 */
using UnityEngine;
using System;

[Serializable]
public class MiniMinionAbility : MonoBehaviour
{
    public MiniMinionAbility()
    {
    }

    public virtual void Main()
    {
    }
}
