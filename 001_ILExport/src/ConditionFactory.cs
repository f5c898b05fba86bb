/*
 * Declares a config factory with no members beyond its Core base.
 */
using UnityEngine;

public class ConditionFactory : Core.ConfigFactory<ConditionFactory>
{

}
