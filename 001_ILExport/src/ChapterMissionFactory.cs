/*
 * Declares an empty Core.ConfigFactory subclass with no members of its own.
 */
using System.Runtime.ExceptionServices;
using UnityEngine;

public class ChapterMissionFactory : Core.ConfigFactory<ChapterMissionFactory>
{
}
