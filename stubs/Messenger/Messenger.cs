// Replacement for the Messenger plug-in (events by name, 0 to 3 typed arguments). Listeners run
// synchronously in the order they were added. A broadcast nobody hears does nothing, removing an
// absent listener does nothing, a listener of another signature is not called, and eventTable holds
// only names that have live listeners. Nothing is cleared when a scene loads.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public static class Messenger
{
	public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
	public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Add(eventType, handler); }

	public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
	public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
	public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }
	public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Remove(eventType, handler); }

	public static void Broadcast(string eventType)
	{
		if (eventTable.TryGetValue(eventType, out Delegate d) && d is Callback callback) callback();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		if (eventTable.TryGetValue(eventType, out Delegate d) && d is Callback<T> callback) callback(arg1);
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		if (eventTable.TryGetValue(eventType, out Delegate d) && d is Callback<T, U> callback) callback(arg1, arg2);
	}

	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
	{
		if (eventTable.TryGetValue(eventType, out Delegate d) && d is Callback<T, U, V> callback) callback(arg1, arg2, arg3);
	}

	static void Add(string eventType, Delegate handler)
	{
		eventTable.TryGetValue(eventType, out Delegate current);
		if (current != null && current.GetType() != handler.GetType()) return;
		eventTable[eventType] = Delegate.Combine(current, handler);
	}

	static void Remove(string eventType, Delegate handler)
	{
		if (!eventTable.TryGetValue(eventType, out Delegate current)) return;
		Delegate rest = Delegate.Remove(current, handler);
		if (rest == null) eventTable.Remove(eventType);
		else eventTable[eventType] = rest;
	}
}
