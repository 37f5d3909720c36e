/*
 * Serializable UnityEvent types with no argument, a bool or a Transform, for inspector wiring.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class VoidEvent : UnityEvent
{
}

[Serializable]
public class BoolEvent : UnityEvent<bool>
{
}

[Serializable]
public class TransformEvent : UnityEvent<Transform>
{
}
