using Core;
using ILRuntime.Runtime;
/// <summary>
/// Factory type supplied to TimeMission's BaseConfig base; it adds nothing to ConfigFactory.
/// </summary>
public class TimeMissionFactory : ConfigFactory<TimeMissionFactory> { }
