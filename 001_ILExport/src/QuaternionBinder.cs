using ILRuntime.Runtime.Enviorment;
using UnityEngine;

/// <summary>
/// Binds Quaternion for the patch runtime, so patch code passes it by value without boxing.
/// </summary>
public class QuaternionBinder : ValueTypeBinder<Quaternion>
{
}
