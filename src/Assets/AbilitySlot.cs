/// <summary>
/// There are five ability slots, and AbilitiesManager sizes its Abilities array from the count of
/// these values.
/// </summary>
public enum AbilitySlot
{
    One,
    Two,
    Three,
    Four,
    Five
}
