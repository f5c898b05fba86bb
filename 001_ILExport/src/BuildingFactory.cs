/*
 * Config factory type that BaseConfig uses to create Building entities.
 */
using Core;

public class BuildingFactory : ConfigFactory<BuildingFactory>
{
}
