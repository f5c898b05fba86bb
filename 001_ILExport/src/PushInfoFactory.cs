/*
 * Empty factory type that PushInfo names as its config factory.
 */
using UnityEngine;
using Core;
public class PushInfoFactory : ConfigFactory<PushInfoFactory>
{
}
