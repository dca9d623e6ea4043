using UnityEngine;

/// <summary>
/// A part of the scene that answers the game's state changes.
/// </summary>
public class StateBase : MonoBehaviour
{
    /// <summary>
    /// Called on every active part when the state changes; the parts that care override it.
    /// </summary>
    public virtual void UpdateAction(GameManager.State _state)
    {
    }
}
