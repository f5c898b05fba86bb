/*
 * Declares an empty config factory subclass that takes all its behaviour from ConfigFactory.
 */
using Core;
using HotIL.Generated;

public class ChapterMissionConditionFactory:ConfigFactory<ChapterMissionConditionFactory>{}
