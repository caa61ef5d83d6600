using UnityEngine;
using UnityEngine.Events;

#region Event

/// <summary>
/// Void事件
/// </summary>
[System.Serializable]
public class VoidEvent : UnityEvent { }

/// <summary>
/// bool事件
/// </summary>
[System.Serializable]
public class BoolEvent : UnityEvent<bool> { }

/// <summary>
/// float事件
/// </summary>
[System.Serializable]
public class FloatEvent : UnityEvent<float> { }

/// <summary>
/// Int事件
/// </summary>
[System.Serializable]
public class IntEvent : UnityEvent<int> { }

/// <summary>
/// Transform事件
/// </summary>
[System.Serializable]
public class TransformEvent : UnityEvent<Transform> { }

/// <summary>
/// TransformTransform事件
/// </summary>
[System.Serializable]
public class TransformTransformEvent : UnityEvent<Transform, Transform> { }
#endregion
