/*
 * Interface for reading and writing one boolean switch state.
 */
using UnityEngine;

public interface Switchable
{
    bool getSwitchState();
    void setSwitchState(bool state);
}
