using Core;
using UnityEngine;

/// <summary>
/// 限时活动的工厂
/// </summary>
public class FixedActivityDataFactory : ConfigFactory<FixedActivityDataFactory>
{

}
