/*
 * Routes named notifications from a sender to registered components through Unity's SendMessage,
 * with the notification as argument. DefaultCenter is the shared instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Observers register for a name; a post calls each live observer's method of that name with the
/// notification.
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }

    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        // A name's list is made on first use, and holds each component at most once.
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void RemoveObserver(Component observer, string name)
    {
        if (observers.ContainsKey(name))
        {
            observers[name].Remove(observer);
        }
    }

    public void PostNotification(Component sender, string name, Hashtable data = null)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        Notification notification = new Notification(sender, name, data);
        // Loops over a copy, so observers may add or remove themselves while handling a post.
        // Destroyed components fail Unity's null test and are skipped, but stay listed.
        foreach (Component observer in observers[name].ToArray())
        {
            if (observer)
            {
                // SendMessage calls the method named after the notification on every script of the
                // observer's GameObject, and logs an error when none has it.
                observer.gameObject.SendMessage(name, notification);
            }
        }
    }
}
