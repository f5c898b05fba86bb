/*
 * Declares the empty factory type that MapResourcesModel uses as its configuration factory.
 */
using Core;

public class MapResourcesFactory : ConfigFactory<MapResourcesFactory>
{
}
