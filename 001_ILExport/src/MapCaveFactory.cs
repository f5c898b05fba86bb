/*
 * Config factory type for MapCave that adds nothing to ConfigFactory.
 */
using Core;
using UnityEngine;

public class MapCaveFactory : ConfigFactory<MapCaveFactory>
{
}
