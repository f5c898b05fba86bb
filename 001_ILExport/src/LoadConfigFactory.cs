/*
 * Config factory type for LoadConfigModel that adds nothing to ConfigFactory.
 */
using Core;
using UnityEngine;

public class LoadConfigFactory : ConfigFactory<LoadConfigFactory>
{
}
