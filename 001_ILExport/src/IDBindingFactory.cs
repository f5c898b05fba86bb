/*
 * Empty factory type that IDBinding names as its config factory.
 */
using UnityEngine;
using Core;

public class IDBindingFactory : ConfigFactory<IDBindingFactory>
{
}
