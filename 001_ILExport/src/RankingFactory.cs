/*
 * Declares a config factory type with no members of its own.
 */
using Core;

public class RankingFactory : ConfigFactory<RankingFactory>
{
}
