using Core;
using UnityEngine;

/// <summary>
/// 点金座位表
/// </summary>
public class ChargeGoldFactory : ConfigFactory<ChargeGoldFactory>
{

}
