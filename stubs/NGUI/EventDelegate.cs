// Small stand-in of NGUI: EventDelegate, a callback kept in a list and run when the list is executed.
using System.Collections.Generic;

public class EventDelegate {
	public delegate void Callback();

	readonly Callback mCallback;

	EventDelegate(Callback call) { mCallback = call; }

	/// <summary>Adds the callback to the list unless it is there already.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		if (list == null) return null;
		foreach (EventDelegate d in list) {
			if (d != null && d.mCallback == callback) return d;
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	/// <summary>Runs every callback in the list, in order.</summary>
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) {
			if (d != null && d.mCallback != null) d.mCallback();
		}
	}
}
