using ILRuntime.Runtime.Enviorment;
using UnityEngine;

/// <summary>
/// Binds Vector2 for the patch runtime, so patch code passes it by value without boxing.
/// </summary>
public class Vector2Binder : ValueTypeBinder<Vector2>
{
}
