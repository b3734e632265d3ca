/*
 * Abstract Unity component base whose concrete subclasses must implement the parameterless
 * OnNotify.
 */
using UnityEngine;

public abstract class Observer : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Implementations receive no arguments, so any context must come from their own state.
    /// </summary>
    public abstract void OnNotify();
}
