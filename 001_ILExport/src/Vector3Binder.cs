using ILRuntime.Runtime.Enviorment;
using UnityEngine;

/// <summary>
/// Binds Vector3 for the patch runtime, so patch code passes it by value without boxing.
/// </summary>
public class Vector3Binder : ValueTypeBinder<Vector3>
{
}
