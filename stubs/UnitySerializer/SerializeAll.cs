// Stand-in for Unity Serializer's SerializeAll and DoNotSerialize attributes (Unity Serializer), for running Black Ice without Unity.
using System;

// Marks a component or class whose fields, public or private, LevelSerializer saves.
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class SerializeAll : Attribute { }

// Keeps a field out of a save.
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DoNotSerialize : Attribute { }
