using UnityEngine;
using System;

// The player's abilities, one in each AbilitySlot; none until the game gives one
[Serializable]
[SerializeAll]
public class AbilitiesManager : MonoBehaviour
{
    private Ability[] Abilities = new Ability[Enum.GetValues(typeof(AbilitySlot)).Length];

    public virtual Ability[] getAbilities()
    {
        return Abilities;
    }

    public virtual Ability[] getEquippedAbilities()
    {
        return Abilities;
    }
}
