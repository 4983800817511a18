using UnityEngine;

/// <summary>
/// this delegate is a callback that should passed to the event dispatcher.
/// so when a event matches that callback should be called with the event information contained on it.
/// </summary>
public delegate void CallBack(DMEvent obj);

/// <summary>
/// Event dispatch is a interface that allow objects to comunicate with each other.
/// using an observer pAttern, always the object that are interested on a event should be passed through a callback that
// is called when a event is dispatched.
/// </summary>
public interface IEventDispatcher
{
    /// <summary>
    /// register a event listener.
    /// if the event in question already was registered, then another callback will be added to the list of the callbacks
    /// for the event in questio.
    /// </summary>
    /// <param name="type">
    /// the type of the event in questio
    /// </param>
    /// <param name="func">
    /// the callback that should be invoked when a event of such type are dispatched.
    /// </param>
    void addEventListener(string type, CallBack func);

    /// <summary>
    /// remove a event listener for a event in question.
    /// </summary>
    /// <param name="type">
    /// the type of the event in questio.
    /// </param>
    /// <param name="func">
    /// the callback that should be removed from the event in question.
    /// </param>
    /// <returns>
    /// returns true if succeed in remove the event, or false if it was not found.
    /// </returns>
    bool removeEventListener(string type, CallBack func);

    /// <summary>
    /// dispatch a event. that will call all callbacks registered for such type of event.
    /// </summary>
    /// <param name="evt">
    /// A <see cref="DMEvent"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    bool dispatchEvent(DMEvent evt);
}
