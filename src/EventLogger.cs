/*
 * Sends each custom event to every registered IXiEventLogger, in the order they were added. Each
 * AddEventLogger call makes a new instance, so adding a type twice logs every event twice.
 */
using System.Collections.Generic;

/// <summary>
/// Hands each custom event to every logger added.
/// </summary>
public class EventLogger : Singleton<EventLogger>
{
    private readonly List<IXiEventLogger> loggers = new List<IXiEventLogger>();

    public void AddEventLogger<T>() where T : IXiEventLogger, new()
    {
        loggers.Add(new T());
    }

    public void LogEvent(string eventName, string key, string value)
    {
        foreach (IXiEventLogger logger in loggers)
        {
            logger.xiTrackBehavior(eventName, key, value);
        }
    }
}
