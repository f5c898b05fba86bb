/*
 * The factory that LegionJurisdiction names as its config type; it adds no members.
 */
using Core;

public class LegionJurisdictionFactory : ConfigFactory<LegionJurisdictionFactory>
{
}
