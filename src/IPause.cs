/*
 * Declares the pair of calls that pausable components implement.
 */
using UnityEngine;

public interface IPause {

    void Pause(); 
    void Resume();
}
