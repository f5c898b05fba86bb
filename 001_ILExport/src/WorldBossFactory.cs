/*
 * Declares an empty ConfigFactory subclass that passes itself as the type argument.
 */
using Core;

public class WorldBossFactory : ConfigFactory<WorldBossFactory>
{
}
