/*
 * Offers a CountEvent entry point that takes a score and returns without using it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StarEvent {

    public StarEvent()
    {

    }

    public void CountEvent(int _score)
    {
    }
}
