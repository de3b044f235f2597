/*
 * A MonoBehaviour component with an empty constructor and an empty Main method.
 */
using UnityEngine;
using System;

[Serializable]
public class MinionAbility : MonoBehaviour
{
    public MinionAbility()
    {
    }

    public virtual void Main()
    {
    }
}
