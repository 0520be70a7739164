// Replacement for the TFSM state-machine library. States are registered per client type, one
// instance each (they keep no data; the client does). SetState runs the old state's ExecutionDone
// and the new one's PrepareToExecute; Execute runs the current state's logic and moves to the state
// type it returns (null stays).
using System;
using System.Collections.Generic;
using UnityEngine;

public interface ITFSMClient
{
	TFSMState CurrentState { get; set; }
	TFSMState PreviousState { get; set; }
}

public abstract class TFSMState
{
	public virtual void PrepareToExecute(ITFSMClient obj) { }
	public abstract Type ExecuteStateLogic(ITFSMClient obj);
	public virtual void ExecutionDone(ITFSMClient obj) { }
}

public class TFSM
{
	static TFSM instance;
	readonly Dictionary<Type, Dictionary<Type, TFSMState>> states = new Dictionary<Type, Dictionary<Type, TFSMState>>();

	public static TFSM Instance
	{
		get
		{
			if (instance == null) instance = new TFSM();
			return instance;
		}
	}

	/// <summary>Registering the same state again keeps the first instance.</summary>
	public void RegisterState<T>(Type clientType) where T : TFSMState, new()
	{
		if (!states.TryGetValue(clientType, out Dictionary<Type, TFSMState> byType))
			states[clientType] = byType = new Dictionary<Type, TFSMState>();
		if (!byType.ContainsKey(typeof(T))) byType[typeof(T)] = new T();
	}

	/// <summary>The state is looked up under the client's type, then under its base types. An unregistered state is not entered.</summary>
	public void SetState(ITFSMClient client, Type stateType)
	{
		TFSMState next = null;
		for (Type t = client.GetType(); t != null && next == null; t = t.BaseType)
			if (states.TryGetValue(t, out Dictionary<Type, TFSMState> byType)) byType.TryGetValue(stateType, out next);
		if (next == null)
		{
			Debug.LogWarning("TFSM: " + stateType + " is not registered for " + client.GetType());
			return;
		}
		if (client.CurrentState != null) client.CurrentState.ExecutionDone(client);
		client.PreviousState = client.CurrentState;
		client.CurrentState = next;
		next.PrepareToExecute(client);
	}

	public void Execute(ITFSMClient client)
	{
		if (client.CurrentState == null) return;
		Type next = client.CurrentState.ExecuteStateLogic(client);
		if (next != null) SetState(client, next);
	}
}
