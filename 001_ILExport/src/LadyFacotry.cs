/*
 * Config factory with no members beyond what ConfigFactory supplies.
 */
using UnityEngine;
using Core;

public class LadyFacotry : ConfigFactory<LadyFacotry>
{

}
