/*
 * Empty config factory, with behaviour coming from ConfigFactory alone.
 */
using Core;

public class EpicMissionChpterFactory : ConfigFactory<EpicMissionChpterFactory>
{
}
