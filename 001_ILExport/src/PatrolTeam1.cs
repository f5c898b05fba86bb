/*
 * Patrol team that takes all its behaviour, including member collection, from PatrolTeam.
 */
using UnityEngine;

public class PatrolTeam1 : PatrolTeam
{

}
