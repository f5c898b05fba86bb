/*
 * Declares no members; all behavior comes from ConfigFactory<LegionTechFactory>.
 */
using Core;
using System.Runtime.CompilerServices;

public class LegionTechFactory : ConfigFactory<LegionTechFactory>
{


}
